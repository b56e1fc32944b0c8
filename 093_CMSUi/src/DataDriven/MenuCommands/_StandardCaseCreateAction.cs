/*
 * Saves a new data-driven case built in a case form while a progress window is shown, then reopens
 * the saved case. Run queues two thread-pool work items that share one progress window:
 * _CreateCase does the save, and _ShowProgress animates the bar until the caseCreated field turns
 * true, which _CreateCase sets in its finally block whatever the outcome. The caseInfo field
 * carries the result back to Run. It is replaced by the saved case on success and set to null on
 * failure, and Run only reopens the case when it is still non-null after the progress dialog
 * returns.
 */
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven.Prospects;
using CMS.Business.Doc;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Cache;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.DataDriven.Hooks;
using CMS.Ui.Forms;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using System;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;

namespace CMS.Ui.DataDriven.MenuCommands
{
    public class _StandardCaseCreateAction
    {
        /// <summary>
        /// Handshake flag between the two work items: _CreateCase writes it when it finishes and
        /// _ShowProgress polls it, and Run resets it around each save.
        /// </summary>
        private bool caseCreated = false;
        private IDataDrivenCaseInfo caseInfo = null;
        private ICaseInfoDescriptor parentCaseDescriptor = null;
        private DataDrivenCaseForm form = null;

        /// <summary>
        /// Holds the case to save on entry and the saved case afterwards, or null when the save
        /// failed.
        /// </summary>
        public IDataDrivenCaseInfo Case
        {
            get { return caseInfo; }
            set { caseInfo = value; }
        }

        public _StandardCaseCreateAction(DataDrivenCaseForm form, IDataDrivenCaseInfo caseInfo, ICaseInfoDescriptor parentCaseDescriptor)
        {
            this.form = form;
            this.caseInfo = caseInfo;
            this.parentCaseDescriptor = parentCaseDescriptor;
        }

        /// <summary>
        /// Blocks the caller in the modal progress dialog while the save runs on the thread pool.
        /// It then registers the form against the saved case and reopens that case, through the
        /// accounts explorer menu command when one exists or else through DataDrivenUiUtil. It
        /// returns true in every case, so a failed save shows only as Case being null.
        /// </summary>
        public bool Run()
        {
            ProgressWindow wnd = new ProgressWindow();
            wnd.DialogResult = DialogResult.None;
            wnd.CanCancel = false;
            wnd.Text = string.Format("Saving {0}", caseInfo.Name);
            object [] parms = new object [] { wnd };
            // Cleared before the work items are queued, so the progress loop cannot see a true
            // value left from an earlier run, and a save that ends first is not undone.
            caseCreated = false;
            ThreadPool.QueueUserWorkItem(_ShowProgress, parms);
            ThreadPool.QueueUserWorkItem(_CreateCase, parms);

            try
            {
                wnd.ShowDialog();
                // A null here means _CreateCase failed or got no progress window, so the new case
                // is neither registered nor reopened.
                if (this.caseInfo != null)
                {
                    if (CMS.Ui.Forms.AccountsExplorerMenuFactory.Instance.HasMenuCommand)
                    {
                        DataDrivenCaseForm.AddForm(this.caseInfo, this.form);
                        DataDrivenCaseForm.CloseInstance(this.caseInfo.ID);
                        CMS.Ui.Forms.AccountsExplorerMenuFactory.Instance.GetAccountMenuCommand(
                           new CMS.Business.DataDriven.CaseInfoDescriptor(this.caseInfo)).OnForceClick();
                    }
                    else
                    {
                        DataDrivenCaseForm.AddForm(this.caseInfo, this.form);
                        DataDrivenCaseForm.CloseInstance(this.caseInfo.ID);
                        DataDrivenUiUtil.OpenCase(this.caseInfo);
                    }
                }
            }
            finally
            {
                // Cleared again so that a later Run on this instance starts from false, even if
                // the dialog threw.
                this.caseCreated = false;
            }

            return true;
        }

