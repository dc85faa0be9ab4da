using System.Configuration;
using System.Data.EntityClient;
using System.Data.SqlClient;
using System.Reflection;
using Acme.EFExample.EFDAL;
using Xunit;

namespace AcmeEFExample.Tests
{
    public class ModelCheckTests
    {
        public ModelCheckTests()
        {
            TestDatabase.Start();
        }

        private static void SetProperty(string name, string value)
        {
            using (var connection = new SqlConnection(TestDatabase.ProviderConnectionString))
            using (var command = new SqlCommand("EXEC sp_updateextendedproperty @name = @name, @value = @value", connection))
            {
                command.Parameters.AddWithValue("@name", name);
                command.Parameters.AddWithValue("@value", value);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        [Fact]
        public void TheSchemaScriptsDatabaseIsThisModels()
        {
            using (var context = new EFExampleEntities())
            {
                Assert.True(context.IsValidConnection());
            }
        }

        [Fact]
        public void AContextBuiltForAnotherDatabaseChecksThatDatabase()
        {
            var entity = new EntityConnectionStringBuilder(ConfigurationManager.ConnectionStrings["EFExampleEntities"].ConnectionString);
            // The second server listens on 14331 and runs no script, so this connection string
            // leads to an empty database, where the test expects false rather than an exception.
            entity.ProviderConnectionString = new SqlConnectionStringBuilder(entity.ProviderConnectionString) { DataSource = "127.0.0.1,14331" }.ToString();
            var emptyServer = TestDatabase.StartServer("14331");
            try
            {
                using (var context = new EFExampleEntities(entity.ToString()))
                {
                    Assert.False(context.IsValidConnection(false));
                }
            }
            finally
            {
                // Killed even when the assertion fails, so the process does not keep port 14331
                // open.
                emptyServer.Kill();
            }
        }

        [Fact]
        public void AnotherVersionOrModelKeyIsRefused()
        {
            using (var context = new EFExampleEntities())
            {
                try
                {
                    // Any dbVersion other than context.Version fails the full check but passes the
                    // check with false, and an upper-cased ModelKey is still accepted.
                    SetProperty("dbVersion", "0.0.0.0.24");
                    Assert.False(context.IsValidConnection());
                    Assert.True(context.IsValidConnection(false));

                    SetProperty("ModelKey", context.ModelKey.ToUpper());
                    Assert.True(context.IsValidConnection(false));

                    // A different key fails even the check that skips the version.
                    SetProperty("ModelKey", "00000000-0000-0000-0000-000000000000");
                    Assert.False(context.IsValidConnection(false));
                }
                finally
                {
                    // The model's own values are put back because the server and its database
                    // outlive this test.
                    SetProperty("dbVersion", context.Version);
                    SetProperty("ModelKey", context.ModelKey);
                }
            }
        }

        [Fact]
        public void AnEmptyProviderConnectionStringIsRefused()
        {
            var setting = ConfigurationManager.ConnectionStrings["EFExampleEntities"];
            // ConfigurationElement's private readOnly flag is cleared so the loaded connection
            // string can be replaced, then set again once the saved string is back.
            FieldInfo readOnly = typeof(ConfigurationElement).GetField("readOnly", BindingFlags.NonPublic | BindingFlags.Instance);
            string saved = setting.ConnectionString;
            using (var context = new EFExampleEntities())
            {
                readOnly.SetValue(setting, false);
                try
                {
                    setting.ConnectionString = "provider=System.Data.SqlClient;provider connection string=\"\"";
                    // The context was made before the change, so the test expects the check to
                    // read the setting at the time it runs.
                    Assert.False(context.IsValidConnection(false));
                }
                finally
                {
                    setting.ConnectionString = saved;
                    readOnly.SetValue(setting, true);
                }
            }
        }
    }
}
