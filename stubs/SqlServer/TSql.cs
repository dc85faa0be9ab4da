// Stand-in for SQL Server: the T-SQL tokenizer and the rules that rewrite each T-SQL statement
// into SQLite. Every rule works on the tokens of a statement; no statement is matched whole.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    enum TokKind { Word, Ident, Str, Num, Var, Sym, Blob }

    /// <summary>
    /// One token. Ident is a [quoted], "quoted" or #temp name, Str an unescaped string ('..' or
    /// N'..'), Var an @name or @@name, Blob the hex digits of a 0x.. literal.
    /// </summary>
    class Tok
    {
        public readonly TokKind Kind;
        public readonly string Text;

        public Tok(TokKind kind, string text) { Kind = kind; Text = text; }

        public bool Is(string word) { return Kind == TokKind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase); }
        public bool IsSym(string sym) { return Kind == TokKind.Sym && Text == sym; }
        public bool IsName { get { return Kind == TokKind.Word || Kind == TokKind.Ident; } }

        /// <summary>The token as SQLite text.</summary>
        public override string ToString()
        {
            switch (Kind)
            {
                case TokKind.Ident: return "\"" + Text.Replace("\"", "\"\"") + "\"";
                case TokKind.Str: return "'" + Text.Replace("'", "''") + "'";
                case TokKind.Blob: return "X'" + Text + "'";
                default: return Text;
            }
        }
    }

    /// <summary>What a rewritten statement does, which decides how its outcome is reported.</summary>
    enum StmtKind { Other, Select, Insert, Update, Delete, SelectInto, Count }

    static class TSql
    {
        /// <summary>SQLite's "now" in the text format dates are stored in.</summary>
        public const string Now = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";

        static readonly HashSet<string> Starters = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "ALTER", "DROP", "SET", "DECLARE", "EXEC", "EXECUTE", "USE", "PRINT", "BEGIN", "COMMIT", "ROLLBACK", "TRUNCATE" };
        static readonly HashSet<string> TableHints = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "NOLOCK", "READUNCOMMITTED", "READCOMMITTED", "REPEATABLEREAD", "SERIALIZABLE", "ROWLOCK", "PAGLOCK", "TABLOCK", "TABLOCKX", "UPDLOCK", "XLOCK", "HOLDLOCK", "READPAST", "NOWAIT" };
        static readonly HashSet<string> Reserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "FROM", "JOIN", "ON", "AS", "WHERE", "AND", "OR", "NOT", "INNER", "OUTER", "LEFT", "RIGHT", "FULL", "CROSS", "APPLY", "SELECT", "BY", "SET" };

        #region Tokens

        public static List<Tok> Tokenize(string s)
        {
            var list = new List<Tok>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                char d = i + 1 < n ? s[i + 1] : '\0';
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && d == '-') { while (i < n && s[i] != '\n') i++; continue; }
                if (c == '/' && d == '*') { int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? n : e + 2; continue; }
                if ((c == 'N' || c == 'n') && d == '\'') { i++; c = '\''; }
                if (c == '\'' || c == '[' || c == '"')
                {
                    // Quoted text: a doubled closing quote stands for itself.
                    char close = c == '[' ? ']' : c;
                    var sb = new StringBuilder();
                    for (i++; i < n; i++)
                    {
                        if (s[i] == close && (i + 1 >= n || s[i + 1] != close)) break;
                        if (s[i] == close) i++;
                        sb.Append(s[i]);
                    }
                    i++;
                    list.Add(new Tok(c == '\'' ? TokKind.Str : TokKind.Ident, sb.ToString()));
                    continue;
                }
                int start = i;
                if (c == '0' && (d == 'x' || d == 'X'))
                {
                    for (i += 2; i < n && Uri.IsHexDigit(s[i]); i++) { }
                    list.Add(new Tok(TokKind.Blob, s.Substring(start + 2, i - start - 2)));
                    continue;
                }
                if (char.IsDigit(c) || (c == '.' && char.IsDigit(d)))
                {
                    while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i < n && (s[i] == 'e' || s[i] == 'E'))
                        for (i += (i + 1 < n && (s[i + 1] == '+' || s[i + 1] == '-')) ? 2 : 1; i < n && char.IsDigit(s[i]); i++) { }
                    list.Add(new Tok(TokKind.Num, s.Substring(start, i - start)));
                    continue;
                }
                if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
                {
                    for (i++; i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$'); i++) { }
                    string w = s.Substring(start, i - start);
                    list.Add(new Tok(c == '@' ? TokKind.Var : c == '#' ? TokKind.Ident : TokKind.Word, w));
                    continue;
                }
                string two = s.Substring(i, Math.Min(2, n - i));
                bool pair = two == "<>" || two == "!=" || two == ">=" || two == "<=" || two == "::" || two == "||" || two == "!<" || two == "!>";
                list.Add(new Tok(TokKind.Sym, pair ? two : c.ToString()));
                i += pair ? 2 : 1;
            }
            return list;
        }

        /// <summary>Tokens back to SQL text.</summary>
        public static string Join(IEnumerable<Tok> toks)
        {
            var sb = new StringBuilder();
            Tok prev = null;
            foreach (var t in toks)
            {
                bool tight = prev == null || prev.IsSym("(") || prev.IsSym(".") || t.IsSym(")") || t.IsSym(",") || t.IsSym(".")
                    || (t.IsSym("(") && prev.Kind == TokKind.Word);
                if (!tight) sb.Append(' ');
                sb.Append(t);
                prev = t;
            }
            return sb.ToString();
        }

        /// <summary>A parameter or variable value as a SQLite literal.</summary>
        public static Tok Literal(object v)
        {
            if (v == null || v is DBNull) return new Tok(TokKind.Word, "NULL");
            if (v is string) return new Tok(TokKind.Str, (string)v);
            if (v is bool) return new Tok(TokKind.Num, (bool)v ? "1" : "0");
            if (v is DateTime) return new Tok(TokKind.Str, ((DateTime)v).ToString(DateFormat, CultureInfo.InvariantCulture));
            if (v is byte[]) return new Tok(TokKind.Blob, BitConverter.ToString((byte[])v).Replace("-", ""));
            if (v is Guid) return new Tok(TokKind.Str, v.ToString().ToUpperInvariant());
            if (v is double || v is float) return new Tok(TokKind.Num, ((IFormattable)v).ToString("R", CultureInfo.InvariantCulture));
            if (v is IFormattable) return new Tok(TokKind.Num, ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture));
            return new Tok(TokKind.Str, v.ToString());
        }

        static List<Tok> Lex(string s) { return Tokenize(s); }

        static List<Tok> Cat(params IEnumerable<Tok>[] parts) { return parts.SelectMany(p => p).ToList(); }

        static List<Tok> Name(string name) { return new List<Tok> { new Tok(TokKind.Ident, name) }; }

        static bool Eq(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }

        /// <summary>Index of the ")" that closes the "(" at <paramref name="open"/>.</summary>
        public static int Close(List<Tok> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].IsSym("(")) depth++;
                else if (t[i].IsSym(")") && --depth == 0) return i;
            }
            throw new SqlError(102, "Incorrect syntax: unbalanced parentheses.");
        }

        /// <summary>Index of <paramref name="word"/> outside any parentheses, from <paramref name="from"/> on, or -1.</summary>
        static int IndexTop(List<Tok> t, string word, int from)
        {
            int depth = 0;
            for (int i = from; i < t.Count; i++)
            {
                if (t[i].IsSym("(")) depth++;
                else if (t[i].IsSym(")")) depth--;
                else if (depth == 0 && t[i].Is(word)) return i;
            }
            return -1;
        }

        /// <summary>The parts of t[from..to) separated by commas outside parentheses.</summary>
        public static List<List<Tok>> SplitTop(List<Tok> t, int from, int to)
        {
            var parts = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0;
            for (int i = from; i < to; i++)
            {
                if (t[i].IsSym("(")) depth++;
                else if (t[i].IsSym(")")) depth--;
                if (depth == 0 && t[i].IsSym(",")) { parts.Add(cur); cur = new List<Tok>(); continue; }
                cur.Add(t[i]);
            }
            if (cur.Count > 0 || parts.Count > 0) parts.Add(cur);
            return parts;
        }

        /// <summary>The index after a dotted name starting at i.</summary>
        public static int NameEnd(List<Tok> t, int i)
        {
            while (i < t.Count && t[i].IsName)
            {
                i++;
                if (i < t.Count && t[i].IsSym(".")) i++; else break;
            }
            return i;
        }

        #endregion

        #region Statements

        /// <summary>
        /// Splits a batch into statements: at ";" and where a statement keyword starts outside
        /// parentheses (T-SQL needs no separator), except where the keyword continues the statement.
        /// The schema prefixes dbo. and sys. are dropped on the way.
        /// </summary>
        public static List<List<Tok>> Split(List<Tok> toks)
        {
            var all = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0;
            for (int i = 0; i < toks.Count; i++)
            {
                Tok t = toks[i];
                if ((Eq(t.Text, "dbo") || Eq(t.Text, "sys")) && t.IsName && i + 1 < toks.Count && toks[i + 1].IsSym(".")) { i++; continue; }
                bool split = depth == 0 && cur.Count > 0 && (t.IsSym(";") || StartsStatement(t, cur));
                if (split) { all.Add(cur); cur = new List<Tok>(); }
                if (t.IsSym(";")) continue;
                if (t.IsSym("(")) depth++;
                else if (t.IsSym(")")) depth--;
                cur.Add(t);
            }
            if (cur.Count > 0) all.Add(cur);
            return all;
        }

        static bool StartsStatement(Tok t, List<Tok> cur)
        {
            if (t.Kind != TokKind.Word || !Starters.Contains(t.Text)) return false;
            Tok prev = cur[cur.Count - 1], first = cur[0];
            if (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT")) return false;
            if (prev.Is("ON") && (t.Is("DELETE") || t.Is("UPDATE")) && !first.Is("SET")) return false; // FK ... ON DELETE CASCADE
            if (t.Is("SELECT") && first.Is("INSERT") && IndexTop(cur, "VALUES", 0) < 0) return false;
            if (t.Is("SET") && first.Is("UPDATE") && IndexTop(cur, "SET", 0) < 0) return false;
            if ((t.Is("SET") || t.Is("DROP")) && first.Is("ALTER")) return false;
            return true;
        }

        /// <summary>
        /// Rewrites one DML/query statement to SQLite: statement forms first (while @variables
        /// are still visible), then variable values, functions, casts, hints and TOP.
        /// </summary>
        public static List<Tok> ToSqlite(List<Tok> t, Func<Tok, IEnumerable<Tok>> value, out StmtKind kind, out string into)
        {
            into = null;
            kind = StmtKind.Other;
            if (t[0].Is("SELECT"))
            {
                kind = StmtKind.Select;
                int i = IndexTop(t, "INTO", 1);
                if (i > 0)
                {
                    // SELECT cols INTO #t FROM ... -> CREATE TEMP TABLE "#t" AS SELECT cols FROM ...
                    kind = StmtKind.SelectInto;
                    into = t[i + 1].Text;
                    t = Cat(Lex(into.StartsWith("#") ? "CREATE TEMP TABLE" : "CREATE TABLE"), Name(into), Lex("AS"), t.Take(i), t.Skip(i + 2));
                }
            }
            else if (t[0].Is("INSERT"))
            {
                kind = StmtKind.Insert;
                if (!t[1].Is("INTO")) t = Cat(t.Take(1), Lex("INTO"), t.Skip(1));
            }
            else if (t[0].Is("DELETE"))
            {
                kind = StmtKind.Delete;
                t = Delete(t);
            }
            else if (t[0].Is("UPDATE"))
            {
                kind = StmtKind.Update;
                t = Update(t, ref kind);
            }
            else if (t[0].Is("TRUNCATE"))
            {
                kind = StmtKind.Delete;
                // TRUNCATE TABLE X becomes a plain DELETE FROM X, so a table's AUTOINCREMENT
                // counter keeps counting. SQL Server's TRUNCATE TABLE resets the identity to its
                // seed instead.
                t = Cat(Lex("DELETE FROM"), t.Skip(2));
            }
            t = t.SelectMany(k => k.Kind == TokKind.Var ? value(k) : new[] { k }).ToList();
            return TopToLimit(Expr(t));
        }

        /// <summary>
        /// DELETE [FROM] X WHERE ... -> DELETE FROM X WHERE ...;
        /// DELETE X FROM X JOIN ... WHERE ... -> DELETE FROM X WHERE rowid IN (SELECT X.rowid FROM X JOIN ... WHERE ...).
        /// </summary>
        static List<Tok> Delete(List<Tok> t)
        {
            int i = t[1].Is("FROM") ? 2 : 1;
            int end = NameEnd(t, i);
            string target = t[end - 1].Text;
            int from = IndexTop(t, "FROM", end);
            if (from < 0) return Cat(Lex("DELETE FROM"), t.Skip(i));
            TargetHint(t, from, target);
            return Cat(Lex("DELETE FROM"), Name(Resolve(t, from, target)), Lex("WHERE rowid IN (SELECT"), Name(target), Lex(".rowid"), t.Skip(from), Lex(")"));
        }

        /// <summary>
        /// UPDATE X SET [X].[a] = v, @p = 0 [FROM ...] [WHERE ...]: column prefixes and variable
        /// assignments are dropped; a FROM clause becomes WHERE rowid IN (SELECT X.rowid FROM ...).
        /// With no column left to set it only counts the matching rows (the row count is all
        /// such a statement yields).
        /// </summary>
        static List<Tok> Update(List<Tok> t, ref StmtKind kind)
        {
            int end = NameEnd(t, 1);
            string target = t[end - 1].Text;
            int set = IndexTop(t, "SET", end);
            int from = IndexTop(t, "FROM", set), where = IndexTop(t, "WHERE", set);
            int stop = from >= 0 ? from : where >= 0 ? where : t.Count;
            var sets = new List<Tok>();
            foreach (var a in SplitTop(t, set + 1, stop))
            {
                if (a[0].Kind == TokKind.Var) continue;
                int eq = a.FindIndex(x => x.IsSym("="));
                if (sets.Count > 0) sets.Add(new Tok(TokKind.Sym, ","));
                sets.AddRange(a.Skip(eq - 1));
            }
            if (sets.Count == 0)
            {
                kind = StmtKind.Count;
                return Cat(Lex("SELECT count(*)"), from >= 0 ? t.Skip(from) : Cat(Lex("FROM"), t.Skip(1).Take(end - 1), t.Skip(stop)));
            }
            if (from < 0) return Cat(t.Take(set + 1), sets, t.Skip(stop));
            TargetHint(t, from, target);
            return Cat(Lex("UPDATE"), Name(Resolve(t, from, target)), Lex("SET"), sets,
                Lex("WHERE rowid IN (SELECT"), Name(target), Lex(".rowid"), t.Skip(from), Lex(")"));
        }

        /// <summary>
        /// SQL Server refuses NOLOCK and READUNCOMMITTED on the table a DELETE or UPDATE changes:
        /// <paramref name="target"/> (its name or alias) in the FROM clause at <paramref name="from"/>.
        /// </summary>
        static void TargetHint(List<Tok> t, int from, string target)
        {
            for (int k = from + 1; k + 3 < t.Count; k++)
                if (t[k].IsName && Eq(t[k].Text, target) && t[k + 1].Is("WITH") && t[k + 2].IsSym("(") && (t[k + 3].Is("NOLOCK") || t[k + 3].Is("READUNCOMMITTED")))
                    throw new SqlError(1065, "The NOLOCK and READUNCOMMITTED lock hints are not allowed for target tables of INSERT, UPDATE, DELETE or MERGE statements.");
        }

        /// <summary>The table an alias names in the FROM clause at <paramref name="from"/> ("X AS a", "X a"), else the name itself.</summary>
        static string Resolve(List<Tok> t, int from, string alias)
        {
            for (int k = from + 2; k < t.Count; k++)
            {
                if (!t[k].IsName || !Eq(t[k].Text, alias) || t[k - 1].IsSym(".") || (k + 1 < t.Count && t[k + 1].IsSym("."))) continue;
                Tok p = t[k - 1].Is("AS") ? t[k - 2] : t[k - 1];
                if (p.Kind == TokKind.Ident || (p.Kind == TokKind.Word && !Reserved.Contains(p.Text))) return p.Text;
            }
            return alias;
        }

        #endregion

        #region Expressions

        /// <summary>Functions, casts, table hints and "::" rewritten; the rest is copied.</summary>
        static List<Tok> Expr(List<Tok> t)
        {
            var o = new List<Tok>();
            for (int i = 0; i < t.Count; i++)
            {
                Tok k = t[i];
                if (k.IsSym("::")) continue;
                if (k.Is("WITH") && i + 2 < t.Count && t[i + 1].IsSym("(") && TableHints.Contains(t[i + 2].Text)) { i = Close(t, i + 1); continue; }
                if (k.Is("CURRENT_TIMESTAMP")) { o.AddRange(Lex(Now)); continue; }
                if (k.Kind != TokKind.Word || i + 1 >= t.Count || !t[i + 1].IsSym("(")) { o.Add(k); continue; }
                int close = Close(t, i + 1);
                var inner = t.GetRange(i + 2, close - i - 2);
                var f = Function(k.Text.ToUpperInvariant(), inner);
                if (f == null) { o.Add(k); continue; }
                o.AddRange(f);
                i = close;
            }
            return o;
        }

        static List<Tok> Function(string name, List<Tok> inner)
        {
            Func<List<List<Tok>>> args = () => SplitTop(inner, 0, inner.Count).Select(Expr).ToList();
            switch (name)
            {
                case "CAST":
                    {
                        // The CAST's own AS is the last one outside nested parentheses.
                        int a = -1, depth = 0;
                        for (int i = 0; i < inner.Count; i++)
                        {
                            if (inner[i].IsSym("(")) depth++;
                            else if (inner[i].IsSym(")")) depth--;
                            else if (depth == 0 && inner[i].Is("AS")) a = i;
                        }
                        return Cat(Lex("CAST ("), Expr(inner.Take(a).ToList()), Lex("AS " + SqliteType(inner.Skip(a + 1).ToList()) + ")"));
                    }
                case "CONVERT":
                    {
                        var a = args();
                        // Only the type and the value are read; a third (style) argument is
                        // ignored. SQL Server uses that style to pick the date or number format of
                        // the conversion.
                        return Cat(Lex("CAST ("), a[1], Lex("AS " + SqliteType(a[0]) + ")"));
                    }
                // SQLite's length counts characters of text. SQL Server's LEN leaves out trailing
                // spaces, and its DATALENGTH counts bytes, which for nvarchar is two per
                // character. Here both give the same plain character count.
                case "LEN": case "DATALENGTH": return Call("length", args());
                case "ISNULL": return Call("ifnull", args());
                case "COUNT_BIG": return Call("count", args());
                case "SUBSTRING": return Call("substr", args());
                // last_insert_rowid() gives the rowid of the most recent insert anywhere on the
                // connection, or 0 if there was none. SQL Server's SCOPE_IDENTITY is limited to
                // the current scope and gives NULL when that scope inserted nothing.
                case "SCOPE_IDENTITY": return Lex("last_insert_rowid()");
                case "GETDATE": case "SYSDATETIME": return Lex(Now);
                case "GETUTCDATE": case "SYSUTCDATETIME": return Lex(Now.Replace(",'localtime'", ""));
                case "CHARINDEX":
                    {
                        // CHARINDEX(find, text) follows the case-insensitive collation.
                        var a = args();
                        return Cat(Lex("instr(lower("), a[1], Lex("), lower("), a[0], Lex("))"));
                    }
                case "FN_LISTEXTENDEDPROPERTY":
                    {
                        // The properties stored by sp_addextendedproperty: a level type of NULL
                        // stops at the level above, a level name of NULL takes every object.
                        var s = args().Select(x => x.Count == 1 && x[0].Is("DEFAULT") ? "NULL" : Join(x)).ToList();
                        return Lex(string.Format("(SELECT objtype, objname, name, value FROM __extprops WHERE ({0} IS NULL OR name = {0})"
                            + " AND l0type IS upper({1}) AND ({2} IS NULL OR l0name = {2}) AND l1type IS upper({3}) AND ({4} IS NULL OR l1name = {4})"
                            + " AND l2type IS upper({5}) AND ({6} IS NULL OR l2name = {6}))", s.ToArray()));
                    }
            }
            return null;
        }

        static List<Tok> Call(string name, List<List<Tok>> args)
        {
            var o = Lex(name + "(");
            for (int i = 0; i < args.Count; i++)
            {
                if (i > 0) o.Add(new Tok(TokKind.Sym, ","));
                o.AddRange(args[i]);
            }
            o.Add(new Tok(TokKind.Sym, ")"));
            return o;
        }

        static string SqliteType(List<Tok> type)
        {
            var ct = ColType.Parse(type);
            if (ct == null) throw new SqlError(243, "Type " + Join(type) + " is not a defined system type.");
            return ct.Sqlite;
        }

        /// <summary>SELECT TOP (n) / TOP n ... -> SELECT ... LIMIT n, at the end of that SELECT's level.</summary>
        static List<Tok> TopToLimit(List<Tok> t)
        {
            var o = new List<Tok>();
            var pending = new Stack<KeyValuePair<int, List<Tok>>>();
            int depth = 0;
            Action flush = () => { o.AddRange(Lex("LIMIT")); o.AddRange(pending.Pop().Value); };
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].IsSym("(")) depth++;
                if (t[i].IsSym(")"))
                {
                    while (pending.Count > 0 && pending.Peek().Key == depth) flush();
                    depth--;
                }
                if (t[i].Is("TOP") && o.Count > 0 && (o[o.Count - 1].Is("SELECT") || o[o.Count - 1].Is("DISTINCT")))
                {
                    int end = t[i + 1].IsSym("(") ? Close(t, i + 1) : i + 1;
                    pending.Push(new KeyValuePair<int, List<Tok>>(depth, t.GetRange(i + 1, end - i)));
                    i = end;
                    continue;
                }
                o.Add(t[i]);
            }
            while (pending.Count > 0) flush();
            return o;
        }

        #endregion

        #region Schema

        /// <summary>
        /// CREATE TABLE X (columns, constraints) [ON ...] -> SQLite DDL. Columns keep their T-SQL
        /// type as declared type "ms_type(n)" (so result columns report it back), an IDENTITY
        /// column becomes INTEGER PRIMARY KEY AUTOINCREMENT, text columns compare NOCASE, and
        /// timestamp columns are listed for the caller to attach row-version triggers.
        /// </summary>
        public static string CreateTable(List<Tok> t, out string table, out List<string> rowversions, out long seed)
        {
            int end = NameEnd(t, 2);
            table = t[end - 1].Text;
            rowversions = new List<string>();
            seed = 1;
            string identity = null;
            var parts = new List<string>();
            foreach (var e in SplitTop(t, end + 1, Close(t, end)))
            {
                int i = e[0].Is("CONSTRAINT") ? 2 : 0;
                if (e[i].Is("PRIMARY") || e[i].Is("FOREIGN") || e[i].Is("UNIQUE") || e[i].Is("CHECK"))
                {
                    string c = Constraint(e, i, identity);
                    if (c != null) parts.Add((i == 2 ? "CONSTRAINT " + new Tok(TokKind.Ident, e[1].Text) + " " : "") + c);
                }
                else
                    parts.Add(Column(e, ref identity, rowversions, ref seed));
            }
            return "CREATE TABLE " + new Tok(TokKind.Ident, table) + " (" + string.Join(", ", parts) + ")";
        }

        static string Column(List<Tok> e, ref string identity, List<string> rowversions, ref long seed)
        {
            int typeEnd = e.Count > 2 && e[2].IsSym("(") ? Close(e, 2) + 1 : 2;
            var typeToks = e.GetRange(1, typeEnd - 1);
            var type = ColType.Parse(typeToks);
            if (type == null) throw new SqlError(2715, "Column, parameter, or variable: cannot find data type " + e[1].Text + ".");
            var sb = new StringBuilder(new Tok(TokKind.Ident, e[0].Text).ToString());
            int idx = e.FindIndex(x => x.Is("IDENTITY"));
            if (idx > 0)
            {
                identity = e[0].Text;
                // Only the seed of IDENTITY(seed, increment) is read, and the increment is
                // ignored. SQLite's AUTOINCREMENT always steps by one, while SQL Server steps by
                // the declared increment.
                if (idx + 2 < e.Count && e[idx + 1].IsSym("(")) seed = long.Parse(e[idx + 2].Text, CultureInfo.InvariantCulture);
                sb.Append(" INTEGER PRIMARY KEY AUTOINCREMENT");
            }
            else
                sb.Append(" ms_" + string.Concat(typeToks.Select(x => x.IsName ? x.Text.ToLowerInvariant() : x.Text)).Replace("(max)", ""));
            if (type.Kind == SqlKind.Timestamp) rowversions.Add(e[0].Text);
            for (int k = typeEnd; k < e.Count; k++)
            {
                if (e[k].Is("NOT") && k + 1 < e.Count && e[k + 1].Is("NULL"))
                {
                    // timestamp columns are filled by a trigger after the row is in.
                    if (type.Kind != SqlKind.Timestamp) sb.Append(" NOT NULL");
                    k++;
                }
                else if (e[k].Is("DEFAULT"))
                {
                    int last = e[k + 1].IsSym("(") ? Close(e, k + 1) : k + 1;
                    sb.Append(" DEFAULT (" + Join(Expr(e.GetRange(k + 1, last - k))) + ")");
                    k = last;
                }
                else if (e[k].Is("PRIMARY") && idx < 0) sb.Append(" PRIMARY KEY");
                else if (e[k].Is("UNIQUE")) sb.Append(" UNIQUE");
                else if (e[k].Is("REFERENCES"))
                {
                    int rEnd = NameEnd(e, k + 1);
                    sb.Append(" REFERENCES " + new Tok(TokKind.Ident, e[rEnd - 1].Text));
                    if (rEnd < e.Count && e[rEnd].IsSym("(")) { sb.Append(" (" + Names(e, rEnd) + ")"); k = Close(e, rEnd); } else k = rEnd - 1;
                }
                else if ((e[k].Is("COLLATE") || e[k].Is("CONSTRAINT")) && k + 1 < e.Count) k++;
                else if (e[k].IsSym("(")) k = Close(e, k);
            }
            // Every type that ColType parses as NVarChar compares case-insensitively here: char,
            // varchar, nchar, nvarchar, text, ntext, xml, sysname, sql_variant and time. That
            // includes columns SQL Server would compare case-sensitively under a case-sensitive
            // collation.
            if (type.Kind == SqlKind.NVarChar) sb.Append(" COLLATE NOCASE");
            return sb.ToString();
        }

        /// <summary>PRIMARY KEY / UNIQUE / FOREIGN KEY ... REFERENCES; CHECK is not kept.</summary>
        static string Constraint(List<Tok> e, int i, string identity)
        {
            // Table CHECK constraints are dropped, and so are column ones, since the column loop
            // skips the parenthesised condition. SQL Server rejects rows that fail a CHECK, while
            // here such rows are stored.
            if (e[i].Is("CHECK")) return null;
            int open = e.FindIndex(i, x => x.IsSym("("));
            string cols = Names(e, open);
            if (e[i].Is("PRIMARY")) return Eq(cols, new Tok(TokKind.Ident, identity ?? "").ToString()) ? null : "PRIMARY KEY (" + cols + ")";
            if (e[i].Is("UNIQUE")) return "UNIQUE (" + cols + ")";
            int refs = e.FindIndex(open, x => x.Is("REFERENCES"));
            int rEnd = NameEnd(e, refs + 1);
            int rClose = Close(e, rEnd);
            string s = "FOREIGN KEY (" + cols + ") REFERENCES " + new Tok(TokKind.Ident, e[rEnd - 1].Text) + " (" + Names(e, rEnd) + ")";
            int nfr = e.FindIndex(rClose, x => x.Is("NOT"));
            return (s + " " + Join(e.Skip(rClose + 1).Take((nfr < 0 ? e.Count : nfr) - rClose - 1))).Trim();
        }

        /// <summary>The quoted column names of a "( a [ASC], b ... )" list.</summary>
        static string Names(List<Tok> e, int open)
        {
            return string.Join(", ", SplitTop(e, open + 1, Close(e, open)).Select(p => new Tok(TokKind.Ident, p[0].Text).ToString()));
        }

        #endregion

        #region Result types

        /// <summary>
        /// The types the outer select items give their aliases, for result columns whose type
        /// SQLite cannot report (expressions): COUNT -> int, COUNT_BIG -> bigint, an item holding
        /// CAST(.. AS type) -> that type (also inside CASE), [x].[y] AS [z] -> the type of the
        /// item y of a subquery.
        /// </summary>
        public static Dictionary<string, ColType> TypeHints(List<Tok> t)
        {
            // Every "expr AS alias" select item: alias, its parenthesis depth, its type or the name it copies.
            var items = new List<Tuple<string, int, ColType, string>>();
            var opens = new Stack<int>();
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].IsSym("(")) opens.Push(i);
                else if (t[i].IsSym(")") && opens.Count > 0) opens.Pop();
                if (!t[i].Is("AS") || i + 1 >= t.Count || !t[i + 1].IsName) continue;
                int open = opens.Count > 0 ? opens.Peek() : -1;
                if (open > 0 && (t[open - 1].Is("CAST") || t[open - 1].Is("CONVERT"))) continue;
                int s = i - 1, depth = 0;
                for (; s >= 0; s--)
                {
                    if (t[s].IsSym(")")) depth++;
                    else if (t[s].IsSym("(") && depth-- == 0) break;
                    else if (depth == 0 && (t[s].IsSym(",") || t[s].Is("SELECT") || t[s].Is("DISTINCT") || t[s].Is("FROM") || t[s].Is("JOIN"))) break;
                }
                if (s < 0 || t[s].Is("FROM") || t[s].Is("JOIN")) continue; // a table alias
                var item = t.GetRange(s + 1, i - s - 1);
                if (item.Count > 0 && item[0].Is("TOP")) item = item.Skip(item[1].IsSym("(") ? Close(item, 1) + 1 : 2).ToList();
                if (item.Count == 0) continue;
                ColType type = null;
                int cast = item.FindIndex(x => x.Is("CAST"));
                if (item[0].Is("COUNT")) type = ColType.Of(SqlKind.Int);
                else if (item[0].Is("COUNT_BIG")) type = ColType.Of(SqlKind.BigInt);
                else if (cast >= 0 && cast + 1 < item.Count && item[cast + 1].IsSym("("))
                {
                    int close = Close(item, cast + 1), a = close - 1;
                    while (a > cast && !item[a].Is("AS")) a--;
                    type = ColType.Parse(item.GetRange(a + 1, close - a - 1));
                }
                string copies = type == null && NameEnd(item, 0) == item.Count ? item[item.Count - 1].Text : null;
                items.Add(Tuple.Create(t[i + 1].Text, opens.Count, type, copies));
            }
            var hints = new Dictionary<string, ColType>(StringComparer.OrdinalIgnoreCase);
            foreach (var top in items.Where(x => x.Item2 == 0))
            {
                var cur = top;
                for (int hop = 0; cur != null && cur.Item3 == null && cur.Item4 != null && hop < 5; hop++)
                    cur = items.FirstOrDefault(x => x.Item2 > 0 && Eq(x.Item1, cur.Item4) && x != cur);
                if (cur != null && cur.Item3 != null && !hints.ContainsKey(top.Item1)) hints[top.Item1] = cur.Item3;
            }
            return hints;
        }

        #endregion
    }

    enum SqlKind { Int, BigInt, SmallInt, TinyInt, Bit, DateTime, Decimal, Float, Real, NVarChar, VarBinary, Timestamp, Guid }

    /// <summary>A column type as the stand-in reports it to the client.</summary>
    class ColType
    {
        public SqlKind Kind;
        public byte Precision = 18, Scale;

        public static ColType Of(SqlKind kind) { return new ColType { Kind = kind }; }

        /// <summary>A T-SQL type: name [ ( n [, m] ) ].</summary>
        public static ColType Parse(List<Tok> t)
        {
            if (t.Count == 0) return null;
            var nums = t.Where(x => x.Kind == TokKind.Num).Select(x => int.Parse(x.Text, CultureInfo.InvariantCulture)).ToList();
            return Parse(t[0].Text, nums.Count > 0 ? nums[0] : -1, nums.Count > 1 ? nums[1] : -1);
        }

        public static ColType Parse(string name, int a, int b)
        {
            switch (name.ToLowerInvariant())
            {
                case "int": case "integer": return Of(SqlKind.Int);
                case "bigint": return Of(SqlKind.BigInt);
                case "smallint": return Of(SqlKind.SmallInt);
                case "tinyint": return Of(SqlKind.TinyInt);
                case "bit": return Of(SqlKind.Bit);
                // date, datetime2, smalldatetime and datetimeoffset all report as DateTime. SQL
                // Server keeps them as distinct types, with their own ranges and precision, and
                // datetimeoffset carries a time-zone offset.
                case "datetime": case "datetime2": case "smalldatetime": case "date": case "datetimeoffset": return Of(SqlKind.DateTime);
                case "decimal": case "numeric": return new ColType { Kind = SqlKind.Decimal, Precision = (byte)(a < 0 ? 18 : a), Scale = (byte)(b < 0 ? 0 : b) };
                case "money": return new ColType { Kind = SqlKind.Decimal, Precision = 19, Scale = 4 };
                case "smallmoney": return new ColType { Kind = SqlKind.Decimal, Precision = 10, Scale = 4 };
                case "float": return Of(a > 0 && a <= 24 ? SqlKind.Real : SqlKind.Float);
                case "real": return Of(SqlKind.Real);
                case "char": case "varchar": case "nchar": case "nvarchar": case "text": case "ntext": case "xml":
                // time reports as NVarChar, so clients see text. SQL Server has a separate time
                // type.
                case "sysname": case "sql_variant": case "time": return Of(SqlKind.NVarChar);
                case "binary": case "varbinary": case "image": return Of(SqlKind.VarBinary);
                case "timestamp": case "rowversion": return Of(SqlKind.Timestamp);
                case "uniqueidentifier": return Of(SqlKind.Guid);
            }
            return null;
        }

        /// <summary>The type of a result column from its SQLite declared type ("ms_varchar(50)", "INTEGER"), or null.</summary>
        public static ColType FromDecl(string decl)
        {
            if (string.Equals(decl, "INTEGER", StringComparison.OrdinalIgnoreCase)) return Of(SqlKind.Int);
            if (decl == null || !decl.StartsWith("ms_", StringComparison.Ordinal)) return null;
            return Parse(TSql.Tokenize(decl.Substring(3)));
        }

        /// <summary>The SQLite type a CAST to this type becomes.</summary>
        public string Sqlite
        {
            get
            {
                switch (Kind)
                {
                    case SqlKind.Decimal: return "NUMERIC";
                    case SqlKind.Float: case SqlKind.Real: return "REAL";
                    case SqlKind.NVarChar: case SqlKind.DateTime: case SqlKind.Guid: return "TEXT";
                    case SqlKind.VarBinary: case SqlKind.Timestamp: return "BLOB";
                    default: return "INTEGER";
                }
            }
        }
    }
}
