using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using Widgetsphere.EFCore.Attributes;
using Widgetsphere.EFCore.DataAccess;
using Widgetsphere.EFCore.EventArgs;
using Acme.EFExample.EFDAL.Interfaces.Entity;
using Acme.EFExample.EFDAL.Entity.Metadata;

namespace Acme.EFExample.EFDAL.Entity
{
    /// <summary>
    /// Data structure for a table representing business object: 'Region' 
    /// </summary>
    [Serializable]
	[DataContract(IsReference = true)]
    [FieldNameConstants(typeof(Region.FieldNameConstants))]
    [MetadataType(typeof(RegionMetadata))]
    [EntityMetadata("Region", false, true, true, true, "", true, false, false, "dbo")]
    [EdmEntityType(NamespaceName = "Acme.EFExample.EFDAL.Entity", Name = "Region")]
	public class Region : NHEntityObject, IRegion
	{
        #region enum FieldNameConstants
        /// <summary>
        /// A set of constants that represent the database field names.
        /// </summary>
        public enum FieldNameConstants { 
            
                /// <summary>Field mapping for the '[Name]' property</summary>
                [Description("Field mapping for the 'Name' property")]
                Name,
            
                /// <summary>Field mapping for the '[RegionId]' property</summary>
                [ReadOnly(true)]
                [PrimaryKey]
                [Description("Field mapping for the 'RegionId' property")]
                RegionId,
            
                /// <summary>Field mapping for the '[SqMiles]' property</summary>
                [Description("Field mapping for the 'SqMiles' property")]
                SqMiles,
            
                /// <summary>Field mapping for the '[CreatedBy]' property</summary>
                [Description("Field mapping for the 'CreatedBy' property")]
                CreatedBy,
            
                /// <summary>Field mapping for the '[CreatedDate]' property</summary>
                [Description("Field mapping for the 'CreatedDate' property")]
                CreatedDate,
            
                /// <summary>Field mapping for the '[ModifiedBy]' property</summary>
                [Description("Field mapping for the 'ModifiedBy' property")]
                ModifiedBy,
            
                /// <summary>Field mapping for the '[ModifiedDate]' property</summary>
                [Description("Field mapping for the 'ModifiedDate' property")]
                ModifiedDate,
                } 
        #endregion

        #region Class Data
		
		#region Field Members
                
        /// <summary>
        /// Private member for <see cref="Acme.EFExample.EFDAL.Entity.Region.CreatedBy" />
        /// </summary>
	    protected string _createdby;
                
        /// <summary>
        /// Private member for <see cref="Acme.EFExample.EFDAL.Entity.Region.CreatedDate" />
        /// </summary>
	    protected Nullable<DateTime> _createddate;
                
        /// <summary>
        /// Private member for <see cref="Acme.EFExample.EFDAL.Entity.Region.ModifiedBy" />
        /// </summary>
	    protected string _modifiedby;
                
        /// <summary>
        /// Private member for <see cref="Acme.EFExample.EFDAL.Entity.Region.ModifiedDate" />
        /// </summary>
	    protected Nullable<DateTime> _modifieddate;
                
        /// <summary>
        /// Private member for <see cref="Acme.EFExample.EFDAL.Entity.Region.TimeStamp" />
        /// </summary>
	    protected byte[] _timestamp;
                
        /// <summary>
        /// Private member for <see cref="Acme.EFExample.EFDAL.Entity.Region.Name" />
        /// </summary>
	    protected string _name;
                
        /// <summary>
        /// Private member for <see cref="Acme.EFExample.EFDAL.Entity.Region.RegionId" />
        /// </summary>
	    protected int _regionId;
                
        /// <summary>
        /// Private member for <see cref="Acme.EFExample.EFDAL.Entity.Region.SqMiles" />
        /// </summary>
	    protected int? _sqMiles;
  
        /// <summary>
        /// Holds the key object that PrimaryKey creates on first read. It stays null until then.
        /// </summary>
        protected IPrimaryKey _primaryKey = null;

		#endregion
		
		#region Constructors
        
        /// <summary>
        /// Default Constructor
        /// </summary>
		public Region() {}
		#endregion
		#endregion

        #region Public Properties
                
        /// <summary>
        /// [Getter/Setter] Your first class/entity region.
        /// </summary>
		[DisplayName("My Region Name")]
        [DataMember]
		[Browsable(true)]
		[EdmScalarProperty(EntityKeyProperty=false,IsNullable=false)]
		public virtual string Name
		{
			get { return _name; }
		 	set
			{
                // The length check runs before any change event, so an over-long value throws and
                // leaves the field and the modified stamp untouched. Null skips the check.
                // Example: a 51-character name exceeds the limit of 50 and throws.
                if(value != null && value.Length > GetMaxLength( FieldNameConstants.Name ))
					throw new Exception( 
						 string.Format("The data '{0}' is too large for the {1} field which has a length of {2}.", 
						                       value,
						                       "Region.Name",
						                       GetMaxLength( FieldNameConstants.Name ) ) );

					// The value stored below is read back from these args rather than from value.
					// The Cancel check follows immediately.
					ChangingEventArgs<String> _name1 = new ChangingEventArgs<String>(value, "Name");
				if(_name1.Cancel) return; ReportPropertyChanging("Name");
				OnPropertyChanging("Name");
                _name = _name1.Value;
                // The modified stamp is written straight to the field in local time. No
                // ModifiedDate change events are raised, only those for Name.
                _modifieddate = DateTime.Now; ReportPropertyChanged("Name");
				OnPropertyChanged("Name");
			}
		}
                
