/*
 * Lets an administrator move all Key Dates from one user to another. The constructor puts two user
 * pickers into placeholder panels and attaches the button handler. The handler checks that both
 * users are chosen and asks for confirmation. It then has the reminder session, resolved by name,
 * reassign by user ID, and reports how many Key Dates moved. The control lists itself as "Key
 * Dates" and is always enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using CMS.Business.Reminder;
using CMS.Business.Util;
using CMS.Util;
using CMS.Security;
using CMS.Business.Domain;
using CMS.Ui.Util;

namespace CMS.Ui.Forms.AdminManagementForm
{
	public class KeyDatesAdminControl : UserControl, IAdminManagementComponent
	{
		private Button buttonReassign;
		private GroupBox reassignKeyDatesGroupBox;
        private Label labelFrom;
        private Panel panelFrom;
        private System.Windows.Forms.Label labelTo;
        private System.Windows.Forms.Panel panelTo;

        UserComboBox fromUserCombo = null;
        UserComboBox toUserCombo = null;

		private System.ComponentModel.Container components = null;

		#region Constructors

		public KeyDatesAdminControl()
		{
			InitializeComponent();

            // Each picker fills its designer panel through DockStyle.Fill, so the panels set where
            // the pickers appear and how large they are.
            fromUserCombo = new UserComboBox(false);
            fromUserCombo.Dock = DockStyle.Fill;
            fromUserCombo.InitializeData(false);
            panelFrom.Controls.Add(fromUserCombo);

            toUserCombo = new UserComboBox(false);
            toUserCombo.Dock = DockStyle.Fill;
            toUserCombo.InitializeData(false);
            panelTo.Controls.Add(toUserCombo);

            // The click handler is attached here rather than in InitializeComponent, after both
            // pickers exist.
            buttonReassign.Click += new System.EventHandler(this.OnReassignClick);
		}

		#endregion

		#region Form controls event handlers
		private void OnReassignClick(object sender, EventArgs e)
		{
            // If either picker is left empty, the action stops with a warning before any session
            // call.
            if (fromUserCombo.SelectedUser == null || toUserCombo.SelectedUser == null)
            {
                MessageBox.Show("Please select a From and To user", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (MessageBox.Show(string.Format("Are you sure you want to re-assign all Key Dates from {0} to {1}", fromUserCombo.SelectedUser.FriendlyName, toUserCombo.SelectedUser.FriendlyName),
                DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // The session is looked up on each click. The integer it returns is the count shown,
            // so 12 gives "Re-assigned 12 Key Dates".
            ReminderMgmtSession session = SessionResolver.Resolve<ReminderMgmtSession>("ReminderMgmtSession");

            int result = session.ReassignKeyDates(fromUserCombo.SelectedUser.ID, toUserCombo.SelectedUser.ID);

            MessageBox.Show(string.Format("Re-assigned {0} Key Dates from {1} to {2}", result, fromUserCombo.SelectedUser.FriendlyName,
                toUserCombo.SelectedUser.FriendlyName), DomainManager.Instance.Domain,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		#endregion

		#region IAdminManagementComponent Members

        public string ComponentName
		{
			get { return "Key Dates"; }
		}

		public bool IsEnabled
		{
			get { return true; }
		}

		#endregion

		#region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }


		private void InitializeComponent()
		{
            this.buttonReassign = new System.Windows.Forms.Button();
            this.reassignKeyDatesGroupBox = new System.Windows.Forms.GroupBox();
            this.panelTo = new System.Windows.Forms.Panel();
            this.labelTo = new System.Windows.Forms.Label();
            this.labelFrom = new System.Windows.Forms.Label();
            this.panelFrom = new System.Windows.Forms.Panel();
            this.reassignKeyDatesGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonReassign
            // 
            this.buttonReassign.Location = new System.Drawing.Point(224, 122);
            this.buttonReassign.Name = "buttonReassign";
            this.buttonReassign.Size = new System.Drawing.Size(75, 23);
            this.buttonReassign.TabIndex = 0;
            this.buttonReassign.Text = "Re-assign";
            this.buttonReassign.UseVisualStyleBackColor = true;
            // 
            // reassignKeyDatesGroupBox
            // 
            this.reassignKeyDatesGroupBox.Controls.Add(this.panelTo);
            this.reassignKeyDatesGroupBox.Controls.Add(this.labelTo);
            this.reassignKeyDatesGroupBox.Controls.Add(this.labelFrom);
            this.reassignKeyDatesGroupBox.Controls.Add(this.panelFrom);
            this.reassignKeyDatesGroupBox.Controls.Add(this.buttonReassign);
            this.reassignKeyDatesGroupBox.Location = new System.Drawing.Point(16, 3);
            this.reassignKeyDatesGroupBox.Name = "reassignKeyDatesGroupBox";
            this.reassignKeyDatesGroupBox.Size = new System.Drawing.Size(650, 223);
            this.reassignKeyDatesGroupBox.TabIndex = 1;
            this.reassignKeyDatesGroupBox.TabStop = false;
            this.reassignKeyDatesGroupBox.Text = "Re-assign Key Dates";
            // 
            // panelTo
            // 
            this.panelTo.Location = new System.Drawing.Point(99, 71);
            this.panelTo.Name = "panelTo";
            this.panelTo.Size = new System.Drawing.Size(200, 27);
            this.panelTo.TabIndex = 2;
            // 
            // labelTo
            // 
            this.labelTo.AutoSize = true;
            this.labelTo.Location = new System.Drawing.Point(16, 71);
            this.labelTo.Name = "labelTo";
            this.labelTo.Size = new System.Drawing.Size(23, 13);
            this.labelTo.TabIndex = 3;
            this.labelTo.Text = "To:";
            // 
            // labelFrom
            // 
            this.labelFrom.AutoSize = true;
            this.labelFrom.Location = new System.Drawing.Point(16, 38);
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.Size = new System.Drawing.Size(33, 13);
            this.labelFrom.TabIndex = 2;
            this.labelFrom.Text = "From:";
            // 
            // panelFrom
            // 
            this.panelFrom.Location = new System.Drawing.Point(99, 38);
            this.panelFrom.Name = "panelFrom";
            this.panelFrom.Size = new System.Drawing.Size(200, 27);
            this.panelFrom.TabIndex = 1;
            // 
            // KeyDatesAdminControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.reassignKeyDatesGroupBox);
            this.Name = "KeyDatesAdminControl";
            this.Size = new System.Drawing.Size(697, 414);
            this.reassignKeyDatesGroupBox.ResumeLayout(false);
            this.reassignKeyDatesGroupBox.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion
	}
}
