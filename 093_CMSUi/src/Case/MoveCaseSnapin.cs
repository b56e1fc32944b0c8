/*
 * Snap-in on the Tools menu that moves an open, top-level case to another client. IsSupported
 * offers the command only for a case descriptor that is not closed, when the user has the move
 * permission and the case has no parent. Invoke shows MoveCaseForm to pick the client, offers to
 * re-reference the case, and calls MoveCase. On success it publishes a DELETE for the old
 * descriptor and a CREATE for one rebuilt from the reloaded case, so open views replace the node.
 * Failures return false with a message in msg, while cancellation and version conflicts return
 * true.
 */
using System;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Case;
using System.Windows.Forms;
using CMS.Business.Notification;
using CMS.Ui.Notification;
using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.Doc.Exceptions;
using CMS.Business.Security.Shared;
using CMS.Ui.MoveCase;
using CMS.Shared;

namespace CMS.Ui.Case
{
    /// <summary>
    /// Provides the snap-in that moves a case to another client
    /// </summary>
    public class MoveCaseSnapin : ISnapIn
    {
        #region ISnapIn Members

        public string Product
        {
            get { return "Tools"; }
        }

        public string Title
        {
            // Uses the domain's singular case name, so the title follows the configured wording.
            get { return "Move " + DomainManager.Instance.CaseSingular + "..."; }
        }

        public int Group
        {
            get { return 1; }
        }

        public int Importance
        {
            get { return 1; }
        }

        public string IconName
        {
            get { return "Case"; }
        }

        /// <summary>
        /// The parent lookup runs last, only after the type, closed-state and permission checks
        /// have passed.
        /// </summary>
        public bool IsSupported(object obj, CMS.Business.User.IUserInfo userInfo)
        {
            // object is a case?
            if (!(obj is ICaseInfoDescriptor))
                return false;

            // Only open matters can be moved
            if ((obj as ICaseInfoDescriptor).Closed)
                return false;

            // check user role against Cases- Move permission
            if(userInfo == null || !RoleController.Instance.HasPermission("Cases- Move", new string[] { "UPDATE" }, userInfo.ID))
              return false;


            ICaseInfoDescriptor caseDes = obj as ICaseInfoDescriptor;

            // Only top level matters can be moved.
            int parentId = BusinessAdapter.Instance.Relationship.GetParentId(caseDes.ID);
            // A case whose parent ID is anything other than INVALID_ID is a child case and cannot
            // be moved.
            if (parentId != CMS.Business.Util.InfoBase.INVALID_ID)
                return false;

            return true;
        }

        /// <summary>
        /// Returns false with msg set when the move cannot happen. It returns true with msg empty
        /// when the move succeeds, when the dialog is cancelled, or after a version conflict has
        /// been shown to the user.
        /// </summary>
        public bool Invoke(ref object obj, CMS.Business.User.IUserInfo userInfo, out string msg)
        {
            msg = string.Empty;

            ICaseInfoDescriptor caseDes = obj as ICaseInfoDescriptor;
            if (caseDes == null)
            {
                msg = "Case not valid";
                return false;
            }
    
            try
            {
                    try
                    {
                        MoveCaseForm form = new MoveCaseForm(caseDes);
                        form.Text = String.Format("Move {0} - {1} {2}", DomainManager.Instance.CaseSingular, caseDes.Name, caseDes.Reference);
                        form.CaseDescriptor = caseDes;
                        form.StartPosition = FormStartPosition.CenterParent;

                        // Cancel saves the form's preferences and returns true, with no move and
                        // no message.
                        if(form.ShowDialog() == DialogResult.Cancel)
                        {
                            form.SavePreferences();
                            return true;
                        }

                        IClientInfoDescriptor clientDes = form.ClientDescriptor;
                        if (clientDes == null)
                        {
                            msg = "Invalid client selected.";
                            return false;
                        }
                              
                        // The reference shown in the prompt is fetched with false as the third
                        // argument; the one actually passed to MoveCase is fetched with true.
                        string newRef = DDCaseMgmtSession.Session.GetNextReference(caseDes.ID, clientDes.ID, false);
                        bool assignNewReference = false;
                        // Stays empty, with assignNewReference false, when the user answers No.
                        string ref2 = "";

                        if (MessageBox.Show("Would you like to re-reference the matter to " + newRef + "?", "Re-reference Matter Number", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            assignNewReference = true;
                            ref2 = DDCaseMgmtSession.Session.GetNextReference(caseDes.ID, clientDes.ID, true);
                        }

                        
                        // The finally block resets the wait cursor on every exit, including the
                        // early returns and catch paths.
                        Cursor.Current = Cursors.WaitCursor;

                        // A false result from the session gives a message that points to the
                        // server logs.
                        if(!DDCaseMgmtSession.Session.MoveCase(caseDes.ID, clientDes.ID, assignNewReference, ref2))
                        {
                            msg = String.Format("Failed to move {0}. Please consult the server logs for more information.", DomainManager.Instance.CaseSingular);
                            return false;
                        }

                        // send message about successfully moving the matter
                        MessageBox.Show(String.Format("Successfully moved matter", DomainManager.Instance.CaseSingular, MessageBoxButtons.OK, MessageBoxIcon.Asterisk));

                        // top UI notification
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.DELETE, caseDes));

                        // The case is reloaded after the move so the CREATE notification carries a
                        // descriptor built from its new state, while the DELETE before it used the
                        // old descriptor.
                        ICaseInfo caseInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(caseDes.ID);
                        ICaseInfoDescriptor parentDescriptor = new CaseInfoDescriptor((caseInfo as IDataDrivenCaseInfo));

                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.CREATE, parentDescriptor));
                    }
                    catch (DataDrivenVersionException ddve)
                    {
                        MessageBox.Show(String.Format("Failed to Move the {0} due to {1}.", DomainManager.Instance.CaseSingular, ddve.Message),
                            String.Format("{0} - Move {1}", DomainManager.Instance.Domain, DomainManager.Instance.CaseSingular),
                             MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        CMSLogger.Logger.Error(ddve);
                        
                        // The notification carried by the exception is republished, then control
                        // falls through to return true with msg empty.
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(ddve.NotificationClass, ddve.NotificationType, ddve.Desc));
                    }
                    catch (NotAuthorizedException)
                    {
                        // Permission failures and checked-out documents get their own messages;
                        // any other exception is logged with the generic message.
                        msg = "You do not have permissions to move this matter";
                        return false;
                    }
                    catch (DocumentCheckedOutException)
                    {
                        msg = "Cannot move the " + DomainManager.Instance.CaseSingular + " as one or more documents are checked out. Please ensure all documents are checked in.";
                        return false;
                    }
                    catch (Exception ex)
                    {
                        msg = "Failed to move the " + DomainManager.Instance.CaseSingular + ".";
                        CMSLogger.Logger.Error(msg, ex);
                        return false;
                    }
                
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            return true;
        }

        #endregion
    }
}
