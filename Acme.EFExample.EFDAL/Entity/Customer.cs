/*
 * Represents a customer as an Entity Framework entity that extends SystemUser. The customer's own
 * columns live in the dbo.Customer table, while the name, address and contact columns come from
 * the SystemUser base and its table, joined on UserId. Typed property setters check string lengths
 * against GetMaxLength, stamp the inherited modified date and raise change-tracking and
 * property-changed notifications. The nested FieldNameConstants enum drives field-by-field access
 * through GetValue, SetValue, GetFieldType and GetMaxLength, both directly and through the
 * IReadOnlyBusinessObject and IBusinessObject interfaces. Static SQL helpers map column names to
 * their owning table and rewrite LINQ-generated SQL to those tables' aliases, while static
 * DeleteData and UpdateData make set-based changes in the database.
 */
#region Namespaces

using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Objects.DataClasses;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Widgetsphere.EFCore.Attributes;
using Widgetsphere.EFCore.DataAccess;
using Widgetsphere.EFCore.EventArgs;
using Acme.EFExample.EFDAL.Entity.Metadata;
using Acme.EFExample.EFDAL.Interfaces.Entity;

#endregion

namespace Acme.EFExample.EFDAL.Entity
{
    ///<summary>
    ///There are no comments for Metadata.Entity.Customer in the schema.
    ///</summary>
    /// <exclude/>
    [Serializable()]
    [FieldNameConstantsAttribute(typeof(FieldNameConstants))]
    [EntityMetadata("Customer", false, true, true, true, "", true, false, false, "dbo")]
    [EdmEntityTypeAttribute(NamespaceName = "Acme.EFExample.EFDAL.Entity", Name = "Customer")]
    [DataContractAttribute(IsReference = true)]
    [MetadataTypeAttribute(typeof(CustomerMetadata))]
    public class Customer : SystemUser, ICustomer, IBusinessObject, IReadOnlyBusinessObject, ICreatedAudit, IModifiedAudit, IConcurrencyAudit
    {
        #region Class Member Declarations

        /// <summary>
        /// Backing stores for the columns held in the Customer table. The SystemUser columns, and
        /// the modified date that every setter writes, belong to the base class. Clone copies these
        /// fields directly, so it bypasses the setters and their checks.
        /// </summary>
        protected bool? _active;
        protected int? _birthYear;
        protected string _code;
        protected string _companyName;
        protected int _customerTypeId;
        protected int _myInt;

        #endregion

        #region Construction

        ///<summary>
        ///Initializes a new instance of the Customer class.
        ///</summary>
        public Customer()
        {
        }

