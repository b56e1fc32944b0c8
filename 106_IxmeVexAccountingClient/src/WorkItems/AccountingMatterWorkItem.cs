/*
 * Builds the tab set of a matter's accounting screen: DoBuildUp checks the user's permissions
 * once, then registers a placeholder for each view as a smart part and shows it in the workspace
 * as a tab. The financial summary and disbursement tabs are always added, while work items,
 * invoicing (billing plan and invoice list), requisitions, office ledger, trust ledger and
 * controlled monies each depend on a permission check. Each tab's XtraTabSmartPartInfo is also
 * stored in spinfos, keyed by its placeholder. Handlers on DemandActivated receive the real view
 * in the event data and prepare it, which is how the office and trust ledgers share one view type.
 */
using System;
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos;
using LANBEREX.SmartClient.Infrastructure.Library.UI.Workspaces;
using LANBEREX.Infrastructure.Resources;
using SelbeRa.Accounting.Resources;
using IxmeVex.Accounting.Client.Views;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.Security;

namespace IxmeVex.Accounting.Client.WorkItems
{
    public class AccountingMatterWorkItem : LANBEREX.SmartClient.Accounting.WorkItems.AccountingMatterWorkItem
    {
        /// <summary>
        /// The workspace passed to the constructor; DoBuildUp shows every tab through it.
        /// </summary>
        private Microsoft.Practices.CompositeUI.SmartParts.IWorkspace workspace;

        /// <summary>
        /// Placeholder fields are assigned in DoBuildUp as their tabs are added, so those behind a
        /// failed permission check remain null.
        /// </summary>
        private DemandAddPlaceholderControl matterCoverView;
        private DemandAddPlaceholderControl workItemEntryListView;
        private DemandAddPlaceholderControl matterFileNotesView;
        private DemandAddPlaceholderControl matterDisbursementView;
        private DemandAddPlaceholderControl matterBillingPlanView;
        private DemandAddPlaceholderControl matterInvoiceListView;
        private DemandAddPlaceholderControl chequeRequisitionViewHolder;
        private DemandAddPlaceholderControl officeLedgerViewHolder;
        private DemandAddPlaceholderControl trustLedgerViewHolder;
        private DemandAddPlaceholderControl controlledMoneyView;

        /// <summary>
        /// Records the tab info given to each placeholder; indexer assignment replaces any earlier
        /// entry for the same key rather than throwing.
        /// </summary>
        private Dictionary<object, XtraTabSmartPartInfo> spinfos;

		/// <summary>
		/// Creates spinfos here so the dictionary exists before DoBuildUp writes to it.
		/// </summary>
		public AccountingMatterWorkItem(Microsoft.Practices.CompositeUI.SmartParts.IWorkspace workspace)
			: base(workspace)
		{
			this.workspace = workspace;
            this.spinfos = new Dictionary<object, XtraTabSmartPartInfo>();
		}

