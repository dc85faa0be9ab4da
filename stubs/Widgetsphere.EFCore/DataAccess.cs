// Stand-in for the framework assembly Widgetsphere.EFCore that the DAL references: only the
// members the DAL calls, each doing what its callers and comments need.
using System;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Linq.Expressions;

namespace Widgetsphere.EFCore.DataAccess
{
	/// <summary>
	/// Base of every entity: an EF4 EntityObject that can compare itself with another entity.
	/// </summary>
	[Serializable]
	public abstract class NHEntityObject : EntityObject
	{
		/// <summary>
		/// The relationships of this entity, which EntityObject only exposes explicitly.
		/// </summary>
		protected RelationshipManager RelationshipManager
		{
			get { return ((IEntityWithRelationships)this).RelationshipManager; }
		}

		/// <summary>
		/// True when the given entity holds the same values as this one.
		/// </summary>
		public abstract bool IsEquivalent(NHEntityObject item);
	}

	/// <summary>
	/// The key of an entity.
	/// </summary>
	public interface IPrimaryKey
	{
	}

	/// <summary>
	/// Field access by the entity's FieldNameConstants values.
	/// </summary>
	public interface IReadOnlyBusinessObject
	{
		int GetMaxLength(Enum field);
		Type GetFieldNameConstants();
		Type GetFieldType(Enum field);
		object GetValue(Enum field);
		object GetValue(Enum field, object defaultValue);
		IPrimaryKey PrimaryKey { get; }
	}

	/// <summary>
	/// An entity whose fields can also be written by their FieldNameConstants values.
	/// </summary>
	public interface IBusinessObject : IReadOnlyBusinessObject
	{
		void SetValue(Enum field, object newValue);
	}

	public interface ICreatedAudit
	{
		string CreatedBy { get; }
		DateTime? CreatedDate { get; }
	}

	public interface IModifiedAudit
	{
		string ModifiedBy { get; }
		DateTime? ModifiedDate { get; }
	}

	public interface IConcurrencyAudit
	{
		byte[] TimeStamp { get; }
	}

	/// <summary>
	/// Marks the LINQ to SQL query classes.
	/// </summary>
	public interface IBusinessObjectLINQQuery
	{
	}

	/// <summary>
	/// Marks the classes of the typed Include paths.
	/// </summary>
	public interface IContextInclude
	{
	}

	/// <summary>
	/// Marks the metadata classes of the entities.
	/// </summary>
	public interface IMetaData
	{
	}

	/// <summary>
	/// Options of a batch command, and the time its execution took.
	/// </summary>
	public class QueryOptimizer
	{
		public bool NoLocking { get; set; }
		public long TotalMilliseconds { get; set; }
	}

	/// <summary>
	/// One page of a paged query: the 1-based page index and the page size go in, the number of
	/// records and pages come back.
	/// </summary>
	public class Paging
	{
		public Paging(int pageIndex, int recordsperPage)
		{
			this.PageIndex = pageIndex;
			this.RecordsperPage = recordsperPage;
		}

		public int PageIndex { get; set; }
		public int RecordsperPage { get; set; }
		public int RecordCount { get; set; }
		public int PageCount { get; set; }
	}

	public static class BusinessEntityQuery
	{
		/// <summary>
		/// Returns the LINQ to SQL command of the table filtered by the where expression.
		/// </summary>
		public static DbCommand GetCommand<T>(DataContext context, Table<T> table, Expression<Func<T, bool>> where) where T : class
		{
			return context.GetCommand(table.Where(where));
		}
	}
}
