/*
 * A system user with audit and concurrency data and its region and country.
 */
using Widgetsphere.EFCore.DataAccess;

namespace Acme.EFExample.EFDAL.Interfaces.Entity
{
    public interface ISystemUser : IBusinessObject, ICreatedAudit, IModifiedAudit, IConcurrencyAudit
    {
        IRegion Region { get; set; }
        ICountry Country { get; set; }
    }
}
