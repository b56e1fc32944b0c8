/*
 * Dialog that picks a transcriber and a priority for reassigning a dictation; the caller reads
 * User, Priority and Status after it closes. Status is always Pending, whatever is chosen. The
 * priority list holds every DictationPriority value and starts with the first one selected.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using CMS.Business.User;
using CMS.Ui.Forms;
using CMS.Business.Dictation;
using CMS.Ui.Images;

namespace CMS.Ui.Dictation.Util
{
	public class ReassignDictationForm : System.Windows.Forms.Form
	{
		#region Properties
		public CMS.Business.User.IUserInfo User
		{
			get { return userComboBox.SelectedUser; }
			set { userComboBox.SelectedUser = value; }
		}

        public DictationStatus Status
        {
            get { return DictationStatus.Pending; }
        }

		public CMS.Business.Dictation.DictationPriority Priority
		{
			// Casts the selected item back to the enum; the list holds only enum values and starts
			// at index 0.
			get { return (CMS.Business.Dictation.DictationPriority)priorityComboBox.SelectedItem; }
			set { priorityComboBox.SelectedItem = value; }
		}
		#endregion Properties

		private System.Windows.Forms.Panel fixBottomPanel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Splitter splitter;
		private System.Windows.Forms.Panel mainFillPanel;
		private System.Windows.Forms.Label userLabel;
		private CMS.Ui.Forms.UserComboBox userComboBox;
		private System.Windows.Forms.ComboBox priorityComboBox;
		private System.Windows.Forms.Label priorityLabel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ReassignDictationForm()
		{
			InitializeComponent();
			CustomInitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReassignDictationForm));
			this.fixBottomPanel = new System.Windows.Forms.Panel();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.splitter = new System.Windows.Forms.Splitter();
			this.mainFillPanel = new System.Windows.Forms.Panel();
			this.priorityComboBox = new System.Windows.Forms.ComboBox();
			this.priorityLabel = new System.Windows.Forms.Label();
			this.userComboBox = new CMS.Ui.Forms.UserComboBox(false);
			this.userLabel = new System.Windows.Forms.Label();
			this.fixBottomPanel.SuspendLayout();
			this.mainFillPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// fixBottomPanel
			// 
			this.fixBottomPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.okButton,
																						  this.cancelButton});
			this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.fixBottomPanel.Location = new System.Drawing.Point(0, 70);
			this.fixBottomPanel.Name = "fixBottomPanel";
			this.fixBottomPanel.Size = new System.Drawing.Size(360, 48);
			this.fixBottomPanel.TabIndex = 1;
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okButton.Location = new System.Drawing.Point(194, 8);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 21);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "&Reassign";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(277, 8);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 21);
			this.cancelButton.TabIndex = 0;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// splitter
			// 
			this.splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter.Location = new System.Drawing.Point(0, 67);
			this.splitter.Name = "splitter";
			this.splitter.Size = new System.Drawing.Size(360, 3);
			this.splitter.TabIndex = 2;
			this.splitter.TabStop = false;
			// 
			// mainFillPanel
			// 
			this.mainFillPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.priorityComboBox,
																						this.priorityLabel,
																						this.userComboBox,
																						this.userLabel});
			this.mainFillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainFillPanel.Location = new System.Drawing.Point(0, 0);
			this.mainFillPanel.Name = "mainFillPanel";
			this.mainFillPanel.Size = new System.Drawing.Size(360, 67);
			this.mainFillPanel.TabIndex = 3;
			// 
			// priorityComboBox
			// 
			this.priorityComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.priorityComboBox.Location = new System.Drawing.Point(76, 36);
			this.priorityComboBox.Name = "priorityComboBox";
			this.priorityComboBox.Size = new System.Drawing.Size(108, 21);
			this.priorityComboBox.TabIndex = 3;
			// 
			// priorityLabel
			// 
			this.priorityLabel.Location = new System.Drawing.Point(8, 36);
			this.priorityLabel.Name = "priorityLabel";
			this.priorityLabel.Size = new System.Drawing.Size(60, 24);
			this.priorityLabel.TabIndex = 2;
			this.priorityLabel.Text = "Priority";
			this.priorityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// userComboBox
			// 
			this.userComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.userComboBox.Location = new System.Drawing.Point(76, 8);
			this.userComboBox.Name = "userComboBox";
			this.userComboBox.SelectedUser = null;
			this.userComboBox.Size = new System.Drawing.Size(276, 21);
			this.userComboBox.TabIndex = 1;
			// 
			// userLabel
			// 
			this.userLabel.Location = new System.Drawing.Point(8, 8);
			this.userLabel.Name = "userLabel";
			this.userLabel.Size = new System.Drawing.Size(60, 24);
			this.userLabel.TabIndex = 0;
			this.userLabel.Text = "User";
			this.userLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ReassignDictationForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(360, 118);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.mainFillPanel,
																		  this.splitter,
																		  this.fixBottomPanel});
			this.Icon = CMS.Ui.Forms.Properties.Resources.App;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReassignDictationForm";
			this.Text = "ReassignDictationForm";
			this.fixBottomPanel.ResumeLayout(false);
			this.mainFillPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The title uses the domain name, and DropDownList style blocks free text, so only listed
		/// priorities can be picked. The user list is filled by passing it the "Transcriber"
		/// argument.
		/// </summary>
		private void CustomInitializeComponent()
		{
			this.Text = CMS.Business.Domain.DomainManager.Instance.Domain + " - Reassign Dictation";

			foreach ( CMS.Business.Dictation.DictationPriority dp in Enum.GetValues(typeof(CMS.Business.Dictation.DictationPriority)) )
				priorityComboBox.Items.Add(dp);

			priorityComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			priorityComboBox.SelectedIndex = 0;

			userComboBox.InitializeData("Transcriber");
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// Nothing is saved here; the chosen values stay in the properties for the caller to
			// read.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
	}
}
