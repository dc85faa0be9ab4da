/*
 * Tests the EFExampleEntities context against the test database: its constructors, adding entities
 * with generated keys, time stamps and audit names, querying every set including customers through
 * the SystemUser set, optimistic concurrency, deleting, and loading relations lazily or with
 * Include. Each test tags its rows with a fresh unique name so rows of other tests and runs do not
 * change its counts.
 */
using System;
using System.Data;
using System.Data.EntityClient;
using System.Linq;
using Acme.EFExample.EFDAL;
using Acme.EFExample.EFDAL.Entity;
using Acme.EFExample.EFDAL.Interfaces;
using Acme.EFExample.EFDAL.Interfaces.Entity;
using Xunit;

namespace AcmeEFExample.Tests
{
    public class ContextTests
    {
        public ContextTests()
        {
            TestDatabase.Start();
        }

        /// <summary>
        /// The prefix plus the first 8 hex digits of a new GUID.
        /// </summary>
        private static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private static Customer NewCustomer(string lastName)
        {
            // Unique("C") is 9 characters, so Substring(0, 9) keeps all of it. Each customer is of
            // type BigFish and has MyInt 3, which a later query filters on.
            return new Customer { FirstName = "Ann", LastName = lastName, Code = Unique("C").Substring(0, 9), CompanyName = "Acme", CustomerTypeId = (int)CustomerTypeConstants.BigFish, MyInt = 3 };
        }

        [Fact]
        public void EachConstructorOpensTheConfiguredDatabase()
        {
            // Four ways to open the context: default, with a startup user name, with a
            // connection-string name and with an EntityConnection; each must read the BigFish
            // customer type.
            using (var a = new EFExampleEntities())
            using (var b = new EFExampleEntities(new ContextStartup("tester")))
            using (var c = new EFExampleEntities("name=EFExampleEntities"))
            using (var d = new EFExampleEntities(new EntityConnection("name=EFExampleEntities")))
            {
                foreach (var context in new[] { a, b, c, d })
                    Assert.Equal("BigFish", context.CustomerType.Single(x => x.CustomerTypeId == (int)CustomerTypeConstants.BigFish).Name);
            }
        }

        [Fact]
        public void AddedItemsGetKeysTimeStampsAndTheModifier()
        {
            string name = Unique("R");
            using (var context = new EFExampleEntities(new ContextStartup("tester")))
            {
                var region = new Region { Name = name, SqMiles = 10 };
                var country = new Country { Name = name };
                // The user points at region and country before any of them has a key; the keys are
                // filled in on save.
                var user = new SystemUser { FirstName = "Bob", LastName = name, Region = region, Country = country };
                var customer = NewCustomer(name);
                context.AddItem(region);
                context.AddItem(country);
                context.AddItem(user);
                ((IEFExampleEntities)context).AddItem(customer);
                context.SaveChanges();

                // Keys are generated on save; the test expects the customer, added after the user,
                // to get the higher UserId.
                Assert.True(region.RegionId > 0 && country.CountryId > 0 && user.UserId > 0 && customer.UserId > user.UserId);
                // After saving, the user's foreign key RegionId holds the region's new key.
                Assert.Equal(user.RegionId, region.RegionId);
                Assert.All(new byte[][] { region.TimeStamp, country.TimeStamp, user.TimeStamp, customer.TimeStamp }, Assert.NotNull);
                // The user name given to ContextStartup is written to CreatedBy and ModifiedBy.
                Assert.Equal("tester", customer.CreatedBy);
                Assert.Equal("tester", region.ModifiedBy);
            }
            using (var context = new EFExampleEntities())
            {
                // A fresh context reads CreatedBy back from the database, so the name was stored
                // and not only set in memory.
                Assert.Equal("tester", context.Country.Single(x => x.Name == name).CreatedBy);
            }
        }

        [Fact]
        public void EverySetIsQueriedAndCustomersComeBackAsCustomers()
        {
            string name = Unique("Q");
            using (var context = new EFExampleEntities(new ContextStartup("tester")))
            {
                context.AddItem(new Region { Name = name });
                context.AddItem(new Country { Name = name });
                context.AddItem(new SystemUser { FirstName = "Al", LastName = name });
                context.AddItem(NewCustomer(name));
                context.SaveChanges();
            }
            using (var context = new EFExampleEntities())
            {
                Assert.Equal(1, context.Region.Count(x => x.Name == name));
                Assert.Equal(name, context.Country.Where(x => x.Name == name).OrderBy(x => x.CountryId).First().Name);
                // These tests add no customer types; the test expects exactly two.
                Assert.Equal(2, context.CustomerType.Count());
                // The SystemUser set returns plain users and customers alike; ordered by key, the
                // plain user added first comes first and the customer comes back as a Customer.
                var users = context.SystemUser.Where(x => x.LastName == name).OrderBy(x => x.UserId).ToList();
                Assert.Equal(2, users.Count);
                Assert.IsType<SystemUser>(users[0]);
                var customer = Assert.IsType<Customer>(users[1]);
                Assert.Equal("Acme", customer.CompanyName);
                Assert.Equal("Ann", context.Customer.Single(x => x.LastName == name && x.MyInt == 3).FirstName);

                // The interface view of the context; Contains finds the same tracked instances
                // through these wrapped sets.
                IEFExampleEntities sets = context;
                Assert.Contains(customer, sets.Customer);
                Assert.Contains(users[0], sets.SystemUser);
                Assert.Equal(2, sets.CustomerType.Count());
            }
        }

