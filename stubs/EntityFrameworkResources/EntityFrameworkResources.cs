// Stand-in for the embedded schema resources that Debian's Mono build of System.Data.Entity (EF4)
// leaves out: the CSDL/SSDL/MSL schemas and the SqlClient provider manifest. EF4 asks its own
// assembly for them by name; this serves the files of the same names that the EntityFramework
// package ships. The package's provider manifest is newer than EF4, so its types and functions
// of a primitive type kind that EF4 does not know are left out.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace EntityFrameworkResources
{
    public static class SchemaResources
    {
        private static bool _registered;

        /// <summary>
        /// Call once at start, before the first ObjectContext is created.
        /// </summary>
        public static void Register()
        {
            if (_registered) return;
            _registered = true;
            AppDomain.CurrentDomain.ResourceResolve += (sender, args) =>
                args.RequestingAssembly != null && args.RequestingAssembly.GetName().Name == "System.Data.Entity" ? new ResourceSource() : null;
        }

        /// <summary>
        /// The assembly EF4 is handed for a missing resource: it reads the resource from the
        /// EntityFramework package's assemblies.
        /// </summary>
        private class ResourceSource : Assembly
        {
            public override Stream GetManifestResourceStream(string name)
            {
                foreach (Assembly assembly in new[] { typeof(System.Data.Entity.DbContext).Assembly, typeof(System.Data.Entity.SqlServer.SqlProviderServices).Assembly })
                {
                    Stream stream = assembly.GetManifestResourceStream(name);
                    if (stream == null) continue;
                    if (!name.EndsWith("ProviderManifest.xml", StringComparison.Ordinal)) return stream;
                    return FilterProviderManifest(stream);
                }
                return null;
            }

            private static Stream FilterProviderManifest(Stream stream)
            {
                var known = Enum.GetNames(typeof(System.Data.Metadata.Edm.PrimitiveTypeKind));
                XDocument manifest = XDocument.Load(stream);
                manifest.Descendants().Where(e => e.Name.LocalName == "Type" && !known.Contains((string)e.Attribute("PrimitiveTypeKind"))).Remove();
                manifest.Descendants().Where(e => e.Name.LocalName == "Function" && e.Descendants().Any(p => p.Attribute("Type") != null && !known.Contains((string)p.Attribute("Type")))).Remove();
                var result = new MemoryStream();
                manifest.Save(result);
                result.Position = 0;
                return result;
            }
        }
    }
}
