using CMS.Business.OfficeAddIn;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Remoting.Util;
using CMS.Ui.User;
using CMS.Ui.Util;
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows.Forms;
using Interop = Microsoft.Office.Interop.Outlook;
using Timer = System.Timers.Timer;

namespace CMS.Ui.Outlook
{
    /// <summary>
    /// The desktop's side of the auto-filing email queue. An email that one user files to a case is
    /// queued by the server for every other active user; on each tick this processor takes the
    /// logged-on user's queue, marks that user's own copy of each email (found in their Outlook
    /// inbox by subject and sent date) with the case reference, and removes the entry from their
    /// queue. While Outlook cannot be reached nothing is taken off the queue.
    /// </summary>
    public class EmailQueueProcessor
    {
        private static EmailQueueProcessor instance = new EmailQueueProcessor();
        public static EmailQueueProcessor Instance { get { return instance; } }

        /// <summary>
        /// The queue is off unless the setting turns it on.
        /// </summary>
        public static bool Enabled
        {
            get { return CMSConfigurationSettings.GetConfigBoolean("cms.outlook.emailqueue.enabled", false); }
        }

        private Timer timer = new Timer();

        private EmailQueueProcessor()
        {
            timer.Interval = CMSConfigurationSettings.GetConfigInt("cms.outlook.emailqueue.timer.interval", 15000);
            timer.AutoReset = false;
            timer.Elapsed += new ElapsedEventHandler(OnTimerElapsed);
        }

        public void Start()
        {
            timer.Start();
        }

        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Timer ticks arrive on pool threads: the calls run as the logged-on user.
                UserLogonContext principal = new UserLogonContext(
                    new UserLogonIdentity(Authentication.Instance.LoggedOnUser.Name,
                        UserSessionProxy.Instance.SessionId, Authentication.Instance.LoggedOnUser.ID), new string[] { },
                    Application.ProductName);
                using (new UserImpersonationContext(principal))
                {
                    Process(SessionResolver.Resolve<IOutlookAddInMgmtSession>("OutlookAddInMgmtSession"), principal.UserId);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                timer.Start();
            }
        }

        /// <summary>
        /// Takes the user's queue. Each entry is removed once Outlook has been searched for it, found
        /// or not (the queue holds every other active user, most of whom never received the email);
        /// when Outlook cannot be started the whole queue stays for the next tick.
        /// </summary>
        public void Process(IOutlookAddInMgmtSession session, int userId)
        {
            List<Tuple<string, string, DateTime, int>> queue = session.GetUserQueue(userId);
            if (queue == null || queue.Count == 0)
            {
                return;
            }

            Interop.MAPIFolder inbox;
            try
            {
                inbox = new Interop.Application().GetNamespace("mapi").GetDefaultFolder(Interop.OlDefaultFolders.olFolderInbox);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.WarnFormat("Email queue: Outlook is not available ({0}); {1} email(s) stay queued", ex.Message, queue.Count);
                return;
            }

            foreach (Tuple<string, string, DateTime, int> item in queue)
            {
                try
                {
                    Interop.Items items = inbox.Items;
                    object found = items.Find(string.Format("[Subject] = '{0}'", item.Item1.Replace("'", "''")));
                    while (found != null)
                    {
                        Interop.MailItem mail = found as Interop.MailItem;
                        if (mail != null && Math.Abs((mail.SentOn - item.Item3).TotalSeconds) < 1)
                        {
                            mail.Categories = string.IsNullOrEmpty(mail.Categories) ? item.Item2 : mail.Categories + ", " + item.Item2;
                            mail.Save();
                            CMSLogger.Logger.InfoFormat("Email queue: '{0}' marked as filed to {1}", item.Item1, item.Item2);
                            break;
                        }
                        found = items.FindNext();
                    }
                    session.DeleteFromEmailQueue(item.Item4, userId);
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
        }
    }
}
