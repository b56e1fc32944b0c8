/*
 * A remoting client sink provider that wraps the sink built by the next provider in a
 * SecurityClientChannelSink. Before that, it may replace the target url with the static Url and
 * trims tcp urls down to scheme, host and port. Next must be assigned before CreateSink runs,
 * because the inner sink comes from it. The constructor ignores its configuration arguments.
 */
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;

namespace IxmeVex.Jalravel.Interface.Utils
{
    /// <summary>
    /// This Channel Sink Provider is responsible for wrapping calls to WCF services
    /// so that the current set principal (or the user context specified in the 
    /// UserLogonContext static member) is forwarded to the service so that correct
    /// security context can be established when the service is called.
    /// </summary>
    public class SecurityClientChannelSinkProvider : IClientChannelSinkProvider
    {
        /// <summary>
        /// Optional specification of the InformaticsSuite url to use. Overrides the url provided in the WCF configuration
        /// </summary>
        public static string Url = "";

        /// <summary>
        /// Constructor allowing configuration of the channel sink provider
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="providerData"></param>
        public SecurityClientChannelSinkProvider(IDictionary properties, ICollection providerData)
        {            
        }

        #region IClientChannelSinkProvider Members

        /// <summary>
        /// Implements the setting up of channel sink
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="url"></param>
        /// <param name="remoteChannelData"></param>
        /// <returns></returns>
        public IClientChannelSink CreateSink(IChannelSender channel,
                                             string url, 
                                             object remoteChannelData)
        {
            // A null, empty or whitespace Url leaves the incoming url untouched; any other value
            // replaces it for every sink this provider creates.
            if (!string.IsNullOrWhiteSpace(Url))
            {
                url = Url;
            }

            // The WCF client will call CreateSink for every request. Each call will pass to CreateSink
            // both an endpoint and a cofig uri.
            //
            // Problem:
            //    If Url is not supplied when importing the dll (see above declaration), then WCF
            //    will ask for every known URL in its internal cache to get the Security Channel Sink.
            //    PLUS any URLs explicitly defined in the App config in the endpointBehavior section 
            //    (found, for example, by defining a behaviourConfiguration for the XyzServiceClient+
            //    XyzServiceClientSecurity service references in the application config).
            //
            // Observed issue:
            //    If the client ever calls the WCF service via a different endpointURL (including different but
            //    equally valid hostname values - http://localhost versus http://127.0.0.1) then from now
            //    on, for ALL calls, requests *also* get sent to all previously called URLs and also
            //    to any URLs configured in App.config. Beware allowing user or app customisation of
            //    endpoint, etc configuration that may change the endpoint path of IPComm calls,
            //    since this will cause subsequent calls to *also* go to the originally used URL as
            //    per the logic above on how web service calls decide to retarget their channel sinks.
            if (url.StartsWith("tcp://"))
            {
                var uri = new Uri(url);
                url = uri.OriginalString;
                // The comparison is with "/" because Uri reports the root path as "/" even when
                // the original text has no path.
                if (uri.PathAndQuery != "/")
                {
                    url = uri.OriginalString.Replace(uri.PathAndQuery, string.Empty);
                }
                url += "/";
            }
           
            // The rewritten url is the one handed down, so the next provider builds its sink
            // against the trimmed address.
            return new SecurityClientChannelSink(Next.CreateSink(channel, url, remoteChannelData));
        }

        /// <summary>
        /// next sink accessor
        /// </summary>
        public IClientChannelSinkProvider Next { get; set; }

        #endregion

    }
}
