/*
 * An Entity Framework ObjectContext over the EFExampleEntities container. It exposes Country,
 * CustomerType, Region and SystemUser as lazily created, cached ObjectSets, and Customer as an
 * OfType query over SystemUser. The AddItem overloads stamp CreatedBy and ModifiedBy from the
 * ContextStartup's Modifer before adding to the matching entity set, and DeleteItem sends accepted
 * types to the base DeleteObject and throws for others. The explicit IEFExampleEntities members
 * wrap the sets in ObjectSetAdapter and forward adds and deletes to the typed methods.
 * IsValidConnection pulls the store connection string and compares the database's ModelKey and
 * dbVersion extended properties with the values held in this class.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Linq;

using Acme.EFExample.EFDAL.Entity;
using Acme.EFExample.EFDAL.Interfaces;
using Acme.EFExample.EFDAL.Interfaces.Entity;
using Widgetsphere.EFCore.DataAccess;

namespace Acme.EFExample.EFDAL
{
    public class EFExampleEntities : ObjectContext, IEFExampleEntities
    {
        #region "Initialization and member variables"
        #region IEFExampleEntities Members

        /// <summary>
        /// Each backing field stays null until its property is first read; after that, the same
        /// ObjectSet is reused for the life of the context.
        /// </summary>
        protected ObjectSet<Country> _country;
        protected ObjectSet<CustomerType> _customertype;
        protected ObjectSet<Region> _region;
        protected ObjectSet<SystemUser> _systemuser;
        #endregion

        /// <summary>
        /// Default built with null; only the ContextStartup constructor replaces it, so contexts
        /// from the other three constructors stamp audit fields with whatever Modifer this default
        /// yields.
        /// </summary>
        protected ContextStartup _contextStartup = new ContextStartup(null);

        /// <summary>
        /// Initializes a new EFExampleEntities object using the connection string found in the 'EFExampleEntities' section of the application configuration file.
        /// </summary>
        public EFExampleEntities()
            : base("name=EFExampleEntities", "EFExampleEntities")
        {
        }

        /// <summary>
        /// Initializes a new EFExampleEntities object using the connection string found in the 'EFExampleEntities' section of the application configuration file.
        /// </summary>
        public EFExampleEntities(ContextStartup contextStartup)
            : base("name=EFExampleEntities", "EFExampleEntities")
        {
            _contextStartup = contextStartup;
        }
        /// <summary>
        /// Initialize a new EFExampleEntities object.
        /// </summary>
        public EFExampleEntities(string connectionString)
            : base(connectionString, "EFExampleEntities")
        {
        }
        /// <summary>
        /// Initialize a new EFExampleEntities object.
        /// </summary>
        public EFExampleEntities(EntityConnection connection)
            : base(connection, "EFExampleEntities")
        {
        }
        #endregion
        #region ObjectSet Properties
        /// <summary>
        /// There are no comments for Country in the schema.
        /// </summary>
        public virtual ObjectSet<Country> Country
        {
            get
            {
                // The first read creates the set for the "Country" entity set name, and later
                // reads return the cached instance.
                if ((_country == null))
                {
                    _country = base.CreateObjectSet<Country>("Country");
                }
                return _country;
            }
        }
        
        /// <summary>
        /// There are no comments for Customer in the schema.
        /// </summary>
        public virtual global::System.Data.Objects.ObjectQuery<Customer> Customer
        {
            get
            {
                // Customer has no set of its own: each read filters the SystemUser set down to
                // Customer instances and builds a new query every time.
                return SystemUser.OfType<Customer>();
            }
        }
        
        /// <summary>
        /// There are no comments for CustomerType in the schema.
        /// </summary>
        public virtual ObjectSet<CustomerType> CustomerType
        {
            get
            {
                if ((_customertype == null))
                {
                    _customertype = base.CreateObjectSet<CustomerType>("CustomerType");
                }
                return _customertype;
            }
        }
        
        /// <summary>
        /// There are no comments for Region in the schema.
        /// </summary>
        public virtual ObjectSet<Region> Region
        {
            get
            {
                if ((_region == null))
                {
                    _region = base.CreateObjectSet<Region>("Region");
                }
                return _region;
            }
        }
        
        /// <summary>
        /// There are no comments for SystemUser in the schema.
        /// </summary>
        public virtual ObjectSet<SystemUser> SystemUser
        {
            get
            {
                if ((_systemuser == null))
                {
                    _systemuser = base.CreateObjectSet<SystemUser>("SystemUser");
                }
                return _systemuser;
            }
        }
        #endregion
        #region AddTo Methods
        /// <summary>
        /// Adds a new object to the Country EntitySet.
        /// </summary>
        public virtual void AddItem(Country entity)
        {
            // Both audit names get the same Modifer value before the entity is attached; no dates
            // are set here.
            entity.CreatedBy = _contextStartup.Modifer;
            entity.ModifiedBy = _contextStartup.Modifer;
            base.AddObject("Country", entity);
        }
        /// <summary>
        /// Adds a new object to the SystemUser EntitySet.
        /// </summary>
        public virtual void AddItem(Customer entity)
        {
            entity.CreatedBy = _contextStartup.Modifer;
            entity.ModifiedBy = _contextStartup.Modifer;
            // Customers are stored in the SystemUser entity set, the same set that Customer reads
            // filter with OfType.
            base.AddObject("SystemUser", entity);
        }
        /// <summary>
        /// Adds a new object to the Region EntitySet.
        /// </summary>
        public virtual void AddItem(Region entity)
        {
            entity.CreatedBy = _contextStartup.Modifer;
            entity.ModifiedBy = _contextStartup.Modifer;
            base.AddObject("Region", entity);
        }
        /// <summary>
        /// Adds a new object to the SystemUser EntitySet.
        /// </summary>
        public virtual void AddItem(SystemUser entity)
        {
            entity.CreatedBy = _contextStartup.Modifer;
            entity.ModifiedBy = _contextStartup.Modifer;
            base.AddObject("SystemUser", entity);
        }
        #endregion

        #region Obsolete Method

        /// <summary>
        /// Hides the base AddObject, and the Obsolete error flag turns any compiled call on this
        /// type into a build error; because this hides rather than overrides, code that holds the
        /// context as ObjectContext still reaches the base method.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Obsolete("This method signature is no longer used. Use the AddItem method.", true)]
        public void AddObject(string entitySetName, object entity)
        {
            throw new Exception("This method signature is no longer used. Use the AddItem method.");
        }

        #endregion

        #region Delete Methods
        /// <summary>
        /// Delete an entity object from it's associated ObjectSet.
        /// </summary>
        public virtual void DeleteItem(NHEntityObject entity)
        {
            // Types are tested in this order; CustomerType has no branch, so a CustomerType or any
            // other unlisted type reaches the final throw.
            if (entity is Country)
                base.DeleteObject(entity);
            else if (entity is Region)
                base.DeleteObject(entity);
            else if (entity is SystemUser)
                base.DeleteObject(entity);
            else if (entity is Customer)
                base.DeleteObject(entity);
                else
                throw new Exception("An entity of this type cannot deleted!");
        }

        /// <summary>
        /// Attempt to delete multiple entity objects.
        /// </summary>
        public virtual void DeleteItem(IEnumerable<NHEntityObject> entityList)
        {
            // Entities are deleted one at a time; if one throws, those before it stay marked
            // deleted in the context, since nothing here undoes them.
            foreach (var x in entityList)
            {
                this.DeleteItem(x);
            }
        }

        /// <summary>
        /// Deprecated Method for deleting an entity object from it's associated ObjectSet. Consider using the .Remove method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Obsolete("This method signature is no longer used. Use the AddItem method.", true)]
        public void DeleteObject(object entity)
        {
            // The cast throws InvalidCastException for anything that is not an NHEntityObject,
            // while null passes the cast, fails every type test and reaches the final throw.
            DeleteItem((NHEntityObject)entity);
        }
        #endregion

        /// <summary>
        /// The static version reads the configured connection string named EFExampleEntities; if
        /// that entry is missing, the indexer returns null and the ConnectionString access throws.
        /// </summary>
        internal static string GetConnectionString()
        {
            //get the connection string from the Entities names connection string
            string entityConnectionString = ConfigurationManager.ConnectionStrings["EFExampleEntities"].ConnectionString;
            // Captures everything after provider connection string=" up to the next double quote;
            // for example, ...;provider connection string="Data Source=.;Initial Catalog=Db"
            // yields Data Source=.;Initial Catalog=Db.
            System.Text.RegularExpressions.Regex regex =
                       new System.Text.RegularExpressions.Regex("provider connection string\\s*=\\s*\"([^\"]*)");
            System.Text.RegularExpressions.Match m = regex.Match(entityConnectionString);
            string connString = string.Empty;
            // Regex.Match returns an unsuccessful Match rather than null, and group 1 is then
            // empty, so a string without the provider part gives an empty result.
            if ((m != null) && m.Groups.Count > 1)
            {
                connString = m.Groups[1].Value;
            }

            return connString;
        }


        string GetConnString()
        {
            // Starts from this context's own connection, so a context built from an explicit
            // connection string is checked against that string rather than the configuration
            // entry.
            string entityConnectionString = this.Connection.ConnectionString;
            // A context built from "name=..." holds only the name of the configured string.
            string name = new EntityConnectionStringBuilder(entityConnectionString).Name;
            // Example: "name=EFExampleEntities" gives the Name EFExampleEntities, whose configured
            // string is then searched; an explicit string has no Name and is searched as it is.
            if (!string.IsNullOrEmpty(name))
                entityConnectionString = ConfigurationManager.ConnectionStrings[name].ConnectionString;
            System.Text.RegularExpressions.Regex regex =
                       new System.Text.RegularExpressions.Regex("provider connection string\\s*=\\s*\"([^\"]*)");
            System.Text.RegularExpressions.Match m = regex.Match(entityConnectionString);
            string connString = string.Empty;
            if ((m != null) && m.Groups.Count > 1)
            {
                connString = m.Groups[1].Value;
            }

            return connString;
        }
        #region IEFExampleEntities Members

        #region IEFExampleEntities Members


        public ContextStartup ContextStartup
        {
            get { return _contextStartup; }
        }

        #endregion


        void IEFExampleEntities.AddItem(IBusinessObject entity)
        {
            // Customer is tested before SystemUser so that a customer goes to the Customer
            // overload, although both overloads add to the SystemUser set; CustomerType has no
            // branch here and throws.
            if (entity is Country)
                AddItem((Country)entity);
            else if (entity is Customer)
                AddItem((Customer)entity);
            else if (entity is Region)
                AddItem((Region)entity);
            else if (entity is SystemUser)
                AddItem((SystemUser)entity);
            else
                throw new Exception("Entity type not found");
        }

        System.Data.Objects.IObjectSet<Interfaces.Entity.ICountry> IEFExampleEntities.Country
        {
            // Each read wraps the cached set in a new adapter; for these sets, the same object
            // serves as both constructor arguments.
            get { return new ObjectSetAdapter<ICountry, Country>(Country, Country); }
        }

        System.Data.Objects.IObjectSet<Interfaces.Entity.ICustomer> IEFExampleEntities.Customer
        {
            // Customer is an ObjectQuery produced by OfType, not an ObjectSet, so customers are
            // read through it and stored through the SystemUser set.
            get { return new ObjectSetAdapter<ICustomer, SystemUser>(SystemUser, Customer); }
        }

        System.Data.Objects.IObjectSet<Interfaces.Entity.ICustomerType> IEFExampleEntities.CustomerType
        {
            get { return new ObjectSetAdapter<ICustomerType, CustomerType>(CustomerType, CustomerType); }
        }

        System.Data.Objects.IObjectSet<Interfaces.Entity.IRegion> IEFExampleEntities.Region
        {
            get { return new ObjectSetAdapter<IRegion, Region>(Region, Region); }
        }

        System.Data.Objects.IObjectSet<Interfaces.Entity.ISystemUser> IEFExampleEntities.SystemUser
        {
            get { return new ObjectSetAdapter<ISystemUser, SystemUser>(SystemUser, SystemUser); }
        }

        void IEFExampleEntities.DeleteItem(IEnumerable<IBusinessObject> entityList)
        {
            foreach (var x in entityList)
            {
                // Like the public overload, this deletes one item at a time with no rollback, and
                // every item must cast to NHEntityObject.
                this.DeleteItem((NHEntityObject)x);
            }
        }

        void IEFExampleEntities.DeleteItem(IBusinessObject entity)
        {
            this.DeleteItem((NHEntityObject)entity);
        }

        #endregion
        #region ModelValidation

        /// <summary>
        /// Version
        /// </summary>
        public virtual string Version { get { return "0.0.0.0.25"; } }
        /// <summary>
        /// ModelKey
        /// </summary>
        public virtual string ModelKey { get { return "a0c7bf5a-c94a-4ae4-9f2b-f57f3b0e06b9"; } }

        /// <summary>
        /// Check the database for a matching model key and version.
        /// </summary>
        public virtual bool IsValidConnection()
        {
            // Defaults to checking both the ModelKey and the version.
            return this.IsValidConnection(true);
        }

        /// <summary>
        /// Check the database for a matching model key and optionally the version.
        /// </summary>
        public virtual bool IsValidConnection(bool checkVersion)
        {
            // This checks the database this instance was built with.
            string connection = GetConnString();

            // An empty extracted string, for example from a connection string with no provider
            // connection string part, fails the check without touching the database.
            if (string.IsNullOrEmpty(connection))
                return false;

            // Reads a database-level property; a missing property comes back as an empty string
            // and fails the comparison, which ignores case.
            string modKey = GetDatabaseExtendedProperty(connection, "ModelKey");
            if (string.Compare(this.ModelKey, modKey, true) != 0)
                return false;

            if (checkVersion)
            {
                //make sure that the version matches as well.
                string dbVersion = GetDatabaseExtendedProperty(connection, "dbVersion");
                // The version must match exactly, character for character; "0.0.0.0.25" against a
                // stored "0.0.0.0.24" returns false.
                if (dbVersion != this.Version)
                    return false;
            }

            return true;
        }

        static string GetDatabaseExtendedProperty(string connectionString, string propertyName)
        {
            // Passes empty user, table and parameter names, which SelectExtendedProperty turns
            // into NULL levels, so the lookup targets a property on the database itself.
            return SelectExtendedProperty(connectionString, propertyName, string.Empty, string.Empty, string.Empty);
        }

        static string SelectExtendedProperty(string connectionString, string property, string user,
            string table, string parameter)
        {
            string value = string.Empty;
            object userType;
            object userValue;
            object tableType;
            object tableValue;
            object paramType;
            object paramValue;

            // Only the empty string selects NULL for a level; a null name does not equal
            // string.Empty, so it takes the else branch and becomes type "user" with an empty
            // name.
            if (user == string.Empty)
            {
                userType = DBNull.Value;
                userValue = DBNull.Value;
            }
            else
            {
                userType = "user";
                userValue = user ?? string.Empty;
            }

            if (table == string.Empty)
            {
                tableType = DBNull.Value;
                tableValue = DBNull.Value;
            }
            else
            {
                tableType = "table";
                tableValue = table ?? string.Empty;
            }

            if (parameter == string.Empty)
            {
                paramType = DBNull.Value;
                paramValue = DBNull.Value;
            }
            else
            {
                paramType = "parameter";
                paramValue = parameter ?? string.Empty;
            }

            System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlDataReader reader = null;
            try
            {
                connection.ConnectionString = connectionString;
                connection.Open();

                // fn_listextendedproperty returns a table of matching properties, and only its
                // value column is selected.
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand()
                {
                    CommandText = "SELECT value FROM ::fn_listextendedproperty(@property, @userType, @userValue, @tableType, @tableValue, @paramType, @paramValue)",
                    CommandType = CommandType.Text,
                    Connection = connection
                };
                cmd.Parameters.AddWithValue("@property", property ?? string.Empty);
                cmd.Parameters.AddWithValue("@userType", userType);
                cmd.Parameters.AddWithValue("@userValue", userValue);
                cmd.Parameters.AddWithValue("@tableType", tableType);
                cmd.Parameters.AddWithValue("@tableValue", tableValue);
                cmd.Parameters.AddWithValue("@paramType", paramType);
                cmd.Parameters.AddWithValue("@paramValue", paramValue);

                reader = cmd.ExecuteReader();

                // Only the first row is read; no row, or a NULL value, leaves the result as the
                // empty string.
                if (reader.Read())
                {
                    if (reader[0] != DBNull.Value)
                    {
                        value = reader.GetString(0);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures in opening, querying or reading reach the caller, so IsValidConnection
                // throws rather than returning false when the database cannot be reached.
                throw ex;
            }
            finally
            {
                // Runs whether or not the query failed, closing the reader before its connection.
                if (reader != null)
                    reader.Close();

                if (connection != null)
                    connection.Close();
            }

            return value;
        }
        #endregion
    }
}
