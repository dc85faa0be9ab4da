using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using Widgetsphere.EFCore.Attributes;
using Widgetsphere.EFCore.DataAccess;

namespace Acme.EFExample.EFDAL
{
    /// <summary>
    /// Splits the SQL that LINQ to SQL generates for a query into its FROM and WHERE clauses, so
    /// the batch commands can run them under their own SELECT INTO, DELETE or UPDATE. A table whose
    /// entity keeps some columns in a base table (Customer in SystemUser) gets that table joined on
    /// its key, and every column reference is moved to the table that holds the column.
    /// </summary>
    internal class LinqSQLParser
    {
        internal enum ObjectTypeConstants
        {
            Table,
        }

        private string _fromClause = string.Empty;
        private string _whereClause = string.Empty;
        private readonly LinqSQLFromClauseCollection _fromLinkList = new LinqSQLFromClauseCollection();

        private LinqSQLParser()
        {
        }

        /// <summary>
        /// The tables of the FROM clause with their aliases, joined base tables included.
        /// </summary>
        internal LinqSQLFromClauseCollection FromLinkList
        {
            get { return _fromLinkList; }
        }

        internal static LinqSQLParser Create(string sql, ObjectTypeConstants type)
        {
            var parser = new LinqSQLParser();
            parser.Parse(sql);
            return parser;
        }

        /// <summary>
        /// The FROM clause, each table under schema dbo, with the NOLOCK hint when asked for.
        /// </summary>
        internal string GetFromClause(QueryOptimizer optimizer)
        {
            if (!optimizer.NoLocking) return _fromClause;
            return Regex.Replace(_fromClause, @"(\[dbo\]\.\[\w+\] AS \[\w+\])", "$1 WITH (NOLOCK)");
        }

        /// <summary>
        /// The WHERE clause, or an empty string when the query has none.
        /// </summary>
        internal string GetWhereClause()
        {
            return _whereClause;
        }

        private void Parse(string sql)
        {
            int fromIndex = IndexOfClause(sql, "FROM", 0);
            if (fromIndex < 0) throw new Exception("The query has no FROM clause.");
            int whereIndex = IndexOfClause(sql, "WHERE", fromIndex);
            int endIndex = IndexOfClause(sql, "ORDER BY", fromIndex);
            if (endIndex < 0) endIndex = sql.Length;
            if (whereIndex < 0) whereIndex = endIndex;

            string from = sql.Substring(fromIndex, whereIndex - fromIndex).Trim();
            string where = sql.Substring(whereIndex, endIndex - whereIndex).Trim();

            // Put each table under its schema and join the base tables of its entity right after it
            var tables = Regex.Matches(from, @"(?<!\]\.)\[(\w+)\] AS \[(\w+)\]");
            var remaps = new List<KeyValuePair<string, Type>>();
            int baseIndex = 0;
            for (int i = tables.Count - 1; i >= 0; i--)
            {
                var match = tables[i];
                var item = new LinqSQLFromClause(match.Groups[1].Value, match.Groups[2].Value, null);
                _fromLinkList.Insert(0, item);
                string text = "[dbo].[" + item.TableName + "] AS [" + item.Alias + "]";
                Type entityType = typeof(LinqSQLParser).Assembly.GetType(typeof(Entity.Country).Namespace + "." + item.TableName);
                if (entityType != null)
                {
                    remaps.Add(new KeyValuePair<string, Type>(item.Alias, entityType));
                    List<string> keys = GetPrimaryKeyFields(entityType);
                    foreach (var baseTable in GetEntityTables(entityType))
                    {
                        if (string.Equals(baseTable, item.TableName, StringComparison.OrdinalIgnoreCase)) continue;
                        var link = new LinqSQLFromClause(baseTable, "z" + baseIndex++, item.Alias);
                        _fromLinkList.Add(link);
                        text += "\nINNER JOIN [dbo].[" + link.TableName + "] AS [" + link.Alias + "] ON " +
                            string.Join(" AND ", keys.ConvertAll(key => "[" + item.Alias + "].[" + key + "] = [" + link.Alias + "].[" + key + "]"));
                    }
                }
                from = from.Substring(0, match.Index) + text + from.Substring(match.Index + match.Length);
            }

            // Move each column reference to the alias of the table that holds the column
            foreach (var remap in remaps)
            {
                MethodInfo method = remap.Value.GetMethod("GetRemappedLinqSql", BindingFlags.Static | BindingFlags.NonPublic);
                from = (string)method.Invoke(null, new object[] { from, remap.Key, _fromLinkList });
                where = (string)method.Invoke(null, new object[] { where, remap.Key, _fromLinkList });
            }

            _fromClause = from;
            _whereClause = where;
        }

