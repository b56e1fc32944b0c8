namespace CMS.Ui.Archive.Offline.Util
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	using CMS.Ui.Forms;
	using CMS.Ui.Util;

	/// <summary>
	/// Summary description for OfflineDocumentNameSelectorDialog.
	/// </summary>
	public class OfflineDocumentNameSelectorDialog : CMSForm
    {
        #region Properties

        public string DocumentName
        {
            get { return _documentNameTxt.Text.Trim(); }
        }

        #endregion

        private System.Windows.Forms.Label _label1;
        private CMS.Ui.Util.FileNameTextBox _documentNameTxt;
        private System.Windows.Forms.Panel _fixBottomPanel;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
		
		public OfflineDocumentNameSelectorDialog()
		{
			//
			// Required for Windows Form Designer support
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
					components.Dispose();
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OfflineDocumentNameSelectorDialog));
            _label1 = new System.Windows.Forms.Label();
            _documentNameTxt = new CMS.Ui.Util.FileNameTextBox();
            _fixBottomPanel = new System.Windows.Forms.Panel();
            _okButton = new System.Windows.Forms.Button();
            _cancelButton = new System.Windows.Forms.Button();
            this._fixBottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _label1
            // 
            this._label1.Location = new System.Drawing.Point(6, 10);
            this._label1.Name = "label1";
            this._label1.Size = new System.Drawing.Size(91, 19);
            this._label1.TabIndex = 3;
            this._label1.Text = "Document name: ";
            // 
            // _documentNameTxt
            // 
            this._documentNameTxt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._documentNameTxt.Location = new System.Drawing.Point(99, 10);
            this._documentNameTxt.MaxLength = 145;
            this._documentNameTxt.Name = "documentNameTxt";
            this._documentNameTxt.Size = new System.Drawing.Size(400, 20);
            this._documentNameTxt.TabIndex = 1;
            this._documentNameTxt.Text = "";
            //
            // _fixBottomPanel
            //
            this._fixBottomPanel.Controls.Add(this._okButton);
            this._fixBottomPanel.Controls.Add(this._cancelButton);
            this._fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._fixBottomPanel.Location = new System.Drawing.Point(0, 41);
            this._fixBottomPanel.Name = "fixBottomPanel";
            this._fixBottomPanel.Size = new System.Drawing.Size(507, 48);
            this._fixBottomPanel.TabIndex = 4;
            // 
            // _okButton
            // 
            this._okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._okButton.Location = new System.Drawing.Point(341, 8);
            this._okButton.Name = "okButton";
            this._okButton.Size = new System.Drawing.Size(75, 21);
            this._okButton.TabIndex = 1;
            this._okButton.Text = "&Create";
            this._okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._cancelButton.Location = new System.Drawing.Point(424, 8);
            this._cancelButton.Name = "cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 21);
            this._cancelButton.TabIndex = 0;
            this._cancelButton.Text = "&Cancel";
            this._cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // OfflineDocumentNameSelectorDialog
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(507, 89);
            this.Controls.Add(this._fixBottomPanel);
            this.Controls.Add(this._documentNameTxt);
            this.Controls.Add(this._label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.Name = "OfflineDocumentNameSelectorDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CMS - Archive - New document";
            this._fixBottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#region CustomInitializeComponent
		/// <summary>
		/// Designer Generated Code, Initialize all of the items with data
		/// this is considered at runtime as important as InitializeComponent
		/// </summary>
		private void CustomInitializeComponent()
		{
            _documentNameTxt.Focus();
        }
		#endregion

        #region EventHandlers

		/// <summary>
		/// Create click.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			if( _documentNameTxt.Text.Trim().Length == 0 )
			{
				MessageBox.Show("A document name must be entered to continue.", CMS.Business.Domain.DomainManager.Instance.Domain + " - New Document", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{	
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}		

		/// <summary>
		/// Cancel click.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
		#endregion
	}
}
