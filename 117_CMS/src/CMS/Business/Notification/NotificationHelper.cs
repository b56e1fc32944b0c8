using CMS.Util;

namespace CMS.Business.Notification
{
	/// <summary>
	/// Helper static methods performing compare for enum-to-string and string-to-enum.
	/// This means comparing the string representation of the enum value
	/// (i.e., EnumUtil.GetDescription(NotificationClass.ARCHIVE)) to a text representation
	/// (i.e., "Archive").
	/// </summary>
	public static class NotificationHelper
	{
		/// <summary>
		/// Returns whether the NotificationClass 'enum' is equal to the string 'notClassStr'.
		/// </summary>
		/// <param name="notClass">The NotificationClass enum to match</param>
		/// <param name="notClassStr">The string to match</param>
		/// <returns>Whether the NotificationClass is equal to the string</returns>
		public static bool IsEqual( NotificationClass notClass, string notClassStr )
		{
            // The comparison ignores case, and a null string never equals a description.
            if (string.Compare(notClassStr, EnumUtil.GetDescription(notClass), true) == 0)
            {
                return true;
            }
            else
                return false;
		}
		
		/// <summary>
		/// Returns whether the NotificationClass 'enum' is equal to the string 'notClassStr'.
		/// </summary>
		/// <param name="notClassStr">The string to match</param>
		/// <param name="notClass">The NotificationClass enum to match</param>
		/// <returns>Whether the NotificationClass is equal to the string</returns>
		public static bool IsEqual( this string notClassStr, NotificationClass notClass )
		{
			if ( string.Compare( notClassStr, EnumUtil.GetDescription(notClass), true ) == 0 )
			{
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Returns whether the NotificationClass 'enum' is NOT equal to the string 'notClassStr'.
		/// </summary>
		/// <param name="notClass">The NotificationClass enum to match</param>
		/// <param name="notClassStr">The string to match</param>
		/// <returns>Whether the NotificationClass is NOT equal to the string</returns>
		public static bool IsNotEqual( NotificationClass notClass, string notClassStr )
		{
			return !IsEqual( notClass, notClassStr );			
		}
		
		/// <summary>
		/// Returns whether the NotificationClass 'enum' is NOT equal to the string 'notClassStr'.
		/// </summary>
		/// <param name="notClassStr">The string to match</param>
		/// <param name="notClass">The NotificationClass enum to match</param>
		/// <returns>Whether the NotificationClass is NOT equal to the string</returns>
		public static bool IsNotEqual( this string notClassStr, NotificationClass notClass )
		{
			// Forwards to the other overload with the arguments swapped, so both orders give the
			// same answer.
			return !IsEqual( notClass, notClassStr );			
		}
	}
}
