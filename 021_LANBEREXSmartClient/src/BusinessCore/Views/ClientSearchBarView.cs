/*
 * Client search bar whose advanced panel lets the user turn on address, contact and credit rating
 * filters, each with its own text box. On search, the checked filters are copied into one shared
 * UIClientSearchCriteria before the base class raises the search. That object then converts itself
 * into the service's ClientSearchCriteria.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using DevExpress.Utils;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// Provides a search bar for clients.
    /// </summary>
    [SmartPart]
    public class ClientSearchBarView : SearchBarView
    {
        /// <summary>
        /// One instance is reused for every search, and each click overwrites its fields.
        /// </summary>
        private UIClientSearchCriteria criteria = new UIClientSearchCriteria();

        public ClientSearchBarView()
            : base()
        {
            InitializeComponent();

            // Each text box is enabled only while its check box is checked, through data binding
            // rather than event handlers.
            contactTextEdit.DataBindings.Add("Enabled", contactCheckEdit, "Checked");
            addressTextEdit.DataBindings.Add("Enabled", addressCheckEdit, "Checked");
            creditRatingTextEdit.DataBindings.Add("Enabled", creditRatingCheckEdit, "Checked");
        }

        protected override void OnSearchClick(SearchEventArgs e)
        {
            // The show-inactive check box starts checked and is hidden, so this stays true unless
            // code changes it.
            criteria.ShowInactive = showInactiveCheckEdit.Checked;
            // An unchecked filter gives null rather than whatever text is still left in its box.
            criteria.AddressKeywords = addressCheckEdit.Checked ? addressTextEdit.Text : null;
            criteria.ContactKeywords = contactCheckEdit.Checked ? contactTextEdit.Text : null;
            criteria.CreditRating = creditRatingCheckEdit.Checked ? creditRatingTextEdit.Text : null;

            // The base is called last so the search it raises sees the updated criteria.
            base.OnSearchClick(e);
        }

        public override SearchCriteria SearchCriteria
        {
            // Returns the shared instance, not a copy, so later clicks change what earlier callers
            // hold.
            get { return criteria; }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private CheckEdit addressCheckEdit;
        private TextEdit addressTextEdit;
        private CheckEdit contactCheckEdit;
        private TextEdit contactTextEdit;
        private LabelControl labelControl2;
        private LabelControl labelControl1;
        private CheckEdit showInactiveCheckEdit;
        private LabelControl labelCreditControl;
        private TextEdit creditRatingTextEdit;
        private CheckEdit creditRatingCheckEdit;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            SuperToolTip superToolTip1 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem1 = new ToolTipTitleItem();
            ToolTipItem toolTipItem1 = new ToolTipItem();

            this.addressTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.addressCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.contactCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.contactTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.showInactiveCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.creditRatingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.creditRatingTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelCreditControl = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).BeginInit();
            this.advancedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contactCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contactTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showInactiveCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditRatingCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditRatingTextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // advancedPanel
            // 
            this.advancedPanel.AppearanceCaption.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            this.advancedPanel.AppearanceCaption.Options.UseFont = true;
            this.advancedPanel.Controls.Add(this.labelCreditControl);
            this.advancedPanel.Controls.Add(this.creditRatingTextEdit);
            this.advancedPanel.Controls.Add(this.creditRatingCheckEdit);
            this.advancedPanel.Controls.Add(this.labelControl2);
            this.advancedPanel.Controls.Add(this.labelControl1);
            this.advancedPanel.Controls.Add(this.showInactiveCheckEdit);
            this.advancedPanel.Controls.Add(this.contactCheckEdit);
            this.advancedPanel.Controls.Add(this.addressCheckEdit);
            this.advancedPanel.Controls.Add(this.contactTextEdit);
            this.advancedPanel.Controls.Add(this.addressTextEdit);
            this.advancedPanel.Location = new Point(4, 31);
            this.advancedPanel.Margin = new Padding(4);
            this.advancedPanel.Size = new Size(878, 182);
            // 
            // addressTextEdit
            // 
            this.addressTextEdit.Location = new Point(146, 36);
            this.addressTextEdit.Margin = new Padding(4);
            this.addressTextEdit.Name = "addressTextEdit";
            this.addressTextEdit.Size = new Size(340, 26);
            this.addressTextEdit.TabIndex = 0;
            // 
            // addressCheckEdit
            // 
            this.addressCheckEdit.Location = new Point(9, 36);
            this.addressCheckEdit.Margin = new Padding(4);
            this.addressCheckEdit.Name = "addressCheckEdit";
            this.addressCheckEdit.Properties.Caption = "Address";
            this.addressCheckEdit.Size = new Size(112, 27);
            this.addressCheckEdit.TabIndex = 1;
            // 
            // contactCheckEdit
            // 
            this.contactCheckEdit.Location = new Point(9, 75);
            this.contactCheckEdit.Margin = new Padding(4);
            this.contactCheckEdit.Name = "contactCheckEdit";
            this.contactCheckEdit.Properties.Caption = "Contact";
            this.contactCheckEdit.Size = new Size(112, 27);
            this.contactCheckEdit.TabIndex = 1;
            // 
            // contactTextEdit
            // 
            this.contactTextEdit.Location = new Point(146, 75);
            this.contactTextEdit.Margin = new Padding(4);
            this.contactTextEdit.Name = "contactTextEdit";
            this.contactTextEdit.Size = new Size(340, 26);
            this.contactTextEdit.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new Point(494, 39);
            this.labelControl1.Margin = new Padding(4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(273, 19);
            this.labelControl1.TabIndex = 2;
            this.labelControl1.Text = "Search for keywords in their addresses";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new Point(494, 78);
            this.labelControl2.Margin = new Padding(4);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(322, 19);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "Search for keywords in their phone and email";
            // 
            // showInactiveCheckEdit
            // 
            this.showInactiveCheckEdit.EditValue = true;
            this.showInactiveCheckEdit.Location = new Point(9, 145);
            this.showInactiveCheckEdit.Margin = new Padding(4);
            this.showInactiveCheckEdit.Name = "showInactiveCheckEdit";
            this.showInactiveCheckEdit.Properties.Caption = "Show Inactive Clients";
            this.showInactiveCheckEdit.Size = new Size(234, 27);
            toolTipTitleItem1.Text = "Show Inactive Clients";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Include clients that have not been updated in the last 7 days and clients with no" +
    " active matters.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.showInactiveCheckEdit.SuperTip = superToolTip1;
            this.showInactiveCheckEdit.TabIndex = 1;
            this.showInactiveCheckEdit.Visible = false;
            // 
            // creditRatingCheckEdit
            // 
            this.creditRatingCheckEdit.Location = new Point(9, 110);
            this.creditRatingCheckEdit.Margin = new Padding(4);
            this.creditRatingCheckEdit.Name = "creditRatingCheckEdit";
            this.creditRatingCheckEdit.Properties.Caption = "Credit Rating";
            this.creditRatingCheckEdit.Size = new Size(129, 27);
            this.creditRatingCheckEdit.TabIndex = 3;
            // 
            // creditRatingTextEdit
            // 
            this.creditRatingTextEdit.Location = new Point(146, 111);
            this.creditRatingTextEdit.Margin = new Padding(4);
            this.creditRatingTextEdit.Name = "creditRatingTextEdit";
            this.creditRatingTextEdit.Size = new Size(340, 26);
            this.creditRatingTextEdit.TabIndex = 4;
            // 
            // labelCreditControl
            // 
            this.labelCreditControl.Location = new Point(493, 114);
            this.labelCreditControl.Margin = new Padding(4);
            this.labelCreditControl.Name = "labelCreditControl";
            this.labelCreditControl.Size = new Size(231, 19);
            this.labelCreditControl.TabIndex = 5;
            this.labelCreditControl.Text = "Search for a specific credit rating";
            // 
            // ClientSearchBarView
            // 
            this.AdvancedOptionsVisible = true;
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Margin = new Padding(6);
            this.MinimumSize = new Size(75, 40);
            this.Name = "ClientSearchBarView";
            this.Padding = new Padding(4);
            this.Size = new Size(886, 217);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).EndInit();
            this.advancedPanel.ResumeLayout(false);
            this.advancedPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addressCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contactCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contactTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showInactiveCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditRatingCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.creditRatingTextEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

    /// <summary>
    /// Client search criteria from UI
    /// </summary>
    public class UIClientSearchCriteria : SearchCriteria
    {
        public bool ShowInactive { get; set; }
        /// <summary>
        /// Not set by the search bar, so it stays false unless other code sets it.
        /// </summary>
        public bool ShowDeleted { get; set; }
        public string AddressKeywords { get; set; }
        public string ContactKeywords { get; set; }
        public string CreditRating { get; set; }
        /// <summary>
        /// Maps the UI fields onto the service type: the inherited Keyword becomes QuickSearchText
        /// and CreditRating becomes ClientCreditRating.
        /// </summary>
        public ClientSearchCriteria GetServiceCriteria()
        {
            return new ClientSearchCriteria()
                {
                    ShowInactive = this.ShowInactive,
                    ShowDeleted = this.ShowDeleted,
                    QuickSearchText = this.Keyword,
                    AddressKeywords = this.AddressKeywords,
                    ContactKeywords = this.ContactKeywords,
                    ClientCreditRating = this.CreditRating
                };
        }
    }
}
