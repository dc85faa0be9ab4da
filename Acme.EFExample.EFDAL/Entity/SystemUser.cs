/*
 * Defines the SystemUser entity: scalar columns kept in protected fields, audit and row-version
 * columns, two lazily loaded navigation references, and static helpers that turn LINQ predicates
 * into set-based SQL deletes and updates. Every public data setter follows one sequence: reject a
 * string longer than GetMaxLength, check a ChangingEventArgs for Cancel, call
 * ReportPropertyChanging and OnPropertyChanging, store e.Value, stamp _modifieddate, then call the
 * matching Changed methods. FieldNameConstants is the shared key for the generic accessors:
 * GetValue, SetValue, GetMaxLength and GetFieldType each switch on it, and the explicit interface
 * members check or cast an untyped Enum before delegating to them. The SQL helpers map names and
 * aliases to lowercase columns and to the SystemUser table so generated query text can be
 * rewritten. DeleteData runs its own batch through a LINQ to SQL DataContext, and UpdateData hands
 * off to BusinessObjectQuery.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Common;
using System.Data.Objects.DataClasses;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Widgetsphere.EFCore;
using Widgetsphere.EFCore.Attributes;
using Widgetsphere.EFCore.DataAccess;
using Widgetsphere.EFCore.EventArgs;
using EntityKey = System.Data.EntityKey;
using Acme.EFExample.EFDAL.Entity.Metadata;
using Acme.EFExample.EFDAL.Interfaces;
using Acme.EFExample.EFDAL.Interfaces.Entity;
using Acme.EFExample.EFDAL.Entity;
using System.Data.Linq;
using System.Text.RegularExpressions;

namespace Acme.EFExample.EFDAL.Entity
{
	#region Entity Class
	/// <summary>
	/// There are no comments for Acme.EFExample.EFDAL.Entity.SystemUser in the schema.
	/// </summary>
	[EntityMetadata("SystemUser", false, true, true, true, "", true, false, false, "dbo"), 
	FieldNameConstantsAttribute(typeof(SystemUser.FieldNameConstants)), 
	DataContract(IsReference=true), 
	KnownType(typeof(Acme.EFExample.EFDAL.Entity.Customer)), 
	MetadataType(typeof(SystemUserMetadata)), 
	Serializable(), 
	EdmEntityType(NamespaceName="Acme.EFExample.EFDAL.Entity", Name="SystemUser")]
	public class SystemUser : NHEntityObject, ISystemUser, IBusinessObject, IReadOnlyBusinessObject, INotifyPropertyChanged, INotifyPropertyChanging, ICloneable, ICreatedAudit, IModifiedAudit, IConcurrencyAudit
	{
		#region Primitive Properties

		/// <summary>
		/// Nullable string column capped at 50 characters by GetMaxLength; the other string
		/// properties below follow the same pattern with their own field names.
		/// </summary>
		[DataMember(), 
		DisplayName("Address"), 
		EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), 
		Browsable(true)]
		public virtual string Address
		{
			get
			{
				return _address;
			}
			set
			{
				// A 51-character value fails here because GetMaxLength(Address) returns 50, while
				// exactly 50 passes. Null skips the check and an empty string passes it. Nothing
				// has changed when the exception is thrown.
				if (value != null && value.Length > GetMaxLength(FieldNameConstants.Address))
					throw new Exception(String.Format("The data '{0}' is too large for the {1} field which has a length of {2}.", value, "SystemUser.Address", GetMaxLength(FieldNameConstants.Address)));

				// The value stored is e.Value, not value, so the args object decides what lands in
				// _address. If Cancel is set, the setter returns before any notification or
				// modified-date stamp.
				ChangingEventArgs<string> e = new ChangingEventArgs<string>(value, "Address");
				if (e.Cancel)
					return;

				// The changing calls run before the field is written, so listeners can still read
				// the old value; the changed calls run only after the write.
				ReportPropertyChanging("Address");
				this.OnPropertyChanging("Address");
				_address = e.Value;
				// The stamp goes straight into the field, so no ModifiedDate notification is
				// raised and the ModifiedDate setter is bypassed; the time is local time from
				// DateTime.Now.
				_modifieddate = DateTime.Now;
				ReportPropertyChanged("Address");
				this.OnPropertyChanged("Address");
			}
		}
		[DataMember(), 
		DisplayName("City"), 
		EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), 
		Browsable(true)]
		public virtual string City
		{
			get
			{
				return _city;
			}
			set
			{
				if (value != null && value.Length > GetMaxLength(FieldNameConstants.City))
					throw new Exception(String.Format("The data '{0}' is too large for the {1} field which has a length of {2}.", value, "SystemUser.City", GetMaxLength(FieldNameConstants.City)));

				ChangingEventArgs<string> e = new ChangingEventArgs<string>(value, "City");
				if (e.Cancel)
					return;

				ReportPropertyChanging("City");
				this.OnPropertyChanging("City");
				_city = e.Value;
				_modifieddate = DateTime.Now;
				ReportPropertyChanged("City");
				this.OnPropertyChanged("City");
			}
		}
		/// <summary>
		/// Nullable integer column; there is no length check because it is not a string, and
		/// GetMaxLength returns 0 for it. Null is a legal value.
		/// </summary>
		[DataMember(), 
		DisplayName("Country"), 
		EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), 
		Browsable(true)]
		public virtual int? CountryId
		{
			get
			{
				return _countryId;
			}
			set
			{
				ChangingEventArgs<int?> e = new ChangingEventArgs<int?>(value, "CountryId");
				if (e.Cancel)
					return;

				ReportPropertyChanging("CountryId");
				this.OnPropertyChanging("CountryId");
				_countryId = e.Value;
				_modifieddate = DateTime.Now;
				ReportPropertyChanged("CountryId");
				this.OnPropertyChanged("CountryId");
			}
		}
		/// <summary>
		/// Apart from the 50-character limit, the setter stores the text as given, with no format
		/// check.
		/// </summary>
		[DataMember(), 
		DisplayName("Email"), 
		EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), 
		Browsable(true)]
		public virtual string Email
		{
			get
			{
				return _email;
			}
			set
			{
				if (value != null && value.Length > GetMaxLength(FieldNameConstants.Email))
					throw new Exception(String.Format("The data '{0}' is too large for the {1} field which has a length of {2}.", value, "SystemUser.Email", GetMaxLength(FieldNameConstants.Email)));

				ChangingEventArgs<string> e = new ChangingEventArgs<string>(value, "Email");
				if (e.Cancel)
					return;

				ReportPropertyChanging("Email");
				this.OnPropertyChanging("Email");
				_email = e.Value;
				_modifieddate = DateTime.Now;
				ReportPropertyChanged("Email");
				this.OnPropertyChanged("Email");
			}
		}
		[DataMember(), 
		DisplayName("Fax"), 
		EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), 
		Browsable(true)]
		public virtual string Fax
		{
			get
			{
				return _fax;
			}
			set
			{
				if (value != null && value.Length > GetMaxLength(FieldNameConstants.Fax))
					throw new Exception(String.Format("The data '{0}' is too large for the {1} field which has a length of {2}.", value, "SystemUser.Fax", GetMaxLength(FieldNameConstants.Fax)));

				ChangingEventArgs<string> e = new ChangingEventArgs<string>(value, "Fax");
				if (e.Cancel)
					return;

				ReportPropertyChanging("Fax");
				this.OnPropertyChanging("Fax");
				_fax = e.Value;
				_modifieddate = DateTime.Now;
				ReportPropertyChanged("Fax");
				this.OnPropertyChanged("Fax");
			}
		}
		/// <summary>
		/// The model marks this column non-nullable, and GetValue returns it without substituting a
		/// default, unlike the nullable string columns.
		/// </summary>
		[DataMember(), 
		DisplayName("First Name"), 
		EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), 
		Browsable(true)]
		public virtual string FirstName
		{
			get
			{
				return _firstName;
			}
			set
			{
				if (value != null && value.Length > GetMaxLength(FieldNameConstants.FirstName))
					throw new Exception(String.Format("The data '{0}' is too large for the {1} field which has a length of {2}.", value, "SystemUser.FirstName", GetMaxLength(FieldNameConstants.FirstName)));

				ChangingEventArgs<string> e = new ChangingEventArgs<string>(value, "FirstName");
				if (e.Cancel)
					return;

				ReportPropertyChanging("FirstName");
				this.OnPropertyChanging("FirstName");
				_firstName = e.Value;
				_modifieddate = DateTime.Now;
				ReportPropertyChanged("FirstName");
				this.OnPropertyChanged("FirstName");
			}
		}
		/// <summary>
		/// Non-nullable in the model like FirstName; GetValue returns it as is, even when it is
		/// null.
		/// </summary>
		[DataMember(), 
		DisplayName("Last Name"), 
		EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), 
		Browsable(true)]
		public virtual string LastName
		{
			get
			{
				return _lastName;
			}
			set
			{
				if (value != null && value.Length > GetMaxLength(FieldNameConstants.LastName))
					throw new Exception(String.Format("The data '{0}' is too large for the {1} field which has a length of {2}.", value, "SystemUser.LastName", GetMaxLength(FieldNameConstants.LastName)));

				ChangingEventArgs<string> e = new ChangingEventArgs<string>(value, "LastName");
				if (e.Cancel)
					return;

				ReportPropertyChanging("LastName");
				this.OnPropertyChanging("LastName");
				_lastName = e.Value;
				_modifieddate = DateTime.Now;
				ReportPropertyChanged("LastName");
				this.OnPropertyChanged("LastName");
			}
		}
		[DataMember(), 
		DisplayName("Phone"), 
		EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), 
		Browsable(true)]
		public virtual string Phone
		{
			get
			{
				return _phone;
			}
			set
			{
				if (value != null && value.Length > GetMaxLength(FieldNameConstants.Phone))
					throw new Exception(String.Format("The data '{0}' is too large for the {1} field which has a length of {2}.", value, "SystemUser.Phone", GetMaxLength(FieldNameConstants.Phone)));

				ChangingEventArgs<string> e = new ChangingEventArgs<string>(value, "Phone");
				if (e.Cancel)
					return;

				ReportPropertyChanging("Phone");
				this.OnPropertyChanging("Phone");
				_phone = e.Value;
				_modifieddate = DateTime.Now;
				ReportPropertyChanged("Phone");
				this.OnPropertyChanged("Phone");
			}
		}
		[DataMember(), 
		DisplayName("Postal Code"), 
		EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), 
		Browsable(true)]
		public virtual string PostalCode
		{
			get
			{
				return _postalCode;
			}
			set
			{
				if (value != null && value.Length > GetMaxLength(FieldNameConstants.PostalCode))
					throw new Exception(String.Format("The data '{0}' is too large for the {1} field which has a length of {2}.", value, "SystemUser.PostalCode", GetMaxLength(FieldNameConstants.PostalCode)));

				ChangingEventArgs<string> e = new ChangingEventArgs<string>(value, "PostalCode");
				if (e.Cancel)
					return;

				ReportPropertyChanging("PostalCode");
				this.OnPropertyChanging("PostalCode");
				_postalCode = e.Value;
				_modifieddate = DateTime.Now;
				ReportPropertyChanged("PostalCode");
				this.OnPropertyChanged("PostalCode");
			}
		}
		/// <summary>
		/// Like CountryId, it has no length rule. SetValue converts its object argument through
		/// SetValueHelperIntNullableInternal before it reaches this setter.
		/// </summary>
		[DataMember(), 
		DisplayName("Region"), 
		EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), 
		Browsable(true)]
		public virtual int? RegionId
		{
			get
			{
				return _regionId;
			}
			set
			{
				ChangingEventArgs<int?> e = new ChangingEventArgs<int?>(value, "RegionId");
				if (e.Cancel)
					return;

				ReportPropertyChanging("RegionId");
				this.OnPropertyChanging("RegionId");
				_regionId = e.Value;
				_modifieddate = DateTime.Now;
				ReportPropertyChanged("RegionId");
				this.OnPropertyChanged("RegionId");
			}
		}
		/// <summary>
		/// The entity key. The setter is protected and SetValue refuses UserId, so outside code
		/// cannot assign it. Unlike the public setters, this one has no ChangingEventArgs step, but
		/// it still stamps the modified date.
		/// </summary>
		[ReadOnly(true), 
		DataMember(), 
		DisplayName("UserId"), 
		EdmScalarProperty(EntityKeyProperty=true, IsNullable=false), 
		Browsable(true), 
		Key()]
		public virtual int UserId
		{
			get
			{
				return _userId;
			}
			protected set
			{
				ReportPropertyChanging("UserId");
				this.OnPropertyChanging("UserId");
				_userId = value;
				_modifieddate = DateTime.Now;
				ReportPropertyChanged("UserId");
				this.OnPropertyChanged("UserId");
			}
		}

		#endregion

		#region Audit Properties

		/// <summary>
		/// Audit column with a protected internal setter, so only this assembly or a subclass can
		/// write it. The audit setters keep the cancel and notification steps but never stamp
		/// _modifieddate.
		/// </summary>
		[DataMember(), 
		EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
		public virtual string CreatedBy
		{
			get
			{
				return _createdby;
			}
			protected internal set {
				ChangingEventArgs<string> e = new ChangingEventArgs<string>(value, "CreatedBy");
				if (e.Cancel)
					return;

				ReportPropertyChanging("CreatedBy");
				this.OnPropertyChanging("CreatedBy");
				_createdby = e.Value;
				ReportPropertyChanged("CreatedBy");
				this.OnPropertyChanged("CreatedBy");
			}

		}
		/// <summary>
		/// Written only through the protected internal setter; the public data setters never touch
		/// it.
		/// </summary>
		[DataMember(), 
		EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
		public virtual DateTime? CreatedDate
		{
			get
			{
				return _createddate;
			}
			protected internal set {
				ChangingEventArgs<DateTime?> e = new ChangingEventArgs<DateTime?>(value, "CreatedDate");
				if (e.Cancel)
					return;

				ReportPropertyChanging("CreatedDate");
				this.OnPropertyChanging("CreatedDate");
				_createddate = e.Value;
				ReportPropertyChanged("CreatedDate");
				this.OnPropertyChanged("CreatedDate");
			}

		}
		[DataMember(), 
		EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
		public virtual string ModifiedBy
		{
			get
			{
				return _modifiedby;
			}
			protected internal set {
				ChangingEventArgs<string> e = new ChangingEventArgs<string>(value, "ModifiedBy");
				if (e.Cancel)
					return;

				ReportPropertyChanging("ModifiedBy");
				this.OnPropertyChanging("ModifiedBy");
				_modifiedby = e.Value;
				ReportPropertyChanged("ModifiedBy");
				this.OnPropertyChanged("ModifiedBy");
			}

		}
		/// <summary>
		/// Holds the value of _modifieddate, which each data setter overwrites with DateTime.Now
		/// without calling this setter. A value set here survives only until the next data property
		/// change.
		/// </summary>
		[DataMember(), 
		EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
		public virtual DateTime? ModifiedDate
		{
			get
			{
				return _modifieddate;
			}
			protected internal set {
				ChangingEventArgs<DateTime?> e = new ChangingEventArgs<DateTime?>(value, "ModifiedDate");
				if (e.Cancel)
					return;

				ReportPropertyChanging("ModifiedDate");
				this.OnPropertyChanging("ModifiedDate");
				_modifieddate = e.Value;
				ReportPropertyChanged("ModifiedDate");
				this.OnPropertyChanged("ModifiedDate");
			}

		}
		/// <summary>
		/// Row-version bytes exposed through IConcurrencyAudit. FieldNameConstants has no TimeStamp
		/// member, so GetValue, SetValue and GetFieldType cannot reach this property, although the
		/// SQL name maps list the column.
		/// </summary>
		[DataMember(), 
		EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
		public virtual byte[] TimeStamp
		{
			get
			{
				return _timestamp;
			}
			protected internal set {
				ChangingEventArgs<Byte[]> e = new ChangingEventArgs<Byte[]>(value, "TimeStamp");
				if (e.Cancel)
					return;

				ReportPropertyChanging("TimeStamp");
				this.OnPropertyChanging("TimeStamp");
				_timestamp = e.Value;
				ReportPropertyChanged("TimeStamp");
				this.OnPropertyChanged("TimeStamp");
			}

		}

		#endregion

		#region Base Fields

		/// <summary>
		/// Backing fields for the audit properties; the data setters write _modifieddate directly.
		/// </summary>
		protected string _createdby;
		protected DateTime? _createddate;
		protected string _modifiedby;
		protected DateTime? _modifieddate;
		protected byte[] _timestamp;

		#endregion

		/// <summary>
		/// Backing fields for the data properties. Clone copies the ten non-key fields and leaves
		/// _userId and the audit fields at their defaults.
		/// </summary>
		protected string _address;
		protected string _city;
		protected int? _countryId;
		protected string _email;
		protected string _fax;
		protected string _firstName;
		protected string _lastName;
		protected string _phone;
		protected string _postalCode;
		protected int? _regionId;
		protected int _userId;

		#region Field Name Constants
		/// <summary>
		/// These constants are used to reference fields in this entity for methods like GetValue and SetValue.
		/// Using these constants ensure you don't make any spelling mistakes when specifying a field.
		/// </summary>
		public enum FieldNameConstants
		{
			/// <summary>
			/// Fifteen members numbered by declaration order, from Address = 0 to ModifiedDate =
			/// 14. Inserting a member shifts the numbers of the members after it, which matters
			/// wherever these values are stored as integers.
			/// </summary>
			[Description("Field mapping for the 'Address' property")]			Address,
			[Description("Field mapping for the 'City' property")]			City,
			[Description("Field mapping for the 'CountryId' property")]			CountryId,
			[Description("Field mapping for the 'Email' property")]			Email,
			[Description("Field mapping for the 'Fax' property")]			Fax,
			[Description("Field mapping for the 'FirstName' property")]			FirstName,
			[Description("Field mapping for the 'LastName' property")]			LastName,
			[Description("Field mapping for the 'Phone' property")]			Phone,
			[Description("Field mapping for the 'PostalCode' property")]			PostalCode,
			[Description("Field mapping for the 'RegionId' property")]			RegionId,
			/// <summary>
			/// UserId carries the PrimaryKey and ReadOnly attributes, which matches SetValue
			/// throwing for it.
			/// </summary>
			[Description("Field mapping for the 'UserId' property")]			[PrimaryKey()]			[ReadOnly(true)]			UserId,
			[Description("Field mapping for the 'CreatedBy' property")]			CreatedBy,
			[Description("Field mapping for the 'CreatedDate' property")]			CreatedDate,
			[Description("Field mapping for the 'ModifiedBy' property")]			ModifiedBy,
			[Description("Field mapping for the 'ModifiedDate' property")]			ModifiedDate
		}

		#endregion

		#region Field Name Constant Helpers

		/// <summary>
		/// This method returns the maximum length of a field. If the field is not restricted 0 will be returned.
		/// </summary>
		/// <returns></returns>
		public static int GetMaxLength(FieldNameConstants field)
		{
			// String columns return 50. The integer columns and the audit fields, which reach the
			// default case, return 0, meaning no limit. Only the string setters compare against
			// this value.
			switch (field)
			{
				case FieldNameConstants.Address:
				    return 50;
				case FieldNameConstants.City:
				    return 50;
				case FieldNameConstants.CountryId:
				    return 0;
				case FieldNameConstants.Email:
				    return 50;
				case FieldNameConstants.Fax:
				    return 50;
				case FieldNameConstants.FirstName:
				    return 50;
				case FieldNameConstants.LastName:
				    return 50;
				case FieldNameConstants.Phone:
				    return 50;
				case FieldNameConstants.PostalCode:
				    return 50;
				case FieldNameConstants.RegionId:
				    return 0;
				case FieldNameConstants.UserId:
				    return 0;
				default:
				    return 0;
			}
		}
		/// <summary>
		/// <para>This method returns the maximum length of a field. If the field is not restricted 0 will be returned.</para>
		/// <para>field must be of type 'SystemUser.FieldNameConstants'.</para>
		/// </summary>
		/// <returns></returns>
		int IReadOnlyBusinessObject.GetMaxLength(Enum field)
		{
			// Unboxing an Enum of any other enum type throws InvalidCastException here, because no
			// type check precedes the cast.
			return GetMaxLength((FieldNameConstants)field);
		}
		/// <summary>
		/// This method returns the constants class for this object
		/// </summary>
		/// <returns></returns>
		Type IReadOnlyBusinessObject.GetFieldNameConstants()
		{
			return typeof(FieldNameConstants);
		}
		/// <summary>
		/// This method returns the type for the field.
		/// </summary>
		/// <param name="field"></param>
		/// <returns></returns>
		public static Type GetFieldType (FieldNameConstants field)
		{
			if (field.GetType() != typeof(FieldNameConstants))
				throw new Exception("The '" + field.GetType().ReflectedType.ToString() + ".FieldNameConstants' value is not valid. The field parameter must be of type 'Acme.EFExample.EFDAL.Entity.SystemUser.FieldNameConstants'.");

			// Nullable integer columns report typeof(int?) and the key reports plain int. The four
			// audit fields share two cases, so CreatedBy and ModifiedBy both give string.
			switch (field)
			{
				case FieldNameConstants.Address:
					return typeof(System.String);
				case FieldNameConstants.City:
					return typeof(System.String);
				case FieldNameConstants.CountryId:
					return typeof(System.Int32?);
				case FieldNameConstants.Email:
					return typeof(System.String);
				case FieldNameConstants.Fax:
					return typeof(System.String);
				case FieldNameConstants.FirstName:
					return typeof(System.String);
				case FieldNameConstants.LastName:
					return typeof(System.String);
				case FieldNameConstants.Phone:
					return typeof(System.String);
				case FieldNameConstants.PostalCode:
					return typeof(System.String);
				case FieldNameConstants.RegionId:
					return typeof(System.Int32?);
				case FieldNameConstants.UserId:
					return typeof(System.Int32);
				case FieldNameConstants.CreatedBy:
				case FieldNameConstants.ModifiedBy:
					return typeof(System.String);
				case FieldNameConstants.CreatedDate:
				case FieldNameConstants.ModifiedDate:
					return typeof(System.DateTime?);
				// Only a value outside FieldNameConstants returns null.
				default:
					return null;
			}
		}
		/// <summary>
		/// <para>This method returns the type for the field.</para>
		/// <para>field must be of type 'SystemUser.FieldNameConstants'.</para>
		/// </summary>
		/// <param name="field"></param>
		/// <returns></returns>
		Type IReadOnlyBusinessObject.GetFieldType(Enum field)
		{
			if (field.GetType() != typeof(FieldNameConstants))
				throw new Exception("The '" + field.GetType().ReflectedType.ToString() + ".FieldNameConstants' value is not valid. The field parameter must be of type 'Acme.EFExample.EFDAL.Entity.SystemUser.FieldNameConstants'.");

			// The check runs first, so an enum of the wrong type gets the descriptive message
			// instead of an InvalidCastException from the cast.
			return GetFieldType((FieldNameConstants)field);
		}
		/// <summary>
		/// <para>This method returns the value for the field.</para>
		/// <para>field must be of type 'SystemUser.FieldNameConstants'.</para>
		/// </summary>
		/// <param name="field"></param>
		/// <returns></returns>
		object IReadOnlyBusinessObject.GetValue(Enum field)
		{
			// Passes null as the default, so a null field comes back as null.
			return ((IReadOnlyBusinessObject)this).GetValue(field, null);
		}
		/// <summary>
		/// <para>This method returns the value for the field.</para>
		/// <para>field must be of type 'SystemUser.FieldNameConstants'.</para>
		/// </summary>
		/// <param name="field"></param>
		/// <returns></returns>
		object IReadOnlyBusinessObject.GetValue(Enum field, object defaultValue)
		{
			if (field.GetType() != typeof(FieldNameConstants))
				throw new Exception("The '" + field.GetType().ReflectedType.ToString() + ".FieldNameConstants' value is not valid. The field parameter must be of type '" + this.GetType().ToString()  + ".FieldNameConstants'.");

			// After the type check, the typed GetValue decides per field whether defaultValue
			// replaces a null.
			return GetValue((FieldNameConstants)field, defaultValue);
		}
		/// <summary>
		/// <para>This method sets the value for the field.</para>
		/// <para>field must be of type 'SystemUser.FieldNameConstants'.</para>
		/// </summary>
		/// <param name="field"></param>
		/// <returns></returns>
		void IBusinessObject.SetValue(Enum field, object newValue)
		{
			if (field.GetType() != typeof(FieldNameConstants))
				throw new Exception("The '" + field.GetType().ReflectedType.ToString() + ".FieldNameConstants' value is not valid. The field parameter must be of type '" + this.GetType().ToString() + ".FieldNameConstants'.");

			// Goes through the two-argument overload, so fixLength is false.
			SetValue((FieldNameConstants)field, newValue);
		}
		/// <summary>
		/// The key is built lazily from UserId on first access and then cached, and built again
		/// once UserId has changed (an identity assigned on insert).
		/// </summary>
		protected IPrimaryKey _primaryKey = null;
		/// <summary>
		/// This method is used to return the primary key for this object
		/// </summary>
		/// <returns></returns>
		IPrimaryKey IReadOnlyBusinessObject.PrimaryKey
		{
			get
			{
				// The cast assumes _primaryKey only ever holds a SystemUserPrimaryKey. For
				// example, a first read with UserId 0 caches a key for 0; once UserId becomes 12
				// the comparison fails and a key for 12 replaces it.
				if (_primaryKey == null || ((SystemUserPrimaryKey)_primaryKey).UserId != this.UserId)
					_primaryKey = new SystemUserPrimaryKey(this.UserId);
				return _primaryKey;
			}
		}
		/// <summary>
		/// Determines weather the object is parented or not.
		/// </summary>
		[Browsable(false)]
		public virtual bool IsParented
		{
			get 
			{
				// True for the Added, Unchanged, Modified and Deleted states; only Detached gives
				// false.
				return !(EntityState == System.Data.EntityState.Detached);
			}
		}

		#endregion

		#region Methods

		public virtual object Clone ()
		{
			// Builds a new, unattached SystemUser with key 0 and default audit fields and
			// TimeStamp. The fields are assigned directly, so no notifications fire and the copy's
			// _modifieddate stays unset.
			SystemUser c = new SystemUser();
			c._address = this._address;
			c._city = this._city;
			c._countryId = this._countryId;
			c._email = this._email;
			c._fax = this._fax;
			c._firstName = this._firstName;
			c._lastName = this._lastName;
			c._phone = this._phone;
			c._postalCode = this._postalCode;
			c._regionId = this._regionId;
			return c;
		}

		public override bool IsEquivalent (NHEntityObject item)
		{
			// Null and any object that is not a SystemUser are never equivalent.
			if (item == null)
				return false;
			else if (!(item is SystemUser))
				return false;

			SystemUser c = item as SystemUser;
			// Compares the key and the ten data columns but ignores the audit fields and
			// TimeStamp, so two users that differ only in ModifiedDate are equivalent. String ==
			// is case-sensitive ordinal equality, and two null ints compare equal.
			if (c.UserId == this.UserId
			    && c.RegionId == this.RegionId
			    && c.PostalCode == this.PostalCode
			    && c.Phone == this.Phone
			    && c.Email == this.Email
			    && c.LastName == this.LastName
			    && c.FirstName == this.FirstName
			    && c.Fax == this.Fax
			    && c.CountryId == this.CountryId
			    && c.City == this.City
			    && c.Address == this.Address)
				return true;

			return false;
		}
		#region Getter / Setters

		/// <summary>
		/// This method returns the value for a field based on the field constant name.
		/// </summary>
		/// <param name="field"></param>
		/// <returns></returns>
		public object GetValue(FieldNameConstants field)
		{
			// A null default leaves null fields as null.
			return GetValue(field, null);
		}
		/// <summary>
		/// This method returns the value for a field based on the field constant name.
		/// </summary>
		/// <param name="field"></param>
		/// <returns></returns>
		public object GetValue(FieldNameConstants field, object defaultValue)
		{
			// Each nullable field returns defaultValue when it is null. For example,
			// GetValue(FieldNameConstants.Phone, "n/a") gives "n/a" when Phone is null. A nullable
			// int that has a value is boxed as a plain int, because boxing an int? boxes its
			// underlying value.
			if (field == FieldNameConstants.Address)
				return Address == null ? defaultValue : Address;
			else if (field == FieldNameConstants.City)
				return City == null ? defaultValue : City;
			else if (field == FieldNameConstants.CountryId)
				return !CountryId.HasValue ? defaultValue : CountryId;
			else if (field == FieldNameConstants.Email)
				return Email == null ? defaultValue : Email;
			else if (field == FieldNameConstants.Fax)
				return Fax == null ? defaultValue : Fax;
			else if (field == FieldNameConstants.FirstName)
				return FirstName;
			else if (field == FieldNameConstants.LastName)
				return LastName;
			else if (field == FieldNameConstants.Phone)
				return Phone == null ? defaultValue : Phone;
			else if (field == FieldNameConstants.PostalCode)
				return PostalCode == null ? defaultValue : PostalCode;
			else if (field == FieldNameConstants.RegionId)
				return !RegionId.HasValue ? defaultValue : RegionId;
			else if (field == FieldNameConstants.UserId)
				return UserId;
			else if (field == FieldNameConstants.CreatedBy)
				return CreatedBy == null ? defaultValue : CreatedBy;
			else if (field == FieldNameConstants.CreatedDate)
				return !CreatedDate.HasValue ? defaultValue : CreatedDate;
			else if (field == FieldNameConstants.ModifiedBy)
				return ModifiedBy == null ? defaultValue : ModifiedBy;
			else if (field == FieldNameConstants.ModifiedDate)
				return !ModifiedDate.HasValue ? defaultValue : ModifiedDate;
			else
				throw new Exception("Field '" + field.ToString() + "' not found!"); 
		}
		/// <summary>
		/// This method sets the value for a field based on the field constant name
		/// </summary>
		/// <param name="field"></param>
		/// <param name="newValue"></param>
		public void SetValue(FieldNameConstants field, object newValue)
		{
			// fixLength false is passed on to SetValueHelperInternal; the property setter still
			// throws for any string over 50 characters that reaches it.
			SetValue(field, newValue, false);
		}
		/// <summary>
		/// This method sets the value for a field based on the field constant name
		/// </summary>
		/// <param name="field"></param>
		/// <param name="newValue"></param>
		public void SetValue(FieldNameConstants field, object newValue, bool fixLength)
		{
			// String fields are cast with (string), so a non-string argument throws
			// InvalidCastException first. Each branch assigns through the public property, so the
			// length check, notifications and the modified-date stamp all apply. CreatedBy,
			// CreatedDate, ModifiedBy and ModifiedDate fall to the last branch and throw "not
			// found", even though they are enum members.
			if (field == FieldNameConstants.Address)
				Address = GlobalValues.SetValueHelperInternal((string)newValue, fixLength, GetMaxLength(field)); 
			else if (field == FieldNameConstants.City)
				City = GlobalValues.SetValueHelperInternal((string)newValue, fixLength, GetMaxLength(field)); 
			else if (field == FieldNameConstants.CountryId)
				CountryId = GlobalValues.SetValueHelperIntNullableInternal(newValue); 
			else if (field == FieldNameConstants.Email)
				Email = GlobalValues.SetValueHelperInternal((string)newValue, fixLength, GetMaxLength(field)); 
			else if (field == FieldNameConstants.Fax)
				Fax = GlobalValues.SetValueHelperInternal((string)newValue, fixLength, GetMaxLength(field)); 
			else if (field == FieldNameConstants.FirstName)
				FirstName = GlobalValues.SetValueHelperInternal((string)newValue, fixLength, GetMaxLength(field)); 
			else if (field == FieldNameConstants.LastName)
				LastName = GlobalValues.SetValueHelperInternal((string)newValue, fixLength, GetMaxLength(field)); 
			else if (field == FieldNameConstants.Phone)
				Phone = GlobalValues.SetValueHelperInternal((string)newValue, fixLength, GetMaxLength(field)); 
			else if (field == FieldNameConstants.PostalCode)
				PostalCode = GlobalValues.SetValueHelperInternal((string)newValue, fixLength, GetMaxLength(field)); 
			else if (field == FieldNameConstants.RegionId)
				RegionId = GlobalValues.SetValueHelperIntNullableInternal(newValue); 
			else if (field == FieldNameConstants.UserId)
				throw new Exception("Field '" + field.ToString() + "' is a primary key and cannot be set!"); 
			else
				throw new Exception("Field '" + field.ToString() + "' not found!"); 
		}

		#endregion

		#region Navigation Properties

		[XmlIgnore, SoapIgnore]
		[EdmRelationshipNavigationProperty("Acme.EFExample.EFDAL.Entity", "FK__SystemUser_Region", "Region")]
		public virtual Region Region
		{
			get
			{
				// Loads from the store only when the reference is not yet loaded and the entity is
				// attached and not Added. A new or detached user gets whatever Value is already in
				// memory, which may be null.
				EntityReference<Region> reference = this.RegionReference;
				if (!(reference.IsLoaded) && this.EntityState != System.Data.EntityState.Added && this.EntityState != System.Data.EntityState.Detached)
				{
					reference.Load();
				}
				return reference.Value;
			}
			// Sets Value on the reference found through the FK__SystemUser_Region relationship and
			// its Region role; null clears the reference.
			set
			{
				((System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Region>("Acme.EFExample.EFDAL.Entity.FK__SystemUser_Region", "Region").Value = value;
			}
		}

		IRegion ISystemUser.Region {
			get { return Region; }
			// An IRegion that is not a Region throws InvalidCastException on the cast; null passes
			// through.
			set { Region = (Region) value; }
		}


		[Browsable(false)]
		protected virtual EntityReference<Region> RegionReference
		{
			get
			{
				return ((System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Region>("Acme.EFExample.EFDAL.Entity.FK__SystemUser_Region", "Region");
			}
			set
			{
				// A null assignment is ignored and leaves the existing reference in place; a
				// non-null one is attached through InitializeRelatedReference.
				if ((value != null))
				{
					((System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<Region>("Acme.EFExample.EFDAL.Entity.FK__SystemUser_Region", "Region", value);
				}
			}
		}

		[XmlIgnore, SoapIgnore]
		[EdmRelationshipNavigationProperty("Acme.EFExample.EFDAL.Entity", "FK__SystemUser_Country", "Country")]
		public virtual Country Country
		{
			get
			{
				EntityReference<Country> reference = this.CountryReference;
				// Uses the same load rule as Region: no store query for an Added or Detached user,
				// and none once the reference is loaded.
				if (!(reference.IsLoaded) && this.EntityState != System.Data.EntityState.Added && this.EntityState != System.Data.EntityState.Detached)
				{
					reference.Load();
				}
				return reference.Value;
			}
			set
			{
				((System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Country>("Acme.EFExample.EFDAL.Entity.FK__SystemUser_Country", "Country").Value = value;
			}
		}

		ICountry ISystemUser.Country {
			get { return Country; }
			// As with Region, an ICountry that is not a Country fails the cast.
			set { Country = (Country) value; }
		}


		[Browsable(false)]
		protected virtual EntityReference<Country> CountryReference
		{
			get
			{
				return ((System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Country>("Acme.EFExample.EFDAL.Entity.FK__SystemUser_Country", "Country");
			}
			set
			{
				// Null is ignored here as well, so the current Country reference stays.
				if ((value != null))
				{
					((System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<Country>("Acme.EFExample.EFDAL.Entity.FK__SystemUser_Country", "Country", value);
				}
			}
		}

		#endregion


		#endregion
		#region Sql

		internal static string GetFieldAliasFromFieldNameSqlMapping (string alias)
		{
			// Brackets are stripped and the name lowercased, so "[FirstName]" becomes "firstname".
			// Any name outside the sixteen known columns throws.
			alias = alias.Replace("[", String.Empty).Replace("]", String.Empty);
			switch (alias.ToLower())
			{
				case "address":
					return "address";
				case "city":
					return "city";
				case "countryid":
					return "countryid";
				case "email":
					return "email";
				case "fax":
					return "fax";
				case "firstname":
					return "firstname";
				case "lastname":
					return "lastname";
				case "phone":
					return "phone";
				case "postalcode":
					return "postalcode";
				case "regionid":
					return "regionid";
				case "userid":
					return "userid";
				case "createddate":
					return "createddate";
				case "createdby":
					return "createdby";
				case "modifieddate":
					return "modifieddate";
				case "modifiedby":
					return "modifiedby";
				case "timestamp":
					return "timestamp";
				default:
					throw new Exception("The select clause is not valid.");
			}
		}
		internal static string GetTableFromFieldAliasSqlMapping (string alias)
		{
			// Every known column maps to the single SystemUser table. This method does not strip
			// brackets, so "[city]" throws here.
			switch (alias.ToLower())
			{
				case "address":
					return "SystemUser";
				case "city":
					return "SystemUser";
				case "countryid":
					return "SystemUser";
				case "email":
					return "SystemUser";
				case "fax":
					return "SystemUser";
				case "firstname":
					return "SystemUser";
				case "lastname":
					return "SystemUser";
				case "phone":
					return "SystemUser";
				case "postalcode":
					return "SystemUser";
				case "regionid":
					return "SystemUser";
				case "userid":
					return "SystemUser";
				case "createdby":
					return "SystemUser";
				case "createddate":
					return "SystemUser";
				case "modifiedby":
					return "SystemUser";
				case "modifieddate":
					return "SystemUser";
				case "timestamp":
					return "SystemUser";
				default:
					throw new Exception("The select clause is not valid.");
			}
		}
		internal static string GetTableFromFieldNameSqlMapping (string field)
		{
			// Gives the same answer as the alias version but is keyed by field name; lowercasing
			// makes "PostalCode" and "postalcode" equivalent.
			switch (field.ToLower())
			{
				case "address":
					return "SystemUser";
				case "city":
					return "SystemUser";
				case "countryid":
					return "SystemUser";
				case "email":
					return "SystemUser";
				case "fax":
					return "SystemUser";
				case "firstname":
					return "SystemUser";
				case "lastname":
					return "SystemUser";
				case "phone":
					return "SystemUser";
				case "postalcode":
					return "SystemUser";
				case "regionid":
					return "SystemUser";
				case "userid":
					return "SystemUser";
				case "createdby":
					return "SystemUser";
				case "createddate":
					return "SystemUser";
				case "modifiedby":
					return "SystemUser";
				case "modifieddate":
					return "SystemUser";
				case "timestamp":
					return "SystemUser";
				default:
					throw new Exception("The select clause is not valid.");
			}
		}

		internal static string GetRemappedLinqSql (string sql, string parentAlias, LinqSQLFromClauseCollection childTables)
		{
			// Each line rewrites one qualified column reference from the parent alias to the alias
			// that childTables reports for the SystemUser table, ignoring case. For example, with
			// parentAlias t0, "[T0].[City]" becomes "[X].[city]", where X is
			// GetBaseAliasTable("t0", "SystemUser"). The replacement column names are always
			// lowercase.
			sql = System.Text.RegularExpressions.Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[address\]", "["+childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[address]", RegexOptions.IgnoreCase);
			sql = System.Text.RegularExpressions.Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[city\]", "["+childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[city]", RegexOptions.IgnoreCase);
			sql = System.Text.RegularExpressions.Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[countryid\]", "["+childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[countryid]", RegexOptions.IgnoreCase);
			sql = System.Text.RegularExpressions.Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[email\]", "["+childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[email]", RegexOptions.IgnoreCase);
			sql = System.Text.RegularExpressions.Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[fax\]", "["+childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[fax]", RegexOptions.IgnoreCase);
			sql = System.Text.RegularExpressions.Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[firstname\]", "["+childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[firstname]", RegexOptions.IgnoreCase);
			sql = System.Text.RegularExpressions.Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[lastname\]", "["+childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[lastname]", RegexOptions.IgnoreCase);
			sql = System.Text.RegularExpressions.Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[phone\]", "["+childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[phone]", RegexOptions.IgnoreCase);
			sql = System.Text.RegularExpressions.Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[postalcode\]", "["+childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[postalcode]", RegexOptions.IgnoreCase);
			sql = System.Text.RegularExpressions.Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[regionid\]", "["+childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[regionid]", RegexOptions.IgnoreCase);
			sql = System.Text.RegularExpressions.Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[userid\]", "["+childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[userid]", RegexOptions.IgnoreCase);
			sql = System.Text.RegularExpressions.Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[createdby\]", "["+childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[createdby]", RegexOptions.IgnoreCase);
			sql = System.Text.RegularExpressions.Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[createddate\]", "["+childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[createddate]", RegexOptions.IgnoreCase);
			sql = System.Text.RegularExpressions.Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[modifiedby\]", "["+childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[modifiedby]", RegexOptions.IgnoreCase);
			sql = System.Text.RegularExpressions.Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[modifieddate\]", "["+childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[modifieddate]", RegexOptions.IgnoreCase);
			sql = System.Text.RegularExpressions.Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[timestamp\]", "["+childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[timestamp]", RegexOptions.IgnoreCase);

			return sql;
		}
		public static int DeleteData(Expression<Func<SystemUserQuery, bool>> where)
		{
			// A fresh QueryOptimizer is created for the call, so its timing result is not returned
			// to the caller.
			return SystemUser.DeleteData(where, new Widgetsphere.EFCore.DataAccess.QueryOptimizer());
		}
		public static int DeleteData(Expression<Func<SystemUserQuery, bool>> where, QueryOptimizer optimizer)
		{
			// A null optimizer is rejected before any connection is made.
			if (optimizer == null)
				throw new Exception("The 'optimizer' parameter cannot be null.");

			// The DataContext is used to translate the predicate into SQL text; the command's
			// generated text is replaced below before anything runs.
			DataContext dc = new DataContext(DBHelper.GetConnection());
			Table<SystemUserQuery> table = dc.GetTable<SystemUserQuery>();
			DbCommand command = BusinessEntityQuery.GetCommand(dc, table, where);
			// Thirty seconds applies to the whole batch: the temp-table fill, the delete and the
			// row count.
			command.CommandTimeout = 30;

			LinqSQLParser parser = LinqSQLParser.Create (command.CommandText, LinqSQLParser.ObjectTypeConstants.Table);

			// LINQ to SQL aliases the first table as [t0], so this copies the key of every
			// matching row into the session temp table #t. The FROM and WHERE clauses come from
			// the parsed command text, and GetFromClause receives the optimizer.
			string deleteSql = "SELECT [t0].[UserId] INTO #t\r\n";
			deleteSql += parser.GetFromClause(optimizer) + "\r\n";
			deleteSql += parser.GetWhereClause() + "\r\n";
			// When the optimizer asks for no locking, the hint goes into the SELECT that fills #t
			// (GetFromClause). SQL Server allows none on the target table of the DELETE.
			deleteSql += "DELETE [SystemUser] FROM [dbo].[SystemUser] INNER JOIN #t ON [dbo].[SystemUser].[UserId] = #t.[UserId]\r\n";
			// @@rowcount after the DELETE is the number of rows removed. It is the batch's first
			// result set, so ExecuteScalar returns it.
			deleteSql += ";select @@rowcount"; 

			// Only the text is replaced; the command keeps the parameters that LINQ to SQL created
			// for the predicate.
			command.CommandText = deleteSql;
			// Opened here and closed in finally, so the connection is closed even when the batch
			// throws.
			dc.Connection.Open();
			try
			{
				DateTime dateStart = DateTime.Now;
				object obj = command.ExecuteScalar();
				DateTime dateEnd = DateTime.Now;
				// Times only the ExecuteScalar call, truncated to whole milliseconds by the long
				// cast.
				optimizer.TotalMilliseconds = (long)dateEnd.Subtract(dateStart).TotalMilliseconds;
				// @@rowcount is an int, so the unboxing cast matches. A predicate that matches
				// nothing returns 0.
				return (int)obj;
			}
			finally
			{
				dc.Connection.Close();
			}
		}

		
		/// <summary>
		/// The overloads differ only by column type, and the compiler picks one from the selector's
		/// result type; a selector returning int? uses the int? overload. Each passes the table
		/// name and GetDatabaseFieldName so the shared updater can map the selected member to a
		/// column.
		/// </summary>
		public static int UpdateData(Expression<Func<SystemUserQuery, System.Int32>> select, Expression<Func<SystemUserQuery, Boolean>> where, System.Int32 newValue)
		{
    		return BusinessObjectQuery<SystemUser, SystemUserQuery, System.Int32>.UpdateData(select, where, newValue, "SystemUser", GetDatabaseFieldName, true);
		}
		public static int UpdateData(Expression<Func<SystemUserQuery, System.Int32?>> select, Expression<Func<SystemUserQuery, Boolean>> where, System.Int32? newValue)
		{
    		return BusinessObjectQuery<SystemUser, SystemUserQuery, System.Int32?>.UpdateData(select, where, newValue, "SystemUser", GetDatabaseFieldName, true);
		}
		public static int UpdateData(Expression<Func<SystemUserQuery, System.Single>> select, Expression<Func<SystemUserQuery, Boolean>> where, System.Single newValue)
		{
    		return BusinessObjectQuery<SystemUser, SystemUserQuery, System.Single>.UpdateData(select, where, newValue, "SystemUser", GetDatabaseFieldName, true);
		}
		public static int UpdateData(Expression<Func<SystemUserQuery, System.Single?>> select, Expression<Func<SystemUserQuery, Boolean>> where, System.Single? newValue)
		{
    		return BusinessObjectQuery<SystemUser, SystemUserQuery, System.Single?>.UpdateData(select, where, newValue, "SystemUser", GetDatabaseFieldName, true);
		}
		public static int UpdateData(Expression<Func<SystemUserQuery, System.Decimal>> select, Expression<Func<SystemUserQuery, Boolean>> where, System.Decimal newValue)
		{
    		return BusinessObjectQuery<SystemUser, SystemUserQuery, System.Decimal>.UpdateData(select, where, newValue, "SystemUser", GetDatabaseFieldName, true);
		}
		public static int UpdateData(Expression<Func<SystemUserQuery, System.Decimal?>> select, Expression<Func<SystemUserQuery, Boolean>> where, System.Decimal? newValue)
		{
    		return BusinessObjectQuery<SystemUser, SystemUserQuery, System.Decimal?>.UpdateData(select, where, newValue, "SystemUser", GetDatabaseFieldName, true);
		}
		public static int UpdateData(Expression<Func<SystemUserQuery, System.Double>> select, Expression<Func<SystemUserQuery, Boolean>> where, System.Double newValue)
		{
    		return BusinessObjectQuery<SystemUser, SystemUserQuery, System.Double>.UpdateData(select, where, newValue, "SystemUser", GetDatabaseFieldName, true);
		}
		public static int UpdateData(Expression<Func<SystemUserQuery, System.Double?>> select, Expression<Func<SystemUserQuery, Boolean>> where, System.Double? newValue)
		{
    		return BusinessObjectQuery<SystemUser, SystemUserQuery, System.Double?>.UpdateData(select, where, newValue, "SystemUser", GetDatabaseFieldName, true);
		}
		public static int UpdateData(Expression<Func<SystemUserQuery, System.Int16>> select, Expression<Func<SystemUserQuery, Boolean>> where, System.Int16 newValue)
		{
    		return BusinessObjectQuery<SystemUser, SystemUserQuery, System.Int16>.UpdateData(select, where, newValue, "SystemUser", GetDatabaseFieldName, true);
		}
		public static int UpdateData(Expression<Func<SystemUserQuery, System.Int16?>> select, Expression<Func<SystemUserQuery, Boolean>> where, System.Int16? newValue)
		{
    		return BusinessObjectQuery<SystemUser, SystemUserQuery, System.Int16?>.UpdateData(select, where, newValue, "SystemUser", GetDatabaseFieldName, true);
		}
		public static int UpdateData(Expression<Func<SystemUserQuery, System.String>> select, Expression<Func<SystemUserQuery, Boolean>> where, System.String newValue)
		{
    		return BusinessObjectQuery<SystemUser, SystemUserQuery, System.String>.UpdateData(select, where, newValue, "SystemUser", GetDatabaseFieldName, true);
		}
		public static int UpdateData(Expression<Func<SystemUserQuery, System.DateTime>> select, Expression<Func<SystemUserQuery, Boolean>> where, System.DateTime newValue)
		{
    		return BusinessObjectQuery<SystemUser, SystemUserQuery, System.DateTime>.UpdateData(select, where, newValue, "SystemUser", GetDatabaseFieldName, true);
		}
		public static int UpdateData(Expression<Func<SystemUserQuery, System.DateTime?>> select, Expression<Func<SystemUserQuery, Boolean>> where, System.DateTime? newValue)
		{
    		return BusinessObjectQuery<SystemUser, SystemUserQuery, System.DateTime?>.UpdateData(select, where, newValue, "SystemUser", GetDatabaseFieldName, true);
		}
		public static int UpdateData(Expression<Func<SystemUserQuery, System.Boolean>> select, Expression<Func<SystemUserQuery, Boolean>> where, System.Boolean newValue)
		{
    		return BusinessObjectQuery<SystemUser, SystemUserQuery, System.Boolean>.UpdateData(select, where, newValue, "SystemUser", GetDatabaseFieldName, true);
		}
		public static int UpdateData(Expression<Func<SystemUserQuery, System.Boolean?>> select, Expression<Func<SystemUserQuery, Boolean>> where, System.Boolean? newValue)
		{
    		return BusinessObjectQuery<SystemUser, SystemUserQuery, System.Boolean?>.UpdateData(select, where, newValue, "SystemUser", GetDatabaseFieldName, true);
		}
		public static int UpdateData(Expression<Func<SystemUserQuery, System.Guid>> select, Expression<Func<SystemUserQuery, Boolean>> where, System.Guid newValue)
		{
    		return BusinessObjectQuery<SystemUser, SystemUserQuery, System.Guid>.UpdateData(select, where, newValue, "SystemUser", GetDatabaseFieldName, true);
		}
		public static int UpdateData(Expression<Func<SystemUserQuery, System.Guid?>> select, Expression<Func<SystemUserQuery, Boolean>> where, System.Guid? newValue)
		{
    		return BusinessObjectQuery<SystemUser, SystemUserQuery, System.Guid?>.UpdateData(select, where, newValue, "SystemUser", GetDatabaseFieldName, true);
		}

		internal static string GetDatabaseFieldName(FieldNameConstants field)
		{
			// Uses the enum member's name; FieldNameConstants.PostalCode gives "PostalCode".
			return GetDatabaseFieldName(field.ToString());
		}
		internal static string GetDatabaseFieldName(string field)
		{
			// Exact-case match that returns the same name. Anything else, including "postalcode",
			// returns String.Empty instead of throwing, unlike the SQL alias maps above.
			switch (field)
			{
				case "Address":
					return "Address";
				case "City":
					return "City";
				case "CountryId":
					return "CountryId";
				case "Email":
					return "Email";
				case "Fax":
					return "Fax";
				case "FirstName":
					return "FirstName";
				case "LastName":
					return "LastName";
				case "Phone":
					return "Phone";
				case "PostalCode":
					return "PostalCode";
				case "RegionId":
					return "RegionId";
				case "UserId":
					return "UserId";
				case "CreatedBy":
					return "CreatedBy";
				case "CreatedDate":
					return "CreatedDate";
				case "ModifiedBy":
					return "ModifiedBy";
				case "ModifiedDate":
					return "ModifiedDate";
				case "TimeStamp":
					return "TimeStamp";
				default:
					return String.Empty;
			}
		}

		/// <summary>
		/// Read-only views of the audit properties for the audit interfaces; writes still go only
		/// through the protected internal setters.
		/// </summary>
		string ICreatedAudit.CreatedBy 
		{ get { return CreatedBy; } }
		
		DateTime? ICreatedAudit.CreatedDate 
		{ get { return CreatedDate; } }
		
		string IModifiedAudit.ModifiedBy 
		{ get { return ModifiedBy; } }
		
		DateTime? IModifiedAudit.ModifiedDate 
		{ get { return ModifiedDate; } }
		
		byte[] IConcurrencyAudit.TimeStamp 
		{ get { return TimeStamp; } }
		#endregion
	}
	#endregion
}
