/*
 * A customer type, read-only, with audit and concurrency data and its customers.
 */
using System.Collections.Generic;
using Widgetsphere.EFCore.DataAccess;

namespace Acme.EFExample.EFDAL.Interfaces.Entity
{
    public interface ICustomerType : IReadOnlyBusinessObject, ICreatedAudit, IModifiedAudit, IConcurrencyAudit
    {
        ICollection<ICustomer> CustomerList { get; }
    }
}