        /// <summary>
        /// [Primary Key/Getter/Setter] Your first class/entity region.
        /// </summary>
		[DisplayName("RegionId")]
        [Key()]
		[ReadOnly(true)]
		[EdmScalarProperty(EntityKeyProperty=true,IsNullable=false)]
        [DataMember]
		[Browsable(true)]
		public virtual int RegionId
		{
			get { return _regionId; }
		 	protected set
			{
				ReportPropertyChanging("RegionId");
				OnPropertyChanging("RegionId");
                _regionId = value;
                // Setting the key also moves the modified stamp, in the same direct way as the
                // other data setters.
                _modifieddate = DateTime.Now; ReportPropertyChanged("RegionId");
				OnPropertyChanged("RegionId");
			}
		}
                
        /// <summary>
        /// [Getter/Setter] Your first class/entity region.
        /// </summary>
		[Browsable(true)]
        [DataMember]
		[DisplayName("Square Miles")]
		[EdmScalarProperty(EntityKeyProperty=false,IsNullable=true)]
		public virtual int? SqMiles
		{
			get { return _sqMiles; }
		 	set
			{

					ChangingEventArgs<Nullable<Int32>> _sqMiles1 = new ChangingEventArgs<Nullable<Int32>>(value, "SqMiles");
				if(_sqMiles1.Cancel) return; ReportPropertyChanging("SqMiles");
				OnPropertyChanging("SqMiles");
                _sqMiles = _sqMiles1.Value;
                // The modified stamp is written directly here too. There is no length check,
                // because SqMiles is an int.
                _modifieddate = DateTime.Now; ReportPropertyChanged("SqMiles");
				OnPropertyChanged("SqMiles");
			}
		}
                
        /// <summary>
        /// [Getter/Internal Setter] 
        /// </summary>
        [DataMember]
		[EdmScalarProperty(EntityKeyProperty=false,IsNullable=true)]
		public virtual string CreatedBy
		{
			get { return _createdby; }
		 	protected internal set
			{

					ChangingEventArgs<String> _createdby1 = new ChangingEventArgs<String>(value, "CreatedBy");
				if(_createdby1.Cancel) return; ReportPropertyChanging("CreatedBy");
				OnPropertyChanging("CreatedBy");
                // The audit and TimeStamp setters do not touch _modifieddate. Only Name, RegionId
                // and SqMiles move it.
                _createdby = _createdby1.Value;
				ReportPropertyChanged("CreatedBy");
				OnPropertyChanged("CreatedBy");
			}
		}
                
        /// <summary>
        /// [Getter/Internal Setter] 
        /// </summary>
        [DataMember]
		[EdmScalarProperty(EntityKeyProperty=false,IsNullable=true)]
		public virtual DateTime? CreatedDate
		{
			get { return _createddate; }
		 	protected internal set
			{

					ChangingEventArgs<Nullable<DateTime>> _createddate1 = new ChangingEventArgs<Nullable<DateTime>>(value, "CreatedDate");
				if(_createddate1.Cancel) return; ReportPropertyChanging("CreatedDate");
				OnPropertyChanging("CreatedDate");
                _createddate = _createddate1.Value;
				ReportPropertyChanged("CreatedDate");
				OnPropertyChanged("CreatedDate");
			}
		}
                
        /// <summary>
        /// [Getter/Internal Setter] 
        /// </summary>
        [DataMember]
		[EdmScalarProperty(EntityKeyProperty=false,IsNullable=true)]
		public virtual string ModifiedBy
		{
			get { return _modifiedby; }
		 	protected internal set
			{

					ChangingEventArgs<String> _modifiedby1 = new ChangingEventArgs<String>(value, "ModifiedBy");
				if(_modifiedby1.Cancel) return; ReportPropertyChanging("ModifiedBy");
				OnPropertyChanging("ModifiedBy");
                _modifiedby = _modifiedby1.Value;
				ReportPropertyChanged("ModifiedBy");
				OnPropertyChanged("ModifiedBy");
			}
		}
                
        /// <summary>
        /// [Getter/Internal Setter] 
        /// </summary>
        [DataMember]
		[EdmScalarProperty(EntityKeyProperty=false,IsNullable=true)]
		public virtual DateTime? ModifiedDate
		{
			get { return _modifieddate; }
		 	protected internal set
			{

					ChangingEventArgs<Nullable<DateTime>> _modifieddate1 = new ChangingEventArgs<Nullable<DateTime>>(value, "ModifiedDate");
				if(_modifieddate1.Cancel) return; ReportPropertyChanging("ModifiedDate");
				OnPropertyChanging("ModifiedDate");
                _modifieddate = _modifieddate1.Value;
				ReportPropertyChanged("ModifiedDate");
				OnPropertyChanged("ModifiedDate");
			}
		}
                
        /// <summary>
        /// [Getter/Internal Setter] 
        /// </summary>
        [DataMember]
		[EdmScalarProperty(EntityKeyProperty=false,IsNullable=true)]
		public virtual byte[] TimeStamp
		{
			get { return _timestamp; }
		 	protected internal set
			{

					ChangingEventArgs<byte[]> _timestamp1 = new ChangingEventArgs<byte[]>(value, "TimeStamp");
				if(_timestamp1.Cancel) return; ReportPropertyChanging("TimeStamp");
				OnPropertyChanging("TimeStamp");
                _timestamp = _timestamp1.Value;
				ReportPropertyChanged("TimeStamp");
				OnPropertyChanged("TimeStamp");
			}
		}
        #endregion

        #region Description

