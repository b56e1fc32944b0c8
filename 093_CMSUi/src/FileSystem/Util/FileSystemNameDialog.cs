/*
 * Collects a single name from the user in a modal dialog. The caller can preset the text through
 * NewName and read it back trimmed once the dialog closes. Save closes with OK only when the
 * trimmed text is non-empty; otherwise it shows a message and keeps the dialog open. Cancel closes
 * with Cancel. The window title is prefixed with the current domain, first by the constructor and
 * again whenever Caption is set.
 */
namespace CMS.Ui.FileSystem.Util
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using CMS.Business.Domain;

	/// <summary>
	/// Dialog for entering a new file system name.
	/// </summary>
	public class FileSystemNameDialog : System.Windows.Forms.Form
	{
		#region Controls
			private System.Windows.Forms.Label label1;
			private CMS.Ui.Util.FileNameTextBox folderNameText;
			private System.Windows.Forms.Panel fixBottomPanel;
			private System.Windows.Forms.Button cancelButton;
			private System.Windows.Forms.Button acceptButton;
		#endregion

		public string NewName
		{
			get
			{
				// Trimming makes whitespace-only input count as empty in acceptButton_Click, and
				// returns "a" for input "  a ".
				return folderNameText.Text.Trim();
			}
			set
			{
				folderNameText.Text = value;
			}
		}

		public string Caption
		{
			set
			{
				// This replaces the domain-prefixed default title set in
				// CustomInitializeComponent, so "Rename" yields the domain, " - ", then "Rename".
				this.Text = DomainManager.Instance.Domain + " - " + value;
			}
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FileSystemNameDialog()
		{
			InitializeComponent();
			// This must run after InitializeComponent, because it overwrites the designer title
			// "CMS - New Name" with the domain-prefixed one.
			CustomInitializeComponent();
		}

		/// <summary>  
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FileSystemNameDialog));
			this.label1 = new System.Windows.Forms.Label();
			this.folderNameText = new CMS.Ui.Util.FileNameTextBox();
			this.fixBottomPanel = new System.Windows.Forms.Panel();
			this.acceptButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.fixBottomPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// folderNameText
			// 
			this.folderNameText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.folderNameText.Location = new System.Drawing.Point(80, 8);
			this.folderNameText.MaxLength = 145;
			this.folderNameText.Name = "folderNameText";
			this.folderNameText.Size = new System.Drawing.Size(424, 20);
			this.folderNameText.TabIndex = 1;
			this.folderNameText.Text = "";
			// 
			// fixBottomPanel
			// 
			this.fixBottomPanel.Controls.Add(this.acceptButton);
			this.fixBottomPanel.Controls.Add(this.cancelButton);
			this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.fixBottomPanel.Location = new System.Drawing.Point(0, 36);
			this.fixBottomPanel.Name = "fixBottomPanel";
			this.fixBottomPanel.Size = new System.Drawing.Size(512, 48);
			this.fixBottomPanel.TabIndex = 2;
			// 
			// acceptButton
			// 
			this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.acceptButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.acceptButton.Location = new System.Drawing.Point(346, 8);
			this.acceptButton.Name = "acceptButton";
			this.acceptButton.Size = new System.Drawing.Size(75, 21);
			this.acceptButton.TabIndex = 1;
			this.acceptButton.Text = "&Save";
			this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(429, 8);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 21);
			this.cancelButton.TabIndex = 0;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// FileSystemNameDialog
			// 
			this.AcceptButton = this.acceptButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(512, 84);
			this.Controls.Add(this.fixBottomPanel);
			this.Controls.Add(this.folderNameText);
			this.Controls.Add(this.label1);
			this.Icon = CMS.Ui.Forms.Properties.Resources.App;
			this.Name = "FileSystemNameDialog";
			this.Text = "CMS - New Name";
			this.fixBottomPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void CustomInitializeComponent() 
		{
			AcceptButton = acceptButton;
			CancelButton = cancelButton;

			this.Text = DomainManager.Instance.Domain + " - " + "New Name";
		}
		private void acceptButton_Click(object sender, System.EventArgs e)
		{
			// Because NewName trims, a name of only spaces is rejected here and the dialog stays
			// open.
			if(this.NewName.Length == 0)
			{
				MessageBox.Show("Please enter a valid filename before attempting to continue.", 
					DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				// Setting OK before closing is what lets a ShowDialog caller tell a save apart
				// from Cancel or the window close box.
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
