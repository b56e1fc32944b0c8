// Stand-in for the accounting application server (not in the tree, not rebuilt): it hosts, under bd/service/ of its
// base address, the services that the smart client's start calls: the endpoint registry, sign-in, configuration,
// profile, the signed-in users' employee records, report definitions, notifications, remote logging, the assembly registry, the licence registry (which grants no licence) and the dashboards
// (none); at the addresses of the other services the modules reach, every call ends with a fault.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using IxmeVex.Infrastructure.Interface;
using IxmeVex.Infrastructure.Service.Services;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.WCF;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Infrastructure;

namespace ApplicationServer
{
    public sealed class ApplicationServerHost : IDisposable
    {
        private readonly ServiceHost host;

        private ApplicationServerHost(Uri baseAddress, IDictionary<string, string> users)
        {
            BaseAddress = baseAddress;
            // One host for all the services: this Mono's net.tcp listeners do not share a port between hosts.
            host = new ServiceHost(new ApplicationServices(baseAddress, new Sessions(users)), new Uri(baseAddress, "bd/service/"));
            // .NET's limits (this Mono's are 3.0's: ten sessions, fewer than the channels the shell keeps open).
            host.Description.Behaviors.Add(new System.ServiceModel.Description.ServiceThrottlingBehavior
            {
                MaxConcurrentCalls = 16 * Environment.ProcessorCount,
                MaxConcurrentSessions = 100 * Environment.ProcessorCount,
                MaxConcurrentInstances = 116 * Environment.ProcessorCount
            });
            Binding binding = ServiceUtils.GetDefaultBinding();
            host.AddServiceEndpoint(typeof(IEndPointRegistryService), binding, "3.2.8/endpoint-registry");
            host.AddServiceEndpoint(typeof(IRemoteLoggingService), binding, "3.2.7/remotelogging");
            host.AddServiceEndpoint(typeof(IAuthenticationService), binding, "3.2.9/authentication");
            host.AddServiceEndpoint(typeof(IConfigurationService), binding, "3.2.9/configuration");
            host.AddServiceEndpoint(typeof(IProfileService), binding, "3.2.9/profile");
            host.AddServiceEndpoint(typeof(IAssemblyRegistryService), binding, "assembly-registry");
            host.AddServiceEndpoint(typeof(ILicenseRegistryService), binding, "license-registry");
            host.AddServiceEndpoint(typeof(IDashboardService), binding, "3.2/dashboard-service");
            host.AddServiceEndpoint(typeof(IBusinessCoreService), binding, "3.2.9/business-core");
            host.AddServiceEndpoint(typeof(IReportService), binding, "2.1.1/report");
            // This Mono reads no [ServiceKnownType] of a contract: the paged list the contract names is added to its operation.
            host.AddServiceEndpoint(typeof(INotificationService), binding, "3.2/notification-service").Contract.Operations.Find("Find").KnownTypes.Add(typeof(PagedList<NotificationData>));
            foreach (string address in Unserved.Addresses)
            {
                host.AddServiceEndpoint(typeof(INotServed), binding, address);
            }
        }

        public Uri BaseAddress { get; private set; }

        /// <summary>Opens the services at the base address, signing in the users given (name and password).</summary>
        public static ApplicationServerHost Open(Uri baseAddress, IDictionary<string, string> users)
        {
            var server = new ApplicationServerHost(baseAddress, users);
            server.host.Open();
            // This Mono's net.tcp listener looks through the channels it has accepted for each new connection, and one that
            // is closing meanwhile can throw there: the new connection is dropped unanswered, and its client fails with "connection
            // reset by peer" once the socket is collected. The listener needs no list of its session channels.
            const System.Reflection.BindingFlags field = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            foreach (System.ServiceModel.Dispatcher.ChannelDispatcher dispatcher in server.host.ChannelDispatchers)
            {
                object listener = dispatcher.Listener;
                listener = listener.GetType().GetField("inner_listener", field)?.GetValue(listener) ?? listener;
                System.Reflection.FieldInfo accepted = listener.GetType().GetField("accepted_channels", field);
                if (accepted != null && accepted.FieldType == typeof(SynchronizedCollection<IDuplexSessionChannel>))
                {
                    accepted.SetValue(listener, new UnlistedChannels());
                }
            }
            return server;
        }

        /// <summary>A list of accepted channels that keeps none (see Open).</summary>
        private sealed class UnlistedChannels : SynchronizedCollection<IDuplexSessionChannel>
        {
            protected override void InsertItem(int index, IDuplexSessionChannel item)
            {
            }
        }

        public void Dispose()
        {
            // Closed with a bound: this Mono's Abort waits on the listener's loop thread with no time limit.
            try { host.Close(TimeSpan.FromSeconds(5)); }
            catch (TimeoutException) { }
            catch (CommunicationException) { }
        }
    }
}