        /* 
        
        Output for description of type: 'Region' 

        
            Field Name:   name                            , SQL Type: nvarchar     , Length:       50, Nullable: NO
            Field Name:   regionid                        , SQL Type: int          , Length:        4, Nullable: NO
            Field Name:   sqmiles                         , SQL Type: int          , Length:        4, Nullable: YES
            Field Name:   createdby                       , SQL Type: varchar      , Length:       50, Nullable: YES
            Field Name:   createddate                     , SQL Type: datetime     , Length:        8, Nullable: YES
            Field Name:   modifiedby                      , SQL Type: varchar      , Length:       50, Nullable: YES
            Field Name:   modifieddate                    , SQL Type: datetime     , Length:        8, Nullable: YES
            Field Name:   timestamp                       , SQL Type: timestamp    , Length:        8, Nullable: YES
        

        */

        #endregion

        #region Private Methods

        #endregion

        #region Public Methods
        public static int GetMaxLength( FieldNameConstants field )
        {
            switch( field )
            {
                // Name is the only field with a length, matching its nvarchar(50) column. Every
                // other field, including unlisted ones, returns 0.
                case FieldNameConstants.Name: return 50;
                case FieldNameConstants.RegionId: return 0;
                case FieldNameConstants.SqMiles: return 0;
                default: return 0;
            }
        }

        /// <summary>
        /// The enum is cast by its underlying number without a type check, so callers must pass a
        /// Region.FieldNameConstants value.
        /// </summary>
        int IReadOnlyBusinessObject.GetMaxLength( Enum field )
        {
            return GetMaxLength( (FieldNameConstants)field );
        }

        Type IReadOnlyBusinessObject.GetFieldNameConstants()
        {
            return typeof(FieldNameConstants);
        }
	    
        public static Type GetFieldType( FieldNameConstants field )
        {
			if( field.GetType() != typeof(FieldNameConstants) ) throw new Exception(String.Concat("The '", field.GetType().ReflectedType.ToString(), ".FieldNameConstants' value is not valid. The field parameter must be of type '", typeof(Region).Namespace, ".Region.FieldNameConstants'."));
            switch( field )
            {
                // Only a value outside FieldNameConstants falls to the default and yields null.
                case FieldNameConstants.Name: return typeof(string);
                case FieldNameConstants.RegionId: return typeof(int);
                case FieldNameConstants.SqMiles: return typeof(int?);
                case FieldNameConstants.CreatedBy: case FieldNameConstants.ModifiedBy: return typeof(string);
                case FieldNameConstants.CreatedDate: case FieldNameConstants.ModifiedDate: return typeof(DateTime?);
                default: return null;
            }
        }
		
        Type IReadOnlyBusinessObject.GetFieldType( Enum field )
        {
			// Rejects enums of any other type before the cast. Otherwise a foreign enum would be
			// read by its underlying number as a Region field.
			if( field.GetType() != typeof(FieldNameConstants) ) throw new Exception(String.Concat("The '", field.GetType().ReflectedType.ToString(), ".FieldNameConstants' value is not valid. The field parameter must be of type '", typeof(FieldNameConstants).Namespace, ".Region.FieldNameConstants'."));
			return GetFieldType( (FieldNameConstants)field );
        }
  
        object IReadOnlyBusinessObject.GetValue( Enum field )
        {
            return ((IReadOnlyBusinessObject)this).GetValue( field, null );
        }
		
        object IReadOnlyBusinessObject.GetValue( Enum field, object defaultValue )
        {
			// Same type guard as the other Enum-typed entry points, before delegating to the typed
			// overload.
			if( field.GetType() != typeof(FieldNameConstants) ) throw new Exception(String.Concat("The '", field.GetType().ReflectedType.ToString(), ".FieldNameConstants' value is not valid. The field parameter must be of type '", this.GetType().ToString(), ".FieldNameConstants'."));
            return GetValue( (FieldNameConstants)field, defaultValue );
        }

        void IBusinessObject.SetValue( Enum field, object newValue )
        {
			if( field.GetType() != typeof(FieldNameConstants) ) throw new Exception(String.Concat("The '", field.GetType().ReflectedType.ToString(), ".FieldNameConstants' value is not valid. The field parameter must be of type '", this.GetType().ToString(), ".FieldNameConstants'."));
            SetValue( (FieldNameConstants)field, newValue );
        }

        IPrimaryKey IReadOnlyBusinessObject.PrimaryKey
        {
            get
            {
                // The key object is created on first read, and again once the RegionId has changed
                // (an identity assigned on insert), then reused.
                if( _primaryKey == null || ((RegionPrimaryKey)_primaryKey).RegionId != this.RegionId )
                    _primaryKey = new RegionPrimaryKey( this.RegionId );
                return _primaryKey;
            }
        }

        [Browsable(false)]
        public virtual bool IsParented
        {
            // True for every tracked state, including Added. Only a detached entity counts as
            // unparented.
            get { return this.EntityState != EntityState.Detached; }
        }

        public virtual object Clone()
        {
			// The copy holds only Name and SqMiles. RegionId, audit fields and TimeStamp stay at
			// their defaults. Fields are set directly, so the copy raises no change events and
			// gets no modified stamp.
			return new Region()
		    {
		           _name = _name,
		           _sqMiles = _sqMiles
		    };
		}
        
		public override Boolean IsEquivalent(NHEntityObject item)
		{
			// Null and any object that is not a Region are never equivalent.
			if(item == null) return false;
			if(!(item is Region)) return false;
			var copy = item as Region;
			// Equivalence compares only SqMiles, RegionId and Name. Audit fields and TimeStamp are
			// ignored. Name is compared with string ==, which is ordinal and case-sensitive.
			return ( copy.SqMiles == SqMiles &&
			        copy.RegionId == RegionId && 
			        copy.Name == Name );
        }        
		
        /// <summary>
        /// Returns a specific field value.
        /// </summary>
        /// <param name="field">The enumerated field constant.</param>
        /// <returns>The field value as an object.</returns>
        /// <exception cref="System.Exception">Field not found!</exception>
        public object GetValue(FieldNameConstants field)
        {
            return GetValue(field, null);
        }

