/*
 * Distributes XtraReport documents by exporting each to a temporary PDF and emailing it through
 * the messaging service. Recipients come from configuration, from item arguments, or from the
 * acting or responsible person of the item's matters or client. A run starts with Start, which
 * creates fresh recipient caches and, when collating, a per-recipient attachment list.
 * DistributeItem is then called per item and either sends at once or adds the PDF to that list,
 * and Complete sends one message per collated recipient. EventManager separately polls the server
 * for events on one thread and republishes them as CompositeUI event topics on another, through a
 * monitor-guarded queue.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Mail;
using System.Net.Mime;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.BusinessCore.Library.Expressions;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Domain.Constants.BusinessCore;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.Infrastructure.Security;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Common.Logging;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Module.Constants;
using System.Threading;
using IConfigurationService = LANBEREX.WebService.ServiceContracts.IConfigurationService;

namespace LANBEREX.SmartClient.BusinessCore.Services
{
    /// <summary>
    /// Implements the Email PDF channel. The fields below live for one Start/Complete run, and
    /// Start must run first because DistributeItem and GetEmail use the caches it creates without
    /// checking them.
    /// </summary>
    public class EmailPdfDistributor : IDistributor
    {
        #region Fields

        private static readonly ILog Log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Replaced on every DistributeItem call and read later by SendMessage for the default
        /// subject and body, including from Complete, which therefore uses whatever configuration
        /// the last item set.
        /// </summary>
        private EmailPdfDistributorConfig _config;
        /// <summary>
        /// Caches resolved address strings by matter ID for the current run, so items sharing a
        /// matter query the server only once; emptied by Complete.
        /// </summary>
        private ConcurrentDictionary<long, string> _matterRecipientMap;
        /// <summary>
        /// Same cache keyed by client ID, kept apart from the matter cache so a client ID equal to
        /// some matter ID can't return that matter's addresses.
        /// </summary>
        private ConcurrentDictionary<long, string> _clientRecipientMap;
        /// <summary>
        /// Maps a resolved recipient string to the PDFs waiting for one combined message; null when
        /// the run isn't collating.
        /// </summary>
        private ConcurrentDictionary<string, List<Attachment>> _collation;

        #endregion

        #region Properties

        /// <summary>
        /// Injected by CompositeUI; SendMessage hands each built message to it.
        /// </summary>
        [ServiceDependency]
        public IMessagingService MessagingService { get; set; }

        /// <summary>
        /// Injected; GetMatterRecipient queries it page by page for matters matching a search.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        /// <summary>
        /// Turns the service's matter results into Matter entities so the person expressions can be
        /// applied.
        /// </summary>
        [ServiceDependency]
        public IEntityTranslatorService Translator { get; set; }

        [ServiceDependency]
        public IConfigurationService ConfigurationService { get; set; }

        public bool IsStandard
        {
            get { return true; }
        }

        public string ChannelName
        {
            get { return "Email PDF"; }
        }

        public string QuickDistributionChannelName
        {
            get { return "Email PDF to Me"; }
        }

        /// <summary>
        /// No shortcut, tooltip or images are supplied for this channel.
        /// </summary>
        public BarShortcut ShortcutKey
        {
            get { return null; }
        }

        public SuperToolTipSetupArgs ToolTipArgs
        {
            get { return null; }
        }

        public Bitmap Glyph
        {
            get { return null; }
        }

        public Bitmap LargeGlyph
        {
            get { return null; }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Adds a new configuration view as a smart part of the given work item and initialises it
        /// from args before returning it as the config UI.
        /// </summary>
        public IDistributorConfigUI CreateConfigUI(WorkItem workItem, IDictionary<string, object> args)
        {
            EmailPdfDistributorConfigView view = workItem.SmartParts.AddNew<EmailPdfDistributorConfigView>();
            view.InitView(args);
            return view;
        }

        /// <summary>
        /// Rebuilds settings from the string SaveToString produced; a null or blank string gives
        /// default settings.
        /// </summary>
        public IDistributorConfig CreateConfig(string data)
        {
            return new EmailPdfDistributorConfig(data);
        }

        public Control CreateInstructionUI(IDistributableItem item, WorkItem workItem)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Only XtraReport and its subclasses qualify, matching the cast DistributeItem applies to
        /// the distributable.
        /// </summary>
        public bool CanDistribute(Type type)
        {
            return typeof(XtraReport).IsAssignableFrom(type);
        }

        /// <summary>
        /// Every item is accepted once its type qualifies.
        /// </summary>
        public bool CanDistribute(IDistributableItem item, IDictionary<string, object> args)
        {
            return true;
        }

        /// <summary>
        /// Exports the report, resolves To, CC and BCC, then sends or collates the PDF. Any
        /// exception, including one rethrown by SendMessage or a failed cast of the config or
        /// distributable, becomes an unsuccessful result carrying the exception message, so callers
        /// get a result rather than an exception.
        /// </summary>
        public ChannelDistributionResult DistributeItem(IDistributableItem distributable, IDistributorConfig config)
        {
            try
            {
                _config = (EmailPdfDistributorConfig) config;

                XtraReport report = (XtraReport) distributable.Distributable;

                // A new random folder per item lets the file be named after the readable title
                // without two items with the same title overwriting each other.
                string pdfPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                if (!Directory.Exists(pdfPath))
                {
                    Directory.CreateDirectory(pdfPath);
                }
                string title = distributable.DistributionArgs[DistributionItemArgKey.DistributableTitle].ToString();
                char[] invalidChars = Path.GetInvalidFileNameChars();
                // Strips characters not allowed in file names; for example a title "Q1/Q2 Summary"
                // becomes "Q1Q2 Summary", giving the file "Q1Q2 Summary.pdf".
                title = new string(title.Where(c => !invalidChars.Contains(c)).ToArray());
                pdfPath = Path.Combine(pdfPath, title + ".pdf");
                // The stream is closed before the Attachment below opens the same file again.
                using (FileStream fs = new FileStream(pdfPath, FileMode.Create))
                {
                    report.ExportToPdf(fs);
                }

                // The main recipient is required: a null or empty address ends the item as a
                // failure before anything is sent or collated.
                string recipient = GetEmail(distributable, _config.Recipient, _config.RecipientAddresses);
                if (string.IsNullOrEmpty(recipient))
                {
                    Log.InfoFormat("Cannot find {0} email address for distributable {1}", _config.Recipient, title);
                    return
                        new ChannelDistributionResult(false,
                                                      string.Format("Cannot find {0} email address for distributable {1}", _config.Recipient,
                                                                    title));
                }

                // CC and BCC are resolved only when configured and may still come back null or
                // empty.
                string cc = !_config.CcRecipient.HasValue ? null : GetEmail(distributable, _config.CcRecipient.Value, _config.CcRecipientAddresses);
                string bcc = !_config.BccRecipient.HasValue ? null : GetEmail(distributable, _config.BccRecipient.Value, _config.BccRecipientAddresses);

                // The item summary, if any, becomes the subject when sending immediately; null
                // falls back to the configured subject.
                string summary = distributable.DistributionArgs.GetValueOrDefault(DistributionItemArgKey.DistributableItemSummary) as string;

                // Picks what the message is filed against: a non-null matter ID gives "Matter",
                // otherwise a present client ID gives "Client", otherwise -1 with an empty type.
                string entityType = "Matter";
                object matterIdObj;
                distributable.DistributionArgs.TryGetValue(DistributionItemArgKey.MatterID, out matterIdObj);
                if (matterIdObj == null)
                {
                    if (distributable.DistributionArgs.TryGetValue(DistributionItemArgKey.ClientID, out matterIdObj))
                    {
                        entityType = "Client";
                    } 
                    else
                    {
                        matterIdObj = -1;
                        entityType = string.Empty;
                    }
                }
                int matterID;
                // The return value is ignored, so a value that isn't an int leaves matterID at 0;
                // for example a long 5000000000 fails to parse and gives 0, while the fallback -1
                // parses to -1.
                int.TryParse(matterIdObj.ToString(), out matterID);

                // Uses the item's function argument when present, otherwise the name of the
                // General member.
                string function = distributable.DistributionArgs.ContainsKey(DistributionItemArgKey.Function)
                    ? distributable.DistributionArgs[DistributionItemArgKey.Function].ToString()
                    : Enum.GetName(typeof (SMTPConfig.Functions), SMTPConfig.Functions.General);

                // The Attachment opens the PDF file; SendMessage later reads its content stream
                // into bytes.
                var attachment = new Attachment(pdfPath, new ContentType("application/pdf"));

                Log.Info("Sending email to " + recipient + "; CC " + cc + "; BCC: " + bcc);
                if (_config.CollateItems)
                {
                    // Collation is keyed on the exact recipient string, so items resolving to the
                    // same address list share one message; their CC, BCC, summary and filing data
                    // aren't carried into it.
                    _collation.GetOrAdd(recipient, _ => new List<Attachment>()).Add(attachment);
                }
                else
                {
                    // Sends now; only a Failed status turns into a failed result, so any other
                    // status counts as success.
                    MessageStatusInfo statusInfo = SendMessage(recipient, cc, bcc, summary, null, entityType, matterID, function,
                                                               attachment);
                    if (MessageStatus.Failed == statusInfo.Status)
                    {
                        return new ChannelDistributionResult(false, statusInfo.StatusMessage);
                    }
                }

                return new ChannelDistributionResult();
            }
            catch (Exception e)
            {
                return new ChannelDistributionResult(false, e.Message);
            }
        }

        /// <summary>
        /// Resolves one address string for a recipient kind. ItemSpecific reads the item's
        /// EmailAddress argument, the acting and responsible person kinds look up matter or client
        /// data, and any other kind returns the configured specificEmail. The result is null when
        /// the needed argument is absent.
        /// </summary>
        private string GetEmail(IDistributableItem distributable, EmailPdfDistributorRecipient recipient, string specificEmail)
        {
            string result = null;

            Expression<Func<Matter, Employee>> personExpr = null;
            if (EmailPdfDistributorRecipient.ActingPerson == recipient)
            {
                personExpr = MatterExpressions.ActingPerson();
            }
            else if (EmailPdfDistributorRecipient.ResponsiblePerson == recipient)
            {
                personExpr = MatterExpressions.ResponsiblePerson();
            }
            else if (EmailPdfDistributorRecipient.ItemSpecific == recipient)
            {
                object emailObj;
                if (distributable.DistributionArgs.TryGetValue(DistributionItemArgKey.EmailAddress, out emailObj))
                {
                    result = (string)emailObj;
                }
            }
            else
            {
                result = specificEmail;
            }

            // For person kinds the arguments are tried in the order MatterID, MatterIDs, ClientID;
            // the first one present wins, and with none the result stays null.
            if (personExpr != null)
            {
                object matterIdObj;
                if (distributable.DistributionArgs.TryGetValue(DistributionItemArgKey.MatterID, out matterIdObj))
                {
                    // The unboxing cast needs a boxed long; any other type throws, which
                    // DistributeItem reports as a failed item.
                    var matterId = (long) matterIdObj;
                    result = _matterRecipientMap.GetOrAdd(matterId,
                                                          id =>
                                                          GetMatterRecipient(new MatterSearchCriteria() {MatterID = id},
                                                                             personExpr));
                }
                else if (distributable.DistributionArgs.TryGetValue(DistributionItemArgKey.MatterIDs, out matterIdObj))
                {
                    // Each matter is resolved and cached separately, then repeated strings are
                    // dropped before joining; for example, matters 7, 8 and 9 giving "a@x", "b@y"
                    // and "a@x" yield "a@x, b@y".
                    var matterIds = (long[])matterIdObj;

                    result = string.Join(", ",
                                         matterIds.Select(matterId =>
                                                          _matterRecipientMap.GetOrAdd(matterId,
                                                                                       id =>
                                                                                       GetMatterRecipient(
                                                                                           new MatterSearchCriteria()
                                                                                               {MatterID = matterId},
                                                                                           personExpr))).Distinct().ToArray());
                }
                else if (distributable.DistributionArgs.TryGetValue(DistributionItemArgKey.ClientID, out matterIdObj))
                {
                    var clientId = (long)matterIdObj;
                    // The search covers every matter of the client, and the joined result is
                    // cached under the client ID.
                    result = _clientRecipientMap.GetOrAdd(clientId, id => GetMatterRecipient(new MatterSearchCriteria() {ClientID = clientId}, personExpr));
                }
            }

            return result;
        }

        /// <summary>
        /// Pages through every matter matching the criteria, translates each to a Matter, and
        /// evaluates personExpr to pick the employee. It takes that employee's primary email, or
        /// null for a matter without that person. Duplicates are removed ignoring case before
        /// joining with ", ", so "A@x" and "a@x" count once and the first spelling is kept.
        /// </summary>
        private string GetMatterRecipient(MatterSearchCriteria criteria, Expression<Func<Matter, Employee>> personExpr)
        {
            string[] recipients = new PagedEnumerable<string>(page => PagedListBuilder.Build(
                BusinessCoreService.FindMattersByCriteriaSet(criteria, page).Results,
                                                                                             (ma =>
                                                                                              {
                                                                                                  Matter matter =
                                                                                                      Translator.Translate
                                                                                                          <Matter>(ma);
                                                                                                  Employee employee =
                                                                                                      personExpr.Invoke
                                                                                                          (matter);
                                                                                                  return employee != null
                                                                                                             ? employee
                                                                                                                   .Entity
                                                                                                                   .PrimaryEmail
                                                                                                             : null;
                                                                                              }))).ToArray();
            return string.Join(", ", recipients.Distinct(StringComparer.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Begins a run with empty recipient caches. Collation is switched on for the whole run
        /// only if the config passed here asks for it, and DistributeItem adds to the dictionary
        /// created here.
        /// </summary>
        public void Start(IDistributorConfig config)
        {
            _matterRecipientMap = new ConcurrentDictionary<long, string>();
            _clientRecipientMap = new ConcurrentDictionary<long, string>();
            if (((EmailPdfDistributorConfig)config).CollateItems)
            {
                _collation = new ConcurrentDictionary<string, List<Attachment>>();
            }
            else
            {
                _collation = null;
            }
        }

        /// <summary>
        /// Ends a run. When collating, it sends one message per recipient with all of that
        /// recipient's PDFs, using the General function, the configured subject and body, no CC or
        /// BCC, and no filing target. Without collation it returns before clearing the caches. An
        /// exception from SendMessage propagates to the caller and skips the remaining sends.
        /// </summary>
        public void Complete()
        {
            if (_collation == null)
            {
                return;
            }

            string function = Enum.GetName(typeof (SMTPConfig.Functions), SMTPConfig.Functions.General);
            foreach (var collation in _collation)
            {
                // Null subject and body make SendMessage fall back to _config, and the null
                // objectId becomes -1.
                SendMessage(collation.Key, null, null, null, null, null, null, function, collation.Value.ToArray());
            }

            //clear stuff
            _clientRecipientMap.Clear();
            _matterRecipientMap.Clear();
        }

        /// <summary>
        /// Builds the messaging service's message, filling subject and body from _config when they
        /// are null, and converts each Attachment to a name plus a byte copy of its stream.
        /// Failures are logged with the recipients and rethrown to the caller.
        /// </summary>
        private MessageStatusInfo SendMessage(string recipients, string cc, string bcc, string subject, string body, string entityType, int? objectId,
                                              string function, params Attachment[] attachments)
        {
            try
            {
                // CC and BCC are always one-element arrays, holding null when nothing was
                // resolved.
                var message = new EMailMessage()
                                  {
                                      To = new[] {recipients},
                                      CC = new[] {cc},
                                      BCC = new[] {bcc},
                                      Subject = subject ?? _config.Subject,
                                      Body = body ?? _config.Body,
                                      FileToObjectType = entityType,
                                      FileToID = objectId ?? -1,
                                      SourceSystem = "Accounts",
                                      Function = function
                                  };

                //Add attachment(s)
                if (attachments != null && attachments.Length > 0)
                {
                    // Each stream is read with one Read call into a buffer sized from the stream's
                    // Length.
                    message.Attachments = attachments.Select(a =>
                                                                 {
                                                                     //Get a byte[] for the message attachments
                                                                     byte[] data = new byte[a.ContentStream.Length];
                                                                     a.ContentStream.Read(data, 0, data.Length);

                                                                     //Construct the LANBEREX EMailMessageAttachment
                                                                     return new EMailMessageAttachment()
                                                                                {Name = a.Name, Content = data};
                                                                 }).ToList();
                }

                //Send the message
                MessageStatusInfo messageStatus = MessagingService.SendMail(message);

                Log.DebugFormat("Sent e-mail to {0}", recipients);
                return messageStatus;
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Failed to send e-mail to {0}", e, recipients);
                throw;
            }
        }
        #endregion
    }

    /// <summary>
    /// Settings for the Email PDF channel, persisted as a data-contract string through
    /// SerializationUtils.
    /// </summary>
    [DataContract]
    public class EmailPdfDistributorConfig : IDistributorConfig
    {
        #region Ctor / Dtor

        /// <summary>
        /// A non-blank value is deserialized into a temporary instance whose members are copied
        /// onto this one. Null or whitespace leaves the defaults: no CC or BCC, no collation, and
        /// null subject and body.
        /// </summary>
        public EmailPdfDistributorConfig(string value = null)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                EmailPdfDistributorConfig config = SerializationUtils.GetObject<EmailPdfDistributorConfig>(value);
                Recipient = config.Recipient;
                RecipientAddresses = config.RecipientAddresses;
                CollateItems = config.CollateItems;
                Subject = config.Subject;
                Body = config.Body;
                CcRecipient = config.CcRecipient;
                CcRecipientAddresses = config.CcRecipientAddresses;
                BccRecipient = config.BccRecipient;
                BccRecipientAddresses = config.BccRecipientAddresses;
            }
        }

        #endregion

        #region IDistributorConfig implementation

        /// <summary>
        /// Produces the string that this type's constructor and CreateConfig read back.
        /// </summary>
        public string SaveToString()
        {
            return SerializationUtils.GetString(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Kind of main recipient; RecipientAddresses is used only for kinds that GetEmail doesn't
        /// resolve itself.
        /// </summary>
        [DataMember]
        public EmailPdfDistributorRecipient Recipient { get; set; }

        [DataMember]
        public string RecipientAddresses { get; set; }

        /// <summary>
        /// Null means no CC is resolved; a value picks a kind that is resolved the same way as
        /// Recipient.
        /// </summary>
        [DataMember]
        public EmailPdfDistributorRecipient? CcRecipient { get; set; }

        [DataMember]
        public string CcRecipientAddresses { get; set; }

        [DataMember]
        public EmailPdfDistributorRecipient? BccRecipient { get; set; }

        [DataMember]
        public string BccRecipientAddresses { get; set; }

        /// <summary>
        /// Read by Start to decide whether a run gathers PDFs per recipient instead of sending each
        /// one at once.
        /// </summary>
        [DataMember]
        public bool CollateItems { get; set; }

        /// <summary>
        /// Used when an item has no summary and for every collated message; Body is used for every
        /// message, since both SendMessage calls pass a null body.
        /// </summary>
        [DataMember]
        public string Subject { get; set; }

        [DataMember]
        public string Body { get; set; }

        #endregion
    }

    /// <summary>
    /// Relays server events into the client. RunEventPump polls the server and enqueues events,
    /// while RunEventSink dequeues them and fires CompositeUI event topics; both threads share the
    /// queue, the stop flag and the monitor. Start must come before Stop, which uses the threads
    /// Start creates.
    /// </summary>
    internal class EventManager
    {
        #region Fields

        private static readonly ILog Log = LogManager.GetLogger(typeof (EventManager));
        /// <summary>
        /// Upper bound on how long Stop waits for both threads to finish before aborting them.
        /// </summary>
        private const int WaitForExitTimeoutSeconds = 5;
        /// <summary>
        /// Default poll interval of 30 seconds, replaced in Start by the stored
        /// PollingTimerSettings value when one exists.
        /// </summary>
        private int EventPollingIntervalSeconds = 30;
        private readonly Random random = new Random();
        /// <summary>
        /// Lock and signal for the queue: the pump pulses it after each enqueue, and Stop pulses
        /// all waiters so the sink sees stopRequested.
        /// </summary>
        private readonly object monitor = new object();
        private Queue<Event> events = null;
        private Thread pumpThread = null;
        private Thread sinkThread = null;
        private bool stopRequested = false;

        #endregion

        #region Dependencies

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IConfigurationService ConfigurationService { get; set; }

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the global polling settings. When none exist, a default PollingTimerConfig is
        /// saved and the 30-second default is kept; a setting without data also keeps the default.
        /// The queue is created before either thread starts because both threads use it, and each
        /// thread copies the caller's UI culture.
        /// </summary>
        public void Start()
        {
            //Load the polling timer configuration settings
            ConfigurationSetting configSetting = ConfigurationService.GetConfig(ConfigScopeType.Global, "PollingTimerSettings", "Global", null);
            if (configSetting == null)
            {
                //Save the default setting instance
                ConfigurationService.SaveConfig(ConfigScopeType.Global, "PollingTimerSettings", "Global", new PollingTimerConfig().Pack());
            }
            else if (configSetting.ConfigData != null)
            {
                //Unpack the configuration setting
                PollingTimerConfig pollingTimerConfig = configSetting.ConfigData.Unpack<PollingTimerConfig>();
                EventPollingIntervalSeconds = pollingTimerConfig.EventPollingIntervalSeconds;
            }
        
            events = new Queue<Event>();
            pumpThread = new Thread(() => RunEventPump()) { Name = "EventManager Pump" };
            pumpThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            pumpThread.Start();
            sinkThread = new Thread(() => RunEventSink()) { Name = "EventManager Sink" };
            sinkThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            sinkThread.Start();
        }

        /// <summary>
        /// Sets the stop flag under the lock, wakes all waiters, then waits up to five seconds for
        /// both threads to stop. Monitor.Wait with a 100 ms timeout releases the lock between
        /// checks so the sink can take it and return. Threads still running afterwards are aborted,
        /// and any exception from that is swallowed.
        /// </summary>
        public void Stop()
        {
            try
            {
                Monitor.Enter(monitor);
                stopRequested = true;
                Monitor.PulseAll(monitor);

                // Give threads a chance to stop
                DateTime waitUntil = DateTime.Now.AddSeconds(WaitForExitTimeoutSeconds);
                while ((pumpThread.ThreadState != ThreadState.Stopped || sinkThread.ThreadState != ThreadState.Stopped)
                       && DateTime.Now < waitUntil)
                {
                    Monitor.Wait(monitor, 100);
                }
            }
            finally
            {
                Monitor.Exit(monitor);
            }

            // Kill threads if still alive
            try
            {
                if (pumpThread.ThreadState != ThreadState.Stopped)
                {
                    pumpThread.Abort();
                }
            }
            catch {
                
            }
            try
            {
                if (sinkThread.ThreadState != ThreadState.Stopped)
                {
                    sinkThread.Abort();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// After an initial five-second delay, polls every EventPollingIntervalSeconds for
        /// job-completed and user-message events created since the last successful poll and not
        /// raised by the current user. lastPolltime advances only after a poll succeeds, so the
        /// next poll covers the window of a failed one.
        /// </summary>
        private void RunEventPump()
        {
            DateTime? lastPolltime = DateTime.Now;
            Thread.Sleep(5000);
            while (true)
            {
                try
                {
                    // Get new events from server since last poll
                    BDIdentity identity = BDIdentity.GetCurrent();
                    EventCriteria eventCriteria = new EventCriteria
                                                      {
                                                          MinCreateTime = lastPolltime,
                                                          MaxEventTime = DateTime.Now,
                                                          EventTypes =
                                                              new[]
                                                                  {
                                                                      EventTypes.JobCompleted, EventTypes.UserMessage
                                                                  },
                                                          ExceptUserID = identity == null ? null : identity.UserID
                                                      };
                    // Results are translated and materialized before any locking; each event is
                    // then enqueued under the lock with a Pulse so a waiting sink wakes.
                    foreach (
                        Event evt in
                            BusinessCoreService.FindEvents(eventCriteria).Select(
                                ea => EntityTranslatorService.Translate<Event>(ea)).ToArray())
                    {
                        // Add new events to queue
                        Monitor.Enter(monitor);
                        try
                        {
                            events.Enqueue(evt);
                            Monitor.Pulse(monitor);
                        }
                        finally
                        {
                            Monitor.Exit(monitor);
                        }
                    }

                    lastPolltime = DateTime.Now;
                }
                catch (Exception e)
                {
                    Log.Error("Error polling events from server.", e);
                }

                // The pause is spent in 50 ms sleeps that check stopRequested. This is the only
                // place the pump ends, so Stop takes effect within about 50 ms during a pause but
                // not during a server call.
                DateTime pauseUntil = DateTime.Now.AddSeconds(EventPollingIntervalSeconds);
                while (DateTime.Now < pauseUntil)
                {
                    if (stopRequested)
                    {
                        return;
                    }
                    Thread.Sleep(50);
                }
            }
        }

        /// <summary>
        /// Takes events one at a time and fires them outside the lock, so slow subscribers don't
        /// block the pump from enqueueing.
        /// </summary>
        private void RunEventSink()
        {
            while (true)
            {
                Event evt;
                try
                {
                    // Take top event from queue
                    Monitor.Enter(monitor);
                    // Waits in a loop because a wake doesn't guarantee an item. stopRequested is
                    // checked only after a wake while the queue is empty, so queued events keep
                    // being handled until the queue runs dry.
                    while (events.Count == 0)
                    {
                        Monitor.Wait(monitor);

                        if (stopRequested)
                        {
                            return;
                        }
                    }

                    evt = events.Dequeue();
                }
                finally
                {
                    Monitor.Exit(monitor);
                }

                // Events whose topic name the work item doesn't know are dropped without logging.
                try
                {
                    // translate
                    if (WorkItem.EventTopics.Contains(evt.EventTopicName))
                    {
                        EventTopic eventTopic = WorkItem.EventTopics[evt.EventTopicName];
                        EventArgs args = EventArgs.Empty;
                        // When present, EventData is Base64 of a serialized EventArgs; otherwise
                        // subscribers receive EventArgs.Empty.
                        if (!string.IsNullOrWhiteSpace(evt.EventData))
                        {
                            args =
                                (EventArgs)
                                SerializationUtils.GetObjectFromBytes(Convert.FromBase64String(evt.EventData));
                        }
                        // Fires globally with this manager as sender; any exception here or while
                        // decoding is logged, and the loop moves on to the next event.
                        eventTopic.Fire(this, args, null, PublicationScope.Global);
                    }
                }
                catch (Exception e)
                {
                    Log.Error(string.Format("Error firing event {0} from server.", evt.EventTopicName), e);
                }
            }
        }

        #endregion
    }
}
