using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Ui.Controls;
using CMS.Ui.Controls.Dialog;
using CMS.Ui.OutlookApi;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Business.Domain;

namespace CMS.Ui.Diary.Sync
{
    /// <summary>
    /// The Diary Sync Widget ~ 
    /// Provides a customised summary form that details all the various Diary Appointments
    /// (Activities) that have to be synchronized between the activity Diary (Contained within
    /// the internal CMS document store) and the external Outlook Diaries (Configured for 
    /// individaul Users or Groups).
    /// 
    /// The form is designed to 'Known' upon - UserControls or Forms to present a list of 
    /// changes for synchronizations, and to perform the 'Sync' synchronization process.
    /// 
    /// Synch occurs in both the Offieevolve and in Outlook
    /// </summary>
    public class DiarySyncSummaryForm : CMSTitleForm
    {

        #region Class Variables

        /// <summary>
        /// The Instance of the Required Controller for carrying out
        /// all actions of the system. 
        /// </summary>
        private DiarySyncUiController syncUiController = null;

        /// <summary>
        /// A Reference to the 'TabControl' that managed the Differences for
        /// both; TalneVia / Outlook ....
        /// </summary>
        private TabControl tabControl;

        /// <summary>
        /// 
        /// A Collevtion of the diary Changes in TalneVia that will need
        /// to be synched.
        /// 
        /// </summary>
        private List<DiaryChange> oeSyncChangeList = null;

        /// <summary>
        /// A collection of the Diary Changes in Outlook that
        /// need to be synchronized onto the Evolve Diary.
        /// </summary>
        private List<DiaryChange> outlookSyncChangeList = null;
        
        /// <summary>
        /// Should the Syncing form
        /// be displayed to the user.
        /// 
        /// Only display the form to the user if 
        /// any syncning is required.
        /// </summary>
        private bool isSyncRequired = true;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #endregion

        /// <summary>
        /// A reference to the lis of changes to be syncnced to
        /// the TalneVia Diary Sync Tab in the form.
        /// </summary>
        private DiarySyncTabPage talneViaTabPage;
        /// <summary>
        /// Receives the changes calculated for the Outlook tab; its list view supplies the second
        /// list handed to PerformSync.
        /// </summary>
        private DiarySyncTabPage outlookTabPage;

        /// <summary>
        /// The Default Constructor, Initiallize data.
        /// </summary>
        public DiarySyncSummaryForm()
        {
            // Designer layout must run first, because CustomInitializeComponent loads changes into
            // the tab pages it creates.
            InitializeComponent();

            // Runs the change calculation inside the constructor, so IsSyncRequired is already
            // meaningful as soon as the form exists.
            CustomInitializeComponent();
        }

        /// <summary>
        /// Sets (Assigns) the List of the TalneVia DiaryChanges to
        /// the TalneVia Sync List View Control
        /// </summary>
        /// <param name="changeList"></param>
        public void SetTalneViaChange(List<DiaryChange> changeList)
        {
            //Asssign the ChageList ~
            talneViaTabPage.syncListView.LoadDiarySyncItems(changeList);
        }

        /// <summary>
        /// The Handler that process a user action via the
        /// Accept button ~
        /// 
        /// Tells the Sync Controller to 
        /// perform a manual, user initiated Synchronization of
        /// Diary information.
        /// 
        /// Actaully Sync's items in both the Outlook
        /// and TalneVia diaries
        /// </summary>
        protected void HandleAcceptButtonClick()
        {
            //Perform the Synchronisation Action ... 
            //(1) ~ TalneVia / (2) ~ Outlook "CheckedSyncItems" ...
            List<DiaryChange> synchedChanges = syncUiController.PerformSync(
                talneViaTabPage.syncListView.CheckedSyncItems,
                outlookTabPage.syncListView.CheckedSyncItems, true
                    );

            //After the Sync ~ Set the button & the Status
            buttonControl.GetButton2().Visible = false;
            // After a sync the Synchronise button is hidden and Cancel is relabelled Close, so the
            // same ticked items cannot be sent a second time from this dialog.
            buttonControl.SetButton3("Close");

            // Success is marked first and failure second: UpdateFailedSyncs only flags rows still
            // showing "Required", so running it first would mark every row as failed.
            UpdateListViewWithSyncStatus(synchedChanges);
        }

        #region Local Methods