        /// <summary>
        /// Returns a specific field value.
        /// </summary>
        /// <param name="field">The enumerated field constant.</param>
        /// <param name="defaultValue">The default value if the actual value is null and this parameter is not also null.</param>
        /// <returns>The field value as an object.</returns>
        /// <exception cref="System.Exception">Field not found!</exception>
        public object GetValue(FieldNameConstants field, object defaultValue)
        {
            
            // Name and RegionId are returned as they are, so defaultValue never replaces a null
            // Name.
            if (field == Region.FieldNameConstants.Name)
                return Name;
            
            if (field == Region.FieldNameConstants.RegionId)
                return RegionId;

            // A null value is replaced by defaultValue. Example: a null SqMiles with a default of
            // 0 returns a boxed 0. A set value comes back as a boxed int.
            if (field == Region.FieldNameConstants.SqMiles)
                return (SqMiles == null) ? defaultValue : SqMiles;

            if (field == Region.FieldNameConstants.CreatedBy)
                return (CreatedBy == null) ? defaultValue : CreatedBy;

            if (field == Region.FieldNameConstants.CreatedDate)
                return (CreatedDate == null) ? defaultValue : CreatedDate;

            if (field == Region.FieldNameConstants.ModifiedBy)
                return (ModifiedBy == null) ? defaultValue : ModifiedBy;

            if (field == Region.FieldNameConstants.ModifiedDate)
                return (ModifiedDate == null) ? defaultValue : ModifiedDate;

            // Reached by any field without a branch above, TimeStamp included.
            throw new Exception("Field '" + field.ToString() + "' not found!");
        }

        /// <summary>
        /// Sets a specific field value, does not truncate based upon the maxlength.
        /// </summary>
        /// <param name="field">The enumerated field constant.</param>
        /// <param name="newValue">The new field value as an object.</param>
        /// <exception cref="System.Exception">Field not found!</exception>
        public void SetValue(FieldNameConstants field, object newValue)
        {
            // fixLength is false here, so an over-long Name reaches the property setter and throws
            // instead of being cut.
            SetValue(field, newValue, false);
        }
		
        /// <summary>
        /// Sets a specific field value, truncates the value if fixLength is true and the object is a type of string.
        /// </summary>
        /// <param name="field">The enumerated field constant.</param>
        /// <param name="newValue">The new field value as an object.</param>
        /// <param name="fixLength">If true and the new value is a string, then the </param>
        /// <exception cref="System.Exception">Field not found!</exception>
        public void SetValue(FieldNameConstants field, object newValue, bool fixLength)
        {
			// Name
			if (field == Region.FieldNameConstants.Name) { Name = GlobalValues.SetValueHelperInternal((System.String)newValue, fixLength, GetMaxLength(field)); return; }
			// RegionId
			if (field == Region.FieldNameConstants.RegionId) { throw new Exception("Field '" + field.ToString() + "' is a primary key and cannot be set!"); }
			// SqMiles
			if (field == Region.FieldNameConstants.SqMiles) { SqMiles = GlobalValues.SetValueHelperIntNullableInternal(newValue); return; }
			
			// Only Name and SqMiles can be written this way. RegionId throws as a key above, and
			// audit fields and TimeStamp land here.
			throw new Exception("Field '" + field.ToString() + "' not found!");
        }


        #region (Methods) For Related Tables
        #endregion
        #endregion

        #region Entity Collections
        [XmlIgnore()]
        [SoapIgnore()]
        [EdmRelationshipNavigationProperty("Acme.EFExample.EFDAL.Entity", "FK__SystemUser_Region", "SystemUserList")]
        public virtual EntityCollection<SystemUser> SystemUserList
        {
            get 

            { 
                EntityCollection<SystemUser> systemUserList = this.RelationshipManager.GetRelatedCollection<SystemUser>("Acme.EFExample.EFDAL.Entity.FK__SystemUser_Region", "SystemUserList");

                // Loads lazily, and only for an entity that is tracked and already stored: an
                // Added entity has no stored rows yet, and a Detached one has no context to load
                // through. After the first load IsLoaded is true, so later reads do not query
                // again.
                if(this.EntityState != EntityState.Added && this.EntityState != EntityState.Detached && systemUserList.IsLoaded == false)
                    systemUserList.Load();
                return systemUserList;   
            }        
        }

        ICollection<ISystemUser> IRegion.SystemUserList
        {
            // EntityCollection<SystemUser> is no ICollection<ISystemUser>, so it is shown through
            // an adapter.
            get { return new CollectionAdapter<ISystemUser, SystemUser>(SystemUserList); }        
        }
        #endregion

        #region Query Helpers
        internal static string GetFieldAliasFromFieldNameSqlMapping(string alias)
		{
            // Brackets are stripped and the name is lowercased before matching, so "[Name]" and
            // "name" both map to "name". Unknown names throw, and a null alias throws on Replace.
            alias = alias.Replace("[", string.Empty).Replace("]", string.Empty);

            switch (alias.ToLower())
            {
                    case "name": return "name";
                    case "regionid": return "regionid";
                    case "sqmiles": return "sqmiles";
                    case "createddate": return "createddate";
                    case "createdby": return "createdby";
                    case "modifieddate": return "modifieddate";
                    case "modifiedby": return "modifiedby";
                    case "timestamp": return "timestamp";
                default: throw new Exception("The select clause is not valid.");
            }
		}

        internal static string GetTableFromFieldAliasSqlMapping(string alias)
        {
            // No brackets are stripped here, so a bracketed alias such as "[name]" falls to the
            // default and throws. Every known column maps to the single Region table.
            switch (alias.ToLower())
            {

                    case "name": return @"Region";
                    case "regionid": return @"Region";
                    case "sqmiles": return @"Region";
                    case "createdby": return @"Region";
                    case "createddate": return @"Region";
                    case "modifiedby": return @"Region";
                    case "modifieddate": return @"Region";
                    case "timestamp": return @"Region";
                default: throw new Exception("The select clause is not valid.");
            }
        }

