/*
 * Describes the data context in interface types: a queryable set for each entity, the startup it
 * was opened with, and methods that add an entity or delete one entity or a list.
 */
using System.Collections.Generic;
using Acme.EFExample.EFDAL.Interfaces.Entity;
using Widgetsphere.EFCore.DataAccess;

namespace Acme.EFExample.EFDAL.Interfaces
{
    /// <summary>
    /// The data context: its entity sets and the methods that add and delete entities.
    /// </summary>
    public interface IEFExampleEntities
    {
        ContextStartup ContextStartup { get; }
        System.Data.Objects.IObjectSet<ICountry> Country { get; }
        System.Data.Objects.IObjectSet<ICustomer> Customer { get; }
        System.Data.Objects.IObjectSet<ICustomerType> CustomerType { get; }
        System.Data.Objects.IObjectSet<IRegion> Region { get; }
        System.Data.Objects.IObjectSet<ISystemUser> SystemUser { get; }
        void AddItem(IBusinessObject entity);
        void DeleteItem(IBusinessObject entity);
        void DeleteItem(IEnumerable<IBusinessObject> entityList);
    }
}
