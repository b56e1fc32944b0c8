/*
 * Deletes stored document versions in a chosen date range, keeping a set number of versions,
 * through the master document session. Purge checks for a comment and a valid range, asks for
 * confirmation, then runs PurgeAction on a thread-pool task while Cancel takes the Purge button's
 * place. Cancel asks the session to stop the purge task. The handlers share the _cancel flag: it
 * is cleared when a purge starts and set when one is refused, cancelled or finished. PurgeAction
 * reports completion only while the flag is clear.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using CMS.Security;
using CMS.Business.Domain;
using CMS.Ui.Util;
using CMS.Ui.Search;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Business.Workflow;
using System.Threading.Tasks;

namespace CMS.Ui.Forms.AdminManagementForm
{
    public class PurgeStorageAdminControl : UserControl, IAdminManagementComponent
    {
        private Button buttonRun;
        private GroupBox purgeStorageGroupBox;
        private Panel panelFromDate;
        private Label labelFrom;
        private Panel panelToDate;
        private Label labelTo;
        private TextBoxWithScrollLeft textBoxComment;
        private Label labelComment;
        private NumericUpDown numRetainVersion;
        private Label labelRetainVersion;
        private Button buttonCancel;

        UserComboBox fromUserCombo = null;
        UserComboBox toUserCombo = null;
        NullableDateTimePicker fromDate = null;
        NullableDateTimePicker toDate = null;
        bool _cancel = false;

        public IDocumentMgmtSession _masterSession = DocumentMgmtSessionSingleton.MasterSession;

        private System.ComponentModel.Container components = null;

        #region Constructors

        public PurgeStorageAdminControl()
        {
            InitializeComponent();
            // Cancel starts hidden and disabled. ChangeButtonStatusTo swaps it with Purge while a
            // purge runs.
            buttonCancel.Visible = false;
            buttonCancel.Enabled = false;

            // Both pickers show the day, the full month name and a four-digit year.
            fromDate = new NullableDateTimePicker();
            fromDate.Format = DateTimePickerFormat.Custom;
            fromDate.CustomFormat = "d MMMM yyyy";
            panelFromDate.Controls.Add(fromDate);

            toDate = new NullableDateTimePicker();
            toDate.Format = DateTimePickerFormat.Custom;
            toDate.CustomFormat = "d MMMM yyyy";
            panelToDate.Controls.Add(toDate);
        }

        #endregion

        private void PurgeAction()
        {

            // The range runs from midnight of the From day to one tick before the day after the To
            // value. The retain count comes from the spinner, which allows 1 to 100000.
            _masterSession.PurgeDocumentVersions(fromDate.Value.Date, toDate.Value.AddDays(1).AddTicks(-1), (int)numRetainVersion.Value, textBoxComment.Text.ToString());
            if (!_cancel)
            {
                MessageBox.Show("Purge Completed", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                textBoxComment.Text = "";
                ChangeButtonStatusTo(true);
                _cancel = true;
            }
        }

        public string ComponentName
        {
            get { return "Purge Storage"; }
        }

        public bool IsEnabled
        {
            get { return true; }
        }

        private async void ButtonCancel_Click(object sender, EventArgs e)
        {
            ChangeButtonStatusTo(true);
            _masterSession.CancelDocumentVersionPurgeTask();
            MessageBox.Show("Purge Cancelled.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
            _cancel = true;
        }

        /// <summary>
        /// True shows and enables Purge and hides Cancel. False does the reverse, so only one of
        /// the two buttons can be used at a time.
        /// </summary>
        private void ChangeButtonStatusTo(bool status)
        {
            buttonCancel.Visible = !status;
            buttonCancel.Enabled = !status;
            buttonRun.Visible = status;
            buttonRun.Enabled = status;
        }

        private async void buttonRun_Click(object sender, EventArgs e)
        {
            // An empty comment blocks the purge. A comment of only spaces still passes this check.
            if (string.IsNullOrEmpty(textBoxComment.Text))
            {
                MessageBox.Show("Please provide a valid comment prior to deleting documents", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _cancel = true;
                ChangeButtonStatusTo(true);
                return;
            }

            DateTime fromDateValue = fromDate.Value.Date;
            // Adding a day and subtracting one tick makes the To bound the last instant of the To
            // day. So From and To on the same day pass the check below, and only a From day later
            // than the To day is refused.
            DateTime toDateValue = toDate.Value.Date.AddDays(1).AddTicks(-1);
            
            if (fromDateValue > toDateValue)
            {
                MessageBox.Show("From Date is greater than To Date, please enter correct date ranges", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                _cancel = true;
                ChangeButtonStatusTo(true);
                return;
            }

            DialogResult result = MessageBox.Show(string.Format("Are you sure to delete the documents for Entity, Client and Matter? From {0} To {1}", fromDate.Value.Date.ToShortDateString(), toDate.Value.Date.AddDays(1).AddTicks(-1).ToShortDateString()),
            DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                _cancel = false;
                ChangeButtonStatusTo(false);
                // The buttons are swapped before the await so that Cancel is available while
                // PurgeAction runs off the UI thread.
                await System.Threading.Tasks.Task.Run(() => PurgeAction());
            }
            else if (result == DialogResult.No)
            {
                _cancel = true;
                ChangeButtonStatusTo(true);
                return;
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.buttonRun = new System.Windows.Forms.Button();
            this.purgeStorageGroupBox = new System.Windows.Forms.GroupBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBoxComment = new CMS.Ui.Search.TextBoxWithScrollLeft();
            this.labelComment = new System.Windows.Forms.Label();
            this.numRetainVersion = new System.Windows.Forms.NumericUpDown();
            this.labelRetainVersion = new System.Windows.Forms.Label();
            this.panelToDate = new System.Windows.Forms.Panel();
            this.labelTo = new System.Windows.Forms.Label();
            this.panelFromDate = new System.Windows.Forms.Panel();
            this.labelFrom = new System.Windows.Forms.Label();
            this.purgeStorageGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRetainVersion)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonRun
            // 
            this.buttonRun.Location = new System.Drawing.Point(554, 322);
            this.buttonRun.Name = "buttonRun";
            this.buttonRun.Size = new System.Drawing.Size(75, 23);
            this.buttonRun.TabIndex = 0;
            this.buttonRun.Text = "Purge";
            this.buttonRun.UseVisualStyleBackColor = true;
            this.buttonRun.Click += new System.EventHandler(this.buttonRun_Click);
            // 
            // purgeStorageGroupBox
            // 
            this.purgeStorageGroupBox.Controls.Add(this.buttonCancel);
            this.purgeStorageGroupBox.Controls.Add(this.textBoxComment);
            this.purgeStorageGroupBox.Controls.Add(this.labelComment);
            this.purgeStorageGroupBox.Controls.Add(this.numRetainVersion);
            this.purgeStorageGroupBox.Controls.Add(this.labelRetainVersion);
            this.purgeStorageGroupBox.Controls.Add(this.panelToDate);
            this.purgeStorageGroupBox.Controls.Add(this.labelTo);
            this.purgeStorageGroupBox.Controls.Add(this.panelFromDate);
            this.purgeStorageGroupBox.Controls.Add(this.labelFrom);
            this.purgeStorageGroupBox.Controls.Add(this.buttonRun);
            this.purgeStorageGroupBox.Location = new System.Drawing.Point(16, 3);
            this.purgeStorageGroupBox.Name = "purgeStorageGroupBox";
            this.purgeStorageGroupBox.Size = new System.Drawing.Size(650, 370);
            this.purgeStorageGroupBox.TabIndex = 1;
            this.purgeStorageGroupBox.TabStop = false;
            this.purgeStorageGroupBox.Text = "Purge Storage";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(464, 322);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 13;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // textBoxComment
            // 
            this.textBoxComment.Location = new System.Drawing.Point(100, 146);
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.Size = new System.Drawing.Size(405, 126);
            this.textBoxComment.TabIndex = 12;
            this.textBoxComment.Text = "";
            // 
            // labelComment
            // 
            this.labelComment.AutoSize = true;
            this.labelComment.Location = new System.Drawing.Point(17, 149);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size(54, 13);
            this.labelComment.TabIndex = 11;
            this.labelComment.Text = "Comment:";
            // 
            // numRetainVersion
            // 
            this.numRetainVersion.Location = new System.Drawing.Point(100, 110);
            this.numRetainVersion.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numRetainVersion.Name = "numRetainVersion";
            this.numRetainVersion.Size = new System.Drawing.Size(120, 20);
            this.numRetainVersion.TabIndex = 10;
            this.numRetainVersion.Minimum = 1;
            // 
            // labelRetainVersion
            // 
            this.labelRetainVersion.AutoSize = true;
            this.labelRetainVersion.Location = new System.Drawing.Point(17, 112);
            this.labelRetainVersion.Name = "labelRetainVersion";
            this.labelRetainVersion.Size = new System.Drawing.Size(83, 13);
            this.labelRetainVersion.TabIndex = 8;
            this.labelRetainVersion.Text = "Retain versions:";
            // 
            // panelToDate
            // 
            this.panelToDate.Location = new System.Drawing.Point(100, 62);
            this.panelToDate.Name = "panelToDate";
            this.panelToDate.Size = new System.Drawing.Size(200, 27);
            this.panelToDate.TabIndex = 7;
            // 
            // labelTo
            // 
            this.labelTo.AutoSize = true;
            this.labelTo.Location = new System.Drawing.Point(17, 68);
            this.labelTo.Name = "labelTo";
            this.labelTo.Size = new System.Drawing.Size(23, 13);
            this.labelTo.TabIndex = 6;
            this.labelTo.Text = "To:";
            // 
            // panelFromDate
            // 
            this.panelFromDate.Location = new System.Drawing.Point(99, 25);
            this.panelFromDate.Name = "panelFromDate";
            this.panelFromDate.Size = new System.Drawing.Size(200, 27);
            this.panelFromDate.TabIndex = 5;
            // 
            // labelFrom
            // 
            this.labelFrom.AutoSize = true;
            this.labelFrom.Location = new System.Drawing.Point(16, 31);
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.Size = new System.Drawing.Size(33, 13);
            this.labelFrom.TabIndex = 4;
            this.labelFrom.Text = "From:";
            // 
            // PurgeStorageAdminControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.purgeStorageGroupBox);
            this.Name = "PurgeStorageAdminControl";
            this.Size = new System.Drawing.Size(697, 414);
            this.purgeStorageGroupBox.ResumeLayout(false);
            this.purgeStorageGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRetainVersion)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
