/*
 * Shows a data-driven record in a form that, for records other than clients, moves the base
 * properties editor into a tab control. The tab control also has Documents and Tasks tabs, plus an
 * optional Activity Explorer tab for the client model, and each of these is built on first
 * selection. The static Instance method keeps one form per record ID in the shared FORMS
 * dictionary. The DataDrivenInfo setter builds the descriptor that the tabs, task handlers and
 * closing logic read, and client records get a client descriptor but no tabs. On closing, a worker
 * thread gathers documents this user has checked out on this machine while another animates a
 * modal progress window, and any found are offered for check-in.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;

using DevExpress.XtraTab;
using DevExpress.XtraTreeList;

using CMS.Business;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Reminder;
using CMS.Business.User;
using CMS.Business.Util;

using CMS.Config;
using CMS.Ui;
using CMS.Ui.Case.Digest;
using CMS.Ui.Desktop;
using CMS.Ui.Diary.Beta.Features;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Forms.Document;

using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Ui.Forms
{
    public class DataDrivenInfoForm : DataDrivenForm
    {
        #region singleton

        /// <summary>
        /// Returns null for a null record. Otherwise it reuses the cached form for the record ID,
        /// unless the form is absent or disposed, in which case a new form is created and stored.
        /// DisplayOnly is refreshed on every call.
        /// </summary>
        public static DataDrivenInfoForm Instance(IDataDrivenInfo ddInfo, bool displayOnly = false)
        {
            if (ddInfo == null)
                return null;
            //is it in the form dictionary?
            DataDrivenInfoForm form = FORMS[ddInfo.ID] as DataDrivenInfoForm;
            if (form == null || form.IsDisposed)
            {
                form = new DataDrivenInfoForm();
                FORMS[ddInfo.ID] = form;
            }
            form.DisplayOnly = displayOnly;
            // The condition amounts to: MDI mode is off, or the form is not yet inside the MDI
            // parent. With MDI mode on, a form already shown keeps its record.
            if (!CMSConfigurationSettings.GetConfigBoolean(UiConstants.DD_MDI_FORM, false) || (CMSConfigurationSettings.GetConfigBoolean(UiConstants.DD_MDI_FORM, false) && !DesktopMdiParent.Instance.MdiParent.Contains(form)))
            {
                form.DataDrivenInfo = ddInfo;
            }
            return form;
        }

        #endregion

        public override IDataDrivenInfo DataDrivenInfo
        {
            get
            {
                return base.DataDrivenInfo;
            }
            set
            {
                //set these first
                IClientInfo clientInfo = value as IClientInfo;
                // Clients get a ClientInfoDescriptor carrying their parsed unique id; any other
                // record, including null, gets a DataDrivenEntityInfoDescriptor. The descriptor is
                // replaced before tab setup and the base setter, so both already see the new
                // record.
                if (clientInfo != null)
                {
                    Guid g = EntityUtil.ParseClientUniqueId(clientInfo);
                    desc = new ClientInfoDescriptor(value as IClientInfo, g);
                }
                else
                {
                    desc = new DataDrivenEntityInfoDescriptor(value);
                }
                // Tabs are built only for a valid non-client record. A client, a null record or
                // one with InfoBase.INVALID_ID keeps the plain layout, and tabControl then stays
                // null.
                if (value != null && value.ID != InfoBase.INVALID_ID && !(value is IClientInfo))
                {
                    //setup the tabControl
                    SetTabs();
                }
                base.DataDrivenInfo = value;
            }
        }


        #region  Tabs
        private XtraTabControl tabControl = null;
        /// <summary>
        /// Titles of pages whose content has been created; the loader returns early for these.
        /// </summary>
        private Dictionary<String, Boolean> loadedPages = new Dictionary<string, bool>();
        private DocumentExplorerTreeListControl documentExplorerControl = null;
        private TaskListViewControl taskControl = null;
        private ActivityExplorerControl clientDigestControl = null;

        /// <summary>
        /// Descriptor of the current record, used by every tab, the reminder queries and the
        /// check-in on close.
        /// </summary>
        private IDDInfoDescriptor desc = null;
        /// <summary>
        /// Set once and never cleared, so later records assigned to the same form reuse the first
        /// layout.
        /// </summary>
        private Boolean tabsSet = false;

        public DataDrivenInfoForm()
        {
        }
        /// <summary>
        /// Saves the base form's controls to a list, clears the form, and re-adds those controls
        /// inside the properties page of a new tab control.
        /// </summary>
        private void SetTabs()
        {
            //if we are already set exit
            if (tabsSet)
                return;

            tabsSet = true;
            //save off our controls so we don't double render
            List<Control> controls = new List<Control>();
            foreach (Control c in Controls)
                controls.Add(c);
            //clear out controls
            Controls.Clear();
            //make the tab control
            tabControl = new XtraTabControl();
            tabControl.Dock = DockStyle.Fill;
            tabControl.LookAndFeel.SkinName = LookAndFeel.SkinName;
            tabControl.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            tabControl.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            tabControl.HeaderLocation = TabHeaderLocation.Top;
            tabControl.HeaderOrientation = TabOrientation.Horizontal;
            tabControl.Padding = new Padding(3);
            //get our model
            XtraTabPage documentsTab = tabControl.TabPages.Add("Documents");
            // The model must be found in the cache, since ModelName is read without a null check.
            IDataDrivenModel model = DDMdlCache.Instance.GetModel(desc.ModelId);
            XtraTabPage properties = tabControl.TabPages.Add(String.Format("{0} Properties", model.ModelName));
            XtraTabPage tasksTab = tabControl.TabPages.Add("Tasks");
            // This is a reference comparison with the cached client model, so the Activity
            // Explorer tab is only offered for records of that model.
            if (model == DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT))
            {
                if (CMSConfigurationSettings.GetConfigBoolean("cms.matter.activity.tab", false))
                {
                    // Add appends the page once.
                    tabControl.TabPages.Add("Activity Explorer");
                }
            }
            //move controls back in to the properites tab
            foreach (Control c in controls)
                properties.Controls.Add(c);
            //set the tab we are starting on   
            tabControl.SelectedTabPage = properties;
            // Marked loaded because the properties page already holds the base controls.
            loadedPages[properties.Text] = true;
            //add the tabs
            Controls.Add(tabControl);
            // Hooked after the initial selection so that selection does not trigger the loader.
            tabControl.SelectedPageChanged += new TabPageChangedEventHandler(OnSelectedTabPageChanged);
        }

        /// <summary>
        /// Builds a page's content on first selection, choosing the case by title, which must match
        /// the titles from SetTabs. The title is recorded before the work, so a failure is logged
        /// and the page is never retried.
        /// </summary>
        private void OnSelectedTabPageChanged(object sender, TabPageChangedEventArgs e)
        {
            //not data driven exit
            if (desc == null)
                return;
            //if we've already loaded the tab exit
            if (loadedPages.ContainsKey(e.Page.Text))
                return;
            //set the tab as loaded
            loadedPages[e.Page.Text] = true;
            //setup our control and load the data if needed
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                switch (e.Page.Text)
                {
                    case "Documents":
                        documentExplorerControl = new DocumentExplorerTreeListControl();
                        documentExplorerControl.Dock = DockStyle.Fill;
                        // Key shared with the SavePreferences call in OnClosing.
                        documentExplorerControl.LoadPreferences("documentExplorerList");
                        e.Page.Controls.Add(documentExplorerControl);
                        documentExplorerControl.InfoDes = desc;
                        documentExplorerControl.LoadExplorer();
                        break;
                    case "Tasks":
                        taskControl = new TaskListViewControl();
                        taskControl.Dock = DockStyle.Fill;
                        // Task preferences use the client model's name, or "Client", for every
                        // entity type rather than this record's model.
                        taskControl.LoadPreferences(DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT)?.ModelName ?? "Client");
                        //load our reminders
                        taskControl.CurrentViewInfo = desc;
                        // From the minimum to the maximum date with no user filter, so all of the
                        // record's reminders load.
                        taskControl.CurrentStartDate = DateTimeUtil.MIN_VALUE;
                        taskControl.CurrentEndDate = DateTimeUtil.MAX_VALUE;
                        taskControl.CurrentUsers = new List<IUserInfo>();
                        taskControl.CurrentView = TaskViews.AllTime;
                        taskControl.EnablePriority = false;
                        taskControl.RegisterForEvents = true;
                        //hook the delete and checked events
                        taskControl.ReloadTasks += new System.EventHandler(OnReloadTasks);
                        // The same query OnReloadTasks runs after clearing the list.
                        taskControl.AddRange(BusinessAdapter.Instance.Reminder.GetAllReminders(desc, true));
                        taskControl.TaskChecked += new TaskCancelEventHandler(OnTaskChecked);
                        e.Page.Controls.Add(taskControl);
                        break;
                    case "Activity Explorer":
                        // Create and Display a Activity Explorer
                        clientDigestControl = new ActivityExplorerControl();
                        clientDigestControl.Info = desc;
                        clientDigestControl.Dock = DockStyle.Fill;
                        e.Page.Controls.Add(clientDigestControl);
                        break;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Setting cancel to true refuses the check in the task control. The first hook that
        /// supports the task handles it and returns without cancelling. A task with a RequestId
        /// other than -1 is passed to the task request manager; any other task needs the user's
        /// confirmation and is then saved as handled.
        /// </summary>
        private void OnTaskChecked(ref ReminderInfo taskInfo, ref Boolean cancel)
        {
            if (taskInfo == null)
                return;

            foreach (ITaskHandleHook hook in TaskHandleHookManager.Instance.Hooks)
            {
                if (hook.IsSupported(taskInfo))
                {
                    hook.HandleTask(taskInfo);
                    return;
                }
            }
            //check to see if this task has a related request
            if (taskInfo.RequestId != -1)
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    CMSLogger.Logger.DebugFormat("Task Checked Fired from the Control for {0}:{1}:{2}", taskInfo.ID, taskInfo.Name, taskInfo.RequestId);
                    // False cancels the check; exceptions propagate, and the finally only restores
                    // the cursor.
                    if (!TaskRequestManager.Instance.HandleTask(ref taskInfo))
                    {
                        cancel = true;
                        return;
                    }
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
            else
            {
                DialogResult res = MessageBox.Show("Are you sure you want to handle this Task?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (res == DialogResult.No)
                {
                    cancel = true;
                }
                else
                {
                    Cursor.Current = Cursors.WaitCursor;
                    taskInfo.Status = ReminderStatus.Handled;
                    CMSLogger.Logger.Debug("Updating the Task " + taskInfo.ID.ToString() + ":" + taskInfo.Subject + " to handled");
                    BusinessAdapter.Instance.Reminder.UpdateReminder(taskInfo, Authentication.Instance.LoggedOnUser);
                    // Fires a local reminder update after the save so the change is announced
                    // through the event sink.
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.REMINDER, NotificationType.UPDATE, taskInfo));
                    CMSLogger.Logger.Debug("    Reminder updated and local event fired");
                }
            }
        }
        #endregion

        /// <summary>
        /// Selects the first page whose title equals tabName ignoring case; no match leaves the
        /// selection as it is. It depends on SetTabs having built tabControl. The selection change
        /// raises SelectedPageChanged, which loads the page if needed.
        /// </summary>
        public void OpenTab(string tabName)
        {
            XtraTabPage page = null;
            foreach (XtraTabPage p in tabControl.TabPages)
            {
                if (String.Compare(p.Text, tabName, true) == 0)
                {
                    page = p;
                    break;
                }
            }

            if (page != null)
            {
                tabControl.SelectedTabPage = page;
            }
        }

        /// <summary>
        /// Empties the task list and refills it with every reminder for the current record; a
        /// failure is logged and can leave the list empty.
        /// </summary>
        private void OnReloadTasks(object sender, System.EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                taskControl.Clear();
                taskControl.AddRange(BusinessAdapter.Instance.Reminder.GetAllReminders(desc, true));
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #region overriden methods
        /// <summary>
        /// Runs the base closing logic and saves the document explorer layout if that tab was
        /// opened. For a record whose ID is not -1, it then finds checked-out documents behind a
        /// progress dialog and hands them to the check-in helper.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                base.OnClosing(e);
                Cursor.Current = Cursors.WaitCursor;
                if (documentExplorerControl != null)
                    documentExplorerControl.SavePreferences("documentExplorerList");
                if (desc!= null && desc.ID != -1)
                {
                    // search for any checked out documents, we'll launch a thread, so
                    //   we can show a cool progress indicator
                    ProgressWindow pw = new ProgressWindow();
                    pw.DialogResult = DialogResult.None;
                    pw.CanCancel = false;
                    pw.Text = "Finding Checked Out Documents";
                    new System.Threading.Thread(_ShowProgress).Start(new object[] { pw });
                    // The lookup thread ignores the array and reports completion only by setting
                    // checkindocumentsfound.
                    new System.Threading.Thread(_GetDocumentsCheckedOut).Start(new object[] { pw });
                    // show the dialog box
                    pw.ShowDialog();
                    // if the matter has checked out documents, ask if the user wants to check in
                    List<IDocumentInfo> closedocs = checkinonclosedocuments;
                    // Read only after ShowDialog returns, when the progress window has closed.
                    // Null, which includes a failed lookup, and empty both mean nothing to check
                    // in.
                    if (closedocs == null || closedocs.Count == 0)
                    {
                        return;
                    }
                    DocumentCheckinHelper.CheckinDocuments(desc, closedocs, desc.Name);
                }

            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Steps the progress bar every 600 ms until the lookup flag is set, DialogResult is OK, or
        /// the window aborts. Position 99 wraps back to 0 before stepping, so StepTo sees 0 to 98
        /// and a full sweep takes about 59 seconds.
        /// </summary>
        private void _ShowProgress(object data)
        {
            ProgressWindow pw = (data as object[])[0] as ProgressWindow;
            if (pw == null || pw.IsAborting || pw.IsDisposed)
                return;
            pw.SetText("Finding Checked out Documents");
            int pos = 0;
            int max = 100;
            pw.Begin(pos, max);
            while (!checkindocumentsfound && pw.DialogResult != DialogResult.OK && !pw.IsAborting)
            {
                if (pos == max - 1)
                    pos = 0;
                // Re-checked each pass since the window may be disposed while this thread sleeps.
                if (pw.IsDisposed)
                    return;
                pw.StepTo(pos++);
                System.Threading.Thread.Sleep(600);
            }
            if (!pw.IsDisposed)
                pw.End();
        }

        /// <summary>
        /// Shared between the lookup thread, which writes it, and OnClosing, which reads it after
        /// the dialog closes.
        /// </summary>
        private List<IDocumentInfo> checkinonclosedocuments = null;
        /// <summary>
        /// Loop condition for _ShowProgress.
        /// </summary>
        private Boolean checkindocumentsfound = false;

        /// <summary>
        /// Collects the documents checked out on this machine and then sets the completion flag;
        /// the flag is never reset, and an exception here is logged and the flag is still set.
        /// </summary>
        private void _GetDocumentsCheckedOut(object args)
        {
            try
            {
                // Gets the logged-on user's documents for this record, then filters them to those
                // checked out to that user on this machine.
                List<IDocumentInfo> docs = DocumentMgmtSessionSingleton.MasterSession.GetDocumentsByUser(Authentication.Instance.LoggedOnUser.ID, desc.ID);
                checkinonclosedocuments = DocumentCheckinHelper.GetDocumentsCheckedOutToCurrentUserOnCurrentMachine(docs);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                checkindocumentsfound = true;
            }
        }
        #endregion
    }
}
