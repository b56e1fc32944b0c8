namespace CMS.Business.User
{
    /// <summary>
    /// Utilities for formatting the User Names
    /// </summary>
    public class UserNameBuilder
    {
        /// <summary>
        /// Builds the User Name, which includes both the Display Name and the User Id.
        /// </summary>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        public static string BuildScopedFriendlyName( IUserInfo userInfo )
        {
            // A blank or whitespace-only friendly name falls back to the bare ID, so the result is
            // never empty.
            if ( string.IsNullOrWhiteSpace( userInfo.FriendlyName ) )
            {
                return userInfo.ID.ToString( );
            }

            // For example, friendly name "Ann" and ID 42 give "Ann(42)" with no space before the
            // bracket.
            return string.Format( "{0}({1})", userInfo.FriendlyName, userInfo.ID );
        }
    }
}
