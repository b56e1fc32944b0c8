/*
 * Gives the Office add-ins typed, synchronous calls to a bridge service over a local named pipe,
 * with one proxy class for Outlook and one for Word. Each remote call builds an endpoint address
 * from the bridge's URI and pipe name and opens a fresh channel with the binding from
 * NewNamedPipe. It then sends most arguments as strings made by BridgeUtil.ToString, decodes the
 * string reply with BridgeUtil.FromString and closes the channel in a finally block that discards
 * close errors. No channel, factory or binding is kept between calls, so the proxies hold no state
 * and their calls need no set order. The format-string and task-type helpers sit on top of
 * GetConfigValue.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace CMS.Ui.Office.AddIns
{
    /// <summary>
    /// Client side of the Outlook bridge contract; it has no fields, and each public call opens and
    /// closes its own channel, so instances can be created and dropped freely.
    /// </summary>
    public class OutlookBridgeProxy : IOfficeOutlookBridge, IOfficeBridgeBase
    {
        public bool SavePreferences(Dictionary<string,string> preferences)
        {
            // The address is rebuilt on each call from the two constants, so changing either
            // constant moves every call that reads them.
            var url = $"{OutlookBridgeConstants.URI}/{OutlookBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            // The channel is created here and owned by this method alone; NewNamedPipe builds a
            // new binding on every read, so no binding is shared between calls.
            var channel = ChannelFactory<IOfficeOutlookBridgeActual>.CreateChannel(NewNamedPipe, endpoint);

            // The dictionary travels as one string from BridgeUtil.ToString. The remote call runs
            // before the try, so an exception it raises goes straight to the caller.
            var payload = channel.SavePreferences(BridgeUtil.ToString(preferences));
            try
            {
                // The reply is a string that BridgeUtil.FromString turns back into a bool, so both
                // ends must agree on BridgeUtil's text format.
                return BridgeUtil.FromString<bool>(payload);
            }
            finally
            {
                // The empty catch takes every close error, so a failed close never replaces the
                // decoded result or an exception thrown while decoding.
                try { ((IClientChannel)channel).Close(); } catch {}
            }
        }

        /// <summary>
        /// Takes no arguments; the whole preference set comes back as one string and is decoded
        /// into a string-keyed dictionary.
        /// </summary>
        public Dictionary<string, string> ReadPreferences()
        {
            var url = $"{OutlookBridgeConstants.URI}/{OutlookBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeOutlookBridgeActual>.CreateChannel(NewNamedPipe, endpoint);

            var payload = channel.ReadPreferences();
            try
            {
                return BridgeUtil.FromString<Dictionary<string,string>>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch {}
            }
        }

        /// <summary>
        /// Like SavePreferences and ReadPreferences, this sets no OperationTimeout, so the call
        /// runs under the channel's default timeout.
        /// </summary>
        public Dictionary<int, string> GetUsers()
        {
            var url = $"{OutlookBridgeConstants.URI}/{OutlookBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeOutlookBridgeActual>.CreateChannel(NewNamedPipe, endpoint);

            var payload = channel.GetUsers();
            try
            {
                return BridgeUtil.FromString<Dictionary<int, string>>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch {}
            }
        }

        /// <summary>
        /// The key is sent exactly as given rather than through BridgeUtil.ToString, while the
        /// reply is still decoded with FromString&lt;string&gt;. TaskTypeName and
        /// TimeEntryFormatString both call this, and each of their calls opens its own channel.
        /// </summary>
        public string GetConfigValue(string key)
        {
            var url = $"{OutlookBridgeConstants.URI}/{OutlookBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeOutlookBridgeActual>.CreateChannel(NewNamedPipe, endpoint);

            var payload = channel.GetConfigValue(key);
            try
            {
                // TimeEntryFormatString treats a null or empty result from here as a missing
                // setting and substitutes its own default text.
                return BridgeUtil.FromString<string>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch { }
            }
        }

        /// <summary>
        /// The mail list is flattened to one string before sending, and the reply decodes to a list
        /// of recommendations.
        /// </summary>
        public List<Recommendation> GetRecommendations(List<MailData> mail)
        {
            var url = $"{OutlookBridgeConstants.URI}/{OutlookBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeOutlookBridgeActual>.CreateChannel(NewNamedPipe, endpoint);
            ((IClientChannel)channel).OperationTimeout = new System.TimeSpan(0, 5, 0, 0, 0);

            // The timeout set just above is in place before this call, so it governs it:
            // TimeSpan(days, hours, minutes, seconds, milliseconds) with 0, 5, 0, 0, 0 gives five
            // hours, not five minutes.
            var payload = channel.GetRecommendations(BridgeUtil.ToString(mail));
            try
            {
                return BridgeUtil.FromString<List<Recommendation>>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch {}
            }
        }

        /// <summary>
        /// Same shape as GetRecommendations, including the five-hour timeout, but it calls the
        /// bridge's GetDefaultRecommendations operation.
        /// </summary>
        public List<Recommendation> GetDefaultRecommendations(List<MailData> mail)
        {
            var url = $"{OutlookBridgeConstants.URI}/{OutlookBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeOutlookBridgeActual>.CreateChannel(NewNamedPipe, endpoint);
            ((IClientChannel)channel).OperationTimeout = new System.TimeSpan(0, 5, 0, 0, 0);

            var payload = channel.GetDefaultRecommendations(BridgeUtil.ToString(mail));
            try
            {
                return BridgeUtil.FromString<List<Recommendation>>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch {}
            }
        }

        /// <summary>
        /// The mail list and the recommendation are serialized separately and sent as two string
        /// arguments; the reply decodes to a RecommendationFilingResult.
        /// </summary>
        public RecommendationFilingResult AcceptRecommendation(List<MailData> mail, Recommendation recommendation)
        {
            var url = $"{OutlookBridgeConstants.URI}/{OutlookBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeOutlookBridgeActual>.CreateChannel(NewNamedPipe, endpoint);
            ((IClientChannel)channel).OperationTimeout = new System.TimeSpan(0, 5, 0, 0, 0);

            var payload = channel.AcceptRecommendation(BridgeUtil.ToString(mail), BridgeUtil.ToString(recommendation));
            try
            {
                return BridgeUtil.FromString<RecommendationFilingResult>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch {}
            }
        }
        /// <summary>
        /// This overload takes attachment names as strings and maps to the separately named remote
        /// operation AcceptRecommendation2.
        /// </summary>
        public RecommendationFilingResult AcceptRecommendation(List<string> attachments, Recommendation recommendation)
        {
            var url = $"{OutlookBridgeConstants.URI}/{OutlookBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeOutlookBridgeActual>.CreateChannel(NewNamedPipe, endpoint);
            ((IClientChannel)channel).OperationTimeout = new System.TimeSpan(0, 5, 0, 0, 0);

            var payload = channel.AcceptRecommendation2(BridgeUtil.ToString(attachments), BridgeUtil.ToString(recommendation));
            try
            {
                return BridgeUtil.FromString<RecommendationFilingResult>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch { }
            }
        }
        /// <summary>
        /// The mail item is serialized to a string, while infoId and infoType are passed to the
        /// bridge unchanged.
        /// </summary>
        public RecommendationFilingResult AutoFile(MailData mail, string infoId, string infoType)
        {
            var url = $"{OutlookBridgeConstants.URI}/{OutlookBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeOutlookBridgeActual>.CreateChannel(NewNamedPipe, endpoint);
            ((IClientChannel)channel).OperationTimeout = new System.TimeSpan(0, 5, 0, 0, 0);

            var payload = channel.AutoFile(BridgeUtil.ToString(mail), infoId, infoType);
            try
            {
                return BridgeUtil.FromString<RecommendationFilingResult>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch { }
            }
        }

        /// <summary>
        /// The Guid and the long timestamp are both turned into strings with BridgeUtil.ToString
        /// and filename passes unchanged, so the remote operation receives three strings.
        /// </summary>
        public RecommendationFilingResult AutoFileConversation(System.Guid conversationId, string filename, long timestamp)
        {
            var url = $"{OutlookBridgeConstants.URI}/{OutlookBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeOutlookBridgeActual>.CreateChannel(NewNamedPipe, endpoint);
            ((IClientChannel)channel).OperationTimeout = new System.TimeSpan(0, 5, 0, 0, 0);

            var payload = channel.AutoFileConversation(BridgeUtil.ToString(conversationId), filename, BridgeUtil.ToString(timestamp));
            try
            {
                return BridgeUtil.FromString<RecommendationFilingResult>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch { }
            }
        }

        /// <summary>
        /// Sends the conversation Guid as a string and decodes a bool reply.
        /// </summary>
        public bool IsConversationFiled(System.Guid conversationId)
        {
            var url = $"{OutlookBridgeConstants.URI}/{OutlookBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeOutlookBridgeActual>.CreateChannel(NewNamedPipe, endpoint);
            ((IClientChannel)channel).OperationTimeout = new System.TimeSpan(0, 5, 0, 0, 0);

            var payload = channel.IsConversationFiled(BridgeUtil.ToString(conversationId));
            try
            {
                return BridgeUtil.FromString<bool>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch { }
            }
        }

        /// <summary>
        /// Sends the whole Guid list and the sequence id as two strings and decodes a single Guid
        /// from the reply.
        /// </summary>
        public System.Guid IsAlreadyFiled(List<System.Guid> conversationIds, long sequenceId)
        {
            var url = $"{OutlookBridgeConstants.URI}/{OutlookBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeOutlookBridgeActual>.CreateChannel(NewNamedPipe, endpoint);
            ((IClientChannel)channel).OperationTimeout = new System.TimeSpan(0, 5, 0, 0, 0);

            var payload = channel.IsAlreadyFiled(BridgeUtil.ToString(conversationIds), BridgeUtil.ToString(sequenceId));
            try
            {
                return BridgeUtil.FromString<System.Guid>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch {}
            }
        }

        /// <summary>
        /// Like IsAlreadyFiled without the conversation list: only the sequence id goes over, and
        /// the reply is decoded to a Guid.
        /// </summary>
        public System.Guid IsSequenceFiled(long sequenceId)
        {
            var url = $"{OutlookBridgeConstants.URI}/{OutlookBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeOutlookBridgeActual>.CreateChannel(NewNamedPipe, endpoint);
            ((IClientChannel)channel).OperationTimeout = new System.TimeSpan(0, 5, 0, 0, 0);

            var payload = channel.IsSequenceFiled(BridgeUtil.ToString(sequenceId));
            try
            {
                return BridgeUtil.FromString<System.Guid>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch {}
            }
        }

        /// <summary>
        /// Unlike GetUsers, this parameterless read sets the five-hour timeout; the reply decodes
        /// to an int-keyed dictionary.
        /// </summary>
        public Dictionary<int, string> GetRecentlyUsedCases()
        {
            var url = $"{OutlookBridgeConstants.URI}/{OutlookBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeOutlookBridgeActual>.CreateChannel(NewNamedPipe, endpoint);
            ((IClientChannel)channel).OperationTimeout = new System.TimeSpan(0, 5, 0, 0, 0);

            var payload = channel.GetRecentlyUsedCases();
            try
            {
                return BridgeUtil.FromString<Dictionary<int, string>>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch { }
            }
        }
        /// <summary>
        /// Nothing is read back from this call and its channel is closed after it; the
        /// AddinCostObject goes as the typed object, not through BridgeUtil.
        /// </summary>
        public void NewTimeEntry(ValvaTor.AddinCostObject properties)
        {
            var url = $"{OutlookBridgeConstants.URI}/{OutlookBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeOutlookBridgeActual>.CreateChannel(NewNamedPipe, endpoint);

            try
            {
                // Here the remote call sits inside the try, unlike the methods that decode a
                // reply, so the channel is closed even when the call throws.
                channel.NewTimeEntry(properties);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch { }
            }
        }

        /// <summary>
        /// Chooses which setting to read. "filing" reads the on-file task type, while "sending",
        /// any other text and null all reach the default branch and read the on-send key, so
        /// TaskTypeName("x") returns the on-send setting. No fallback is applied, and whatever
        /// GetConfigValue returns is passed on as is.
        /// </summary>
        public string TaskTypeName(string formatString)
        {
            switch (formatString)
            {
                case "filing":
                    return GetConfigValue("cms.cost.on.file.default.tasktype");
                case "sending":
                default:
                    return GetConfigValue("cms.cost.on.send.default.tasktype");
            }
        }
        public string TimeEntryFormatString(string formatString)
        {
            /*Call the Office Bridge's GetConfigValue and retrieve the time entry format string so the AddIn knows what cost text 
             * to show for a user when they file an email. For Outlook we have a format for normal filing, and for sent emails*/
            string formattedStr;
            // The argument only picks the setting, and anything other than "filing", null
            // included, is handled as "sending".
            switch (formatString)
            {
                case "filing":
                    // The ?. keeps a null setting null instead of throwing. Replace is ordinal and
                    // case-sensitive, so only the exact token [SenderName] becomes the {0}
                    // placeholder: a setting "Read mail from [SenderName]" yields "Read mail from
                    // {0}", ready for string.Format with the sender's name.
                    formattedStr = GetConfigValue("cms.outlook.default.costing.text")?.Replace("[SenderName]", "{0}");

                    // A null or an empty setting falls back to the built-in text. Replacing the
                    // token never produces an empty string, so the method never returns null or
                    // empty.
                    formattedStr = string.IsNullOrEmpty(formattedStr)
                        ? "Reviewing Email from {0}"
                        : formattedStr;
                    break;
                case "sending":
                default:

                    // Sent mail gets the same treatment with the token [RecipientName]. A setting
                    // without that token passes through with no placeholder, and string.Format
                    // then ignores the name argument.
                    formattedStr = GetConfigValue("cms.outlook.default.sending.text")?.Replace("[RecipientName]", "{0}");

                    formattedStr = string.IsNullOrEmpty(formattedStr)
                        ? "Email to  {0}"
                        : formattedStr;
                    break;
            }
            return formattedStr; 
        }

        /// <summary>
        /// Builds a new binding on every read, so each channel gets its own instance.
        /// </summary>
        public System.ServiceModel.NetNamedPipeBinding NewNamedPipe
        {
            get
            {
                var binding = new System.ServiceModel.NetNamedPipeBinding();
                // Mono's named-pipe transport carries only streamed messages; the host uses the same mode.
                binding.TransferMode = System.ServiceModel.TransferMode.Streamed;
                // The limits are raised to int.MaxValue (2,147,483,647). MaxStringContentLength
                // and MaxReceivedMessageSize matter most here, because each reply arrives as a
                // single string that can hold a whole serialized list.
                binding.MaxBufferPoolSize = int.MaxValue;
                binding.MaxReceivedMessageSize = int.MaxValue;
                binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                return binding;
            }
        }
    }

    /// <summary>
    /// Client side of the Word bridge contract, built the same way as the Outlook proxy but
    /// addressed through WordBridgeConstants and IOfficeWordBridgeActual.
    /// </summary>
    public class WordBridgeProxy : IOfficeWordBridge, IOfficeBridgeBase
    {
        /// <summary>
        /// Sets no OperationTimeout, so the call keeps the channel's default; the reply decodes to
        /// an int-keyed dictionary of strings.
        /// </summary>
        public Dictionary<int, string> GetDocumentStatuses()
        {
            var url = $"{WordBridgeConstants.URI}/{WordBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, endpoint);

            var payload = channel.GetDocumentStatuses();
            try
            {
                return BridgeUtil.FromString<Dictionary<int, string>>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch {}
            }
        }

        /// <summary>
        /// The document id goes over as a string from BridgeUtil.ToString; the reply decodes to a
        /// Tuple whose first item is a string and second an int.
        /// </summary>
        public System.Tuple<string, int> GetDocumentVersionTagAndStatus(int documentId)
        {
            var url = $"{WordBridgeConstants.URI}/{WordBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, endpoint);

            var payload = channel.GetDocumentVersionTagAndStatus(BridgeUtil.ToString(documentId));
            try
            {
                return BridgeUtil.FromString<System.Tuple<string, int>>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch {}
            }
        }
        /// <summary>
        /// Mirrors the Outlook SavePreferences, with no OperationTimeout set and the remote call
        /// made before the try.
        /// </summary>
        public bool SavePreferences(Dictionary<string,string> preferences)
        {
            var url = $"{WordBridgeConstants.URI}/{WordBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);
            
            var channel = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, endpoint);

            var payload = channel.SavePreferences(BridgeUtil.ToString(preferences));
            try
            {
                return BridgeUtil.FromString<bool>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch {}
            }
        }

        /// <summary>
        /// Unlike the Outlook ReadPreferences, this one sets the five-hour timeout before the call.
        /// </summary>
        public Dictionary<string, string> ReadPreferences()
        {
            var url = $"{WordBridgeConstants.URI}/{WordBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, endpoint);

            ((IClientChannel)channel).OperationTimeout = new System.TimeSpan(0, 5, 0, 0, 0);

            var payload = channel.ReadPreferences();
            try
            {
                return BridgeUtil.FromString<Dictionary<string,string>>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch {}
            }
        }

        public Dictionary<int, string> GetUsers()
        {
            var url = $"{WordBridgeConstants.URI}/{WordBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, endpoint);

            ((IClientChannel)channel).OperationTimeout = new System.TimeSpan(0, 5, 0, 0, 0);

            var payload = channel.GetUsers();
            try
            {
                return BridgeUtil.FromString<Dictionary<int, string>>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch {}
            }
        }

        /// <summary>
        /// Used by TimeEntryFormatString below; unlike the Outlook version, configuration reads
        /// here run under the five-hour timeout.
        /// </summary>
        public string GetConfigValue(string key)
        {
            var url = $"{WordBridgeConstants.URI}/{WordBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, endpoint);

            ((IClientChannel)channel).OperationTimeout = new System.TimeSpan(0, 5, 0, 0, 0);

            var payload = channel.GetConfigValue(key);
            try
            {
                return BridgeUtil.FromString<string>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch { }
            }
        }

        /// <summary>
        /// filename is passed by ref through to the remote operation, so a value the bridge sends
        /// back for it replaces the caller's variable when the call returns. documentId is
        /// serialized, while version, comment and the nullable status go as they are.
        /// </summary>
        public CheckinCheckoutResult Checkin(int documentId, ref string filename, string version, string comment, int? status)
        {
            var url = $"{WordBridgeConstants.URI}/{WordBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, endpoint);
            ((IClientChannel)channel).OperationTimeout = new System.TimeSpan(0, 5, 0, 0, 0);

            var payload = channel.Checkin(BridgeUtil.ToString(documentId), ref filename, version, comment, status);
            try
            {
                return BridgeUtil.FromString<CheckinCheckoutResult>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch { }
            }
        }
        /// <summary>
        /// activeFilename is only sent, while filename is a ref argument the bridge can update; the
        /// reply decodes to the same CheckinCheckoutResult type as Checkin.
        /// </summary>
        public CheckinCheckoutResult Checkout(int documentId, string activeFilename, ref string filename)
        {
            var url = $"{WordBridgeConstants.URI}/{WordBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, endpoint);
            ((IClientChannel)channel).OperationTimeout = new System.TimeSpan(0, 5, 0, 0, 0);

            var payload = channel.Checkout(BridgeUtil.ToString(documentId), activeFilename, ref filename);
            try
            {
                return BridgeUtil.FromString<CheckinCheckoutResult>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch { }
            }
        }
        /// <summary>
        /// Sends the id as a string and decodes the reply with FromString&lt;string&gt;, under the
        /// five-hour timeout.
        /// </summary>
        public string DownloadDocument(int documentId)
        {
            var url = $"{WordBridgeConstants.URI}/{WordBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, endpoint);
            ((IClientChannel)channel).OperationTimeout = new System.TimeSpan(0, 5, 0, 0, 0);

            var payload = channel.DownloadDocument(BridgeUtil.ToString(documentId));
            try
            {
                return BridgeUtil.FromString<string>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch { }
            }
        }

        /// <summary>
        /// data goes over unchanged as an already prepared string, and the reply decodes to a
        /// single Recommendation.
        /// </summary>
        public Recommendation GetRecommendation(string data)
        {
            var url = $"{WordBridgeConstants.URI}/{WordBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, endpoint);
            ((IClientChannel)channel).OperationTimeout = new System.TimeSpan(0, 5, 0, 0, 0);

            var payload = channel.GetRecommendation(data);
            try
            {
                return BridgeUtil.FromString<Recommendation>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch { }
            }
        }

        /// <summary>
        /// infoId and folderId are passed as plain ints rather than through BridgeUtil.ToString,
        /// and the reply is decoded as a list.
        /// </summary>
        public List<Recommendation> GetBestRecommendation(int infoId, int folderId)
        {
            var url = $"{WordBridgeConstants.URI}/{WordBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, endpoint);
            ((IClientChannel)channel).OperationTimeout = new System.TimeSpan(0, 5, 0, 0, 0);

            var payload = channel.GetBestRecommendation(infoId, folderId);
            try
            {
                return BridgeUtil.FromString<List<Recommendation>>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch { }
            }
        }

        /// <summary>
        /// Same request as GetRecommendation, but the reply is decoded as a list of recommendations
        /// rather than one.
        /// </summary>
        public List<Recommendation> GetRecommendations(string data)
        {
            var url = $"{WordBridgeConstants.URI}/{WordBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, endpoint);
            ((IClientChannel)channel).OperationTimeout = new System.TimeSpan(0, 5, 0, 0, 0);

            var payload = channel.GetRecommendations(data);
            try
            {
                return BridgeUtil.FromString<List<Recommendation>>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch { }
            }
        }

        /// <summary>
        /// filename is a ref argument, so a value the bridge returns for it replaces the caller's
        /// variable; the recommendation is serialized to a string before sending.
        /// </summary>
        public RecommendationFilingResult AcceptRecommendation(ref string filename, Recommendation recommendation)
        {
            var url = $"{WordBridgeConstants.URI}/{WordBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, endpoint);
            ((IClientChannel)channel).OperationTimeout = new System.TimeSpan(0, 5, 0, 0, 0);

            var payload = channel.AcceptRecommendation(ref filename, BridgeUtil.ToString(recommendation));
            try
            {
                return BridgeUtil.FromString<RecommendationFilingResult>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch { }
            }
        }

        public Dictionary<int, string> GetRecentlyUsedCases()
        {
            var url = $"{OutlookBridgeConstants.URI}/{OutlookBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeOutlookBridgeActual>.CreateChannel(NewNamedPipe, endpoint);
            ((IClientChannel)channel).OperationTimeout = new System.TimeSpan(0, 5, 0, 0, 0);

            var payload = channel.GetRecentlyUsedCases();
            try
            {
                return BridgeUtil.FromString<Dictionary<int, string>>(payload);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch { }
            }
        }
        /// <summary>
        /// As with the Outlook version, there is no reply to decode and the channel is closed
        /// after the call.
        /// </summary>
        public void NewTimeEntry(ValvaTor.AddinCostObject properties)
        {
            var url = $"{WordBridgeConstants.URI}/{WordBridgeConstants.PIPENAME}";
            var endpoint = new EndpointAddress(url);

            var channel = ChannelFactory<IOfficeWordBridgeActual>.CreateChannel(NewNamedPipe, endpoint);

            ((IClientChannel)channel).OperationTimeout = new System.TimeSpan(0, 5, 0, 0, 0);
            try
            {
                // As in the Outlook version, the call sits inside the try so the channel is always
                // closed, and here the five-hour timeout set above also applies.
                channel.NewTimeEntry(properties);
            }
            finally
            {
                try { ((IClientChannel)channel).Close(); } catch { }
            }
        }

        public string TimeEntryFormatString()
        {
            /*Call the Office Bridge's GetConfigValue and retrieve the time entry format string so the AddIn knows what cost text 
             * to show for a user when they have file a document in word.*/
            var formattedStr = GetConfigValue("cms.word.default.filing.text")?.Replace("[DocumentName]", "{0}");

            // Only the exact token [DocumentName] becomes {0}. A null or empty setting yields
            // "Drafting {0}", which string.Format with "report.docx" turns into "Drafting
            // report.docx".
            formattedStr = string.IsNullOrEmpty(formattedStr)
                ? "Drafting {0}"
                : formattedStr;

            return formattedStr;
        }

        /// <summary>
        /// A separate copy of the Outlook proxy's binding settings, so a change to one class's
        /// binding does not reach the other; a new binding is built on every read.
        /// </summary>
        public System.ServiceModel.NetNamedPipeBinding NewNamedPipe
        {
            get
            {
                var binding = new System.ServiceModel.NetNamedPipeBinding();
                // Mono's named-pipe transport carries only streamed messages; the host uses the same mode.
                binding.TransferMode = System.ServiceModel.TransferMode.Streamed;
                binding.MaxBufferPoolSize = int.MaxValue;
                binding.MaxReceivedMessageSize = int.MaxValue;
                binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                return binding;
            }
        }
    }
}