        [Fact]
        public void ChangesAreSavedAndAStaleTimeStampFails()
        {
            string name = Unique("U");
            int id;
            using (var context = new EFExampleEntities(new ContextStartup("tester")))
            {
                var customer = NewCustomer(name);
                context.AddItem(customer);
                context.SaveChanges();
                id = customer.UserId;
            }
            // Two contexts load the same customer with the same TimeStamp.
            using (var first = new EFExampleEntities())
            using (var second = new EFExampleEntities())
            {
                var mine = first.Customer.Single(x => x.UserId == id);
                var theirs = second.Customer.Single(x => x.UserId == id);
                theirs.City = "Paris";
                theirs.SetValue(Customer.FieldNameConstants.Code, "NEWCODE");
                // This save changes the row's TimeStamp, so the copy held by first is stale.
                second.SaveChanges();

                mine.City = "Rome";
                // The update from first matches no row with its old TimeStamp, so the save throws
                // and Rome is never stored.
                Assert.Throws<OptimisticConcurrencyException>(() => first.SaveChanges());
            }
            using (var context = new EFExampleEntities())
            {
                var customer = context.Customer.Single(x => x.UserId == id);
                Assert.Equal("Paris", customer.City);
                Assert.Equal("NEWCODE", customer.Code);
            }
        }

        [Fact]
        public void DeletedItemsAreGoneAndCustomerTypesAreRefused()
        {
            string name = Unique("D");
            using (var context = new EFExampleEntities(new ContextStartup("tester")))
            {
                var country = new Country { Name = name };
                context.AddItem(country);
                context.AddItem(new Region { Name = name });
                context.AddItem(NewCustomer(name));
                context.AddItem(new SystemUser { FirstName = "P1", LastName = name, Country = country });
                context.AddItem(new SystemUser { FirstName = "P2", LastName = name, Country = country });
                context.SaveChanges();
            }
            using (var context = new EFExampleEntities())
            {
                // Customer types are read-only and deleting one throws.
                Assert.Throws<Exception>(() => context.DeleteItem(context.CustomerType.First()));
                context.DeleteItem(context.Customer.Single(x => x.LastName == name));
                // The list overload of DeleteItem removes every region with this name.
                context.DeleteItem(context.Region.Where(x => x.Name == name).ToList<Widgetsphere.EFCore.DataAccess.NHEntityObject>());
                // Purge removes the users P1 and P2 that point at the country; the country itself
                // stays.
                context.Country.Single(x => x.Name == name).SystemUserList.Purge(context);
                context.SaveChanges();
            }
            using (var context = new EFExampleEntities())
            {
                // No users are left: the customer was deleted directly, and P1 and P2 by the
                // purge.
                Assert.Equal(0, context.SystemUser.Count(x => x.LastName == name));
                Assert.Equal(0, context.Region.Count(x => x.Name == name));
                Assert.Equal(1, context.Country.Count(x => x.Name == name));
            }
        }

        [Fact]
        public void RelationsAreNavigatedLazilyAndIncluded()
        {
            string name = Unique("N");
            using (var context = new EFExampleEntities(new ContextStartup("tester")))
            {
                var region = new Region { Name = name };
                var country = new Country { Name = name };
                var customer = NewCustomer(name);
                // Linking through the customer's navigation properties is enough; the keys are set
                // on save.
                customer.Region = region;
                customer.Country = country;
                context.AddItem(region);
                context.AddItem(country);
                context.AddItem(customer);
                context.SaveChanges();
            }
            using (var context = new EFExampleEntities())
            {
                var customer = context.Customer.Single(x => x.LastName == name);
                // With lazy loading on, reading a navigation property loads the related row.
                Assert.Equal(name, customer.Region.Name);
                Assert.Equal(name, customer.Country.Name);
                Assert.Equal("BigFish", customer.CustomerType.Name);
                // The inverse collections of region, country and customer type hold the customer
                // too.
                Assert.Contains(customer, context.Region.Single(x => x.Name == name).SystemUserList);
                Assert.Contains(customer, context.Country.Single(x => x.Name == name).SystemUserList);
                Assert.Contains(customer, customer.CustomerType.CustomerList);
                // The same collections, read through the interfaces as collections of the
                // interface type.
                Assert.Contains(customer, ((IRegion)customer.Region).SystemUserList);
                Assert.Contains(customer, ((ICountry)customer.Country).SystemUserList);
                Assert.Contains(customer, ((ICustomerType)customer.CustomerType).CustomerList);
            }
            using (var context = new EFExampleEntities())
            {
                // With lazy loading off, only Include loads relations, so IsLoaded shows that
                // Include worked.
                context.ContextOptions.LazyLoadingEnabled = false;
                var customer = context.Customer.Include(x => x.CustomerType).Single(x => x.LastName == name);
                // A reference relation is checked through the relationship manager, by its
                // relationship and role names.
                Assert.True(((System.Data.Objects.DataClasses.IEntityWithRelationships)customer).RelationshipManager.GetRelatedReference<CustomerType>("Acme.EFExample.EFDAL.Entity.FK__Customer_CustomerType", "CustomerType").IsLoaded);
                var country = context.Country.Include(x => x.SystemUserList).Single(x => x.Name == name);
                Assert.True(country.SystemUserList.IsLoaded);
            }
        }
    }
}
