/*
 * A customer: a system user that also has a customer type.
 */
namespace Acme.EFExample.EFDAL.Interfaces.Entity
{
    public interface ICustomer : ISystemUser
    {
        ICustomerType CustomerType { get; set; }
    }
}
