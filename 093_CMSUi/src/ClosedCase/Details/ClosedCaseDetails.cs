/*
 * Shows one closed case in a fixed-size window: its storage location text above a splitter, and a
 * document explorer for the archived contents below. GetInstance keeps one window per case ID in a
 * static table and replaces entries whose window has been disposed. Assigning ClosedCase,
 * including from the constructor, triggers InitializeData. InitializeData loads the client name,
 * the case storage and the explorer contents, and reports any failure through the log and a
 * message box.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Domain;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Archive.Beta;
using CMS.Ui.Util;

namespace CMS.Ui.ClosedCase.Details
{
	public class ClosedCaseDetails : Form
	{
        private GroupBox storageComboBox;
        private TextBox storageTxt;
        private GroupBox documentsComboBox;
        private DocumentExplorerControl documentExplorer;
        private Splitter layoutSplitter;

        /// <summary>
        /// Backing field for ClosedCase; InitializeData reads it and hands it to the explorer as
        /// its descriptor.
        /// </summary>
        private ICaseInfoDescriptor closedCaseDescriptor = null;

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Shared by all instances: maps a case ID to the window opened for it, so repeated
        /// requests for the same case reuse one form.
        /// </summary>
        private static Hashtable closedCases = new Hashtable();

        public ICaseInfoDescriptor ClosedCase
        {
            get { return closedCaseDescriptor; }
            // Every assignment reloads the whole form, so setting the same descriptor again
            // refreshes the storage text and the explorer.
            set { closedCaseDescriptor = value; InitializeData(); }
        }
        public ClosedCaseDetails(ICaseInfoDescriptor closedCaseInfo)
        {
            InitializeComponent();
    
            this.ClosedCase = closedCaseInfo;
        }
   
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ClosedCaseDetails));
            this.storageComboBox = new System.Windows.Forms.GroupBox();
            this.storageTxt = new System.Windows.Forms.TextBox();
            this.layoutSplitter = new System.Windows.Forms.Splitter();
            this.documentsComboBox = new System.Windows.Forms.GroupBox();
            this.documentExplorer = new DocumentExplorerControl();
            this.storageComboBox.SuspendLayout();
            this.documentsComboBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // storageComboBox
            // 
            this.storageComboBox.Controls.Add(this.storageTxt);
            this.storageComboBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.storageComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.storageComboBox.ForeColor = System.Drawing.SystemColors.Desktop;
            this.storageComboBox.Location = new System.Drawing.Point(0, 0);
            this.storageComboBox.Name = "storageComboBox";
            this.storageComboBox.Size = new System.Drawing.Size(560, 142);
            this.storageComboBox.TabIndex = 14;
            this.storageComboBox.TabStop = false;
            this.storageComboBox.Text = "Storage location";
            // 
            // storageTxt
            // 
            this.storageTxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.storageTxt.Location = new System.Drawing.Point(3, 16);
            this.storageTxt.Multiline = true;
            this.storageTxt.Name = "storageTxt";
            this.storageTxt.Size = new System.Drawing.Size(554, 123);
            this.storageTxt.TabIndex = 0;
            this.storageTxt.Text = "";
            // 
            // layoutSplitter
            // 
            this.layoutSplitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.layoutSplitter.Location = new System.Drawing.Point(0, 142);
            this.layoutSplitter.Name = "layoutSplitter";
            this.layoutSplitter.Size = new System.Drawing.Size(560, 3);
            this.layoutSplitter.TabIndex = 15;
            this.layoutSplitter.TabStop = false;
            // 
            // documentsComboBox
            // 
            this.documentsComboBox.Controls.Add(this.documentExplorer);
            this.documentsComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentsComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.documentsComboBox.Location = new System.Drawing.Point(0, 145);
            this.documentsComboBox.Name = "documentsComboBox";
            this.documentsComboBox.Size = new System.Drawing.Size(560, 306);
            this.documentsComboBox.TabIndex = 16;
            this.documentsComboBox.TabStop = false;
            this.documentsComboBox.Text = "Archive contents";
            // 
            // documentExplorer
            // 
            this.documentExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentExplorer.Location = new System.Drawing.Point(3, 16);
            this.documentExplorer.Name = "documentExplorer";
            this.documentExplorer.TabIndex = 0;
            // 
            // ClosedCaseDetails
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.ClientSize = new System.Drawing.Size(560, 451);
            this.Controls.Add(this.documentsComboBox);
            this.Controls.Add(this.layoutSplitter);
            this.Controls.Add(this.storageComboBox);
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "ClosedCaseDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.storageComboBox.ResumeLayout(false);
            this.documentsComboBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region public static methods
        /// <summary>
        /// Returns the cached window for the case, creating one when none is stored or the stored
        /// one is disposed. In every case the descriptor is assigned again, which reloads the data
        /// of a reused window.
        /// </summary>
        public static ClosedCaseDetails GetInstance(ICaseInfoDescriptor closedCase)
        {
            ClosedCaseDetails closedCaseDetails = (ClosedCaseDetails)closedCases[closedCase.ID];
            if (closedCaseDetails == null)
            {
                closedCaseDetails = new ClosedCaseDetails(closedCase);
                closedCases.Add(closedCase.ID, closedCaseDetails);
            }
            else if (closedCaseDetails.IsDisposed)
            {
                closedCaseDetails = new ClosedCaseDetails(closedCase);
                // Hashtable.Add throws on an existing key, so the stale entry is removed before
                // the new window is stored.
                closedCases.Remove(closedCase.ID);
                closedCases.Add(closedCase.ID, closedCaseDetails);
            }

            closedCaseDetails.ClosedCase = closedCase;
            return closedCaseDetails;
        }
        #endregion

        #region initialisation methods
        private void InitializeData()
        {
            try
            {
                if (closedCaseDescriptor == null)
                {
                    CMSLogger.Logger.Warn("Close Case Details - closedCaseInfo cannot be null");
                }

                IClientInfo clientInfo = BusinessAdapter.Instance.Client.GetClientByID(closedCaseDescriptor.ClientId);
                if (clientInfo == null)
                {
                    CMSLogger.Logger.Warn("Close Case Details - clientInfo cannot be null");
                }

                // Title is domain, client name and case name; for example domain D, client X and
                // case C-7 give "D - X [C-7]".
                this.Text = string.Format("{0} - {1} [{2}]", DomainManager.Instance.Domain, clientInfo.Name, closedCaseDescriptor.Name);

                // Fetches the full case record by ID and reads its storage location through the
                // ICaseInfo view.
                IDataDrivenCaseInfo closedCase = DDCaseMgmtSession.Session.GetCaseByCaseID(closedCaseDescriptor.ID, null, true, false);
                ICaseInfo caseInfo = closedCase as ICaseInfo;
                storageTxt.Text = caseInfo.Storage;

                // The explorer is given this case's descriptor before it is initialised and
                // filled.
                documentExplorer.InfoDes = closedCaseDescriptor;
                documentExplorer.Initialize();
                documentExplorer.LoadExplorer();
            }
            catch (Exception ex)
            {
                // Any failure while loading is logged and shown as one generic message; the form
                // stays open with whatever was filled before the failure.
                CMSLogger.Logger.Error("ClosedCaseDetails - failed to initialise data", ex);        
                MessageBox.Show("It was not possible to load the Closed Case Details at this time  - please contact a member of technical support", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        #endregion

        #region public api
        /// <summary>
        /// Forwards to the explorer to find the given document; errors are only logged, so callers
        /// get no sign of failure.
        /// </summary>
        public void LocateDocument(IDocumentInfo documentInfo)
        {
            try
            {
                documentExplorer.LocateDocument(documentInfo);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
        #endregion

        #region events handling
        private void OnCloseButtonClick(object sender, EventArgs e)
        {
            // Marks the dialog as cancelled before closing, so a caller of ShowDialog sees Cancel.
            this.DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion
 	}
}
