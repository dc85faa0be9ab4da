// Stand-in for SQL Server: one client session's T-SQL, run statement by statement on the SQLite
// database that all sessions of the process share (one SQLite connection per session).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>An error the client gets as a SQL Server error (ERROR token, so SqlException).</summary>
    class SqlError : Exception
    {
        public readonly int Number;
        public SqlError(int number, string message) : base(message) { Number = number; }
    }

    class Column
    {
        public string Name;
        public ColType Type;
    }

    /// <summary>The outcome of one statement: a result set (Columns null if none) and a row count (-1: none).</summary>
    class Result
    {
        public List<Column> Columns;
        public List<object[]> Rows;
        public long Count = -1;
        public StmtKind Kind;
    }

    /// <summary>ms_rowversion(): the next database-wide row version, as SQL Server's 8-byte big-endian timestamp.</summary>
    [SqliteFunction(Name = "ms_rowversion", Arguments = 0, FuncType = FunctionType.Scalar)]
    class RowVersionFunction : SqliteFunction
    {
        static long last = 2000;

        public override object Invoke(object[] args)
        {
            var b = BitConverter.GetBytes(Interlocked.Increment(ref last));
            Array.Reverse(b);
            return b;
        }
    }

    class Session : IDisposable
    {
        public static string DbPath;
        public static bool Log;

        readonly SqliteConnection db;
        Dictionary<string, object> vars = new Dictionary<string, object>();
        long rowCount; // @@ROWCOUNT: rows of the previous statement
        public bool InTransaction { get; private set; }

        /// <summary>Creates the shared database file, with the table sp_addextendedproperty fills.</summary>
        public static void CreateDatabase(string path)
        {
            SqliteFunction.RegisterFunction(typeof(RowVersionFunction));
            foreach (var f in new[] { path, path + "-wal", path + "-shm" }) File.Delete(f);
            DbPath = path;
            using (var s = new Session())
                s.NonQuery("PRAGMA journal_mode = WAL; CREATE TABLE __extprops (objtype ms_sysname, objname ms_sysname, name ms_sysname, value ms_sql_variant,"
                    + " l0type TEXT, l0name TEXT, l1type TEXT, l1name TEXT, l2type TEXT, l2name TEXT)");
        }

        public Session()
        {
            db = new SqliteConnection("Data Source=" + DbPath);
            db.Open();
            NonQuery("PRAGMA busy_timeout = 30000; PRAGMA foreign_keys = ON; PRAGMA synchronous = OFF");
        }

        /// <summary>Runs a batch; each statement's outcome goes to <paramref name="emit"/>. The first error stops the batch.</summary>
        public void Execute(string sql, Dictionary<string, object> args, Action<Result> emit)
        {
            vars = new Dictionary<string, object>(args ?? new Dictionary<string, object>(), StringComparer.OrdinalIgnoreCase);
            if (Log) Console.Error.WriteLine("SQL> " + sql.Trim() + string.Concat(vars.Select(v => "\n     " + v.Key + " = " + TSql.Literal(v.Value))));
            foreach (var st in TSql.Split(TSql.Tokenize(sql)))
            {
                // The first error here ends the whole batch, while SQL Server goes on to the next
                // statement after many statement-level errors, such as a constraint violation.
                try { emit(Run(st)); }
                catch (SqliteException e) { throw Map(e); }
                catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
                {
                    throw new SqlError(245, "Conversion failed: " + e.Message);
                }
            }
        }

        Result Run(List<Tok> st)
        {
            switch (st[0].Kind == TokKind.Word ? st[0].Text.ToUpperInvariant() : "")
            {
                // A SET that assigns a variable leaves @@ROWCOUNT as it was in this stub, while
                // SQL Server sets it to 1.
                case "SET":
                    // SET @v = expr; SET NOCOUNT / IDENTITY_INSERT / ANSI options change nothing here.
                    if (st.Count > 2 && st[1].Kind == TokKind.Var && st[2].IsSym("=")) vars[st[1].Text] = Scalar(st.Skip(3));
                    return new Result();
                case "DECLARE":
                    foreach (var d in TSql.SplitTop(st, 1, st.Count))
                    {
                        int eq = d.FindIndex(x => x.IsSym("="));
                        vars[d[0].Text] = eq > 0 ? Scalar(d.Skip(eq + 1)) : null;
                    }
                    return new Result();
                // USE and PRINT do nothing here and leave @@ROWCOUNT unchanged; SQL Server
                // switches the current database for USE, sends PRINT's text to the client as a
                // message and resets @@ROWCOUNT to 0 after both.
                case "USE":
                case "PRINT":
                    return new Result();
                case "EXEC":
                case "EXECUTE":
                    return Exec(st);
                case "BEGIN":
                    // A nested BEGIN TRAN only keeps the flag set, so @@TRANCOUNT stays 1 and a
                    // single COMMIT ends everything; SQL Server counts each BEGIN TRAN and commits
                    // only when the outermost COMMIT brings the count to zero.
                    if (st.Count > 1 && (st[1].Is("TRAN") || st[1].Is("TRANSACTION"))) { Begin(); return new Result(); }
                    break;
                case "COMMIT":
                    Commit();
                    return new Result();
                case "ROLLBACK":
                    Rollback();
                    return new Result();
                case "CREATE":
                    // CREATE DATABASE creates nothing here, since every session works on the one
                    // SQLite file, whereas SQL Server makes a new database.
                    if (st[1].Is("DATABASE")) return new Result();
                    if (st[1].Is("TABLE")) return CreateTable(st);
                    break;
            }
            var hints = TSql.TypeHints(st);
            StmtKind kind;
            string into;
            string sql = TSql.Join(TSql.ToSqlite(st, Value, out kind, out into));
            return Query(sql, kind, into, hints);
        }

        /// <summary>The value tokens of an @variable or @@function.</summary>
        IEnumerable<Tok> Value(Tok v)
        {
            switch (v.Text.ToUpperInvariant())
            {
                case "@@ROWCOUNT": return new[] { TSql.Literal(rowCount) };
                case "@@IDENTITY": return TSql.Tokenize("last_insert_rowid()");
                case "@@TRANCOUNT": return new[] { TSql.Literal(InTransaction ? 1 : 0) };
            }
            object o;
            if (!vars.TryGetValue(v.Text, out o)) throw new SqlError(137, "Must declare the scalar variable \"" + v.Text + "\".");
            return new[] { TSql.Literal(o) };
        }

        Result Query(string sql, StmtKind kind, string into, Dictionary<string, ColType> hints)
        {
            if (Log) Console.Error.WriteLine("  -> " + sql);
            var res = new Result { Kind = kind };
            using (var cmd = new SqliteCommand(sql, db))
            using (var r = cmd.ExecuteReader())
            {
                if (kind == StmtKind.Count)
                {
                    r.Read();
                    res.Count = rowCount = Convert.ToInt64(r.GetValue(0));
                    res.Kind = StmtKind.Update;
                    return res;
                }
                if (r.FieldCount > 0)
                {
                    var decl = Enumerable.Range(0, r.FieldCount).Select(i => ColType.FromDecl(r.GetDataTypeName(i))).ToArray();
                    var raw = new List<object[]>();
                    while (r.Read())
                    {
                        var row = new object[r.FieldCount];
                        r.GetValues(row);
                        raw.Add(row);
                    }
                    res.Columns = new List<Column>();
                    for (int i = 0; i < r.FieldCount; i++)
                    {
                        ColType t = decl[i];
                        if (t == null && !hints.TryGetValue(r.GetName(i), out t)) t = Infer(raw, i);
                        res.Columns.Add(new Column { Name = r.GetName(i), Type = t });
                    }
                    res.Rows = raw.Select(row => row.Select((v, i) => Cell(v, res.Columns[i].Type)).ToArray()).ToList();
                    res.Count = rowCount = raw.Count;
                    return res;
                }
                bool dml = kind == StmtKind.Insert || kind == StmtKind.Update || kind == StmtKind.Delete;
                rowCount = dml ? r.RecordsAffected : 0;
                if (dml) res.Count = rowCount;
            }
            if (kind == StmtKind.SelectInto)
                res.Count = rowCount = Convert.ToInt64(Internal("SELECT count(*) FROM " + new Tok(TokKind.Ident, into)));
            return res;
        }

        /// <summary>The type of an expression column from its values: integer (int, or bigint when too big), float, text or binary.</summary>
        static ColType Infer(List<object[]> rows, int i)
        {
            var vals = rows.Select(r => r[i]).Where(v => v != null && !(v is DBNull)).ToList();
            if (vals.Any(v => v is string)) return ColType.Of(SqlKind.NVarChar);
            if (vals.Any(v => v is byte[])) return ColType.Of(SqlKind.VarBinary);
            if (vals.Any(v => v is double)) return ColType.Of(SqlKind.Float);
            return ColType.Of(vals.Any(v => Convert.ToInt64(v) != (int)Convert.ToInt64(v)) ? SqlKind.BigInt : SqlKind.Int);
        }

        /// <summary>A SQLite value as the CLR value of the column's type.</summary>
        static object Cell(object v, ColType t)
        {
            if (v == null || v is DBNull) return null;
            var inv = CultureInfo.InvariantCulture;
            switch (t.Kind)
            {
                case SqlKind.Int: return Convert.ToInt32(v, inv);
                case SqlKind.BigInt: return Convert.ToInt64(v, inv);
                case SqlKind.SmallInt: return Convert.ToInt16(v, inv);
                case SqlKind.TinyInt: return Convert.ToByte(v, inv);
                case SqlKind.Bit: return Convert.ToDouble(v, inv) != 0;
                case SqlKind.DateTime: return v is string ? DateTime.Parse((string)v, inv) : Convert.ToDateTime(v, inv);
                case SqlKind.Decimal: return Convert.ToDecimal(v, inv);
                case SqlKind.Float: return Convert.ToDouble(v, inv);
                case SqlKind.Real: return Convert.ToSingle(v, inv);
                case SqlKind.Guid: return v is byte[] ? new Guid((byte[])v) : Guid.Parse(v.ToString());
                case SqlKind.NVarChar: return v is byte[] ? BitConverter.ToString((byte[])v).Replace("-", "") : Convert.ToString(v, inv);
            }
            if (v is byte[]) return v;
            if (v is long) { var b = BitConverter.GetBytes((long)v); Array.Reverse(b); return b; }
            return System.Text.Encoding.UTF8.GetBytes(v.ToString());
        }

        /// <summary>Evaluates an expression (SELECT expr) to a SQLite value.</summary>
        object Scalar(IEnumerable<Tok> expr)
        {
            StmtKind kind;
            string into;
            var sql = TSql.Join(TSql.ToSqlite(TSql.Tokenize("SELECT").Concat(expr).ToList(), Value, out kind, out into));
            using (var cmd = new SqliteCommand(sql, db))
            {
                object o = cmd.ExecuteScalar();
                return o is DBNull ? null : o;
            }
        }

        /// <summary>The stand-in's own SQL, values passed as parameters (name, value, name, value, ...).</summary>
        object Internal(string sql, params object[] args)
        {
            using (var cmd = new SqliteCommand(sql, db))
            {
                for (int i = 0; i < args.Length; i += 2) cmd.Parameters.AddWithValue((string)args[i], args[i + 1] ?? DBNull.Value);
                return cmd.ExecuteScalar();
            }
        }

        void NonQuery(string sql)
        {
            using (var cmd = new SqliteCommand(sql, db)) cmd.ExecuteNonQuery();
        }

        Result CreateTable(List<Tok> st)
        {
            string table;
            List<string> rowversions;
            long seed;
            string sql = TSql.CreateTable(st, out table, out rowversions, out seed);
            if (Log) Console.Error.WriteLine("  -> " + sql);
            NonQuery(sql);
            // A timestamp column takes a new row version whenever its row is inserted or updated
            // (the update trigger skips the update its own insert trigger makes).
            string q = new Tok(TokKind.Ident, table).ToString();
            foreach (var c in rowversions.Select(c => new Tok(TokKind.Ident, c).ToString()))
            {
                NonQuery("CREATE TRIGGER " + new Tok(TokKind.Ident, table + "_" + c + "_ins") + " AFTER INSERT ON " + q
                    + " BEGIN UPDATE " + q + " SET " + c + " = ms_rowversion() WHERE rowid = NEW.rowid; END");
                NonQuery("CREATE TRIGGER " + new Tok(TokKind.Ident, table + "_" + c + "_upd") + " AFTER UPDATE ON " + q
                    + " WHEN NEW." + c + " IS OLD." + c + " BEGIN UPDATE " + q + " SET " + c + " = ms_rowversion() WHERE rowid = NEW.rowid; END");
            }
            if (seed != 1) Internal("INSERT INTO sqlite_sequence (name, seq) VALUES (@t, @s)", "@t", table, "@s", seed - 1);
            return new Result();
        }

        Result Exec(List<Tok> st)
        {
            int end = TSql.NameEnd(st, 1);
            var args = new List<KeyValuePair<string, object>>();
            foreach (var a in TSql.SplitTop(st, end, st.Count))
            {
                bool named = a.Count > 2 && a[0].Kind == TokKind.Var && a[1].IsSym("=");
                var expr = named ? a.Skip(2).ToList() : a;
                object v = expr.Count == 1 && expr[0].Is("DEFAULT") ? null : Scalar(expr);
                args.Add(new KeyValuePair<string, object>(named ? a[0].Text : null, v));
            }
            return Call(st[end - 1].Text, args);
        }

        /// <summary>
        /// The stored procedures this stand-in has: sp_addextendedproperty,
        /// sp_updateextendedproperty and sp_dropextendedproperty, with named or positional arguments.
        /// </summary>
        public Result Call(string proc, List<KeyValuePair<string, object>> args)
        {
            string p = proc.ToLowerInvariant();
            // Only these three procedures exist in the stub; any other name, including the many
            // system procedures SQL Server has, gives error 2812.
            if (p != "sp_addextendedproperty" && p != "sp_updateextendedproperty" && p != "sp_dropextendedproperty")
                throw new SqlError(2812, "Could not find stored procedure '" + proc + "'.");
            var all = new List<string> { "@name", "@value", "@level0type", "@level0name", "@level1type", "@level1name", "@level2type", "@level2name" };
            var names = p == "sp_dropextendedproperty" ? all.Where(n => n != "@value").ToList() : all;
            var v = new object[all.Count];
            for (int k = 0; k < args.Count; k++)
            {
                int idx = args[k].Key == null ? k : names.IndexOf(args[k].Key.ToLowerInvariant());
                if (idx < 0 || idx >= names.Count) throw new SqlError(8145, (args[k].Key ?? "Argument " + (k + 1)) + " is not a parameter for procedure " + proc + ".");
                object val = args[k].Value;
                v[all.IndexOf(names[idx])] = val == null || names[idx] == "@value" ? val : val.ToString();
            }
            if (v[0] == null) throw new SqlError(15600, "An invalid parameter or option was specified for procedure '" + proc + "'.");
            for (int k = 2; k < all.Count; k += 2) v[k] = ((string)v[k])?.ToUpperInvariant();
            var keys = new object[] { "@n", v[0], "@t0", v[2], "@n0", v[3], "@t1", v[4], "@n1", v[5], "@t2", v[6], "@n2", v[7] };
            const string where = " WHERE name = @n AND l0type IS @t0 AND l0name IS @n0 AND l1type IS @t1 AND l1name IS @n1 AND l2type IS @t2 AND l2name IS @n2";
            bool exists = Convert.ToInt64(Internal("SELECT count(*) FROM __extprops" + where, keys)) > 0;
            if (p == "sp_addextendedproperty" && exists)
                throw new SqlError(15233, "Property cannot be added. Property '" + v[0] + "' already exists for 'object specified'.");
            if (p != "sp_addextendedproperty" && !exists)
                throw new SqlError(15217, "Property cannot be updated or deleted. Property '" + v[0] + "' does not exist for 'object specified'.");
            var withValue = keys.Concat(new object[] { "@v", v[1], "@ot", v[6] ?? v[4] ?? v[2], "@on", v[6] != null ? v[7] : v[4] != null ? v[5] : v[3] }).ToArray();
            if (p == "sp_addextendedproperty")
                Internal("INSERT INTO __extprops (objtype, objname, name, value, l0type, l0name, l1type, l1name, l2type, l2name)"
                    + " VALUES (@ot, @on, @n, @v, @t0, @n0, @t1, @n1, @t2, @n2)", withValue);
            else if (p == "sp_updateextendedproperty")
                Internal("UPDATE __extprops SET value = @v" + where, withValue);
            else
                Internal("DELETE FROM __extprops" + where, keys);
            return new Result();
        }

        #region Transactions and reset

        public void Begin()
        {
            // IMMEDIATE takes the write lock now, so two sessions' transactions queue instead of deadlocking.
            if (!InTransaction) NonQuery("BEGIN IMMEDIATE");
            InTransaction = true;
        }

        public void Commit()
        {
            // COMMIT or ROLLBACK with no open transaction quietly does nothing here, whereas SQL
            // Server raises an error for a COMMIT or ROLLBACK that has no matching BEGIN TRAN.
            if (InTransaction) NonQuery("COMMIT");
            InTransaction = false;
        }

        public void Rollback()
        {
            bool open = InTransaction;
            InTransaction = false;
            // A failed COMMIT may already have ended SQLite's transaction.
            try { if (open) NonQuery("ROLLBACK"); }
            catch (SqliteException) { }
        }

        /// <summary>The reset-connection flag: drops the session's #temp tables and, unless kept, its transaction.</summary>
        public void Reset(bool keepTransaction)
        {
            if (!keepTransaction) Rollback();
            var temps = new List<string>();
            using (var cmd = new SqliteCommand("SELECT name FROM sqlite_temp_master WHERE type = 'table'", db))
            using (var r = cmd.ExecuteReader())
                while (r.Read()) temps.Add(r.GetString(0));
            foreach (var t in temps) NonQuery("DROP TABLE temp." + new Tok(TokKind.Ident, t));
        }

        public void Dispose()
        {
            Rollback();
            db.Dispose();
        }

        #endregion

        /// <summary>A SQLite error as the SQL Server error a client would get for the same fault.</summary>
        static SqlError Map(SqliteException e)
        {
            string m = e.Message.Split('\n').Last().Trim();
            Func<string, string> after = prefix => m.Substring(m.IndexOf(prefix, StringComparison.Ordinal) + prefix.Length).Trim();
            if (m.Contains("no such table:")) return new SqlError(208, "Invalid object name '" + after("no such table:") + "'.");
            if (m.Contains("no such column:")) return new SqlError(207, "Invalid column name '" + after("no such column:") + "'.");
            if (m.Contains("FOREIGN KEY constraint failed")) return new SqlError(547, "The statement conflicted with a FOREIGN KEY constraint.");
            if (m.Contains("UNIQUE constraint failed")) return new SqlError(2627, "Violation of PRIMARY KEY or UNIQUE KEY constraint: " + after("failed:") + ".");
            if (m.Contains("NOT NULL constraint failed")) return new SqlError(515, "Cannot insert the value NULL into column '" + after("failed:") + "'; column does not allow nulls.");
            if (m.Contains("already exists")) return new SqlError(2714, "There is already an object named " + m.Replace("already exists", "").Replace("table ", "").Trim() + " in the database.");
            if (m.Contains("syntax error")) return new SqlError(102, "Incorrect syntax: " + m);
            return new SqlError(50000, m);
        }
    }
}
