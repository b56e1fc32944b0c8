/*
 * Exposes reminder ("task") records to the case activity digest through the AActivitySource
 * contract. For a descriptor, it gathers reminder ids with their dates, skipping descriptors the
 * logged-on user lacks permission for. A client descriptor also covers the client's cases when
 * matter activities are visible. It then loads ReminderInfo objects for chosen ids and wraps each
 * in an ActivityInfo tagged with the descriptor it was found under. It also supplies menu
 * commands, opens the reminder wizard on the MDI parent's thread, and sets or removes follow-ups,
 * publishing an UPDATE notification under the reminder class when the business call succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.FollowUp;
using CMS.Business.Notification;
using CMS.Business.Reminder;
using CMS.Business.User;
using CMS.Business.Util;

using CMS.Ui.Desktop;
using CMS.Ui.Diary.Beta.Features.MenuCommands;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;

using CMS.Util;
using CMS.Ui.Notification;
using CMS.Ui.FollowUp;

namespace CMS.Ui.Case.Digest
{
    public class TaskActivitySource: AActivitySource
    {
        private static string NAME = "Tasks";

        public TaskActivitySource(): base(NAME, "oe.task") {}

        public override string NotifyClass
        {
            get { return CMS.Business.Notification.NotificationClass.REMINDER.GetDescription(); }
        }

        public override Boolean Supports(IDDInfoDescriptor infoDes)
        {
            // Every descriptor type is accepted, so this source is never filtered out by
            // descriptor.
            return true;
        }

        public override Boolean IsSource(IInfo info)
        {
            return info is ReminderInfo;
        }

        public override bool HasInfo(IInfo info, int infoId)
        {
            ReminderInfo task = info as ReminderInfo;
            if (task == null || task.Info == null)
                return false;

            // When a reminder is linked to a document, its linked ID is a document ID. The
            // document is loaded so that a query by either its InfoID or its FSID finds the
            // reminder.
            if(task.Info is DocumentInfoDescriptor)
            {
                IDocumentInfo doc = BusinessAdapter.Instance.Document.GetDocument(task.Info.ID, null);
                if (doc == null)
                    return false;
                return doc.InfoID == infoId || doc.FSID == infoId;
            }

            return task.Info.ID == infoId;
        }

        public override bool Matches(IInfo infoA, IInfo infoB)
        {
            // Only IDs are compared, so two infos of different types with equal IDs count as a
            // match.
            return infoA.ID == infoB.ID;
        }

        public override Dictionary<int, Tuple<DateTime, IDDInfoDescriptor>> GetObjects(IDDInfoDescriptor infoDes, bool isMatterViewActivitiesVisible)
        {
            List<IDDInfoDescriptor> validDescriptors = new List<IDDInfoDescriptor>();
            validDescriptors.Add(infoDes);
            if (infoDes is IClientInfoDescriptor)
            {
                // The client's cases are added only when the flag is set. Otherwise a client
                // descriptor yields only reminders attached directly to the client.
                if (isMatterViewActivitiesVisible)
                    validDescriptors.AddRange(DDCaseMgmtSession.Session.GetCaseDescriptorsByClientID(infoDes.ID));
            }
           
            Dictionary<int, Tuple<DateTime, IDDInfoDescriptor>> activityItemWithInfo = new Dictionary<int, Tuple<DateTime, IDDInfoDescriptor>>();
           
            Dictionary<int, DateTime> activityItems;
            foreach (IDDInfoDescriptor info in validDescriptors)
            {
                // A descriptor without permission contributes no items, while the rest are still
                // collected.
                if (!BusinessAdapter.Instance.Security.HasPermission(Authentication.Instance.LoggedOnUser.ID, info))
                {
                    continue;
                }

                activityItems = BusinessAdapter.Instance.Reminder.GetActivityItems(info);
                // Each entry records the descriptor it came from, which GetObjects(List) later
                // passes on as ActiveItemDescriptor.Item2. Dictionary.Add throws ArgumentException
                // if the same reminder id is returned under two descriptors.
                activityItems.ToList().ForEach(x => activityItemWithInfo.Add(x.Key, new Tuple<DateTime, IDDInfoDescriptor>(x.Value, info)));
            }
            return activityItemWithInfo;
        }

        public override List<ActivityInfo> GetObjects(List<ActivityItem> ids)
        {
            List<ActivityInfo> result = new List<ActivityInfo>();

            // All ids are fetched in one business call, rather than one call per item.
            foreach (ReminderInfo info in BusinessAdapter.Instance.Reminder.GetActivityItems(ids.Select(x => x.Id)?.ToList()))
            {
                // Each reminder is paired with the descriptor of the first ActivityItem carrying
                // its ID, or null when there is none, so the descriptor may be absent.
                result.Add(MakeActivity(info, ids.Where(x => x.Id == info.ID)
                                                            .FirstOrDefault()?.ActiveItemDescriptor?.Item2));
            }

            return result;
        }

        public override ArrayList GetFollowUps(IUserInfo userInfo, DateTime start, DateTime end)
        {
            ArrayList reminders = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.Reminder.GetFollowUps(userInfo, start, end));
            ArrayList result = new ArrayList(reminders.Count);

            foreach (ReminderInfo info in reminders)
            {
                result.Add(MakeActivity(info));
            }

            return result;
        }

        public override ActivityInfo MakeActivity(IInfo info, IDDInfoDescriptor infoDescriptor = null)
        {
            ReminderInfo x = info as ReminderInfo;
            if (x == null)
                return null;

            // The result uses the shared task image and the ID of the reminder's ToUser.
            // Non-reminder infos give null.
            return new ActivityInfo(x, x.Subject, x.When, this, CMSImageList.Instance.Task, x.ToUser.ID, infoDescriptor);
        }

        public override Dictionary<string, string> GetDisplayProperties(IInfo info)
        {
            ReminderInfo x = info as ReminderInfo;
            if (x == null)
                return null;
            else
                return x.DisplayProperties;
        }

        public override string GetSubject(IInfo info)
        {
            ReminderInfo x = info as ReminderInfo;
            // Unlike the neighbouring getters, this one returns an empty string instead of null
            // for non-reminders.
            if (x == null)
                return string.Empty;
            else
                return x.Subject;
        }

        public override string GetMessage(IInfo info)
        { 
            ReminderInfo x = info as ReminderInfo;
            if (x == null)
                return null;
            else
                return x.MessageBody;
        }

        public override CMSMenuCommand GetNewMenuCommand(IDDInfoDescriptor infoDes)
        {
            return new CreateTaskMenuCommand(infoDes);
        }

        public override ArrayList GetMenuCommands(IInfo info, IDDInfoDescriptor infoDes)
        {
            ReminderInfo task = info as ReminderInfo;
            // Non-reminders get an empty list, so callers can iterate without a null check.
            if (task == null)
                return new ArrayList(0);

            ArrayList menuCommands = new ArrayList();
            menuCommands.Add(new ModifyTaskMenuCommand(task));
            menuCommands.Add(new DeleteTaskMenuCommand(task));
            menuCommands.Add(new OpenTaskLinkMenuCommand(task));

            return menuCommands;
        }

        public override void OnLaunch(IInfo info, bool readOnly)
        {
            // When called off the UI thread, the launch is marshalled with Invoke onto the MDI
            // parent's thread and waits there. Otherwise it runs directly.
            if(DesktopMdiParent.Instance.MdiParent.InvokeRequired)
            {
                LaunchReminderFormMethod d = new LaunchReminderFormMethod(ThreadSafeLaunch);
                DesktopMdiParent.Instance.MdiParent.Invoke(d, new object[] { info, readOnly });
            }
            else
            {
                ThreadSafeLaunch(info, readOnly);
            }
        }

        private delegate void LaunchReminderFormMethod(IInfo info, bool readOnly);

        private void ThreadSafeLaunch(IInfo info, bool readOnly)
        {
            ReminderInfo reminder = info as ReminderInfo;
            if (reminder == null)
                return;

            CMS.Ui.Reminder.Wizards.ReminderWizard wizard = new CMS.Ui.Reminder.Wizards.ReminderWizard(
                                                                readOnly ? CMS.Ui.Reminder.Wizards.ReminderWizard.ReminderWizardType.View
                                                                        : CMS.Ui.Reminder.Wizards.ReminderWizard.ReminderWizardType.Modify
                                                                        );
            wizard.Reminder = reminder;
            wizard.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            // While the reminder notification form is showing, the wizard opens modeless and
            // topmost, so it does not block that form. Otherwise it opens as a modal dialog.
            if (ReminderNotificationForm.Instance.IsShown)
            {
                wizard.Focus();
                wizard.BringToFront();
                wizard.TopMost = true;
                wizard.Show();
            }
            else
            {
                wizard.ShowDialog();
            }
        }

        public override Boolean SetFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo)
        {
            Boolean r = BusinessAdapter.Instance.Reminder.SetFollowUp(followUpInfo, userInfo);

            if (r)
            {
                // The UPDATE notification is raised only when the business layer reports success,
                // so listeners never refresh for a failed change.
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotifyClass, NotificationType.UPDATE, followUpInfo));
            }
            return r;
        }

        public override Boolean RemoveFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo)
        {
            Boolean r = BusinessAdapter.Instance.Reminder.RemoveFollowUp(followUpInfo, userInfo);

            if (r)
            {
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotifyClass, NotificationType.UPDATE, followUpInfo));
            }
            return r;
        }
    }
}
