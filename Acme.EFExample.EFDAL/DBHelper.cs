/*
 * Creates SQL Server ADO.NET objects for the data layer: an unopened connection built from the
 * entity context's connection string, a command bound to a given connection, and input or
 * return-value parameters added to that command.
 */
using System.Data;
using System.Data.SqlClient;


namespace Acme.EFExample.EFDAL
{
    internal class DBHelper
    {
        internal static IDbConnection GetConnection()
        {
            return new System.Data.SqlClient.SqlConnection(EFExampleEntities.GetConnectionString());
        }

        internal static IDbCommand GetCommand(string commandText, CommandType commandType, IDbConnection connection)
        {
            // The cast throws InvalidCastException unless the connection is a SqlConnection, such
            // as one from GetConnection.
            return new SqlCommand(commandText)
            {
                CommandType = commandType,
                Connection = (SqlConnection)connection
            };
        }

        /// <summary>
        /// A null value is sent as DBNull.Value, a database null.
        /// </summary>
        internal static void AddParameter(IDbCommand cmd, string parameterName, object value)
        {
            SqlParameter param = new SqlParameter(parameterName, value ?? System.DBNull.Value);
            cmd.Parameters.Add(param);
        }

        internal static void AddReturnParameter(IDbCommand cmd)
        {
            SqlParameter param = new SqlParameter();
            param.ParameterName = "@RETURN_VALUE";
            // After the command executes, the stored procedure's return value appears in this
            // parameter's Value.
            param.Direction = ParameterDirection.ReturnValue;
            cmd.Parameters.Add(param);
        }
    }
}
