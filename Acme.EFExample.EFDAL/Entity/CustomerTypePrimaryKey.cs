/*
 * Wraps one integer customer type id as a serializable primary key that compares by value.
 * Equality needs the same runtime type and the same id, and the hash is the id's hash, so equal
 * keys hash alike.
 */
namespace Acme.EFExample.EFDAL.Entity {
    using System;
    using System.Data.Objects.DataClasses;

    [Serializable]
    public class CustomerTypePrimaryKey : Widgetsphere.EFCore.DataAccess.IPrimaryKey
    {
        #region FCore (Persistence Base)

        protected int _CustomerTypeId;

        public CustomerTypePrimaryKey(int customerTypeId)
        {
            _CustomerTypeId = customerTypeId;
        }

        #endregion

        #region Extra properties

      
        public int CustomerTypeId
        {
            get { return _CustomerTypeId; }
        }
 

        #endregion

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            else if (obj.GetType() == this.GetType())
            {
                var result = true;
                // The cast cannot fail here because the exact-type check above passed, so a key of
                // a derived type with the same id still compares unequal.
                result &= (this.CustomerTypeId == ((CustomerTypePrimaryKey)obj).CustomerTypeId);
                return result;
            }
            else return false;
        }

        public override int GetHashCode()
        {
            return this.CustomerTypeId.GetHashCode();
        }
    }
}
