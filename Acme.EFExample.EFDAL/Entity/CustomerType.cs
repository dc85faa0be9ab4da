/*
 * Defines a read-only Entity Framework entity for a customer type row: an integer key, a name of
 * at most 50 characters, audit columns and a row version, plus a navigation collection of
 * customers. Callers pick a field with the FieldNameConstants enum, and GetValue, GetFieldType and
 * GetMaxLength each switch on it. The explicit IReadOnlyBusinessObject members check that the enum
 * passed in is this type's enum, then forward to those typed methods. Static SQL helpers map
 * column names and aliases to the CustomerType table and rewrite bracketed column references in
 * generated LINQ SQL.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;

using Widgetsphere.EFCore.Attributes;
using Widgetsphere.EFCore.DataAccess;

using Acme.EFExample.EFDAL.Interfaces.Entity;

namespace Acme.EFExample.EFDAL.Entity
{
    /// <summary>
    /// The MetadataType attribute links this class to CustomerTypeMetadata, whose fields carry the
    /// validation and display attributes. ImmutableObject and the protected setters keep callers
    /// outside the class from changing values.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [MetadataType(typeof(Metadata.CustomerTypeMetadata))]
    [EntityMetadata("CustomerType", false, true, true, true, "", true, true, true, "dbo")]
    [ImmutableObject(true)]
    [FieldNameConstants(typeof(CustomerType.FieldNameConstants))]
    [EdmEntityType(NamespaceName="Acme.EFExample.EFDAL.Entity", Name="CustomerType")]
    public class CustomerType: NHEntityObject, Acme.EFExample.EFDAL.Interfaces.Entity.ICustomerType, IReadOnlyBusinessObject, ICloneable, ICreatedAudit, IModifiedAudit, IConcurrencyAudit
    {
        /// <summary>
        /// Lists six fields; TimeStamp has no member here, so it can be reached only through the
        /// string-based SQL helpers and the TimeStamp property. Only CustomerTypeId and Name are
        /// marked ReadOnly.
        /// </summary>
        public enum FieldNameConstants
        {
            /// <summary>
    	    /// Field mapping for the 'CustomerTypeId' property
    	    /// </summary>
    		[Description("Field mapping for the 'CustomerTypeId' property")]
        	[PrimaryKey]
            [ReadOnly(true)]
            CustomerTypeId,

            /// <summary>
    	    /// Field mapping for the 'Name' property
    	    /// </summary>
    		[Description("Field mapping for the 'Name' property")]
            [ReadOnly(true)]
            Name,        
        
            /// <summary>
    	    /// Field mapping for the 'CreatedBy' property
    	    /// </summary>
    		[Description("Field mapping for the 'CreatedBy' property")]
            CreatedBy,        
        
            /// <summary>
    	    /// Field mapping for the 'CreatedDate' property
    	    /// </summary>
    		[Description("Field mapping for the 'CreatedDate' property")]
            CreatedDate,        
        
            /// <summary>
    	    /// Field mapping for the 'ModifiedBy' property
    	    /// </summary>
    		[Description("Field mapping for the 'ModifiedBy' property")]
            ModifiedBy,        
        
            /// <summary>
    	    /// Field mapping for the 'ModifiedDate' property
    	    /// </summary>
    		[Description("Field mapping for the 'ModifiedDate' property")]
            ModifiedDate,        
        
        }

        #region Factory Methods
        
        /// <summary>
	    /// Standard Constructor
        /// </summary>
        protected internal CustomerType()
        {
        }
        #endregion

        #region Methods
    
        /// <summary>
        /// Returns the maximum character length the Name setter enforces; 0 means no limit is
        /// recorded for that field.
        /// </summary>
        public static int GetMaxLength(FieldNameConstants field)
        {
            switch (field)
            {
    		    // The integer key has no text length, so it shares the 0 default.
    		    case FieldNameConstants.CustomerTypeId:
                    return (0);
		    
                // This 50 is the only limit checked in code: the Name setter throws for a
                // 51-character value and accepts one of 50.
                case FieldNameConstants.Name:
                    return (50);
            }
     
    	    return (0);
        }
            
        /// <summary>
        /// Lets a caller that only knows the interface ask for a length by passing the boxed enum
        /// value.
        /// </summary>
        int IReadOnlyBusinessObject.GetMaxLength(Enum field)
        {
            return (GetMaxLength((FieldNameConstants)field));
        }
        
        /// <summary>
        /// Tells interface callers which enum type the Enum-typed members accept.
        /// </summary>
        Type IReadOnlyBusinessObject.GetFieldNameConstants()
        {
            return typeof(FieldNameConstants);
        }

        public static Type GetFieldType(FieldNameConstants field)
        {
            if (field.GetType() != typeof(FieldNameConstants))
                throw new Exception("The '" + field.GetType().ReflectedType.ToString() + ".FieldNameConstants' value is not valid. The field parameter must be of type 'Acme.EFExample.EFDAL.Entity.CustomerType.FieldNameConstants'.");

            // The two audit name fields share the string type, and the two audit dates share
            // DateTime?.
            switch (field)
            {

    		    case FieldNameConstants.CustomerTypeId:
                    return typeof(int);
                                     
    		    case FieldNameConstants.Name:
                    return typeof(string);
                    
    		    case FieldNameConstants.CreatedBy:
    		    case FieldNameConstants.ModifiedBy:
                    return typeof(string);
                    
    		    case FieldNameConstants.CreatedDate:
    		    case FieldNameConstants.ModifiedDate:
                    return typeof(DateTime?);
                    
            }
    
    	    // Only a value outside FieldNameConstants gets null.
    	    return null;
        }
        
        /// <summary>
        /// Checks the runtime type first, so a member of some other enum throws here with a message
        /// naming the expected type, instead of being cast.
        /// </summary>
        Type IReadOnlyBusinessObject.GetFieldType(Enum field)
        {
            if (field.GetType() != typeof(FieldNameConstants))
                throw new Exception("The '" + field.GetType().ReflectedType.ToString() + ".FieldNameConstants' value is not valid. The field parameter must be of type 'Acme.EFExample.EFDAL.Entity.CustomerType.FieldNameConstants'.");
            
            return GetFieldType((FieldNameConstants)field);
        }
        
        object IReadOnlyBusinessObject.GetValue(Enum field)
        {
            // Passes null as the default, so a missing string or date comes back as null.
            return (((IReadOnlyBusinessObject) this).GetValue(field, null));
        }

        object IReadOnlyBusinessObject.GetValue(Enum field, object defaultValue)
        {
           // Works like GetFieldType(Enum): a value from any other enum throws before the cast.
           if (field.GetType() != typeof(FieldNameConstants))
                throw new Exception("The '" + field.GetType().ReflectedType.ToString() + ".FieldNameConstants' value is not valid. The field parameter must be of type '" + GetType().ToString() + ".FieldNameConstants'.");

            return GetValue((FieldNameConstants)field, defaultValue);
        }

        /// <summary>
        /// Left null until the PrimaryKey getter first runs.
        /// </summary>
        protected IPrimaryKey _primaryKey = null;
        IPrimaryKey IReadOnlyBusinessObject.PrimaryKey
        {
            get
            {
                // The key object is built from CustomerTypeId on first access and cached, so later
                // calls return the same instance.
                if (_primaryKey == null)
                    _primaryKey = new CustomerTypePrimaryKey(this.CustomerTypeId);
                
                return (_primaryKey);
            } 
        }

        /// <summary>
        /// True whenever the context tracks the entity in any state (Added, Unchanged, Modified or
        /// Deleted), and false only when it is Detached.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsParented
        {
            get
            {
                return EntityState != EntityState.Detached;
            }
        }
        #endregion

        #region ICloneable
        
        /// <summary>
        /// The clone is a new, detached object that gets only the name; its key, audit fields and
        /// timestamp keep their default values, such as CustomerTypeId 0.
        /// </summary>
        virtual public object Clone()
        {
            var clone = new CustomerType();

            clone._name = _name;
            
            return clone;
        }
        #endregion
        
        #region IEquivalent

        /// <summary>
        /// Compares only the key and the name, so two rows with equal CustomerTypeId and Name are
        /// equivalent even when their audit fields differ.
        /// </summary>
        public override bool IsEquivalent(NHEntityObject item)
        {
    	    //Make sure the parameter is not null.
            if (item == null)
                return false;

            //Make sure we are comparing apples to apples
    		if (!(item is CustomerType))
                return false;

            // The is-check above means this cast never yields null.
            var entity = item as CustomerType;

            return (entity.CustomerTypeId == CustomerTypeId && entity.Name == Name);
        }
        #endregion
       
        #region Virtual Properties
        /// <summary>
        /// <para>Constructs the name of the 'GetValue(FieldNameConstants field, object defaultValue)' method. The newly formed method returns the value of the field given the field type.</para>
	    /// <para><i><b>Typical Usage Example:</b></i></para>
    	/// <para><i>Calls the 'GetValue' method of the 'CustomerType' entity class with the matching field name constant 'CustomerTypeId'.</i></para>
    	/// <para><i>int value = entity.GetValue(CustomerType.FieldNameConstants.CustomerTypeId, defaultValue);</i></para>
    	/// </summary>
    	/// <param name="field">(FieldNameConstants) The enum target.</param>
        /// <returns>(object) The value of the field.</returns>
        public object GetValue(FieldNameConstants field)
    	{
    	    // Forwards with a null default, so missing strings and dates return null.
    	    return GetValue(field, null);
    	}
        #endregion

        #region Virtual Properties
        /// <summary>
        /// <para>Constructs the name of the 'GetValue(FieldNameConstants field, object defaultValue)' method. The newly formed method returns the value of the field given the field type.</para>
	    /// <para><i><b>Typical Usage Example:</b></i></para>
    	/// <para><i>Calls the 'GetValue' method of the 'CustomerType' entity class with the matching field name constant 'CustomerTypeId'.</i></para>
    	/// <para><i>int value = entity.GetValue(CustomerType.FieldNameConstants.CustomerTypeId, defaultValue);</i></para>
    	/// </summary>
    	/// <param name="field">(FieldNameConstants) The enum target.</param>
    	/// <param name="defaultValue">(string) The default value to return if the value of the field is null.</param>
        /// <returns>(object) The value of the field.</returns>
        public object GetValue(FieldNameConstants field, object defaultValue)
    	{
    	    // The key is a non-nullable int, so it is returned as is and defaultValue is ignored.
    	    if (field == FieldNameConstants.CustomerTypeId)
                return CustomerTypeId;
            
        	// Null text is swapped for defaultValue; an empty string is returned unchanged.
        	if (field == FieldNameConstants.Name)
                return Name == null ? defaultValue : Name;
        	
            if (field == FieldNameConstants.CreatedBy)
                return CreatedBy == null ? defaultValue : CreatedBy;
        	
            // A date with no value returns defaultValue. For example, when ModifiedDate has no
            // value, GetValue(ModifiedDate, "n/a") returns "n/a"; otherwise it returns the boxed
            // date.
            if (field == FieldNameConstants.CreatedDate)
                return !CreatedDate.HasValue ? defaultValue : CreatedDate;

            if (field == FieldNameConstants.ModifiedBy)
                return ModifiedBy == null ? defaultValue : ModifiedBy;
        	
            if (field == FieldNameConstants.ModifiedDate)
                return !ModifiedDate.HasValue ? defaultValue : ModifiedDate;
        	
        	// Reached only for a value outside the six members, such as (FieldNameConstants)99.
        	// GetFieldType returns null for the same input, but this method throws.
        	throw new Exception("Field '" + field.ToString() + "' not found!");
        }
        #endregion

        #region Nav Props
        /// <summary>
        /// Kept out of XML and SOAP serialization, so serializing a customer type does not walk its
        /// customers.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationProperty("Acme.EFExample.EFDAL.Entity", "FK__Customer_CustomerType", "CustomerList")]
        public virtual EntityCollection<Customer> CustomerList
        {
            get
            {
                // Gets the customers that point at this row through the FK__Customer_CustomerType
                // relationship, using the entity's relationship manager.
                var collectionToReturn = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Customer>("Acme.EFExample.EFDAL.Entity.FK__Customer_CustomerType", "CustomerList");
        
     			if (!collectionToReturn.IsLoaded) { 
     			    // Loads from the store only for entities the context already knows as stored
     			    // rows. A newly Added or a Detached entity returns the collection as it is,
     			    // which may be empty, without a query.
     			    if (!(EntityState == EntityState.Added 
     			        || EntityState == EntityState.Detached))
                    	collectionToReturn.Load();
         		}

        
                return collectionToReturn;
            }
        }

        /// <summary>
        /// A new adapter object is created on every read.
        /// </summary>
        ICollection<ICustomer> ICustomerType.CustomerList
        {
            // EntityCollection<Customer> is no ICollection<ICustomer>, so it is shown through an
            // adapter.
            get { return new CollectionAdapter<ICustomer, Customer>(CustomerList); }
        }

        #endregion

        #region Sql Mapping
        /// <summary>
        /// Strips square brackets and lowercases the input, then checks it against the known column
        /// names. For example, "[Name]" becomes "name". Timestamp is accepted here even though
        /// FieldNameConstants has no member for it, and any other name throws.
        /// </summary>
        internal static string GetFieldAliasFromFieldNameSqlMapping(string alias)
        {
            alias = alias.Replace("[", string.Empty).Replace("]", string.Empty);

            switch (alias.ToLower())
            {
               	case "customertypeid":
                    return "customertypeid";
		        case "name":
                    return "name";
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
        /// Every known column belongs to the one CustomerType table. Brackets are not stripped
        /// here, so callers must pass bare aliases such as "name", not "[name]"; matching ignores
        /// case.
        /// </summary>
        internal static string GetTableFromFieldAliasSqlMapping(string alias)        
        {
            switch (alias.ToLower())
            {
               	case "customertypeid":
                    return "CustomerType";
		        case "name":
                    return "CustomerType";
		        case "createdby":
                    return "CustomerType";
		        case "createddate":
                    return "CustomerType";
		        case "modifiedby":
                    return "CustomerType";
		        case "modifieddate":
                    return "CustomerType";
		        case "timestamp":
                    return "CustomerType";
            	default:
                    throw new Exception("The select clause is not valid.");
            }
        }

        /// <summary>
        /// Works like the alias version above: bare names match in any case and return the table
        /// name, and anything else throws.
        /// </summary>
        internal static string GetTableFromFieldNameSqlMapping(string field)
        {
            switch (field.ToLower())
            {
               	case "customertypeid":
                    return "CustomerType";
		        case "name":
                    return "CustomerType";
		        case "createdby":
                    return "CustomerType";
		        case "createddate":
                    return "CustomerType";
		        case "modifiedby":
                    return "CustomerType";
		        case "modifieddate":
                    return "CustomerType";
		        case "timestamp":
                    return "CustomerType";
            	default:
                    throw new Exception("The select clause is not valid.");
            }
        }

        /// <summary>
        /// Rewrites each "[parentAlias].[column]" in the SQL, ignoring case, so it points at the
        /// alias that childTables gives for the CustomerType base table. For example, with
        /// parentAlias "t0" and a returned alias "t1", "[t0].[Name]" becomes "[t1].[name]". The
        /// replacement always uses the lowercase column name.
        /// </summary>
        internal static string GetRemappedLinqSql(string sql, string parentAlias, LinqSQLFromClauseCollection childTables)
        {
            // parentAlias goes into the pattern as typed, and each column's closing bracket keeps
            // one column name from matching the start of another.
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[customertypeid\]" ,@"[" + childTables.GetBaseAliasTable(parentAlias, "CustomerType") + "].[customertypeid]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[name\]" ,@"[" + childTables.GetBaseAliasTable(parentAlias, "CustomerType") + "].[name]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[createdby\]" ,@"[" + childTables.GetBaseAliasTable(parentAlias, "CustomerType") + "].[createdby]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[createddate\]" ,@"[" + childTables.GetBaseAliasTable(parentAlias, "CustomerType") + "].[createddate]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[modifiedby\]" ,@"[" + childTables.GetBaseAliasTable(parentAlias, "CustomerType") + "].[modifiedby]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[modifieddate\]" ,@"[" + childTables.GetBaseAliasTable(parentAlias, "CustomerType") + "].[modifieddate]", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[timestamp\]" ,@"[" + childTables.GetBaseAliasTable(parentAlias, "CustomerType") + "].[timestamp]", RegexOptions.IgnoreCase);
            
            // Columns not in the list, and references that use other aliases, pass through
            // unchanged.
            return sql;
        }

        /// <summary>
        /// Uses the enum member's name as the lookup key, so every member finds a match.
        /// </summary>
        internal static string GetDatabaseFieldName(FieldNameConstants field)
        {
            return GetDatabaseFieldName(field.ToString());
        }

        /// <summary>
        /// Matching is case-sensitive, unlike the SQL helpers: "Name" maps to "Name", while "name"
        /// falls to the default. An unknown name returns String.Empty rather than throwing.
        /// </summary>
        internal static string GetDatabaseFieldName(string field)
        {
            switch (field)
            {
               	case "CustomerTypeId":
                    return "CustomerTypeId";
		        case "Name":
                    return "Name";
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
        #endregion

        #region ICreatedAudit Members

    /// <summary>
    /// The audit interfaces expose the same values as the public properties.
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

    #region IModifiedAudit Members

    string IModifiedAudit.ModifiedBy
    {
        get { return ModifiedBy; }
    }

    DateTime? IModifiedAudit.ModifiedDate
    {
        get { return ModifiedDate; }

    }
    #endregion
    #region IConcurrencyAudit Members

        /// <summary>
        /// Returns the row-version bytes held in _timestamp.
        /// </summary>
        byte[] IConcurrencyAudit.TimeStamp
    {
        get { return (TimeStamp); }
    }
    #endregion


        #region StoreGenerated
        /// <summary>
        /// These backing fields hold the values that the properties below read.
        /// </summary>
        protected string _createdby;
        protected DateTime? _createddate;
        protected string _modifiedby;
        protected DateTime? _modifieddate;
        protected byte[] _timestamp;
        protected int _customerTypeId;
        protected string _name;
        #endregion


        #region Properties

        /// <summary>
        /// Marked as the entity key for both the EDM mapping and the data annotations. Only this
        /// class and its subclasses can assign it.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        [ReadOnly(true)]
        [Browsable(true)]
    	[DisplayName("CustomerTypeId")]
        [Key]
    	virtual public int CustomerTypeId
    	{
    		get
    		{
                
        		return _customerTypeId;
            }
    		protected set
    		{
                
                _customerTypeId = value;
            }
    	}
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        [ReadOnly(true)]
        [Browsable(true)]
    	[DisplayName("Name")]
    	virtual public string Name
    	{
    		get
    		{
                
        		return _name;
            }
    		// Checks the length against GetMaxLength before storing the value; null passes the
    		// check.
    		protected set
    		{
                if (value != null && value.Length > GetMaxLength(FieldNameConstants.Name))
                    throw new Exception(string.Format("The data '{0}' is too large for the {1} field which has a length of {2}.", 
                        value, 
                        "CustomerType." + FieldNameConstants.Name, 
                        GetMaxLength(FieldNameConstants.Name)));
                
                _name = value;
            }
    	}
        /// <summary>
        /// The setter ignores the value it is given, so this property only ever reads _createdby.
        /// The same holds for the other audit properties and TimeStamp below.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
    	virtual public string CreatedBy
    	{
    		get { return _createdby; }
    		protected internal set { }
    	}
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
    	virtual public DateTime? CreatedDate
    	{
    		get { return _createddate; }
    		protected internal set { }
    	}
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
    	virtual public string ModifiedBy
    	{
    		get { return _modifiedby; }
    		protected internal set { }
    	}
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
    	virtual public DateTime? ModifiedDate
    	{
    		get { return _modifieddate; }
    		protected internal set { }
    	}
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
    	virtual public byte[] TimeStamp
    	{
    		get { return _timestamp; }
    		protected internal set { }
    	}
        #endregion
    }
}