        /// <summary>
        /// Init the remaining Items after the base form has been initialized
        /// </summary>
        private void CustomInitializeComponent()
        {
            //Initialize Components ~ Kick-off ..

            //Initialize the Synch Controller, a special *Workflow* Controller
            //that handles all the finger work involved in the Sync Operation

            //Pass through the StateFactory(), that figures out the state for 
            //the Primary & current user (Well, the primary user is the user, so
            //its fine!)
            syncUiController = new DiarySyncUiController(DiarySynchStateFactory.GetSynchState(), new OutlookConnector());

            //Buttons, we need just Synchronize Cancel ~ 
            buttonControl.SetButton2("Synchronise");
            buttonControl.SetButton3("Cancel");
            AcceptButton = buttonControl.GetButton2();
            CancelButton = buttonControl.GetButton3();

            //Assign ..
            buttonControl.SetButton2ClickHandler(new EventHandler(acceptButton_Click));
            buttonControl.SetButton3ClickHandler(new EventHandler(cancelButton_Click));

            //Init the Data after state has been set ..
            InitialiseData();
        }

        /// <summary>
        /// Event Handler for the Cancel button.
        /// </summary>
        /// <param name="sender">Ref. to the Caller</param>
        /// <param name="e">Ref., to the EventArgs</param>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            //Instance of the Cancel button is pressed!
        }