        /// <summary>
        /// Runs on a thread-pool thread. Child cases, whose model has a parent model, are created
        /// under the parent descriptor's id, so that descriptor must then be non-null and an
        /// IDDInfoDescriptor; they are also recorded in the relation cache. Top-level cases go
        /// through the attribute trimming and post-create hooks below.
        /// </summary>
        private void _CreateCase(object data)
        {
            ProgressWindow wnd = null;
            try
            {
                wnd = (data as object [])[0] as ProgressWindow;
                if (wnd == null)
                {
                    // Without a progress window nothing is saved, and the null case tells Run not
                    // to reopen anything; the finally block still sets caseCreated.
                    caseInfo = null;
                    return;
                }

                // Change tracking stays off while the save changes the case, and the finally block
                // clears IsDirty and turns tracking back on whether or not the save succeeded.
                this.form.UnregisterFromChanges();

                wnd.SetText(string.Format("Saving {0}", caseInfo.Name));
                ICaseInfoDescriptor newCaseInfoDesc = null;

                if (caseInfo.Model.ParentModel != null)
                {
                    ICaseInfo ci = caseInfo as ICaseInfo;
                    //Handle the child case creation scenario where we provide a parent case
                    if (!(CMS.Business.Case.DDCaseMgmtSession.Session.CreateChild((this.parentCaseDescriptor as IDDInfoDescriptor).ID, ref ci, Authentication.Instance.LoggedOnUser)))
                    {
                        caseInfo = null;
                        throw new CMSException("Failed to create the Data Driven child case");
                    }
                    newCaseInfoDesc = new CaseInfoDescriptor(ci as IDataDrivenCaseInfo);
                    RelationCache.Instance.AddParentRelationship((this.parentCaseDescriptor as IDDInfoDescriptor).ID, (newCaseInfoDesc as IDDInfoDescriptor).ID);
                    // On the child path a CASE CREATE notification is sent here, and a second one
                    // with the same descriptor is sent after the prospect step.
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(Business.Notification.NotificationClass.CASE, Business.Notification.NotificationType.CREATE, newCaseInfoDesc));
                    caseInfo = ci as IDataDrivenCaseInfo;
                }
                else
                {
                    //Just in case handle the creation of a simple case
                    Dictionary<string, IDataDrivenAttribute> removedAttribs = new Dictionary<string, IDataDrivenAttribute>(StringComparer.OrdinalIgnoreCase);
                    // Attributes that are unchanged, not mandatory and not always available are
                    // taken out before Create and put back after it, keyed case-insensitively. For
                    // example, with three attributes where one was edited and one is mandatory,
                    // only the third is left out of the save.
                    foreach (String key in caseInfo.AttributePairs.Keys)
                    {
                        if (!caseInfo[key].IsDirty && !EntityUtil.IsAttribute(EntityUtil.MANDATORY_ATTRIBUTES, caseInfo.AttributePairs[key], false)
                            && !EntityUtil.IsAlwaysAvailable(caseInfo.AttributePairs[key].Model))
                        {
                            removedAttribs[key] = caseInfo[key];
                        }
                    }

                    // Removal runs as a separate loop over the collected keys rather than while
                    // AttributePairs itself is being enumerated.
                    foreach (String key in removedAttribs.Keys)
                    {
                        caseInfo.AttributePairs.Remove(key);
                    }

                    ICaseInfo ci = caseInfo as ICaseInfo;
                    if (!CMS.Business.Case.DDCaseMgmtSession.Session.Create(ref ci, Authentication.Instance.LoggedOnUser))
                    {
                        caseInfo = null;
                        throw new CMSException("Failed to create the Data Driven Case");
                    }

                    //Run the hooks provided to handle events after saving
                    bool hookRun = DDHooksHelper.RunPostCreateHooks(ci as IDataDrivenInfo, Authentication.Instance.LoggedOnUser, typeof(IDDGuiCrudHook));
                    // When the hooks report failure, the method returns after the message.
                    // caseInfo then keeps the pre-save object, the removed attributes are not
                    // restored, no notification is sent and no prospect documents are copied.
                    // caseCreated is still set by the finally block.
                    if (!hookRun)
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("Failed to run the pre create checks for {0}", ci.Name),
                            string.Format("{0} - Create {1} Error",Business.Domain.DomainManager.Instance.Domain,ci.Name), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                                     
                    newCaseInfoDesc = new CaseInfoDescriptor(ci as IDataDrivenCaseInfo);
                    this.caseInfo = ci as IDataDrivenCaseInfo;
                    // Every attribute left after the save is marked clean, then the removed
                    // attributes, which were already clean, are put back into the saved case.
                    foreach (String key in caseInfo.AttributePairs.Keys)
                    {
                        caseInfo.AttributePairs[key].IsDirty = false;
                    }

                    foreach (String key in removedAttribs.Keys)
                    {
                        caseInfo.AttributePairs[key] = removedAttribs[key];
                    }
                }

                // When the form carries prospect information, that prospect's documents are copied
                // to the new case, and each new document is announced as a DOCUMENT CREATE event.
                if (form.ProspectInfo != null)
                {
                    var newDocuments = ProspectUtil.CopyProspectDocumentsToMatterAsShortcuts(caseInfo, form.ProspectInfo,true);
                    foreach (IDocumentInfo newDocument in newDocuments)
                    {
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(Business.Notification.NotificationClass.DOCUMENT, Business.Notification.NotificationType.CREATE, newDocument));
                    }
                }

                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(Business.Notification.NotificationClass.CASE, Business.Notification.NotificationType.CREATE, newCaseInfoDesc));
            }
            catch (Exception ex)
            {
                // Failures from either create call or the prospect copy are logged and shown over
                // the progress window. They also set caseInfo to null, so Run skips reopening.
                CMSLogger.Logger.Error(ex);
                MessageBox.Show(wnd, ex.Message, Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                caseInfo = null;
            }
            finally
            {
                this.form.IsDirty = false;
                this.form.RegisterForChanges();
                this.caseCreated = true;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread and returns before Begin if the window is missing, aborting
        /// or disposed. Otherwise it steps the bar until caseCreated is true, the dialog result
        /// becomes OK, the window starts aborting or the window is disposed, then calls End unless
        /// the window is already disposed.
        /// </summary>
        private void _ShowProgress(object data)
        {
            ProgressWindow wnd = (data as object [])[0] as ProgressWindow;
            if (wnd == null || wnd.IsAborting == true || wnd.IsDisposed)
            {
                return;
            }

            int step = 0;
            int max = 100;

            wnd.Begin(step, max);

            while (true)
            {
                // The step cycles from 0 to 98 and restarts. After StepTo(98), step is 99, which
                // equals max - 1 and resets to 0, so at 300 ms per step one lap takes about 29.7
                // seconds.
                if (step == (max - 1))
                {
                    step = 0;
                }

                if (this.caseCreated != true && wnd.DialogResult != DialogResult.OK && wnd.IsAborting == false && !wnd.IsDisposed)
                {
                    wnd.StepTo(step++);
                    Thread.Sleep(300);
                }
                else
                {
                    if (wnd.IsDisposed == false)
                    {
                        wnd.End();
                    }
                    break;
                }
            }
        }
    }
}
