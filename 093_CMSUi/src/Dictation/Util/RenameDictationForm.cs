/*
 * Asks the user for a new dictation name in a small dialog and returns it through DictationName.
 * Rename accepts only a name with non-blank text and then closes with DialogResult.OK. Cancel or
 * the Esc key yields Cancel. The entry box is limited to 50 characters.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui.Dictation.Util
{
	public class RenameDictationForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel fixBottomPanel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Splitter splitter;
		private System.Windows.Forms.Panel mainFillPanel;
		private System.Windows.Forms.Label dictationLabel;
		private CMS.Ui.Util.FileNameTextBox dictationNameText;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		#region Form Properties

		/// <summary>
		/// The getter trims surrounding whitespace, so "  Notes " comes back as "Notes"; the setter
		/// stores text as given.
		/// </summary>
		public string DictationName
		{
			get	{ return	dictationNameText.Text.Trim(); }
			set	{ dictationNameText.Text = value; }
		}

		#endregion
		
		public RenameDictationForm()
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RenameDictationForm));
            this.fixBottomPanel = new System.Windows.Forms.Panel();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.splitter = new System.Windows.Forms.Splitter();
            this.mainFillPanel = new System.Windows.Forms.Panel();
            this.dictationNameText = new CMS.Ui.Util.FileNameTextBox();
            this.dictationLabel = new System.Windows.Forms.Label();
            this.fixBottomPanel.SuspendLayout();
            this.mainFillPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // fixBottomPanel
            // 
            this.fixBottomPanel.Controls.Add(this.okButton);
            this.fixBottomPanel.Controls.Add(this.cancelButton);
            this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fixBottomPanel.Location = new System.Drawing.Point(0, 38);
            this.fixBottomPanel.Name = "fixBottomPanel";
            this.fixBottomPanel.Size = new System.Drawing.Size(504, 48);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.okButton.Location = new System.Drawing.Point(338, 8);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 21);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "&Rename";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(421, 8);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 21);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // splitter
            // 
            this.splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter.Location = new System.Drawing.Point(0, 35);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(504, 3);
            this.splitter.TabStop = false;
            // 
            // mainFillPanel
            // 
            this.mainFillPanel.Controls.Add(this.dictationNameText);
            this.mainFillPanel.Controls.Add(this.dictationLabel);
            this.mainFillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainFillPanel.Location = new System.Drawing.Point(0, 0);
            this.mainFillPanel.Name = "mainFillPanel";
            this.mainFillPanel.Size = new System.Drawing.Size(504, 35);
            // 
            // dictationNameText
            // 
            this.dictationNameText.Location = new System.Drawing.Point(80, 8);
            this.dictationNameText.MaxLength = 50;
            this.dictationNameText.Name = "dictationNameText";
            this.dictationNameText.Size = new System.Drawing.Size(416, 20);
            this.dictationNameText.TabIndex = 0;
            // 
            // dictationLabel
            // 
            this.dictationLabel.Location = new System.Drawing.Point(8, 8);
            this.dictationLabel.Name = "dictationLabel";
            this.dictationLabel.Size = new System.Drawing.Size(60, 24);
            this.dictationLabel.Text = "Dictation";
            this.dictationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // RenameDictationForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(504, 86);
            this.Controls.Add(this.mainFillPanel);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.fixBottomPanel);
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RenameDictationForm";
            this.Text = "RenameDictationForm";
            this.fixBottomPanel.ResumeLayout(false);
            this.mainFillPanel.ResumeLayout(false);
            this.mainFillPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Control Event

        private void CustomInitializeComponent()
        {
            // ------
            // -- Force a SelectAll because maintaining tabing order can mess up the initial selection
            // ------
            dictationNameText.Focus();
            dictationNameText.SelectAll();
        }

        private void okButton_Click(object sender, System.EventArgs e)
        {
            // Whitespace-only input counts as empty, matching the trimmed value DictationName
            // returns.
            if(dictationNameText.Text.Trim().Length == 0)
            {
                // Returns before setting DialogResult, so the dialog stays open for another try.
                MessageBox.Show("Please enter a name before attempting to continue.", Business.Domain.DomainManager.Instance.Domain, 
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            
            // On a form shown with ShowDialog, this value becomes the result the caller receives.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion
    }
}
