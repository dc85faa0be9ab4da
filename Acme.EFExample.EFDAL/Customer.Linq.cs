/*
 * Describes a LINQ to SQL mapping of the Customer table, whose primary key is the UserId column.
 * CountryId and RegionId are nullable, so a row may have no country or region, while
 * CustomerTypeId is a non-null int. Three Association properties join on those columns to
 * RegionQuery, CustomerTypeQuery and CountryQuery. As in the other mappings, every setter stores
 * only when the new value differs.
 */
using System;
using System.Linq.Expressions;
using System.Data.Linq.Mapping;

using Widgetsphere.EFCore.DataAccess ;

namespace Acme.EFExample.EFDAL
{
	[Table(Name="Customer")]
	[Serializable]
	public class CustomerQuery : IBusinessObjectLINQQuery
	{		
		/// <summary>
		/// The nullable bool keeps all three states of the Bit column; null, true and false are
		/// distinct values.
		/// </summary>
		private System.Nullable<bool> _active;	
		private string _address;	
		private System.Nullable<int> _birthYear;	
		private string _city;	
		private string _code;	
		private string _companyName;	
		/// <summary>
		/// Nullable because the CountryId column allows NULL; when it is null, no CountryQuery row
		/// can match the Country association.
		/// </summary>
		private System.Nullable<int> _countryId;	
		private int _customerTypeId;	
		private string _email;	
		private string _fax;	
		private string _firstName;	
		private string _lastName;	
		private int _myInt;	
		private string _phone;	
		private string _postalCode;	
		private System.Nullable<int> _regionId;	
		/// <summary>
		/// Backs UserId, the only column in this mapping flagged IsPrimaryKey.
		/// </summary>
		private int _userId;	
		private System.Nullable<System.DateTime> _createdDate;	
		private string _createdBy;	
		private System.Nullable<System.DateTime> _modifiedDate;	
		private string _modifiedBy;	
		private byte[] _timeStamp;	
		private RegionQuery _region;
		private CustomerTypeQuery _customerType;
		private CountryQuery _country;
		
		[Column(Name="Active", DbType="Bit", CanBeNull=true, IsPrimaryKey=false)]
		public virtual System.Nullable<bool> Active
		{
			get
			{
				return this._active;
			}
			set
			{
				// There is no static bool.Equals for nullable values, so this binds to
				// object.Equals(object, object): null equals null, but null and false differ, so
				// changing null to false is stored.
				if ((bool.Equals(this._active, value) != true))
				{
					this._active = value;
				}
			}
		}
		
		[Column(Name="Address", DbType="VarChar (50)", CanBeNull=true, IsPrimaryKey=false)]
		public virtual string Address
		{
			get
			{
				return this._address;
			}
			set
			{
				if ((string.Equals(this._address, value) != true))
				{
					this._address = value;
				}
			}
		}
		
		[Column(Name="BirthYear", DbType="Int", CanBeNull=true, IsPrimaryKey=false)]
		public virtual System.Nullable<int> BirthYear
		{
			get
			{
				return this._birthYear;
			}
			set
			{
				// Same binding to object.Equals for a nullable int: setting BirthYear from null to
				// 0 counts as a change and is stored.
				if ((int.Equals(this._birthYear, value) != true))
				{
					this._birthYear = value;
				}
			}
		}
		
		[Column(Name="City", DbType="VarChar (50)", CanBeNull=true, IsPrimaryKey=false)]
		public virtual string City
		{
			get
			{
				return this._city;
			}
			set
			{
				if ((string.Equals(this._city, value) != true))
				{
					this._city = value;
				}
			}
		}
		
		/// <summary>
		/// Code is a non-nullable VarChar(10); the attribute declares that, but the setter itself
		/// checks neither length nor null.
		/// </summary>
		[Column(Name="Code", DbType="VarChar (10)", CanBeNull=false, IsPrimaryKey=false)]
		public virtual string Code
		{
			get
			{
				return this._code;
			}
			set
			{
				if ((string.Equals(this._code, value) != true))
				{
					this._code = value;
				}
			}
		}
		
		/// <summary>
		/// CompanyName is the only NVarChar column here, so it holds Unicode text while the other
		/// string columns are VarChar.
		/// </summary>
		[Column(Name="CompanyName", DbType="NVarChar (50)", CanBeNull=false, IsPrimaryKey=false)]
		public virtual string CompanyName
		{
			get
			{
				return this._companyName;
			}
			set
			{
				if ((string.Equals(this._companyName, value) != true))
				{
					this._companyName = value;
				}
			}
		}
		
		[Column(Name="CountryId", DbType="Int", CanBeNull=true, IsPrimaryKey=false)]
		public virtual System.Nullable<int> CountryId
		{
			get
			{
				return this._countryId;
			}
			set
			{
				// Nullable values compare through object.Equals: null to 5 is a change, 5 to 5 is
				// not.
				if ((int.Equals(this._countryId, value) != true))
				{
					this._countryId = value;
				}
			}
		}
		