        internal static string GetTableFromFieldNameSqlMapping(string field)
        {
            // Same mapping as the alias version. The field is lowercased but not unbracketed.
            switch (field.ToLower())
            {

                    case "name": return @"Region";
                    case "regionid": return @"Region";
                    case "sqmiles": return @"Region";
                    case "createdby": return @"Region";
                    case "createddate": return @"Region";
                    case "modifiedby": return @"Region";
                    case "modifieddate": return @"Region";
                    case "timestamp": return @"Region";
                default: throw new Exception("The select clause is not valid.");
            }
        }

        internal static string GetRemappedLinqSql(string sql, string parentAlias, LinqSQLFromClauseCollection childTables)
		{
			// Each column reference under the parent alias is redirected to the base table alias,
			// matching case-insensitively. The replacement always writes the column name in
			// lowercase. Example: "[t1].[Name]" becomes "[" + base + "].[name]".
			sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[name\]", "[" + childTables.GetBaseAliasTable(parentAlias, "Region") + "].[name]", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[regionid\]", "[" + childTables.GetBaseAliasTable(parentAlias, "Region") + "].[regionid]", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[sqmiles\]", "[" + childTables.GetBaseAliasTable(parentAlias, "Region") + "].[sqmiles]", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[createdby\]", "[" + childTables.GetBaseAliasTable(parentAlias, "Region") + "].[createdby]", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[createddate\]", "[" + childTables.GetBaseAliasTable(parentAlias, "Region") + "].[createddate]", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[modifiedby\]", "[" + childTables.GetBaseAliasTable(parentAlias, "Region") + "].[modifiedby]", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[modifieddate\]", "[" + childTables.GetBaseAliasTable(parentAlias, "Region") + "].[modifieddate]", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\[" + parentAlias + @"\]\.\[timestamp\]", "[" + childTables.GetBaseAliasTable(parentAlias, "Region") + "].[timestamp]", RegexOptions.IgnoreCase);
			// A column missing from the list above keeps its original alias.
			return sql;
		}
        #endregion

        #region Batch Commands
        /// <summary>
        /// Deletes all records that match the supplied where expression.
        /// </summary>
        /// <param name="where">A lamba that selects all records to delete. E.G. m => m.ProductCategoryId < 25</param>
        /// <returns>The number of records affected.</returns>
        public static int DeleteData(Expression<Func<RegionQuery, bool>> where)
        {
          // Uses a fresh default QueryOptimizer, so the caller never sees the timing result.
          return DeleteData(where, new QueryOptimizer());
        }

        /// <summary>
        /// Deletes all records that match the supplied where expression.
        /// </summary>
        /// <param name="where">A lamba that selects all records to delete. E.G. m => m.ProductCategoryId < 25</param>
        /// <returns>The number of records affected.</returns>
        public static int DeleteData(Expression<Func<RegionQuery, bool>> where, QueryOptimizer optimizer)
        {
            // The optimizer is required, because its NoLocking flag and TotalMilliseconds are used
            // below.
            if (optimizer == null)
                throw new Exception("The 'optimizer' parameter cannot be null.");

            // Each call opens its own DataContext on a new connection, independent of any entity
            // context already loaded.
            DataContext db = new DataContext(DBHelper.GetConnection());
            var table = db.GetTable<RegionQuery>();
            // The command is built from the where lambda so it carries that clause's SQL text and
            // parameters. Only CommandText is replaced below, so the parameters the where clause
            // refers to stay attached to the command.
            DbCommand command = BusinessEntityQuery.GetCommand<RegionQuery>(db, table, where);
            // Limits the combined copy-and-delete batch to 30 seconds.
            command.CommandTimeout = 30;

            // Parse the SQL
            LinqSQLParser parser = LinqSQLParser.Create(command.CommandText, LinqSQLParser.ObjectTypeConstants.Table);
            // Matching keys are first copied into the temporary table #t, using the FROM and WHERE
            // parsed from the generated query. The DELETE then joins on RegionId, so it removes
            // exactly the rows the lambda selects, whatever joins that selection needed.
            string sql = @"SELECT [t0].[RegionId] INTO #t" + "\r\n";

            sql += parser.GetFromClause(optimizer) + "\r\n";
            sql += parser.GetWhereClause() + "\r\n";

            // When the optimizer asks for no locking, the hint goes into the SELECT that fills #t
            // (GetFromClause). SQL Server allows none on the Region table in the DELETE statement.

            // Deletes from [dbo].[Region] by joining each row to #t on RegionId. A row is removed
            // once even if #t lists its key more than once.
            sql += "DELETE [Region] FROM [dbo].[Region] INNER JOIN #t ON [dbo].[Region].[RegionId] = #t.[RegionId]\r\n";
            // @@rowcount is read right after the DELETE, so the scalar is the number of rows
            // deleted, not the number copied into #t.
            sql += ";select @@rowcount";
            command.CommandText = sql;
            
            db.Connection.Open();
            try
            {
                DateTime start = DateTime.Now;
                object result = command.ExecuteScalar();
                DateTime end = DateTime.Now;
                // Elapsed time covers only ExecuteScalar, not building or parsing the SQL. Example: a
                // start of 10:00:00.250 and an end of 10:00:01.000 store 750.
                optimizer.TotalMilliseconds = (long)end.Subtract(start).TotalMilliseconds;

                // @@rowcount is an int, so the unboxing cast holds. A where clause that matches
                // nothing returns 0.
                return (int)result;
            }
            finally
            {
                db.Connection.Close();
            }
        }

