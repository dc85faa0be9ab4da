using System;
using System.Data.Common;
using System.Data.Linq;
using System.Linq.Expressions;
using Widgetsphere.EFCore.DataAccess;

namespace Acme.EFExample.EFDAL
{
    /// <summary>
    /// Bulk update of one column of the entity T straight in the database, for the rows that the
    /// LINQ to SQL query class K selects.
    /// </summary>
    internal static class BusinessObjectQuery<T, K, P>
        where K : class
    {
        /// <summary>
        /// Sets the column chosen by select to newValue on every row matched by where, and returns
        /// the number of rows updated. The column is named by getDatabaseFieldName; the table that
        /// holds it comes from the entity's field mapping, so a column of a base table is updated
        /// there. The last argument is taken as the callers pass it; nothing here reads it.
        /// </summary>
        internal static int UpdateData(Expression<Func<K, P>> select, Expression<Func<K, bool>> where, P newValue, string tableName, GetDatabaseFieldNameDelegate getDatabaseFieldName, bool flag)
        {
            var member = select.Body as MemberExpression;
            if (member == null) throw new Exception("The select clause is not valid.");
            string column = getDatabaseFieldName(member.Member.Name);
            if (string.IsNullOrEmpty(column)) throw new Exception("The select clause is not valid.");

            DataContext db = new DataContext(DBHelper.GetConnection());
            Table<K> table = db.GetTable<K>();
            DbCommand command = BusinessEntityQuery.GetCommand<K>(db, table, where);
            command.CommandTimeout = 30;

            LinqSQLParser parser = LinqSQLParser.Create(command.CommandText, LinqSQLParser.ObjectTypeConstants.Table);
            string rootAlias = parser.FromLinkList.Find(x => x.TableName == tableName).Alias;
            string alias = parser.FromLinkList.GetBaseAliasTable(rootAlias, LinqSQLParser.GetTableFromFieldNameSqlMapping(typeof(T), column));

            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = "@newValue";
            parameter.Value = (object)newValue ?? DBNull.Value;
            command.Parameters.Add(parameter);

            command.CommandText = "UPDATE [" + alias + "] SET [" + column + "] = @newValue\r\n" +
                parser.GetFromClause(new QueryOptimizer()) + "\r\n" +
                parser.GetWhereClause() + "\r\n" +
                ";select @@rowcount";

            db.Connection.Open();
            try
            {
                return (int)command.ExecuteScalar();
            }
            finally
            {
                db.Connection.Close();
            }
        }
    }
}
