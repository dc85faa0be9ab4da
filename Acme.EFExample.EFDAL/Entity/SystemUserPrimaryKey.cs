/*
 * Wraps a SystemUser's integer UserId as a serializable key and exposes it read-only. Two keys are
 * equal only when they have the same runtime type and the same UserId. The hash is the UserId's
 * own hash, so equal keys hash alike.
 */
using System;
using Widgetsphere.EFCore.DataAccess;

namespace Acme.EFExample.EFDAL.Entity
{
	[Serializable()]
    public class SystemUserPrimaryKey : IPrimaryKey
	{
		
		protected Int32 _UserId;
		
		public SystemUserPrimaryKey( 
				Int32 userId)
		{
			_UserId = userId;
		}
		
		public Int32 UserId
		{
			get
			{
				return _UserId;
			}
		}
		
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			else if (obj.GetType() == this.GetType())
            {
                Boolean retVal = true;
				retVal = retVal && UserId == ((SystemUserPrimaryKey)obj).UserId;
				return retVal;
			}
			else
				return false;
		}
		
		public override int GetHashCode()
		{
			return UserId.GetHashCode();
		}
	}
}