        /// <summary>
        /// Reads all permissions before adding any tab. Each tab then follows the same steps:
        /// create the placeholder, add it to SmartParts, record its tab info in spinfos and show it
        /// with ActivateTab false, so none of these Show calls switches the visible tab.
        /// </summary>
        protected override void DoBuildUp(string id)
        {
            var invoicingPermission = new InvoicingPermission();
            var hasInvoicingPermission = invoicingPermission.IsGranted();

            // The office ledger tab is allowed by either this posting permission or the general
            // permission with CanViewOfficeLedger set; the two are combined with OR where the
            // office tab is built.
            var officePosting = new PostingPermission("P:Accounting.OfficePosting", false);
            var hasOfficePostingPermission = officePosting.IsGranted();
            var accountingGeneralOfficePermission = new AccountingGeneralPermission { CanViewOfficeLedger = true };
            var hasAccountingGeneralOfficePermission = accountingGeneralOfficePermission.IsGranted();

            var trustPosting = new PostingPermission("P:Accounting.TrustPosting", false);
            var hasTrustPostingPermission = trustPosting.IsGranted();
            // Same pairing for the trust ledger: trust posting or the general permission with
            // CanViewTrustLedger set.
            var accountingGeneralTrustPermission = new AccountingGeneralPermission { CanViewTrustLedger = true };
            var hasAccountingGeneralTrustPermission = accountingGeneralTrustPermission.IsGranted();

            var investmentPostingPermission = new PostingPermission("P:Accounting.InvestmentPosting", false);
            var hasInvestmentPosting = investmentPostingPermission.IsGranted();

            var chequeRequisitionPermission = new ChequeRequisitionPermission();
            var hasChequeRequisitionPermission = chequeRequisitionPermission.IsGranted();

            var workItemEntryPermission = new WorkItemEntryPermission();
            var hasWorkItemEntryPermission = workItemEntryPermission.IsGranted();

            // Added with no permission check, as is the disbursement tab below.
            base.SmartParts.Add(matterCoverView = new DemandAddPlaceholderControl(typeof(MatterCoverView)));
            workspace.Show(matterCoverView, spinfos[matterCoverView]
                = new XtraTabSmartPartInfo { Title = Resources.FinancialSummary, ActivateTab = false, Image = IconResources.Invoice_16 });
            if(hasWorkItemEntryPermission)
            { 
            base.SmartParts.Add(workItemEntryListView = new DemandAddPlaceholderControl(typeof(WorkItemEntryListView)));
            workspace.Show(workItemEntryListView, spinfos[workItemEntryListView]
                = new XtraTabSmartPartInfo { Title = Resources.WorkItems, ActivateTab = false, Image = IconResources.WorkItemEntry_Finalise_16 });
                workItemEntryListView.DemandActivated += (s, e) => { var control = (WorkItemEntryListView)e.Data; };
            }
            base.SmartParts.Add(matterDisbursementView = new DemandAddPlaceholderControl(typeof(MatterDisbursementView)));
            workspace.Show(matterDisbursementView, spinfos[matterDisbursementView]
                = new XtraTabSmartPartInfo { Title = Resources.Disbursements, ActivateTab = false, Image = IconResources.Disbursement_16 });
            // One invoicing permission gates both the billing plan and the invoice list tabs.
            if (hasInvoicingPermission)
            {
                base.SmartParts.Add(matterBillingPlanView = new DemandAddPlaceholderControl(typeof(MatterBillingPlanView)));
                workspace.Show(matterBillingPlanView, spinfos[matterBillingPlanView]
                    = new XtraTabSmartPartInfo { Title = "Billing Plan", ActivateTab = false, Image = IconResources.Workflow_Check_16 });
                base.SmartParts.Add(matterInvoiceListView = new DemandAddPlaceholderControl(typeof(InvoiceListView)));
                workspace.Show(matterInvoiceListView, spinfos[matterInvoiceListView]
                    = new XtraTabSmartPartInfo { Title = Resources.AccountingMatter_InvoiceList_Title, ActivateTab = false, Image = IconResources.Invoice_16 });
            }
            if (hasChequeRequisitionPermission)
            {
                base.SmartParts.Add(chequeRequisitionViewHolder = new DemandAddPlaceholderControl(typeof(ChequeRequisitionListView)));
                // Each activated requisition list gets a new GUID as its Name, so its name differs
                // from any other control's.
                chequeRequisitionViewHolder.DemandActivated += (s, e) => {
                    var control = (ChequeRequisitionListView)e.Data;
                    control.Name = Guid.NewGuid().ToString();
                };
                workspace.Show(chequeRequisitionViewHolder, spinfos[chequeRequisitionViewHolder]
                    = new XtraTabSmartPartInfo { Title = "Requisitions", ActivateTab = false, Image = LANBEREX.SmartClient.Accounting.Properties.Resources.ChequeRequisition_Manage_16 });
            }
            if (hasOfficePostingPermission || hasAccountingGeneralOfficePermission)
            {
                base.SmartParts.Add(officeLedgerViewHolder = new DemandAddPlaceholderControl(typeof(MatterOfficeLedgerView)));
                // The office and trust tabs use the same MatterOfficeLedgerView type;
                // SetContextMode with LedgerType.Office here and LedgerType.Trust in the trust
                // handler is what tells them apart, and the GUID names keep the two instances'
                // names distinct.
                officeLedgerViewHolder.DemandActivated += (s, e) => { var control = (MatterOfficeLedgerView)e.Data; control.Name = Guid.NewGuid().ToString(); control.SetContextMode(LedgerType.Office); };
                workspace.Show(officeLedgerViewHolder, spinfos[officeLedgerViewHolder]
                    = new XtraTabSmartPartInfo { Title = Resources.OfficeLedger, ActivateTab = false, Image = IconResources.OfficeJournal_16 });
            }
            if (hasTrustPostingPermission || hasAccountingGeneralTrustPermission)
            {
                base.SmartParts.Add(trustLedgerViewHolder = new DemandAddPlaceholderControl(typeof(MatterOfficeLedgerView)));
                trustLedgerViewHolder.DemandActivated += (s, e) => { var control = (MatterOfficeLedgerView)e.Data; control.Name = Guid.NewGuid().ToString(); control.SetContextMode(LedgerType.Trust); };
                workspace.Show(trustLedgerViewHolder, spinfos[trustLedgerViewHolder]
                    = new XtraTabSmartPartInfo { Title = Resources.TrustLedger, ActivateTab = false, Image = IconResources.TrustJournal_16 });
            }
            // Controlled monies appear only with investment posting permission; its title comes
            // from UIResources rather than Resources.
            if (hasInvestmentPosting)
            {
                base.SmartParts.Add(controlledMoneyView = new DemandAddPlaceholderControl(typeof(MatterControlledMoneyView)));
                workspace.Show(controlledMoneyView, spinfos[controlledMoneyView]
                    = new XtraTabSmartPartInfo { Title = UIResources.ControlledMonies, ActivateTab = false, Image = IconResources.ControlledMoney_16 });
            }
        }
    }
}
