/*
 * Builds the tab set for a matter's accounting workspace, overriding the base matter work item.
 * DoBuildUp reads every permission once at the start, then for each section wraps a view type in a
 * DemandAddPlaceholderControl, adds it to SmartParts and shows it in the shared workspace with tab
 * info that is also recorded in spinfos. Tabs are shown in a fixed order, each with ActivateTab
 * false so adding one does not switch to it. Financials and Disbursements are always added; the
 * rest depend on permissions, and the invoice tab's view type also depends on the Irish module
 * config.
 */
using LANBEREX.SmartClient.Infrastructure.CABDevExpress.SmartPartInfos;
using LANBEREX.SmartClient.Infrastructure.Library.UI.Workspaces;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Accounting.Interface.Security;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using IxmeVex.Accounting.Ireland.Interface.Services;

namespace IxmeVex.Accounting.Ireland.Client.WorkItems
{
    public class AccountingMatterWorkItem : LANBEREX.SmartClient.Accounting.WorkItems.AccountingMatterWorkItem
    {
        /// <summary>
        /// Kept from the constructor so DoBuildUp can show each placeholder in the same workspace
        /// that was handed to the base class.
        /// </summary>
        private IWorkspace workspace;
        /// <summary>
        /// Placeholders for each tab's view; they stay null until DoBuildUp creates them, and any
        /// gated by a permission stay null when it is not granted.
        /// </summary>
        private DemandAddPlaceholderControl matterFinancialSummaryView;
        private DemandAddPlaceholderControl workItemEntryListView;
        private DemandAddPlaceholderControl matterDisbursementView;
        private DemandAddPlaceholderControl matterBillingPlanView;
        private DemandAddPlaceholderControl matterInvoiceListView;
        private DemandAddPlaceholderControl creditNoteListView;
        private DemandAddPlaceholderControl chequeRequisitionViewHolder;
        private DemandAddPlaceholderControl consolidatedLedgerViewHolder;
        private DemandAddPlaceholderControl controlledMoneyView;

        /// <summary>
        /// Tab info for each shown placeholder, keyed by the placeholder instance; entries are set
        /// by indexer assignment inside each Show call, so a repeated key would overwrite rather
        /// than throw.
        /// </summary>
        private System.Collections.Generic.Dictionary<object, XtraTabSmartPartInfo> spinfos;

        /// <summary>
        /// Passes the workspace to the base work item and creates the empty spinfos map before
        /// DoBuildUp can add to it.
        /// </summary>
        public AccountingMatterWorkItem(IWorkspace workspace) : base(workspace)
        {
            this.workspace = workspace;
            spinfos = new System.Collections.Generic.Dictionary<object, XtraTabSmartPartInfo>();
        }