        /// <summary>
        /// Updates all records that match the supplied where expression.
        /// </summary>
        /// <param name="select">[Required] A lambda that selects the specific field that needs to be modified. E.G. m => m.Name.</param>
        /// <param name="where">[Required] A lambda that selects all records to update. E.G. m => m.ProductCategoryId < 25.</param>
        /// <param name="newValue">[Required] The new value that the supplied field (select parameter) will be set to.</param>
        /// <returns>The number of records modified.</returns>
        public static int UpdateData(Expression<Func<RegionQuery, int>> select, Expression<Func<RegionQuery, bool>> where, Int32 newValue)
        {
            // Each UpdateData overload differs only in the value type the selector returns. All of
            // them forward to the shared update with table "Region" and this class's field-name
            // mapper.
            return BusinessObjectQuery<Region, RegionQuery, int>.UpdateData(
                                       select, 
                                       where, 
                                       newValue, 
                                       "Region", 
                                       new GetDatabaseFieldNameDelegate(GetDatabaseFieldName),
                                       true );
        }

        /// <summary>
        /// Updates all records that match the supplied where expression.
        /// </summary>
        /// <param name="select">[Required] A lambda that selects the specific field that needs to be modified. E.G. m => m.Name.</param>
        /// <param name="where">[Required] A lambda that selects all records to update. E.G. m => m.ProductCategoryId < 25.</param>
        /// <param name="newValue">[Required] The new value that the supplied field (select parameter) will be set to.</param>
        /// <returns>The number of records modified.</returns>
        public static int UpdateData(Expression<Func<RegionQuery, Int32?>> select, Expression<Func<RegionQuery, bool>> where, Int32? newValue)
        {
            return BusinessObjectQuery<Region, RegionQuery, Int32?>.UpdateData(
                                       select, 
                                       where, 
                                       newValue, 
                                       "Region", 
                                       new GetDatabaseFieldNameDelegate(GetDatabaseFieldName),
                                       true );
        }

        /// <summary>
        /// Updates all records that match the supplied where expression.
        /// </summary>
        /// <param name="select">[Required] A lambda that selects the specific field that needs to be modified. E.G. m => m.Name.</param>
        /// <param name="where">[Required] A lambda that selects all records to update. E.G. m => m.ProductCategoryId < 25.</param>
        /// <param name="newValue">[Required] The new value that the supplied field (select parameter) will be set to.</param>
        /// <returns>The number of records modified.</returns>
        public static int UpdateData(Expression<Func<RegionQuery, float>> select, Expression<Func<RegionQuery, bool>> where, float newValue)
        {
            return BusinessObjectQuery<Region, RegionQuery, float>.UpdateData(
                                       select, 
                                       where, 
                                       newValue, 
                                       "Region", 
                                       new GetDatabaseFieldNameDelegate(GetDatabaseFieldName),
                                       true );
        }

        /// <summary>
        /// Updates all records that match the supplied where expression.
        /// </summary>
        /// <param name="select">[Required] A lambda that selects the specific field that needs to be modified. E.G. m => m.Name.</param>
        /// <param name="where">[Required] A lambda that selects all records to update. E.G. m => m.ProductCategoryId < 25.</param>
        /// <param name="newValue">[Required] The new value that the supplied field (select parameter) will be set to.</param>
        /// <returns>The number of records modified.</returns>
        public static int UpdateData(Expression<Func<RegionQuery, float?>> select, Expression<Func<RegionQuery, bool>> where, float? newValue)
        {
            return BusinessObjectQuery<Region, RegionQuery, float?>.UpdateData(
                                       select, 
                                       where, 
                                       newValue, 
                                       "Region", 
                                       new GetDatabaseFieldNameDelegate(GetDatabaseFieldName),
                                       true );
        }

        /// <summary>
        /// Updates all records that match the supplied where expression.
        /// </summary>
        /// <param name="select">[Required] A lambda that selects the specific field that needs to be modified. E.G. m => m.Name.</param>
        /// <param name="where">[Required] A lambda that selects all records to update. E.G. m => m.ProductCategoryId < 25.</param>
        /// <param name="newValue">[Required] The new value that the supplied field (select parameter) will be set to.</param>
        /// <returns>The number of records modified.</returns>
        public static int UpdateData(Expression<Func<RegionQuery, Decimal>> select, Expression<Func<RegionQuery, bool>> where, Decimal newValue)
        {
            return BusinessObjectQuery<Region, RegionQuery, Decimal>.UpdateData(
                                       select, 
                                       where, 
                                       newValue, 
                                       "Region", 
                                       new GetDatabaseFieldNameDelegate(GetDatabaseFieldName),
                                       true );
        }

        /// <summary>
        /// Updates all records that match the supplied where expression.
        /// </summary>
        /// <param name="select">[Required] A lambda that selects the specific field that needs to be modified. E.G. m => m.Name.</param>
        /// <param name="where">[Required] A lambda that selects all records to update. E.G. m => m.ProductCategoryId < 25.</param>
        /// <param name="newValue">[Required] The new value that the supplied field (select parameter) will be set to.</param>
        /// <returns>The number of records modified.</returns>
        public static int UpdateData(Expression<Func<RegionQuery, Decimal?>> select, Expression<Func<RegionQuery, bool>> where, Decimal? newValue)
        {
            return BusinessObjectQuery<Region, RegionQuery, Decimal?>.UpdateData(
                                       select, 
                                       where, 
                                       newValue, 
                                       "Region", 
                                       new GetDatabaseFieldNameDelegate(GetDatabaseFieldName),
                                       true );
        }

