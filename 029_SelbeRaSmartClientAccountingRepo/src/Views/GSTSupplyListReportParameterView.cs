/*
 * Collects the parameters for a GST supply list report and turns them into a GSTReportingCriteria.
 * The constructor sets a default period and ties the billing-period panel to its checkbox. OnLoad
 * then fetches general journals through the injected accounting and translator services and reads
 * the default reporting method from global configuration, so both services must be set before the
 * control loads. GetCriteria reads the controls when it is called, so it reflects any changes the
 * user made after loading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Accounting.Library;



namespace SelbeRa.SmartClient.Accounting.Report.Views
{
	[SmartPart]
	public class GSTSupplyListReportParameterView : ReportParameterView
	{
		IList<FormattedJournal> journals;
		string reportingMethod;

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.DateEdit toDateEdit;
		private System.Windows.Forms.Label issueDateToLabel;
		private DevExpress.XtraEditors.DateEdit fromDateEdit;
		private DevExpress.XtraEditors.LookUpEdit lookUpEdit1;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private System.Windows.Forms.BindingSource journalBindingSource;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private DevExpress.XtraEditors.ComboBoxEdit reportMethodComboBoxEdit;
		private DevExpress.XtraEditors.ComboBoxEdit groupingComboEdit;
		private DevExpress.XtraBars.PopupMenu runReportPopupMenu;
		private DevExpress.XtraBars.BarManager barManager1;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.BarButtonItem displayReportBarButton;
		private DevExpress.XtraBars.BarButtonItem exportCsvBarButton;
		private DevExpress.XtraEditors.CheckEdit billPeriodCheckEdit;
		private DevExpress.XtraEditors.DateEdit billPeriodEndDateEdit;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.DateEdit billPeriodStartDateEdit;
		private DevExpress.XtraEditors.PanelControl billingPeriodPanel;

		public GSTSupplyListReportParameterView()
		{
			InitializeComponent();

			// Binding Enabled to Checked keeps the billing-period dates usable only while the
			// checkbox is ticked; the panel also starts disabled in InitializeComponent to match
			// the unchecked box.
			billingPeriodPanel.DataBindings.Add("Enabled", billPeriodCheckEdit, "Checked");


            // For example, opened on the 15th, the period runs from the 1st of that month to the
            // 15th.
            fromDateEdit.DateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);//display the start of current month as default report date

            toDateEdit.DateTime = DateTime.Today;
			
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Each general journal from the service is translated to a Journal entity and wrapped
			// in FormattedJournal; the lookup's JournalName and JournalTypeName columns are read
			// from these wrappers.
			journals = AccountingService.FindJournals(JournalType.General)
				.Select(ja => EntityTranslatorService.Translate<Journal>(ja))
				.Select(jn => new FormattedJournal(jn))
				.ToList();
			
			UpdateLookUp(journals);

			reportMethodComboBoxEdit.Text = GetReportingMethod();
		}

		void UpdateLookUp(IList<FormattedJournal> journals)
		{
			journalBindingSource.DataSource = journals;
			// Selects the first journal by default; with an empty list the value is null and the
			// editor shows its "(All Journals)" null text.
			lookUpEdit1.EditValue = journals.FirstOrDefault();
		}

		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }

		[ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }

		

		/// <summary>
		/// AccrualBasis is true only when the first item, "Accrual Basis", is selected.
		/// BillingPeriod is null unless the checkbox is ticked. JournalID stays unset when no
		/// journal is chosen, which the lookup shows as all journals.
		/// </summary>
		public GSTReportingCriteria GetCriteria()
		{
			GSTReportingCriteria criteria = new GSTReportingCriteria()
						{
							PeriodStart = fromDateEdit.DateTime,
							PeriodEnd = toDateEdit.DateTime,
							AccrualBasis = reportMethodComboBoxEdit.SelectedIndex == 0,
							BillingPeriod = billPeriodCheckEdit.Checked ? new Range<DateTime>(billPeriodStartDateEdit.DateTime, billPeriodEndDateEdit.DateTime) : null
							
						};

			if (lookUpEdit1.EditValue != null)
			{
				criteria.JournalID = ((FormattedJournal)lookUpEdit1.EditValue).JournalID;
			}

			return criteria;
		}

		string GetReportingMethod()
		{
			// A missing setting or empty data falls back to "Accrual Basis"; any other stored text
			// is returned as is and assigned to the combo text in OnLoad.
			ConfigurationSetting setting = ConfigurationService.GetConfig(ConfigScopeType.Global, "config://SelbeRa/Accounting/HMRCReportingMethod", "Global", null);
			string HMRCReportingMethod = setting != null ? setting.ConfigData : string.Empty;
			if (string.IsNullOrEmpty(HMRCReportingMethod))
			{
				return "Accrual Basis";
			}
			return HMRCReportingMethod;
			
		}

		protected override void Dispose(bool disposing)
		{
			// The designer container owns the binding source, popup menu and bar manager that were
			// created with it, so disposing it releases them too.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			labelControl1 = new DevExpress.XtraEditors.LabelControl();
			toDateEdit = new DevExpress.XtraEditors.DateEdit();
			issueDateToLabel = new System.Windows.Forms.Label();
			fromDateEdit = new DevExpress.XtraEditors.DateEdit();
			lookUpEdit1 = new DevExpress.XtraEditors.LookUpEdit();
			journalBindingSource = new System.Windows.Forms.BindingSource(components);
			labelControl3 = new DevExpress.XtraEditors.LabelControl();
			labelControl2 = new DevExpress.XtraEditors.LabelControl();
			labelControl4 = new DevExpress.XtraEditors.LabelControl();
			reportMethodComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
			groupingComboEdit = new DevExpress.XtraEditors.ComboBoxEdit();
			runReportPopupMenu = new DevExpress.XtraBars.PopupMenu(components);
			displayReportBarButton = new DevExpress.XtraBars.BarButtonItem();
			exportCsvBarButton = new DevExpress.XtraBars.BarButtonItem();
			barManager1 = new DevExpress.XtraBars.BarManager(components);
			barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			billPeriodStartDateEdit = new DevExpress.XtraEditors.DateEdit();
			label1 = new System.Windows.Forms.Label();
			billPeriodEndDateEdit = new DevExpress.XtraEditors.DateEdit();
			billPeriodCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			billingPeriodPanel = new DevExpress.XtraEditors.PanelControl();
			((System.ComponentModel.ISupportInitialize)ValidationProvider).BeginInit();
			((System.ComponentModel.ISupportInitialize)ErrorProvider).BeginInit();
			((System.ComponentModel.ISupportInitialize)toDateEdit.Properties.VistaTimeProperties).BeginInit();
			((System.ComponentModel.ISupportInitialize)toDateEdit.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)fromDateEdit.Properties.VistaTimeProperties).BeginInit();
			((System.ComponentModel.ISupportInitialize)fromDateEdit.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)lookUpEdit1.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)journalBindingSource).BeginInit();
			((System.ComponentModel.ISupportInitialize)reportMethodComboBoxEdit.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)groupingComboEdit.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)runReportPopupMenu).BeginInit();
			((System.ComponentModel.ISupportInitialize)barManager1).BeginInit();
			((System.ComponentModel.ISupportInitialize)billPeriodStartDateEdit.Properties.VistaTimeProperties).BeginInit();
			((System.ComponentModel.ISupportInitialize)billPeriodStartDateEdit.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)billPeriodEndDateEdit.Properties.VistaTimeProperties).BeginInit();
			((System.ComponentModel.ISupportInitialize)billPeriodEndDateEdit.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)billPeriodCheckEdit.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)billingPeriodPanel).BeginInit();
			billingPeriodPanel.SuspendLayout();
			SuspendLayout();
			// 
			// labelControl1
			// 
			labelControl1.Location = new System.Drawing.Point(4, 36);
			labelControl1.Name = "labelControl1";
			labelControl1.Size = new System.Drawing.Size(84, 13);
			labelControl1.TabIndex = 0;
			labelControl1.Text = "Reporting Period:";
			// 
			// toDateEdit
			// 
			toDateEdit.EditValue = null;
			toDateEdit.Location = new System.Drawing.Point(231, 33);
			toDateEdit.Name = "toDateEdit";
			toDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			toDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy";
			toDateEdit.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			toDateEdit.Size = new System.Drawing.Size(100, 20);
			toDateEdit.TabIndex = 24;
			// 
			// issueDateToLabel
			// 
			issueDateToLabel.AutoSize = true;
			issueDateToLabel.Location = new System.Drawing.Point(208, 36);
			issueDateToLabel.Name = "issueDateToLabel";
			issueDateToLabel.Size = new System.Drawing.Size(17, 13);
			issueDateToLabel.TabIndex = 23;
			issueDateToLabel.Text = "to";
			issueDateToLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// fromDateEdit
			// 
			fromDateEdit.EditValue = null;
			fromDateEdit.Location = new System.Drawing.Point(102, 33);
			fromDateEdit.Name = "fromDateEdit";
			fromDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			fromDateEdit.Properties.DisplayFormat.FormatString = "dd/MM/yyyy";
			fromDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			fromDateEdit.Properties.EditFormat.FormatString = "dd/MM/yyyy";
			fromDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			fromDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy";
			fromDateEdit.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			fromDateEdit.Size = new System.Drawing.Size(100, 20);
			fromDateEdit.TabIndex = 22;
			// 
			// lookUpEdit1
			// 
			lookUpEdit1.Location = new System.Drawing.Point(102, 7);
			lookUpEdit1.Name = "lookUpEdit1";
			lookUpEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			lookUpEdit1.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
				new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalName", "JournalName", 100, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
				new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalTypeName", "JournalTypeName", 25, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
			lookUpEdit1.Properties.DataSource = journalBindingSource;
			lookUpEdit1.Properties.DisplayMember = "JournalName";
			lookUpEdit1.Properties.NullText = "(All Journals)";
			lookUpEdit1.Properties.ShowFooter = false;
			lookUpEdit1.Properties.ShowHeader = false;
			lookUpEdit1.Properties.ShowLines = false;
			lookUpEdit1.Size = new System.Drawing.Size(229, 20);
			lookUpEdit1.TabIndex = 32;
			// 
			// journalBindingSource
			// 
			journalBindingSource.DataSource = typeof(FormattedJournal);
			// 
			// labelControl3
			// 
			labelControl3.Location = new System.Drawing.Point(4, 10);
			labelControl3.Name = "labelControl3";
			labelControl3.Size = new System.Drawing.Size(39, 13);
			labelControl3.TabIndex = 31;
			labelControl3.Text = "Journal:";
			// 
			// labelControl2
			// 
			labelControl2.Location = new System.Drawing.Point(351, 10);
			labelControl2.Name = "labelControl2";
			labelControl2.Size = new System.Drawing.Size(90, 13);
			labelControl2.TabIndex = 0;
			labelControl2.Text = "Reporting Method:";
			// 
			// labelControl4
			// 
			labelControl4.Location = new System.Drawing.Point(351, 36);
			labelControl4.Name = "labelControl4";
			labelControl4.Size = new System.Drawing.Size(48, 13);
			labelControl4.TabIndex = 0;
			labelControl4.Text = "Group By:";
			labelControl4.Visible = false;
			// 
			// reportMethodComboBoxEdit
			// 
			reportMethodComboBoxEdit.EditValue = "Cash Basis";
			reportMethodComboBoxEdit.Location = new System.Drawing.Point(449, 7);
			reportMethodComboBoxEdit.Name = "reportMethodComboBoxEdit";
			reportMethodComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			reportMethodComboBoxEdit.Properties.Items.AddRange(new object[] {
				"Accrual Basis",
				"Cash Basis"});
			reportMethodComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			reportMethodComboBoxEdit.Size = new System.Drawing.Size(100, 20);
			reportMethodComboBoxEdit.TabIndex = 33;
			// 
			// groupingComboEdit
			// 
			groupingComboEdit.EditValue = "Transaction";
			groupingComboEdit.Location = new System.Drawing.Point(449, 33);
			groupingComboEdit.Name = "groupingComboEdit";
			groupingComboEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			groupingComboEdit.Properties.Items.AddRange(new object[] {
				"Transaction",
				"Tax Code"});
			groupingComboEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			groupingComboEdit.Size = new System.Drawing.Size(100, 20);
			groupingComboEdit.TabIndex = 33;
			groupingComboEdit.Visible = false;
			// 
			// runReportPopupMenu
			// 
			runReportPopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo(displayReportBarButton),
				new DevExpress.XtraBars.LinkPersistInfo(exportCsvBarButton)});
			runReportPopupMenu.Manager = barManager1;
			runReportPopupMenu.Name = "runReportPopupMenu";
			// 
			// displayReportBarButton
			// 
			displayReportBarButton.Caption = "Display Report";
			displayReportBarButton.Id = 0;
			displayReportBarButton.Name = "displayReportBarButton";
			// 
			// exportCsvBarButton
			// 
			exportCsvBarButton.Caption = "Export to MYOB CSV";
			exportCsvBarButton.Id = 1;
			exportCsvBarButton.Name = "exportCsvBarButton";
			// 
			// barManager1
			// 
			barManager1.DockControls.Add(barDockControlTop);
			barManager1.DockControls.Add(barDockControlBottom);
			barManager1.DockControls.Add(barDockControlLeft);
			barManager1.DockControls.Add(barDockControlRight);
			barManager1.Form = this;
			barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
				displayReportBarButton,
				exportCsvBarButton});
			barManager1.MaxItemId = 2;
			// 
			// barDockControlTop
			// 
			barDockControlTop.CausesValidation = false;
			barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			barDockControlTop.Location = new System.Drawing.Point(0, 0);
			barDockControlTop.Size = new System.Drawing.Size(683, 0);
			// 
			// barDockControlBottom
			// 
			barDockControlBottom.CausesValidation = false;
			barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			barDockControlBottom.Location = new System.Drawing.Point(0, 91);
			barDockControlBottom.Size = new System.Drawing.Size(683, 0);
			// 
			// barDockControlLeft
			// 
			barDockControlLeft.CausesValidation = false;
			barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			barDockControlLeft.Location = new System.Drawing.Point(0, 0);
			barDockControlLeft.Size = new System.Drawing.Size(0, 91);
			// 
			// barDockControlRight
			// 
			barDockControlRight.CausesValidation = false;
			barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			barDockControlRight.Location = new System.Drawing.Point(683, 0);
			barDockControlRight.Size = new System.Drawing.Size(0, 91);
			// 
			// billPeriodStartDateEdit
			// 
			billPeriodStartDateEdit.EditValue = null;
			billPeriodStartDateEdit.Location = new System.Drawing.Point(0, 0);
			billPeriodStartDateEdit.Name = "billPeriodStartDateEdit";
			billPeriodStartDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			billPeriodStartDateEdit.Properties.DisplayFormat.FormatString = "dd/MM/yyyy";
			billPeriodStartDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			billPeriodStartDateEdit.Properties.EditFormat.FormatString = "dd/MM/yyyy";
			billPeriodStartDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			billPeriodStartDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy";
			billPeriodStartDateEdit.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			billPeriodStartDateEdit.Size = new System.Drawing.Size(100, 20);
			billPeriodStartDateEdit.TabIndex = 22;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(106, 3);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(17, 13);
			label1.TabIndex = 23;
			label1.Text = "to";
			label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// billPeriodEndDateEdit
			// 
			billPeriodEndDateEdit.EditValue = null;
			billPeriodEndDateEdit.Location = new System.Drawing.Point(129, 0);
			billPeriodEndDateEdit.Name = "billPeriodEndDateEdit";
			billPeriodEndDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			billPeriodEndDateEdit.Properties.Mask.EditMask = "dd/MM/yyyy";
			billPeriodEndDateEdit.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			billPeriodEndDateEdit.Size = new System.Drawing.Size(100, 20);
			billPeriodEndDateEdit.TabIndex = 24;
			// 
			// billPeriodCheckEdit
			// 
			billPeriodCheckEdit.Location = new System.Drawing.Point(2, 59);
			billPeriodCheckEdit.MenuManager = barManager1;
			billPeriodCheckEdit.Name = "billPeriodCheckEdit";
			billPeriodCheckEdit.Properties.Caption = "Billing Period:";
			billPeriodCheckEdit.Size = new System.Drawing.Size(94, 19);
			billPeriodCheckEdit.TabIndex = 40;
			// 
			// billingPeriodPanel
			// 
			billingPeriodPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			billingPeriodPanel.Controls.Add(billPeriodStartDateEdit);
			billingPeriodPanel.Controls.Add(label1);
			billingPeriodPanel.Controls.Add(billPeriodEndDateEdit);
			billingPeriodPanel.Enabled = false;
			billingPeriodPanel.Location = new System.Drawing.Point(102, 59);
			billingPeriodPanel.Name = "billingPeriodPanel";
			billingPeriodPanel.Size = new System.Drawing.Size(237, 26);
			billingPeriodPanel.TabIndex = 41;
			// 
			// GSTSupplyListReportParameterView
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			Controls.Add(billingPeriodPanel);
			Controls.Add(billPeriodCheckEdit);
			Controls.Add(groupingComboEdit);
			Controls.Add(reportMethodComboBoxEdit);
			Controls.Add(lookUpEdit1);
			Controls.Add(labelControl3);
			Controls.Add(toDateEdit);
			Controls.Add(issueDateToLabel);
			Controls.Add(labelControl4);
			Controls.Add(fromDateEdit);
			Controls.Add(labelControl2);
			Controls.Add(labelControl1);
			Controls.Add(barDockControlLeft);
			Controls.Add(barDockControlRight);
			Controls.Add(barDockControlBottom);
			Controls.Add(barDockControlTop);
			MinimumSize = new System.Drawing.Size(683, 91);
			Name = "GSTSupplyListReportParameterView";
			Size = new System.Drawing.Size(683, 91);
			((System.ComponentModel.ISupportInitialize)ValidationProvider).EndInit();
			((System.ComponentModel.ISupportInitialize)ErrorProvider).EndInit();
			((System.ComponentModel.ISupportInitialize)toDateEdit.Properties.VistaTimeProperties).EndInit();
			((System.ComponentModel.ISupportInitialize)toDateEdit.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)fromDateEdit.Properties.VistaTimeProperties).EndInit();
			((System.ComponentModel.ISupportInitialize)fromDateEdit.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)lookUpEdit1.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)journalBindingSource).EndInit();
			((System.ComponentModel.ISupportInitialize)reportMethodComboBoxEdit.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)groupingComboEdit.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)runReportPopupMenu).EndInit();
			((System.ComponentModel.ISupportInitialize)barManager1).EndInit();
			((System.ComponentModel.ISupportInitialize)billPeriodStartDateEdit.Properties.VistaTimeProperties).EndInit();
			((System.ComponentModel.ISupportInitialize)billPeriodStartDateEdit.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)billPeriodEndDateEdit.Properties.VistaTimeProperties).EndInit();
			((System.ComponentModel.ISupportInitialize)billPeriodEndDateEdit.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)billPeriodCheckEdit.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)billingPeriodPanel).EndInit();
			billingPeriodPanel.ResumeLayout(false);
			billingPeriodPanel.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

	}
}
