[assembly: global::System.Data.Objects.DataClasses.EdmSchemaAttribute()]
[assembly: global::System.Data.Objects.DataClasses.EdmRelationshipAttribute("Acme.EFExample.EFDAL.Entity", "FK__Customer_CustomerType", "CustomerType", global::System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(global::Acme.EFExample.EFDAL.Entity.CustomerType), "CustomerList", global::System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(global::Acme.EFExample.EFDAL.Entity.Customer), isForeignKey: true)]
[assembly: global::System.Data.Objects.DataClasses.EdmRelationshipAttribute("Acme.EFExample.EFDAL.Entity", "FK__SystemUser_Country", "Country", global::System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(global::Acme.EFExample.EFDAL.Entity.Country), "SystemUserList", global::System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(global::Acme.EFExample.EFDAL.Entity.SystemUser), isForeignKey: true)]
[assembly: global::System.Data.Objects.DataClasses.EdmRelationshipAttribute("Acme.EFExample.EFDAL.Entity", "FK__SystemUser_Region", "Region", global::System.Data.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(global::Acme.EFExample.EFDAL.Entity.Region), "SystemUserList", global::System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(global::Acme.EFExample.EFDAL.Entity.SystemUser), isForeignKey: true)]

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
