using System;
using System.Linq;
using Acme.EFExample;
using Acme.EFExample.EFDAL;
using Acme.EFExample.EFDAL.Entity;
using Widgetsphere.EFCore.DataAccess;
using Xunit;

namespace AcmeEFExample.Tests
{
    public class PagingTests
    {
        /// <summary>
        /// "P" plus the first 8 hex digits of a GUID; the seeded names are prefix+1 to prefix+5,
        /// all matched by StartsWith(_name).
        /// </summary>
        private readonly string _name = "P" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public PagingTests()
        {
            TestDatabase.Start();
            using (var context = new EFExampleEntities(new ContextStartup("tester")))
            {
                for (int i = 1; i <= 5; i++)
                {
                    context.AddItem(new Region { Name = _name + i, SqMiles = i });
                    context.AddItem(new Country { Name = _name + i });
                    context.AddItem(new SystemUser { FirstName = "F" + i, LastName = _name });
                    context.AddItem(new Customer { FirstName = "F" + i, LastName = _name, Code = "C" + i, CompanyName = "Acme", CustomerTypeId = (int)CustomerTypeConstants.BigFish, MyInt = i });
                }
                context.SaveChanges();
            }
        }

        [Fact]
        public void EverySetIsPagedAndCounted()
        {
            // po=3 and rpp=2 over the 5 matching regions give pages {1,2}, {3,4} and {5}, so page
            // 3 holds only prefix+5 and PageCount is ceil(5/2) = 3.
            var url = new PagingURL("regions.aspx?po=3&rpp=2");
            var paging = new Paging(url.PageOffset, url.RecordsPerPage);
            using (var context = new EFExampleEntities())
            {
                var regions = context.Region.GetPagedResults(x => x.Name.StartsWith(_name), x => x.Name, paging).ToList();
                Assert.Equal(new[] { _name + 5 }, regions.Select(x => x.Name));
                Assert.Equal(5, paging.RecordCount);
                Assert.Equal(3, paging.PageCount);

                paging = new Paging(1, 2);
                // With false the order is descending, so page 1 of size 2 is prefix+5, prefix+4.
                var countries = context.Country.GetPagedResults(x => x.Name.StartsWith(_name), x => x.Name, false, paging);
                Assert.Equal(new[] { _name + 5, _name + 4 }, countries.Select(x => x.Name));

                // x is Customer in a SystemUser query means customers are SystemUsers too; the
                // filter keeps the five plain users, and page 2 of size 2 by first name is F3, F4.
                var users = context.SystemUser.GetPagedResults(x => x.LastName == _name && !(x is Customer), x => x.FirstName, new Paging(2, 2));
                Assert.Equal(new[] { "F3", "F4" }, users.Select(x => x.FirstName));

                var customers = context.Customer.GetPagedResults(x => x.LastName == _name, x => x.MyInt, false, new Paging(1, 3));
                Assert.Equal(new[] { 5, 4, 3 }, customers.Select(x => x.MyInt));

                paging = new Paging(2, 1);
                // CustomerType is expected to hold two rows: page 2 of size 1 by id is LittleFish,
                // which also comes first when the order is descending.
                Assert.Equal("LittleFish", context.CustomerType.GetPagedResults(x => x.CustomerTypeId, paging).Single().Name);
                Assert.Equal(2, paging.PageCount);
                Assert.Equal("LittleFish", context.CustomerType.GetPagedResults(x => x.CustomerTypeId, false, new Paging(1, 1)).Single().Name);
            }
        }

        [Fact]
        public void PagesPastTheEndAreEmptyAndIndexZeroIsTheFirstPage()
        {
            using (var context = new EFExampleEntities())
            {
                // Page 4 of size 2 would start at row 7 of 5, so it is empty, but both counts are
                // still filled in.
                var paging = new Paging(4, 2);
                Assert.Empty(context.Region.GetPagedResults(x => x.Name.StartsWith(_name), x => x.Name, paging));
                Assert.Equal(5, paging.RecordCount);
                Assert.Equal(3, paging.PageCount);

                // Index 0 is expected to act as the first page and size 0 as one row per page: the
                // smallest SqMiles, prefix+1, with PageCount 5.
                paging = new Paging(0, 0);
                var first = context.Region.GetPagedResults(x => x.Name.StartsWith(_name), x => x.SqMiles, paging).Single();
                Assert.Equal(_name + 1, first.Name);
                Assert.Equal(5, paging.PageCount);

                paging = new Paging(1, 10);
                // No seeded name equals the bare prefix, so nothing matches and PageCount is 0.
                Assert.Empty(context.Region.GetPagedResults(x => x.Name == _name, x => x.Name, paging));
                Assert.Equal(0, paging.PageCount);
            }
        }
    }
}
