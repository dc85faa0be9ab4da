/*
 * A value key for one Country row that holds its CountryId. Two keys are equal only when both have
 * exactly this runtime type, so subclasses never match, and their CountryIds match; the hash is
 * the CountryId's hash, so equal keys hash alike.
 */
using System;

using Widgetsphere.EFCore.DataAccess;
namespace Acme.EFExample.EFDAL.Entity
{
    [Serializable]
    public class CountryPrimaryKey :  IPrimaryKey
    {
        #region "Constructor"
        protected int _CountryId;
        public CountryPrimaryKey(int countryId)
        {
            _CountryId = countryId;
        }
        #endregion
        #region "Properties"
        public int CountryId
        {
            get { return this._CountryId; }
        }
        #endregion
        #region "Methods"
        public override bool Equals(object obj)
        {
            if (obj == null)

                return false;

            // Example: new CountryPrimaryKey(5) equals another key built with 5, but not one built
            // with 6.
            if (obj.GetType() == GetType())

            {
                bool OverallMatch = true;
                OverallMatch &= this.CountryId == ((CountryPrimaryKey)obj).CountryId;
                return OverallMatch;
            }

            else
                return false;
        }

        public override int GetHashCode()
        {
            return this.CountryId.GetHashCode();
        }
        #endregion
}
    }
