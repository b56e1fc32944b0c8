/*
 * Lazily creates one holder whose Session is resolved once through SessionResolver under the name
 * "UidMgmtSession"; later Instance calls return that same holder.
 */
namespace CMS.Business.Util
{
    /// <summary>
    /// Ensures that the UID management session is a singleton object.
    /// </summary>
    public class UidMgmtSessionSingleton
    {
        private static UidMgmtSessionSingleton instance = null;
        public UidMgmtSession Session
        {
            get;
            private set;
        }

        public static UidMgmtSessionSingleton Instance
        {
            get
            {
                if( instance == null )
                {
                    // The resolver runs on the first access to Instance, not when the type loads.
                    instance = new UidMgmtSessionSingleton();
                }
                return instance;
            }
        }

        private UidMgmtSessionSingleton()
        {
            Session = SessionResolver.Resolve<UidMgmtSession>("UidMgmtSession");
        }
        
    }
}
