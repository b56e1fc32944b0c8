namespace LANBEREX.SmartClient.BusinessCore.Views
{
    using System;
    using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
    using LANBEREX.WebService.ServiceContracts;
    using LANBEREX.WebService.ServiceContracts.DataTypes.BusinessCore;
    using LANBEREX.Infrastructure.Interface;
    using SelbeRa.BusinessCore.Interface.Constants;
    using LANBEREX.SmartClient.BusinessCore.Interface;
    using LANBEREX.Infrastructure.Library.DataTypes;
    using LANBEREX.Infrastructure.Domain;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using System.Linq;
    using LANBEREX.Infrastructure.Interface.Services;

    [SmartPart]
    public class SafeCustodyRegisterReportParameterView : ReportParameterView
    {
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.CheckEdit showDispatchedCheckEdit;
        private DevExpress.XtraEditors.DateEdit receivedMaxDateEdit;
        private DevExpress.XtraEditors.DateEdit receivedMinDateEdit;
        private DevExpress.XtraEditors.PanelControl receivedPanelControl;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PanelControl dispatchedPanelControl;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.DateEdit dispatchedMinDateEdit;
        private DevExpress.XtraEditors.DateEdit dispatchedMaxDateEdit;
        private System.Windows.Forms.BindingSource documentTypeBindingSource;
        private DevExpress.XtraEditors.CheckEdit matterCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit matterButtonEdit;
        private DevExpress.XtraEditors.CheckEdit clientCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit clientButtonEdit;
        private DevExpress.XtraEditors.TextEdit packetNumberTextEdit;
        private DevExpress.XtraEditors.LookUpEdit divisionLookUpEdit;
        private System.Windows.Forms.BindingSource divisionsBindingSource;
        private DevExpress.XtraEditors.ComboBoxEdit documentTypeComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.DateEdit documentDateMinDateEdit;
        private DevExpress.XtraEditors.DateEdit documentDateMaxDateEdit;
        private DevExpress.XtraEditors.TextEdit documentNameTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.DateEdit reviewMinDateEdit;
        private DevExpress.XtraEditors.DateEdit reviewMaxDateEdit;

        public SafeCustodyRegisterReportParameterView()
        {
            this.InitializeComponent();

            this.matterCheckEdit.DataBindings.Add("Checked", this.matterButtonEdit, "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.clientCheckEdit.DataBindings.Add("Checked", this.clientButtonEdit, "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            var managedDivisions = this.BusinessCoreService.FindDivisions(null).ToList();
            var allowedDivs = new Division[] { null }.Concat(managedDivisions).ToList();
            this.divisionsBindingSource.DataSource = allowedDivs;

            this.divisionLookUpEdit.EditValue = null;

            var docTypePropertyValues = this.BusinessCoreService.FindPropertyValues(30L)
                .Select(v => this.ET.Translate<PropertyValue>(v))
                .ToList();

            this.documentTypeComboBoxEdit.Properties.Items.Clear();
            this.documentTypeComboBoxEdit.Properties.Items.AddRange(docTypePropertyValues.Select(dt => dt.Name).ToArray());

            var clientSelector = new ClientSelector(this.clientButtonEdit);
            this.WorkItem.Items.Add(clientSelector);

            var matterSelector = new MatterSelector(this.matterButtonEdit);
            this.WorkItem.Items.Add(matterSelector);
        }

        public SafeCustodySearchCriteria GetCriteria()
        {
            var criteria = new SafeCustodySearchCriteria
            {
                DocumentType = !string.IsNullOrWhiteSpace((string)this.documentTypeComboBoxEdit.EditValue) ? 
                                    this.getDocumentTypeValue((string)this.documentTypeComboBoxEdit.EditValue) : 
                                    null,
                ShowDispatched = this.showDispatchedCheckEdit.Checked,
                ReceivedOn = this.receivedMinDateEdit.EditValue == null || this.receivedMaxDateEdit.EditValue == null ?
                                 (Range<DateTime>?)null :
                                 new Range<DateTime>(this.receivedMinDateEdit.DateTime, this.receivedMaxDateEdit.DateTime),
                DocumentDate = this.documentDateMinDateEdit.EditValue == null || this.documentDateMaxDateEdit.EditValue == null ?
                                 (Range<DateTime>?)null :
                                 new Range<DateTime>(this.documentDateMinDateEdit.DateTime, this.documentDateMaxDateEdit.DateTime),
                DocumentName = string.IsNullOrWhiteSpace(this.documentNameTextEdit.Text) ? null : this.documentNameTextEdit.Text,
                DispatchedOn = this.dispatchedMinDateEdit.EditValue == null || this.dispatchedMaxDateEdit.EditValue == null ?
                                 (Range<DateTime>?)null :
                                 new Range<DateTime>(this.dispatchedMinDateEdit.DateTime, this.dispatchedMaxDateEdit.DateTime),
                ReviewDate = this.reviewMinDateEdit.EditValue == null || this.reviewMaxDateEdit.EditValue == null ?
                                 (Range<DateTime>?)null :
                                 new Range<DateTime>(this.reviewMinDateEdit.DateTime, this.reviewMaxDateEdit.DateTime),
                MatterID = this.matterCheckEdit.Checked && this.matterButtonEdit.EditValue != null ? ((FormattedMatter)this.matterButtonEdit.EditValue).MatterID : (long?)null,
                ClientID = this.clientCheckEdit.Checked && this.clientButtonEdit.EditValue != null ? ((FormattedClient)this.clientButtonEdit.EditValue).ClientID : (long?)null,
                DivisionID = (long?)this.divisionLookUpEdit.EditValue,
                PacketNumber = string.IsNullOrWhiteSpace(this.packetNumberTextEdit.Text) ? null : this.packetNumberTextEdit.Text
            };

            return criteria;
        }

        public override bool ValidateChildren()
        {
            var isValid = base.ValidateChildren();

            this.ErrorProvider.ClearErrors();

            if (this.receivedMinDateEdit.EditValue != null && (this.receivedMaxDateEdit.EditValue == null || this.receivedMaxDateEdit.DateTime < System.Data.SqlTypes.SqlDateTime.MinValue.Value))
            {
                this.ErrorProvider.SetError(this.receivedMaxDateEdit, "Specify a valid time");
                isValid = false;
            }
            else if (this.receivedMaxDateEdit.EditValue != null && (this.receivedMinDateEdit.EditValue == null || this.receivedMinDateEdit.DateTime < System.Data.SqlTypes.SqlDateTime.MinValue.Value))
            {
                this.ErrorProvider.SetError(this.receivedMinDateEdit, "Specify a valid time");
                isValid = false;
            }
            if (this.dispatchedMaxDateEdit.EditValue != null && (this.dispatchedMinDateEdit.EditValue == null || this.dispatchedMinDateEdit.DateTime < System.Data.SqlTypes.SqlDateTime.MinValue.Value))
            {
                this.ErrorProvider.SetError(this.dispatchedMinDateEdit, "Specify a valid time");
                isValid = false;
            }
            else if (this.dispatchedMinDateEdit.EditValue != null && (this.dispatchedMaxDateEdit.EditValue == null || this.dispatchedMaxDateEdit.DateTime < System.Data.SqlTypes.SqlDateTime.MinValue.Value))
            {
                this.ErrorProvider.SetError(this.dispatchedMaxDateEdit, "Specify a valid time");
                isValid = false;
            }
            if (this.documentDateMaxDateEdit.EditValue != null && (this.documentDateMinDateEdit.EditValue == null || this.documentDateMinDateEdit.DateTime < System.Data.SqlTypes.SqlDateTime.MinValue.Value))
            {
                this.ErrorProvider.SetError(this.documentDateMinDateEdit, "Specify a valid time");
                isValid = false;
            }
            else if (this.documentDateMinDateEdit.EditValue != null && (this.documentDateMaxDateEdit.EditValue == null || this.documentDateMaxDateEdit.DateTime < System.Data.SqlTypes.SqlDateTime.MinValue.Value))
            {
                this.ErrorProvider.SetError(this.documentDateMaxDateEdit, "Specify a valid time");
                isValid = false;
            }

            return isValid;
        }

        private string getDocumentTypeValue(string Description)
        {
            string docTypeValue = null;

            var lookup = this.BusinessCoreService.FindPropertyValues(30L)
                .Select(a => this.ET.Translate<PropertyValue>(a)).ToLookup(v => v.Name, v => v.Value.StringValue);


            if (lookup.Contains(Description))
                docTypeValue = lookup[Description].First().ToString();

            return docTypeValue ?? Description;
        }

        private void baseEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (sender is System.Windows.Forms.Control)
            {
                this.ErrorProvider.SetError((System.Windows.Forms.Control)sender, null);
            }
        }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService ET
        {
            get;
            set;
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.showDispatchedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.receivedMaxDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.receivedMinDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.receivedPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.dispatchedPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.dispatchedMinDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.dispatchedMaxDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.documentTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.matterCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.clientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.packetNumberTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.divisionLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.divisionsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.documentTypeComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.documentDateMinDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.documentDateMaxDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.documentNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.reviewMinDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.reviewMaxDateEdit = new DevExpress.XtraEditors.DateEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showDispatchedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedMaxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedMaxDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedMinDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedMinDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedPanelControl)).BeginInit();
            this.receivedPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dispatchedPanelControl)).BeginInit();
            this.dispatchedPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dispatchedMinDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dispatchedMinDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dispatchedMaxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dispatchedMaxDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentTypeBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.packetNumberTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentTypeComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.documentDateMinDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentDateMinDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentDateMaxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentDateMaxDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentNameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.reviewMinDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reviewMinDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reviewMaxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reviewMaxDateEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // showDispatchedCheckEdit
            // 
            this.showDispatchedCheckEdit.Location = new System.Drawing.Point(721, 10);
            this.showDispatchedCheckEdit.Name = "showDispatchedCheckEdit";
            this.showDispatchedCheckEdit.Properties.Caption = "Show Dispatched Documents";
            this.showDispatchedCheckEdit.Size = new System.Drawing.Size(159, 19);
            this.showDispatchedCheckEdit.TabIndex = 18;
            // 
            // receivedMaxDateEdit
            // 
            this.receivedMaxDateEdit.EditValue = null;
            this.receivedMaxDateEdit.Location = new System.Drawing.Point(130, 1);
            this.receivedMaxDateEdit.Name = "receivedMaxDateEdit";
            this.receivedMaxDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.receivedMaxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton()});
            this.receivedMaxDateEdit.Size = new System.Drawing.Size(100, 20);
            this.receivedMaxDateEdit.TabIndex = 2;
            this.receivedMaxDateEdit.EditValueChanged += new System.EventHandler(this.baseEdit_EditValueChanged);
            // 
            // receivedMinDateEdit
            // 
            this.receivedMinDateEdit.EditValue = null;
            this.receivedMinDateEdit.Location = new System.Drawing.Point(0, 1);
            this.receivedMinDateEdit.Name = "receivedMinDateEdit";
            this.receivedMinDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.receivedMinDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton()});
            this.receivedMinDateEdit.Size = new System.Drawing.Size(100, 20);
            this.receivedMinDateEdit.TabIndex = 0;
            this.receivedMinDateEdit.EditValueChanged += new System.EventHandler(this.baseEdit_EditValueChanged);
            // 
            // receivedPanelControl
            // 
            this.receivedPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.receivedPanelControl.Controls.Add(this.labelControl1);
            this.receivedPanelControl.Controls.Add(this.receivedMinDateEdit);
            this.receivedPanelControl.Controls.Add(this.receivedMaxDateEdit);
            this.receivedPanelControl.Location = new System.Drawing.Point(461, 9);
            this.receivedPanelControl.Name = "receivedPanelControl";
            this.receivedPanelControl.Size = new System.Drawing.Size(236, 21);
            this.receivedPanelControl.TabIndex = 11;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(106, 4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(18, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "and";
            // 
            // dispatchedPanelControl
            // 
            this.dispatchedPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.dispatchedPanelControl.Controls.Add(this.labelControl2);
            this.dispatchedPanelControl.Controls.Add(this.dispatchedMinDateEdit);
            this.dispatchedPanelControl.Controls.Add(this.dispatchedMaxDateEdit);
            this.dispatchedPanelControl.Location = new System.Drawing.Point(461, 34);
            this.dispatchedPanelControl.Name = "dispatchedPanelControl";
            this.dispatchedPanelControl.Size = new System.Drawing.Size(236, 21);
            this.dispatchedPanelControl.TabIndex = 13;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(106, 4);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(18, 13);
            this.labelControl2.TabIndex = 1;
            this.labelControl2.Text = "and";
            // 
            // dispatchedMinDateEdit
            // 
            this.dispatchedMinDateEdit.EditValue = null;
            this.dispatchedMinDateEdit.Location = new System.Drawing.Point(0, 1);
            this.dispatchedMinDateEdit.Name = "dispatchedMinDateEdit";
            this.dispatchedMinDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dispatchedMinDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dispatchedMinDateEdit.Size = new System.Drawing.Size(100, 20);
            this.dispatchedMinDateEdit.TabIndex = 0;
            this.dispatchedMinDateEdit.EditValueChanged += new System.EventHandler(this.baseEdit_EditValueChanged);
            // 
            // dispatchedMaxDateEdit
            // 
            this.dispatchedMaxDateEdit.EditValue = null;
            this.dispatchedMaxDateEdit.Location = new System.Drawing.Point(130, 1);
            this.dispatchedMaxDateEdit.Name = "dispatchedMaxDateEdit";
            this.dispatchedMaxDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dispatchedMaxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dispatchedMaxDateEdit.Size = new System.Drawing.Size(100, 20);
            this.dispatchedMaxDateEdit.TabIndex = 2;
            this.dispatchedMaxDateEdit.EditValueChanged += new System.EventHandler(this.baseEdit_EditValueChanged);
            // 
            // documentTypeBindingSource
            // 
            this.documentTypeBindingSource.DataSource = typeof(SelbeRa.BusinessCore.Interface.Constants.DocumentTypeInfo);
            // 
            // matterCheckEdit
            // 
            this.matterCheckEdit.Location = new System.Drawing.Point(15, 89);
            this.matterCheckEdit.Name = "matterCheckEdit";
            this.matterCheckEdit.Properties.Caption = "Matter:";
            this.matterCheckEdit.Size = new System.Drawing.Size(91, 19);
            this.matterCheckEdit.TabIndex = 6;
            // 
            // matterButtonEdit
            // 
            this.matterButtonEdit.Enabled = false;
            this.matterButtonEdit.Location = new System.Drawing.Point(118, 88);
            this.matterButtonEdit.Name = "matterButtonEdit";
            this.matterButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton()});
            this.matterButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.matterButtonEdit.TabIndex = 7;
            // 
            // clientCheckEdit
            // 
            this.clientCheckEdit.Location = new System.Drawing.Point(15, 63);
            this.clientCheckEdit.Name = "clientCheckEdit";
            this.clientCheckEdit.Properties.Caption = "Client:";
            this.clientCheckEdit.Size = new System.Drawing.Size(75, 19);
            this.clientCheckEdit.TabIndex = 4;
            // 
            // clientButtonEdit
            // 
            this.clientButtonEdit.Enabled = false;
            this.clientButtonEdit.Location = new System.Drawing.Point(118, 62);
            this.clientButtonEdit.Name = "clientButtonEdit";
            this.clientButtonEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.clientButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientButtonEdit.Size = new System.Drawing.Size(155, 20);
            this.clientButtonEdit.TabIndex = 5;
            // 
            // packetNumberTextEdit
            // 
            this.packetNumberTextEdit.Location = new System.Drawing.Point(118, 114);
            this.packetNumberTextEdit.Name = "packetNumberTextEdit";
            this.packetNumberTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.packetNumberTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.packetNumberTextEdit.Size = new System.Drawing.Size(155, 20);
            this.packetNumberTextEdit.TabIndex = 9;
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new System.Drawing.Point(118, 10);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DivisionName", "DivisionName", 69, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionsBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divisions)";
            this.divisionLookUpEdit.Properties.ShowFooter = false;
            this.divisionLookUpEdit.Properties.ShowHeader = false;
            this.divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            this.divisionLookUpEdit.Size = new System.Drawing.Size(155, 20);
            this.divisionLookUpEdit.TabIndex = 1;
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(LANBEREX.Infrastructure.Domain.Division);
            // 
            // documentTypeComboBoxEdit
            // 
            this.documentTypeComboBoxEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.documentTypeBindingSource, "Value", true));
            this.documentTypeComboBoxEdit.Location = new System.Drawing.Point(118, 36);
            this.documentTypeComboBoxEdit.Name = "documentTypeComboBoxEdit";
            this.documentTypeComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.documentTypeComboBoxEdit.Size = new System.Drawing.Size(155, 20);
            this.documentTypeComboBoxEdit.TabIndex = 3;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(15, 13);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(40, 13);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = "Division:";
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.labelControl4);
            this.panelControl1.Controls.Add(this.documentDateMinDateEdit);
            this.panelControl1.Controls.Add(this.documentDateMaxDateEdit);
            this.panelControl1.Location = new System.Drawing.Point(461, 62);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(236, 21);
            this.panelControl1.TabIndex = 15;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(106, 4);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(18, 13);
            this.labelControl4.TabIndex = 1;
            this.labelControl4.Text = "and";
            // 
            // documentDateMinDateEdit
            // 
            this.documentDateMinDateEdit.EditValue = null;
            this.documentDateMinDateEdit.Location = new System.Drawing.Point(0, 1);
            this.documentDateMinDateEdit.Name = "documentDateMinDateEdit";
            this.documentDateMinDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.documentDateMinDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton()});
            this.documentDateMinDateEdit.Size = new System.Drawing.Size(100, 20);
            this.documentDateMinDateEdit.TabIndex = 0;
            // 
            // documentDateMaxDateEdit
            // 
            this.documentDateMaxDateEdit.EditValue = null;
            this.documentDateMaxDateEdit.Location = new System.Drawing.Point(130, 1);
            this.documentDateMaxDateEdit.Name = "documentDateMaxDateEdit";
            this.documentDateMaxDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.documentDateMaxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton()});
            this.documentDateMaxDateEdit.Size = new System.Drawing.Size(100, 20);
            this.documentDateMaxDateEdit.TabIndex = 2;
            // 
            // documentNameTextEdit
            // 
            this.documentNameTextEdit.Location = new System.Drawing.Point(461, 114);
            this.documentNameTextEdit.Name = "documentNameTextEdit";
            this.documentNameTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.documentNameTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.documentNameTextEdit.Size = new System.Drawing.Size(230, 20);
            this.documentNameTextEdit.TabIndex = 17;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(309, 117);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(127, 13);
            this.labelControl5.TabIndex = 16;
            this.labelControl5.Text = "Document Name Contains:";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(309, 66);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(123, 13);
            this.labelControl6.TabIndex = 14;
            this.labelControl6.Text = "Document Date Between:";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(309, 38);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(102, 13);
            this.labelControl7.TabIndex = 12;
            this.labelControl7.Text = "Dispatched Between:";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(309, 13);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(93, 13);
            this.labelControl8.TabIndex = 10;
            this.labelControl8.Text = "Received Between:";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(15, 117);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(56, 13);
            this.labelControl9.TabIndex = 8;
            this.labelControl9.Text = "Packet No.:";
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(15, 38);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(79, 13);
            this.labelControl10.TabIndex = 2;
            this.labelControl10.Text = "Document Type:";
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(309, 92);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(110, 13);
            this.labelControl11.TabIndex = 19;
            this.labelControl11.Text = "Review Date Between:";
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.labelControl12);
            this.panelControl2.Controls.Add(this.reviewMinDateEdit);
            this.panelControl2.Controls.Add(this.reviewMaxDateEdit);
            this.panelControl2.Location = new System.Drawing.Point(461, 88);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(236, 21);
            this.panelControl2.TabIndex = 20;
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(106, 4);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(18, 13);
            this.labelControl12.TabIndex = 1;
            this.labelControl12.Text = "and";
            // 
            // reviewMinDateEdit
            // 
            this.reviewMinDateEdit.EditValue = null;
            this.reviewMinDateEdit.Location = new System.Drawing.Point(0, 1);
            this.reviewMinDateEdit.Name = "reviewMinDateEdit";
            this.reviewMinDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.reviewMinDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton()});
            this.reviewMinDateEdit.Size = new System.Drawing.Size(100, 20);
            this.reviewMinDateEdit.TabIndex = 0;
            // 
            // reviewMaxDateEdit
            // 
            this.reviewMaxDateEdit.EditValue = null;
            this.reviewMaxDateEdit.Location = new System.Drawing.Point(130, 1);
            this.reviewMaxDateEdit.Name = "reviewMaxDateEdit";
            this.reviewMaxDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.reviewMaxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton()});
            this.reviewMaxDateEdit.Size = new System.Drawing.Size(100, 20);
            this.reviewMaxDateEdit.TabIndex = 2;
            // 
            // SafeCustodyRegisterReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelControl11);
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.labelControl10);
            this.Controls.Add(this.labelControl8);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.labelControl9);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.documentTypeComboBoxEdit);
            this.Controls.Add(this.divisionLookUpEdit);
            this.Controls.Add(this.documentNameTextEdit);
            this.Controls.Add(this.packetNumberTextEdit);
            this.Controls.Add(this.matterCheckEdit);
            this.Controls.Add(this.matterButtonEdit);
            this.Controls.Add(this.clientCheckEdit);
            this.Controls.Add(this.clientButtonEdit);
            this.Controls.Add(this.dispatchedPanelControl);
            this.Controls.Add(this.receivedPanelControl);
            this.Controls.Add(this.showDispatchedCheckEdit);
            this.MinimumSize = new System.Drawing.Size(731, 164);
            this.Name = "SafeCustodyRegisterReportParameterView";
            this.Size = new System.Drawing.Size(906, 164);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showDispatchedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedMaxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedMaxDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedMinDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedMinDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.receivedPanelControl)).EndInit();
            this.receivedPanelControl.ResumeLayout(false);
            this.receivedPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dispatchedPanelControl)).EndInit();
            this.dispatchedPanelControl.ResumeLayout(false);
            this.dispatchedPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dispatchedMinDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dispatchedMinDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dispatchedMaxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dispatchedMaxDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentTypeBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.packetNumberTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentTypeComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.documentDateMinDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentDateMinDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentDateMaxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentDateMaxDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentNameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.reviewMinDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reviewMinDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reviewMaxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reviewMaxDateEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
