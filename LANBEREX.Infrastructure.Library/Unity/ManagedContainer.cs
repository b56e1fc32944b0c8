using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using LANBEREX.Infrastructure.Interface.Services;
using Unity;

namespace LANBEREX.Infrastructure.Library.Unity
{
    /// <summary>
    /// A Unity container that owns what is put in it: services added, started (IServiceLifeCycle)
    /// or published as WCF endpoints, and objects built up with their [Dependency] properties.
    /// Disposing it closes the endpoints, stops the started services and disposes the container.
    /// The container registers itself, so modules can have it injected.
    /// </summary>
    public class ManagedContainer : IDisposable
    {
        private readonly IUnityContainer container = new UnityContainer();
        private bool disposed;

        public ManagedContainer()
        {
            this.container.RegisterInstance<ManagedContainer>(this);
            this.Services = new ServiceCollection(this.container);
        }

        public IUnityContainer Container
        {
            get { return this.container; }
        }

        public ServiceCollection Services { get; private set; }

        /// <summary>
        /// Injects the object's dependencies from the container and registers it under its type.
        /// </summary>
        public T BuildUpAndRegister<T>(T instance)
        {
            this.container.BuildUp(instance.GetType(), instance);
            this.container.RegisterInstance<T>(instance);
            return instance;
        }

        public void Dispose()
        {
            if (this.disposed)
            {
                return;
            }

            this.disposed = true;
            this.Services.Close();
            this.container.Dispose();
        }

        /// <summary>
        /// The services held by the container, by type.
        /// </summary>
        public class ServiceCollection
        {
            private readonly IUnityContainer container;
            private readonly List<IServiceLifeCycle> started = new List<IServiceLifeCycle>();
            private readonly List<ServiceHost> hosts = new List<ServiceHost>();

            internal ServiceCollection(IUnityContainer container)
            {
                this.container = container;
            }

            public T Add<T>(T service)
            {
                this.container.BuildUp(service.GetType(), service);
                this.container.RegisterInstance<T>(service);
                return service;
            }

            /// <summary>
            /// The service registered under the type, or the default when there is none.
            /// </summary>
            public T Get<T>()
            {
                return this.container.IsRegistered<T>() ? this.container.Resolve<T>() : default(T);
            }

            /// <summary>
            /// Adds the service, then initialises and starts it when it has a life cycle.
            /// </summary>
            public T RegisterAndStart<T>(T service)
            {
                Add<T>(service);
                var lifeCycle = service as IServiceLifeCycle;
                if (lifeCycle != null)
                {
                    lifeCycle.Initialize();
                    lifeCycle.Start();
                    lock (this.started)
                    {
                        this.started.Add(lifeCycle);
                    }
                }

                return service;
            }

            /// <summary>
            /// Adds the service and opens a WCF endpoint for it (contract T) at the address.
            /// </summary>
            public ServiceHost Publish<T>(T service, Uri address, Binding binding, IEndpointBehavior[] behaviors)
            {
                Add<T>(service);
                var host = new ServiceHost(service);
                host.Description.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode = InstanceContextMode.Single;
                var endpoint = host.AddServiceEndpoint(typeof(T), binding, address);
                foreach (var behavior in behaviors ?? new IEndpointBehavior[0])
                {
                    endpoint.EndpointBehaviors.Add(behavior);
                }

                host.Open();
                lock (this.hosts)
                {
                    this.hosts.Add(host);
                }

                return host;
            }

            internal void Close()
            {
                lock (this.hosts)
                {
                    foreach (var host in this.hosts)
                    {
                        host.Abort();
                    }

                    this.hosts.Clear();
                }

                lock (this.started)
                {
                    foreach (var service in this.started)
                    {
                        service.Stop();
                        service.Uninitialize();
                    }

                    this.started.Clear();
                }
            }
        }
    }
}
