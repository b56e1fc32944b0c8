/*
 * Publishes a global StatusUpdate event around each intercepted call, so subscribers can show a
 * "Working..." message while it runs. Invoke fires the status before proceeding. In a finally
 * block it fires the same StatusEventArgs again with CancelMessage set, so the message is
 * withdrawn even when the call throws. The topic is looked up once when WorkItem is injected, and
 * publishing is skipped while WorkItem is null.
 */
using System;
using AopAlliance.Intercept;
using AopAlliance.Aop;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.Infrastructure.Security;
using System.ServiceModel;


namespace LANBEREX.SmartClient.Infrastructure.Library.Aspects
{
    public class ServiceActivityInterceptor : IMethodInterceptor
    {
        private WorkItem _workItem;
        private EventTopic _statusUpdateTopic;

        public ServiceActivityInterceptor()
        {
        }

        [ServiceDependency]
        public WorkItem WorkItem
        {
            get { return _workItem; }
            // Resolves the StatusUpdate topic at injection time; the Fire calls rely on the topic
            // being set whenever WorkItem is non-null.
            set
            {
                _workItem = value;
                if ( _workItem != null )
                    _statusUpdateTopic = _workItem.EventTopics["StatusUpdate"];
            }
        }

        public Object Invoke(IMethodInvocation invocation)
        {
            StatusEventArgs wse = new StatusEventArgs("Working...", LANBEREX.SmartClient.Infrastructure.Library.Properties.Resources.Working_16, StatusMessageType.Information);

            try
            {
                OnInvocationStart(wse);
                Object ret = invocation.Proceed();
                return ret;
            }
            finally
            {
                OnInvocationComplete(wse);
            }
        }

        private void OnInvocationStart(StatusEventArgs args)
        {
            if ( WorkItem == null )
                return;
            _statusUpdateTopic.Fire( this , args , WorkItem , PublicationScope.Global );
        }

        private void OnInvocationComplete(StatusEventArgs args)
        {
            if ( WorkItem == null )
                return;

            // Fires the same instance used at start, now with CancelMessage set, to signal that
            // the start message should be withdrawn.
            args.CancelMessage = true;
            _statusUpdateTopic.Fire(this, args, WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// Maps an exception to a five-second status. Authentication faults and unreachable
        /// endpoints become errors with the server-error icon, and anything else becomes a warning;
        /// in every case the exception text goes into DetailedMessage.
        /// </summary>
        private void OnInvocationError(Exception ex)
        {
            if ( WorkItem == null )
                return;
            StatusEventArgs wse = null;
            if (ex is FaultException<AuthenticationFault>)
            {
                wse = new StatusEventArgs("Authentication Error", IconResources.ServerError_16, StatusMessageType.Error ,
                                           new TimeSpan( 0, 0, 5 ) )
                {
                	DetailedMessage = ex.Message
                };
            }
            else if (ex is EndpointNotFoundException)
            {
                wse = new StatusEventArgs("Server Unavailable", IconResources.ServerError_16, StatusMessageType.Error ,
                                           new TimeSpan( 0, 0, 5 ) )
                {
                	DetailedMessage = ex.Message
                };
            }
            else
            {
                wse = new StatusEventArgs("Error", IconResources.Error_16, StatusMessageType.Warning , new TimeSpan(0, 0, 5))
                {
                	DetailedMessage = ex.Message
                };
            }
            _statusUpdateTopic.Fire(this, wse, WorkItem, PublicationScope.Global);
        }
    }
}