        /// <summary>
        /// Adds the matter tabs; the id argument is not used here, and only the financial summary
        /// gets an explicit id, its view's full type name.
        /// </summary>
        protected override void DoBuildUp(string id)
        {
            // All permission flags are read once before any tab is built, so every section decides
            // from the same snapshot; PostingPermission is created from a permission key string.
            bool invoiceGranted = new InvoicingPermission().IsGranted();
            // Office access is checked two ways: the OfficePosting posting permission, stored as
            // officeLedgerGranted, and the general permission with CanViewOfficeLedger set, stored
            // as officePostingGranted.
            bool officeLedgerGranted = new PostingPermission("P:Accounting.OfficePosting", false).IsGranted();
            bool officePostingGranted = new AccountingGeneralPermission() {CanViewOfficeLedger = true}.IsGranted();

            // Trust access uses the same two kinds of check, on TrustPosting and on
            // CanViewTrustLedger.
            bool trustLedgerGranted = new PostingPermission("P:Accounting.TrustPosting", false).IsGranted();
            bool trustPostingGranted = new AccountingGeneralPermission() {CanViewTrustLedger = true}.IsGranted();

            // The Controlled Money tab is gated on the InvestmentPosting posting permission alone.
            bool controlledMoneyGranted = new PostingPermission("P:Accounting.InvestmentPosting", false).IsGranted();

            bool chequeRequisitionGranted = new ChequeRequisitionPermission().IsGranted();
            bool workItemEntryListGranted = new WorkItemEntryPermission().IsGranted();

            #region Matter Financial

            // Registered under its view's full type name, unlike the other placeholders, which are
            // added without an id.
            SmartParts.Add(
                matterFinancialSummaryView =
                    new DemandAddPlaceholderControl(typeof(Views.MatterCoverView)), typeof (Views.MatterCoverView).FullName
                    );

            // Activate is called at build time rather than left to demand as with the other
            // placeholders, and its result becomes the placeholder's ActiveControl.
            matterFinancialSummaryView.ActiveControl = matterFinancialSummaryView.Activate();

            // Shown first of all the tabs, with Invoice_16 reused as its icon.
            workspace.Show(matterFinancialSummaryView, spinfos[matterFinancialSummaryView] = new XtraTabSmartPartInfo()
                                                                                         {
                                                                                             Title = "Financials",
                                                                                             ActivateTab = false,
                                                                                             Image =
                                                                                                 LANBEREX.Infrastructure.Resources.IconResources.
                                                                                                 Invoice_16
                                                                                         });

            #endregion
            #region Consolidated Ledger

            // Any one of the four office or trust flags is enough; for example, a user with only
            // CanViewTrustLedger still gets the Matter Ledger tab.
            if ((trustLedgerGranted || officeLedgerGranted) || (officePostingGranted || trustPostingGranted))
            {
                SmartParts.Add(
                    consolidatedLedgerViewHolder =
                        new DemandAddPlaceholderControl(typeof (Views.ConsolidatedMatterLedgerView))
                    );

                // When the view is created on demand, e.Data is cast to
                // ConsolidatedMatterLedgerView and given a fresh GUID as its Name, so each created
                // instance carries a distinct Name.
                consolidatedLedgerViewHolder.DemandActivated += (s, e) =>
                                                                    {
                                                                        ((Views.ConsolidatedMatterLedgerView)e.Data).Name =
                                                                            System.Guid.NewGuid().ToString();
                                                                    };

                // When shown, Matter Ledger sits right after Financials, so ledger access moves
                // every later tab along by one.
                workspace.Show(consolidatedLedgerViewHolder,
                               spinfos[consolidatedLedgerViewHolder] = new XtraTabSmartPartInfo()
                                                                           {
                                                                               Title = "Matter Ledger",
                                                                               ActivateTab = false,
                                                                               Image =
                                                                                   LANBEREX.Infrastructure.Resources.IconResources.
                                                                                   OfficeJournal_16
                                                                           });
            }


            #endregion
            #region Work Item Entries

            // The Work Items tab appears only with the work item entry permission.
            if (workItemEntryListGranted)
            {
                SmartParts.Add(
                    workItemEntryListView =
                        new DemandAddPlaceholderControl(typeof (LANBEREX.SmartClient.Accounting.Views.WorkItemEntryListView))
                    );

                workspace.Show(workItemEntryListView,
                               spinfos[workItemEntryListView] = new XtraTabSmartPartInfo()
                                                                    {
                                                                        Title = "Work Items",
                                                                        ActivateTab = false,
                                                                        Image =
                                                                            LANBEREX.Infrastructure.Resources.IconResources.
                                                                            WorkItemEntry_Finalise_16
                                                                    });
                workItemEntryListView.DemandActivated += (s, e) => { var view = (LANBEREX.SmartClient.Accounting.Views.WorkItemEntryListView)e.Data; };
            }

            #endregion
            #region Disbursements

            // Disbursements is added for every user, with no permission check.
            SmartParts.Add(
                matterDisbursementView =
                    new DemandAddPlaceholderControl(typeof(LANBEREX.SmartClient.Accounting.Views.MatterDisbursementView)));

            // Placed after any Work Items tab; with no optional permission granted, the tabs are
            // just Financials and Disbursements.
            workspace.Show(matterDisbursementView,
                           spinfos[matterDisbursementView] = new XtraTabSmartPartInfo()
                                                                 {
                                                                     Title = "Disbursements",
                                                                     ActivateTab = false,
                                                                     Image =
                                                                         LANBEREX.Infrastructure.Resources.IconResources.
                                                                         Disbursement_16
                                                                 });
            #endregion

            #region InvoiceListView, Billing Plan, CreditNote etc

            if (invoiceGranted)
            {
                // The module config is fetched from IIrishAccountingService only when invoicing is
                // granted, and here only to choose the invoice view type.
                IrelandAccountingConfig irelandAccountingConfig = Services.Get<IIrishAccountingService>().GetModuleConfig();

                System.Type invoiceViewType = typeof (LANBEREX.SmartClient.Accounting.Views.InvoiceListView);
                // With EnableBarristerMode on, the Ireland BarristerInvoiceListView replaces the
                // shared InvoiceListView; the tab title and icon stay the same.
                if (irelandAccountingConfig.EnableBarristerMode)
                {
                    invoiceViewType = typeof (IxmeVex.Accounting.Ireland.Client.Views.BarristerInvoiceListView);
                }

                // Whichever type was chosen above is the one this placeholder will create.
                SmartParts.Add(
                    matterInvoiceListView =
                        new DemandAddPlaceholderControl(invoiceViewType));

                workspace.Show(matterInvoiceListView,
                               spinfos[matterInvoiceListView] = new XtraTabSmartPartInfo()
                                                                    {
                                                                        Title = "Invoices",
                                                                        ActivateTab = false,
                                                                        Image =
                                                                            LANBEREX.Infrastructure.Resources.IconResources.
                                                                            Invoice_16
                                                                    });

                // Billing Plan and Credit Notes share the invoicing permission, so Invoices,
                // Billing Plan and Credit Notes appear together in that order or not at all.
                SmartParts.Add(
                    matterBillingPlanView =
                        new DemandAddPlaceholderControl(typeof (LANBEREX.SmartClient.Accounting.Views.MatterBillingPlanView)));

                workspace.Show(matterBillingPlanView,
                               spinfos[matterBillingPlanView] = new XtraTabSmartPartInfo()
                                                                    {
                                                                        Title = "Billing Plan",
                                                                        ActivateTab = false,
                                                                        Image =
                                                                            LANBEREX.Infrastructure.Resources.IconResources.
                                                                            Workflow_Check_16
                                                                    });

                SmartParts.Add(
                    creditNoteListView =
                        new DemandAddPlaceholderControl(typeof (LANBEREX.SmartClient.Accounting.Views.CreditNoteListView)));

                workspace.Show(creditNoteListView,
                               spinfos[creditNoteListView] = new XtraTabSmartPartInfo()
                                                                 {
                                                                     Title = "Credit Notes",
                                                                     ActivateTab = false,
                                                                     Image =
                                                                         LANBEREX.Infrastructure.Resources.IconResources.
                                                                         FileNotes_16
                                                                 });
            }

            #endregion
            #region Cheque Requisitions

            // Requisitions need the cheque requisition permission.
            if (chequeRequisitionGranted)
            {
                SmartParts.Add(
                    chequeRequisitionViewHolder =
                        new DemandAddPlaceholderControl(typeof (LANBEREX.SmartClient.Accounting.Views.ChequeRequisitionListView))
                    );

                // As with the ledger tab, each on-demand ChequeRequisitionListView is named with a
                // new GUID.
                chequeRequisitionViewHolder.DemandActivated += (s, e) =>
                                                                   {
                                                                       ((LANBEREX.SmartClient.Accounting.Views.
                                                                        ChequeRequisitionListView) e.Data).Name =
                                                                           System.Guid.NewGuid().ToString();
                                                                   };

                // Its icon comes from the accounting assembly's own resources rather than
                // IconResources.
                workspace.Show(chequeRequisitionViewHolder,
                               spinfos[chequeRequisitionViewHolder] = new XtraTabSmartPartInfo()
                                                                          {
                                                                              Title = "Requisitions",
                                                                              ActivateTab = false,
                                                                              Image =
                                                                                  LANBEREX.SmartClient.Accounting.Properties.Resources.
                                                                                  ChequeRequisition_Manage_16
                                                                          });
            }

            #endregion
            #region Controlled Money

            // Shown last, only with the investment posting permission; its title is a localized
            // resource string instead of a literal.
            if (controlledMoneyGranted)
            {
                SmartParts.Add(
                    controlledMoneyView =
                        new DemandAddPlaceholderControl(typeof (LANBEREX.SmartClient.Accounting.Views.MatterControlledMoneyView)));

                workspace.Show(controlledMoneyView,
                               spinfos[controlledMoneyView] = new XtraTabSmartPartInfo()
                                                                   {
                                                                       Title = SelbeRa.Accounting.Resources.
                                                                           UIResources.ControlledMonies,
                                                                       ActivateTab = false,
                                                                       Image =
                                                                           LANBEREX.Infrastructure.Resources.IconResources.
                                                                           ControlledMoney_16
                                                                   });
            }

            #endregion
        }
    }
}
