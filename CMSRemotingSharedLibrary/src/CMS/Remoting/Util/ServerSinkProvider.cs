using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Security.Principal;
using System.Threading;
using CMS.Business.Security.Shared;

namespace CMS.Remoting.Util
{
    /// <summary>
    /// Server channel sink provider, named in the serverProviders of the remoting configuration:
    /// its sink makes the caller's logon context the principal of the call.
    /// </summary>
    public class ServerSinkProvider : IServerChannelSinkProvider
    {
        public ServerSinkProvider()
        {
        }

        public ServerSinkProvider(IDictionary properties, ICollection providerData)
        {
        }

        public IServerChannelSinkProvider Next { get; set; }

        public IServerChannelSink CreateSink(IChannelReceiver channel)
        {
            return new ServerSink(Next == null ? null : Next.CreateSink(channel));
        }

        public void GetChannelData(IChannelDataStore channelData)
        {
        }
    }

    /// <summary>
    /// Reads the logon context that ClientSinkSerializer put in the request headers and runs the
    /// rest of the call with it as Thread.CurrentPrincipal; the thread's principal is put back after.
    /// The dispatcher takes the principal of the call from the message's call context, so the
    /// context is also put there when the sink runs after the formatter.
    /// </summary>
    public class ServerSink : BaseChannelSinkWithProperties, IServerChannelSink
    {
        private static readonly PropertyInfo callContextPrincipal = typeof(LogicalCallContext).GetProperty("Principal",
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        private readonly IServerChannelSink _nextSink;

        public ServerSink(IServerChannelSink nextSink)
        {
            _nextSink = nextSink;
        }

        public IServerChannelSink NextChannelSink
        {
            get { return _nextSink; }
        }

        public ServerProcessing ProcessMessage(IServerChannelSinkStack sinkStack, IMessage requestMsg, ITransportHeaders requestHeaders,
            Stream requestStream, out IMessage responseMsg, out ITransportHeaders responseHeaders, out Stream responseStream)
        {
            IPrincipal previous = Thread.CurrentPrincipal;
            UserLogonContext caller = ClientSinkSerializer.Deserialize(requestHeaders[ClientSinkSerializer.HEADER] as string);
            if (caller != null)
            {
                Thread.CurrentPrincipal = caller;
                var callContext = requestMsg == null ? null : requestMsg.Properties["__CallContext"] as LogicalCallContext;
                if (callContext != null && callContextPrincipal != null)
                    callContextPrincipal.SetValue(callContext, caller, null);
            }
            try
            {
                return _nextSink.ProcessMessage(sinkStack, requestMsg, requestHeaders, requestStream,
                    out responseMsg, out responseHeaders, out responseStream);
            }
            finally
            {
                Thread.CurrentPrincipal = previous;
            }
        }

        public void AsyncProcessResponse(IServerResponseChannelSinkStack sinkStack, object state, IMessage msg,
            ITransportHeaders headers, Stream stream)
        {
            sinkStack.AsyncProcessResponse(msg, headers, stream);
        }

        public Stream GetResponseStream(IServerResponseChannelSinkStack sinkStack, object state, IMessage msg, ITransportHeaders headers)
        {
            return null;
        }
    }
}