        ///<summary>
        ///Initializes a new instance of the Customer class with initial data.
        ///</summary>
        public Customer(int userId)
        {
            // Sets only the key. Every other field keeps its default, so CustomerTypeId and MyInt
            // start at 0, and Code and CompanyName start at null until they are assigned.
            this.UserId = userId;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Every setter in this region runs in the same order. It builds the changing arguments and
        /// returns early if they are cancelled. It then sends the changing notifications, stores
        /// the value taken back from the arguments, stamps the modified date and sends the changed
        /// notifications. Any assignment refreshes the modified date with local DateTime.Now, even
        /// one that repeats the current value.
        /// </summary>
        [DisplayName("Active")]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        [Description("Determines if this customer is active")]
        [Browsable(true)]
        public virtual bool? Active
        {
            get { return this._active; }
            set
            {
                // The stored value is read back from e.Value rather than from value, so whatever
                // the arguments carry at store time is what gets kept.
                var e = new ChangingEventArgs<bool?>(value, "Active");
                if (e.Cancel) return;
                // The changing notifications go out before the field is written, so a listener can
                // still read the old value; the changed pair follows only after the store.
                this.ReportPropertyChanging("Active");
                this.OnPropertyChanging("Active");
                this._active = e.Value;
                // _modifieddate is a base-class field written directly, so this line raises no
                // change notification for ModifiedDate itself.
                this._modifieddate = DateTime.Now;
                this.ReportPropertyChanged("Active");
                this.OnPropertyChanged("Active");
            }
        }

        /// <summary>
        /// Nullable, like Active. Null is stored as given, and GetValue swaps it for the caller's
        /// default when one is passed.
        /// </summary>
        [DisplayName("Birth Year")]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        [Browsable(true)]
        public virtual int? BirthYear
        {
            get { return this._birthYear; }
            set
            {
                var e = new ChangingEventArgs<int?>(value, "BirthYear");
                if (e.Cancel) return;
                this.ReportPropertyChanging("BirthYear");
                this.OnPropertyChanging("BirthYear");
                this._birthYear = e.Value;
                this._modifieddate = DateTime.Now;
                this.ReportPropertyChanged("BirthYear");
                this.OnPropertyChanged("BirthYear");
            }
        }

        /// <summary>
        /// Code is limited to the 10 characters that GetMaxLength returns for it.
        /// </summary>
        [DisplayName("Customer Code")]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        [Browsable(true)]
        public virtual string Code
        {
            get { return this._code; }
            set
            {
                // The length check runs before cancellation or any notification, so an oversized
                // value leaves the entity untouched. For example, an 11-character code fails
                // because 11 > 10, and the message quotes the value, "Customer.Code" and the limit
                // 10. A null value skips the check and is stored.
                if (value != null && value.Length > GetMaxLength(FieldNameConstants.Code)) throw new Exception(string.Format("The data '{0}' is too large for the {1} field which has a length of {2}.", value, "Customer.Code", GetMaxLength(FieldNameConstants.Code)));
                var e = new ChangingEventArgs<string>(value, "Code");
                if (e.Cancel) return;
                this.ReportPropertyChanging("Code");
                this.OnPropertyChanging("Code");
                this._code = e.Value;
                this._modifieddate = DateTime.Now;
                this.ReportPropertyChanged("Code");
                this.OnPropertyChanged("Code");
            }
        }

        /// <summary>
        /// CompanyName follows the same pattern as Code, with a limit of 50 characters taken from
        /// GetMaxLength.
        /// </summary>
        [DisplayName("Company Name")]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        [Browsable(true)]
        public virtual string CompanyName
        {
            get { return this._companyName; }
            set
            {
                // A 51-character name throws before any notification is sent. A name of 50
                // characters or fewer, or null, is stored.
                if (value != null && value.Length > GetMaxLength(FieldNameConstants.CompanyName)) throw new Exception(string.Format("The data '{0}' is too large for the {1} field which has a length of {2}.", value, "Customer.CompanyName", GetMaxLength(FieldNameConstants.CompanyName)));
                var e = new ChangingEventArgs<string>(value, "CompanyName");
                if (e.Cancel) return;
                this.ReportPropertyChanging("CompanyName");
                this.OnPropertyChanging("CompanyName");
                this._companyName = e.Value;
                this._modifieddate = DateTime.Now;
                this.ReportPropertyChanged("CompanyName");
                this.OnPropertyChanged("CompanyName");
            }
        }

        /// <summary>
        /// Non-nullable key value of the related customer type. Setting it writes only the scalar;
        /// this setter does not touch the CustomerType navigation reference.
        /// </summary>
        [DisplayName("Customer Type")]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        [Browsable(true)]
        public virtual int CustomerTypeId
        {
            get { return this._customerTypeId; }
            set
            {
                var e = new ChangingEventArgs<int>(value, "CustomerTypeId");
                if (e.Cancel) return;
                this.ReportPropertyChanging("CustomerTypeId");
                this.OnPropertyChanging("CustomerTypeId");
                this._customerTypeId = e.Value;
                this._modifieddate = DateTime.Now;
                this.ReportPropertyChanged("CustomerTypeId");
                this.OnPropertyChanged("CustomerTypeId");
            }
        }

        /// <summary>
        /// Non-nullable integer column. SetValue rejects null for it through the not-nullable
        /// helper and its field-specific message.
        /// </summary>
        [DisplayName("MyInt")]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        [Browsable(true)]
        public virtual int MyInt
        {
            get { return this._myInt; }
            set
            {
                var e = new ChangingEventArgs<int>(value, "MyInt");
                if (e.Cancel) return;
                this.ReportPropertyChanging("MyInt");
                this.OnPropertyChanging("MyInt");
                this._myInt = e.Value;
                this._modifieddate = DateTime.Now;
                this.ReportPropertyChanged("MyInt");
                this.OnPropertyChanged("MyInt");
            }
        }

        #endregion

        #region Validation Management

        /// <summary>
        /// Returns the character limit for a field, or 0 for fields that are not length-limited.
        /// Columns inherited from SystemUser defer to SystemUser.GetMaxLength, so their limits come
        /// from the base class. Code (10) and CompanyName (50) are the only limits set here. Audit
        /// fields and any integer cast to the enum that names no member fall through the switch and
        /// also yield 0.
        /// </summary>
        public static int GetMaxLength(FieldNameConstants field)
        {
            switch(field)
            {
                case FieldNameConstants.Active:
                    return 0;
                case FieldNameConstants.Address:
                    // Each inherited column is translated to the matching
                    // SystemUser.FieldNameConstants member, because the two enums are separate
                    // types with their own member order.
                    return SystemUser.GetMaxLength(SystemUser.FieldNameConstants.Address);
                case FieldNameConstants.BirthYear:
                    return 0;
                case FieldNameConstants.City:
                    return SystemUser.GetMaxLength(SystemUser.FieldNameConstants.City);
                case FieldNameConstants.Code:
                    return 10;
                case FieldNameConstants.CompanyName:
                    return 50;
                case FieldNameConstants.CountryId:
                    return SystemUser.GetMaxLength(SystemUser.FieldNameConstants.CountryId);
                case FieldNameConstants.CustomerTypeId:
                    return 0;
                case FieldNameConstants.Email:
                    return SystemUser.GetMaxLength(SystemUser.FieldNameConstants.Email);
                case FieldNameConstants.Fax:
                    return SystemUser.GetMaxLength(SystemUser.FieldNameConstants.Fax);
                case FieldNameConstants.FirstName:
                    return SystemUser.GetMaxLength(SystemUser.FieldNameConstants.FirstName);
                case FieldNameConstants.LastName:
                    return SystemUser.GetMaxLength(SystemUser.FieldNameConstants.LastName);
                case FieldNameConstants.MyInt:
                    return 0;
                case FieldNameConstants.Phone:
                    return SystemUser.GetMaxLength(SystemUser.FieldNameConstants.Phone);
                case FieldNameConstants.PostalCode:
                    return SystemUser.GetMaxLength(SystemUser.FieldNameConstants.PostalCode);
                case FieldNameConstants.RegionId:
                    return SystemUser.GetMaxLength(SystemUser.FieldNameConstants.RegionId);
                case FieldNameConstants.UserId:
                    return 0;
            }
            // Reached for CreatedBy, CreatedDate, ModifiedBy and ModifiedDate, and for any integer
            // cast to the enum that names no member.
            return 0;
        }

        /// <summary>
        /// Interface form for callers that only hold an Enum. It casts straight to this class's
        /// enum, without the type guard that the GetFieldType, GetValue and SetValue interface
        /// forms apply.
        /// </summary>
        int IReadOnlyBusinessObject.GetMaxLength(Enum field)
        {
            return GetMaxLength((FieldNameConstants)field);
        }

        /// <summary>
        /// Lets generic callers discover which enum type to pass to this object's Enum-based
        /// members.
        /// </summary>
        Type IReadOnlyBusinessObject.GetFieldNameConstants()
        {
            return typeof(FieldNameConstants);
        }

        /// <summary>
        /// Maps a field to its CLR type, using nullable types for columns that allow null; for
        /// example, BirthYear gives int? and CustomerTypeId gives int. Unlike GetMaxLength and
        /// SetValue, it also covers the four audit fields. An integer cast to the enum that names
        /// no member returns null rather than throwing.
        /// </summary>
        public static Type GetFieldType(FieldNameConstants field)
        {
            if (field.GetType() != typeof(FieldNameConstants)) throw new Exception("The '" + field.GetType().ReflectedType.ToString() + ".FieldNameConstants' value is not valid. The field parameter must be of type 'Acme.EFExample.EFDAL.Entity.Customer.FieldNameConstants'.");
            switch(field)
            {
                case FieldNameConstants.Active:
                    return typeof(bool?);
                case FieldNameConstants.Address:
                    return typeof(string);
                case FieldNameConstants.BirthYear:
                    return typeof(int?);
                case FieldNameConstants.City:
                    return typeof(string);
                case FieldNameConstants.Code:
                    return typeof(string);
                case FieldNameConstants.CompanyName:
                    return typeof(string);
                case FieldNameConstants.CountryId:
                    return typeof(int?);
                case FieldNameConstants.CustomerTypeId:
                    return typeof(int);
                case FieldNameConstants.Email:
                    return typeof(string);
                case FieldNameConstants.Fax:
                    return typeof(string);
                case FieldNameConstants.FirstName:
                    return typeof(string);
                case FieldNameConstants.LastName:
                    return typeof(string);
                case FieldNameConstants.MyInt:
                    return typeof(int);
                case FieldNameConstants.Phone:
                    return typeof(string);
                case FieldNameConstants.PostalCode:
                    return typeof(string);
                case FieldNameConstants.RegionId:
                    return typeof(int?);
                case FieldNameConstants.UserId:
                    return typeof(int);
                case FieldNameConstants.CreatedBy:
                case FieldNameConstants.ModifiedBy:
                    return typeof(string);
                case FieldNameConstants.CreatedDate:
                case FieldNameConstants.ModifiedDate:
                    return typeof(DateTime?);
            }
            return null;
        }

        /// <summary>
        /// Rejects an Enum of any other enum type, throwing an exception that names the expected
        /// type, and then defers to the static GetFieldType.
        /// </summary>
        Type IReadOnlyBusinessObject.GetFieldType(Enum field)
        {
            if (field.GetType() != typeof(FieldNameConstants)) throw new Exception("The '" + field.GetType().ReflectedType.ToString() + ".FieldNameConstants' value is not valid. The field parameter must be of type 'Acme.EFExample.EFDAL.Entity.Customer.FieldNameConstants'.");
            return GetFieldType((FieldNameConstants)field);
        }

        /// <summary>
        /// Passes null as the default, so missing nullable values and null optional strings come
        /// back as null.
        /// </summary>
        object IReadOnlyBusinessObject.GetValue(Enum field)
        {
            return (this as IReadOnlyBusinessObject).GetValue(field, null);
        }

        /// <summary>
        /// Applies the same type guard as the other interface members. Its message takes the
        /// expected type from this.GetType(), so an instance of a subclass would name its own type.
        /// </summary>
        object IReadOnlyBusinessObject.GetValue(Enum field, object defaultValue)
        {
            if (field.GetType() != typeof(FieldNameConstants)) throw new Exception("The '" + field.GetType().ReflectedType.ToString() + ".FieldNameConstants' value is not valid. The field parameter must be of type '" + this.GetType().ToString() + ".FieldNameConstants'.");
            return GetValue((FieldNameConstants)field, defaultValue);
        }

        /// <summary>
        /// Routes to the two-argument SetValue, so fixLength is false on this path.
        /// </summary>
        void IBusinessObject.SetValue(Enum field, object newValue)
        {
            if (field.GetType() != typeof(FieldNameConstants)) throw new Exception("The '" + field.GetType().ReflectedType.ToString() + ".FieldNameConstants' value is not valid. The field parameter must be of type '" + this.GetType().ToString() + ".FieldNameConstants'.");
            SetValue((FieldNameConstants)field, newValue);
        }

        /// <summary>
        /// Any tracked state (Added, Unchanged, Modified or Deleted) counts as parented; only a
        /// Detached entity does not.
        /// </summary>
        [Browsable(false)]
        public override bool IsParented
        {
              get { return EntityState != EntityState.Detached; }
        }

        #endregion

        #region Object Cloning

        /// <summary>
        /// Builds a new, detached Customer from the field values with an object initializer, so no
        /// setter runs: there are no length checks, notifications or modified-date stamp. UserId
        /// and the audit fields are not in the list, so the copy gets their defaults. The
        /// CustomerType reference is not copied either.
        /// </summary>
        public object Clone()
        {
            return new Customer
            {
                _active = _active,
                _address = _address,
                _birthYear = _birthYear,
                _city = _city,
                _code = _code,
                _companyName = _companyName,
                _countryId = _countryId,
                _customerTypeId = _customerTypeId,
                _email = _email,
                _fax = _fax,
                _firstName = _firstName,
                _lastName = _lastName,
                _myInt = _myInt,
                _phone = _phone,
                _postalCode = _postalCode,
                _regionId = _regionId,
            };
        }

        #endregion

        #region Object Equality

        /// <summary>
        /// Compares by value rather than by identity. Null or a non-Customer gives false; otherwise
        /// every listed property must match. Strings use ==, which is ordinal and case-sensitive,
        /// and two nulls count as equal. Two nullable values are equal when both are null. Audit
        /// fields and TimeStamp are not compared.
        /// </summary>
        public override bool IsEquivalent(NHEntityObject item)
        {
            if (item == null) return false;
            if (!(item is Customer)) return false;

            Customer v = item as Customer;

            return (
                   v.Active == this.Active &&
                    v.MyInt == this.MyInt &&
                    v.BirthYear == this.BirthYear &&
                    v.Email == this.Email &&
                    v.CustomerTypeId == this.CustomerTypeId &&
                    v.RegionId == this.RegionId &&
                    v.PostalCode == this.PostalCode &&
                    v.Phone == this.Phone &&
                    v.LastName == this.LastName &&
                    v.FirstName == this.FirstName &&
                    v.Fax == this.Fax &&
                    v.CountryId == this.CountryId &&
                    v.City == this.City &&
                    v.Address == this.Address &&
                    v.Code == this.Code &&
                    v.UserId == this.UserId &&
                    v.CompanyName == this.CompanyName
                );
        }

        #endregion

        #region Get Property By Field Name

        /// <summary>
        /// Shorthand for GetValue with a null default.
        /// </summary>
        public object GetValue(FieldNameConstants field)
        {
            return GetValue(field, null);
        }

        /// <summary>
        /// Returns a field's value boxed as object. For nullable columns and optional strings, a
        /// null value is replaced by defaultValue; for example, GetValue(BirthYear, 0) returns 0
        /// when BirthYear is null. Code, CompanyName, FirstName, LastName, UserId and the
        /// non-nullable integers are returned as they are, so a null Code comes back as null
        /// whatever default is passed.
        /// </summary>
        public object GetValue(FieldNameConstants field, object defaultValue)
        {
            switch (field)
            {
                case FieldNameConstants.Active:
                    // The HasValue test means a stored false is returned as false and is not
                    // replaced by the default; only a missing value is replaced.
                    return (!this.Active.HasValue ? defaultValue : this.Active);
                case FieldNameConstants.Address:
                    return (this.Address == null ? defaultValue : this.Address);
                case FieldNameConstants.BirthYear:
                    return (!this.BirthYear.HasValue ? defaultValue : this.BirthYear);
                case FieldNameConstants.City:
                    return (this.City == null ? defaultValue : this.City);
                case FieldNameConstants.Code:
                    return this.Code;
                case FieldNameConstants.CompanyName:
                    return this.CompanyName;
                case FieldNameConstants.CountryId:
                    return (!this.CountryId.HasValue ? defaultValue : this.CountryId);
                case FieldNameConstants.CustomerTypeId:
                    return this.CustomerTypeId;
                case FieldNameConstants.Email:
                    return (this.Email == null ? defaultValue : this.Email);
                case FieldNameConstants.Fax:
                    return (this.Fax == null ? defaultValue : this.Fax);
                case FieldNameConstants.FirstName:
                    return this.FirstName;
                case FieldNameConstants.LastName:
                    return this.LastName;
                case FieldNameConstants.MyInt:
                    return this.MyInt;
                case FieldNameConstants.Phone:
                    return (this.Phone == null ? defaultValue : this.Phone);
                case FieldNameConstants.PostalCode:
                    return (this.PostalCode == null ? defaultValue : this.PostalCode);
                case FieldNameConstants.RegionId:
                    return (!this.RegionId.HasValue ? defaultValue : this.RegionId);
                case FieldNameConstants.UserId:
                    return this.UserId;
                case FieldNameConstants.CreatedBy:
                    return (this.CreatedBy == null ? defaultValue : this.CreatedBy);
                case FieldNameConstants.CreatedDate:
                    return (!this.CreatedDate.HasValue ? defaultValue : this.CreatedDate);
                case FieldNameConstants.ModifiedBy:
                    return (this.ModifiedBy == null ? defaultValue : this.ModifiedBy);
                case FieldNameConstants.ModifiedDate:
                    return (!this.ModifiedDate.HasValue ? defaultValue : this.ModifiedDate);
                // Reached only by an integer cast to the enum that names no member, since every
                // declared member has a case above.
                default:
                    throw new Exception("Field '" + field.ToString() + "' not found!");
            }
        }

        #endregion

        #region Set Property By Field Name

        /// <summary>
        /// Sets the value without fixLength, so the string helper receives false.
        /// </summary>
        public void SetValue(FieldNameConstants field, object newValue)
        {
            SetValue(field, newValue, false);
        }

        /// <summary>
        /// Converts newValue through the GlobalValues helpers and assigns through the public
        /// properties, so each assignment still runs the setter's length check, notifications and
        /// modified-date stamp. String fields are cast with (string), so a non-string object throws
        /// InvalidCastException before any helper runs. The string helper receives fixLength and
        /// the field's GetMaxLength limit.
        /// </summary>
        public void SetValue(FieldNameConstants field, object newValue, bool fixLength)
        {
            switch (field)
            {
                case FieldNameConstants.Active:
                    // Nullable columns go through the nullable helpers. CustomerTypeId and MyInt
                    // use the not-nullable helper, passing a message that names the field.
                    this.Active = GlobalValues.SetValueHelperBoolNullableInternal(newValue);
                    break;
                case FieldNameConstants.Address:
                    this.Address = GlobalValues.SetValueHelperInternal((string)newValue, fixLength, GetMaxLength(field));
                    break;
                case FieldNameConstants.BirthYear:
                    this.BirthYear = GlobalValues.SetValueHelperIntNullableInternal(newValue);
                    break;
                case FieldNameConstants.City:
                    this.City = GlobalValues.SetValueHelperInternal((string)newValue, fixLength, GetMaxLength(field));
                    break;
                case FieldNameConstants.Code:
                    this.Code = GlobalValues.SetValueHelperInternal((string)newValue, fixLength, GetMaxLength(field));
                    break;
                case FieldNameConstants.CompanyName:
                    this.CompanyName = GlobalValues.SetValueHelperInternal((string)newValue, fixLength, GetMaxLength(field));
                    break;
                case FieldNameConstants.CountryId:
                    this.CountryId = GlobalValues.SetValueHelperIntNullableInternal(newValue);
                    break;
                case FieldNameConstants.CustomerTypeId:
                    this.CustomerTypeId = GlobalValues.SetValueHelperIntNotNullableInternal(newValue, "Field 'CustomerTypeId' does not allow null values!");
                    break;
                case FieldNameConstants.Email:
                    this.Email = GlobalValues.SetValueHelperInternal((string)newValue, fixLength, GetMaxLength(field));
                    break;
                case FieldNameConstants.Fax:
                    this.Fax = GlobalValues.SetValueHelperInternal((string)newValue, fixLength, GetMaxLength(field));
                    break;
                case FieldNameConstants.FirstName:
                    this.FirstName = GlobalValues.SetValueHelperInternal((string)newValue, fixLength, GetMaxLength(field));
                    break;
                case FieldNameConstants.LastName:
                    this.LastName = GlobalValues.SetValueHelperInternal((string)newValue, fixLength, GetMaxLength(field));
                    break;
                case FieldNameConstants.MyInt:
                    this.MyInt = GlobalValues.SetValueHelperIntNotNullableInternal(newValue, "Field 'MyInt' does not allow null values!");
                    break;
                case FieldNameConstants.Phone:
                    this.Phone = GlobalValues.SetValueHelperInternal((string)newValue, fixLength, GetMaxLength(field));
                    break;
                case FieldNameConstants.PostalCode:
                    this.PostalCode = GlobalValues.SetValueHelperInternal((string)newValue, fixLength, GetMaxLength(field));
                    break;
                case FieldNameConstants.RegionId:
                    this.RegionId = GlobalValues.SetValueHelperIntNullableInternal(newValue);
                    break;
                case FieldNameConstants.UserId:
                    // UserId is the key and can never be written through this path.
                    throw new Exception("Field '" + field.ToString() + "' is a primary key and cannot be set!");
                // Audit fields land here as well as unknown values: GetValue can read CreatedBy,
                // CreatedDate, ModifiedBy and ModifiedDate, but SetValue reports them as not
                // found.
                default:
                    throw new Exception("Field '" + field.ToString() + "' not found!");
            }
        }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Navigation to the related CustomerType through the FK__Customer_CustomerType
        /// relationship, with CustomerType as the target role. It is left out of XML and SOAP
        /// serialization.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("Acme.EFExample.EFDAL.Entity", "FK__Customer_CustomerType", "CustomerType")]
        [XmlIgnore]
        [System.Xml.Serialization.SoapIgnore]
        public virtual CustomerType CustomerType
        {
            get
            {
                var reference = this.CustomerTypeReference;
                // Loads lazily on first read, but only for entities that are attached and already
                // stored. Added entities have no database row yet, and Detached ones have no
                // context to load through. For both, the getter returns whatever the reference
                // already holds.
                if (!reference.IsLoaded && this.EntityState != EntityState.Added && this.EntityState != EntityState.Detached)
                {
                    reference.Load();
                }
                return reference.Value;
            }
            // Assigning sets the Value of the same related reference through the relationship
            // manager, using the same relationship and role names as the getter.
            set
            {
               ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<CustomerType>("Acme.EFExample.EFDAL.Entity.FK__Customer_CustomerType", "CustomerType").Value = value;
            }
        }

        /// <summary>
        /// Hidden from designers. The getter returns the reference object that CustomerType reads
        /// and loads. The setter initializes the relationship only when it is given a non-null
        /// reference, and does nothing for null.
        /// </summary>
        [Browsable(false)]
        protected virtual EntityReference<CustomerType> CustomerTypeReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<CustomerType>("Acme.EFExample.EFDAL.Entity.FK__Customer_CustomerType", "CustomerType"); }
            set { if (value != null) ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<CustomerType>("Acme.EFExample.EFDAL.Entity.FK__Customer_CustomerType", "CustomerType", value); }
        }

