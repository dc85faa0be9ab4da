using System;
using System.Configuration;
using System.Reflection;
using System.Web;

namespace AcmeEFExample.Tests
{
    /// <summary>
    /// Prepares the test process for the DAL.
    /// </summary>
    internal static class TestDatabase
    {
        private static readonly object _sync = new object();
        private static bool _prepared;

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
