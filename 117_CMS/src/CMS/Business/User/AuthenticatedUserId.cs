namespace CMS.Business.User
{
    using System;

    /// <summary>
    /// This class store the logged on user's ID on the machine.  We do not want to depend
    /// upon the security/session layers to be able to determine the logged on user's id when
    /// a memory project opens.  Therefore, we cache it here.
    /// </summary>
    [Serializable]
    public class AuthenticatedUserId
    {
        static AuthenticatedUserId instance = new AuthenticatedUserId();
       /// <summary>
       /// Starts as the invalid user ID until a logon sets it; the value is process-wide because
       /// the field is static.
       /// </summary>
       static int userId = UserInfo.INVALID_USER_ID;
       public static int LoggedOnUserId {get => userId;set => userId = value;}

        //Private ctor
        AuthenticatedUserId() 
        {
        }
    }
}
