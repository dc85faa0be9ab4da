/*
 * Holds a region's key value, fixed at construction and exposed read-only, and compares keys by
 * that value.
 */
using System;

using Widgetsphere.EFCore.DataAccess;
namespace Acme.EFExample.EFDAL.Entity
{
    /// <summary>
    /// This is a value-equality key: two instances with the same RegionId are equal and hash
    /// alike.
    /// </summary>
    [Serializable]
    public class RegionPrimaryKey : IPrimaryKey
    {
        #region "Constructor"
        protected int _RegionId;
        public RegionPrimaryKey(int regionId)
        {
            _RegionId = regionId;
        }
        #endregion
        #region "Properties"
        public int RegionId
        {
            get { return this._RegionId; }
        }
        #endregion
        #region "Methods"
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // The exact-type check means an instance of a subclass never equals a plain
            // RegionPrimaryKey, even with the same RegionId.
            if (obj.GetType() == GetType())
                return this.RegionId == ((RegionPrimaryKey)obj).RegionId;

            return false;
        }

        public override int GetHashCode()
        {
            // Equal RegionIds give equal hashes, which keeps this consistent with Equals.
            return this.RegionId.GetHashCode();
        }
        #endregion
    }
}
