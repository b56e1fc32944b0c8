// The adjustment page's controls, written from the code that uses them (its designer was not
// shipped): the matters of the run, the invoice's header, its items and the fee adjustment.
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace LANBEREX.SmartClient.Accounting.Views
{
    partial class AdjustInvoiceView
    {
        private System.ComponentModel.IContainer components;
        private BindingSource matterBindingSource;
        private BindingSource invoiceBindingSource;
        private BindingSource invoiceItemBindingSource;
        private BindingSource billingEntityBindingSource;
        private GridControl mattersGridControl;
        private AdvBandedGridView mattersAdvBandedGridView;
        private BandedGridColumn colInvoiceDisplayName;
        private GridControl invoiceItemGridControl;
        private GridView mainInvoiceItemGridView;
        private GridView childInvoiceItemGridView;
        private GridColumn colMainTitle;
        private GridColumn colBiller;
        private GridColumn colReferenceDate;
        private GridColumn colUnits;
        private GridColumn colUnitPrice;
        private GridColumn colAdjustedUnits;
        private GridColumn colAdjustedUnitPrice;
        private GridColumn colTax;
        private GridColumn colLineTotal;
        private RepositoryItemPopupContainerEdit memoButtonEdit;
        private RepositoryItemButtonEdit employeeButtonEdit;
        private ListBoxControl autoTextListBox;
        private LabelControl autoTextLabel;
        private TextEdit invoiceNumberTextEdit;
        private CheckEdit autoGenInvoiceCheckEdit;
        private DateEdit invoiceDateEdit;
        private CheckEdit invoiceDateCheckEdit;
        private DateEdit dueDateEdit;
        private CheckEdit dueDateCheckEdit;
        private LookUpEdit templateLookUpEdit;
        private CheckEdit templateCheckEdit;
        private SimpleButton templateApplyButton;
        private TextEdit retainedAmountTextEdit;
        private TextEdit availableAmountTextEdit;
        private CheckEdit finaliseCheckEdit;
        private CheckEdit showIncTaxCheckEdit;
        private ComboBoxEdit adjustByComboBoxEdit;
        private LabelControl employeeLabel;
        private LookUpEdit adjustEmployeeLookUpEdit;
        private ComboBoxEdit adjustMethodComboBoxEdit;
        private SpinEdit adjustPercentageSpinEdit;
        private TextEdit adjustToAmountTextEdit;
        private CheckEdit allFeeTaxFreeCheckEdit;
        private SimpleButton adjustActionButton;
        private LabelControl totalIncludedLabel;
        private TextEdit totalIncludedTextEdit;
        private SimpleButton applyToAllSimpleButton;
        private SimpleButton moveUpButton;
        private SimpleButton moveDownButton;
        private SimpleButton addDiscountButton;
        private SimpleButton addChargeButton;
        private DevExpress.XtraSpellChecker.SpellChecker spellChecker;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            matterBindingSource = new BindingSource(components);
            invoiceBindingSource = new BindingSource(components);
            invoiceItemBindingSource = new BindingSource(components);
            billingEntityBindingSource = new BindingSource(components);
            spellChecker = new DevExpress.XtraSpellChecker.SpellChecker();

            mattersGridControl = new GridControl { Dock = DockStyle.Left, Width = 220, DataSource = matterBindingSource };
            mattersAdvBandedGridView = new AdvBandedGridView();
            colInvoiceDisplayName = new BandedGridColumn { Caption = "Invoice", FieldName = "InvoiceDisplayName", Visible = true };
            mattersAdvBandedGridView.Columns.Add(colInvoiceDisplayName);
            mattersGridControl.MainView = mattersAdvBandedGridView;
            mattersAdvBandedGridView.FocusedRowChanged += (s, e) => OnMatterChanged();
            mattersAdvBandedGridView.BeforeLeaveRow += mattersAdvBandedGridView_BeforeLeaveRow;
            mattersAdvBandedGridView.CustomDrawCell += mattersAdvBandedGridView_CustomDrawCell;

            invoiceItemGridControl = new GridControl { Dock = DockStyle.Fill, DataSource = invoiceItemBindingSource, AllowDrop = true };
            mainInvoiceItemGridView = new GridView();
            childInvoiceItemGridView = new GridView();
            memoButtonEdit = new RepositoryItemPopupContainerEdit();
            employeeButtonEdit = new RepositoryItemButtonEdit();
            colMainTitle = Column("Title", "Title");
            colBiller = Column("Biller", "Biller");
            colReferenceDate = Column("Date", "ReferenceDate");
            colUnits = Column("Units", "Units");
            colUnitPrice = Column("Unit Price", "UnitPrice");
            colAdjustedUnits = Column("Adjusted Units", "AdjustedUnits");
            colAdjustedUnitPrice = Column("Adjusted Unit Price", "AdjustedUnitPrice");
            colTax = Column("Tax", "Tax");
            colLineTotal = Column("Total", "LineTotal");
            mainInvoiceItemGridView.Columns.AddRange(new[] { colMainTitle, colBiller, colReferenceDate, colUnits, colUnitPrice, colAdjustedUnits, colAdjustedUnitPrice, colTax, colLineTotal });
            mainInvoiceItemGridView.OptionsSelection.MultiSelect = true;
            invoiceItemGridControl.RepositoryItems.AddRange(new RepositoryItem[] { memoButtonEdit, employeeButtonEdit });
            invoiceItemGridControl.MainView = mainInvoiceItemGridView;
            invoiceItemGridControl.ViewCollection.Add(childInvoiceItemGridView);
            mainInvoiceItemGridView.CustomRowCellEdit += mainInvoiceItemGridView_CustomRowCellEdit;
            mainInvoiceItemGridView.CustomRowCellEditForEditing += mainInvoiceItemGridView_CustomRowCellEditForEditing;
            mainInvoiceItemGridView.CellValueChanged += MainInvoiceItemGridView_CellValueChanged;
            mainInvoiceItemGridView.CustomDrawCell += mainInvoiceItemGridView_CustomDrawCell;
            mainInvoiceItemGridView.PopupMenuShowing += mainInvoiceItemGridView_PopupMenuShowing;
            mainInvoiceItemGridView.MouseDown += mainInvoiceItemGridView_MouseDown;
            mainInvoiceItemGridView.MouseMove += mainInvoiceItemGridView_MouseMove;
            invoiceItemGridControl.DragOver += invoiceItemGridControl_DragOver;
            invoiceItemGridControl.DragDrop += invoiceItemGridControl_DragDrop;
            memoButtonEdit.Popup += autoTextPopupContainerEdit_Popup;
            memoButtonEdit.Closed += autoTextComboBox_Closed;
            autoTextListBox = new ListBoxControl { DisplayMember = "Description" };
            autoTextLabel = new LabelControl();
            autoTextListBox.Click += reasonListBox_Click;
            autoTextListBox.MouseMove += reasonListBox_MouseMove;

            invoiceNumberTextEdit = new TextEdit();
            autoGenInvoiceCheckEdit = new CheckEdit { Text = "Auto-generate number" };
            invoiceDateEdit = new DateEdit();
            invoiceDateCheckEdit = new CheckEdit { Text = "Apply invoice date" };
            dueDateEdit = new DateEdit();
            dueDateCheckEdit = new CheckEdit { Text = "Apply due date" };
            templateLookUpEdit = new LookUpEdit();
            templateLookUpEdit.Properties.DisplayMember = "Name";
            templateLookUpEdit.Properties.ValueMember = "Variation";
            templateCheckEdit = new CheckEdit { Text = "Apply template" };
            templateApplyButton = new SimpleButton { Text = "Apply Template" };
            retainedAmountTextEdit = new TextEdit();
            availableAmountTextEdit = new TextEdit { ReadOnly = true };
            finaliseCheckEdit = new CheckEdit { Text = "Finalise" };
            showIncTaxCheckEdit = new CheckEdit { Text = "Show amounts including tax" };
            applyToAllSimpleButton = new SimpleButton { Text = "Apply To All" };
            autoGenInvoiceCheckEdit.CheckedChanged += autoGenInvoiceCheckEdit_CheckedChanged;
            invoiceDateEdit.EditValueChanged += invoiceDateEdit_EditValueChanged;
            templateLookUpEdit.EditValueChanged += templateLookUpEdit_EditValueChanged;
            templateApplyButton.Click += templateApplyButton_Click;
            retainedAmountTextEdit.Validating += retainedAmountTextEdit_Validating;
            finaliseCheckEdit.CheckedChanged += finaliseCheckEdit_CheckedChanged;
            showIncTaxCheckEdit.CheckedChanged += showIncTaxCheckEdit_CheckedChanged;
            applyToAllSimpleButton.Click += applyToAllSimpleButton_Click;

            adjustByComboBoxEdit = new ComboBoxEdit();
            adjustByComboBoxEdit.Properties.Items.AddRange(new object[] { "Bill To Limit", "Employee" });
            employeeLabel = new LabelControl { Text = "Employee", Visible = false };
            adjustEmployeeLookUpEdit = new LookUpEdit { Enabled = false };
            adjustEmployeeLookUpEdit.Properties.DisplayMember = "Name";
            adjustMethodComboBoxEdit = new ComboBoxEdit();
            adjustMethodComboBoxEdit.Properties.Items.AddRange(new object[] { "In Percentage", "To Amount" });
            adjustPercentageSpinEdit = new SpinEdit();
            adjustToAmountTextEdit = new TextEdit { Visible = false };
            allFeeTaxFreeCheckEdit = new CheckEdit { Text = "All fees tax free" };
            adjustActionButton = new SimpleButton { Text = "Adjust" };
            totalIncludedLabel = new LabelControl { Text = "Total Fee Percentage Included:" };
            totalIncludedTextEdit = new TextEdit { ReadOnly = true };
            moveUpButton = new SimpleButton { Text = "Move Up" };
            moveDownButton = new SimpleButton { Text = "Move Down" };
            addDiscountButton = new SimpleButton { Text = "Add Discount" };
            addChargeButton = new SimpleButton { Text = "Add Charge" };
            adjustByComboBoxEdit.SelectedIndexChanged += adjustByComboBoxEdit_SelectedIndexChanged;
            adjustEmployeeLookUpEdit.EditValueChanged += adjustEmployeeLookUpEdit_EditValueChanged;
            adjustMethodComboBoxEdit.SelectedIndexChanged += adjustMethodComboBoxEdit_SelectedIndexChanged;
            adjustActionButton.Click += adjustActionButton_Click;
            moveUpButton.Click += moveUpButton_Click;
            moveDownButton.Click += moveDownButton_Click;
            addDiscountButton.Click += (s, e) => addDiscountBarButtonItem_ItemClick(s, null);
            addChargeButton.Click += (s, e) => addChargeBarButtonItem_ItemClick(s, null);
            invoiceItemBindingSource.CurrentItemChanged += invoiceItemBindingSource_CurrentItemChanged;

            var headerPanel = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 90 };
            headerPanel.Controls.AddRange(new Control[] { invoiceNumberTextEdit, autoGenInvoiceCheckEdit, invoiceDateEdit, invoiceDateCheckEdit, dueDateEdit, dueDateCheckEdit,
                templateLookUpEdit, templateCheckEdit, templateApplyButton, retainedAmountTextEdit, availableAmountTextEdit, finaliseCheckEdit, showIncTaxCheckEdit, applyToAllSimpleButton });
            var adjustPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 60 };
            adjustPanel.Controls.AddRange(new Control[] { adjustByComboBoxEdit, employeeLabel, adjustEmployeeLookUpEdit, adjustMethodComboBoxEdit, adjustPercentageSpinEdit, adjustToAmountTextEdit,
                allFeeTaxFreeCheckEdit, adjustActionButton, totalIncludedLabel, totalIncludedTextEdit, moveUpButton, moveDownButton, addDiscountButton, addChargeButton, autoTextLabel });
            Controls.Add(invoiceItemGridControl);
            Controls.Add(adjustPanel);
            Controls.Add(headerPanel);
            Controls.Add(mattersGridControl);
            Name = "AdjustInvoiceView";
            Size = new System.Drawing.Size(900, 500);
        }

        private static GridColumn Column(string caption, string fieldName)
        {
            return new GridColumn { Caption = caption, FieldName = fieldName, Visible = true };
        }
    }
}
