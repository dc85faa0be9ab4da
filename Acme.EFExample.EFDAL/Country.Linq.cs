/*
 * Describes a LINQ to SQL mapping of the Country table. Table and Column attributes bind each
 * property to a column, with CountryId as the primary key, and an Association attribute joins the
 * row to SystemUserQuery on matching CountryId values. Every setter writes its field only when the
 * new value differs, and nothing else happens on assignment, so the check only skips redundant
 * writes.
 */
using System;
using System.Linq.Expressions;
using System.Data.Linq.Mapping;

using Widgetsphere.EFCore.DataAccess ;

namespace Acme.EFExample.EFDAL
{
	[Table(Name="Country")]
	[Serializable]
	public class CountryQuery : IBusinessObjectLINQQuery
	{
		private int _countryId;
		private string _name;
		private System.Nullable<System.DateTime> _createdDate;
		private string _createdBy;
		private System.Nullable<System.DateTime> _modifiedDate;
		private string _modifiedBy;
		private byte[] _timeStamp;
		private SystemUserQuery _systemUserList;
		[Column(Name="CountryId", DbType="Int", CanBeNull=false, IsPrimaryKey=true)]
		public virtual int CountryId
		{
			get
			{
				return this._countryId;
			}
			set
			{
				if ((int.Equals(this._countryId, value) != true))
				{
					this._countryId = value;
				}
			}
		}
		
		[Column(Name="Name", DbType="VarChar (100)", CanBeNull=false, IsPrimaryKey=false)]
		public virtual string Name
		{
			get
			{
				return this._name;
			}
			set
			{
				if ((string.Equals(this._name, value) != true))
				{
					this._name = value;
				}
			}
		}
		
		[Column(Name="CreatedDate", DbType="DateTime", CanBeNull=true)]
		public virtual System.Nullable<System.DateTime> CreatedDate
		{
			get
			{
				return this._createdDate;
			}
			set
			{
				// With nullable operands this binds to the static object.Equals, so two nulls
				// count as equal and null against a date counts as a change.
				if ((DateTime.Equals(this._createdDate, value) != true))
				{
					this._createdDate = value;
				}
			}
		}
		
		[Column(Name="CreatedBy", DbType="VarChar(100)", CanBeNull=true)]
		public virtual string CreatedBy
		{
			get
			{
				return this._createdBy;
			}
			set
			{
				if ((string.Equals(this._createdBy, value) != true))
				{
					this._createdBy = value;
				}
			}
		}
		
		[Column(Name="ModifiedDate", DbType="DateTime", CanBeNull=true)]
		public virtual System.Nullable<System.DateTime> ModifiedDate
		{
			get
			{
				return this._modifiedDate;
			}
			set
			{
				if ((DateTime.Equals(this._modifiedDate, value) != true))
				{
					this._modifiedDate = value;
				}
			}
		}
		
		[Column(Name="ModifiedBy", DbType="VarChar(100)", CanBeNull=true)]
		public virtual string ModifiedBy
		{
			get
			{
				return this._modifiedBy;
			}
			set
			{
				if ((string.Equals(this._modifiedBy, value) != true))
				{
					this._modifiedBy = value;
				}
			}
		}
		
		[Column(Name="TimeStamp", DbType="Binary", CanBeNull=false)]
		public virtual byte[] TimeStamp
		{
			get
			{
				return this._timeStamp;
			}
			set
			{
				// For a byte array this compares references, so a different array instance holding
				// identical bytes is still stored.
				if ((Object.Equals(value, this._timeStamp) != true))
				{
					this._timeStamp = value;
				}
			}
		}
		
		[Association(ThisKey="CountryId", OtherKey="CountryId")]
		public SystemUserQuery SystemUserList
		{
			get
			{
				return _systemUserList;
			}
			// The setter is private, so only code inside this class can assign the related query;
			// outside code can only read it.
			private set
			{
				if ((Object.Equals(value, this._systemUserList) != true))
				{
					this._systemUserList = value;
				}
			}
		}
	}
}
