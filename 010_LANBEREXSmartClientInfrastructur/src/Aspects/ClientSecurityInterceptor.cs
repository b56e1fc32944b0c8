/*
 * Intercepts service calls to attach the client's principal to the calling thread and to recover
 * from authentication faults. Invoke sets Thread.CurrentPrincipal from the lazily resolved
 * authentication service and then proceeds. On a FaultException<AuthenticationFault> it takes a
 * shared monitor, so only one thread re-authenticates while the others wait and then retry. The
 * authenticating, hasAuthenticated and applicationClosing fields are shared by every thread using
 * this instance, and WorkItem must be injected before the first call.
 */
using System;
using System.ComponentModel;
using System.Security.Principal;
using System.ServiceModel;
using System.Threading;
using AopAlliance.Intercept;
using AopAlliance.Aop;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.Infrastructure.Security;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;

namespace LANBEREX.SmartClient.Infrastructure.Library.Aspects
{
    public class ClientSecurityInterceptor : IMethodInterceptor
    {
        /// <summary>
        /// True while one thread runs re-authentication; threads holding authMonitor keep waiting
        /// while it is set.
        /// </summary>
        private bool authenticating;
        private object authMonitor = new object();
        private IAuthenticationService _authenticationService;
        private bool applicationClosing;
        /// <summary>
        /// Starts true and is cleared by every authentication fault. A waiting thread that finds it
        /// true again knows another thread re-authenticated, so it retries without authenticating
        /// itself.
        /// </summary>
        private bool hasAuthenticated = true;

        public ClientSecurityInterceptor()
        {
            authenticating = false;
        }

        [ServiceDependency]
        public WorkItem WorkItem
        {
            get;
            set;
        }

        /// <summary>
        /// Fetches the smart-client authentication service from WorkItem.Services on first use and
        /// caches it. While the lookup yields null it is repeated on each access, and a null
        /// WorkItem throws here.
        /// </summary>
        public IAuthenticationService AuthenticationService
        {
            get
            {
                if ( _authenticationService == null )
                {
                    _authenticationService = WorkItem.Services.Get<ISmartClientAuthenticationService>();
                }
                return _authenticationService;
            }
        }

        public Object Invoke( IMethodInvocation invocation )
        {
            Exception wex = null;
            // The post-decrement condition lets the body run at most twice: the first call and one
            // retry. A fault on the second pass still goes through the re-authentication block
            // before the loop ends and the fault is rethrown.
            int runAttempts = 2;

            while ( runAttempts-- > 0 )
            {
                try
                {
                    // NOTE: set thread.CurrentPrincipal with ws PrincipalSid
                    IAuthenticationService smartClientAuthenticationService = AuthenticationService;
                    // Without the smart-client service there is no principal to set, so the loop
                    // is left without calling the target.
                    if ( smartClientAuthenticationService is ISmartClientAuthenticationService )
                    {
                        Thread.CurrentPrincipal = ( ( ISmartClientAuthenticationService )smartClientAuthenticationService ).Principal;
                    }
                    else
                    {
                        break;
                    }

                    return invocation.Proceed();
                }
                catch ( FaultException<AuthenticationFault> ex )
                {
                    wex = ex;
                    hasAuthenticated = false;

                    // We're about to shut down, no need to reauthenticate
                    if ( applicationClosing )
                    {
                        throw;
                    }

                    // Waits up to 10 seconds for the monitor. If it cannot be taken, the catch
                    // ends and the loop retries with whatever principal is current.
                    if ( Monitor.TryEnter( authMonitor, 10000 ) )
                    {
                        try
                        {
                            // Another thread is authenticating so wait for it or timeout
                            while ( authenticating )
                                Monitor.Wait( authMonitor, 10 );

                            // Another thread may have authenticated while we were waiting so check
                            if ( hasAuthenticated == true )
                                continue;

                            // Set while the monitor is held, so the finally below is the only
                            // place that clears it.
                            authenticating = true;
                            try
                            {
                                // It's possible that the authentication service (SmartClientAuthenticationService) pulled the
                                // user's credentials from a config file, and that they are invalid
                                if ( AuthenticationService is ISmartClientAuthenticationService )
                                {
                                    try
                                    {
                                        // A false result or any exception from ReAuthenticate ends
                                        // the process through Environment.FailFast, which
                                        // terminates immediately without running the finally
                                        // below.
                                        if ( !( ( ISmartClientAuthenticationService )AuthenticationService ).ReAuthenticate() )
                                        {
                                            //In re-Auth canceled, shutting the entire client down
                                            Environment.FailFast( "Authentication cancelled" );
                                            return null;
                                        }
                                    }
                                    catch
                                    {
                                        //In re-Auth canceled, shutting the entire client down
                                        Environment.FailFast( "Authentication cancelled" );
                                        return null;
                                    }
                                }
                                else
                                {
                                    // Other service types get a plain Authenticate call. If it
                                    // throws, the outer catch leaves the loop and the recorded
                                    // fault is rethrown.
                                    AuthenticationService.Authenticate();
                                }
                            }
                            catch ( Exception )
                            {
                                // Authentication Error
                                break;
                            }
                        }
                        finally
                        {
                            // If authentication fails, the thread still hasn't been authentication and will go
                            // into an unknown state, so set hasAuthenticated to true even though the authentication
                            // might have failed.
                            hasAuthenticated = true;
                            authenticating = false;

                            // PulseAll wakes threads blocked in Monitor.Wait before the lock is
                            // released, so they can see the cleared flag and retry.
                            Monitor.PulseAll( authMonitor );
                            Monitor.Exit( authMonitor );
                        }
                    }
                }
            }

            // Reached when both attempts have faulted or re-authentication threw; it rethrows the
            // last recorded authentication fault.
            throw wex;
        }

        #region Event Handlers

        [EventSubscription("ApplicationClosing")]
        public void OnApplicationClosing(Object sender, CancelEventArgs e)
        {
            // Only sets the flag, so a thread already past the closing check still finishes its
            // re-authentication.
            applicationClosing = true;
        }

        #endregion
    }
}
