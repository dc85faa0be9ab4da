/*
 * A country with audit and concurrency data and the system users linked to it.
 */
using System.Collections.Generic;
using Widgetsphere.EFCore.DataAccess;

namespace Acme.EFExample.EFDAL.Interfaces.Entity
{
    public interface ICountry : IBusinessObject, ICreatedAudit, IModifiedAudit, IConcurrencyAudit
    {
        ICollection<ISystemUser> SystemUserList { get; }
    }
}
