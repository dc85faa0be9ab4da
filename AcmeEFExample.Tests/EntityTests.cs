/*
 * Exercises the generated entity classes: field access by name constant and by property
 * expression, length limits with optional truncation, the refusal of key, audit and foreign
 * fields, cloning and equivalence, primary-key equality and the model lookups on the context. Only
 * one test creates an EFExampleEntities context, and it only asks it about fields and entities.
 * Each test instance first calls TestDatabase.Prepare, which registers the EF4 schema resources
 * and keeps app.config readable, once per process.
 */
using System;
using Acme.EFExample.EFDAL;
using Acme.EFExample.EFDAL.Entity;
using Acme.EFExample.EFDAL.Entity.Metadata;
using Widgetsphere.EFCore.DataAccess;
using Xunit;

namespace AcmeEFExample.Tests
{
    public class EntityTests
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so this runs before each one; Prepare returns
        /// at once after its first call.
        /// </summary>
        public EntityTests()
        {
            TestDatabase.Prepare();
        }

        [Fact]
        public void FieldsAreReadAndWrittenByNameConstant()
        {
            var country = new Country();
            country.SetValue(Country.FieldNameConstants.Name, "Spain");
            Assert.Equal("Spain", country.GetValue(Country.FieldNameConstants.Name));
            Assert.Equal("Spain", country.GetString(Country.FieldNameConstants.Name));

            var region = new Region();
            // The value is typed int? to match SqMiles, whose field type
            // FieldRulesAndMetadataAreFound expects to be int?.
            region.SetValue(x => x.SqMiles, (int?)120);
            Assert.Equal(120, region.GetInteger(Region.FieldNameConstants.SqMiles));
            // A new Region has no SqMiles, so the fallback argument, -1, is expected back.
            Assert.Equal(-1, new Region().GetInteger(Region.FieldNameConstants.SqMiles, -1));
            Assert.NotNull(region.ModifiedDate);

            var customer = new Customer();
            customer.SetValue(Customer.FieldNameConstants.Active, true);
            // The string "7" is expected to be converted to the int property's type.
            customer.SetValue(Customer.FieldNameConstants.MyInt, "7");
            Assert.Equal(true, customer.Active);
            Assert.Equal(7, customer.MyInt);
            // Assert.Throws matches the exact type, so these tests expect a plain Exception and
            // not a subclass; null cannot go into MyInt.
            Assert.Throws<Exception>(() => customer.SetValue(Customer.FieldNameConstants.MyInt, null));
        }

        [Fact]
        public void LengthRulesRefuseOrTruncate()
        {
            var country = new Country();
            // 101 characters, one more than the limit of 100 that Name is expected to have.
            string name = new string('x', 101);
            Assert.Equal(100, Country.GetMaxLength(Country.FieldNameConstants.Name));
            // A refused write is expected to leave Name untouched, here still null.
            Assert.Throws<Exception>(() => country.SetValue(Country.FieldNameConstants.Name, name));
            Assert.Null(country.Name);

            // The third argument asks for truncation, so the 101 characters are cut to 100 instead
            // of refused.
            country.SetValue(Country.FieldNameConstants.Name, name, true);
            Assert.Equal(100, country.Name.Length);

            var user = new SystemUser();
            user.SetValue(SystemUser.FieldNameConstants.City, null, true);
            Assert.Null(user.City);
        }

        [Fact]
        public void KeysAndUnknownFieldsAreRefused()
        {
            // The primary key and the audit field CreatedBy are expected to be refused, and so is
            // an enum value 100 past RegionId that the test takes to name no field.
            Assert.Throws<Exception>(() => new Region().SetValue(Region.FieldNameConstants.RegionId, 1));
            Assert.Throws<Exception>(() => new Region().SetValue(Region.FieldNameConstants.CreatedBy, "me"));
            Assert.Throws<Exception>(() => new Region().GetValue(Region.FieldNameConstants.RegionId + 100));
            // Through the interface a Region constant compiles against a Country, and the call is
            // expected to throw.
            Assert.Throws<Exception>(() => ((IBusinessObject)new Country()).SetValue(Region.FieldNameConstants.Name, "x"));
            // x.Name.Length reads a property of the string, not a Country field, so the expression
            // form is expected to refuse it.
            Assert.Throws<Exception>(() => new Country().SetValue(x => x.Name.Length, 3));
        }

        [Fact]
        public void GetIntegerOnAStringThatDoesNotParseThrows()
        {
            var user = new SystemUser();
            user.SetValue(SystemUser.FieldNameConstants.PostalCode, "12345");
            Assert.Equal(12345, user.GetInteger(SystemUser.FieldNameConstants.PostalCode));
            user.SetValue(SystemUser.FieldNameConstants.PostalCode, "AB1");
            // "AB1" does not parse as an integer, and the expected failure is
            // InvalidCastException, not FormatException.
            Assert.Throws<InvalidCastException>(() => user.GetInteger(SystemUser.FieldNameConstants.PostalCode));
        }

        [Fact]
        public void FieldRulesAndMetadataAreFound()
        {
            using (var context = new EFExampleEntities())
            {
                Assert.Equal(typeof(int?), context.GetFieldType(Region.FieldNameConstants.SqMiles));
                Assert.Equal(EntityMappingConstants.Customer, context.GetEntityFromField(Customer.FieldNameConstants.Code));
                Assert.IsType<SystemUserMetadata>(context.GetMetaData(EntityMappingConstants.SystemUser));
            }
            // The entity type of a mapping constant is found without a context.
            Assert.Equal(typeof(CustomerType), EFExampleEntitiesExtensions.GetEntityType(EntityMappingConstants.CustomerType));
            Assert.IsType<CustomerMetadata>(new Customer().GetMetaData());
            Assert.Equal(typeof(Region.FieldNameConstants), ((IReadOnlyBusinessObject)new Region()).GetFieldNameConstants());
            Assert.Single(new[] { new Region() }.AsObservable());
        }

        [Fact]
        public void CloneCopiesOnlyTheDataFields()
        {
            var region = new Region { Name = "North", SqMiles = 5 };
            var copy = (Region)region.Clone();
            // Clone is expected to give an equivalent Region whose ModifiedDate stays null.
            Assert.True(copy.IsEquivalent(region));
            Assert.Null(copy.ModifiedDate);

            var customer = new Customer { FirstName = "Ann", Code = "C1" };
            var customerCopy = (Customer)customer.Clone();
            Assert.Equal("Ann", customerCopy.FirstName);
            Assert.Equal("C1", customerCopy.Code);
            // An object of another entity type is never expected to be equivalent, and one changed
            // field is enough to break equivalence.
            Assert.False(customerCopy.IsEquivalent(new Region()));
            customerCopy.Code = "C2";
            Assert.False(customerCopy.IsEquivalent(customer));
        }

        [Fact]
        public void PrimaryKeysCompareByValueAndType()
        {
            Assert.Equal(new RegionPrimaryKey(3), new RegionPrimaryKey(3));
            Assert.Equal(new RegionPrimaryKey(3).GetHashCode(), new RegionPrimaryKey(3).GetHashCode());
            Assert.NotEqual(new CountryPrimaryKey(3), new CountryPrimaryKey(4));
            // Keys of the same value but of different entities are expected to be unequal, and a
            // Region not yet saved to report key 0.
            Assert.False(new SystemUserPrimaryKey(3).Equals(new CustomerPrimaryKey(3)));
            Assert.Equal(new RegionPrimaryKey(0), ((IReadOnlyBusinessObject)new Region()).PrimaryKey);
        }
    }
}
