/*
 * Tests the bulk DeleteData and UpdateData methods of the entities against the test database.
 * xUnit builds a new instance for each test, so the constructor seeds fresh rows for every test,
 * tagged with a random name so the counts see only that test's rows. The counts in the assertions
 * follow from the seed: three regions, three countries, three plain system users and three
 * customers.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Acme.EFExample.EFDAL;
using Acme.EFExample.EFDAL.Entity;
using Widgetsphere.EFCore.DataAccess;
using Xunit;

namespace AcmeEFExample.Tests
{
    public class BulkTests
    {
        /// <summary>
        /// "B" plus the first 8 hex digits of a new GUID, for example B1f3a9c07.
        /// </summary>
        private readonly string _name = "B" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public BulkTests()
        {
            TestDatabase.Start();
            using (var context = new EFExampleEntities(new ContextStartup("tester")))
            {
                // For i = 1..3: regions share one name with SqMiles i, countries are named
                // _name1.._name3, users are S1..S3 and customers Ann1..Ann3 with codes C1..C3, all
                // with last name _name.
                for (int i = 1; i <= 3; i++)
                {
                    context.AddItem(new Region { Name = _name, SqMiles = i });
                    context.AddItem(new Country { Name = _name + i });
                    context.AddItem(new SystemUser { FirstName = "S" + i, LastName = _name });
                    context.AddItem(new Customer { FirstName = "Ann" + i, LastName = _name, Code = "C" + i, CompanyName = "Acme", CustomerTypeId = (int)CustomerTypeConstants.BigFish, MyInt = i, BirthYear = 1990 });
                }
                context.SaveChanges();
            }
        }

        [Fact]
        public void RowsMatchingAFilterAreDeleted()
        {
            var optimizer = new QueryOptimizer { NoLocking = true };
            // SqMiles > 1 keeps SqMiles 2 and 3, so two of the three regions go.
            Assert.Equal(2, Region.DeleteData(x => x.Name == _name && x.SqMiles > 1, optimizer));
            Assert.True(optimizer.TotalMilliseconds >= 0);
            Assert.Equal(1, Country.DeleteData(x => x.Name == _name + 2, new QueryOptimizer { NoLocking = true }));
            // S3 is a plain system user, so no Customer row holds on to it and the delete
            // succeeds.
            Assert.Equal(1, SystemUser.DeleteData(x => x.LastName == _name && x.FirstName == "S3", new QueryOptimizer { NoLocking = true }));
            Assert.Equal(0, Region.DeleteData(x => x.Name == _name + "none"));
            using (var context = new EFExampleEntities())
            {
                // Left: the region with SqMiles 1, countries _name1 and _name3, and the six users
                // less S3.
                Assert.Equal(1, context.Region.Count(x => x.Name == _name));
                Assert.Equal(2, context.Country.Count(x => x.Name.StartsWith(_name)));
                Assert.Equal(5, context.SystemUser.Count(x => x.LastName == _name));
            }
        }

        [Fact]
        public void CustomersAreDeletedByTheirBaseColumnsFromBothTables()
        {
            // FirstName and LastName are base columns, so the filter runs through the joined
            // SystemUser table.
            Assert.Equal(1, Customer.DeleteData(x => x.FirstName == "Ann1" && x.LastName == _name));
            Assert.Equal(1, Customer.DeleteData(x => x.LastName == _name && x.Code == "C2", new QueryOptimizer { NoLocking = true }));
            // S1 matches in the SystemUser table but is no customer, so nothing is deleted.
            Assert.Equal(0, Customer.DeleteData(x => x.FirstName == "S1" && x.LastName == _name));
            using (var context = new EFExampleEntities())
            {
                Assert.Equal("C3", context.Customer.Single(x => x.LastName == _name).Code);
                // Four remain, three plain users and Ann3, so each deleted customer also lost its
                // SystemUser row.
                Assert.Equal(4, context.SystemUser.Count(x => x.LastName == _name));
            }
        }

        [Fact]
        public void AFailingDeleteClosesItsConnection()
        {
            int open = ConnectionsToTheServer();
            // The SystemUser rows of customers are still referenced by the Customer table.
            Assert.Throws<SqlException>(() => SystemUser.DeleteData(x => x.LastName == _name && x.FirstName == "Ann1"));
            // The connection count must be back where it was after the SqlException, so the failed
            // delete closed its connection.
            Assert.Equal(open, ConnectionsToTheServer());
        }

        /// <summary>
        /// The established TCP connections of this machine to the stand-in's port.
        /// </summary>
        private static int ConnectionsToTheServer()
        {
            // /proc/net/tcp writes ports as four uppercase hex digits, for example port 1433 as
            // 0599; field 2 is the remote address and state 01 is an established connection.
            string port = ":" + int.Parse(TestDatabase.Port).ToString("X4");
            return File.ReadLines("/proc/net/tcp").Skip(1)
                .Select(line => line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .Count(fields => fields[2].EndsWith(port) && fields[3] == "01");
        }

        [Fact]
        public void OneColumnIsUpdatedOnTheMatchingRows()
        {
            // The cast makes the new value a null int?, which is sent as DBNull, on all three
            // regions.
            Assert.Equal(3, Region.UpdateData(x => x.SqMiles, x => x.Name == _name, (int?)null));
            string north = "North" + _name;
            Assert.Equal(3, Region.UpdateData(x => x.Name, x => x.Name == _name, north));
            string renamed = _name + "X";
            Assert.Equal(1, Country.UpdateData(x => x.Name, x => x.Name == _name + 1, renamed));
            // The StartsWith filter picks S1..S3 and leaves the customers Ann1..Ann3 out.
            Assert.Equal(3, SystemUser.UpdateData(x => x.City, x => x.LastName == _name && x.FirstName.StartsWith("S"), "Oslo"));
            Assert.Equal(3, Customer.UpdateData(x => x.MyInt, x => x.LastName == _name, 42));
            Assert.Equal(1, Customer.UpdateData(x => x.Code, x => x.FirstName == "Ann2" && x.LastName == _name, "C9"));
            // Code != C9 leaves Ann1 and Ann3, since Ann2 got C9 above.
            Assert.Equal(2, Customer.UpdateData(x => x.BirthYear, x => x.LastName == _name && x.Code != "C9", (int?)null));
            Assert.Throws<Exception>(() => Customer.UpdateData(x => x.FirstName, x => x.LastName == _name, "Bea"));
            Assert.Equal(0, Customer.UpdateData(x => x.MyInt, x => x.LastName == _name + "none", 1));
            using (var context = new EFExampleEntities())
            {
                // EndsWith(_name) also matches the regions renamed to North plus _name.
                Assert.All(context.Region.Where(x => x.Name.EndsWith(_name)).ToList(), x => Assert.Null(x.SqMiles));
                Assert.Equal(3, context.Region.Count(x => x.Name == north));
                Assert.Equal(1, context.Country.Count(x => x.Name == renamed));
                Assert.Equal(3, context.SystemUser.Count(x => x.LastName == _name && x.City == "Oslo"));
                var customers = context.Customer.Where(x => x.LastName == _name).OrderBy(x => x.Code).ToList();
                Assert.All(customers, x => Assert.Equal(42, x.MyInt));
                // Ordered by code: C1 (Ann1), C3 (Ann3), C9 (Ann2).
                Assert.Equal(new[] { "Ann1", "Ann3", "Ann2" }, customers.Select(x => x.FirstName));
                Assert.Equal(new int?[] { null, null, 1990 }, customers.Select(x => x.BirthYear));
            }
        }
    }
}
