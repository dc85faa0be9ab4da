/*
 * Maps the SystemUser table for LINQ queries. Every column property is a plain pass-through to a
 * private backing field, and the column attributes carry the name, database type, nullability and
 * key flag. UserId is the sole primary key. FirstName, LastName, UserId and TimeStamp are declared
 * non-nullable, while the contact fields, the two foreign-key ids and the audit columns may be
 * null. Three associations tie this row to related rows: Customer by UserId, Region by RegionId
 * and Country by CountryId.
 */
using System;
using Widgetsphere.EFCore.DataAccess;

namespace Acme.EFExample.EFDAL
{
	[System.Data.Linq.Mapping.TableAttribute(Name="SystemUser")]
	[Serializable]
    public class SystemUserQuery : IBusinessObjectLINQQuery
	{
		/// <summary>
		/// Each contact text column is VarChar(50), and all of them except FirstName and LastName
		/// accept null.
		/// </summary>
		private string _Address;
		
		private string _City;
		
		/// <summary>
		/// Nullable foreign key paired with the Country association; null means no country is
		/// linked.
		/// </summary>
		private System.Nullable<int> _CountryId;
		
		private string _Email;
		
		private string _Fax;
		
		private string _FirstName;
		
		private string _LastName;
		
		private string _Phone;
		
		private string _PostalCode;
		
		/// <summary>
		/// Nullable foreign key used by the Region association and matched against
		/// RegionQuery.RegionId.
		/// </summary>
		private System.Nullable<int> _RegionId;
		
		/// <summary>
		/// Primary key, and also the key the Customer association joins on, so a customer row
		/// carries the same id as its user.
		/// </summary>
		private int _UserId;
		
		private System.Nullable<System.DateTime> _CreatedDate;
		
		private string _CreatedBy;
		
		private System.Nullable<System.DateTime> _ModifiedDate;
		
		private string _ModifiedBy;
		
		private byte[] _TimeStamp;
		
		/// <summary>
		/// Held as one CustomerQuery, not a list, because the association joins on UserId, which is
		/// also the key on the customer side.
		/// </summary>
		private CustomerQuery _Customer;
		
		private RegionQuery _Region;
		
		private CountryQuery _Country;
		
		public SystemUserQuery()
		{
		}
		
		[System.Data.Linq.Mapping.ColumnAttribute(Name="Address", DbType="VarChar (50)", CanBeNull=true)]
		public virtual string Address
		{
			get
			{
                return this._Address;
			}
			set
			{
                    this._Address = value;
			}
		}
		
		[System.Data.Linq.Mapping.ColumnAttribute(Name="City", DbType="VarChar (50)", CanBeNull=true)]
		public virtual string City
		{
			get
			{
                return this._City;
			}
			set
			{
                    this._City = value;
			}
		}
		
		[System.Data.Linq.Mapping.ColumnAttribute(Name="CountryId", DbType="Int", CanBeNull=true)]
		public virtual System.Nullable<int> CountryId
		{
			get
			{
                return this._CountryId;
			}
			set
			{
                    this._CountryId = value;
			}
		}
		
		[System.Data.Linq.Mapping.ColumnAttribute(Name="Email", DbType="VarChar (50)", CanBeNull=true)]
		public virtual string Email
		{
			get
			{
                return this._Email;
			}
			set
			{
                    this._Email = value;
			}
		}
		
		[System.Data.Linq.Mapping.ColumnAttribute(Name="Fax", DbType="VarChar (50)", CanBeNull=true)]
		public virtual string Fax
		{
			get
			{
                return this._Fax;
			}
			set
			{
                    this._Fax = value;
			}
		}

		/// <summary>
		/// FirstName and LastName are the only text columns in this class declared non-nullable.
		/// </summary>
		[System.Data.Linq.Mapping.ColumnAttribute(Name="FirstName", DbType="VarChar (50)", CanBeNull=false)]
		public virtual string FirstName
		{
			get
			{
                return this._FirstName;
			}
			set
			{
                    this._FirstName = value;
			}
		}
		
		[System.Data.Linq.Mapping.ColumnAttribute(Name="LastName", DbType="VarChar (50)", CanBeNull=false)]
		public virtual string LastName
		{
			get
			{
                return this._LastName;
			}
			set
			{
                    this._LastName = value;
			}
		}
		
		[System.Data.Linq.Mapping.ColumnAttribute(Name="Phone", DbType="VarChar (50)", CanBeNull=true)]
		public virtual string Phone
		{
			get
			{
                return this._Phone;
			}
			set
			{
                    this._Phone = value;
			}
		}
		
		[System.Data.Linq.Mapping.ColumnAttribute(Name="PostalCode", DbType="VarChar (50)", CanBeNull=true)]
		public virtual string PostalCode
		{
			get
			{
                return this._PostalCode;
			}
			set
			{
                    this._PostalCode = value;
			}
		}
		
		[System.Data.Linq.Mapping.ColumnAttribute(Name="RegionId", DbType="Int", CanBeNull=true)]
		public virtual System.Nullable<int> RegionId
		{
			get
			{
                return this._RegionId;
			}
			set
			{
                    this._RegionId = value;
			}
		}
		
		/// <summary>
		/// Unlike CountryId and RegionId, this is a plain int, so an unset instance reports 0
		/// rather than null.
		/// </summary>
		[System.Data.Linq.Mapping.ColumnAttribute(Name="UserId", DbType="Int", CanBeNull=false, IsPrimaryKey=true)]
        public virtual int UserId
		{
			get
			{
                return this._UserId;
			}
			set
			{
                    this._UserId = value;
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
		
		/// <summary>
		/// Binary row-version column, declared non-nullable while the audit columns above it may be
		/// null.
		/// </summary>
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
		/// Joins this row's UserId to the customer's UserId; the private setter leaves callers
		/// read-only access.
		/// </summary>
		[System.Data.Linq.Mapping.AssociationAttribute(OtherKey="UserId", ThisKey="UserId")]
		public CustomerQuery Customer
		{
            get{ return this._Customer; }
            private set{ this._Customer = value; }
		}
		
		/// <summary>
		/// Matched on RegionId; the reverse side of RegionQuery.SystemUserList.
		/// </summary>
		[System.Data.Linq.Mapping.AssociationAttribute(OtherKey="RegionId", ThisKey="RegionId")]
		public RegionQuery Region
		{
            get{ return this._Region; }
            private set{ this._Region = value; }
		}
		
		/// <summary>
		/// Matched on CountryId, which may be null for a user with no country.
		/// </summary>
		[System.Data.Linq.Mapping.AssociationAttribute(OtherKey="CountryId", ThisKey="CountryId")]
		public CountryQuery Country
		{
            get{ return this._Country; }
            private set{ this._Country = value; }
		}
		
		
	}
}
