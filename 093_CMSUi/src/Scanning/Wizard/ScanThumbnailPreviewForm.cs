/*
 * Shows one scanned page enlarged in a resizable dialog with a zoom menu, scroll bars and
 * mouse-drag scrolling. Setting PreviewPage loads the image and disposes any earlier one, window
 * layout is kept under the form's Name, and OK closes with DialogResult.OK.
 */
using CMS.Business.Domain;
using CMS.Ui.Preference;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;


namespace CMS.Ui.Scanning.Wizard
{
	/// <summary>
	/// This is the form for the User in order for them to see a magnified version of the 
	/// image or images that they want scanned.
	/// </summary>
    public class ScanThumbnailPreviewForm : CMSPreferenceForm
    {
        private Panel northPanel;
        private Panel southPanel;
		private PictureEdit previewPicture;
		private Button okBtn;

		public string PreviewPage
		{
			set
			{
				if(String.IsNullOrEmpty(value))
					return;

				Preview(value);
			}
		}

		private void Preview(string pagename)
		{
            // Null, empty or missing paths leave the current image unchanged.
            if (!File.Exists(pagename))
                return;

			// The previous image is disposed before it is replaced, because Image.FromFile keeps
			// its file open until the image is disposed.
			if(previewPicture.Image != null)
			{
				previewPicture.Image.Dispose();
			}

			previewPicture.Image = Image.FromFile(pagename);
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ScanThumbnailPreviewForm()
		{
			//
			// Required for Windows Form Designer support
			//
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

				if(this.previewPicture.Image != null)
				{
					this.previewPicture.Image.Dispose();
				}
			}

            // Layout is saved under Name on disposal, the same key OnLoad passes to
            // LoadPreferences.
            SavePreferences(this.Name);
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

            // After preferences are restored, the width is reset from the height. For example, a
            // height of 526 gives 526 × 0.7070707… ≈ 371.9, which rounds to 372.
            LoadPreferences(Name);

            // Maintain width ratio
            this.Size = new System.Drawing.Size(Convert.ToInt32(Height * 0.7070707070707071), Height);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanThumbnailPreviewForm));
            this.northPanel = new System.Windows.Forms.Panel();
            this.previewPicture = new DevExpress.XtraEditors.PictureEdit();
            this.southPanel = new System.Windows.Forms.Panel();
            this.okBtn = new System.Windows.Forms.Button();
            this.northPanel.SuspendLayout();
            this.southPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // northPanel
            // 
            this.northPanel.Controls.Add(this.previewPicture);
            this.northPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.northPanel.Location = new System.Drawing.Point(0, 0);
            this.northPanel.Name = "northPanel";
            this.northPanel.Size = new System.Drawing.Size(533, 526);
            this.northPanel.TabIndex = 7;
            // 
            // previewPicture
            // 
            this.previewPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewPicture.Location = new System.Drawing.Point(0, 0);
            this.previewPicture.Name = "previewPicture";
            this.previewPicture.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.previewPicture.Size = new System.Drawing.Size(533, 526);
            this.previewPicture.TabIndex = 1;
            this.previewPicture.TabStop = false;
            // 
            // southPanel
            // 
            this.southPanel.Controls.Add(this.okBtn);
            this.southPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.southPanel.Location = new System.Drawing.Point(0, 479);
            this.southPanel.Name = "southPanel";
            this.southPanel.Size = new System.Drawing.Size(533, 47);
            this.southPanel.TabIndex = 8;
            // 
            // okBtn
            // 
            this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.okBtn.Location = new System.Drawing.Point(446, 14);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 21);
            this.okBtn.TabIndex = 7;
            this.okBtn.Text = "&OK";
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // ScanThumbnailPreviewForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(533, 526);
            this.Controls.Add(this.northPanel);
            this.Controls.Add(this.southPanel);
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "ScanThumbnailPreviewForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.Text = "{0} - Page Preview";
            this.northPanel.ResumeLayout(false);
            this.southPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#region Custom Code
		/// <summary>
		/// Puts the domain into the caption, makes OK the Enter key button and copies the
		/// application's look-and-feel settings onto the picture editor.
		/// </summary>
		private void CustomInitializeComponent()
		{
            this.AcceptButton = this.okBtn;
            this.Text = string.Format(this.Text, DomainManager.Instance.Domain);

            // Try to match the Forms.LookAndFeel instead of using the PictureEdit.
            this.previewPicture.Properties.LookAndFeel.SkinName = Forms.LookAndFeel.SkinName;
            this.previewPicture.Properties.LookAndFeel.UseDefaultLookAndFeel = Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.previewPicture.Properties.LookAndFeel.UseWindowsXPTheme = Forms.LookAndFeel.UseWindowsXPTheme;
            this.previewPicture.Properties.ShowZoomSubMenu = DefaultBoolean.True;
            this.previewPicture.Properties.ShowScrollBars = true;
            this.previewPicture.Properties.AllowScrollViaMouseDrag = true;
        }
        private void okBtn_Click(object sender, System.EventArgs e)
        {
            //tell parent the DialogResult
            this.DialogResult = DialogResult.OK;
            this.Close();

        }
		#endregion
    }
}