		[Column(Name="CustomerTypeId", DbType="Int", CanBeNull=false, IsPrimaryKey=false)]
		public virtual int CustomerTypeId
		{
			get
			{
				return this._customerTypeId;
			}
			set
			{
				if ((int.Equals(this._customerTypeId, value) != true))
				{
					this._customerTypeId = value;
				}
			}
		}
		
		[Column(Name="Email", DbType="VarChar (50)", CanBeNull=true, IsPrimaryKey=false)]
		public virtual string Email
		{
			get
			{
				return this._email;
			}
			set
			{
				if ((string.Equals(this._email, value) != true))
				{
					this._email = value;
				}
			}
		}
		
		[Column(Name="Fax", DbType="VarChar (50)", CanBeNull=true, IsPrimaryKey=false)]
		public virtual string Fax
		{
			get
			{
				return this._fax;
			}
			set
			{
				if ((string.Equals(this._fax, value) != true))
				{
					this._fax = value;
				}
			}
		}
		
		[Column(Name="FirstName", DbType="VarChar (50)", CanBeNull=false, IsPrimaryKey=false)]
		public virtual string FirstName
		{
			get
			{
				return this._firstName;
			}
			set
			{
				if ((string.Equals(this._firstName, value) != true))
				{
					this._firstName = value;
				}
			}
		}
		
		[Column(Name="LastName", DbType="VarChar (50)", CanBeNull=false, IsPrimaryKey=false)]
		public virtual string LastName
		{
			get
			{
				return this._lastName;
			}
			set
			{
				if ((string.Equals(this._lastName, value) != true))
				{
					this._lastName = value;
				}
			}
		}
		
		[Column(Name="MyInt", DbType="Int", CanBeNull=false, IsPrimaryKey=false)]
		public virtual int MyInt
		{
			get
			{
				return this._myInt;
			}
			set
			{
				if ((int.Equals(this._myInt, value) != true))
				{
					this._myInt = value;
				}
			}
		}
		
		[Column(Name="Phone", DbType="VarChar (50)", CanBeNull=true, IsPrimaryKey=false)]
		public virtual string Phone
		{
			get
			{
				return this._phone;
			}
			set
			{
				if ((string.Equals(this._phone, value) != true))
				{
					this._phone = value;
				}
			}
		}
		
		[Column(Name="PostalCode", DbType="VarChar (50)", CanBeNull=true, IsPrimaryKey=false)]
		public virtual string PostalCode
		{
			get
			{
				return this._postalCode;
			}
			set
			{
				if ((string.Equals(this._postalCode, value) != true))
				{
					this._postalCode = value;
				}
			}
		}
		
		[Column(Name="RegionId", DbType="Int", CanBeNull=true, IsPrimaryKey=false)]
		public virtual System.Nullable<int> RegionId
		{
			get
			{
				return this._regionId;
			}
			set
			{
				if ((int.Equals(this._regionId, value) != true))
				{
					this._regionId = value;
				}
			}
		}
		
		/// <summary>
		/// Being the key, two CustomerQuery objects with the same UserId describe the same table
		/// row.
		/// </summary>
		[Column(Name="UserId", DbType="Int", CanBeNull=false, IsPrimaryKey=true)]
		public virtual int UserId
		{
			get
			{
				return this._userId;
			}
			set
			{
				if ((int.Equals(this._userId, value) != true))
				{
					this._userId = value;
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
				// Reference comparison again: assigning a fresh copy of the same bytes still
				// overwrites the field.
				if ((Object.Equals(value, this._timeStamp) != true))
				{
					this._timeStamp = value;
				}
			}
		}
		
		/// <summary>
		/// Joins on RegionId; because RegionId is nullable, a customer whose RegionId is null has
		/// no region to match.
		/// </summary>
		[Association(ThisKey="RegionId", OtherKey="RegionId")]
		public RegionQuery Region
		{
			get
			{
				return _region;
			}
			private set
			{
				if ((Object.Equals(value, this._region) != true))
				{
					this._region = value;
				}
			}
		}
		
		/// <summary>
		/// Joins on the non-nullable CustomerTypeId, so every row carries a type key to match.
		/// </summary>
		[Association(ThisKey="CustomerTypeId", OtherKey="CustomerTypeId")]
		public CustomerTypeQuery CustomerType
		{
			get
			{
				return _customerType;
			}
			private set
			{
				if ((Object.Equals(value, this._customerType) != true))
				{
					this._customerType = value;
				}
			}
		}
		
		/// <summary>
		/// Joins this customer's nullable CountryId to the CountryId key of CountryQuery.
		/// </summary>
		[Association(ThisKey="CountryId", OtherKey="CountryId")]
		public CountryQuery Country
		{
			get
			{
				return _country;
			}
			// Private setter: only this class can replace the related object.
			private set
			{
				if ((Object.Equals(value, this._country) != true))
				{
					this._country = value;
				}
			}
		}
	}
}
