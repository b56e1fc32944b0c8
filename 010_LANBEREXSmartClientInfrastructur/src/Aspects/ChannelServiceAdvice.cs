/*
 * Forwards intercepted calls on TService to a WCF service through channels built by
 * SecuredChannelFactory, retrying when the endpoint cannot be found. The constructor chooses a
 * binding, derives an SSPI copy for SecuredNetTcpBinding, and resolves the service address from
 * either an absolute URI or a path under baseUri. OnServiceEndPointUpdated publishes the endpoint
 * map to the static ServiceEndpoint holder and uses its "SelbeRa" entry to switch binding, path
 * and host. Invoke reads the same entry on every call and rebuilds the net.tcp address and channel
 * factory on each attempt. It then calls the method through reflection on a fresh channel, which
 * is closed afterwards.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using AopAlliance.Aop;
using AopAlliance.Intercept;
using LANBEREX.Infrastructure.Library.WCF;
using Common.Logging;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Net = System.Net;
using LANBEREX.SmartClient.Infrastructure.Library.Properties;
using System.Threading;

namespace LANBEREX.SmartClient.Infrastructure.Library.Aspects
{
    /// <summary>
    /// This class is obsolete, please do not use it for new service conneaction code.  Use spring.net instead.
    /// </summary>
    public class ChannelServiceAdvice<TService> : IMethodInterceptor
    {
        private static ILog Log = Common.Logging.LogManager.GetLogger<ChannelServiceAdvice<TService>>();

        const string sspiUri = "/sspi/";

        /// <summary>
        /// A null binding makes the main constructor fall back to ServiceUtils.GetDefaultBinding().
        /// </summary>
        public ChannelServiceAdvice(Uri uri) : this(uri, null) { }

        SecuredChannelFactory<TService> _channelFactory;

        Binding _standardBinding;
        Binding _sspiBinding;
        Binding _activeBinding;

        string baseUri = "bd/service/";

        Uri _relativeUri;
        Uri _absoluteUri;
        Uri _listenVia;
        Uri _pathUri;

        /// <summary>
        /// Invoke makes NumOfRetries + 1 attempts. For example, 2 gives three attempts, with pauses
        /// of 500 ms and 1000 ms between them when each attempt fails with
        /// EndpointNotFoundException.
        /// </summary>
        readonly int NumOfRetries;
        
        public ChannelServiceAdvice(Uri uri, Binding binding)
        {
            NumOfRetries = Settings.Default.EndpointNotFoundRetries;

            if (binding == null)
            {
                _standardBinding = ServiceUtils.GetDefaultBinding();
            }
            else
            {
                _standardBinding = binding;
            }

            // Only a SecuredNetTcpBinding gets an SSPI counterpart; for any other binding
            // _sspiBinding stays null and OnServiceEndPointUpdated keeps the standard binding.
            if (_standardBinding is SecuredNetTcpBinding)
            {
                _sspiBinding = new SecuredNetTcpBinding
                {
                    CloseTimeout = _standardBinding.CloseTimeout,
                    Name = _standardBinding.Name,
                    Namespace = _standardBinding.Namespace,
                    OpenTimeout = _standardBinding.OpenTimeout,
                    ReceiveTimeout = _standardBinding.ReceiveTimeout,
                    SendTimeout = _standardBinding.SendTimeout,
                    TransferMode = ((SecuredNetTcpBinding)_standardBinding).TransferMode,
                    SecurityMode = ServiceSecurityMode.Sspi
                };
            }
            _activeBinding = _standardBinding;
            MakeChannelFactory(uri);
        }

        readonly object _channelFactoryLock = new object(); 

        SecuredChannelFactory<TService> MakeChannelFactory(Uri uri)
        {
            // For an absolute URI, _pathUri is set to null, so later endpoint updates leave
            // _relativeUri as the URI's path and query. A relative path such as "orders" becomes
            // "bd/service/orders", resolved against the configured ServiceEndPoint.
            if (uri.IsAbsoluteUri)
            {
                _absoluteUri = uri;
                _relativeUri = new Uri(uri.GetComponents(UriComponents.PathAndQuery, UriFormat.Unescaped), UriKind.Relative);
                _pathUri = null;
            }
            else
            {
                _pathUri = uri;
                _relativeUri = new Uri(baseUri + _pathUri?.ToString(), UriKind.Relative);
                _absoluteUri = new Uri(new Uri(LANBEREX.SmartClient.Infrastructure.Library.Properties.Settings.Default.ServiceEndPoint), _relativeUri);
            }

            return MakeChannelFactory();
        }

        SecuredChannelFactory<TService> MakeChannelFactory()
        {
            // This is a reference comparison; the SSPI binding gets an endpoint identity built
            // from the configured SPN name.
            if (_activeBinding == _sspiBinding)
            {
                _channelFactory = new SecuredChannelFactory<TService>(_activeBinding, new EndpointAddress(_absoluteUri, EndpointIdentity.CreateSpnIdentity(Settings.Default.ServiceSpnName)));
            }
            else
            {
                _channelFactory = new SecuredChannelFactory<TService>(_activeBinding, new EndpointAddress(_absoluteUri));
            }

            return _channelFactory;
        }

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        [EventSubscription("event://LANBEREX.SmartClient.Infrastructure/ServiceEndPointUpdated")]
        public void OnServiceEndPointUpdated(object sender, LANBEREX.SmartClient.Infrastructure.Interface.ServiceEndPointEventArgs e)
        {
            // The map is static, so it replaces the endpoints for every ChannelServiceAdvice
            // instance. Invoke reads it on each call.
            ServiceEndpoint.ServiceUriMapping = new System.Collections.Concurrent.ConcurrentDictionary<string, LANBEREX.Infrastructure.Interface.ServiceEndPointInfo>(e.Services);
            // Without a "SelbeRa" entry, the binding and addresses keep their previous
            // values.
            if (!ServiceEndpoint.ServiceUriMapping.ContainsKey("SelbeRa"))
            {
                return;
            }
            LANBEREX.Infrastructure.Interface.ServiceEndPointInfo instance = ServiceEndpoint.ServiceUriMapping["SelbeRa"];

            if (instance.UseSspi && _sspiBinding != null)
            {
                if (_pathUri != null)
                {
                    // Trim('/') removes the trailing slash before sspiUri is appended, so path
                    // "orders" becomes "bd/service/sspi/orders".
                    _relativeUri = new Uri(baseUri.Trim('/') + sspiUri + _pathUri?.ToString(), UriKind.Relative);
                }
                _activeBinding = _sspiBinding;
            }
            else
            {
                if (_pathUri != null)
                {
                    _relativeUri = new Uri(baseUri + _pathUri?.ToString(), UriKind.Relative);
                }
                _activeBinding = _standardBinding;
            }
            // Only the scheme, host and port of the published ServiceUri are kept; the path comes
            // from _relativeUri, giving, for example, host/bd/service/orders.
            _absoluteUri = new Uri(new Uri(instance.ServiceUri.GetComponents(UriComponents.SchemeAndServer, UriFormat.Unescaped)), _relativeUri);
            if (instance.ListenVia != null)
            {
                // When the entry has no ListenVia, the previous _listenVia is kept.
                _listenVia = new Uri(instance.ListenVia, _relativeUri);
            }
            MakeChannelFactory();
        }

        #region IMethodInterceptor Members

        public object Invoke(IMethodInvocation invocation)
        {
            // Fails with CommunicationException until the mapping holds a "SelbeRa" entry.
            if (ServiceEndpoint.ServiceUriMapping == null || !ServiceEndpoint.ServiceUriMapping.TryGetValue("SelbeRa", out var serviceInstance))
            {
                throw new CommunicationException("Service is not yet available.");
            }

            if (serviceInstance?.ListenVia != null)
            {
                _listenVia = new Uri(serviceInstance.ListenVia, _relativeUri);
            }

            Exception exception = null;
            for (int retry = 0; retry < this.NumOfRetries + 1; retry++)
            {
                // Scheme forced to net.tcp. Host and port come from the mapping and the path from
                // _absoluteUri. Only _absoluteUri is replaced by this URI; _pathUri and
                // _relativeUri keep their values.
                var absoluteUri = new UriBuilder("net.tcp",
                    serviceInstance.ServiceUri.Host,
                    serviceInstance.ServiceUri.Port,
                    _absoluteUri.AbsolutePath).Uri;
                _absoluteUri = absoluteUri;
                MakeChannelFactory();

                // The identity depends on the entry's UseSspi flag, not on _activeBinding. This
                // address is passed to CreateChannel together with _listenVia.
                var endPoint = serviceInstance.UseSspi ? new EndpointAddress(absoluteUri, EndpointIdentity.CreateSpnIdentity(Settings.Default.ServiceSpnName)) : new EndpointAddress(absoluteUri);
                IContextChannel channel = (IContextChannel)_channelFactory.CreateChannel(endPoint, _listenVia);
                channel.OperationTimeout = Settings.Default.OperationTimeout;

                try
                {
                    // Because the call goes through reflection, WCF errors thrown by the channel
                    // arrive wrapped in TargetInvocationException.
                    return invocation.Method.Invoke(channel, invocation.Arguments);
                }
                catch (System.Reflection.TargetInvocationException ex)
                {
                    exception = ex.InnerException;
                    // Only a missing endpoint is retried with a delay. The channel is aborted
                    // first, and no sleep follows the last attempt.
                    if (ex.InnerException is EndpointNotFoundException)
                    {
                        try
                        {
                            channel.Abort();
                        }
                        catch
                        {
                            // ignore
                        }

                        if (retry < NumOfRetries)
                        {
                            System.Threading.Thread.Sleep((retry + 1) * 500);
                        }
                        continue;
                    }
                    // Any other inner exception ends the loop at once.
                    throw ex.InnerException;
                }
                catch (Exception ex)
                {
                    // Exceptions that are not wrapped in TargetInvocationException are recorded,
                    // and the next attempt starts immediately with no delay.
                    exception = ex;
                    continue;
                }
                finally
                {
                    // Runs after return, continue and throw alike; a Close that fails, for example
                    // after Abort, is ignored.
                    try
                    {
                        channel.Close();
                    }
                    catch
                    {
                        // ignore
                    }
                }
            }

            // Reached only when every attempt ended in a retried exception; the last exception
            // recorded is logged and rethrown.
            Log.ErrorFormat("Failed with {0} after {3} tries calling {1}::{2}", exception.GetType().Name, invocation.Method.DeclaringType.Name, invocation.Method.Name, NumOfRetries);
            throw exception;
        }

        #endregion
    }

    public class ServiceEndpoint
    {
        /// <summary>
        /// Null until the first ServiceEndPointUpdated event; until then Invoke throws
        /// CommunicationException.
        /// </summary>
        public static System.Collections.Concurrent.ConcurrentDictionary<string, LANBEREX.Infrastructure.Interface.ServiceEndPointInfo> ServiceUriMapping { get; set;}
      }
}
