/*
 * Runs the DAL end to end: it registers the EF4 schema resources, saves a region, a country and
 * two customers linked to them, lists the Smith customers one per page, then changes rows through
 * the entities' static UpdateData and DeleteData and reads the outcome back. Each step uses its
 * own context, so the later reads come from the database and not from objects an earlier context
 * still holds.
 */
using System;
using System.Linq;
using Acme.EFExample;
using Acme.EFExample.EFDAL;
using Acme.EFExample.EFDAL.Entity;
using Widgetsphere.EFCore.DataAccess;

namespace Example
{
    /// <summary>
    /// Saves, pages, updates and deletes a few rows through the DAL and prints what came back.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Done before any context exists, because EF4 asks for these resources when the first
            // one is created.
            EntityFrameworkResources.SchemaResources.Register();

            using (var context = new EFExampleEntities(new ContextStartup("example")))
            {
                Console.WriteLine("Valid connection: " + context.IsValidConnection());

                var region = new Region { Name = "North", SqMiles = 1200 };
                var country = new Country { Name = "Norway" };
                context.AddItem(region);
                context.AddItem(country);
                foreach (var name in new[] { "Ann", "Bob" })
                {
                    // Region and Country are set as navigation properties, so SaveChanges stores
                    // the customers with the keys that the new region and country receive.
                    context.AddItem(new Customer { FirstName = name, LastName = "Smith", Code = name.ToUpper(), CompanyName = "Acme", CustomerTypeId = (int)CustomerTypeConstants.BigFish, MyInt = 1, Region = region, Country = country });
                }
                context.SaveChanges();
                Console.WriteLine("Saved region " + region.RegionId + " and country " + country.CountryId + ", created by " + region.CreatedBy);
            }

            using (var context = new EFExampleEntities())
            {
                // po=1 and rpp=1 ask for the first page of one row; on a fresh database that is
                // Ann, with PageCount 2.
                var url = new PagingURL("customers.aspx?po=1&rpp=1");
                var paging = new Paging(url.PageOffset, url.RecordsPerPage);
                foreach (var customer in context.Customer.GetPagedResults(x => x.LastName == "Smith", x => x.FirstName, paging))
                {
                    Console.WriteLine("Page " + paging.PageIndex + " of " + paging.PageCount + " (" + paging.RecordCount + " customers): " + customer.FirstName + " " + customer.LastName + ", " + customer.CustomerType.Name);
                }
            }

            Console.WriteLine("Updated: " + Region.UpdateData(x => x.SqMiles, x => x.Name == "North", 1500));
            Console.WriteLine("Deleted: " + Customer.DeleteData(x => x.FirstName == "Bob"));

            using (var context = new EFExampleEntities())
            {
                Console.WriteLine("Customers left: " + string.Join(", ", context.Customer.Select(x => x.FirstName).ToList()));
                // On a fresh database this shows 1500 if UpdateData reached the row.
                Console.WriteLine("North square miles: " + context.Region.First(x => x.Name == "North").SqMiles);
            }
        }
    }
}
