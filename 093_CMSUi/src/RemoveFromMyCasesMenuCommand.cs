/*
 * Provides a snap-in command that removes the relation between a case and users chosen in a
 * dialog. It is offered only for an open case that MyProjectsCache lists for the logged-on user.
 * Invoke asks for users, confirms each one, deletes that relation and raises a local MYCASE DELETE
 * event, the kind MyProjectsCache removes a case for. It returns true on every path.
 */
using System;
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Localisation;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Ui.Notification;
using CMS.Ui.SnapIn;
using CMS.Ui.Status;
using CMS.Ui.Util;
using CMS.Business.User;
using CMS.Business.Relations;

namespace CMS.Ui
{
    /// <summary>
    /// Summary description for RemoveFromMyCasesMenuCommand.
    /// </summary>
    public class RemoveFromMyCasesMenuCommand : ISnapIn
    {
        public string Product => string.Empty;

        public string Title => Local.Instance.GetText(200138, DomainManager.Instance.CasePlural);

        public int Group => 1;

        public int Importance => 1;

        public string IconName => string.Empty;

        public bool IsSupported(object obj, IUserInfo userInfo)
        {
            try
            {
                ICaseInfoDescriptor c = obj as ICaseInfoDescriptor;
                if (c == null || c.Closed)
                {
                    return false;
                }

                bool inMyCases = MyProjectsCache.Instance.Contains(c.ID);

                // At this point c is already known to be a non-null case, so this equals
                // inMyCases; the & operator evaluates both operands.
                bool result = obj is ICaseInfoDescriptor & inMyCases;

                return result;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            try
            {
                msg = string.Empty;
                ICaseInfoDescriptor caseToRemint = obj as ICaseInfoDescriptor;
                // A non-case object returns true without doing anything, and so does cancelling
                // the user dialog.
                if (caseToRemint == null)
                {
                    return true;
                }

                ClientComboDialog userSel = new ClientComboDialog();
                userSel.AcceptText = "&Finish";
                userSel.Title = Local.Instance.GetText(200143, DomainManager.Instance.CasePlural);
                if (userSel.ShowDialog() == DialogResult.Cancel)
                {
                    return true;
                }

                foreach (IUserInfo user in userSel.SelectedUsers)
                {
                    // Each selected user gets a separate Yes/No confirmation, and answering No
                    // skips only that user.
                    string message = Local.Instance.GetText(200144, caseToRemint.Name, user.FriendlyName, DomainManager.Instance.CaseSingular, DomainManager.Instance.CasePlural);
                    if (MessageBox.Show(message, DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        continue;
                    }

                    CMSStatus.Instance.Text = string.Format(Local.Instance.GetText(200145, DomainManager.Instance.CaseSingular, DomainManager.Instance.CasePlural), caseToRemint.Name);
                    // The relation is built from the selected user's ID and the case, then deleted
                    // on behalf of the logged-on user before the event is raised.
                    UserCaseRelationInfo relInfo = new UserCaseRelationInfo(user.ID, caseToRemint);
                    BusinessAdapter.Instance.UserCase.Delete(relInfo, Authentication.Instance.LoggedOnUser);
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.MYCASE, NotificationType.DELETE, relInfo));
                }
            }
            catch (Exception ex)
            {
                // An exception stops processing of the remaining users; it is logged, and Invoke
                // still returns true with an empty message.
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                // This resets the status text that the loop sets for each user.
                CMSStatus.Instance.Text = "Ready.";
            }

            msg = string.Empty;
            return true;
        }
    }
}