        /// <summary>
        /// Event Handler, for the *ACCEPT* button assigned to the
        /// Run / Sync action. Handlers user 'Run' of the Manual 
        /// Synchronization action ~
        /// </summary>
        /// <param name="sender">Ref.m to the Caller</param>
        /// <param name="e">Ref. to the EventArgs</param>
        private void acceptButton_Click(object sender, EventArgs e)
        {
            // Only AlreadyRunningException is caught here; any other exception from the sync
            // passes on to the caller and the buttons stay unchanged.
            try
            {
                //Handle the Action ~
                HandleAcceptButtonClick();
            }
            catch (AlreadyRunningException ex)
            {
                // The same text is written to the log and shown to the user, so a log entry
                // matches the message the user saw.
                string message = "The diary synch cannot be run at this time as it is already running. Please try again shortly.";
                CMSLogger.Logger.Warn(message, ex);

                // The caption is the current domain name taken from DomainManager.
                MessageBox.Show(message, DomainManager.Instance.Domain,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Initializes the UI data.
        /// </summary>
        private void InitialiseData()
        {
            //Go calculate the Synch Changes ~
            CalculateSyncChanges();
        }

        /// <summary>
        /// Calculates the sync changes for talneVia and Outlook
        /// </summary>
        private void CalculateSyncChanges()
        {
            //Set this flag to True, so that we *always* caxlc Changes ...
            bool syncRequired = true;

            //set count to 2 because we assume changes in both
            int tabPageCount = 2;

            //TalneVia changes
            oeSyncChangeList = syncUiController.CalculateOeChanges(syncRequired);
            // A null result and an empty list are treated alike: both mean this side has nothing
            // to sync.
            if (oeSyncChangeList != null && oeSyncChangeList.Count > 0)
            {
                //Pass the Changes Thro' to the List View Control
                //for the (TalneVia) Tab Page ...
                talneViaTabPage.syncListView.LoadDiarySyncItems(oeSyncChangeList);

                // The page is added back only when it is missing, which stops the same tab
                // appearing twice if changes are calculated again.
                if (!tabControl.Controls.Contains(talneViaTabPage))
                {
                    tabControl.Controls.Add(talneViaTabPage);
                }

            }
            else
            {
                // The tab is removed rather than hidden. Its list view stays empty and still
                // exists, so later status updates on it do nothing.
                tabControl.Controls.Remove(talneViaTabPage);

                //Else-if ~ No Sync's are required ~ remove the control
                tabPageCount--;
            }

            //Outlook changes
            outlookSyncChangeList = syncUiController.CalculateOutlookChanges(syncRequired);
            // Same rule as the Evolve side: null or empty means no Outlook changes.
            if (outlookSyncChangeList != null && outlookSyncChangeList.Count > 0)
            {
                //Pass the Changes Thro' to the List View Control
                //for the (Outlook) Tab Page ...
                outlookTabPage.syncListView.LoadDiarySyncItems(outlookSyncChangeList);

                // The contains check keeps a single Outlook tab even when the page is already
                // present.
                if (!tabControl.Controls.Contains(outlookTabPage))
                {
                    tabControl.Controls.Add(outlookTabPage);
                }

            }
            else
            {
                // Removing the tab leaves outlookTabPage alive, so UpdateListViewWithSyncStatus
                // can still call it without a null check.
                tabControl.Controls.Remove(outlookTabPage);

                //Else-if ~ No Sync's are required ~ remove the control
                tabPageCount--;
            }

            // The count starts at 2 and loses one for each empty side, so 0 means both sides were
            // empty and the form need not be shown.
            if (tabPageCount == 0)
            {
                // The flag is only ever cleared here, never set back to true, so once both sides
                // are found empty the form stays marked as not needed.
                isSyncRequired = false;
            }
        }

        /// <summary>
        /// Check to see if the synching form
        /// is required.
        /// </summary>
        /// <returns></returns>
        public bool IsSyncRequired()
        {
            // Callers should check this before showing the dialog; it is false only when neither
            // side had any changes.
            return isSyncRequired;
        }

        /// <summary>
        /// Updates the list views with the status of the synched changes.
        /// </summary>
        /// <param name="changes"></param>
        private void UpdateListViewWithSyncStatus(List<DiaryChange> changes)
        {
            // Once the Update has been processed, we need to load via
            // the listviews the status of the Synch'd actions ...
            foreach (DiaryChange change in changes)
            {
                // Each change's direction decides which tab it belongs to. A change with any other
                // direction is never marked successful, so it ends up shown as failed.
                if(change.SyncDirection == DiarySyncDirection.TalneViaToOutlook)
                {
                    talneViaTabPage.syncListView.UpdateStatusToSuccess(change);
                }
                else if(change.SyncDirection == DiarySyncDirection.OutlookToTalneVia)
                {
                    outlookTabPage.syncListView.UpdateStatusToSuccess(change);
                }
            }

            // Update any *Failed* Sync's ...
            talneViaTabPage.syncListView.UpdateFailedSyncs();
            // Both lists are swept even if one tab was removed; an empty list view simply has
            // nothing to update.
            outlookTabPage.syncListView.UpdateFailedSyncs();
        }

        #endregion

        #region Method ... MsvcGenrated


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Frees designer components only on explicit disposal, not when called from the
            // finaliser.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new TabControl();
            this.talneViaTabPage = new DiarySyncTabPage();
            this.outlookTabPage = new DiarySyncTabPage();

            dialogPanel.SuspendLayout();
            tabControl.SuspendLayout();
            SuspendLayout();
            // 
            // titlePanel
            // 
            titlePanel.Description = "Review the Diary differences between Evolve and Outlook and synchronise them.";
            titlePanel.Size = new System.Drawing.Size(652, 72);
            titlePanel.Title = "Outlook Diary Synchronisation";
            // 
            // buttonControl
            // 
            buttonControl.Location = new System.Drawing.Point(0, 418);
            buttonControl.Size = new System.Drawing.Size(652, 55);
            // 
            // dialogPanel
            // 
            dialogPanel.Controls.Add(this.tabControl);
            dialogPanel.Padding = new System.Windows.Forms.Padding(3);
            dialogPanel.Size = new System.Drawing.Size(652, 346);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.talneViaTabPage);
            this.tabControl.Controls.Add(this.outlookTabPage);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(3, 3);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.ShowToolTips = true;
            this.tabControl.Size = new System.Drawing.Size(646, 340);
            this.tabControl.TabIndex = 0;
            // 
            // talneViaTabPage
            // 
            this.talneViaTabPage.Location = new System.Drawing.Point(4, 22);
            this.talneViaTabPage.Name = "talneViaTabPage";
            this.talneViaTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.talneViaTabPage.Size = new System.Drawing.Size(638, 314);
            this.talneViaTabPage.TabIndex = 0;
            this.talneViaTabPage.Text = "Evolve changes";
            this.talneViaTabPage.UseVisualStyleBackColor = true;
            // 
            // outlookTabPage
            // 
            this.outlookTabPage.Location = new System.Drawing.Point(4, 22);
            this.outlookTabPage.Name = "outlookTabPage";
            this.outlookTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.outlookTabPage.Size = new System.Drawing.Size(526, 146);
            this.outlookTabPage.TabIndex = 1;
            this.outlookTabPage.Text = "Outlook changes";
            this.outlookTabPage.UseVisualStyleBackColor = true;
            // 
            // DiarySyncSummaryForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(652, 473);
            MinimizeBox = false;
            Name = "DiarySyncSummaryForm";
            SizeGripStyle = SizeGripStyle.Show;
            this.Text = "Diary Synchronisation";
            dialogPanel.ResumeLayout(false);
            tabControl.ResumeLayout(false);
            ResumeLayout(false);

        }

        #endregion
        #endregion
    }
}