        /// <summary>
        /// The tables that hold the fields of an entity, read from its field-to-table mapping.
        /// </summary>
        private static List<string> GetEntityTables(Type entityType)
        {
            var list = new List<string>();
            foreach (string name in Enum.GetNames(GetFieldNameConstants(entityType)))
            {
                string table = GetTableFromFieldNameSqlMapping(entityType, name);
                if (!list.Contains(table)) list.Add(table);
            }
            return list;
        }

        internal static string GetTableFromFieldNameSqlMapping(Type entityType, string field)
        {
            MethodInfo method = entityType.GetMethod("GetTableFromFieldNameSqlMapping", BindingFlags.Static | BindingFlags.NonPublic);
            return (string)method.Invoke(null, new object[] { field });
        }

        private static Type GetFieldNameConstants(Type entityType)
        {
            return ((FieldNameConstantsAttribute)Attribute.GetCustomAttribute(entityType, typeof(FieldNameConstantsAttribute), false)).TargetType;
        }

        private static List<string> GetPrimaryKeyFields(Type entityType)
        {
            var list = new List<string>();
            foreach (FieldInfo field in GetFieldNameConstants(entityType).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (field.IsDefined(typeof(PrimaryKeyAttribute), false))
                    list.Add(field.Name);
            }
            return list;
        }

        /// <summary>
        /// The position of a clause keyword outside brackets, quotes and parentheses, or -1.
        /// </summary>
        private static int IndexOfClause(string sql, string keyword, int start)
        {
            int depth = 0;
            for (int i = start; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'') i = sql.IndexOf('\'', i + 1);
                else if (c == '[') i = sql.IndexOf(']', i + 1);
                else if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (depth == 0 && (i == 0 || char.IsWhiteSpace(sql[i - 1])) &&
                    string.Compare(sql, i, keyword, 0, keyword.Length, StringComparison.OrdinalIgnoreCase) == 0 &&
                    (i + keyword.Length == sql.Length || char.IsWhiteSpace(sql[i + keyword.Length])))
                    return i;
                if (i < 0) break;
            }
            return -1;
        }
    }

    /// <summary>
    /// A table of a FROM clause: its name, its alias and, for a joined base table, the alias of
    /// the table it was joined to.
    /// </summary>
    internal class LinqSQLFromClause
    {
        internal LinqSQLFromClause(string tableName, string alias, string parentAlias)
        {
            this.TableName = tableName;
            this.Alias = alias;
            this.ParentAlias = parentAlias;
        }

        internal string TableName { get; private set; }
        internal string Alias { get; private set; }
        internal string ParentAlias { get; private set; }
    }

    internal class LinqSQLFromClauseCollection : List<LinqSQLFromClause>
    {
        /// <summary>
        /// The alias under which the table baseTable of the entity aliased parentAlias stands in
        /// the FROM clause: parentAlias itself for the entity's own table, else the alias of the
        /// joined base table.
        /// </summary>
        internal string GetBaseAliasTable(string parentAlias, string baseTable)
        {
            foreach (var item in this)
            {
                if ((item.Alias == parentAlias || item.ParentAlias == parentAlias) &&
                    string.Equals(item.TableName, baseTable, StringComparison.OrdinalIgnoreCase))
                    return item.Alias;
            }
            return parentAlias;
        }
    }
}
