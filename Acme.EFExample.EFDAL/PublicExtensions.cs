/*
 * Adds extension methods for the generated entity types. Purge deletes each member of an entity
 * collection through the context. SetValue turns a property-selector lambda into a field-name enum
 * value and passes it to the entity's enum-based SetValue. GetPagedResults filters, sorts and
 * pages a query, and writes the total record and page counts back into the Paging object it is
 * given. For each entity, the shorter paging overloads fill in a match-all filter and ascending
 * order, then forward to one full overload that does the work.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using Widgetsphere.EFCore.DataAccess;
using Acme.EFExample.EFDAL.Entity;

namespace Acme.EFExample.EFDAL
{
    static public class PublicExtensions
    {
        #region Collection Purging Extensions

        /// <summary>
        /// Copies the members into a separate list first, so the loop walks a fixed snapshot even
        /// if deleting an item changes the collection. The count n is read once for the same
        /// reason. An empty collection deletes nothing.
        /// </summary>
        static public void Purge<T>(this System.Data.Objects.DataClasses.EntityCollection<T> list, EFExampleEntities context) where T : NHEntityObject
        {
            var newList = new List<T>(list);
            for (int i = 0, n = newList.Count; i < n; i++)
            {
                context.DeleteItem(newList[i]);
            }
        }

        #endregion

        #region Country

        /// <summary>
        /// Shorthand that forwards with fixLength set to false.
        /// </summary>
        static public void SetValue<TResult>(this Country item, Expression<Func<Country, TResult>> selector, TResult newValue)
        {
            item.SetValue<TResult>(selector, newValue, false);
        }

        static public void SetValue<TResult>(this Country item, Expression<Func<Country, TResult>> selector, TResult newValue, bool fixLength)
        {
            // The selector body as text, for example "x.SomeField" for the selector x =>
            // x.SomeField. Splitting it on '.' gives the parameter name and the property name.
            var entireCall = selector.Body.ToString();
            var fields = entireCall.Split('.');
            // Exactly one dot is required, so a nested selector such as x => x.A.B gives three
            // parts and is rejected here.
            if (fields.Length != 2) throw new Exception("Invalid selector");
            string propName = fields.Last();
            // The property name must name a FieldNameConstants member, with case ignored.
            // Otherwise Enum.Parse throws ArgumentException.
            var fieldEnum = (Country.FieldNameConstants)Enum.Parse(typeof(Country.FieldNameConstants), propName, true);

            // Passes the parsed field and the value on to the entity's SetValue overload that
            // takes the field-name enum.
            item.SetValue(fieldEnum, newValue);
        }

        #endregion

        #region Customer

        /// <summary>
        /// Same forwarding as the Country version, with fixLength false.
        /// </summary>
        static public void SetValue<TResult>(this Customer item, Expression<Func<Customer, TResult>> selector, TResult newValue)
        {
            item.SetValue<TResult>(selector, newValue, false);
        }

        static public void SetValue<TResult>(this Customer item, Expression<Func<Customer, TResult>> selector, TResult newValue, bool fixLength)
        {
            var entireCall = selector.Body.ToString();
            var fields = entireCall.Split('.');
            if (fields.Length != 2) throw new Exception("Invalid selector");
            string propName = fields.Last();
            // Same parsing as for Country, resolved against Customer.FieldNameConstants.
            var fieldEnum = (Customer.FieldNameConstants)Enum.Parse(typeof(Customer.FieldNameConstants), propName, true);

            item.SetValue(fieldEnum, newValue);
        }

        #endregion

        #region Region

        /// <summary>
        /// Same forwarding as the Country version.
        /// </summary>
        static public void SetValue<TResult>(this Region item, Expression<Func<Region, TResult>> selector, TResult newValue)
        {
            item.SetValue<TResult>(selector, newValue, false);
        }

        static public void SetValue<TResult>(this Region item, Expression<Func<Region, TResult>> selector, TResult newValue, bool fixLength)
        {
            var entireCall = selector.Body.ToString();
            var fields = entireCall.Split('.');
            if (fields.Length != 2) throw new Exception("Invalid selector");
            string propName = fields.Last();
            // Same parsing as for Country, resolved against Region.FieldNameConstants.
            var fieldEnum = (Region.FieldNameConstants)Enum.Parse(typeof(Region.FieldNameConstants), propName, true);

            item.SetValue(fieldEnum, newValue);
        }

        #endregion

        #region SystemUser

        /// <summary>
        /// Same forwarding as the Country version.
        /// </summary>
        static public void SetValue<TResult>(this SystemUser item, Expression<Func<SystemUser, TResult>> selector, TResult newValue)
        {
            item.SetValue<TResult>(selector, newValue, false);
        }

        static public void SetValue<TResult>(this SystemUser item, Expression<Func<SystemUser, TResult>> selector, TResult newValue, bool fixLength)
        {
            var entireCall = selector.Body.ToString();
            var fields = entireCall.Split('.');
            if (fields.Length != 2) throw new Exception("Invalid selector");
            string propName = fields.Last();
            // Same parsing as for Country, resolved against SystemUser.FieldNameConstants.
            var fieldEnum = (SystemUser.FieldNameConstants)Enum.Parse(typeof(SystemUser.FieldNameConstants), propName, true);

            item.SetValue(fieldEnum, newValue);
        }

        #endregion

        #region Country

        #region Paging
        /// <summary>
        /// Pages over every Country row, in ascending order of the key.
        /// </summary>
        static public IEnumerable<Country> GetPagedResults<TKey>(this System.Data.Objects.ObjectSet<Country> item, Expression<Func<Country, TKey>> orderBy, Paging paging)
        {
            // Builds the constant filter x => true as an expression tree, so the full overload can
            // count and query every row the same way it handles a caller's filter.
            var where = Expression.Lambda<Func<Country, bool>>(Expression.Constant(true, typeof(bool)), Expression.Parameter(typeof(Country), "x"));
            return item.GetPagedResults<TKey>(where, orderBy, true, paging);
        }

        static public IEnumerable<Country> GetPagedResults<TKey>(this System.Data.Objects.ObjectSet<Country> item, Expression<Func<Country, bool>> where, Expression<Func<Country, TKey>> orderBy, Paging paging)
        {
            // Keeps the caller's filter and defaults to ascending order.
            return item.GetPagedResults<TKey>(where, orderBy, true, paging);
        }

        /// <summary>
        /// Same match-all filter, with the caller choosing the sort direction.
        /// </summary>
        static public IEnumerable<Country> GetPagedResults<TKey>(this System.Data.Objects.ObjectSet<Country> item, Expression<Func<Country, TKey>> orderBy, bool orderAscending, Paging paging)
        {
            var where = Expression.Lambda<Func<Country, bool>>(Expression.Constant(true, typeof(bool)), Expression.Parameter(typeof(Country), "x"));
            return item.GetPagedResults<TKey>(where, orderBy, orderAscending, paging);
        }

        /// <summary>
        /// The full overload that the other three Country overloads reach. The paging object is
        /// both input (page index and size) and output (record and page counts).
        /// </summary>
        static public IEnumerable<Country> GetPagedResults<TKey>(this System.Data.Objects.ObjectSet<Country> item, Expression<Func<Country, bool>> where, Expression<Func<Country, TKey>> orderBy, bool orderAscending, Paging paging)
        {
            int pageIndex = paging.PageIndex;
            int pageSize = paging.RecordsperPage;
            // The clamping only touches local copies, so paging.PageIndex and RecordsperPage keep
            // the caller's values. For example, a page index of 0 and a size of 0 act as page 1 of
            // size 1.
            if (pageIndex < 1) pageIndex = 1;
            if (pageSize < 1) pageSize = 1;
            // The count runs as its own query with the same filter, before the page itself is
            // fetched.
            paging.RecordCount = item.Count(where);
            // Ceiling division. For example, 23 records at 10 per page gives 23/10 = 2, and the
            // remainder 3 adds one page for 3 in all. 20 records give exactly 2 pages, and 0
            // records give 0 pages.
            paging.PageCount = (paging.RecordCount / pageSize);
            if (paging.RecordCount % pageSize != 0) paging.PageCount += 1;

            // Ordering is applied before Skip because LINQ to Entities only supports Skip on
            // sorted input.
            var output = item.Where(where);
            if (orderAscending)
                output = output.OrderBy(orderBy);
            else
                output = output.OrderByDescending(orderBy);

            // Page 3 at size 10 skips 20 rows and takes up to 10. A page past the end gives an
            // empty list. ToList runs the query at once, so the result is a materialized list
            // rather than a deferred query.
            return (output.Skip((pageIndex - 1) * pageSize).Take(pageSize).ToList());
        }
        #endregion

        #endregion

        #region Customer

        #region Paging
        /// <summary>
        /// The Customer overloads extend ObjectQuery instead of ObjectSet. Because ObjectSet
        /// derives from ObjectQuery, they accept both the Customer set and a Customer query that is
        /// already built.
        /// </summary>
        static public IEnumerable<Customer> GetPagedResults<TKey>(this System.Data.Objects.ObjectQuery<Customer> item, Expression<Func<Customer, TKey>> orderBy, Paging paging)
        {
            var where = Expression.Lambda<Func<Customer, bool>>(Expression.Constant(true, typeof(bool)), Expression.Parameter(typeof(Customer), "x"));
            return item.GetPagedResults<TKey>(where, orderBy, true, paging);
        }

        static public IEnumerable<Customer> GetPagedResults<TKey>(this System.Data.Objects.ObjectQuery<Customer> item, Expression<Func<Customer, bool>> where, Expression<Func<Customer, TKey>> orderBy, Paging paging)
        {
            return item.GetPagedResults<TKey>(where, orderBy, true, paging);
        }

        static public IEnumerable<Customer> GetPagedResults<TKey>(this System.Data.Objects.ObjectQuery<Customer> item, Expression<Func<Customer, TKey>> orderBy, bool orderAscending, Paging paging)
        {
            var where = Expression.Lambda<Func<Customer, bool>>(Expression.Constant(true, typeof(bool)), Expression.Parameter(typeof(Customer), "x"));
            return item.GetPagedResults<TKey>(where, orderBy, orderAscending, paging);
        }

        /// <summary>
        /// Same clamping, counting and paging steps as the Country version.
        /// </summary>
        static public IEnumerable<Customer> GetPagedResults<TKey>(this System.Data.Objects.ObjectQuery<Customer> item, Expression<Func<Customer, bool>> where, Expression<Func<Customer, TKey>> orderBy, bool orderAscending, Paging paging)
        {
            int pageIndex = paging.PageIndex;
            int pageSize = paging.RecordsperPage;
            if (pageIndex < 1) pageIndex = 1;
            if (pageSize < 1) pageSize = 1;
            // The count honours any filtering already inside the query passed in as item, as well
            // as where.
            paging.RecordCount = item.Count(where);
            paging.PageCount = (paging.RecordCount / pageSize);
            if (paging.RecordCount % pageSize != 0) paging.PageCount += 1;

            var output = item.Where(where);
            if (orderAscending)
                output = output.OrderBy(orderBy);
            else
                output = output.OrderByDescending(orderBy);

            // Rows are skipped and taken after the sort, as in the Country version.
            return (output.Skip((pageIndex - 1) * pageSize).Take(pageSize).ToList());
        }
        #endregion

        #endregion

        #region CustomerType

        #region Paging
        /// <summary>
        /// CustomerType paging, with the same overload chain as Country.
        /// </summary>
        static public IEnumerable<CustomerType> GetPagedResults<TKey>(this System.Data.Objects.ObjectSet<CustomerType> item, Expression<Func<CustomerType, TKey>> orderBy, Paging paging)
        {
            var where = Expression.Lambda<Func<CustomerType, bool>>(Expression.Constant(true, typeof(bool)), Expression.Parameter(typeof(CustomerType), "x"));
            return item.GetPagedResults<TKey>(where, orderBy, true, paging);
        }

        static public IEnumerable<CustomerType> GetPagedResults<TKey>(this System.Data.Objects.ObjectSet<CustomerType> item, Expression<Func<CustomerType, bool>> where, Expression<Func<CustomerType, TKey>> orderBy, Paging paging)
        {
            return item.GetPagedResults<TKey>(where, orderBy, true, paging);
        }

        static public IEnumerable<CustomerType> GetPagedResults<TKey>(this System.Data.Objects.ObjectSet<CustomerType> item, Expression<Func<CustomerType, TKey>> orderBy, bool orderAscending, Paging paging)
        {
            var where = Expression.Lambda<Func<CustomerType, bool>>(Expression.Constant(true, typeof(bool)), Expression.Parameter(typeof(CustomerType), "x"));
            return item.GetPagedResults<TKey>(where, orderBy, orderAscending, paging);
        }

        /// <summary>
        /// Same clamping, counting, ceiling page count and sorted Skip/Take as the Country version.
        /// </summary>
        static public IEnumerable<CustomerType> GetPagedResults<TKey>(this System.Data.Objects.ObjectSet<CustomerType> item, Expression<Func<CustomerType, bool>> where, Expression<Func<CustomerType, TKey>> orderBy, bool orderAscending, Paging paging)
        {
            int pageIndex = paging.PageIndex;
            int pageSize = paging.RecordsperPage;
            if (pageIndex < 1) pageIndex = 1;
            if (pageSize < 1) pageSize = 1;
            paging.RecordCount = item.Count(where);
            paging.PageCount = (paging.RecordCount / pageSize);
            if (paging.RecordCount % pageSize != 0) paging.PageCount += 1;

            var output = item.Where(where);
            if (orderAscending)
                output = output.OrderBy(orderBy);
            else
                output = output.OrderByDescending(orderBy);

            return (output.Skip((pageIndex - 1) * pageSize).Take(pageSize).ToList());
        }
        #endregion

        #endregion

        #region Region

        #region Paging
        /// <summary>
        /// Region paging, with the same overload chain as Country.
        /// </summary>
        static public IEnumerable<Region> GetPagedResults<TKey>(this System.Data.Objects.ObjectSet<Region> item, Expression<Func<Region, TKey>> orderBy, Paging paging)
        {
            var where = Expression.Lambda<Func<Region, bool>>(Expression.Constant(true, typeof(bool)), Expression.Parameter(typeof(Region), "x"));
            return item.GetPagedResults<TKey>(where, orderBy, true, paging);
        }

        static public IEnumerable<Region> GetPagedResults<TKey>(this System.Data.Objects.ObjectSet<Region> item, Expression<Func<Region, bool>> where, Expression<Func<Region, TKey>> orderBy, Paging paging)
        {
            return item.GetPagedResults<TKey>(where, orderBy, true, paging);
        }

        static public IEnumerable<Region> GetPagedResults<TKey>(this System.Data.Objects.ObjectSet<Region> item, Expression<Func<Region, TKey>> orderBy, bool orderAscending, Paging paging)
        {
            var where = Expression.Lambda<Func<Region, bool>>(Expression.Constant(true, typeof(bool)), Expression.Parameter(typeof(Region), "x"));
            return item.GetPagedResults<TKey>(where, orderBy, orderAscending, paging);
        }

        /// <summary>
        /// Same steps as the Country full overload, run on the Region set.
        /// </summary>
        static public IEnumerable<Region> GetPagedResults<TKey>(this System.Data.Objects.ObjectSet<Region> item, Expression<Func<Region, bool>> where, Expression<Func<Region, TKey>> orderBy, bool orderAscending, Paging paging)
        {
            int pageIndex = paging.PageIndex;
            int pageSize = paging.RecordsperPage;
            if (pageIndex < 1) pageIndex = 1;
            if (pageSize < 1) pageSize = 1;
            paging.RecordCount = item.Count(where);
            paging.PageCount = (paging.RecordCount / pageSize);
            if (paging.RecordCount % pageSize != 0) paging.PageCount += 1;

            var output = item.Where(where);
            if (orderAscending)
                output = output.OrderBy(orderBy);
            else
                output = output.OrderByDescending(orderBy);

            return (output.Skip((pageIndex - 1) * pageSize).Take(pageSize).ToList());
        }
        #endregion

        #endregion

        #region SystemUser

        #region Paging
        /// <summary>
        /// SystemUser paging, with the same overload chain as Country.
        /// </summary>
        static public IEnumerable<SystemUser> GetPagedResults<TKey>(this System.Data.Objects.ObjectSet<SystemUser> item, Expression<Func<SystemUser, TKey>> orderBy, Paging paging)
        {
            var where = Expression.Lambda<Func<SystemUser, bool>>(Expression.Constant(true, typeof(bool)), Expression.Parameter(typeof(SystemUser), "x"));
            return item.GetPagedResults<TKey>(where, orderBy, true, paging);
        }

        static public IEnumerable<SystemUser> GetPagedResults<TKey>(this System.Data.Objects.ObjectSet<SystemUser> item, Expression<Func<SystemUser, bool>> where, Expression<Func<SystemUser, TKey>> orderBy, Paging paging)
        {
            return item.GetPagedResults<TKey>(where, orderBy, true, paging);
        }

        static public IEnumerable<SystemUser> GetPagedResults<TKey>(this System.Data.Objects.ObjectSet<SystemUser> item, Expression<Func<SystemUser, TKey>> orderBy, bool orderAscending, Paging paging)
        {
            var where = Expression.Lambda<Func<SystemUser, bool>>(Expression.Constant(true, typeof(bool)), Expression.Parameter(typeof(SystemUser), "x"));
            return item.GetPagedResults<TKey>(where, orderBy, orderAscending, paging);
        }

        /// <summary>
        /// Same steps as the Country full overload, run on the SystemUser set.
        /// </summary>
        static public IEnumerable<SystemUser> GetPagedResults<TKey>(this System.Data.Objects.ObjectSet<SystemUser> item, Expression<Func<SystemUser, bool>> where, Expression<Func<SystemUser, TKey>> orderBy, bool orderAscending, Paging paging)
        {
            int pageIndex = paging.PageIndex;
            int pageSize = paging.RecordsperPage;
            if (pageIndex < 1) pageIndex = 1;
            if (pageSize < 1) pageSize = 1;
            paging.RecordCount = item.Count(where);
            paging.PageCount = (paging.RecordCount / pageSize);
            if (paging.RecordCount % pageSize != 0) paging.PageCount += 1;

            var output = item.Where(where);
            if (orderAscending)
                output = output.OrderBy(orderBy);
            else
                output = output.OrderByDescending(orderBy);

            // Returns the materialized page for SystemUser, which is empty when the page index
            // lies past the last page.
            return (output.Skip((pageIndex - 1) * pageSize).Take(pageSize).ToList());
        }
        #endregion

        #endregion
    }
}
