/*
 * Shows a modal reminder dialog over the desktop's MDI parent window, with an optional View
 * button. The static Show methods build the form, set its text through write-only properties and
 * return the DialogResult: Yes from the View button, Ignore from the Ignore button.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using CMS.Business.Domain;
using CMS.Ui.Desktop;
using CMS.Ui.Forms.Properties;

namespace CMS.Ui.Forms
{
	public class ReminderMessageBox : AutoTimesheetForm
	{
        private Panel fixBottomPanel;
        private Button viewButton;
        private Button ignoreButton;
        private Panel imagePanel;
        private PictureBox pictureBox;
        private Panel textPanel;
        private Label messageText;
        private IContainer components = null;

		public ReminderMessageBox()
		{
			InitializeComponent();
			// The designer sets Text to "{0} - Reminder", so this line fills in the current
			// domain; the Caption setter later replaces the whole title.
			this.Text = string.Format(Text, DomainManager.Instance.Domain);
		}

		#region Public Properties

		public string Caption
		{
			set
			{
				this.Text = value;
			}
		}

		public string Message
		{
			set
			{
				messageText.Text = value;
			}
		}

		/// <summary>
		/// Visibility and enabled state change together, so a hidden View button cannot be used
		/// either.
		/// </summary>
		private bool AllowView
		{
			set
			{
				viewButton.Visible = viewButton.Enabled = value;
			}
		}

		#endregion

		#region Static Show Members

		/// <summary>
		/// This overload keeps the domain title set in the constructor and hides the View button.
		/// </summary>
		public static DialogResult Show(string message)
		{
			ReminderMessageBox mb = new ReminderMessageBox();
			mb.ShowInTaskbar = false;
			mb.Message = message;
			mb.AllowView = false;
			mb.StartPosition = FormStartPosition.CenterScreen;
			return mb.ShowDialog(DesktopMdiParent.Instance.MdiParent);
		}

		public static DialogResult Show(string message, string caption, bool allowView )
		{
			ReminderMessageBox mb = new ReminderMessageBox();
			mb.ShowInTaskbar = false;
			mb.Caption = caption;
			mb.Message = message;
			mb.AllowView = allowView;
			mb.StartPosition = FormStartPosition.CenterScreen;
			return mb.ShowDialog(DesktopMdiParent.Instance.MdiParent);
		}
		#endregion

		private void OnView(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Yes;
			Close();
		}

		private void OnIgnore(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Ignore;
			Close();
		}
		#region Windows Form Designer generated code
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

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReminderMessageBox));
            this.fixBottomPanel = new System.Windows.Forms.Panel();
            this.viewButton = new System.Windows.Forms.Button();
            this.ignoreButton = new System.Windows.Forms.Button();
            this.imagePanel = new System.Windows.Forms.Panel();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.textPanel = new System.Windows.Forms.Panel();
            this.messageText = new System.Windows.Forms.Label();
            this.fixBottomPanel.SuspendLayout();
            this.imagePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.textPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // fixBottomPanel
            // 
            this.fixBottomPanel.Controls.Add(this.viewButton);
            this.fixBottomPanel.Controls.Add(this.ignoreButton);
            this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fixBottomPanel.Location = new System.Drawing.Point(0, 66);
            this.fixBottomPanel.Name = "fixBottomPanel";
            this.fixBottomPanel.Size = new System.Drawing.Size(521, 48);
            this.fixBottomPanel.TabIndex = 1;
            // 
            // viewButton
            // 
            this.viewButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.viewButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.viewButton.Location = new System.Drawing.Point(355, 8);
            this.viewButton.Name = "viewButton";
            this.viewButton.Size = new System.Drawing.Size(75, 21);
            this.viewButton.TabIndex = 1;
            this.viewButton.Text = "&View";
            this.viewButton.Click += new System.EventHandler(this.OnView);
            // 
            // ignoreButton
            // 
            this.ignoreButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ignoreButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ignoreButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ignoreButton.Location = new System.Drawing.Point(438, 8);
            this.ignoreButton.Name = "ignoreButton";
            this.ignoreButton.Size = new System.Drawing.Size(75, 21);
            this.ignoreButton.TabIndex = 0;
            this.ignoreButton.Text = "&Ignore";
            this.ignoreButton.Click += new System.EventHandler(this.OnIgnore);
            // 
            // imagePanel
            // 
            this.imagePanel.Controls.Add(this.pictureBox);
            this.imagePanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.imagePanel.Location = new System.Drawing.Point(0, 0);
            this.imagePanel.Name = "imagePanel";
            this.imagePanel.Size = new System.Drawing.Size(53, 66);
            this.imagePanel.TabIndex = 2;
            // 
            // pictureBox
            // 
            this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox.ErrorImage = ((System.Drawing.Image)(resources.GetObject("pictureBox.ErrorImage")));
            this.pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
            this.pictureBox.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox.InitialImage")));
            this.pictureBox.Location = new System.Drawing.Point(0, 0);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(53, 66);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            // 
            // textPanel
            // 
            this.textPanel.Controls.Add(this.messageText);
            this.textPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textPanel.Location = new System.Drawing.Point(53, 0);
            this.textPanel.Name = "textPanel";
            this.textPanel.Size = new System.Drawing.Size(468, 66);
            this.textPanel.TabIndex = 3;
            // 
            // messageText
            // 
            this.messageText.Location = new System.Drawing.Point(3, 9);
            this.messageText.Name = "messageText";
            this.messageText.Size = new System.Drawing.Size(423, 60);
            this.messageText.TabIndex = 3;
            this.messageText.Text = resources.GetString("messageText.Text");
            this.messageText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ReminderMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(521, 114);
            this.Controls.Add(this.textPanel);
            this.Controls.Add(this.imagePanel);
            this.Controls.Add(this.fixBottomPanel);
            this.Icon = global::CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "ReminderMessageBox";
            this.Text = "{0} - Reminder";
            this.fixBottomPanel.ResumeLayout(false);
            this.imagePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.textPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
