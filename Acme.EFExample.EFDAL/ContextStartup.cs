/*
 * Holds a modifier string, set once through the constructor, and a freely settable lazy-loading
 * string.
 */
using System;
using Widgetsphere.EFCore.DataAccess;

namespace Acme.EFExample.EFDAL
{
    public class ContextStartup
    {
        public ContextStartup(String modifier)
        {
            Modifer = modifier;
        }

        public virtual String Modifer { get; protected internal set; }

        public virtual String AllowLazyLoading { get; set; }
    }
}
