using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Web;

namespace AcmeEFExample.Tests
{
    /// <summary>
    /// Prepares the test process for the DAL and starts the SQL Server stand-in with the schema
    /// script, on the port of the app.config connection string.
    /// </summary>
    internal static class TestDatabase
    {
        private static readonly object _sync = new object();
        private static bool _prepared;
        private static Process _server;

        /// <summary>
        /// The provider connection string of the app.config entry EFExampleEntities.
        /// </summary>
        public static string ProviderConnectionString
        {
            get { return System.Text.RegularExpressions.Regex.Match(ConfigurationManager.ConnectionStrings["EFExampleEntities"].ConnectionString, "provider connection string=\"([^\"]*)").Groups[1].Value; }
        }

        /// <summary>
        /// The stand-in's port, from the data source of the provider connection string.
        /// </summary>
        public static string Port
        {
            get { return new SqlConnectionStringBuilder(ProviderConnectionString).DataSource.Split(',')[1]; }
        }

        public static void Start()
        {
            Prepare();
            lock (_sync)
            {
                if (_server != null) return;
                _server = StartServer(Port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EFExample.sql"));
                AppDomain.CurrentDomain.DomainUnload += (sender, e) => Stop();
                AppDomain.CurrentDomain.ProcessExit += (sender, e) => Stop();
            }
        }

        /// <summary>
        /// Starts a stand-in on the port, running the scripts first, and waits until it listens.
        /// </summary>
        public static Process StartServer(string port, params string[] scripts)
        {
            string arguments = "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SqlServer.exe") + "\" --port " + port;
            foreach (string script in scripts)
                arguments += " \"" + script + "\"";
            var server = Process.Start(new ProcessStartInfo("mono", arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            string line;
            while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("listening"))
            {
            }
            if (line == null) throw new Exception("The SQL Server stand-in did not start.");
            return server;
        }

        private static void Stop()
        {
            if (_server != null && !_server.HasExited) _server.Kill();
        }

        /// <summary>
        /// Serves EF4 its schema resources and keeps this assembly's app.config readable: the
        /// first HttpUtility call makes Mono's System.Web swap the configuration system for the
        /// web one, which hides app.config, so it is made here and the client one put back.
        /// </summary>
        public static void Prepare()
        {
            lock (_sync)
            {
                if (_prepared) return;
                _prepared = true;
                EntityFrameworkResources.SchemaResources.Register();
                FieldInfo field = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
                object clientSystem = field.GetValue(null);
                HttpUtility.ParseQueryString("a=1", System.Text.Encoding.ASCII);
                field.SetValue(null, clientSystem);
            }
        }
    }
}
