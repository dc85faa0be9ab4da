// Stand-in for SQL Server: a TDS server on 127.0.0.1 that runs the T-SQL it receives on SQLite.
// Usage: mono SqlServer.exe --port 14330 [file.sql ...]
// The .sql files run first, in batches split on lines holding only GO. Set SQLSTANDIN_LOG=1 to
// log every SQL text received (and its SQLite rewrite) to stderr.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port = 1433;
            var files = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
                else files.Add(args[i]);
            }
            Session.Log = Environment.GetEnvironmentVariable("SQLSTANDIN_LOG") == "1";

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            // One database file per port, new at each start; every session opens it.
            Session.CreateDatabase(Path.Combine(Path.GetTempPath(), "sqlserver-standin-" + port + ".db"));
            using (var session = new Session())
            {
                foreach (var file in files)
                    foreach (var batch in Regex.Split(File.ReadAllText(file), @"^[ \t]*GO[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    {
                        if (batch.Trim().Length == 0) continue;
                        try { session.Execute(batch, null, r => { }); }
                        catch (SqlError e)
                        {
                            Console.Error.WriteLine(file + ": error " + e.Number + ": " + e.Message);
                            return 1;
                        }
                    }
            }

            Console.WriteLine("listening on 127.0.0.1:" + port);
            while (true)
            {
                var connection = new TdsConnection(listener.AcceptTcpClient());
                new Thread(connection.Run) { IsBackground = true }.Start();
            }
        }
    }
}
