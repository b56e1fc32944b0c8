using CMS.Business.User;
using CMS.Business.Security.Data;
using CMS.Business.Util;

namespace CMS.Business.Security.Shared
{
    /// <summary>
    ///     Implementation of the AdminUser service. This allows access to the user info object
    ///     of the Admin user.
    ///     It implemented as a singleton object, which allows access to the single object through
    ///     the static Instance property.
    /// </summary>
    public class AdminUser
    {
        /// <summary>
        /// Not synchronised; two threads reaching Instance at once can each build an AdminUser.
        /// </summary>
        private static AdminUser _instance;

        /// <summary>
        ///     Isolated constructor which makes the creation of objects from any outside source impossible
        /// </summary>
        private AdminUser()
        {
            // Looks up the user session by name and loads the account named Admin once; later
            // changes to that account are not picked up.
            IUserMgmtSession userMgmtSession = SessionResolver.Resolve<IUserMgmtSession>("UserMgmtSession");
            User = userMgmtSession.GetUserByName("Admin");
        }

        public IUserInfo User { get; private set; }

        /// <summary>
        ///     Static property which allows access to the Singleton AdminUser object
        ///     This creates the singleton if needed: it is created here with lazy instantiation
        /// </summary>
        public static AdminUser Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Built on first use, so the user session must already be resolvable when
                    // Instance is first read.
                    _instance = new AdminUser();
                }
                return _instance;
            }       // get
        }       // instance
    }
}
