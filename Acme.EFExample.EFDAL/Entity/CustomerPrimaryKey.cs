using System;

using Widgetsphere.EFCore.DataAccess;

namespace Acme.EFExample.EFDAL.Entity
{
    /// <summary>
    /// Stores the primary key of the 'Customer' class.
    /// </summary>
    [Serializable]
    public class CustomerPrimaryKey : IPrimaryKey
    {
        /// <summary>
        /// Sets the property values of the class when instantiated.
    	/// </summary>
        public CustomerPrimaryKey(int userId)
        {
            // The key field is UserId, although this class identifies a Customer.
            _UserId = userId;
        }

        protected int _UserId;
        /// <summary>
	    /// (int) Field mapping for the corresponding Customer peroperty.
        /// </summary>
        public int UserId
        {
            get { return (_UserId); }
        }


        /// <summary>
        /// Equality requires the exact same runtime type, so a subclass instance with the same
        /// UserId is not equal.
        /// </summary>
        public override bool Equals(object obj)
        { 
            if (obj == null)
                return false;
            else if (obj.GetType() == GetType())
            {
                bool equals = true;

                equals &= UserId == ((CustomerPrimaryKey) obj).UserId;

                return equals;
            }
            else
                return false; 
        }
        public override int GetHashCode()
        { 
            // Uses the same single field as Equals, so equal keys hash alike.
            return UserId.GetHashCode();
        }
    }
}
