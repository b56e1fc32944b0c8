/*
 * A dialog for choosing documents with check boxes in a document explorer tree bound to the given
 * descriptor. The constructor runs the designer layout, then adds the buttons and tree, then binds
 * the descriptor and optionally expands a configured folder. That order matters because
 * InitializeData uses the tree that CustomInitializeComponent creates. OK closes with
 * DialogResult.OK only when at least one document is selected, Cancel sets DialogResult.Cancel,
 * and callers read SelectedDocuments afterwards.
 */
using System;
using System.Windows.Forms;

using CMS.Ui.Controls.Dialog;
using CMS.Ui.Forms.Doc;
using CMS.Business.DataDriven;

using CMS.Business.Configuration;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Util;

namespace CMS.Ui.Forms
{
    public class DocumentCombineSelectionForm : Form
    {
        #region Fields

		private CMSTitleControl _titleControl;
		private Panel _treeViewPanel;
		private CMSButtonControl _buttonControl;
		private DocumentExplorerTreeView _treeView = null;
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Properties

		/// <summary>
		/// Passes straight through to the tree, so it only works after the constructor has created
		/// the tree.
		/// </summary>
		public System.Collections.Generic.List<IDocumentInfo> SelectedDocuments
        {
			get { return this._treeView.SelectedDocuments; }
			set { this._treeView.SelectedDocuments = value; }
		}

		#endregion

		#region Ctor

		public DocumentCombineSelectionForm(IDDInfoDescriptor infoDes)
		{
			this.InitializeComponent();

			this.CustomInitializeComponent();

			this.InitializeData(infoDes);
		}

		#endregion

		#region Event Handlers

		#region buttonControl

		private void CancelBtn_Click(object sender, EventArgs e)
		{
			// Setting DialogResult on a modal form closes it, so no Close call is needed.
			this.DialogResult = DialogResult.Cancel;
		}

        private void OkBtn_Click(object sender, EventArgs e)
		{
			if (this.SelectedDocuments.Count == 0)
			{
                MessageBox.Show("Please select at least one document before attempting to continue.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
			}

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#endregion

		#endregion

		#region Form Intialisation

		/// <summary>
		/// Any exception here is logged and construction carries on.
		/// </summary>
		private void CustomInitializeComponent()
		{
		    try
		    {
		        this.Text = "Combine Document Selection";
                this._titleControl.Title = "Combine Document Selection";
                this._titleControl.Description = "Please select at least two document";

		        Button button = this._buttonControl.GetButton2();
		        button.Text = "OK";
                button.Click += new EventHandler(OkBtn_Click);
		        button.Visible = true;

		        button = this._buttonControl.GetButton3();
		        button.Text = "Cancel";
		        button.Click += CancelBtn_Click;
		        button.Visible = true;

		        this._treeView = new DocumentExplorerTreeView();
		        this._treeView.MultiSelect = false;
		        this._treeView.HideSelection = false;
		        this._treeView.ImageList =  CMS.Ui.Images.CMSImageList.Instance.Icons;
		        this._treeView.CheckBoxes = true;
		        this._treeView.FolderCheck = false;
		        this._treeView.Dock = DockStyle.Fill;
		        _treeViewPanel.Controls.Add(this._treeView);
		    }
		    catch (Exception ex)
		    {
		        CMSLogger.Logger.Error(ex);
		    }
		}

        private void InitializeData(IDDInfoDescriptor infoDes)
        {
            try
            {
                this._treeView.InfoDes = infoDes;

                IRemoteConfiguration remoteConfigurationMgmtSession = (IRemoteConfiguration)SessionResolver.Resolve(typeof(IRemoteConfiguration), "ConfigurationMgmtSession");
                // An empty or missing setting leaves the tree unexpanded; otherwise the named
                // folder is expanded.
                string expandFolderName = remoteConfigurationMgmtSession.GetConfigString("cms.coversheets.docexplorer.foldername", string.Empty);

                if (!string.IsNullOrEmpty(expandFolderName))

                {
                    this._treeView.ExpandFolderName(expandFolderName);
                }
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
        }

		#endregion

		#region Designer

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentCombineSelectionForm));
            this._treeViewPanel = new System.Windows.Forms.Panel();
            this._buttonControl = new CMS.Ui.Controls.Dialog.CMSButtonControl();
            this._titleControl = new CMS.Ui.Controls.Dialog.CMSTitleControl();
            this.SuspendLayout();
            // 
            // _treeViewPanel
            // 
            this._treeViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._treeViewPanel.Location = new System.Drawing.Point(0, 64);
            this._treeViewPanel.Name = "_treeViewPanel";
            this._treeViewPanel.Size = new System.Drawing.Size(440, 234);
            this._treeViewPanel.TabIndex = 1;
            // 
            // _buttonControl
            // 
            this._buttonControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._buttonControl.Location = new System.Drawing.Point(0, 301);
            this._buttonControl.Margin = new System.Windows.Forms.Padding(0);
            this._buttonControl.Name = "_buttonControl";
            this._buttonControl.Size = new System.Drawing.Size(440, 43);
            this._buttonControl.TabIndex = 2;
            // 
            // _titleControl
            // 
            this._titleControl.BackColor = System.Drawing.SystemColors.Window;
            this._titleControl.Description = "DescriptionLabel";
            this._titleControl.Dock = System.Windows.Forms.DockStyle.Top;
            this._titleControl.Location = new System.Drawing.Point(0, 0);
            this._titleControl.Margin = new System.Windows.Forms.Padding(0);
            this._titleControl.Name = "_titleControl";
            this._titleControl.Size = new System.Drawing.Size(440, 64);
            this._titleControl.TabIndex = 0;
            this._titleControl.Title = "TitleLabel";
            // 
            // DocumentCombineSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(440, 344);
            this.Controls.Add(this._buttonControl);
            this.Controls.Add(this._treeViewPanel);
            this.Controls.Add(this._titleControl);
            this.Icon = Properties.Resources.App;
            this.Name = "DocumentCombineSelectionForm";
            this.Text = "DocumentCombineSelectionForm";
            this.ResumeLayout(false);

        }


		#endregion
	}
}
