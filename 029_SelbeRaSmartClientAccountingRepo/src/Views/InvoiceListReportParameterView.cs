/*
 * Builds the parameter panel for an invoice list report and turns its controls into a criteria
 * object. In the constructor, each optional filter's check box is data-bound to its editor's
 * Enabled property, and the invoice status choices are filled. OnLoad then registers picker
 * components with the WorkItem and fills the division, matter category, grouping and matter label
 * lists through the injected services. GetCriteria reads the controls into a
 * UIInvoiceReportCriteria, and GetServiceCriteria copies that into the service-side
 * InvoiceReportCriteria. GetCriteria relies on OnLoad having already set the grouping selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using SelbeRa.Accounting.Resources;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    [SmartPart]
    public class InvoiceListReportParameterView : ReportParameterView
    {
        /// <summary>
        /// InitializeComponent must run first so that the controls bound and filled below exist.
        /// </summary>
        public InvoiceListReportParameterView()
        {
            InitializeComponent();
            // Binds the check box's Checked to the editor's Enabled with updates on property
            // change, so ticking the box enables the editor at once. The editors start with
            // Enabled = false in InitializeComponent, so each pair starts unchecked and disabled.
            categoryCheckEdit.DataBindings.Add("Checked", categoryLookUpEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            respPersonCheckEdit.DataBindings.Add("Checked", employeeButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            actingCheckEdit.DataBindings.Add("Checked", actingButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            clientPartnerCheckEdit.DataBindings.Add("Checked", clientPartnerButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            // Adds a colon only when the resource text lacks one, so "Client Partner" becomes
            // "Client Partner:" and "Client Partner:" stays as it is.
            clientPartnerCheckEdit.Text = UIResources.ClientPartner.EndsWith(":") ? UIResources.ClientPartner : UIResources.ClientPartner + ":";
            transactionDateCheckBox.DataBindings.Add("Checked", transactionDateFromDateEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            // The binding targets the panel rather than the text edits, so one check box enables
            // both ends of the matter number range.
            matterNumberCheckEdit.DataBindings.Add("Checked", matterNumberPanel, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
			// panelControl1 holds both invoice date editors and the "and" label, so this single
			// binding switches the whole date range.
			invoiceDateCheckBox.DataBindings.Add("Checked", panelControl1, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
			clientCheckEdit.DataBindings.Add("Checked", clientButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            billingContactCheckEdit.DataBindings.Add("Checked", billingContactButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);

            // Adds one checked-list item per invoice status. Issued and Closed start checked and
            // every other status starts unchecked, so an untouched panel reports those two
            // statuses.
            foreach (var info in EnumUtils.ToBindingList<InvoiceStatusType, InvoiceStatusTypeInfo>())
            {
                var check = info.Value == (short)InvoiceStatusType.Issued
                            || info.Value == (short)InvoiceStatusType.Closed;
                // The item's Value is InternalValue. GetCriteria casts that Value to
                // InvoiceStatusType, so what is stored here must unbox to that enum.
                invoiceStatusCheckedComboBoxEdit.Properties.Items.Add(info.InternalValue, info.DisplayName, check ? CheckState.Checked : CheckState.Unchecked, true);
            }

            // These resource captions replace the captions set in InitializeComponent.
            actingCheckEdit.Properties.Caption = UIResources.ActingPerson+":";
            respPersonCheckEdit.Properties.Caption = UIResources.ResponsiblePerson+":";
        }

        /// <summary>
        /// Runs once the control loads, after the constructor.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Skips the service-dependent setup when the control is hosted by a designer.
            if (DesignMode)
                return;

            // Each selector wraps one button edit. Adding it to WorkItem.Items places it in the
            // CompositeUI container alongside this view.
            var clientSelector = new ClientSelector(clientButtonEdit);
            WorkItem.Items.Add(clientSelector);

            var employeeSelector = new EmployeeSelector(employeeButtonEdit);
            WorkItem.Items.Add(employeeSelector);

            var actingPersonSelector = new EmployeeSelector(actingButtonEdit);
            WorkItem.Items.Add(actingPersonSelector);

            var clientPartnerSelector = new EmployeeSelector(clientPartnerButtonEdit);
            WorkItem.Items.Add(clientPartnerSelector);

            var billingContactSelector = new EntitySelector(billingContactButtonEdit);
            WorkItem.Items.Add(billingContactSelector);

            // Fetches the matter category values, translates each to a PropertyValue and sorts
            // them by Name. categoryLookUpEdit uses "Value" as its ValueMember, and GetCriteria
            // casts that value to SqlVariant.
            var pvList = BusinessCoreService.FindPropertyValues(LANBEREX.BusinessCore.Interface.Constants.MatterPropertyID.MatterCategories).Select(pva => EntityTranslatorService.Translate<PropertyValue>(pva)).OrderBy(pva => pva.Name).ToList();
            // The Select/ToList turns the division sequence into the IList that UpdateLookUp
            // takes.
            UpdateLookUp(BusinessCoreService.FindDivisions(null).Select(x=>x).ToList(), pvList);
            var list = EnumUtils.ToBindingList<InvoiceReportGrouping, InvoiceReportGroupingInfo>().ToArray();
            // Clearing first leaves exactly the enum's grouping options in the combo.
            groupingComboBoxEdit.Properties.Items.Clear();
            groupingComboBoxEdit.Properties.Items.AddRange(list);
            // Selects the first grouping option as the default. GetCriteria casts SelectedItem and
            // needs it to be set.
            groupingComboBoxEdit.SelectedItem = list.First();

            // Only labels of type Matter are loaded into the label filter control.
            var matterlabels =
                AccountingService.FindLabels(new LabelCriteria() {Type = (short)LabelType.Matter}).ToList();
            matterLabelFilterUserControl1.BindMatterLabels(matterlabels);
        }

        /// <summary>
        /// Puts a null entry ahead of the divisions so that the lookup offers an empty row.
        /// Choosing that row leaves EditValue null, the lookup shows its NullText, and GetCriteria
        /// sends no division filter.
        /// </summary>
        private void UpdateLookUp(IList<Division> divisions, IList<PropertyValue> matterCategories)
        {
            var l = new List<Division>();
            l.Add(null);
            l.AddRange(divisions);
            
            divisionBindingSource.DataSource = l;
            matterCategoryBindingSource.DataSource = matterCategories;
        }

        /// <summary>
        /// Gets the invoice list report Criteria.
        /// </summary>
        public UIInvoiceReportCriteria GetCriteria()
        {
            // Each optional filter is read only when its check box is checked and, for pickers,
            // when a value is chosen; otherwise it is null. For example, an unchecked invoice date
            // box yields null for both dates even if dates were typed.
            var uiInvoiceReportCriteria = new UIInvoiceReportCriteria();
            // Division has no check box. `as long?` yields null when nothing or the empty row is
            // selected.
            uiInvoiceReportCriteria.DivisionID = divisionLookUpEdit.EditValue as long?;
            uiInvoiceReportCriteria.MinInvoiceDate = invoiceDateCheckBox.Checked ? (DateTime?)invoiceDateFromDateEdit.EditValue : null;
            uiInvoiceReportCriteria.MaxInvoiceDate = invoiceDateCheckBox.Checked ? (DateTime?)invoiceDateToDateEdit.EditValue : null;
            // The picker's EditValue is cast to FormattedClient, so a value of another type would
            // throw here.
            uiInvoiceReportCriteria.ClientID = clientCheckEdit.Checked && clientButtonEdit.EditValue != null ? ((FormattedClient) clientButtonEdit.EditValue).ClientID : null;
            uiInvoiceReportCriteria.ResponsiblePersonID = respPersonCheckEdit.Checked && employeeButtonEdit.EditValue != null ? ((FormattedEmployee) employeeButtonEdit.EditValue).EmployeeID : null;
            uiInvoiceReportCriteria.ActingPersonID = actingCheckEdit.Checked && actingButtonEdit.EditValue != null ? ((FormattedEmployee)actingButtonEdit.EditValue).EmployeeID : null;
            uiInvoiceReportCriteria.ClientPartnerID = clientPartnerCheckEdit.Checked && clientPartnerButtonEdit.EditValue != null ? ((FormattedEmployee)clientPartnerButtonEdit.EditValue).EmployeeID : null;
            // The category's selected Value is a SqlVariant, and its StringValue is what gets
            // sent.
            uiInvoiceReportCriteria.MatterCategory = categoryCheckEdit.Checked && categoryLookUpEdit.EditValue != null ? ((SqlVariant)categoryLookUpEdit.EditValue).StringValue : null;
            // The single "Balance Snapshot At" date becomes SnapshotTime, not a range.
            uiInvoiceReportCriteria.SnapshotTime = transactionDateCheckBox.Checked ? (DateTime?)transactionDateFromDateEdit.EditValue : null;
            // `as string` gives null when the text edit's EditValue is null or not a string.
            uiInvoiceReportCriteria.MinMatterNumber = matterNumberCheckEdit.Checked ? minMatterNumberTextEdit.EditValue as string : null;
            uiInvoiceReportCriteria.MaxMatterNumber = matterNumberCheckEdit.Checked ? maxMatterNumberTextEdit.EditValue as string : null;
            // Show Breakdown has no enabling check box and is always read.
            uiInvoiceReportCriteria.ShowBreakdown = showBreakdownCheckEdit.Checked;
            uiInvoiceReportCriteria.BillingContactID = billingContactCheckEdit.Checked && billingContactButtonEdit.EditValue != null ? ((FormattedEntity)billingContactButtonEdit.EditValue).EntityID : null;
            // Converts the selected grouping info back to the enum through its InternalValue.
            uiInvoiceReportCriteria.GroupMode = (InvoiceReportGrouping)((InvoiceReportGroupingInfo)groupingComboBoxEdit.SelectedItem).InternalValue;

            // The call without an argument reads the included label set, and passing true reads
            // the excluded set along with its operator.
            uiInvoiceReportCriteria.IncludedMatterLabelIds = matterLabelFilterUserControl1.GetMatterLabels();
            uiInvoiceReportCriteria.IncludedMatterLabelsOperator = matterLabelFilterUserControl1.GetMatterLabelsOperator();
            uiInvoiceReportCriteria.ExcludedMatterLabelIds = matterLabelFilterUserControl1.GetMatterLabels(true);
            uiInvoiceReportCriteria.ExcludedMatterLabelsOperator = matterLabelFilterUserControl1.GetMatterLabelsOperator(true);

            // Collects only the checked status items. With no status checked the result is an
            // empty array rather than null; with the defaults it holds Issued and Closed.
            uiInvoiceReportCriteria.InvoiceStatuses = invoiceStatusCheckedComboBoxEdit.Properties.Items.Cast<CheckedListBoxItem>().Where(li => li.CheckState == CheckState.Checked).Select(li=>(InvoiceStatusType)li.Value).ToArray();

            return uiInvoiceReportCriteria;
        }

        /// <summary>
        /// The CompositeUI container fills these properties through [ServiceDependency]. OnLoad
        /// calls AccountingService, BusinessCoreService and EntityTranslatorService.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService {get; set;}

        [ServiceDependency]
        public IReportRegistryService ReportRegistryService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService {get;set;}

        /// <summary>
        /// Holds the filter values on the client side. GetCriteria does not fill MatterID,
        /// MinInvoiceNumber or MaxInvoiceNumber, so they stay null unless a caller sets them.
        /// </summary>
        public class UIInvoiceReportCriteria
        {
            [DataMember]
            public long? DivisionID { get; set; }

            [DataMember]
            public DateTime? MinInvoiceDate { get; set; }

            [DataMember]
            public DateTime? MaxInvoiceDate { get; set; }

            [DataMember]
            public DateTime? SnapshotTime { get; set; }

            [DataMember]
            public string MinInvoiceNumber { get; set; }

            [DataMember]
            public string MaxInvoiceNumber { get; set; }

            [DataMember]
            public InvoiceStatusType[] InvoiceStatuses { get; set; }

            [DataMember]
            public long? MatterID { get; set; }

            [DataMember]
            public long? ClientID { get; set; }

            [DataMember]
            public long? ResponsiblePersonID { get; set; }

            [DataMember]
            public long? ActingPersonID { get; set; }

            [DataMember]
            public long? ClientPartnerID { get; set; }

            [DataMember]
            public string MinMatterNumber { get; set; }

            [DataMember]
            public string MaxMatterNumber { get; set; }

            [DataMember]
            public bool ShowBreakdown { get; set; }

            [DataMember]
            public string MatterCategory { get; set; }

            [DataMember]
            public long[] IncludedMatterLabelIds { get; set; }

            [DataMember]
            public SelectionCombinationOperator? IncludedMatterLabelsOperator { get; set; }

            [DataMember]
            public long[] ExcludedMatterLabelIds { get; set; }

            [DataMember]
            public SelectionCombinationOperator? ExcludedMatterLabelsOperator { get; set; }

            [DataMember]
            public long? BillingContactID { get; set; }

            [DataMember]
            public InvoiceReportGrouping GroupMode { get; set; }

            /// <summary>
            /// Copies every property except GroupMode into a new service criteria object. The
            /// arrays are assigned by reference, so the two objects share the same status and label
            /// arrays.
            /// </summary>
            public InvoiceReportCriteria GetServiceCriteria()
            {
                return new InvoiceReportCriteria
                    {
                        ClientID = this.ClientID,
                        DivisionID = this.DivisionID,
                        InvoiceStatuses = this.InvoiceStatuses,
                        MatterCategory = this.MatterCategory,
                        MatterID = this.MatterID,
                        MaxInvoiceDate = this.MaxInvoiceDate,
                        MaxInvoiceNumber = this.MaxInvoiceNumber,
                        MaxMatterNumber = this.MaxMatterNumber,
                        MinInvoiceDate = this.MinInvoiceDate,
                        MinInvoiceNumber = this.MinInvoiceNumber,
                        MinMatterNumber = this.MinMatterNumber,
                        ResponsiblePersonID = this.ResponsiblePersonID,
                        ActingPersonID = this.ActingPersonID,
                        ClientPartnerID = this.ClientPartnerID,
                        ShowBreakdown = this.ShowBreakdown,
                        SnapshotTime = this.SnapshotTime,
                        BillingContactID = this.BillingContactID,
                        IncludedMatterLabelIds = this.IncludedMatterLabelIds,
                        IncludedMatterLabelsOperator = this.IncludedMatterLabelsOperator,
                        ExcludedMatterLabelIds = this.ExcludedMatterLabelIds,
                        ExcludedMatterLabelsOperator = this.ExcludedMatterLabelsOperator
                    };

            }
        }
        #region Event Handlers

        /// <summary>
        /// Enabling for these check boxes is done by the constructor's data bindings. These
        /// handlers are wired in InitializeComponent and contain no code.
        /// </summary>
        private void invoiceDateCheckBox_CheckedChanged(object sender, EventArgs e)
        {

        }
        private void transactionDateCheckEdit_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void matterNumberCheckBox_CheckedChanged(object sender, EventArgs e)
        {

        }
        private void clientCheckEdit_CheckedChanged(object sender, EventArgs e)
        {

        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private LookUpEdit divisionLookUpEdit;
        private BindingSource divisionBindingSource;
        private DateEdit invoiceDateToDateEdit;
        private System.Windows.Forms.Label issueDateToLabel;
        private CheckEdit invoiceDateCheckBox;
        private DateEdit invoiceDateFromDateEdit;
        private LabelControl labelControl1;
        private ButtonEdit clientButtonEdit;
        private CheckEdit clientCheckEdit;
        private PanelControl matterNumberPanel;
        private TextEdit maxMatterNumberTextEdit;
        private TextEdit minMatterNumberTextEdit;
        private System.Windows.Forms.Label label1;
        private CheckEdit matterNumberCheckEdit;
        private DateEdit transactionDateFromDateEdit;
        private CheckEdit transactionDateCheckBox;
        private CheckEdit showBreakdownCheckEdit;
        private LookUpEdit categoryLookUpEdit;
        private CheckEdit categoryCheckEdit;
        private BindingSource matterCategoryBindingSource;
        private CheckedComboBoxEdit invoiceStatusCheckedComboBoxEdit;
        private CheckEdit respPersonCheckEdit;
        private ButtonEdit employeeButtonEdit;
        private CheckEdit actingCheckEdit;
        private ButtonEdit actingButtonEdit;
        private LabelControl labelControl2;
        private PanelControl panelControl1;
        private CheckEdit billingContactCheckEdit;
        private ButtonEdit billingContactButtonEdit;
        private ComboBoxEdit groupingComboBoxEdit;
        private LabelControl labelControl3;
        private CheckEdit clientPartnerCheckEdit;
        private ButtonEdit clientPartnerButtonEdit;
        private MatterLabelFilterUserControl matterLabelFilterUserControl1;

        /// <summary>
        /// Disposes the components container, which owns the two binding sources, before the base
        /// class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit/EndInit and SuspendLayout/ResumeLayout bracket the property setup so it is
        /// applied as one batch. Every filter editor is created with Enabled = false, which matches
        /// the unchecked state of its bound check box.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            divisionLookUpEdit = new LookUpEdit();
            divisionBindingSource = new BindingSource(components);
            invoiceDateToDateEdit = new DateEdit();
            issueDateToLabel = new System.Windows.Forms.Label();
            invoiceDateCheckBox = new CheckEdit();
            invoiceDateFromDateEdit = new DateEdit();
            labelControl1 = new LabelControl();
            clientButtonEdit = new ButtonEdit();
            clientCheckEdit = new CheckEdit();
            matterNumberPanel = new PanelControl();
            maxMatterNumberTextEdit = new TextEdit();
            minMatterNumberTextEdit = new TextEdit();
            label1 = new System.Windows.Forms.Label();
            matterNumberCheckEdit = new CheckEdit();
            transactionDateFromDateEdit = new DateEdit();
            transactionDateCheckBox = new CheckEdit();
            showBreakdownCheckEdit = new CheckEdit();
            categoryLookUpEdit = new LookUpEdit();
            matterCategoryBindingSource = new BindingSource(components);
            categoryCheckEdit = new CheckEdit();
            invoiceStatusCheckedComboBoxEdit = new CheckedComboBoxEdit();
            respPersonCheckEdit = new CheckEdit();
            employeeButtonEdit = new ButtonEdit();
            actingCheckEdit = new CheckEdit();
            actingButtonEdit = new ButtonEdit();
            labelControl2 = new LabelControl();
            panelControl1 = new PanelControl();
            billingContactCheckEdit = new CheckEdit();
            billingContactButtonEdit = new ButtonEdit();
            groupingComboBoxEdit = new ComboBoxEdit();
            labelControl3 = new LabelControl();
            clientPartnerCheckEdit = new CheckEdit();
            clientPartnerButtonEdit = new ButtonEdit();
            matterLabelFilterUserControl1 = new MatterLabelFilterUserControl();
            ((ISupportInitialize)ValidationProvider).BeginInit();
            ((ISupportInitialize)ErrorProvider).BeginInit();
            ((ISupportInitialize)divisionLookUpEdit.Properties).BeginInit();
            ((ISupportInitialize)divisionBindingSource).BeginInit();
            ((ISupportInitialize)invoiceDateToDateEdit.Properties.CalendarTimeProperties).BeginInit();
            ((ISupportInitialize)invoiceDateToDateEdit.Properties).BeginInit();
            ((ISupportInitialize)invoiceDateCheckBox.Properties).BeginInit();
            ((ISupportInitialize)invoiceDateFromDateEdit.Properties.CalendarTimeProperties).BeginInit();
            ((ISupportInitialize)invoiceDateFromDateEdit.Properties).BeginInit();
            ((ISupportInitialize)clientButtonEdit.Properties).BeginInit();
            ((ISupportInitialize)clientCheckEdit.Properties).BeginInit();
            ((ISupportInitialize)matterNumberPanel).BeginInit();
            matterNumberPanel.SuspendLayout();
            ((ISupportInitialize)maxMatterNumberTextEdit.Properties).BeginInit();
            ((ISupportInitialize)minMatterNumberTextEdit.Properties).BeginInit();
            ((ISupportInitialize)matterNumberCheckEdit.Properties).BeginInit();
            ((ISupportInitialize)transactionDateFromDateEdit.Properties.CalendarTimeProperties).BeginInit();
            ((ISupportInitialize)transactionDateFromDateEdit.Properties).BeginInit();
            ((ISupportInitialize)transactionDateCheckBox.Properties).BeginInit();
            ((ISupportInitialize)showBreakdownCheckEdit.Properties).BeginInit();
            ((ISupportInitialize)categoryLookUpEdit.Properties).BeginInit();
            ((ISupportInitialize)matterCategoryBindingSource).BeginInit();
            ((ISupportInitialize)categoryCheckEdit.Properties).BeginInit();
            ((ISupportInitialize)invoiceStatusCheckedComboBoxEdit.Properties).BeginInit();
            ((ISupportInitialize)respPersonCheckEdit.Properties).BeginInit();
            ((ISupportInitialize)employeeButtonEdit.Properties).BeginInit();
            ((ISupportInitialize)actingCheckEdit.Properties).BeginInit();
            ((ISupportInitialize)actingButtonEdit.Properties).BeginInit();
            ((ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            ((ISupportInitialize)billingContactCheckEdit.Properties).BeginInit();
            ((ISupportInitialize)billingContactButtonEdit.Properties).BeginInit();
            ((ISupportInitialize)groupingComboBoxEdit.Properties).BeginInit();
            ((ISupportInitialize)clientPartnerCheckEdit.Properties).BeginInit();
            ((ISupportInitialize)clientPartnerButtonEdit.Properties).BeginInit();
            SuspendLayout();
            // 
            // divisionLookUpEdit
            // 
            divisionLookUpEdit.Location = new Point(161, 3);
            divisionLookUpEdit.Name = "divisionLookUpEdit";
            divisionLookUpEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            divisionLookUpEdit.Properties.Columns.AddRange(new LookUpColumnInfo[] { new LookUpColumnInfo("DivisionName", "DivisionName", 69, FormatType.None, "", true, HorzAlignment.Near, ColumnSortOrder.None, DefaultBoolean.Default) });
            divisionLookUpEdit.Properties.DataSource = divisionBindingSource;
            divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            divisionLookUpEdit.Properties.NullText = "(Show All Divsions)";
            divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            divisionLookUpEdit.Size = new Size(198, 20);
            divisionLookUpEdit.TabIndex = 1;
            // 
            // divisionBindingSource
            // 
            divisionBindingSource.DataSource = typeof(Division);
            // 
            // invoiceDateToDateEdit
            // 
            invoiceDateToDateEdit.EditValue = null;
            invoiceDateToDateEdit.Location = new Point(115, 0);
            invoiceDateToDateEdit.Name = "invoiceDateToDateEdit";
            invoiceDateToDateEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            invoiceDateToDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            invoiceDateToDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy";
            invoiceDateToDateEdit.Size = new Size(83, 20);
            invoiceDateToDateEdit.TabIndex = 2;
            // 
            // issueDateToLabel
            // 
            issueDateToLabel.BackColor = Color.FromArgb(235, 236, 239);
            issueDateToLabel.Location = new Point(86, 3);
            issueDateToLabel.Name = "issueDateToLabel";
            issueDateToLabel.Size = new Size(28, 19);
            issueDateToLabel.TabIndex = 1;
            issueDateToLabel.Text = "and";
            // 
            // invoiceDateCheckBox
            // 
            invoiceDateCheckBox.Location = new Point(8, 53);
            invoiceDateCheckBox.Name = "invoiceDateCheckBox";
            invoiceDateCheckBox.Properties.Caption = "I&nvoice Date Between:";
            invoiceDateCheckBox.Size = new Size(140, 20);
            invoiceDateCheckBox.TabIndex = 4;
            invoiceDateCheckBox.CheckedChanged += new EventHandler(invoiceDateCheckBox_CheckedChanged);
            // 
            // invoiceDateFromDateEdit
            // 
            invoiceDateFromDateEdit.EditValue = null;
            invoiceDateFromDateEdit.Location = new Point(0, 0);
            invoiceDateFromDateEdit.Name = "invoiceDateFromDateEdit";
            invoiceDateFromDateEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            invoiceDateFromDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            invoiceDateFromDateEdit.Properties.DisplayFormat.FormatString = "dd/MM/yyyy";
            invoiceDateFromDateEdit.Properties.DisplayFormat.FormatType = FormatType.DateTime;
            invoiceDateFromDateEdit.Properties.EditFormat.FormatString = "dd/MM/yyyy";
            invoiceDateFromDateEdit.Properties.EditFormat.FormatType = FormatType.DateTime;
            invoiceDateFromDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy";
            invoiceDateFromDateEdit.Size = new Size(83, 20);
            invoiceDateFromDateEdit.TabIndex = 0;
            // 
            // labelControl1
            // 
            labelControl1.Location = new Point(10, 30);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new Size(127, 13);
            labelControl1.TabIndex = 2;
            labelControl1.Text = "Show invoices with status:";
            // 
            // clientButtonEdit
            // 
            clientButtonEdit.Enabled = false;
            clientButtonEdit.Location = new Point(507, 28);
            clientButtonEdit.Name = "clientButtonEdit";
            clientButtonEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            clientButtonEdit.Size = new Size(155, 20);
            clientButtonEdit.TabIndex = 13;
            // 
            // clientCheckEdit
            // 
            clientCheckEdit.Location = new Point(378, 28);
            clientCheckEdit.Name = "clientCheckEdit";
            clientCheckEdit.Properties.Caption = "Client:";
            clientCheckEdit.Size = new Size(61, 20);
            clientCheckEdit.TabIndex = 12;
            clientCheckEdit.CheckedChanged += new EventHandler(clientCheckEdit_CheckedChanged);
            // 
            // matterNumberPanel
            // 
            matterNumberPanel.BorderStyle = BorderStyles.NoBorder;
            matterNumberPanel.Controls.Add(maxMatterNumberTextEdit);
            matterNumberPanel.Controls.Add(minMatterNumberTextEdit);
            matterNumberPanel.Controls.Add(label1);
            matterNumberPanel.Enabled = false;
            matterNumberPanel.Location = new Point(161, 105);
            matterNumberPanel.Name = "matterNumberPanel";
            matterNumberPanel.Size = new Size(200, 20);
            matterNumberPanel.TabIndex = 9;
            // 
            // maxMatterNumberTextEdit
            // 
            maxMatterNumberTextEdit.Location = new Point(115, 0);
            maxMatterNumberTextEdit.Name = "maxMatterNumberTextEdit";
            maxMatterNumberTextEdit.Size = new Size(83, 20);
            maxMatterNumberTextEdit.TabIndex = 2;
            // 
            // minMatterNumberTextEdit
            // 
            minMatterNumberTextEdit.Location = new Point(0, 0);
            minMatterNumberTextEdit.Name = "minMatterNumberTextEdit";
            minMatterNumberTextEdit.Size = new Size(83, 20);
            minMatterNumberTextEdit.TabIndex = 0;
            // 
            // label1
            // 
            label1.Location = new Point(89, 1);
            label1.Name = "label1";
            label1.Size = new Size(20, 20);
            label1.TabIndex = 1;
            label1.Text = "to";
            // 
            // matterNumberCheckEdit
            // 
            matterNumberCheckEdit.Location = new Point(8, 105);
            matterNumberCheckEdit.Name = "matterNumberCheckEdit";
            matterNumberCheckEdit.Properties.Caption = "Matter Number From:";
            matterNumberCheckEdit.Size = new Size(140, 20);
            matterNumberCheckEdit.TabIndex = 8;
            matterNumberCheckEdit.CheckedChanged += new EventHandler(matterNumberCheckBox_CheckedChanged);
            // 
            // transactionDateFromDateEdit
            // 
            transactionDateFromDateEdit.EditValue = null;
            transactionDateFromDateEdit.Enabled = false;
            transactionDateFromDateEdit.Location = new Point(161, 79);
            transactionDateFromDateEdit.Name = "transactionDateFromDateEdit";
            transactionDateFromDateEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            transactionDateFromDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            transactionDateFromDateEdit.Properties.DisplayFormat.FormatString = "dd/MM/yyyy";
            transactionDateFromDateEdit.Properties.DisplayFormat.FormatType = FormatType.DateTime;
            transactionDateFromDateEdit.Properties.EditFormat.FormatString = "dd/MM/yyyy";
            transactionDateFromDateEdit.Properties.EditFormat.FormatType = FormatType.DateTime;
            transactionDateFromDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy";
            transactionDateFromDateEdit.Size = new Size(83, 20);
            transactionDateFromDateEdit.TabIndex = 7;
            // 
            // transactionDateCheckBox
            // 
            transactionDateCheckBox.Location = new Point(8, 79);
            transactionDateCheckBox.Name = "transactionDateCheckBox";
            transactionDateCheckBox.Properties.Caption = "Balance Snapshot At:";
            transactionDateCheckBox.Size = new Size(147, 20);
            transactionDateCheckBox.TabIndex = 6;
            transactionDateCheckBox.CheckedChanged += new EventHandler(transactionDateCheckEdit_CheckedChanged);
            // 
            // showBreakdownCheckEdit
            // 
            showBreakdownCheckEdit.Location = new Point(679, 27);
            showBreakdownCheckEdit.Name = "showBreakdownCheckEdit";
            showBreakdownCheckEdit.Properties.Caption = "Show Breakdown";
            showBreakdownCheckEdit.Size = new Size(115, 20);
            showBreakdownCheckEdit.TabIndex = 22;
            // 
            // categoryLookUpEdit
            // 
            categoryLookUpEdit.Enabled = false;
            categoryLookUpEdit.Location = new Point(507, 3);
            categoryLookUpEdit.Name = "categoryLookUpEdit";
            categoryLookUpEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            categoryLookUpEdit.Properties.Columns.AddRange(new LookUpColumnInfo[] { new LookUpColumnInfo("Name", "Name", 33, FormatType.None, "", true, HorzAlignment.Near, ColumnSortOrder.None, DefaultBoolean.Default) });
            categoryLookUpEdit.Properties.DataSource = matterCategoryBindingSource;
            categoryLookUpEdit.Properties.DisplayMember = "Name";
            categoryLookUpEdit.Properties.NullText = "[All Matter Category]";
            categoryLookUpEdit.Properties.ValueMember = "Value";
            categoryLookUpEdit.Size = new Size(155, 20);
            categoryLookUpEdit.TabIndex = 11;
            // 
            // matterCategoryBindingSource
            // 
            matterCategoryBindingSource.DataSource = typeof(PropertyValue);
            // 
            // categoryCheckEdit
            // 
            categoryCheckEdit.Location = new Point(378, 3);
            categoryCheckEdit.Name = "categoryCheckEdit";
            categoryCheckEdit.Properties.Caption = "Matter Category:";
            categoryCheckEdit.Size = new Size(110, 20);
            categoryCheckEdit.TabIndex = 10;
            // 
            // invoiceStatusCheckedComboBoxEdit
            // 
            invoiceStatusCheckedComboBoxEdit.EditValue = "";
            invoiceStatusCheckedComboBoxEdit.Location = new Point(161, 27);
            invoiceStatusCheckedComboBoxEdit.Name = "invoiceStatusCheckedComboBoxEdit";
            invoiceStatusCheckedComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            invoiceStatusCheckedComboBoxEdit.Size = new Size(198, 20);
            invoiceStatusCheckedComboBoxEdit.TabIndex = 3;
            // 
            // respPersonCheckEdit
            // 
            respPersonCheckEdit.Location = new Point(378, 54);
            respPersonCheckEdit.Name = "respPersonCheckEdit";
            respPersonCheckEdit.Properties.Caption = "Responsible Person:";
            respPersonCheckEdit.Size = new Size(123, 20);
            respPersonCheckEdit.TabIndex = 14;
            // 
            // employeeButtonEdit
            // 
            employeeButtonEdit.Enabled = false;
            employeeButtonEdit.Location = new Point(507, 54);
            employeeButtonEdit.Name = "employeeButtonEdit";
            employeeButtonEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            employeeButtonEdit.Size = new Size(155, 20);
            employeeButtonEdit.TabIndex = 15;
            // 
            // actingCheckEdit
            // 
            actingCheckEdit.Location = new Point(378, 79);
            actingCheckEdit.Name = "actingCheckEdit";
            actingCheckEdit.Properties.Caption = "Acting Person:";
            actingCheckEdit.Size = new Size(123, 20);
            actingCheckEdit.TabIndex = 16;
            // 
            // actingButtonEdit
            // 
            actingButtonEdit.Enabled = false;
            actingButtonEdit.Location = new Point(507, 79);
            actingButtonEdit.Name = "actingButtonEdit";
            actingButtonEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            actingButtonEdit.Size = new Size(155, 20);
            actingButtonEdit.TabIndex = 17;
            // 
            // labelControl2
            // 
            labelControl2.Location = new Point(10, 6);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new Size(40, 13);
            labelControl2.TabIndex = 0;
            labelControl2.Text = "Division:";
            // 
            // panelControl1
            // 
            panelControl1.BorderStyle = BorderStyles.NoBorder;
            panelControl1.Controls.Add(invoiceDateFromDateEdit);
            panelControl1.Controls.Add(issueDateToLabel);
            panelControl1.Controls.Add(invoiceDateToDateEdit);
            panelControl1.Enabled = false;
            panelControl1.Location = new Point(161, 52);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new Size(200, 20);
            panelControl1.TabIndex = 5;
            // 
            // billingContactCheckEdit
            // 
            billingContactCheckEdit.Location = new Point(679, 3);
            billingContactCheckEdit.Name = "billingContactCheckEdit";
            billingContactCheckEdit.Properties.Caption = "Billing Contact:";
            billingContactCheckEdit.Size = new Size(108, 20);
            billingContactCheckEdit.TabIndex = 20;
            // 
            // billingContactButtonEdit
            // 
            billingContactButtonEdit.Enabled = false;
            billingContactButtonEdit.Location = new Point(793, 3);
            billingContactButtonEdit.Name = "billingContactButtonEdit";
            billingContactButtonEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            billingContactButtonEdit.Size = new Size(155, 20);
            billingContactButtonEdit.TabIndex = 21;
            // 
            // groupingComboBoxEdit
            // 
            groupingComboBoxEdit.EditValue = "";
            groupingComboBoxEdit.Location = new Point(735, 54);
            groupingComboBoxEdit.Name = "groupingComboBoxEdit";
            groupingComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            groupingComboBoxEdit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            groupingComboBoxEdit.Size = new Size(97, 20);
            groupingComboBoxEdit.TabIndex = 24;
            // 
            // labelControl3
            // 
            labelControl3.Location = new Point(681, 57);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new Size(48, 13);
            labelControl3.TabIndex = 23;
            labelControl3.Text = "Group By:";
            // 
            // clientPartnerCheckEdit
            // 
            clientPartnerCheckEdit.Location = new Point(378, 106);
            clientPartnerCheckEdit.Name = "clientPartnerCheckEdit";
            clientPartnerCheckEdit.Properties.Caption = "Client Partner:";
            clientPartnerCheckEdit.Size = new Size(123, 20);
            clientPartnerCheckEdit.TabIndex = 18;
            // 
            // clientPartnerButtonEdit
            // 
            clientPartnerButtonEdit.Enabled = false;
            clientPartnerButtonEdit.Location = new Point(507, 106);
            clientPartnerButtonEdit.Name = "clientPartnerButtonEdit";
            clientPartnerButtonEdit.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            clientPartnerButtonEdit.Size = new Size(155, 20);
            clientPartnerButtonEdit.TabIndex = 19;
            // 
            // matterLabelFilterUserControl1
            // 
            matterLabelFilterUserControl1.Location = new Point(679, 77);
            matterLabelFilterUserControl1.Name = "matterLabelFilterUserControl1";
            matterLabelFilterUserControl1.Size = new Size(349, 70);
            matterLabelFilterUserControl1.TabIndex = 25;
            // 
            // InvoiceListReportParameterView
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(matterLabelFilterUserControl1);
            Controls.Add(clientPartnerCheckEdit);
            Controls.Add(clientPartnerButtonEdit);
            Controls.Add(groupingComboBoxEdit);
            Controls.Add(labelControl3);
            Controls.Add(billingContactCheckEdit);
            Controls.Add(billingContactButtonEdit);
            Controls.Add(panelControl1);
            Controls.Add(labelControl2);
            Controls.Add(actingCheckEdit);
            Controls.Add(actingButtonEdit);
            Controls.Add(respPersonCheckEdit);
            Controls.Add(employeeButtonEdit);
            Controls.Add(invoiceStatusCheckedComboBoxEdit);
            Controls.Add(categoryLookUpEdit);
            Controls.Add(categoryCheckEdit);
            Controls.Add(showBreakdownCheckEdit);
            Controls.Add(matterNumberPanel);
            Controls.Add(clientButtonEdit);
            Controls.Add(labelControl1);
            Controls.Add(divisionLookUpEdit);
            Controls.Add(clientCheckEdit);
            Controls.Add(matterNumberCheckEdit);
            Controls.Add(transactionDateFromDateEdit);
            Controls.Add(invoiceDateCheckBox);
            Controls.Add(transactionDateCheckBox);
            MinimumSize = new Size(850, 152);
            Name = "InvoiceListReportParameterView";
            Size = new Size(1038, 152);
            ((ISupportInitialize)ValidationProvider).EndInit();
            ((ISupportInitialize)ErrorProvider).EndInit();
            ((ISupportInitialize)divisionLookUpEdit.Properties).EndInit();
            ((ISupportInitialize)divisionBindingSource).EndInit();
            ((ISupportInitialize)invoiceDateToDateEdit.Properties.CalendarTimeProperties).EndInit();
            ((ISupportInitialize)invoiceDateToDateEdit.Properties).EndInit();
            ((ISupportInitialize)invoiceDateCheckBox.Properties).EndInit();
            ((ISupportInitialize)invoiceDateFromDateEdit.Properties.CalendarTimeProperties).EndInit();
            ((ISupportInitialize)invoiceDateFromDateEdit.Properties).EndInit();
            ((ISupportInitialize)clientButtonEdit.Properties).EndInit();
            ((ISupportInitialize)clientCheckEdit.Properties).EndInit();
            ((ISupportInitialize)matterNumberPanel).EndInit();
            matterNumberPanel.ResumeLayout(false);
            ((ISupportInitialize)maxMatterNumberTextEdit.Properties).EndInit();
            ((ISupportInitialize)minMatterNumberTextEdit.Properties).EndInit();
            ((ISupportInitialize)matterNumberCheckEdit.Properties).EndInit();
            ((ISupportInitialize)transactionDateFromDateEdit.Properties.CalendarTimeProperties).EndInit();
            ((ISupportInitialize)transactionDateFromDateEdit.Properties).EndInit();
            ((ISupportInitialize)transactionDateCheckBox.Properties).EndInit();
            ((ISupportInitialize)showBreakdownCheckEdit.Properties).EndInit();
            ((ISupportInitialize)categoryLookUpEdit.Properties).EndInit();
            ((ISupportInitialize)matterCategoryBindingSource).EndInit();
            ((ISupportInitialize)categoryCheckEdit.Properties).EndInit();
            ((ISupportInitialize)invoiceStatusCheckedComboBoxEdit.Properties).EndInit();
            ((ISupportInitialize)respPersonCheckEdit.Properties).EndInit();
            ((ISupportInitialize)employeeButtonEdit.Properties).EndInit();
            ((ISupportInitialize)actingCheckEdit.Properties).EndInit();
            ((ISupportInitialize)actingButtonEdit.Properties).EndInit();
            ((ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            ((ISupportInitialize)billingContactCheckEdit.Properties).EndInit();
            ((ISupportInitialize)billingContactButtonEdit.Properties).EndInit();
            ((ISupportInitialize)groupingComboBoxEdit.Properties).EndInit();
            ((ISupportInitialize)clientPartnerCheckEdit.Properties).EndInit();
            ((ISupportInitialize)clientPartnerButtonEdit.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
