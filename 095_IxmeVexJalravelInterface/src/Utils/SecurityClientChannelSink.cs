/*
 * A remoting client sink that attaches the caller's identity to each synchronous request. It picks
 * a principal, runs the downstream call inside an ImpersonationContext, and puts a base64,
 * binary-serialized copy of the principal in the "OEUserContext" transport header. The principal
 * comes from the per-thread context first, then the process-wide default, then
 * Thread.CurrentPrincipal, so setting ThreadUserContext overrides the default for one thread only.
 * Asynchronous calls and stream requests pass to the next sink without the header.
 */
using System;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Security.Principal;
using System.Threading;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using LANBEREX.Infrastructure.Security;

namespace IxmeVex.Jalravel.Interface.Utils
{
    /// <summary>
    /// This client channel sink is used for injecting user security information
    /// in to the call context of WCF calls.
    /// </summary>
    [Obsolete("Superceded by SecureClientChannelSink on OECore - Do not use")]
    public class SecurityClientChannelSink : BaseChannelSinkWithProperties, IClientChannelSink
    {
        /// <summary>
        /// The next sink in the chain
        /// </summary>
        private IClientChannelSink _nextSink;

        /// <summary>
        /// The default User Context, that will be used whenever a User Context is not
        /// specified for the Thread, allows a server process to call other web-services
        /// on behalf of a unknown user (at background for example)
        /// </summary>
        private static UserLogonContext _defaultUserContext;
        /// <summary>
        /// This is static and shared by all threads and all sink instances, so changing it affects
        /// every later call that has no thread context.
        /// </summary>
        public static UserLogonContext UserLogonContext
        {
            get { return _defaultUserContext; }
            set { _defaultUserContext = value; }
        }

        /// <summary>
        /// The UserContext that will be used for all subsequent web-service calls triggered
        /// on the current Thread. 
        /// </summary>
        [ThreadStatic]
        private static UserLogonContext _threadUserContext;

        /// <summary>
        /// Backed by a ThreadStatic field, so each thread sees its own value, which starts as null
        /// on every thread until set there.
        /// </summary>
        public static UserLogonContext ThreadUserContext
        {
            get { return _threadUserContext; }
            set { _threadUserContext = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="nextSink">next sink in the chain</param>
        public SecurityClientChannelSink(IClientChannelSink nextSink)
        {
            _nextSink = nextSink;
        }

        #region IClientChannelSink Members

        /// <summary>
        /// AsyncProcessRequest
        /// </summary>
        /// <param name="sinkStack">the sink stack</param>
        /// <param name="msg">the message</param>
        /// <param name="headers">the transport headers</param>
        /// <param name="stream">the output stream</param>
        public void AsyncProcessRequest(IClientChannelSinkStack sinkStack, IMessage msg, 
            ITransportHeaders headers, Stream stream)
        {
            // Registers this sink with null state so the response comes back through
            // AsyncProcessResponse, which simply forwards it up the stack.
            sinkStack.Push(this, null);
            _nextSink.AsyncProcessRequest(sinkStack, msg, headers, stream);
        }

        /// <summary>
        /// AsyncProcessResponse
        /// </summary>
        /// <param name="sinkStack">the sink stack</param>
        /// <param name="state">the property state</param>
        /// <param name="headers">the transport headers</param>
        /// <param name="stream">the output stream</param>
        public void AsyncProcessResponse(IClientResponseChannelSinkStack sinkStack, object state, 
                ITransportHeaders headers, Stream stream)
        {
            sinkStack.AsyncProcessResponse(headers, stream);
        }

        /// <summary>
        /// GetRequestStream
        /// </summary>
        /// <param name="msg">the message</param>
        /// <param name="headers">the transport headers</param>
        /// <returns>the stream</returns>
        public Stream GetRequestStream(IMessage msg, ITransportHeaders headers)
        {
            return _nextSink.GetRequestStream(msg, headers);
        }

        /// <summary>
        /// ProcessMessage
        /// </summary>
        /// <param name="msg">the message</param>
        /// <param name="requestHeaders">the request ones</param>
        /// <param name="requestStream">the request stream</param>
        /// <param name="responseHeaders">the response ones</param>
        /// <param name="responseStream">the response stream</param>
        public void ProcessMessage(IMessage msg, ITransportHeaders requestHeaders, Stream requestStream,
                                   out ITransportHeaders responseHeaders, out Stream responseStream)
        {
            // Example: with ThreadUserContext null and UserLogonContext set, the default is used;
            // with both null, Thread.CurrentPrincipal is taken.
            IPrincipal currentPrincipal = _threadUserContext ?? _defaultUserContext ?? Thread.CurrentPrincipal;
         
            using (var context = new ImpersonationContext(currentPrincipal))
            {
                context.Impersonate();
         
                // Only a UserLogonContext principal is serialized. Any other principal, including
                // a CurrentPrincipal fallback that is not one, sends an empty header value.
                requestHeaders["OEUserContext"] = currentPrincipal is UserLogonContext ?
                                               SerializeChannelSinkCallContextToString(currentPrincipal) :
                                               string.Empty;

                // This is called inside the using block, so the downstream call runs while the
                // context is active; the context is disposed when the call returns or throws.
                _nextSink.ProcessMessage(msg, requestHeaders, requestStream,
                                       out responseHeaders, out responseStream);
            }
        }

        /// <summary>
        /// NextChannelSink
        /// </summary>
        public IClientChannelSink NextChannelSink
        {
            get { return _nextSink; }
        }

        #endregion


        #region Private

        /// <summary>
        /// Serializes SecurityChannelSinkCallContext into a string (base64 encoded)
        /// </summary>
        /// <param name="p">the principal</param>
        /// <returns>string</returns>
        private string SerializeChannelSinkCallContextToString(IPrincipal p)
        {
            // Serializes the whole principal object graph with the formatter from
            // BinaryFormatterUtil. Every object reachable from the principal must be serializable,
            // or Serialize throws.
            var formatter = BinaryFormatterUtil.GetBinaryFormatter();
            var stream = new MemoryStream();
            formatter.Serialize(stream, p);

            // ToArray copies only the written bytes, and base64 keeps the result usable as a
            // header string.
            return Convert.ToBase64String(stream.ToArray());
        }

        #endregion
    }

}
