/*
 * Builds cheque requisition search criteria from a filter bar that has two layouts: a normal panel
 * with requester, pending-action, required-before and status filters, and a compact panel with
 * only a status filter. The requested date range sits outside both panels, so it applies in either
 * layout. The Compact property swaps which panel is visible, and OnSearchClick reads only the
 * filters of that layout, clamps the dates to the SQL datetime range and passes the result to the
 * base class. Each filter editor is enabled only while its check edit is ticked.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using System;
using System.Data.SqlTypes;
using System.Linq;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public class ChequeRequisitionSearchBarView : SearchBarView
    {
        /// <summary>
        /// Stays null until the first search click; each click replaces it with a new instance.
        /// </summary>
        private ChequeRequisitionSearchCriteria searchCriteria;
        /// <summary>
        /// Changed only through Compact; OnSearchClick uses it to pick which panel's filters to
        /// read.
        /// </summary>
        private bool _compact = false;
        /// <summary>The bar's height with every criterion shown, as InitializeComponent lays it out.</summary>
        private const int SearchBarFullHeight = 143;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource criteriaBindingSource;
        private System.Windows.Forms.Label issueDateToLabel;
        private DevExpress.XtraEditors.DateEdit requestedMinDateEdit;
        private DevExpress.XtraEditors.DateEdit requestedMaxDateEdit;
        private DevExpress.XtraEditors.CheckEdit pendingActionByCheckEdit;
        private DevExpress.XtraEditors.CheckEdit statusCheckBox;
        private DevExpress.XtraEditors.CheckedComboBoxEdit statusCheckedComboBox;
        private DevExpress.XtraEditors.CheckEdit requiredBeforeCheckEdit;
        private DevExpress.XtraEditors.DateEdit requiredBeforeDateEdit;
        private DevExpress.XtraEditors.LookUpEdit pendingActionByLookUpEdit;
        private System.Windows.Forms.BindingSource employeeBindingSource;
        private System.Windows.Forms.BindingSource journalsBindingSource;
        private System.Windows.Forms.BindingSource accountsBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.PanelControl compactPanelControl;
        private DevExpress.XtraEditors.CheckedComboBoxEdit statusCheckedComboBoxEdit1;
        private DevExpress.XtraEditors.CheckEdit statusCheckEdit1;
        private DevExpress.XtraEditors.PanelControl normalPanelControl;
        private DevExpress.XtraEditors.CheckEdit requestedByCheckEdit;
        private DevExpress.XtraEditors.LookUpEdit requestedByLookUpEdit;

        public ChequeRequisitionSearchBarView()
        {
            InitializeComponent();

            // Binding Enabled to Checked greys out each editor until its check edit is ticked, so
            // a value cannot be picked for an inactive filter.
            this.pendingActionByLookUpEdit.DataBindings.Add("Enabled", this.pendingActionByCheckEdit, "Checked");
            this.requestedByLookUpEdit.DataBindings.Add("Enabled", this.requestedByCheckEdit, "Checked");
            this.requiredBeforeDateEdit.DataBindings.Add("Enabled", this.requiredBeforeCheckEdit, "Checked");
            this.statusCheckedComboBox.DataBindings.Add("Enabled", this.statusCheckBox, "Checked");
            this.statusCheckedComboBoxEdit1.DataBindings.Add("Enabled", this.statusCheckEdit1, "Checked");
        }

        #region SearchBarView Members

        /// <summary>
        /// Returns the criteria from the last search, or null before any search.
        /// </summary>
        public override SearchCriteria SearchCriteria
        {
            get
            {
                return searchCriteria;
            }
        }

        protected override void OnSearchClick(SearchEventArgs e)
        {
            searchCriteria = new ChequeRequisitionSearchCriteria();
            // Raises an empty or very early date to the SqlDateTime floor, so a year-1
            // DateTime.MinValue becomes 1 January 1753 instead of a value the database type cannot
            // hold.
            searchCriteria.RequestedMinDate = new DateTime(Math.Max(this.requestedMinDateEdit.DateTime.Ticks, SqlDateTime.MinValue.Value.Ticks), DateTimeKind.Local);
            // An empty max date reads as DateTime.MinValue and becomes SqlDateTime.MaxValue,
            // leaving the range open-ended; any other date is capped at that maximum.
            searchCriteria.RequestedMaxDate = new DateTime(this.requestedMaxDateEdit.DateTime == DateTime.MinValue ? SqlDateTime.MaxValue.Value.Ticks : Math.Min(this.requestedMaxDateEdit.DateTime.Ticks, SqlDateTime.MaxValue.Value.Ticks), DateTimeKind.Local);

            // In compact mode the other filters stay null even if their hidden controls still hold
            // values.
            if (this._compact)
            {
                if (this.statusCheckEdit1.Checked)
                {
                    // A ticked status filter with no items checked yields an empty array, not
                    // null.
                    searchCriteria.RequisitionStatuses = this.statusCheckedComboBoxEdit1.Properties.Items
                        .Cast<CheckedListBoxItem>()
                        .Where(ci => ci.CheckState == CheckState.Checked)
                        .Select(ci => (ChequeRequisitionStatus)ci.Value)
                        .ToArray();
                }
            }
            else
            {
                if (this.pendingActionByCheckEdit.Checked)
                {
                    // The as-cast gives null when no employee is chosen, so a ticked but empty
                    // lookup adds no filter.
                    searchCriteria.PendingActionByID = this.pendingActionByLookUpEdit.EditValue as long?;
                }
                if (this.requestedByCheckEdit.Checked)
                {
                    searchCriteria.RequestedByID = this.requestedByLookUpEdit.EditValue as long?;
                }
                if (this.requiredBeforeCheckEdit.Checked)
                {
                    searchCriteria.RequiredBefore = this.requiredBeforeDateEdit.EditValue as DateTime?;
                }
                if (this.statusCheckBox.Checked)
                {
                    searchCriteria.RequisitionStatuses = this.statusCheckedComboBox.Properties.Items
                        .Cast<CheckedListBoxItem>()
                        .Where(ci => ci.CheckState == CheckState.Checked)
                        .Select(ci => (ChequeRequisitionStatus)ci.Value)
                        .ToArray();
                }
            }

            // Stored on both the field and the event args before the base call, so anything the
            // base triggers sees the new criteria.
            e.SearchCriteria = searchCriteria;

            base.OnSearchClick(e);
        }

        #endregion

        #region Dependencies

        [ServiceDependency]
        public IBusinessCoreClientService ModuleServices { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public LANBEREX.Infrastructure.Interface.Services.IEntityTranslatorService EntityTranslatorService { get; set; }

        #endregion

        /// <summary>
        /// The container owns the binding sources created in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The normal panel holds four check/editor pairs; the compact panel holds only the status
        /// pair and starts hidden, matching _compact being false.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.requestedMinDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.issueDateToLabel = new System.Windows.Forms.Label();
            this.requestedMaxDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.pendingActionByCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.statusCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.accountsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.journalsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.statusCheckedComboBox = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.requiredBeforeDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.requiredBeforeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.employeeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.pendingActionByLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.statusCheckEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.statusCheckedComboBoxEdit1 = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.normalPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.requestedByCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.requestedByLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.compactPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.criteriaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).BeginInit();
            this.advancedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requestedMinDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requestedMinDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requestedMaxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requestedMaxDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pendingActionByCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckedComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requiredBeforeDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requiredBeforeDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requiredBeforeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pendingActionByLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckedComboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.normalPanelControl)).BeginInit();
            this.normalPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.requestedByCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.requestedByLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.compactPanelControl)).BeginInit();
            this.compactPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // advancedPanel
            // 
            this.advancedPanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.advancedPanel.AppearanceCaption.Options.UseFont = true;
            this.advancedPanel.Controls.Add(this.compactPanelControl);
            this.advancedPanel.Controls.Add(this.normalPanelControl);
            this.advancedPanel.Controls.Add(this.labelControl3);
            this.advancedPanel.Controls.Add(this.requestedMaxDateEdit);
            this.advancedPanel.Controls.Add(this.issueDateToLabel);
            this.advancedPanel.Controls.Add(this.requestedMinDateEdit);
            this.advancedPanel.Location = new System.Drawing.Point(3, 3);
            this.advancedPanel.Size = new System.Drawing.Size(645, 111);
            this.advancedPanel.Text = "Filter";
            // 
            // requestedMinDateEdit
            // 
            this.requestedMinDateEdit.EditValue = new System.DateTime(2010, 1, 13, 18, 2, 28, 0);
            this.requestedMinDateEdit.Location = new System.Drawing.Point(139, 30);
            this.requestedMinDateEdit.Name = "requestedMinDateEdit";
            this.requestedMinDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.requestedMinDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.requestedMinDateEdit.Properties.DisplayFormat.FormatString = "dd/MM/yyyy";
            this.requestedMinDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.requestedMinDateEdit.Properties.EditFormat.FormatString = "dd/MM/yyyy";
            this.requestedMinDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.requestedMinDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy";
            this.requestedMinDateEdit.Size = new System.Drawing.Size(81, 20);
            this.requestedMinDateEdit.TabIndex = 8;
            // 
            // issueDateToLabel
            // 
            this.issueDateToLabel.AutoSize = true;
            this.issueDateToLabel.Location = new System.Drawing.Point(226, 34);
            this.issueDateToLabel.Name = "issueDateToLabel";
            this.issueDateToLabel.Size = new System.Drawing.Size(17, 13);
            this.issueDateToLabel.TabIndex = 9;
            this.issueDateToLabel.Text = "to";
            // 
            // requestedMaxDateEdit
            // 
            this.requestedMaxDateEdit.EditValue = null;
            this.requestedMaxDateEdit.Location = new System.Drawing.Point(249, 30);
            this.requestedMaxDateEdit.Name = "requestedMaxDateEdit";
            this.requestedMaxDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.requestedMaxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.requestedMaxDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy";
            this.requestedMaxDateEdit.Size = new System.Drawing.Size(81, 20);
            this.requestedMaxDateEdit.TabIndex = 10;
            // 
            // pendingActionByCheckEdit
            // 
            this.pendingActionByCheckEdit.Location = new System.Drawing.Point(0, 30);
            this.pendingActionByCheckEdit.Name = "pendingActionByCheckEdit";
            this.pendingActionByCheckEdit.Properties.Caption = "&Pending Action By:";
            this.pendingActionByCheckEdit.Size = new System.Drawing.Size(124, 19);
            this.pendingActionByCheckEdit.TabIndex = 18;
            // 
            // statusCheckBox
            // 
            this.statusCheckBox.Location = new System.Drawing.Point(371, 30);
            this.statusCheckBox.Name = "statusCheckBox";
            this.statusCheckBox.Properties.Caption = "&Status:";
            this.statusCheckBox.Size = new System.Drawing.Size(75, 19);
            this.statusCheckBox.TabIndex = 21;
            // 
            // accountsBindingSource
            // 
            this.accountsBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAccount);
            // 
            // journalsBindingSource
            // 
            this.journalsBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
            // 
            // statusCheckedComboBox
            // 
            this.statusCheckedComboBox.EditValue = "";
            this.statusCheckedComboBox.Location = new System.Drawing.Point(488, 30);
            this.statusCheckedComboBox.Name = "statusCheckedComboBox";
            this.statusCheckedComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.statusCheckedComboBox.Properties.DisplayMember = "DisplayName";
            this.statusCheckedComboBox.Properties.ValueMember = "InternalValue";
            this.statusCheckedComboBox.Size = new System.Drawing.Size(136, 20);
            this.statusCheckedComboBox.TabIndex = 24;
            // 
            // requiredBeforeDateEdit
            // 
            this.requiredBeforeDateEdit.EditValue = null;
            this.requiredBeforeDateEdit.Location = new System.Drawing.Point(488, 4);
            this.requiredBeforeDateEdit.Name = "requiredBeforeDateEdit";
            this.requiredBeforeDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.requiredBeforeDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.requiredBeforeDateEdit.Properties.DisplayFormat.FormatString = "dd/MM/yyyy";
            this.requiredBeforeDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.requiredBeforeDateEdit.Properties.EditFormat.FormatString = "dd/MM/yyyy";
            this.requiredBeforeDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.requiredBeforeDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy";
            this.requiredBeforeDateEdit.Size = new System.Drawing.Size(136, 20);
            this.requiredBeforeDateEdit.TabIndex = 8;
            // 
            // requiredBeforeCheckEdit
            // 
            this.requiredBeforeCheckEdit.Location = new System.Drawing.Point(371, 5);
            this.requiredBeforeCheckEdit.Name = "requiredBeforeCheckEdit";
            this.requiredBeforeCheckEdit.Properties.Caption = "&Required before:";
            this.requiredBeforeCheckEdit.Size = new System.Drawing.Size(111, 19);
            this.requiredBeforeCheckEdit.TabIndex = 20;
            // 
            // employeeBindingSource
            // 
            this.employeeBindingSource.DataSource = typeof(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEmployee);
            // 
            // pendingActionByLookUpEdit
            // 
            this.pendingActionByLookUpEdit.Location = new System.Drawing.Point(128, 30);
            this.pendingActionByLookUpEdit.Name = "pendingActionByLookUpEdit";
            this.pendingActionByLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.pendingActionByLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("FullName", "FullName", 49, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.pendingActionByLookUpEdit.Properties.DataSource = this.employeeBindingSource;
            this.pendingActionByLookUpEdit.Properties.DisplayMember = "FullName";
            this.pendingActionByLookUpEdit.Properties.NullText = "";
            this.pendingActionByLookUpEdit.Properties.ShowFooter = false;
            this.pendingActionByLookUpEdit.Properties.ShowHeader = false;
            this.pendingActionByLookUpEdit.Properties.ValueMember = "EmployeeID";
            this.pendingActionByLookUpEdit.Size = new System.Drawing.Size(191, 20);
            this.pendingActionByLookUpEdit.TabIndex = 25;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(11, 33);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(101, 13);
            this.labelControl3.TabIndex = 23;
            this.labelControl3.Text = "Requested Between:";
            // 
            // statusCheckEdit1
            // 
            this.statusCheckEdit1.Location = new System.Drawing.Point(34, 2);
            this.statusCheckEdit1.Name = "statusCheckEdit1";
            this.statusCheckEdit1.Properties.Caption = "&Status:";
            this.statusCheckEdit1.Size = new System.Drawing.Size(75, 19);
            this.statusCheckEdit1.TabIndex = 21;
            // 
            // statusCheckedComboBoxEdit1
            // 
            this.statusCheckedComboBoxEdit1.EditValue = "";
            this.statusCheckedComboBoxEdit1.Location = new System.Drawing.Point(115, 1);
            this.statusCheckedComboBoxEdit1.Name = "statusCheckedComboBoxEdit1";
            this.statusCheckedComboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.statusCheckedComboBoxEdit1.Properties.DisplayMember = "DisplayName";
            this.statusCheckedComboBoxEdit1.Properties.ValueMember = "InternalValue";
            this.statusCheckedComboBoxEdit1.Size = new System.Drawing.Size(172, 20);
            this.statusCheckedComboBoxEdit1.TabIndex = 24;
            // 
            // normalPanelControl
            // 
            this.normalPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.normalPanelControl.Controls.Add(this.requestedByCheckEdit);
            this.normalPanelControl.Controls.Add(this.pendingActionByCheckEdit);
            this.normalPanelControl.Controls.Add(this.requiredBeforeDateEdit);
            this.normalPanelControl.Controls.Add(this.requestedByLookUpEdit);
            this.normalPanelControl.Controls.Add(this.pendingActionByLookUpEdit);
            this.normalPanelControl.Controls.Add(this.requiredBeforeCheckEdit);
            this.normalPanelControl.Controls.Add(this.statusCheckedComboBox);
            this.normalPanelControl.Controls.Add(this.statusCheckBox);
            this.normalPanelControl.Location = new System.Drawing.Point(11, 52);
            this.normalPanelControl.Name = "normalPanelControl";
            this.normalPanelControl.Size = new System.Drawing.Size(624, 57);
            this.normalPanelControl.TabIndex = 26;
            // 
            // requestedByCheckEdit
            // 
            this.requestedByCheckEdit.Location = new System.Drawing.Point(0, 4);
            this.requestedByCheckEdit.Name = "requestedByCheckEdit";
            this.requestedByCheckEdit.Properties.Caption = "&Requested By:";
            this.requestedByCheckEdit.Size = new System.Drawing.Size(124, 19);
            this.requestedByCheckEdit.TabIndex = 18;
            // 
            // requestedByLookUpEdit
            // 
            this.requestedByLookUpEdit.Location = new System.Drawing.Point(128, 4);
            this.requestedByLookUpEdit.Name = "requestedByLookUpEdit";
            this.requestedByLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.requestedByLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("FullName", "FullName", 49, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.requestedByLookUpEdit.Properties.DataSource = this.employeeBindingSource;
            this.requestedByLookUpEdit.Properties.DisplayMember = "FullName";
            this.requestedByLookUpEdit.Properties.NullText = "";
            this.requestedByLookUpEdit.Properties.ShowFooter = false;
            this.requestedByLookUpEdit.Properties.ShowHeader = false;
            this.requestedByLookUpEdit.Properties.ValueMember = "EmployeeID";
            this.requestedByLookUpEdit.Size = new System.Drawing.Size(191, 20);
            this.requestedByLookUpEdit.TabIndex = 25;
            // 
            // compactPanelControl
            // 
            this.compactPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.compactPanelControl.Controls.Add(this.statusCheckedComboBoxEdit1);
            this.compactPanelControl.Controls.Add(this.statusCheckEdit1);
            this.compactPanelControl.Location = new System.Drawing.Point(348, 28);
            this.compactPanelControl.Name = "compactPanelControl";
            this.compactPanelControl.Size = new System.Drawing.Size(287, 22);
            this.compactPanelControl.TabIndex = 27;
            this.compactPanelControl.Visible = false;
            // 
            // criteriaBindingSource
            // 
            this.criteriaBindingSource.DataSource = typeof(ChequeRequisitionSearchCriteria);
            // 
            // ChequeRequisitionSearchBarView
            // 
            this.AdvancedOptionsVisible = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.HideKeywordPanel = true;
            this.MinimumSize = new System.Drawing.Size(651, 143);
            this.Name = "ChequeRequisitionSearchBarView";
            this.Size = new System.Drawing.Size(651, 144);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).EndInit();
            this.advancedPanel.ResumeLayout(false);
            this.advancedPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requestedMinDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requestedMinDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requestedMaxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requestedMaxDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pendingActionByCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckedComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requiredBeforeDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requiredBeforeDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requiredBeforeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pendingActionByLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCheckedComboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.normalPanelControl)).EndInit();
            this.normalPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.requestedByCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.requestedByLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.compactPanelControl)).EndInit();
            this.compactPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public bool Compact
        {
            get { return _compact; }
            set
            {
                // Skips the panel swap and resizing when the value does not change.
                if (_compact != value)
                {
                    _compact = value;

                    this.compactPanelControl.Visible = _compact;
                    this.normalPanelControl.Visible = !_compact;

                    if (_compact)
                    {
                        this.MinimumSize = new System.Drawing.Size(651, 92);
                        // Compact mode shrinks both the minimum and the actual height to 92.
                        this.Height = 92;
                    }
                    else
                    {
                        // Only the minimum is restored here; raising MinimumSize above the current
                        // 92 makes WinForms enlarge the control back to 143.
                        this.MinimumSize = new System.Drawing.Size(651, SearchBarFullHeight);
                    }
                }
            }
        }
    }
}
