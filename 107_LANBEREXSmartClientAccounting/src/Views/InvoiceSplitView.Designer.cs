using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Resources;

using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.BusinessCore.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Editors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using DevExpress.XtraGrid;
using LANBEREX.SmartClient.Infrastructure.Module.Views;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class InvoiceSplitInfo
    {
        public InvoiceSplitInfo()
        {
            Parts = new List<UIInvoiceSplit>();
        }

        public IList<UIInvoiceSplit> Parts
        {
            get;
            set;
        }

    }
    public class UIInvoiceSplit
    { 
        public decimal Ratio
        {
            get;
            set;
        }

        public FormattedEntity BillingContact
        {
            get;
            set;
        }


    }
    [SmartPartAttribute]
    public class InvoiceSplitView : BaseView
    {
        

        public InvoiceSplitView()
        {

            InitializeComponent();
            Splits = new InvoiceSplitInfo();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            splitBindingSource.DataSource = Splits.Parts;

            // Create the billing contact selector
            EntitySelector contactSelector = new EntitySelector(colBillingContact);
            WorkItem.Items.Add(contactSelector);
        }

        public System.Windows.Forms.DialogResult DialogResult { get; set; }

        public InvoiceSplitInfo Splits { get; set; }

        private void okButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            this.CloseView();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.CloseView();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.splitGridControl = new DevExpress.XtraGrid.GridControl();
            this.splitBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.splitGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.disbursementGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colReferenceNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTitle = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLineTotal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBillingContact = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRatio = new DevExpress.XtraGrid.Columns.GridColumn();
            this.billingContactEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingContactEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(458, 384);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(376, 384);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "Next >";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl1.Location = new System.Drawing.Point(22, 16);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(511, 37);
            this.labelControl1.TabIndex = 6;
            this.labelControl1.Text = "Split the invoice to be paid by different parties. The amount to be paid is deter" +
    "mined proportionally by the weight, which could be any number. For example: 50, " +
    "50 for an even split.";
            // 
            // splitGridControl
            // 
            this.splitGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitGridControl.DataSource = this.splitBindingSource;
            this.splitGridControl.Location = new System.Drawing.Point(22, 59);
            this.splitGridControl.MainView = this.splitGridView;
            this.splitGridControl.Name = "splitGridControl";
            this.splitGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.billingContactEdit});
            this.splitGridControl.ShowOnlyPredefinedDetails = true;
            this.splitGridControl.Size = new System.Drawing.Size(511, 311);
            this.splitGridControl.TabIndex = 19;
            this.splitGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.splitGridView,
            this.disbursementGridView});
            // 
            // splitBindingSource
            // 
            this.splitBindingSource.DataSource = typeof(UIInvoiceSplit);
            // 
            // splitGridView
            // 
            this.splitGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.WhiteSmoke;
            this.splitGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.splitGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colBillingContact,
            this.colRatio});
            this.splitGridView.GridControl = this.splitGridControl;
            this.splitGridView.Name = "splitGridView";
            this.splitGridView.OptionsBehavior.AutoExpandAllGroups = true;
            this.splitGridView.OptionsDetail.ShowDetailTabs = false;
            this.splitGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.splitGridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.splitGridView.OptionsView.ShowFooter = true;
            this.splitGridView.OptionsView.ShowGroupPanel = false;
            // 
            // disbursementGridView
            // 
            this.disbursementGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colReferenceNumber,
            this.colTitle,
            this.colLineTotal});
            this.disbursementGridView.GridControl = this.splitGridControl;
            this.disbursementGridView.Name = "disbursementGridView";
            this.disbursementGridView.OptionsBehavior.Editable = false;
            this.disbursementGridView.OptionsView.ShowGroupPanel = false;
            // 
            // colReferenceNumber
            // 
            this.colReferenceNumber.Caption = "Reference";
            this.colReferenceNumber.FieldName = "ReferenceNumber";
            this.colReferenceNumber.Name = "colReferenceNumber";
            this.colReferenceNumber.Visible = true;
            this.colReferenceNumber.VisibleIndex = 0;
            // 
            // colTitle
            // 
            this.colTitle.Caption = "Title";
            this.colTitle.FieldName = "Title";
            this.colTitle.Name = "colTitle";
            this.colTitle.Visible = true;
            this.colTitle.VisibleIndex = 1;
            this.colTitle.Width = 522;
            // 
            // colLineTotal
            // 
            this.colLineTotal.AppearanceCell.Options.UseTextOptions = true;
            this.colLineTotal.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colLineTotal.AppearanceHeader.Options.UseTextOptions = true;
            this.colLineTotal.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colLineTotal.Caption = "Total";
            this.colLineTotal.DisplayFormat.FormatString = "c2";
            this.colLineTotal.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colLineTotal.FieldName = "LineTotal";
            this.colLineTotal.Name = "colLineTotal";
            this.colLineTotal.Visible = true;
            this.colLineTotal.VisibleIndex = 2;
            this.colLineTotal.Width = 132;
            // 
            // colBillingContact
            // 
            this.colBillingContact.ColumnEdit = this.billingContactEdit;
            this.colBillingContact.FieldName = "BillingContact";
            this.colBillingContact.Name = "colBillingContact";
            this.colBillingContact.Visible = true;
            this.colBillingContact.VisibleIndex = 0;
            // 
            // colRatio
            // 
            this.colRatio.Caption = "Weight";
            this.colRatio.FieldName = "Ratio";
            this.colRatio.Name = "colRatio";
            this.colRatio.Visible = true;
            this.colRatio.VisibleIndex = 1;
            // 
            // billingContactEdit
            // 
            this.billingContactEdit.AutoHeight = false;
            this.billingContactEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.billingContactEdit.Name = "billingContactEdit";
            // 
            // InvoiceSplitView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.splitGridControl);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Name = "InvoiceSplitView";
            this.Size = new System.Drawing.Size(554, 425);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.disbursementGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billingContactEdit)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private IContainer components;
        private SimpleButton cancelButton;
        private SimpleButton okButton;
        private LabelControl labelControl1;
        private GridControl splitGridControl;
        private GridView splitGridView;
        private GridView disbursementGridView;
        private GridColumn colReferenceNumber;
        private GridColumn colTitle;
        private GridColumn colLineTotal;
        private BindingSource splitBindingSource;
        private GridColumn colBillingContact;
        private RepositoryItemButtonEdit billingContactEdit;
        private GridColumn colRatio;
    }
}
