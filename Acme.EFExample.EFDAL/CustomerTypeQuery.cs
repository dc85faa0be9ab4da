/*
 * Maps the CustomerType table for LINQ queries. Each column attribute ties a property to the
 * column of the same name, with its database type and nullability. Each property only reads or
 * writes its private backing field, with no checks. CustomerTypeId is the primary key, and
 * CustomerList links to customer rows whose CustomerTypeId equals this row's. Instances start
 * empty through the parameterless constructor and are marked serializable.
 */
using System;
using Widgetsphere.EFCore.DataAccess;

namespace Acme.EFExample.EFDAL
{
	[System.Data.Linq.Mapping.TableAttribute(Name="CustomerType")]
	[Serializable]
    public class CustomerTypeQuery : IBusinessObjectLINQQuery
	{
		private int _CustomerTypeId;
		
		private string _Name;
		
		private System.Nullable<System.DateTime> _CreatedDate;
		
		private string _CreatedBy;
		
		private System.Nullable<System.DateTime> _ModifiedDate;
		
		private string _ModifiedBy;
		
		/// <summary>
		/// Binary row-version value mapped to the non-nullable TimeStamp column.
		/// </summary>
		private byte[] _TimeStamp;
		
		private CustomerQuery _CustomerList;
		
		public CustomerTypeQuery()
		{
		}

		/// <summary>
		/// Primary key; as a value-type int it reads 0 until assigned, never null.
		/// </summary>
		[System.Data.Linq.Mapping.ColumnAttribute(Name="CustomerTypeId", DbType="Int", CanBeNull=false, IsPrimaryKey=true)]
        public virtual int CustomerTypeId
		{
			get
			{
                return this._CustomerTypeId;
			}
			set
			{
                    this._CustomerTypeId = value;
			}
		}
		
		/// <summary>
		/// CanBeNull=true, so the mapping allows a null Name, unlike the key and TimeStamp columns.
		/// </summary>
		[System.Data.Linq.Mapping.ColumnAttribute(Name="Name", DbType="VarChar (50)", CanBeNull=true)]
		public virtual string Name
		{
			get
			{
                return this._Name;
			}
			set
			{
                    this._Name = value;
			}
		}
		
		[System.Data.Linq.Mapping.ColumnAttribute(Name="CreatedDate", DbType="DateTime", CanBeNull=true)]
		public virtual System.Nullable<System.DateTime> CreatedDate
		{
			get
			{
                return this._CreatedDate;
			}
			set
			{
                    this._CreatedDate = value;
			}
		}
		
		[System.Data.Linq.Mapping.ColumnAttribute(Name="CreatedBy", DbType="VarChar(100)", CanBeNull=true)]
		public virtual string CreatedBy
		{
			get
			{
                return this._CreatedBy;
			}
			set
			{
                    this._CreatedBy = value;
			}
		}
		
		[System.Data.Linq.Mapping.ColumnAttribute(Name="ModifiedDate", DbType="DateTime", CanBeNull=true)]
		public virtual System.Nullable<System.DateTime> ModifiedDate
		{
			get
			{
                return this._ModifiedDate;
			}
			set
			{
                    this._ModifiedDate = value;
			}
		}
		
		[System.Data.Linq.Mapping.ColumnAttribute(Name="ModifiedBy", DbType="VarChar(100)", CanBeNull=true)]
		public virtual string ModifiedBy
		{
			get
			{
                return this._ModifiedBy;
			}
			set
			{
                    this._ModifiedBy = value;
			}
		}
		
		[System.Data.Linq.Mapping.ColumnAttribute(Name="TimeStamp", DbType="Binary", CanBeNull=false)]
		public virtual byte[] TimeStamp
		{
			get
			{
                return this._TimeStamp;
			}
			set
			{
                    this._TimeStamp = value;
			}
		}
		
		/// <summary>
		/// Association matched on CustomerTypeId at both ends; the private setter leaves outside
		/// code with read-only access to the link.
		/// </summary>
		[System.Data.Linq.Mapping.AssociationAttribute(OtherKey="CustomerTypeId", ThisKey="CustomerTypeId")]
		public CustomerQuery CustomerList
		{
            get{ return this._CustomerList; }
            private set{ this._CustomerList = value; }
		}
		
		
	}
}
