/*
 * Modal dialog that lets the user pick the case model an existing case should be upgraded to. The
 * constructor runs designer setup, then custom setup, stores the case descriptor and fills the
 * list, which reads that descriptor. The list is filled either with every top-level case model in
 * the cache except the case's own model, or with the upgrade transitions the case session returns
 * for the current model. Transition entries are filtered by subcase and by label. The upgrade
 * button is enabled only while an item is selected, double-clicking an item acts as pressing it,
 * and the caller reads SelectedCaseModel after an OK result.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

using CMS.Ui.Images;
using CMS.Ui.Forms;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Case;
using CMS.Business.Domain;

namespace CMS.Ui.DataDriven.Upgrade
{
    public class UpgradeCaseSelectorDialog : Form
	{
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button upgradeBtn;
        private System.Windows.Forms.Button cancelBtn;
        
        private CMS.Ui.Forms.BaseListView innerListView;
        private System.Windows.Forms.ColumnHeader caseTypeHeader;

        /// <summary>
        /// Retrieves the selected case model.
        /// </summary>
        public IDataDrivenCaseModel SelectedCaseModel
        {
            get
            {
                // The list is single-select, so the first selected item is the only one. Its Tag
                // holds the model stored while filling the list, and a Tag that is not a case
                // model gives null.
                if (innerListView.SelectedItems.Count == 0)
                {
                    return null;
                }
                else
                {
                    return innerListView.SelectedItems[0].Tag as IDataDrivenCaseModel;
                }
            }
        }

        /// <summary>
        /// Sets the text that appears on the upgrade button.
        /// </summary>
        public String AcceptButtonText
        {
            // Write-only; replaces the designer's "&Upgrade" caption.
            set
            {
                upgradeBtn.Text = value;
            }
        }

        /// <summary>
        /// The case being upgraded; its ModelId decides which entry is left out of the full list.
        /// </summary>
        private ICaseInfoDescriptor caseDes = null;

        public UpgradeCaseSelectorDialog(ICaseInfoDescriptor caseDes, bool displayAllCases)
        {
            InitializeComponent();
            CustomInitializeComponent();
            // Must be set before InitializeData, which reads caseDes.ModelId.
            this.caseDes = caseDes;

            InitializeData(displayAllCases);
        }

        /// <summary>
        /// Runs after InitializeComponent and overrides some designer values. Tab indexes 7, 5 and
        /// 6 become 0, 1 and 2, the title is replaced, and upgrade starts disabled until a
        /// selection exists.
        /// </summary>
        private void CustomInitializeComponent()
        {
            //Initialise list view
            innerListView.InitialSortedColumn = 0;
            innerListView.SortingEnabled = true;
            innerListView.SmallImageList = CMSImageList.Instance.Icons;

            // Add handlers
            innerListView.DoubleClick += new EventHandler(OnCaseDoubleClicked);
            innerListView.SelectedIndexChanged += new EventHandler(OnCaseSelected);

            // Set Tab order
            innerListView.TabIndex = 0;
            cancelBtn.TabIndex = 1;
            upgradeBtn.TabIndex = 2;

            // Set the form buttons
            upgradeBtn.Enabled = false;
            this.AcceptButton = upgradeBtn;
            this.CancelButton = cancelBtn;

            // Set the form name
            this.Text = String.Format("{0} - Upgrade - {1}", DomainManager.Instance.Domain, DomainManager.Instance.CaseSingular);
        }

        /// <summary>
        /// The model for DDC2 requires the case to be requested explicitly from 
        /// the server (instantiating objects based on the data received). After 
        /// this has been done objects are delegated to form to be instantiated.
        /// </summary>
        private void InitializeData(bool displayAllCases)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            if (displayAllCases)
            {
                Dictionary<String, IDataDrivenModel> caseModels = DDMdlCache.Instance.GetModels(false);
                // Keeps only case models without a parent model and skips the case's own model.
                // IDs are compared ignoring case, so "CaseA" matches "casea".
                foreach (IDataDrivenModel caseItem in caseModels.Values)
                {
                    // Don't show subcases and don't show current selected case type
                    if (!((caseItem is IDataDrivenCaseModel) && caseItem.ParentModel == null)
                        || (String.Compare(caseItem.ID, caseDes.ModelId, true) == 0)
                        )
                        continue;

                    // # Populate Form #
                    ListViewItem newItem = new ListViewItem();
                    // The label has the form "Category - Instance"; for example, category "Claims"
                    // and instance "Motor" give "Claims - Motor".
                    newItem.Text = CreateUid(caseItem as IDataDrivenCaseModel);           
                    newItem.Tag = caseItem;
                    newItem.ImageIndex = CMSImageList.Instance.Case;

                    innerListView.Items.Add(newItem);
                }
            }
            else
            {
                IDataDrivenCaseModel oldModel = DDMdlCache.Instance.GetModel(caseDes.ModelId) as IDataDrivenCaseModel;
                // The transitions for the current model come from the case session, not from the
                // local model cache.
                ArrayList caseModels = DDCaseMgmtSession.Session.GetUpgradeTransitions(oldModel);

                String oldUid = CreateUid(oldModel);                

                foreach (IDataDrivenCaseModel caseItem in caseModels)
                {
                    // Don't show subcases
                    if (caseItem == null || caseItem.ParentModel != null)
                    {
                        continue;
                    }

                    // Don't show the item of the same type as the previously selected case 
                    // (we only want to suggest a new type of case to the current one)
                    String uid = CreateUid(caseItem);
                    // Labels are compared exactly and with case, so any transition whose category
                    // and instance match the current model's is hidden, even if it is a different
                    // model.
                    if (uid.Equals(oldUid))
                        continue;

                    // # Populate Form #
                    ListViewItem newItem = new ListViewItem();
                    newItem.Text = uid;
                    newItem.Tag = caseItem;
                    newItem.ImageIndex = CMSImageList.Instance.Case;

                    innerListView.Items.Add(newItem);
                }
            }
            
            // Restores the wait cursor set at the start.
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        private String CreateUid(IDataDrivenCaseModel model)
        {
            return String.Format("{0} - {1}", model.Category, model.Instance);
        }

        /// <summary>
        /// Disposes the designer's component container along with the form.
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
            this.components = new System.ComponentModel.Container();
            CMS.Ui.Forms.CustomItemSorter customItemSorter1 = new CMS.Ui.Forms.CustomItemSorter();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpgradeCaseSelectorDialog));
            this.cancelBtn = new System.Windows.Forms.Button();
            this.upgradeBtn = new System.Windows.Forms.Button();
            this.innerListView = new CMS.Ui.Forms.BaseListView();
            this.caseTypeHeader = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelBtn.Location = new System.Drawing.Point(381, 310);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 21);
            this.cancelBtn.TabIndex = 5;
            this.cancelBtn.Text = "&Cancel";
            this.cancelBtn.Click += new System.EventHandler(this.OnCancelClicked);
            // 
            // upgradeBtn
            // 
            this.upgradeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.upgradeBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.upgradeBtn.Location = new System.Drawing.Point(298, 310);
            this.upgradeBtn.Name = "upgradeBtn";
            this.upgradeBtn.Size = new System.Drawing.Size(75, 21);
            this.upgradeBtn.TabIndex = 6;
            this.upgradeBtn.Text = "&Upgrade";
            this.upgradeBtn.Click += new System.EventHandler(this.OnUpgradeClicked);
            // 
            // innerListView
            // 
            this.innerListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.innerListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.caseTypeHeader});
            customItemSorter1.Column = 0;
            customItemSorter1.Order = System.Windows.Forms.SortOrder.Ascending;
            this.innerListView.CustomListItemComparer = customItemSorter1;
            this.innerListView.FullRowSelect = true;
            this.innerListView.GridLines = true;
            this.innerListView.Location = new System.Drawing.Point(8, 8);
            this.innerListView.MultiSelect = false;
            this.innerListView.Name = "innerListView";
            this.innerListView.PaintSortedColumnBackground = false;
            this.innerListView.Size = new System.Drawing.Size(448, 294);
            this.innerListView.Sorting = System.Windows.Forms.SortOrder.Descending;
            this.innerListView.SortingEnabled = true;
            this.innerListView.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.innerListView.TabIndex = 7;
            this.innerListView.UseCompatibleStateImageBehavior = false;
            this.innerListView.View = System.Windows.Forms.View.Details;
            // 
            // caseTypeHeader
            // 
            this.caseTypeHeader.Text = "Name";
            this.caseTypeHeader.Width = 391;
            // 
            // UpgradeCaseSelectorDialog
            // 
            this.AcceptButton = this.upgradeBtn;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(464, 346);
            this.Controls.Add(this.innerListView);
            this.Controls.Add(this.upgradeBtn);
            this.Controls.Add(this.cancelBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "UpgradeCaseSelectorDialog";
            this.Text = String.Format( "{0} - Select the required Upgrade", DomainManager.Instance.Domain );
            this.ResumeLayout(false);

		}
		#endregion
        
        private void OnCaseSelected(object sender, EventArgs e)
        {
            // Keeps the upgrade button in step with whether anything is selected.
            upgradeBtn.Enabled = innerListView.SelectedItems.Count != 0;
        }

        private void OnCaseDoubleClicked(object sender, EventArgs e)
        {
            upgradeBtn.Enabled = innerListView.SelectedItems.Count != 0;

            // A double-click that leaves nothing selected does nothing.
            if (upgradeBtn.Enabled)
            {
                OnUpgradeClicked(sender, e);
            }
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OnUpgradeClicked(object sender, EventArgs e)
        {
            // Sets OK before closing, so a caller using ShowDialog can then read
            // SelectedCaseModel.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
	}
}
