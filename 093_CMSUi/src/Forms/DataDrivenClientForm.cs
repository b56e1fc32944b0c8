/*
 * Shows a client record in a form that moves the base form's properties editor into a tab control.
 * The tab control also has Documents and Tasks tabs, plus an Activity Explorer tab when
 * configured, and each of these is built only when first selected. The static Instance method
 * keeps one form per record ID in the shared FORMS dictionary and assigns the record. The
 * DataDrivenInfo setter builds the client descriptor that every tab, the task handlers and the
 * closing logic read, and builds the tab layout once, on the first valid record. On closing, one
 * thread looks up documents this user has checked out on this machine while another animates a
 * modal progress window, and any documents found go to the check-in helper.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;

using DevExpress.XtraTab;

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
    public class DataDrivenClientForm : DataDrivenInfoForm
    {
        #region singleton

        /// <summary>
        /// Returns null for a null record. Otherwise it reuses the cached form for that record ID,
        /// unless the form is missing or disposed, in which case a new form replaces the entry.
        /// DisplayOnly is updated on every call, whether the form is reused or new.
        /// </summary>
        public static DataDrivenClientForm Instance(IDataDrivenInfo ddInfo, bool displayOnly=false)
        {
            if (ddInfo == null)
                return null;
            //is it in the form dictionary?
            DataDrivenClientForm form = FORMS[ddInfo.ID] as DataDrivenClientForm;
            if (form == null || form.IsDisposed)
            {
                form = new DataDrivenClientForm();
                FORMS[ddInfo.ID] = form;
            }
            form.DisplayOnly = displayOnly;
            // The condition reduces to: MDI mode is off, or the form is not yet a child of the MDI
            // parent. So with MDI mode on, a form already shown in the parent keeps its current
            // record and is not reloaded.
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
            // The descriptor is replaced before the tabs are set up and before the base setter
            // runs, so anything those steps trigger already sees the new record.
            set
            {
                //set these first
                Guid g = Guid.Empty;
                // The unique id is parsed from the new record; a null record gives Guid.Empty,
                // and the finally block still builds the descriptor.
                try
                {
                    // The hard cast throws InvalidCastException for a non-null record that is not
                    // IClientInfo. The finally still replaces clientDes, with a null client, and
                    // the exception then propagates, skipping tab setup and the base setter.
                    g = EntityUtil.ParseClientUniqueId((IClientInfo)value);
                }
                finally
                {
                    clientDes = new ClientInfoDescriptor(value as IClientInfo, g);
                }
                

                // A null record or one whose ID is InfoBase.INVALID_ID leaves the form's layout
                // untouched.
                if (value != null && value.ID != InfoBase.INVALID_ID)
                {
                    //setup the tabControl
                    SetClientTabs();
                }
                base.DataDrivenInfo = value;
            }
        }


        #region Client Tabs
        private XtraTabControl tabControl = null;
        /// <summary>
        /// Titles of tab pages whose content exists; the lazy loader skips any title found here.
        /// </summary>
        private Dictionary<String, Boolean> loadedPages = new Dictionary<string, bool>();
        private DocumentExplorerTreeListControl documentExplorerControl = null;
        private TaskListViewControl taskControl = null;
        private ActivityExplorerControl clientDigestControl = null;

        /// <summary>
        /// Descriptor of the current client, shared by the three lazy tabs, the reminder queries
        /// and the document check-in on close.
        /// </summary>
        private IClientInfoDescriptor clientDes = null;
        /// <summary>
        /// Set on the first SetClientTabs call and never cleared, so the layout is built at most
        /// once per form, even if a different record is assigned later.
        /// </summary>
        private Boolean clientTabsSet = false;

        public DataDrivenClientForm()
        {
        }
        /// <summary>
        /// The base form's controls are copied to a list first, because the form's collection is
        /// cleared before they are re-added inside the properties page.
        /// </summary>
        private void SetClientTabs()
        {
            //if we are already set exit
            if (clientTabsSet)
                return;

            clientTabsSet = true;
            //save off our controls so we don't double render
            List<Control> controls = new List<Control>();
            foreach (Control c in Controls)
                controls.Add(c);
            //clear out controls
            Controls.Clear();
            //make the tab control
            tabControl = new XtraTabControl();
            tabControl.Dock = DockStyle.Fill;
            // Copies the form's skin settings so the tab control matches the form.
            tabControl.LookAndFeel.SkinName = LookAndFeel.SkinName;
            tabControl.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            tabControl.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            tabControl.HeaderLocation = TabHeaderLocation.Top;
            tabControl.HeaderOrientation = TabOrientation.Horizontal;
            tabControl.Padding = new Padding(3);
            //get our model
            XtraTabPage documentsTab = tabControl.TabPages.Add("Documents");
            IDataDrivenModel model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT);
            // With no cached client model the page is titled "Client Properties"; any other title
            // comes from the model name.
            XtraTabPage properties = tabControl.TabPages.Add(String.Format("{0} Properties", model == null ? "Client" : model.ModelName));
            XtraTabPage tasksTab = tabControl.TabPages.Add("Tasks");
            if (CMSConfigurationSettings.GetConfigBoolean("cms.matter.activity.tab", false))
            {
                // Add appends the page once.
                tabControl.TabPages.Add("Activity Explorer");
            }
            //move controls back in to the properites tab
            foreach (Control c in controls)
                properties.Controls.Add(c);
            //set the tab we are starting on   
            tabControl.SelectedTabPage = properties;
            // The properties page already holds its content, so it is marked loaded to keep the
            // lazy loader away from it.
            loadedPages[properties.Text] = true;
            //add the tabs
            Controls.Add(tabControl);
            // Subscribed only after the initial selection is made, so choosing the properties page
            // here does not run the loader.
            tabControl.SelectedPageChanged += new TabPageChangedEventHandler(OnSelectedTabPageChanged);
        }

        /// <summary>
        /// Builds a tab's content on its first selection and picks the case by page title, which
        /// must match the titles added in SetClientTabs. The title is marked loaded before any work
        /// starts, so if creation throws, the error is logged and that page stays empty for the
        /// life of the form.
        /// </summary>
        private void OnSelectedTabPageChanged(object sender, TabPageChangedEventArgs e)
        {
            //not data driven exit
            if (clientDes == null)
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
                        // Same preference key that OnClosing saves under.
                        documentExplorerControl.LoadPreferences("documentExplorerList");
                        e.Page.Controls.Add(documentExplorerControl);
                        documentExplorerControl.InfoDes = clientDes;
                        documentExplorerControl.LoadExplorer();
                        break;
                    case "Tasks":
                        taskControl = new TaskListViewControl();
                        taskControl.Dock = DockStyle.Fill;
                        // Layout preferences are keyed by the client model name, or "Client" when
                        // no model is cached.
                        taskControl.LoadPreferences(DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT)?.ModelName ?? "Client");
                        //load our reminders
                        taskControl.CurrentViewInfo = clientDes;
                        // The minimum-to-maximum date range, together with an empty user list and
                        // the all-time view, loads every reminder for this client.
                        taskControl.CurrentStartDate = DateTimeUtil.MIN_VALUE;
                        taskControl.CurrentEndDate = DateTimeUtil.MAX_VALUE;
                        taskControl.CurrentUsers = new List<IUserInfo>();
                        taskControl.CurrentView = TaskViews.AllTime;
                        taskControl.EnablePriority = false;
                        taskControl.RegisterForEvents = true;
                        //hook the delete and checked events
                        taskControl.ReloadTasks += new System.EventHandler(OnReloadTasks);
                        // The same query that OnReloadTasks repeats after clearing the list.
                        taskControl.AddRange(BusinessAdapter.Instance.Reminder.GetAllReminders(clientDes, true));
                        taskControl.TaskChecked += new TaskCancelEventHandler(OnTaskChecked);
                        e.Page.Controls.Add(taskControl);
                        break;
                    case "Activity Explorer":
                        // Create and Display a Activity Explorer
                        clientDigestControl = new ActivityExplorerControl();
                        clientDigestControl.Info = clientDes;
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
        /// Runs when a task is checked in the list; setting cancel to true refuses the check. The
        /// first hook that supports the task handles it and ends the method without cancelling.
        /// Otherwise a task with a request (RequestId not -1) goes to the task request manager, and
        /// any other task is confirmed with the user and saved as handled.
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
                    // A false result cancels the check. An exception is not caught here; the
                    // finally only restores the cursor.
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
                    // Announces the saved status change through the local event sink as a reminder
                    // update.
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.REMINDER, NotificationType.UPDATE, taskInfo));
                    CMSLogger.Logger.Debug("    Reminder updated and local event fired");
                }
            }
        }
        #endregion

        /// <summary>
        /// Selects the page whose title matches tabName ignoring case, so "tasks" selects "Tasks";
        /// an unknown name leaves the selection unchanged. The method needs the tab control from
        /// SetClientTabs, because tabControl is null before that. Selecting a page raises
        /// SelectedPageChanged, which builds the page's content on first use.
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
        /// Handles the task control's reload request by emptying the list and refilling it with all
        /// reminders for the current client. Errors are logged, and the list may be left empty.
        /// </summary>
        private void OnReloadTasks(object sender, System.EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                taskControl.Clear();
                taskControl.AddRange(BusinessAdapter.Instance.Reminder.GetAllReminders(clientDes, true));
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
        /// Runs the base closing logic and saves the document explorer layout if that tab was ever
        /// opened. Then, for a client whose ID is not -1, it looks up checked-out documents and
        /// offers them for check-in.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                base.OnClosing(e);
                Cursor.Current = Cursors.WaitCursor;
                if (documentExplorerControl != null)
                    documentExplorerControl.SavePreferences("documentExplorerList");
                if (clientDes != null && clientDes.ID != -1)
                {
                    // search for any checked out documents, we'll launch a thread, so
                    //   we can show a cool progress indicator
                    ProgressWindow pw = new ProgressWindow();
                    pw.DialogResult = DialogResult.None;
                    pw.CanCancel = false;
                    pw.Text = "Finding Checked Out Documents";
                    // Each thread receives the window inside an object array. The progress thread
                    // uses it; the lookup thread ignores its argument and signals completion only
                    // through checkindocumentsfound.
                    new System.Threading.Thread(_ShowProgress).Start(new object[] { pw });
                    new System.Threading.Thread(_GetDocumentsCheckedOut).Start(new object[] { pw });
                    // show the dialog box
                    pw.ShowDialog();
                    // if the matter has checked out documents, ask if the user wants to check in
                    List<IDocumentInfo> closedocs = checkinonclosedocuments;
                    // ShowDialog blocks this thread until the progress window closes, and only
                    // then is the lookup thread's list read. A null or empty list means there is
                    // nothing to check in, which includes the case where the lookup threw.
                    if (closedocs == null || closedocs.Count == 0)
                    {
                        return;
                    }
                    DocumentCheckinHelper.CheckinDocuments(clientDes, closedocs, clientDes.Name);
                }

            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Animates the progress bar on its own thread until the lookup flag is set, the window's
        /// DialogResult becomes OK, or the window is aborting. The position runs from 0 to 98 and
        /// wraps: when pos reaches 99 it resets to 0 before StepTo, so one sweep is 99 steps of 600
        /// ms, about 59 seconds.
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
                // Checked on every pass because the window can be disposed while this thread
                // sleeps.
                if (pw.IsDisposed)
                    return;
                pw.StepTo(pos++);
                System.Threading.Thread.Sleep(600);
            }
            if (!pw.IsDisposed)
                pw.End();
        }

        /// <summary>
        /// Written by the lookup thread and read on the UI thread after the progress dialog
        /// returns; it stays null if the lookup threw.
        /// </summary>
        private List<IDocumentInfo> checkinonclosedocuments = null;
        /// <summary>
        /// Ends the _ShowProgress loop once _GetDocumentsCheckedOut sets it in its finally block.
        /// </summary>
        private Boolean checkindocumentsfound = false;
        
        /// <summary>
        /// Worker-thread body: gets this record's documents for the logged-on user, keeps those
        /// checked out on this machine, then sets the flag that ends the progress loop. The flag is
        /// never reset, so a second close on the same form skips the animation. An exception here
        /// is logged and the flag is still set.
        /// </summary>
        private void _GetDocumentsCheckedOut(object args)
        {
            try
            {
                // Fetches the logged-on user's documents for this client, then keeps only those
                // checked out to that user on this machine.
                List<IDocumentInfo> docs = DocumentMgmtSessionSingleton.MasterSession.GetDocumentsByUser(Authentication.Instance.LoggedOnUser.ID, clientDes.ID);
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