        /// <summary>
        /// Updates all records that match the supplied where expression.
        /// </summary>
        /// <param name="select">[Required] A lambda that selects the specific field that needs to be modified. E.G. m => m.Name.</param>
        /// <param name="where">[Required] A lambda that selects all records to update. E.G. m => m.ProductCategoryId < 25.</param>
        /// <param name="newValue">[Required] The new value that the supplied field (select parameter) will be set to.</param>
        /// <returns>The number of records modified.</returns>
        public static int UpdateData(Expression<Func<RegionQuery, double>> select, Expression<Func<RegionQuery, bool>> where, double newValue)
        {
            return BusinessObjectQuery<Region, RegionQuery, double>.UpdateData(
                                       select, 
                                       where, 
                                       newValue, 
                                       "Region", 
                                       new GetDatabaseFieldNameDelegate(GetDatabaseFieldName),
                                       true );
        }

        /// <summary>
        /// Updates all records that match the supplied where expression.
        /// </summary>
        /// <param name="select">[Required] A lambda that selects the specific field that needs to be modified. E.G. m => m.Name.</param>
        /// <param name="where">[Required] A lambda that selects all records to update. E.G. m => m.ProductCategoryId < 25.</param>
        /// <param name="newValue">[Required] The new value that the supplied field (select parameter) will be set to.</param>
        /// <returns>The number of records modified.</returns>
        public static int UpdateData(Expression<Func<RegionQuery, double?>> select, Expression<Func<RegionQuery, bool>> where, double? newValue)
        {
            return BusinessObjectQuery<Region, RegionQuery, double?>.UpdateData(
                                       select, 
                                       where, 
                                       newValue, 
                                       "Region", 
                                       new GetDatabaseFieldNameDelegate(GetDatabaseFieldName),
                                       true );
        }

        /// <summary>
        /// Updates all records that match the supplied where expression.
        /// </summary>
        /// <param name="select">[Required] A lambda that selects the specific field that needs to be modified. E.G. m => m.Name.</param>
        /// <param name="where">[Required] A lambda that selects all records to update. E.G. m => m.ProductCategoryId < 25.</param>
        /// <param name="newValue">[Required] The new value that the supplied field (select parameter) will be set to.</param>
        /// <returns>The number of records modified.</returns>
        public static int UpdateData(Expression<Func<RegionQuery, Int16>> select, Expression<Func<RegionQuery, bool>> where, Int16 newValue)
        {
            return BusinessObjectQuery<Region, RegionQuery, Int16>.UpdateData(
                                       select, 
                                       where, 
                                       newValue, 
                                       "Region", 
                                       new GetDatabaseFieldNameDelegate(GetDatabaseFieldName),
                                       true );
        }

        /// <summary>
        /// Updates all records that match the supplied where expression.
        /// </summary>
        /// <param name="select">[Required] A lambda that selects the specific field that needs to be modified. E.G. m => m.Name.</param>
        /// <param name="where">[Required] A lambda that selects all records to update. E.G. m => m.ProductCategoryId < 25.</param>
        /// <param name="newValue">[Required] The new value that the supplied field (select parameter) will be set to.</param>
        /// <returns>The number of records modified.</returns>
        public static int UpdateData(Expression<Func<RegionQuery, Int16?>> select, Expression<Func<RegionQuery, bool>> where, Int16? newValue)
        {
            return BusinessObjectQuery<Region, RegionQuery, Int16?>.UpdateData(
                                       select, 
                                       where, 
                                       newValue, 
                                       "Region", 
                                       new GetDatabaseFieldNameDelegate(GetDatabaseFieldName),
                                       true );
        }

        /// <summary>
        /// Updates all records that match the supplied where expression.
        /// </summary>
        /// <param name="select">[Required] A lambda that selects the specific field that needs to be modified. E.G. m => m.Name.</param>
        /// <param name="where">[Required] A lambda that selects all records to update. E.G. m => m.ProductCategoryId < 25.</param>
        /// <param name="newValue">[Required] The new value that the supplied field (select parameter) will be set to.</param>
        /// <returns>The number of records modified.</returns>
        public static int UpdateData(Expression<Func<RegionQuery, String>> select, Expression<Func<RegionQuery, bool>> where, String newValue)
        {
            return BusinessObjectQuery<Region, RegionQuery, String>.UpdateData(
                                       select, 
                                       where, 
                                       newValue, 
                                       "Region", 
                                       new GetDatabaseFieldNameDelegate(GetDatabaseFieldName),
                                       true );
        }

        /// <summary>
        /// Updates all records that match the supplied where expression.
        /// </summary>
        /// <param name="select">[Required] A lambda that selects the specific field that needs to be modified. E.G. m => m.Name.</param>
        /// <param name="where">[Required] A lambda that selects all records to update. E.G. m => m.ProductCategoryId < 25.</param>
        /// <param name="newValue">[Required] The new value that the supplied field (select parameter) will be set to.</param>
        /// <returns>The number of records modified.</returns>
        public static int UpdateData(Expression<Func<RegionQuery, DateTime>> select, Expression<Func<RegionQuery, bool>> where, DateTime newValue)
        {
            return BusinessObjectQuery<Region, RegionQuery, DateTime>.UpdateData(
                                       select, 
                                       where, 
                                       newValue, 
                                       "Region", 
                                       new GetDatabaseFieldNameDelegate(GetDatabaseFieldName),
                                       true );
        }

