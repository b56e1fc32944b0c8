/*
 * Shows a matter's budget warnings, financial summary grids, billing defaults and cost centre as
 * accordion groups in a nav bar, plus a ribbon page group of report buttons. The injected
 * presenter drives it: its setter also hosts a rate definition list in the billing panel, and it
 * pushes data back through two UpdateData overloads, one binding the accounting matter to the
 * editors and one filling the grids and lookup lists. OnApplySettings must have run before OnLoad,
 * which reads the view config without a null check to restore the splitter and grid layout.
 * OnSaveSettings writes them back.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using System.Runtime.Serialization;
using LANBEREX.SmartClient.Infrastructure.Library.Views;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class MatterFinancialSummaryView : BaseView, IMatterFinancialSummaryView, IRibbonTabPageView
    {
        /// <summary>
        /// Kept so the check box handlers can clear an estimate; UpdateData assigns it before
        /// touching the check boxes, because their CheckedChanged handlers read it.
        /// </summary>
        private FormattedAccountingMatter formattedAccountingMatter;
        /// <summary>
        /// Set by SetContextMode; OnPageActivate passes it to the rate list only when it is not
        /// null.
        /// </summary>
        private FormattedMatter _matter;
        /// <summary>
        /// Created in the Presenter setter; stays null until then, which is why the rate set
        /// handlers test it first.
        /// </summary>
        private RateDefinitionListView _rateDefinitionListView;
        private MatterFinancialsConfig _viewConfig;
        public MatterFinancialSummaryViewPresenter _presenter;

        /// <summary>
        /// Persisted view settings; a splitter position of 0 means none was stored, and the layout
        /// bytes are whatever SaveLayoutToStream produced.
        /// </summary>
        [DataContract]
        private class MatterFinancialsConfig : BaseConfig
        {
            [DataMember]
            public int FinancialSummaryVeriticalSplitterPosition { get; set; }

            [DataMember]
            public byte[] FinancialSummaryGridLayout { get; set; }
        }

        /// <summary>
        /// The invoice template binding is added here rather than in InitializeComponent so that
        /// Parse and Format handlers can be attached. They convert between the editor value and the
        /// matter's InvoiceTemplateID, which Format tests as a nullable Guid.
        /// </summary>
        public MatterFinancialSummaryView()
        {
            this.InitializeComponent();

            Binding binding = new Binding("EditValue", this.accountingMatterBindingSource, "InvoiceTemplateID", true);
            this.templateLookUpEdit.DataBindings.Add(binding);

            // A string coming from the editor becomes a Guid (new Guid throws on text that is not
            // a GUID); anything else, including the null left by the Delete button, is stored as
            // null.
            binding.Parse += delegate(object s, ConvertEventArgs e)
                                 {
                                     if (e.Value is string)
                                         e.Value = new Guid((string)e.Value);
                                     else
                                         e.Value = null;
                                 };

            // A boxed null never matches the is test, so a missing ID passes through as null and
            // the editor shows its null text.
            binding.Format += delegate(object s, ConvertEventArgs e)
                                  {
                                      if (e.Value is Guid?)
                                          e.Value = ((Guid?) e.Value)?.ToString();
                                  };
        }

        /// <summary>
        /// The CreateNew attribute has the builder supply a new presenter. The setter gives it a
        /// back reference, then creates the rate list as a smart part of the presenter's WorkItem
        /// and docks it into the billing panel.
        /// </summary>
        [CreateNew]
        public MatterFinancialSummaryViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;

                _rateDefinitionListView = _presenter.WorkItem.SmartParts.AddNew<RateDefinitionListView>();
                _rateDefinitionListView.Dock = DockStyle.Fill;
                this.billingRateConfigPanel.Controls.Add(_rateDefinitionListView);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The presenter is told the view is ready before the permission checks change which
            // groups are shown.
            _presenter.OnViewReady();

            var configPermission = new AccountingConfigPermission { ManageBillingRates = true };
            var canConfigAnything = configPermission.IsGranted();

            var createDebtorsPermission = new AccountingGeneralPermission { CanManageFinancialProperties = true };
            createDebtorsPermission.IsGranted();

            var viewFinancialsPermission = new AccountingGeneralPermission { CanViewFinancials = true };
            var canViewFinancials = viewFinancialsPermission.IsGranted();

            var preBillPermission = new AccountingGeneralPermission { CanPrintPreBillReport = true };
            var canViewPreBill = preBillPermission.IsGranted();

            var feeDetailsPermission = new AccountingGeneralPermission { CanPrintDetailsReport = true };
            var canViewFeeDetails = feeDetailsPermission.IsGranted();

            var combinedLedgerPermission = new AccountingGeneralPermission { CanPrintCombinedLedgerReport = true };
            var canViewCombinedLedger = combinedLedgerPermission.IsGranted();

            // The Billing group needs the ManageBillingRates permission; the Financial Summary
            // group needs CanViewFinancials.
            this.navBarGroup3.Visible = canConfigAnything;
            this.navBarGroup2.Visible = canViewFinancials;

            this.summaryReportBarButtonItem.Visibility = canViewFeeDetails ? BarItemVisibility.Always : BarItemVisibility.Never;
            this.preBillReportBarButton.Visibility = canViewPreBill ? BarItemVisibility.Always : BarItemVisibility.Never;
            this.combinedLedgerBarButtonItem.Visibility = canViewCombinedLedger ? BarItemVisibility.Always : BarItemVisibility.Never;

            // The ribbon group is hidden only when none of the three report permissions is
            // granted.
            this.financeBudgetRibbonPageGroup.Visible = canViewPreBill || canViewFeeDetails || canViewCombinedLedger;

            this.costCentreNavBarGroup.Visible = _presenter.AccountingConfig.CostCentre.UseMatterCostCentres;

            // Forces the nav bar to recalculate its layout after group visibility changed.
            this.navBarControl.LayoutChanged();

            if (_viewConfig.FinancialSummaryVeriticalSplitterPosition != 0)
            {
                this.splitterControl1.SplitPosition = _viewConfig.FinancialSummaryVeriticalSplitterPosition;
            }

            // Any error while restoring a stored layout is swallowed, so the grid keeps its
            // designer layout.
            if (_viewConfig.FinancialSummaryGridLayout != null)
            {
                try
                {
                    using (var stream = new MemoryStream(_viewConfig.FinancialSummaryGridLayout))
                        summaryGridView.RestoreLayoutFromStream(stream);
                }
                catch
                {
                    /* ignore */
                }
            }
        }

        /// <summary>
        /// Captures the current grid layout as bytes and the splitter position, then persists both.
        /// </summary>
        protected override void OnSaveSettings()
        {
            var stream = new MemoryStream();
            summaryGridView.SaveLayoutToStream(stream);

            _viewConfig.FinancialSummaryVeriticalSplitterPosition = splitterControl1.SplitPosition;
            _viewConfig.FinancialSummaryGridLayout = stream.ToArray();

            SaveViewConfig(_viewConfig);
        }

        /// <summary>
        /// Loads the stored config, or starts a new one whose zero and null values mean keep the
        /// designer defaults.
        /// </summary>
        protected override void OnApplySettings()
        {
            _viewConfig = GetViewConfig<MatterFinancialsConfig>();

            if (_viewConfig == null)
            {
                _viewConfig = new MatterFinancialsConfig();
            }
        }

        #region IRibbonTabPageView Members

        public BarCheckItem TabBarItem
        {
            get { return this.budgetFinanceBarCheckItem; }
        }

        public RibbonPageGroup[] PageGroups
        {
            get { return new[] { this.financeBudgetRibbonPageGroup }; }
        }

        /// <summary>
        /// Each activation reloads the summary through the presenter, then adds the report group to
        /// the contextual ribbon site if that site exists.
        /// </summary>
        public void OnPageActivate()
        {
            _presenter.LoadMatterSummary();

            if (this._matter != null)
                _rateDefinitionListView.SetContextMatter(_matter);

            if (_presenter.WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
            {
                _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Add(
                    financeBudgetRibbonPageGroup);
            }
        }

        /// <summary>
        /// Mirrors OnPageActivate so the report group appears only while this page is active.
        /// </summary>
        public void OnPageDeactivate()
        {
            if (_presenter.WorkItem.UIExtensionSites.Contains("ContextualRibbonTabPage"))
                _presenter.WorkItem.UIExtensionSites["ContextualRibbonTabPage"].Remove(
                    financeBudgetRibbonPageGroup);
        }

        public void OnPageLoad()
        {
        }

        #endregion

        /// <summary>
        /// Shared by both estimate editors. An empty string becomes null, so clearing the text
        /// clears the nullable estimate; other strings are left to default parsing because Handled
        /// stays false.
        /// </summary>
        private void feeTextEdit_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            if (!(e.Value is string)) return;
            if (string.IsNullOrEmpty((string) e.Value))
            {
                e.Value = null;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Unchecking discards the fee estimate and locks the editor; checking only unlocks it.
        /// </summary>
        private void feesCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (!feesCheckEdit.Checked)
                formattedAccountingMatter.FeesEstimate = null;
            this.feeTextEdit.Properties.ReadOnly = !feesCheckEdit.Checked;
        }

        private void disbursementCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (!disbursementCheckEdit.Checked)
                formattedAccountingMatter.DisbursementsEstimate = null;
            this.disbursementTextEdit.Properties.ReadOnly = !disbursementCheckEdit.Checked;
        }

        /// <summary>
        /// Check state follows whether each estimate has a value. With FeesEstimate null, hasValue
        /// is false, so the box is unchecked and the editor is read-only. Setting Checked may raise
        /// CheckedChanged, which reads the field assigned just above.
        /// </summary>
        void IMatterFinancialSummaryView.UpdateData(FormattedAccountingMatter formattedAccountingMatter)
        {
            this.formattedAccountingMatter = formattedAccountingMatter;
            accountingMatterBindingSource.DataSource = formattedAccountingMatter;

            bool hasValue;
            this.feesCheckEdit.Checked = hasValue = formattedAccountingMatter.FeesEstimate.HasValue;
            this.feeTextEdit.Properties.ReadOnly = !hasValue;

            this.disbursementCheckEdit.Checked = hasValue = formattedAccountingMatter.DisbursementsEstimate.HasValue;
            this.disbursementTextEdit.Properties.ReadOnly = !hasValue;
        }

        /// <summary>
        /// A matter whose MatterID is 0 disables this page's ribbon tab item.
        /// </summary>
        public void SetContextMode(FormattedMatter matter)
        {
            this._matter = matter;

            this.budgetFinanceBarCheckItem.Enabled = matter.MatterID != 0;
        }

        /// <summary>
        /// Only the rate definitions are committed here; the matter fields reach the bound object
        /// through the bindings.
        /// </summary>
        public void Commit()
        {
            _rateDefinitionListView.Commit();
        }

        /// <summary>
        /// Replaces the data source of each grid and lookup at once; the lookups bound to the
        /// matter resolve their display text against these lists.
        /// </summary>
        public void UpdateData(IList<AmountSummaryItem> matterSummaryItems, IList<NameValuePair> invoiceAgedSummary, IList<UIDebtorPlan> debtorPlans, IList<UIRateSet> rateSets, IList<UICostCentre> costCentres, IList<ReportVariationInfo> invoiceTemplates)
        {
            summaryBindingSource.DataSource = matterSummaryItems;
            invoiceAgedBindingSource.DataSource = invoiceAgedSummary;
            planBindingSource.DataSource = debtorPlans;
            rateSetBindingSource.DataSource = rateSets;
            costCentreBindingSource.DataSource = costCentres;
            invoiceTemplatesBindingSource.DataSource = invoiceTemplates;
        }

        private void summaryReportBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _presenter.PrintSummary();
        }

        private void preBillReportBarButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _presenter.PrintPreBillReport();
        }

        private void combinedLedgerBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _presenter.PrintCombinedLedgerReport();
        }

        #region Navigation Bar

        /// <summary>
        /// Toggles a group when its caption, not its expand button, is clicked. It refuses to
        /// collapse the only expanded group. For example, if only Budget is open, clicking its
        /// caption does nothing.
        /// </summary>
        private void navBarControl_Click(object sender, EventArgs e)
        {
            DevExpress.XtraNavBar.NavBarHitInfo hit = navBarControl.CalcHitInfo(navBarControl.PointToClient(Control.MousePosition));
            if (hit.InGroupCaption && !hit.InExpandButton)
            {
                int expandedGroupCount = navBarControl.Groups.Cast<DevExpress.XtraNavBar.NavBarGroup>().Where(nb => nb.Expanded).Count();

                if (hit.Group.Expanded && expandedGroupCount == 1)
                {
                    return;
                }
                else
                    hit.Group.Expanded = !hit.Group.Expanded;
            }
        }

        /// <summary>
        /// Collapses every other group when one expands, so the bar behaves as an accordion.
        /// </summary>
        private void navBarControl_GroupExpanded(object sender, DevExpress.XtraNavBar.NavBarGroupEventArgs e)
        {
            foreach (DevExpress.XtraNavBar.NavBarGroup group in navBarControl.Groups.Cast<DevExpress.XtraNavBar.NavBarGroup>())
            {
                if (e.Group != group)
                {
                    group.Expanded = false;
                }
            }
        }

        /// <summary>
        /// Each group gets the nav bar's client height minus 130, so a 559 pixel bar gives 429
        /// pixel groups.
        /// </summary>
        private void MatterFinancialSummaryView_Resize(object sender, EventArgs e)
        {
            foreach (DevExpress.XtraNavBar.NavBarGroup group in navBarControl.Groups.Cast<DevExpress.XtraNavBar.NavBarGroup>())
            {
                group.GroupClientHeight = navBarControl.ClientRectangle.Height - 130;
            }
        }

        #endregion

        /// <summary>
        /// These bindings use the default OnValidation update mode, so validating on popup close
        /// writes the chosen value to the matter right away.
        /// </summary>
        private void lookUpEdit_Closed(object sender, ClosedEventArgs e)
        {
            ((LookUpEdit)sender).DoValidate();
        }

        private void setLookUpEdit_Closed(object sender, ClosedEventArgs e)
        {
            this.setLookUpEdit.DoValidate();
        }

        /// <summary>
        /// The edit value is cast to long; a rate set ID of 0 does not reload the rate list.
        /// </summary>
        private void setLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (_rateDefinitionListView == null) return;

            long rateSetID = (long)setLookUpEdit.EditValue;
            if (rateSetID == 0) return;

            _rateDefinitionListView.SetRateSet(rateSetID);
        }

        /// <summary>
        /// The change is cancelled whenever the rate list reports that it cannot switch rate sets.
        /// </summary>
        private void setLookUpEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            if (_rateDefinitionListView == null) return;

            if (!_rateDefinitionListView.CanChangeRateSet())
                e.Cancel = true;
        }

        private void costCentreLookUpEdit_Closed(object sender, ClosedEventArgs e)
        {
            this.costCentreLookUpEdit.DoValidate();
        }

        private void billingRateSetLookUpEdit_Closed(object sender, ClosedEventArgs e)
        {
            this.billingRateSetLookUpEdit.DoValidate();
        }
    }
}
