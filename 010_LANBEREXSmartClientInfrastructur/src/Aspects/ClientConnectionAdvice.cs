/*
 * Acts both as a method interceptor and as the client's connection-status service. Invoke only
 * passes the call on. OnlineInvoke wraps the call in a retry loop: a timeout or a missing endpoint
 * can lead, through a MessageBox, to offline mode, while other communication errors are logged and
 * retried. The status starts as Offline and becomes Online when ServiceEndPointUpdated delivers
 * endpoints, which OnlineInvoke looks up by "SelbeRa". Helpers are also defined for building an
 * invocation key from the proxy, method name and serialized arguments, and for lazily creating an
 * "OfflineCacheManager" cache.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using AopAlliance.Aop;
using AopAlliance.Intercept;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using Common.Logging;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using System.Xml;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Runtime.Serialization;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization.Formatters;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Library.WCF;
using LANBEREX.SmartClient.Infrastructure.Library.Properties;

namespace LANBEREX.SmartClient.Infrastructure.Library.Aspects
{
    public class ClientConnectionAdvice : IMethodInterceptor, IClientConnectionService
    {
        private ICacheManager invocationCache;
        private object invocationCacheLock = new object();
        private IDictionary<string, LANBEREX.Infrastructure.Interface.ServiceEndPointInfo> _serviceEps;

        private object askOfflineLock = new object();
        private ConnectionStatus connectionStatus = ConnectionStatus.Offline;
        private static ILog Log = LogManager.GetLogger(typeof(ClientConnectionAdvice));
        /// <summary>
        /// With 2, the post-decrement loop runs two passes: the test sees 2 and then 1, and stops
        /// at 0.
        /// </summary>
        private int NumOfRetries = 2;

        [DebuggerNonUserCode]
        public object Invoke(IMethodInvocation invocation)
        {
            return invocation.Proceed();
        }

        private object OnlineInvoke(IMethodInvocation invocation)
        {
            // Needs a "SelbeRa" entry in the endpoints from the last update.
            LANBEREX.Infrastructure.Interface.ServiceDescriptor serviceDescriptor = _serviceEps["SelbeRa"].ServiceInfo;
            Exception lastError = null;
            int retriesLeft = NumOfRetries;
            while (retriesLeft-- > 0)
            {
                try
                {
                    return invocation.Proceed();
                }
                catch (TimeoutException te)
                {
                    Log.Error(string.Format("Service operation {0} timed out.", invocation.ToString()), te);
                    // When offline work is chosen, or the client is already offline, the call is
                    // made again through Invoke, and the loop then goes on to its next pass.
                    if (AskWorkOffline(te))
                    {
                        Invoke(invocation);
                    }
                    else
                    {
                        throw;
                    }
                }
                catch (FaultException)
                {
                    // exceptions of fault type indicates a correct communication between client and server,
                    // we should not attempt offline invoke on these exceptions.
                    throw;
                }
                catch (EndpointNotFoundException enfe)
                {
                    Log.Error(string.Format("Cannot connect to endpoint for operation {0}.", invocation.ToString()), enfe);
                    if (AskWorkOffline(enfe))
                    {
                        Invoke(invocation);
                    }
                    else
                    {
                        throw;
                    }
                }
                catch (CommunicationException ce)
                {
                    // EndpointNotFoundException and FaultException derive from
                    // CommunicationException, so they must be caught above this clause. A
                    // QuotaExceededException inside is rethrown, and any other communication error
                    // is retried.
                    if (ce.InnerException != null && ce.InnerException is System.ServiceModel.QuotaExceededException)
                    {
                        throw;
                    }
                    else
                    {
                        lastError = ce;
                        // The logged retry number is retriesLeft + 1; for example, the first
                        // failure with NumOfRetries 2 logs "retry 2".
                        HandleException(lastError, serviceDescriptor, retriesLeft);
                        continue;
                    }
                }
            }
            Log.Error(string.Format("An error occurred while communicating with server '{0}', failed after 3 attempts.", serviceDescriptor), lastError);
            throw lastError;
        }

        private bool AskWorkOffline(Exception cause)
        {
            // With the offline cache disabled, the user is never asked and the caller rethrows.
            if (!OfflineCacheEnabled)
            {
                return false;
            }
            // The lock serializes the prompts, so concurrent failures show one dialog. Threads
            // waiting on it find Offline already set and return true without asking.
            lock (askOfflineLock)
            {
                if (connectionStatus == ConnectionStatus.Offline)
                {
                    return true;
                }

                if (MessageBox.Show(
                        string.Format("Server is unavailable{0}\n\nWould you like to work offline?", (cause == null ? "." : ":" + cause.Message)),
                        "Work Offline?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    try
                    {
                        // A failure to fire the event is swallowed. SetOfflineMode then fires the
                        // same topic again, this time without the cause.
                        WorkItem.EventTopics["event://LANBEREX.SmartClient.Infrastructure/ConnectionStatusChanged"].Fire(this, new LANBEREX.SmartClient.Infrastructure.Interface.ConnectionStatusChangedEventArgs(ConnectionStatus.Offline, cause), null, PublicationScope.Global);
                    }
                    catch { }
                    SetOfflineMode(true);
                    return true;
                }
                return false;
            }
        }

        private void HandleException(Exception ex, LANBEREX.Infrastructure.Interface.ServiceDescriptor service, int retriesLeft)
        {
            Log.Error(string.Format("An error occurred while communicating with server '{0}', retry {1}...", service, (retriesLeft + 1)), ex);
        }

        #region IClientConnectionService Members

        public void SetOfflineMode(bool value)
        {
            // The status is set before the event fires, so subscribers that read ConnectionStatus
            // see the new value.
            connectionStatus = value ? ConnectionStatus.Offline : ConnectionStatus.Online;
            Log.Info(string.Format("Offline mode changed to '{0}'", value ? "ON" : "OFF"));
            try
            {
                WorkItem.EventTopics["event://LANBEREX.SmartClient.Infrastructure/ConnectionStatusChanged"].Fire(this, new Infrastructure.Interface.ConnectionStatusChangedEventArgs(value ? ConnectionStatus.Offline : ConnectionStatus.Online), null, PublicationScope.Global);
            }
            catch { }
        }

        #endregion

        private string GetInvocationKey(IMethodInvocation invocation)
        {
            StringWriter sw = new StringWriter();
            // The key is the proxy's string, "::", the method name and a newline, followed by the
            // NetDataContractSerializer XML of the argument array.
            sw.WriteLine(invocation.Proxy.ToString() + "::" + invocation.Method.Name);
            using (XmlWriter xw = XmlWriter.Create(sw))
            {
                new System.Runtime.Serialization.NetDataContractSerializer().WriteObject(xw, invocation.Arguments);
            }
            return sw.ToString();
        }

        public ConnectionStatus ConnectionStatus
        {
            get { return connectionStatus; }
        }

        public bool OfflineCacheEnabled { get; set; }

        private void EnsureCacheAvailable()
        {
            // The cache is created on first use and kept for later calls.
            if (invocationCache == null)
            {
                invocationCache = CreateCache();
            }
        }

        private static ICacheManager CreateCache()
        {
            CacheManagerFactory factory = new CacheManagerFactory(
                ConfigurationSourceFactory.Create()
            );
            // Uses the cache manager configured under the name "OfflineCacheManager" in the
            // configuration source.
            return factory.Create("OfflineCacheManager");
        }

        #region IClientConnectionService Members

        [EventSubscription("event://LANBEREX.SmartClient.Infrastructure/ServiceEndPointUpdated")]
        public void OnServiceEndPointUpdated(object sender, LANBEREX.SmartClient.Infrastructure.Interface.ServiceEndPointEventArgs e)
        {
            // Any endpoint update marks the client Online without going through SetOfflineMode, so
            // no ConnectionStatusChanged event is fired here.
            connectionStatus = ConnectionStatus.Online;
            _serviceEps = e.Services;
        }

        #endregion

        public LANBEREX.Infrastructure.Interface.Services.IEndPointRegistryService EndPointRegistry
        {
            // Resolved from the WorkItem's services on every access, so WorkItem must already be
            // injected.
            get { return WorkItem.Services.Get<LANBEREX.Infrastructure.Interface.Services.IEndPointRegistryService>(); }
        }

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }
    }
}
