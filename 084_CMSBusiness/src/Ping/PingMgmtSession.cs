using System;
using System.Runtime.Remoting.Lifetime;

using CMS.Business.Util;

namespace CMS.Business.Ping
{
    /// <summary>
    /// Remote session used to check that the server is alive
    /// </summary>
    public class PingMgmtSession : MarshalByRefObject
    {
        /// <summary>
        /// Liveness endpoint for remote clients.
        /// </summary>
        public PingMgmtSession()
        {
        }

        /// <summary>
        /// The remote object lives forever
        /// </summary>
        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.InitialLeaseTime = TimeSpan.Zero;
            }
            return lease;
        }

        /// <summary>
        /// Any successful return proves the server is reachable; the result is always true.
        /// </summary>
        public bool Ping()
        {
            CMSLogger.Logger.Debug("Ping " + DateTime.Now.ToString());
            return true;
        }
    }
}
