using System;
using System.Collections.Concurrent;
using System.Linq;
using System.ServiceModel.Channels;
using AopAlliance.Aop;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Aspects;
using LANBEREX.SmartClient.Infrastructure.Library.Properties;
using Microsoft.Practices.CompositeUI;
using Spring.Aop.Framework;
using Spring.Context;
using Spring.Context.Support;

namespace LANBEREX.SmartClient.Infrastructure.Library.Utils
{
    /// <summary>
    /// Client proxies of the application server's services: each call passes through the advices that the
    /// Spring context defines (service activity, re-authentication, connection, cache) and reaches the
    /// service at the relative address under the server's base address (the library's ServiceEndPoint
    /// setting, then the endpoints the server's registry publishes).
    /// </summary>
    public static class SpringServiceUtils
    {
        private static readonly string[] AdviceNames = { "serviceActivityAdvice", "clientSecurityAdvice", "clientConnectionAdvice", "cacheInterceptor" };

        /// <summary>Creates the proxy and adds it to the work item's services.</summary>
        public static TService RegisterService<TService>(Uri relativeUri, WorkItem workItem, Binding binding = null)
        {
            TService service = CreateService<TService>(relativeUri, workItem, binding);
            workItem.Services.Add<TService>(service);
            return service;
        }

        /// <summary>Creates the proxy with the advices of the Spring context and the one the context defines under the
        /// template's name, and adds it to the work item's services.</summary>
        public static TService RegisterService<TService>(Uri relativeUri, WorkItem workItem, Binding binding, string templateName)
        {
            TService service = CreateService<TService>(relativeUri, workItem, binding, templateName);
            workItem.Services.Add<TService>(service);
            return service;
        }

        public static TService CreateService<TService>(Uri relativeUri, WorkItem workItem, Binding binding = null, string templateName = null)
        {
            ProxyFactoryObject factory = new ProxyFactoryObject { Interfaces = new[] { typeof(TService) } };
            IApplicationContext context = ContextRegistry.GetContext();
            foreach (string name in templateName == null ? AdviceNames : AdviceNames.Concat(new[] { templateName }))
            {
                if (context.ContainsObject(name))
                {
                    factory.AddAdvice((IAdvice)context.GetObject(name));
                }
            }
            // Until the server's registry publishes its endpoints, the calls go to the ServiceEndPoint setting.
            if (ServiceEndpoint.ServiceUriMapping == null)
            {
                ServiceEndpoint.ServiceUriMapping = new ConcurrentDictionary<string, ServiceEndPointInfo>();
                ServiceEndpoint.ServiceUriMapping["SelbeRa"] = new ServiceEndPointInfo { ServiceInfo = new ServiceDescriptor { ServiceName = "SelbeRa" }, ServiceUri = new Uri(Settings.Default.ServiceEndPoint) };
            }
            ChannelServiceAdvice<TService> channel = new ChannelServiceAdvice<TService>(relativeUri, binding);
            workItem.RootWorkItem.Items.Add(channel);
            factory.AddAdvice(channel);
            return (TService)factory.GetObject();
        }
    }
}
