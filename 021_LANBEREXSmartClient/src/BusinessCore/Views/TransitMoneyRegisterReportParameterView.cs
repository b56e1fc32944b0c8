/*
 * Collects the filters for a transit money register report and turns them into a
 * TransitMoneySearchCriteria. The constructor ties the client and matter check edits to the
 * Enabled state of their button edits. OnLoad needs the injected BusinessCoreService: it fills the
 * division list and adds a selector for each button edit to the WorkItem. ValidateChildren should
 * run before GetCriteria, because it flags half-filled date ranges that GetCriteria would quietly
 * drop. The EditValueChanged handler clears an error as soon as the user edits a flagged received
 * or dispatched date.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.BusinessCore;
using SelbeRa.BusinessCore.Interface.Constants;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    [SmartPart]
    public class TransitMoneyRegisterReportParameterView : ReportParameterView
    {
        /// <summary>
        /// Owns the two binding sources created in InitializeComponent, so disposing it in Dispose
        /// releases them as well.
        /// </summary>
        private IContainer components = null;
        private CheckEdit showDispatchedCheckEdit;
        private DateEdit receivedMaxDateEdit;
        private DateEdit receivedMinDateEdit;
        private PanelControl receivedPanelControl;
        private LabelControl labelControl1;
        private PanelControl dispatchedPanelControl;
        private LabelControl labelControl2;
        private DateEdit dispatchedMinDateEdit;
        private DateEdit dispatchedMaxDateEdit;
        private BindingSource documentTypeBindingSource;
        private CheckEdit matterCheckEdit;
        private ButtonEdit matterButtonEdit;
        private CheckEdit clientCheckEdit;
        private ButtonEdit clientButtonEdit;
        private TextEdit packetNumberTextEdit;
        private LookUpEdit divisionLookUpEdit;
        /// <summary>
        /// Typed to Division at design time; OnLoad replaces its data with the loaded divisions,
        /// led by a null entry.
        /// </summary>
        private BindingSource divisionsBindingSource;
        private LabelControl labelControl3;
        private PanelControl chequeDatePanelControl;
        private LabelControl labelControl4;
        private DateEdit chequeDateMinDate;
        private DateEdit chequeDateMaxDate;
        private PanelControl panelControl1;
        private LabelControl labelControl5;
        private DateEdit documentDateMinDateEdit;
        private DateEdit documentDateMaxDateEdit;
        private TextEdit documentNameTextEdit;
        private LabelControl labelControl8;
        private LabelControl labelControl6;
        private LabelControl labelControl7;
        private LabelControl labelControl9;
        private LabelControl labelControl10;
        private LabelControl labelControl11;

        public TransitMoneyRegisterReportParameterView()
        {
            InitializeComponent();
            // Binds each check edit's Checked to its button edit's Enabled with OnPropertyChanged,
            // so ticking the box enables the editor at once; both start unchecked and disabled.
            // GetCriteria also tests Checked, so a value left in an unticked editor is ignored.
            matterCheckEdit.DataBindings.Add(
                "Checked",
                matterButtonEdit,
                "Enabled",
                false,
                DataSourceUpdateMode.OnPropertyChanged);
            clientCheckEdit.DataBindings.Add(
                "Checked",
                clientButtonEdit,
                "Enabled",
                false,
                DataSourceUpdateMode.OnPropertyChanged);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs here rather than in the constructor because BusinessCoreService is set by
            // property injection, which can only happen after construction.
            var divisions = BusinessCoreService.FindDivisions(null).ToList();
            // The null first item gives the lookup a blank row, shown as "(Show All Divisions)".
            // Because EditValue is reset to null next, GetCriteria sends no DivisionID until the
            // user picks a division.
            IList<Division> currencies = new Division[] { null }.Concat(divisions).ToList();

            divisionsBindingSource.DataSource = currencies;
            divisionLookUpEdit.EditValue = null;

            List<PropertyValue> statuses = (from v in BusinessCoreService.FindPropertyValues(30L)
                                            select ET.Translate<PropertyValue>(v)).ToList();

            // Each selector gets the button edit it serves and is added to the WorkItem's items.
            // GetCriteria casts the client and matter EditValue to FormattedClient and
            // FormattedMatter, so whatever fills these edits must store those types.
            ClientSelector clientSelector = new ClientSelector(clientButtonEdit);
            WorkItem.Items.Add(clientSelector);

            MatterSelector matterSelector = new MatterSelector(matterButtonEdit);
            WorkItem.Items.Add(matterSelector);
        }

        /// <summary>
        /// Set by the CompositeUI container through the ServiceDependency attribute. OnLoad reads
        /// divisions and property values through it.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService ET { get; set; }

        /// <summary>
        /// Reads the controls as they are, without validating them. A date range is built only when
        /// both ends hold a value, otherwise it is null: received from 1 March with no end gives
        /// ReceivedOn = null, not an open range. Whitespace-only text becomes null. Matter and
        /// client IDs are passed only when the box is ticked and a value is selected. DivisionID is
        /// the lookup's DivisionID value, or null for the blank row.
        /// </summary>
        public TransitMoneySearchCriteria GetCriteria()
        {
            return new TransitMoneySearchCriteria
                {
                    ShowDispatched = showDispatchedCheckEdit.Checked,
                    ReceivedOn = receivedMinDateEdit.EditValue == null || receivedMaxDateEdit.EditValue == null
                                     ? null
                                     : new Range<DateTime>(receivedMinDateEdit.DateTime, receivedMaxDateEdit.DateTime),
                    DispatchedOn = dispatchedMinDateEdit.EditValue == null || dispatchedMaxDateEdit.EditValue == null
                                       ? null
                                       : new Range<DateTime>(dispatchedMinDateEdit.DateTime, dispatchedMaxDateEdit.DateTime),
                    ChequeDate = chequeDateMinDate.EditValue == null || chequeDateMaxDate.EditValue == null
                                    ? null
                                    : new Range<DateTime>(chequeDateMinDate.DateTime, chequeDateMaxDate.DateTime),
                    DocumentDate = documentDateMinDateEdit.EditValue == null || documentDateMaxDateEdit.EditValue == null
                                       ? null
                                       : new Range<DateTime>(documentDateMinDateEdit.DateTime, documentDateMaxDateEdit.DateTime),
                    DocumentName = string.IsNullOrWhiteSpace(documentNameTextEdit.Text) ? null : documentNameTextEdit.Text,
                    MatterID = matterCheckEdit.Checked && (matterButtonEdit.EditValue != null)
                                   ? ((FormattedMatter)matterButtonEdit.EditValue).MatterID
                                   : null,
                    ClientID = clientCheckEdit.Checked && (clientButtonEdit.EditValue != null)
                                   ? ((FormattedClient)clientButtonEdit.EditValue).ClientID
                                   : null,
                    DivisionID = (long?)divisionLookUpEdit.EditValue,
                    PacketNumber = !string.IsNullOrWhiteSpace(packetNumberTextEdit.Text) ? packetNumberTextEdit.Text : null
                };
        }

        /// <summary>
        /// Clears old errors, keeps the result of base validation and adds one check per date pair.
        /// When one end is set, the other must be set and must not be earlier than
        /// SqlDateTime.MinValue (1 January 1753). Trace: received from 1 May 1700 to 2 May 2020
        /// passes the first test, since the max is valid. The second test finds the min too early
        /// and flags receivedMinDateEdit.
        /// </summary>
        public override bool ValidateChildren()
        {
            ErrorProvider.ClearErrors();
            bool result = base.ValidateChildren();

            // The else-if gives at most one error per pair. The received pair tests its max end
            // first, while the other three pairs test their min end first.
            if ((receivedMinDateEdit.EditValue != null) &&
                ((receivedMaxDateEdit.EditValue == null) || (receivedMaxDateEdit.DateTime < SqlDateTime.MinValue.Value)))
            {
                ErrorProvider.SetError(receivedMaxDateEdit, "Specify a valid time");
                result = false;
            }
            else if ((receivedMaxDateEdit.EditValue != null) &&
                ((receivedMinDateEdit.EditValue == null) || (receivedMinDateEdit.DateTime < SqlDateTime.MinValue.Value)))
            {
                ErrorProvider.SetError(receivedMinDateEdit, "Specify a valid time");
                result = false;
            }


            if ((dispatchedMaxDateEdit.EditValue != null) &&
                ((dispatchedMinDateEdit.EditValue == null) || (dispatchedMinDateEdit.DateTime < SqlDateTime.MinValue.Value)))
            {
                ErrorProvider.SetError(dispatchedMinDateEdit, "Specify a valid time");
                result = false;
            }
            else if ((dispatchedMinDateEdit.EditValue != null) &&
                ((dispatchedMaxDateEdit.EditValue == null) || (dispatchedMaxDateEdit.DateTime < SqlDateTime.MinValue.Value)))
            {
                ErrorProvider.SetError(dispatchedMaxDateEdit, "Specify a valid time");
                result = false;
            }


            if ((chequeDateMaxDate.EditValue != null) &&
                ((chequeDateMinDate.EditValue == null) || (chequeDateMinDate.DateTime < SqlDateTime.MinValue.Value)))
            {
                ErrorProvider.SetError(chequeDateMinDate, "Specify a valid time");
                result = false;
            }
            else if ((chequeDateMinDate.EditValue != null) &&
                ((chequeDateMaxDate.EditValue == null) || (chequeDateMaxDate.DateTime < SqlDateTime.MinValue.Value)))
            {
                ErrorProvider.SetError(chequeDateMaxDate, "Specify a valid time");
                result = false;
            }


            if ((documentDateMaxDateEdit.EditValue != null) &&
                ((documentDateMinDateEdit.EditValue == null) || (documentDateMinDateEdit.DateTime < SqlDateTime.MinValue.Value)))
            {
                ErrorProvider.SetError(documentDateMinDateEdit, "Specify a valid time");
                result = false;
            }
            else if ((documentDateMinDateEdit.EditValue != null) &&
                ((documentDateMaxDateEdit.EditValue == null) || (documentDateMaxDateEdit.DateTime < SqlDateTime.MinValue.Value)))
            {
                ErrorProvider.SetError(documentDateMaxDateEdit, "Specify a valid time");
                result = false;
            }


            return result;
        }

        /// <summary>
        /// Attached only to the received and dispatched date edits; setting the error to null
        /// removes that control's icon. Errors on the cheque and document date edits stay until the
        /// next ValidateChildren clears them.
        /// </summary>
        private void baseEdit_EditValueChanged(object sender, EventArgs e)
        {
            var control = sender as Control;

            if (control != null)
            {
                ErrorProvider.SetError(control, null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls. The matter and client button edits start disabled to
        /// match their unticked boxes. The division lookup uses DivisionID as its ValueMember,
        /// which is the value GetCriteria casts to long?.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.showDispatchedCheckEdit = new CheckEdit();
            this.receivedMaxDateEdit = new DateEdit();
            this.receivedMinDateEdit = new DateEdit();
            this.receivedPanelControl = new PanelControl();
            this.labelControl1 = new LabelControl();
            this.dispatchedPanelControl = new PanelControl();
            this.labelControl2 = new LabelControl();
            this.dispatchedMinDateEdit = new DateEdit();
            this.dispatchedMaxDateEdit = new DateEdit();
            this.documentTypeBindingSource = new BindingSource(this.components);
            this.matterCheckEdit = new CheckEdit();
            this.matterButtonEdit = new ButtonEdit();
            this.clientCheckEdit = new CheckEdit();
            this.clientButtonEdit = new ButtonEdit();
            this.packetNumberTextEdit = new TextEdit();
            this.divisionLookUpEdit = new LookUpEdit();
            this.divisionsBindingSource = new BindingSource(this.components);
            this.labelControl3 = new LabelControl();
            this.chequeDatePanelControl = new PanelControl();
            this.labelControl4 = new LabelControl();
            this.chequeDateMinDate = new DateEdit();
            this.chequeDateMaxDate = new DateEdit();
            this.panelControl1 = new PanelControl();
            this.labelControl5 = new LabelControl();
            this.documentDateMinDateEdit = new DateEdit();
            this.documentDateMaxDateEdit = new DateEdit();
            this.documentNameTextEdit = new TextEdit();
            this.labelControl8 = new LabelControl();
            this.labelControl6 = new LabelControl();
            this.labelControl7 = new LabelControl();
            this.labelControl9 = new LabelControl();
            this.labelControl10 = new LabelControl();
            this.labelControl11 = new LabelControl();
            ((ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((ISupportInitialize)(this.showDispatchedCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.receivedMaxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.receivedMaxDateEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.receivedMinDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.receivedMinDateEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.receivedPanelControl)).BeginInit();
            this.receivedPanelControl.SuspendLayout();
            ((ISupportInitialize)(this.dispatchedPanelControl)).BeginInit();
            this.dispatchedPanelControl.SuspendLayout();
            ((ISupportInitialize)(this.dispatchedMinDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.dispatchedMinDateEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.dispatchedMaxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.dispatchedMaxDateEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.documentTypeBindingSource)).BeginInit();
            ((ISupportInitialize)(this.matterCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.matterButtonEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.clientCheckEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.clientButtonEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.packetNumberTextEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.divisionLookUpEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((ISupportInitialize)(this.chequeDatePanelControl)).BeginInit();
            this.chequeDatePanelControl.SuspendLayout();
            ((ISupportInitialize)(this.chequeDateMinDate.Properties.CalendarTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.chequeDateMinDate.Properties)).BeginInit();
            ((ISupportInitialize)(this.chequeDateMaxDate.Properties.CalendarTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.chequeDateMaxDate.Properties)).BeginInit();
            ((ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((ISupportInitialize)(this.documentDateMinDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.documentDateMinDateEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.documentDateMaxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.documentDateMaxDateEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.documentNameTextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // showDispatchedCheckEdit
            // 
            this.showDispatchedCheckEdit.Location = new Point(13, 114);
            this.showDispatchedCheckEdit.Name = "showDispatchedCheckEdit";
            this.showDispatchedCheckEdit.Properties.Caption = "Show Dispatched Documents";
            this.showDispatchedCheckEdit.Size = new Size(159, 19);
            this.showDispatchedCheckEdit.TabIndex = 8;
            // 
            // receivedMaxDateEdit
            // 
            this.receivedMaxDateEdit.EditValue = null;
            this.receivedMaxDateEdit.Location = new Point(130, 1);
            this.receivedMaxDateEdit.Name = "receivedMaxDateEdit";
            this.receivedMaxDateEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.receivedMaxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.receivedMaxDateEdit.Size = new Size(100, 20);
            this.receivedMaxDateEdit.TabIndex = 2;
            this.receivedMaxDateEdit.EditValueChanged += new EventHandler(this.baseEdit_EditValueChanged);
            // 
            // receivedMinDateEdit
            // 
            this.receivedMinDateEdit.EditValue = null;
            this.receivedMinDateEdit.Location = new Point(0, 1);
            this.receivedMinDateEdit.Name = "receivedMinDateEdit";
            this.receivedMinDateEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.receivedMinDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.receivedMinDateEdit.Size = new Size(100, 20);
            this.receivedMinDateEdit.TabIndex = 0;
            this.receivedMinDateEdit.EditValueChanged += new EventHandler(this.baseEdit_EditValueChanged);
            // 
            // receivedPanelControl
            // 
            this.receivedPanelControl.BorderStyle = BorderStyles.NoBorder;
            this.receivedPanelControl.Controls.Add(this.labelControl1);
            this.receivedPanelControl.Controls.Add(this.receivedMinDateEdit);
            this.receivedPanelControl.Controls.Add(this.receivedMaxDateEdit);
            this.receivedPanelControl.Location = new Point(448, 9);
            this.receivedPanelControl.Name = "receivedPanelControl";
            this.receivedPanelControl.Size = new Size(236, 21);
            this.receivedPanelControl.TabIndex = 10;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new Point(106, 4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(18, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "and";
            // 
            // dispatchedPanelControl
            // 
            this.dispatchedPanelControl.BorderStyle = BorderStyles.NoBorder;
            this.dispatchedPanelControl.Controls.Add(this.labelControl2);
            this.dispatchedPanelControl.Controls.Add(this.dispatchedMinDateEdit);
            this.dispatchedPanelControl.Controls.Add(this.dispatchedMaxDateEdit);
            this.dispatchedPanelControl.Location = new Point(448, 35);
            this.dispatchedPanelControl.Name = "dispatchedPanelControl";
            this.dispatchedPanelControl.Size = new Size(236, 21);
            this.dispatchedPanelControl.TabIndex = 12;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new Point(106, 4);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(18, 13);
            this.labelControl2.TabIndex = 1;
            this.labelControl2.Text = "and";
            // 
            // dispatchedMinDateEdit
            // 
            this.dispatchedMinDateEdit.EditValue = null;
            this.dispatchedMinDateEdit.Location = new Point(0, 1);
            this.dispatchedMinDateEdit.Name = "dispatchedMinDateEdit";
            this.dispatchedMinDateEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.dispatchedMinDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.dispatchedMinDateEdit.Size = new Size(100, 20);
            this.dispatchedMinDateEdit.TabIndex = 0;
            this.dispatchedMinDateEdit.EditValueChanged += new EventHandler(this.baseEdit_EditValueChanged);
            // 
            // dispatchedMaxDateEdit
            // 
            this.dispatchedMaxDateEdit.EditValue = null;
            this.dispatchedMaxDateEdit.Location = new Point(130, 1);
            this.dispatchedMaxDateEdit.Name = "dispatchedMaxDateEdit";
            this.dispatchedMaxDateEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.dispatchedMaxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.dispatchedMaxDateEdit.Size = new Size(100, 20);
            this.dispatchedMaxDateEdit.TabIndex = 2;
            this.dispatchedMaxDateEdit.EditValueChanged += new EventHandler(this.baseEdit_EditValueChanged);
            // 
            // documentTypeBindingSource
            // 
            this.documentTypeBindingSource.DataSource = typeof(DocumentTypeInfo);
            // 
            // matterCheckEdit
            // 
            this.matterCheckEdit.Location = new Point(13, 62);
            this.matterCheckEdit.Name = "matterCheckEdit";
            this.matterCheckEdit.Properties.Caption = "Matter:";
            this.matterCheckEdit.Size = new Size(91, 19);
            this.matterCheckEdit.TabIndex = 4;
            // 
            // matterButtonEdit
            // 
            this.matterButtonEdit.Enabled = false;
            this.matterButtonEdit.Location = new Point(112, 62);
            this.matterButtonEdit.Name = "matterButtonEdit";
            this.matterButtonEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.matterButtonEdit.Size = new Size(155, 20);
            this.matterButtonEdit.TabIndex = 5;
            // 
            // clientCheckEdit
            // 
            this.clientCheckEdit.Location = new Point(13, 36);
            this.clientCheckEdit.Name = "clientCheckEdit";
            this.clientCheckEdit.Properties.Caption = "Client:";
            this.clientCheckEdit.Size = new Size(75, 19);
            this.clientCheckEdit.TabIndex = 2;
            // 
            // clientButtonEdit
            // 
            this.clientButtonEdit.Enabled = false;
            this.clientButtonEdit.Location = new Point(112, 36);
            this.clientButtonEdit.Name = "clientButtonEdit";
            this.clientButtonEdit.Properties.AllowNullInput = DefaultBoolean.True;
            this.clientButtonEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.clientButtonEdit.Size = new Size(155, 20);
            this.clientButtonEdit.TabIndex = 3;
            // 
            // packetNumberTextEdit
            // 
            this.packetNumberTextEdit.Location = new Point(112, 88);
            this.packetNumberTextEdit.Name = "packetNumberTextEdit";
            this.packetNumberTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.packetNumberTextEdit.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            this.packetNumberTextEdit.Size = new Size(155, 20);
            this.packetNumberTextEdit.TabIndex = 7;
            // 
            // divisionLookUpEdit
            // 
            this.divisionLookUpEdit.Location = new Point(112, 10);
            this.divisionLookUpEdit.Name = "divisionLookUpEdit";
            this.divisionLookUpEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.divisionLookUpEdit.Properties.Columns.AddRange(new LookUpColumnInfo[] {
            new LookUpColumnInfo("DivisionName", "DivisionName", 69, FormatType.None, "", true, HorzAlignment.Near)});
            this.divisionLookUpEdit.Properties.DataSource = this.divisionsBindingSource;
            this.divisionLookUpEdit.Properties.DisplayMember = "DivisionName";
            this.divisionLookUpEdit.Properties.NullText = "(Show All Divisions)";
            this.divisionLookUpEdit.Properties.ShowFooter = false;
            this.divisionLookUpEdit.Properties.ShowHeader = false;
            this.divisionLookUpEdit.Properties.ValueMember = "DivisionID";
            this.divisionLookUpEdit.Size = new Size(155, 20);
            this.divisionLookUpEdit.TabIndex = 1;
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(Division);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new Point(15, 13);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new Size(40, 13);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = "Division:";
            // 
            // chequeDatePanelControl
            // 
            this.chequeDatePanelControl.BorderStyle = BorderStyles.NoBorder;
            this.chequeDatePanelControl.Controls.Add(this.labelControl4);
            this.chequeDatePanelControl.Controls.Add(this.chequeDateMinDate);
            this.chequeDatePanelControl.Controls.Add(this.chequeDateMaxDate);
            this.chequeDatePanelControl.Location = new Point(448, 61);
            this.chequeDatePanelControl.Name = "chequeDatePanelControl";
            this.chequeDatePanelControl.Size = new Size(236, 21);
            this.chequeDatePanelControl.TabIndex = 14;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new Point(106, 4);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new Size(18, 13);
            this.labelControl4.TabIndex = 1;
            this.labelControl4.Text = "and";
            // 
            // chequeDateMinDate
            // 
            this.chequeDateMinDate.EditValue = null;
            this.chequeDateMinDate.Location = new Point(0, 1);
            this.chequeDateMinDate.Name = "chequeDateMinDate";
            this.chequeDateMinDate.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.chequeDateMinDate.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.chequeDateMinDate.Size = new Size(100, 20);
            this.chequeDateMinDate.TabIndex = 0;
            // 
            // chequeDateMaxDate
            // 
            this.chequeDateMaxDate.EditValue = null;
            this.chequeDateMaxDate.Location = new Point(130, 1);
            this.chequeDateMaxDate.Name = "chequeDateMaxDate";
            this.chequeDateMaxDate.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.chequeDateMaxDate.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.chequeDateMaxDate.Size = new Size(100, 20);
            this.chequeDateMaxDate.TabIndex = 2;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.labelControl5);
            this.panelControl1.Controls.Add(this.documentDateMinDateEdit);
            this.panelControl1.Controls.Add(this.documentDateMaxDateEdit);
            this.panelControl1.Location = new Point(448, 88);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new Size(236, 21);
            this.panelControl1.TabIndex = 16;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new Point(106, 4);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new Size(18, 13);
            this.labelControl5.TabIndex = 1;
            this.labelControl5.Text = "and";
            // 
            // documentDateMinDateEdit
            // 
            this.documentDateMinDateEdit.EditValue = null;
            this.documentDateMinDateEdit.Location = new Point(0, 1);
            this.documentDateMinDateEdit.Name = "documentDateMinDateEdit";
            this.documentDateMinDateEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.documentDateMinDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.documentDateMinDateEdit.Size = new Size(100, 20);
            this.documentDateMinDateEdit.TabIndex = 0;
            // 
            // documentDateMaxDateEdit
            // 
            this.documentDateMaxDateEdit.EditValue = null;
            this.documentDateMaxDateEdit.Location = new Point(130, 1);
            this.documentDateMaxDateEdit.Name = "documentDateMaxDateEdit";
            this.documentDateMaxDateEdit.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.documentDateMaxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.documentDateMaxDateEdit.Size = new Size(100, 20);
            this.documentDateMaxDateEdit.TabIndex = 2;
            // 
            // documentNameTextEdit
            // 
            this.documentNameTextEdit.Location = new Point(448, 115);
            this.documentNameTextEdit.Name = "documentNameTextEdit";
            this.documentNameTextEdit.Properties.DisplayFormat.FormatString = "c2";
            this.documentNameTextEdit.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            this.documentNameTextEdit.Size = new Size(230, 20);
            this.documentNameTextEdit.TabIndex = 18;
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new Point(15, 91);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new Size(56, 13);
            this.labelControl8.TabIndex = 6;
            this.labelControl8.Text = "Packet No.:";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new Point(297, 13);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new Size(93, 13);
            this.labelControl6.TabIndex = 9;
            this.labelControl6.Text = "Received Between:";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new Point(297, 39);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new Size(102, 13);
            this.labelControl7.TabIndex = 11;
            this.labelControl7.Text = "Dispatched Between:";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new Point(297, 65);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new Size(112, 13);
            this.labelControl9.TabIndex = 13;
            this.labelControl9.Text = "Cheque Date Between:";
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new Point(297, 92);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new Size(123, 13);
            this.labelControl10.TabIndex = 15;
            this.labelControl10.Text = "Document Date Between:";
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new Point(297, 118);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new Size(127, 13);
            this.labelControl11.TabIndex = 17;
            this.labelControl11.Text = "Document Name Contains:";
            // 
            // TransitMoneyRegisterReportParameterView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.labelControl11);
            this.Controls.Add(this.labelControl10);
            this.Controls.Add(this.labelControl9);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.labelControl8);
            this.Controls.Add(this.documentNameTextEdit);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.chequeDatePanelControl);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.divisionLookUpEdit);
            this.Controls.Add(this.packetNumberTextEdit);
            this.Controls.Add(this.matterCheckEdit);
            this.Controls.Add(this.matterButtonEdit);
            this.Controls.Add(this.clientCheckEdit);
            this.Controls.Add(this.clientButtonEdit);
            this.Controls.Add(this.dispatchedPanelControl);
            this.Controls.Add(this.receivedPanelControl);
            this.Controls.Add(this.showDispatchedCheckEdit);
            this.MinimumSize = new Size(681, 170);
            this.Name = "TransitMoneyRegisterReportParameterView";
            this.Size = new Size(725, 170);
            ((ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((ISupportInitialize)(this.showDispatchedCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.receivedMaxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((ISupportInitialize)(this.receivedMaxDateEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.receivedMinDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((ISupportInitialize)(this.receivedMinDateEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.receivedPanelControl)).EndInit();
            this.receivedPanelControl.ResumeLayout(false);
            this.receivedPanelControl.PerformLayout();
            ((ISupportInitialize)(this.dispatchedPanelControl)).EndInit();
            this.dispatchedPanelControl.ResumeLayout(false);
            this.dispatchedPanelControl.PerformLayout();
            ((ISupportInitialize)(this.dispatchedMinDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((ISupportInitialize)(this.dispatchedMinDateEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.dispatchedMaxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((ISupportInitialize)(this.dispatchedMaxDateEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.documentTypeBindingSource)).EndInit();
            ((ISupportInitialize)(this.matterCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.matterButtonEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.clientCheckEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.clientButtonEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.packetNumberTextEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.divisionLookUpEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((ISupportInitialize)(this.chequeDatePanelControl)).EndInit();
            this.chequeDatePanelControl.ResumeLayout(false);
            this.chequeDatePanelControl.PerformLayout();
            ((ISupportInitialize)(this.chequeDateMinDate.Properties.CalendarTimeProperties)).EndInit();
            ((ISupportInitialize)(this.chequeDateMinDate.Properties)).EndInit();
            ((ISupportInitialize)(this.chequeDateMaxDate.Properties.CalendarTimeProperties)).EndInit();
            ((ISupportInitialize)(this.chequeDateMaxDate.Properties)).EndInit();
            ((ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((ISupportInitialize)(this.documentDateMinDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((ISupportInitialize)(this.documentDateMinDateEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.documentDateMaxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((ISupportInitialize)(this.documentDateMaxDateEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.documentNameTextEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
