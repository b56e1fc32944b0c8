using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Security.Principal;
using System.Threading;
using CMS.Business.Security.Shared;
using CMS.Business.Util;

namespace CMS.Remoting.Util
{
    /// <summary>
    /// Client channel sink provider, named in the clientProviders of the programs' remoting
    /// configuration after the formatter: its sink sends the caller's logon context to the server.
    /// </summary>
    public class ClientSinkSerializerProvider : IClientChannelSinkProvider
    {
        public ClientSinkSerializerProvider()
        {
        }

        public ClientSinkSerializerProvider(IDictionary properties, ICollection providerData)
        {
        }

        public IClientChannelSinkProvider Next { get; set; }

        public IClientChannelSink CreateSink(IChannelSender channel, string url, object remoteChannelData)
        {
            return new ClientSinkSerializer(Next.CreateSink(channel, url, remoteChannelData));
        }
    }

    /// <summary>
    /// Puts the thread's UserLogonContext, serialized, in the request's transport headers
    /// (HEADER); the server's ServerSink restores it as the principal of the call.
    /// </summary>
    public class ClientSinkSerializer : BaseChannelSinkWithProperties, IClientChannelSink
    {
        public const string HEADER = "OEUserContext";

        private readonly IClientChannelSink _nextSink;

        public ClientSinkSerializer(IClientChannelSink nextSink)
        {
            _nextSink = nextSink;
        }

        public IClientChannelSink NextChannelSink
        {
            get { return _nextSink; }
        }

        public void ProcessMessage(IMessage msg, ITransportHeaders requestHeaders, Stream requestStream,
                                   out ITransportHeaders responseHeaders, out Stream responseStream)
        {
            AddContext(requestHeaders);
            _nextSink.ProcessMessage(msg, requestHeaders, requestStream, out responseHeaders, out responseStream);
        }

        public void AsyncProcessRequest(IClientChannelSinkStack sinkStack, IMessage msg, ITransportHeaders headers, Stream stream)
        {
            AddContext(headers);
            sinkStack.Push(this, null);
            _nextSink.AsyncProcessRequest(sinkStack, msg, headers, stream);
        }

        public void AsyncProcessResponse(IClientResponseChannelSinkStack sinkStack, object state, ITransportHeaders headers, Stream stream)
        {
            sinkStack.AsyncProcessResponse(headers, stream);
        }

        public Stream GetRequestStream(IMessage msg, ITransportHeaders headers)
        {
            return _nextSink.GetRequestStream(msg, headers);
        }

        private static void AddContext(ITransportHeaders headers)
        {
            IPrincipal principal = Thread.CurrentPrincipal;
            headers[HEADER] = principal is UserLogonContext ? Serialize(principal) : string.Empty;
        }

        public static string Serialize(IPrincipal principal)
        {
            using (var stream = new MemoryStream())
            {
                BinaryFormatterUtil.GetBinaryFormatter().Serialize(stream, principal);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        /// <summary>
        /// The logon context a header holds, or null when it holds none. Deserializing goes through
        /// the type-checking binder.
        /// </summary>
        public static UserLogonContext Deserialize(string header)
        {
            if (string.IsNullOrEmpty(header))
                return null;
            using (var stream = new MemoryStream(Convert.FromBase64String(header)))
                return BinaryFormatterUtil.GetBinaryFormatter().Deserialize(stream) as UserLogonContext;
        }
    }
}
