using System;
using System.Runtime.Remoting.Lifetime;
using CMS.Business.Util;
using CMS.Database;

namespace CMS.ProcessMgr
{
    /// <summary>
    /// Wraps up some CMSServerProcessManager functionality in an object that takes into account the machine's local settings
    /// </summary>
    public class DatabaseMgmtSession : MarshalByRefObject, IDatabaseMgmtSession
    {
        #region Constructor

        public DatabaseMgmtSession()
        {
        }

        #endregion

        #region Member properties

        /// <summary>
        /// Override the object lifetime : the same as InfiniteLifetime but slightly easier to unpick
        /// </summary>
        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            // Lease settings can only be changed while the lease is Initial. A zero
            // InitialLeaseTime gives an infinite lifetime.
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.InitialLeaseTime = TimeSpan.Zero;
            }
            return lease;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// This method should block until the database connection has been initialised
        /// </summary>
        public bool Connect()
        {
            try
            {
                lock (this)
                {
                    // This loop has no timeout, so Connect returns only once ConnectionManager
                    // reports Initialised. Concurrent callers wait on the lock.
                    while (!ConnectionManager.GetInstance().Initialised)
                    {
                    }
                    CMSLogger.Logger.Info("DatabaseMgmtSession - Connected to db.");
                }
                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }
        #endregion
    }
}
