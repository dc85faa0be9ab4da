/*
 * Describes the Region table to LINQ. Column attributes bind each property to the column of the
 * same name, with its database type and nullability, and the properties pass values straight to
 * and from private fields. RegionId is the primary key. Name and TimeStamp are declared
 * non-nullable, while SqMiles and the audit columns accept null. SystemUserList links users whose
 * RegionId matches this row's, the reverse side of SystemUserQuery.Region.
 */
using System;
using Widgetsphere.EFCore.DataAccess;

namespace Acme.EFExample.EFDAL
{
	[System.Data.Linq.Mapping.TableAttribute(Name="Region")]
	[Serializable]
    public class RegionQuery : IBusinessObjectLINQQuery
	{
		private string _Name;
		
		private int _RegionId;
		
		/// <summary>
		/// Nullable, so a region with no recorded area maps to SQL NULL instead of 0.
		/// </summary>
		private System.Nullable<int> _SqMiles;
		
		/// <summary>
		/// All the audit columns below accept null in the mapping.
		/// </summary>
		private System.Nullable<System.DateTime> _CreatedDate;
		
		private string _CreatedBy;
		
		private System.Nullable<System.DateTime> _ModifiedDate;
		
		private string _ModifiedBy;
		
		/// <summary>
		/// Row-version bytes, the only binary column in this table.
		/// </summary>
		private byte[] _TimeStamp;
		
		private SystemUserQuery _SystemUserList;
		
		public RegionQuery()
		{
		}
		
		/// <summary>
		/// Declared non-nullable here, unlike the Name column of CustomerType.
		/// </summary>
		[System.Data.Linq.Mapping.ColumnAttribute(Name="Name", DbType="VarChar (50)", CanBeNull=false)]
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

		/// <summary>
		/// Key column; as a value-type int it reads 0 on an unset instance.
		/// </summary>
		[System.Data.Linq.Mapping.ColumnAttribute(Name="RegionId", DbType="Int", CanBeNull=false, IsPrimaryKey=true)]
        public virtual int RegionId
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
		
		[System.Data.Linq.Mapping.ColumnAttribute(Name="SqMiles", DbType="Int", CanBeNull=true)]
		public virtual System.Nullable<int> SqMiles
		{
			get
			{
                return this._SqMiles;
			}
			set
			{
                    this._SqMiles = value;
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
		/// Private setter: callers can read the linked users but cannot replace the link object.
		/// </summary>
		[System.Data.Linq.Mapping.AssociationAttribute(OtherKey="RegionId", ThisKey="RegionId")]
        public SystemUserQuery SystemUserList
		{
            get{ return this._SystemUserList; }
            private set{ this._SystemUserList = value; }
		}
		
		
	}
}
