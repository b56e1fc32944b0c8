/*
 * Lets the user edit a data-driven client, case or entity from a workflow request and then saves
 * it. Invoke first closes any open editor for the same object, and it aborts if that close is
 * refused. It builds an optional attribute subset from the request's string list and shows a modal
 * DataDrivenForm. It then saves the edited object through the client, case or entity session,
 * depending on its type. A successful save is announced through EventSinkResponse as an Upgraded
 * notification. Save failures show a message and set the result to false; the return value
 * separates a cancel or exception (false) from a refused save (true).
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.DataDriven;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Activities;

using Notification = CMS.Business.Notification;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// This Implementation of the <see cref="IActivityRequestInvoker"/> supports the ability to perform an Update on a <see cref="IDataDrivenInfo"/>
    /// object. Through this Request the user will be able to change all permissible values so that routing can occurr effectively.
    /// </summary>
    [Serializable]
    public class DataDrivenUpdateActivityRequestInvoker : IActivityRequestInvoker
    {
        #region Constants

        /// <summary>
        /// The Error Message to show.
        /// </summary>
        private const string ERROR_TEXT = "An unexpected problem occurred while attempting to perform the updates. Please try again and if the problem persists contact a member of technical support.";

        #endregion

        #region Constructors

        /// <summary>
        /// The Default Constructor.
        /// </summary>
        public DataDrivenUpdateActivityRequestInvoker()
        {
        }

        #endregion

        #region IActivityRequestInvoker Members

        /// <summary>
        /// This Method will invoke the Activity Request.
        /// </summary>
        /// <param name="requestInfo">ref Parameter as a <see cref="IActivityRequestInfo"/> for the Request to invoke.</param>
        /// <returns>
        /// Will return True if the Request Invoke was executed Successfully.
        /// </returns>
        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            // Records whether an editor was open, so the client branch can reopen it after a
            // successful save.
            var wasOpen = false;

            if (DataDrivenForm.HasInstance(requestInfo.SourceObject.ID))
            {
                // Closing is required before editing here. If the open form declines to close, the
                // request fails without changes.
                if (!DataDrivenForm.CloseInstance(requestInfo.SourceObject.ID, true))
                {
                    return false;
                }

                wasOpen = true;
            }

            var infoObj = ConvertUtil.ToInfo(requestInfo.SourceObject) as IDataDrivenInfo;

            // A source that does not convert to IDataDrivenInfo is reported as a false result, but
            // Invoke still returns true.
            if (infoObj == null)
            {
                requestInfo.Result = false;
                return true;
            }

            var attributes = new List<string>();
            var data = requestInfo.Data as StringListActivityRequestData;

            if (data != null && data.List != null)
            {
                foreach (var s in data.List)
                {
                    // Each list entry may hold several pieces separated by '?'. Pieces starting
                    // with "boolean" are skipped, and the rest go through
                    // BranchAttribute.ResolveAttribute. For example, "a?boolean x?b" yields "a"
                    // and "b" for resolving, and blank resolutions are dropped.
                    var innerList = s.Split(new[] { '?' });

                    foreach (var inner in innerList)
                    {
                        if (!inner.StartsWith("boolean"))
                        {
                            var resolved = BranchAttribute.ResolveAttribute(inner, infoObj);

                            if (!string.IsNullOrWhiteSpace(resolved))
                            {
                                attributes.Add(resolved);
                            }
                        }
                    }
                }
            }

            var form = new DataDrivenForm();

            // The subset is applied only when at least one attribute resolved. An empty list
            // leaves the form's default attribute set.
            if (attributes != null && attributes.Count > 0)
            {
                form.AttributeSubset = attributes;
            }

            form.DataDrivenInfo = infoObj;
            // The form is marked dirty unless the request data is present and flagged as
            // mandatory.
            if (data == null || !data.Mandatory) form.SetDirty();
            form.WindowState = FormWindowState.Normal;
            form.StartPosition = FormStartPosition.CenterScreen;

            // Cancelling returns false without setting a result and without saving.
            if (form.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

            // Reads the edited object back from the form. Its runtime type picks the save path
            // below.
            infoObj = form.DataDrivenInfo;

            if (infoObj is IClientInfo)
            {
                var clientInfo = infoObj as IClientInfo;

                // A refused update shows the generic error and sets the result to false, but still
                // returns true. An exception here is not caught locally.
                if (!ClientMgmtSessionSingleton.Session.UpdateClient(ref clientInfo, Authentication.Instance.LoggedOnUser))
                {
                    MessageBox.Show(ERROR_TEXT,
                                    DomainManager.Instance.Domain + @" - Update", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    requestInfo.Result = false;

                    return true;
                }

                // Only the client branch reopens the editor that was closed at the start.
                if (wasOpen)
                {
                    DataDrivenUiUtil.OpenClient(clientInfo);
                }

                // The unique id from the saved client is included in the descriptor sent with the
                // CLIENT notification.
                var uniqueId = EntityUtil.ParseClientUniqueId(clientInfo);

                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(Notification.NotificationClass.CLIENT,
                                                                            Notification.NotificationType.Upgraded,
                                                                            new ClientInfoDescriptor(clientInfo, uniqueId)));
            }
            else if (infoObj is CaseInfo)
            {
                var caseInfo = infoObj as ICaseInfo;

                try
                {
                    // In this branch a refused update returns true with a false result, while an
                    // exception is logged, shown and returns false.
                    if (!DDCaseMgmtSession.Session.Update(ref caseInfo, Authentication.Instance.LoggedOnUser))
                    {
                        MessageBox.Show(ERROR_TEXT,
                                        DomainManager.Instance.Domain + @" - Update", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        requestInfo.Result = false;

                        return true;
                    }

                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(Notification.NotificationClass.CASE,
                                                                                Notification.NotificationType.Upgraded,
                                                                                new CaseInfoDescriptor(caseInfo as IDataDrivenCaseInfo)));
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    MessageBox.Show(string.Format("Failed to Upgrade the {0} due to {1}.", DomainManager.Instance.CaseSingular, ex.Message),
                                    string.Format("{0} - Upgrade {1}", DomainManager.Instance.Domain, DomainManager.Instance.CaseSingular), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    requestInfo.Result = false;
                    return false;
                }
            }
            else
            {
                try
                {
                    // Any other data-driven object is saved through the generic entity session,
                    // and its notification class is its own ModelId.
                    if (!EntityUtil.Instance.Session.Update(ref infoObj))
                    {
                        MessageBox.Show(ERROR_TEXT,
                                        DomainManager.Instance.Domain + @" - Update", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        requestInfo.Result = false;

                        return true;
                    }

                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(infoObj.ModelId,
                                                                                Notification.NotificationType.Upgraded,
                                                                                new DataDrivenEntityInfoDescriptor(infoObj)));
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    MessageBox.Show(string.Format("Failed to Upgrade the {0} due to {1}.", DomainManager.Instance.CaseSingular, ex.Message),
                                    string.Format("{0} - Upgrade {1}", DomainManager.Instance.Domain, DomainManager.Instance.CaseSingular), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    requestInfo.Result = false;
                    return false;
                }
            }

            // Success returns true without assigning a result.
            return true;
        }

        #endregion
    }
}