        /// <summary>
        /// Interface view of the navigation. The setter casts to CustomerType, so an ICustomerType
        /// of another implementing type throws InvalidCastException, while null passes through the
        /// cast.
        /// </summary>
        ICustomerType ICustomer.CustomerType
        {
            get
            {
                return CustomerType;
            }
            set
            {
                CustomerType = (CustomerType)value;
            }
        }

        #endregion

        #region Internal SQL Helpers

        /// <summary>
        /// Normalizes a column reference from a select clause: brackets are stripped and the name
        /// is lowercased, so "[CompanyName]" becomes "companyname". Any name that is not a Customer
        /// or SystemUser column, an audit column or timestamp throws, which rejects select clauses
        /// that name other columns.
        /// </summary>
        internal static string GetFieldAliasFromFieldNameSqlMapping(string alias)
        {
            alias = alias.Replace("[", string.Empty).Replace("]", string.Empty);
            switch(alias.ToLower())
            {
                case "active":
                    return "active";
                case "address":
                    return "address";
                case "birthyear":
                    return "birthyear";
                case "city":
                    return "city";
                case "code":
                    return "code";
                case "companyname":
                    return "companyname";
                case "countryid":
                    return "countryid";
                case "customertypeid":
                    return "customertypeid";
                case "email":
                    return "email";
                case "fax":
                    return "fax";
                case "firstname":
                    return "firstname";
                case "lastname":
                    return "lastname";
                case "myint":
                    return "myint";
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

        /// <summary>
        /// Tells which physical table owns a column alias. The key, audit and timestamp columns and
        /// this class's own columns map to Customer; the inherited name, address and contact
        /// columns map to SystemUser. Matching ignores case, but unlike
        /// GetFieldAliasFromFieldNameSqlMapping it does not strip brackets, so "[city]" throws.
        /// </summary>
        internal static string GetTableFromFieldAliasSqlMapping(string alias)
        {
            switch(alias.ToLower())
            {
                case "active":
                    return "Customer";
                case "address":
                    return "SystemUser";
                case "birthyear":
                    return "Customer";
                case "city":
                    return "SystemUser";
                case "code":
                    return "Customer";
                case "companyname":
                    return "Customer";
                case "countryid":
                    return "SystemUser";
                case "customertypeid":
                    return "Customer";
                case "email":
                    return "SystemUser";
                case "fax":
                    return "SystemUser";
                case "firstname":
                    return "SystemUser";
                case "lastname":
                    return "SystemUser";
                case "myint":
                    return "Customer";
                case "phone":
                    return "SystemUser";
                case "postalcode":
                    return "SystemUser";
                case "regionid":
                    return "SystemUser";
                case "userid":
                    return "Customer";
                case "createdby":
                    return "Customer";
                case "createddate":
                    return "Customer";
                case "modifiedby":
                    return "Customer";
                case "modifieddate":
                    return "Customer";
                case "timestamp":
                    return "Customer";
                default:
                    throw new Exception("The select clause is not valid.");
            }
        }

        /// <summary>
        /// Table lookup keyed by field name instead of alias. It holds the same column-to-table
        /// pairs as GetTableFromFieldAliasSqlMapping and GetRemappedLinqSql, so a column added or
        /// moved between tables needs the same change in all three.
        /// </summary>
        internal static string GetTableFromFieldNameSqlMapping(string field)
        {
            switch(field.ToLower())
            {
                case "active":
                    return "Customer";
                case "address":
                    return "SystemUser";
                case "birthyear":
                    return "Customer";
                case "city":
                    return "SystemUser";
                case "code":
                    return "Customer";
                case "companyname":
                    return "Customer";
                case "countryid":
                    return "SystemUser";
                case "customertypeid":
                    return "Customer";
                case "email":
                    return "SystemUser";
                case "fax":
                    return "SystemUser";
                case "firstname":
                    return "SystemUser";
                case "lastname":
                    return "SystemUser";
                case "myint":
                    return "Customer";
                case "phone":
                    return "SystemUser";
                case "postalcode":
                    return "SystemUser";
                case "regionid":
                    return "SystemUser";
                case "userid":
                    return "Customer";
                case "createdby":
                    return "Customer";
                case "createddate":
                    return "Customer";
                case "modifiedby":
                    return "Customer";
                case "modifieddate":
                    return "Customer";
                case "timestamp":
                    return "Customer";
                default:
                    throw new Exception("The select clause is not valid.");
            }
        }

        /// <summary>
        /// Rewrites column references on the parent alias to the alias of the table that actually
        /// holds each column. For each column it replaces [parentAlias].[column], ignoring case,
        /// with [alias].[column], where childTables.GetBaseAliasTable supplies the alias for
        /// Customer or SystemUser. For example, with parentAlias t0, "[t0].[City]" is rewritten to
        /// the SystemUser alias and "[t0].[code]" to the Customer alias. The replacement always
        /// uses the lowercase column name.
        /// </summary>
        internal static string GetRemappedLinqSql(string sql, string parentAlias, LinqSQLFromClauseCollection childTables)
        {
            // Each pattern includes the closing bracket, so a column is rewritten only when its
            // whole bracketed name matches, never when it is merely the start of a longer name.
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[active\]", "[" + childTables.GetBaseAliasTable(parentAlias, "Customer") + "].[active]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[address\]", "[" + childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[address]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[birthyear\]", "[" + childTables.GetBaseAliasTable(parentAlias, "Customer") + "].[birthyear]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[city\]", "[" + childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[city]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[code\]", "[" + childTables.GetBaseAliasTable(parentAlias, "Customer") + "].[code]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[companyname\]", "[" + childTables.GetBaseAliasTable(parentAlias, "Customer") + "].[companyname]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[countryid\]", "[" + childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[countryid]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[customertypeid\]", "[" + childTables.GetBaseAliasTable(parentAlias, "Customer") + "].[customertypeid]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[email\]", "[" + childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[email]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[fax\]", "[" + childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[fax]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[firstname\]", "[" + childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[firstname]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[lastname\]", "[" + childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[lastname]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[myint\]", "[" + childTables.GetBaseAliasTable(parentAlias, "Customer") + "].[myint]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[phone\]", "[" + childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[phone]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[postalcode\]", "[" + childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[postalcode]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[regionid\]", "[" + childTables.GetBaseAliasTable(parentAlias, "SystemUser") + "].[regionid]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[userid\]", "[" + childTables.GetBaseAliasTable(parentAlias, "Customer") + "].[userid]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[createdby\]", "[" + childTables.GetBaseAliasTable(parentAlias, "Customer") + "].[createdby]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[createddate\]", "[" + childTables.GetBaseAliasTable(parentAlias, "Customer") + "].[createddate]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[modifiedby\]", "[" + childTables.GetBaseAliasTable(parentAlias, "Customer") + "].[modifiedby]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[modifieddate\]", "[" + childTables.GetBaseAliasTable(parentAlias, "Customer") + "].[modifieddate]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[timestamp\]", "[" + childTables.GetBaseAliasTable(parentAlias, "Customer") + "].[timestamp]", RegexOptions.IgnoreCase);
            return sql;
        }

        #endregion

        #region Data Access Delete

        /// <summary>
        /// Deletes every customer that matches the predicate, using a default QueryOptimizer, and
        /// returns the count the database reports.
        /// </summary>
        public static int DeleteData(Expression<Func<CustomerQuery, bool>> where)
        {
            return DeleteData(where, new QueryOptimizer());
        }

        /// <summary>
        /// Set-based delete. A LINQ to SQL DataContext over CustomerQuery turns the predicate into
        /// SQL, the parser extracts that SQL's FROM and WHERE clauses, and a new batch replaces the
        /// generated command text. A null optimizer throws before any connection is opened.
        /// </summary>
        public static int DeleteData(Expression<Func<CustomerQuery, bool>> where, QueryOptimizer optimizer)
        {
            if (optimizer == null) throw new Exception("The 'optimizer' parameter cannot be null.");

            // The DataContext only builds the command and supplies the connection; the batch below
            // is executed directly on that command.
            var db = new System.Data.Linq.DataContext(DBHelper.GetConnection());
            var table = db.GetTable<CustomerQuery>();
            var cmd = BusinessEntityQuery.GetCommand(db, table, where);
            cmd.CommandTimeout = 30; // 30 Seconds

            // The generated command text is parsed as a table query so that its FROM and WHERE
            // clauses can be reused in the batch.
            var parser = LinqSQLParser.Create(cmd.CommandText, LinqSQLParser.ObjectTypeConstants.Table);

            // The matching keys go into the temp table #t first, so both deletes below work on the
            // same set of UserIds. Once the Customer rows are gone, a WHERE that refers to
            // Customer columns could no longer find the matching SystemUser rows. [t0] is the
            // alias LINQ to SQL gives the root table of the generated query.
            var buildSql = "SELECT [t0].[UserId] INTO #t\r\n";
            buildSql += parser.GetFromClause(optimizer) + "\r\n";
            buildSql += parser.GetWhereClause();
            buildSql += "\r\n";

            // When the optimizer asks for no locking, the hint goes into the SELECT that fills #t
            // (GetFromClause). SQL Server allows none on the target tables of the deletes.
            // Customer rows are removed before the SystemUser rows that share their UserId. The
            // Customer table holds only the columns this class adds, so the base row is deleted
            // last.
            buildSql += "DELETE [Customer] FROM [dbo].[Customer] INNER JOIN #t ON [dbo].[Customer].[UserId] = #t.[UserId]\r\n";

            buildSql += "DELETE [SystemUser] FROM [dbo].[SystemUser] INNER JOIN #t ON [dbo].[SystemUser].[UserId] = #t.[UserId]\r\n";

            // @@rowcount after the last DELETE gives the number of SystemUser rows removed, and
            // ExecuteScalar returns it as the method's result.
            buildSql += ";select @@rowcount";
    
            cmd.CommandText = buildSql;
            // The connection is opened just for this command and closed after the count is read,
            // or when the command fails.
            db.Connection.Open();
            try
            {
                // Only the time spent in ExecuteScalar is measured, using wall-clock DateTime.Now
                // values, and the result is written back to the caller's optimizer.
                var start = DateTime.Now;
                var result = cmd.ExecuteScalar();
                var finish = DateTime.Now;
                optimizer.TotalMilliseconds = (long)finish.Subtract(start).TotalMilliseconds;
                // In SQL Server, @@rowcount is an int, so the unboxing cast matches the scalar's
                // type.
                return (int)result;
            }
            finally
            {
                db.Connection.Close();
            }
        }

        #endregion

        #region Update Methods

        /// <summary>
        /// Sets the column named by select to newValue on every row that matches where. The work is
        /// done by BusinessObjectQuery, which receives the table name Customer and the
        /// GetDatabaseFieldName mapping. The overloads that follow differ only in the column type,
        /// so the compiler picks the one whose select returns the same type as newValue.
        /// </summary>
        public static int UpdateData(Expression<Func<CustomerQuery, int>> select, Expression<Func<CustomerQuery, bool>> where, int newValue)
        {
            return BusinessObjectQuery<Customer, CustomerQuery, int>.UpdateData(
                select,
                where,
                newValue,
                "Customer",
                GetDatabaseFieldName,
                true);
        }

        /// <summary>
        /// int? overload, so a nullable column such as BirthYear can be given null as newValue.
        /// </summary>
        public static int UpdateData(Expression<Func<CustomerQuery, int?>> select, Expression<Func<CustomerQuery, bool>> where, int? newValue)
        {
            return BusinessObjectQuery<Customer, CustomerQuery, int?>.UpdateData(
                select,
                where,
                newValue,
                "Customer",
                GetDatabaseFieldName,
                true);
        }

        public static int UpdateData(Expression<Func<CustomerQuery, float>> select, Expression<Func<CustomerQuery, bool>> where, float newValue)
        {
            return BusinessObjectQuery<Customer, CustomerQuery, float>.UpdateData(
                select,
                where,
                newValue,
                "Customer",
                GetDatabaseFieldName,
                true);
        }

        public static int UpdateData(Expression<Func<CustomerQuery, float?>> select, Expression<Func<CustomerQuery, bool>> where, float? newValue)
        {
            return BusinessObjectQuery<Customer, CustomerQuery, float?>.UpdateData(
                select,
                where,
                newValue,
                "Customer",
                GetDatabaseFieldName,
                true);
        }

        public static int UpdateData(Expression<Func<CustomerQuery, decimal>> select, Expression<Func<CustomerQuery, bool>> where, decimal newValue)
        {
            return BusinessObjectQuery<Customer, CustomerQuery, decimal>.UpdateData(
                select,
                where,
                newValue,
                "Customer",
                GetDatabaseFieldName,
                true);
        }

        public static int UpdateData(Expression<Func<CustomerQuery, decimal?>> select, Expression<Func<CustomerQuery, bool>> where, decimal? newValue)
        {
            return BusinessObjectQuery<Customer, CustomerQuery, decimal?>.UpdateData(
                select,
                where,
                newValue,
                "Customer",
                GetDatabaseFieldName,
                true);
        }

        public static int UpdateData(Expression<Func<CustomerQuery, double>> select, Expression<Func<CustomerQuery, bool>> where, double newValue)
        {
            return BusinessObjectQuery<Customer, CustomerQuery, double>.UpdateData(
                select,
                where,
                newValue,
                "Customer",
                GetDatabaseFieldName,
                true);
        }

        public static int UpdateData(Expression<Func<CustomerQuery, double?>> select, Expression<Func<CustomerQuery, bool>> where, double? newValue)
        {
            return BusinessObjectQuery<Customer, CustomerQuery, double?>.UpdateData(
                select,
                where,
                newValue,
                "Customer",
                GetDatabaseFieldName,
                true);
        }

        public static int UpdateData(Expression<Func<CustomerQuery, short>> select, Expression<Func<CustomerQuery, bool>> where, short newValue)
        {
            return BusinessObjectQuery<Customer, CustomerQuery, short>.UpdateData(
                select,
                where,
                newValue,
                "Customer",
                GetDatabaseFieldName,
                true);
        }

        public static int UpdateData(Expression<Func<CustomerQuery, short?>> select, Expression<Func<CustomerQuery, bool>> where, short? newValue)
        {
            return BusinessObjectQuery<Customer, CustomerQuery, short?>.UpdateData(
                select,
                where,
                newValue,
                "Customer",
                GetDatabaseFieldName,
                true);
        }

        public static int UpdateData(Expression<Func<CustomerQuery, string>> select, Expression<Func<CustomerQuery, bool>> where, string newValue)
        {
            return BusinessObjectQuery<Customer, CustomerQuery, string>.UpdateData(
                select,
                where,
                newValue,
                "Customer",
                GetDatabaseFieldName,
                true);
        }

        public static int UpdateData(Expression<Func<CustomerQuery, DateTime>> select, Expression<Func<CustomerQuery, bool>> where, DateTime newValue)
        {
            return BusinessObjectQuery<Customer, CustomerQuery, DateTime>.UpdateData(
                select,
                where,
                newValue,
                "Customer",
                GetDatabaseFieldName,
                true);
        }

        public static int UpdateData(Expression<Func<CustomerQuery, DateTime?>> select, Expression<Func<CustomerQuery, bool>> where, DateTime? newValue)
        {
            return BusinessObjectQuery<Customer, CustomerQuery, DateTime?>.UpdateData(
                select,
                where,
                newValue,
                "Customer",
                GetDatabaseFieldName,
                true);
        }

        /// <summary>
        /// Here both select and where are bool-typed; the overload is chosen because select's
        /// return type matches the bool newValue, while nullable bool selects such as Active take
        /// the bool? overload.
        /// </summary>
        public static int UpdateData(Expression<Func<CustomerQuery, bool>> select, Expression<Func<CustomerQuery, bool>> where, bool newValue)
        {
            return BusinessObjectQuery<Customer, CustomerQuery, bool>.UpdateData(
                select,
                where,
                newValue,
                "Customer",
                GetDatabaseFieldName,
                true);
        }

        public static int UpdateData(Expression<Func<CustomerQuery, bool?>> select, Expression<Func<CustomerQuery, bool>> where, bool? newValue)
        {
            return BusinessObjectQuery<Customer, CustomerQuery, bool?>.UpdateData(
                select,
                where,
                newValue,
                "Customer",
                GetDatabaseFieldName,
                true);
        }

        public static int UpdateData(Expression<Func<CustomerQuery, Guid>> select, Expression<Func<CustomerQuery, bool>> where, Guid newValue)
        {
            return BusinessObjectQuery<Customer, CustomerQuery, Guid>.UpdateData(
                select,
                where,
                newValue,
                "Customer",
                GetDatabaseFieldName,
                true);
        }

        public static int UpdateData(Expression<Func<CustomerQuery, Guid?>> select, Expression<Func<CustomerQuery, bool>> where, Guid? newValue)
        {
            return BusinessObjectQuery<Customer, CustomerQuery, Guid?>.UpdateData(
                select,
                where,
                newValue,
                "Customer",
                GetDatabaseFieldName,
                true);
        }

        #endregion

        /// <summary>
        /// Maps a field through its enum member name, so the result depends on that name exactly as
        /// declared; for example, FieldNameConstants.Code becomes "Code".
        /// </summary>
        internal static string GetDatabaseFieldName(FieldNameConstants field)
        {
            return GetDatabaseFieldName(field.ToString());
        }

        #region ICreatedAudit

        /// <summary>
        /// The interface exposes the inherited CreatedBy value read-only.
        /// </summary>
        string ICreatedAudit.CreatedBy
        {
            get { return CreatedBy; }
        }

        DateTime? ICreatedAudit.CreatedDate
        {
            get { return CreatedDate; }
        }

        #endregion

        #region IModifiedAudit

        /// <summary>
        /// The interface exposes the inherited ModifiedBy value read-only; the property setters
        /// update the modified date but not this value.
        /// </summary>
        string IModifiedAudit.ModifiedBy
        {
            get { return ModifiedBy; }
        }

        DateTime? IModifiedAudit.ModifiedDate
        {
            get { return ModifiedDate; }
        }

        #endregion

        #region IConcurrencyAudit

        /// <summary>
        /// Exposes the concurrency stamp as a byte array. TimeStamp is not a FieldNameConstants
        /// member, so the field-based members cannot reach it.
        /// </summary>
        byte[] IConcurrencyAudit.TimeStamp
        {
            get { return TimeStamp; }
        }


        #endregion

        /// <summary>
        /// Gives the database column name for a property name, matching case exactly. Only
        /// Customer's own columns, the key, the audit columns and TimeStamp are listed. Any other
        /// name, including inherited ones such as City or a lowercase "code", returns string.Empty.
        /// </summary>
        internal static string GetDatabaseFieldName(string field)
        {
            switch (field)
            {
                case "Active": return "Active";
                case "BirthYear": return "BirthYear";
                case "Code": return "Code";
                case "CompanyName": return "CompanyName";
                case "CustomerTypeId": return "CustomerTypeId";
                case "MyInt": return "MyInt";
                case "UserId": return "UserId";
                case "CreatedBy": return "CreatedBy";
                case "CreatedDate": return "CreatedDate";
                case "ModifiedBy": return "ModifiedBy";
                case "ModifiedDate": return "ModifiedDate";
                case "TimeStamp": return "TimeStamp";
                default: return string.Empty;
            }
        }

        ///<summary>
        ///Field name constants
        ///</summary>
        public enum FieldNameConstants
        {

            /// <summary>
            /// Members name every field that GetValue can read, including the inherited SystemUser
            /// fields, so one enum addresses a customer's full row. Numeric values follow
            /// declaration order, so inserting a member shifts the values of all the members after
            /// it.
            /// </summary>
            [Description("Field mapping for the 'Active' property")]
            Active,

            [Description("Field mapping for the 'Address' property")]
            Address,

            [Description("Field mapping for the 'BirthYear' property")]
            BirthYear,

            [Description("Field mapping for the 'City' property")]
            City,

            [Description("Field mapping for the 'Code' property")]
            Code,

            [Description("Field mapping for the 'CompanyName' property")]
            CompanyName,

            [Description("Field mapping for the 'CountryId' property")]
            CountryId,

            [Description("Field mapping for the 'CustomerTypeId' property")]
            CustomerTypeId,

            [Description("Field mapping for the 'Email' property")]
            Email,

            [Description("Field mapping for the 'Fax' property")]
            Fax,

            [Description("Field mapping for the 'FirstName' property")]
            FirstName,

            [Description("Field mapping for the 'LastName' property")]
            LastName,

            [Description("Field mapping for the 'MyInt' property")]
            MyInt,

            [Description("Field mapping for the 'Phone' property")]
            Phone,

            [Description("Field mapping for the 'PostalCode' property")]
            PostalCode,

            [Description("Field mapping for the 'RegionId' property")]
            RegionId,

            /// <summary>
            /// UserId carries the primary-key and read-only markers, and SetValue refuses to write
            /// it.
            /// </summary>
            [PrimaryKeyAttribute()]
            [Description("Field mapping for the 'UserId' property")]
            [ReadOnly(true)]
            UserId,

            [Description("Field mapping for the 'CreatedBy' property")]
            CreatedBy,

            [Description("Field mapping for the 'CreatedDate' property")]
            CreatedDate,

            [Description("Field mapping for the 'ModifiedBy' property")]
            ModifiedBy,

            [Description("Field mapping for the 'ModifiedDate' property")]
            ModifiedDate

        }

    }

}
