/*
 * Base class for remotable management sessions: it derives from MarshalByRefObject so clients
 * reach it through .NET Remoting, and it gives every lifecycle hook a default that succeeds.
 * Subclasses supply Name and override only the startup, shutdown, reset, info or ping steps they
 * need. PingServerStatus looks up the process management session on each call and returns its
 * ServerStatus.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Lifetime;
using System.Threading;
using CMS.Business.Configuration;
using CMS.Business.Exceptions;
using CMS.Business.Process;
using CMS.Business.Util;
using log4net;

namespace CMS.Business
{
	public abstract class AMgmtSession : MarshalByRefObject, IComponent, IPing
	{
    public AMgmtSession()
    {
      _readWriteLock = new ReaderWriterLock();
    }

    /// <summary>
    /// A zero InitialLeaseTime gives the remoting lease an infinite lifetime, so the server object
    /// is not collected while idle. The value is set only in the Initial state because lease
    /// properties can be changed only then.
    /// </summary>
    public override object InitializeLifetimeService()
    {
      ILease lease = (ILease) base.InitializeLifetimeService();
      if (lease.CurrentState == LeaseState.Initial)
      {
        lease.InitialLeaseTime = TimeSpan.Zero;
      }
      return lease;
    }

    public abstract string Name { get; }

    /// <summary>
    /// Useful to let sessions know that we have started
    /// and can do whatever they need to do.
    /// </summary>
    public virtual void RegisterProcessStarted()
    {
    }


    public virtual bool ComponentStartupPhase1()
    {
      return true;
    }

    public virtual bool ComponentStartupPhase2()
    {
      return true;
    }

    public virtual bool ComponentShutdown()
    {
      return true;
    }

    public virtual bool ComponentReset()
    {
      return true;
    }

    public virtual Dictionary<string, string> GetComponentInfo()
    {
      // The comparer makes keys that subclasses add to the returned dictionary match whatever
      // their case.
      return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Created in the constructor, so subclasses can use it without a null check.
    /// </summary>
    protected ReaderWriterLock _readWriteLock = null;

    /// <summary>
    /// Any failure is logged and then rethrown as a CMSException that keeps the original as its
    /// inner exception. This includes a failed resolve and a wrong cast.
    /// </summary>
    public ServerStatus PingServerStatus()
    {
      try
      {
        IProcessMgmtSession processMgmtSession = (IProcessMgmtSession) SessionResolver.Resolve(typeof (IProcessMgmtSession), ProcessConstants.CMS_SERVER_PROCESS_MGMT_SESSION);
        return processMgmtSession.ServerStatus;
      }
      catch (Exception x)
      {
        CMSLogger.Logger.Error(x);
        throw new CMSException("It was not possible to retrieve the ServerStatus from the Process Manager",x);
      }
    }

    public virtual bool Ping()
    {
      //By default just return True. Override in subclass to do any specific checks.
      return true;
    }

  }
}
