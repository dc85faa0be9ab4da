using System;

namespace Acme.EFExample.EFDAL
{
    /// <summary>
    /// Converts the untyped values handed to the entities' SetValue methods to the type of the
    /// field.
    /// </summary>
    internal static class GlobalValues
    {
        /// <summary>
        /// Null stays null. When fixLength is true a value longer than maxDataLength is cut to
        /// that length; otherwise the value is returned unchanged.
        /// </summary>
        internal static string SetValueHelperInternal(string newValue, bool fixLength, int maxDataLength)
        {
            if (newValue != null && fixLength && maxDataLength > 0 && newValue.Length > maxDataLength)
                return newValue.Substring(0, maxDataLength);
            return newValue;
        }

        internal static int? SetValueHelperIntNullableInternal(object newValue)
        {
            if (newValue == null) return null;
            return Convert.ToInt32(newValue);
        }

        internal static int SetValueHelperIntNotNullableInternal(object newValue, string nullMessage)
        {
            if (newValue == null) throw new Exception(nullMessage);
            return Convert.ToInt32(newValue);
        }

        internal static bool? SetValueHelperBoolNullableInternal(object newValue)
        {
            if (newValue == null) return null;
            return Convert.ToBoolean(newValue);
        }
    }
}