        /// <summary>
        /// Updates all records that match the supplied where expression.
        /// </summary>
        /// <param name="select">[Required] A lambda that selects the specific field that needs to be modified. E.G. m => m.Name.</param>
        /// <param name="where">[Required] A lambda that selects all records to update. E.G. m => m.ProductCategoryId < 25.</param>
        /// <param name="newValue">[Required] The new value that the supplied field (select parameter) will be set to.</param>
        /// <returns>The number of records modified.</returns>
        public static int UpdateData(Expression<Func<RegionQuery, DateTime?>> select, Expression<Func<RegionQuery, bool>> where, DateTime? newValue)
        {
            return BusinessObjectQuery<Region, RegionQuery, DateTime?>.UpdateData(
                                       select, 
                                       where, 
                                       newValue, 
                                       "Region", 
                                       new GetDatabaseFieldNameDelegate(GetDatabaseFieldName),
                                       true );
        }

        /// <summary>
        /// Updates all records that match the supplied where expression.
        /// </summary>
        /// <param name="select">[Required] A lambda that selects the specific field that needs to be modified. E.G. m => m.Name.</param>
        /// <param name="where">[Required] A lambda that selects all records to update. E.G. m => m.ProductCategoryId < 25.</param>
        /// <param name="newValue">[Required] The new value that the supplied field (select parameter) will be set to.</param>
        /// <returns>The number of records modified.</returns>
        public static int UpdateData(Expression<Func<RegionQuery, Boolean>> select, Expression<Func<RegionQuery, bool>> where, Boolean newValue)
        {
            return BusinessObjectQuery<Region, RegionQuery, Boolean>.UpdateData(
                                       select, 
                                       where, 
                                       newValue, 
                                       "Region", 
                                       new GetDatabaseFieldNameDelegate(GetDatabaseFieldName),
                                       true );
        }

        /// <summary>
        /// Updates all records that match the supplied where expression.
        /// </summary>
        /// <param name="select">[Required] A lambda that selects the specific field that needs to be modified. E.G. m => m.Name.</param>
        /// <param name="where">[Required] A lambda that selects all records to update. E.G. m => m.ProductCategoryId < 25.</param>
        /// <param name="newValue">[Required] The new value that the supplied field (select parameter) will be set to.</param>
        /// <returns>The number of records modified.</returns>
        public static int UpdateData(Expression<Func<RegionQuery, Boolean?>> select, Expression<Func<RegionQuery, bool>> where, Boolean? newValue)
        {
            return BusinessObjectQuery<Region, RegionQuery, Boolean?>.UpdateData(
                                       select, 
                                       where, 
                                       newValue, 
                                       "Region", 
                                       new GetDatabaseFieldNameDelegate(GetDatabaseFieldName),
                                       true );
        }

        /// <summary>
        /// Updates all records that match the supplied where expression.
        /// </summary>
        /// <param name="select">[Required] A lambda that selects the specific field that needs to be modified. E.G. m => m.Name.</param>
        /// <param name="where">[Required] A lambda that selects all records to update. E.G. m => m.ProductCategoryId < 25.</param>
        /// <param name="newValue">[Required] The new value that the supplied field (select parameter) will be set to.</param>
        /// <returns>The number of records modified.</returns>
        public static int UpdateData(Expression<Func<RegionQuery, Guid>> select, Expression<Func<RegionQuery, bool>> where, Guid newValue)
        {
            return BusinessObjectQuery<Region, RegionQuery, Guid>.UpdateData(
                                       select, 
                                       where, 
                                       newValue, 
                                       "Region", 
                                       new GetDatabaseFieldNameDelegate(GetDatabaseFieldName),
                                       true );
        }

        /// <summary>
        /// Updates all records that match the supplied where expression.
        /// </summary>
        /// <param name="select">[Required] A lambda that selects the specific field that needs to be modified. E.G. m => m.Name.</param>
        /// <param name="where">[Required] A lambda that selects all records to update. E.G. m => m.ProductCategoryId < 25.</param>
        /// <param name="newValue">[Required] The new value that the supplied field (select parameter) will be set to.</param>
        /// <returns>The number of records modified.</returns>
        public static int UpdateData(Expression<Func<RegionQuery, Guid?>> select, Expression<Func<RegionQuery, bool>> where, Guid? newValue)
        {
            return BusinessObjectQuery<Region, RegionQuery, Guid?>.UpdateData(
                                       select, 
                                       where, 
                                       newValue, 
                                       "Region", 
                                       new GetDatabaseFieldNameDelegate(GetDatabaseFieldName),
                                       true );
        }
        #endregion

        internal static string GetDatabaseFieldName(FieldNameConstants field)
        {
            // An enum's ToString gives the member name, so it matches the case labels below
            // exactly.
            return Region.GetDatabaseFieldName(field.ToString());
        }

        internal static string GetDatabaseFieldName(string field)
        {
            // Matching is exact and case-sensitive, so "name" does not match "Name".
            switch (field)
            {
                
                case @"Name":
                    return @"Name";
                
                case @"RegionId":
                    return @"RegionId";
                
                case @"SqMiles":
                    return @"SqMiles";
                
                case @"CreatedBy":
                    return @"CreatedBy";
                
                case @"CreatedDate":
                    return @"CreatedDate";
                
                case @"ModifiedBy":
                    return @"ModifiedBy";
                
                case @"ModifiedDate":
                    return @"ModifiedDate";
                
                case @"TimeStamp":
                    return @"TimeStamp";
                    // Unknown names give an empty string rather than throwing, unlike the SQL
                    // mapping helpers above.
                    default: return string.Empty;                               
            }
        }

        /// <summary>
        /// The audit interfaces expose read-only views. Writing these values needs the protected
        /// internal setters.
        /// </summary>
        string ICreatedAudit.CreatedBy { get { return CreatedBy; } }

        DateTime? ICreatedAudit.CreatedDate { get { return CreatedDate; } }

        string IModifiedAudit.ModifiedBy { get { return ModifiedBy; } }

        DateTime? IModifiedAudit.ModifiedDate { get { return ModifiedDate; } }

        byte[] IConcurrencyAudit.TimeStamp { get { return TimeStamp; } }
    }
}
