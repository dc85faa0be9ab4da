namespace Acme.EFExample.EFDAL
{
    using Acme.EFExample.EFDAL.Interfaces;
    using System.ComponentModel;

    public enum CustomerTypeConstants
    {
        [Description("")]
        BigFish = 1,
        [Description("")]
        LittleFish = 2
    }

    public enum EntityMappingConstants
    {
        Country,
        Customer,
        CustomerType,
        Region,
        SystemUser
    }

    internal delegate string GetDatabaseFieldNameDelegate(string field);
}
