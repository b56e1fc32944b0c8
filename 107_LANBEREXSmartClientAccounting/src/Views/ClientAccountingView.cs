/*
 * Shows two grids for one client: matter amount summaries filling the view, and invoice name/value
 * summaries in a strip below. SetContextClient records the client and asks the presenter to load
 * the summary, but only for a non-null client with a nonzero ID. The presenter answers through
 * OnUpdateData, which binds the two lists. Commit repeats SetContextClient with the stored client,
 * so it reloads the same data.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// A client's financial summary tab (written from its work item and presenter): the matter
    /// balances and the aged debtors of the client its work item publishes, loaded when the client
    /// is set and again after the client is saved.
    /// </summary>
    [SmartPart]
    public class ClientAccountingView : BaseView, IClientAccountingView
    {
        private ClientAccountingViewPresenter _presenter;
        /// <summary>
        /// Kept so that Commit can request the same client's summary again.
        /// </summary>
        private FormattedClient client;
        private readonly GridControl matterSummaryGridControl = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView matterSummaryGridView = new GridView();
        private readonly GridControl invoiceSummaryGridControl = new GridControl { Dock = DockStyle.Bottom, Height = 150 };
        private readonly GridView invoiceSummaryGridView = new GridView();

        public ClientAccountingView()
        {
            matterSummaryGridControl.MainView = matterSummaryGridView;
            matterSummaryGridView.GridControl = matterSummaryGridControl;
            invoiceSummaryGridControl.MainView = invoiceSummaryGridView;
            invoiceSummaryGridView.GridControl = invoiceSummaryGridControl;
            Controls.Add(matterSummaryGridControl);
            // The bottom strip is added after the fill grid, so it is docked first and the fill
            // grid takes the space above it.
            Controls.Add(invoiceSummaryGridControl);
        }

        [CreateNew]
        public ClientAccountingViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public void SetContextClient(FormattedClient client)
        {
            this.client = client;
            // A null client or one with ID 0 triggers no load, and the grids are left as they are.
            if (client != null && client.ClientID != 0)
            {
                _presenter.LoadClientSummary();
            }
        }

        public void Commit()
        {
            SetContextClient(client);
        }

        public void OnUpdateData(IList<AmountSummaryItem> matterSummaryItems, IList<NameValuePair> invoiceSummaryItems,
            IList<UICostCentre> costCentres, IList<UIDebtorPlan> debtorPlans,
            IList<UIRateSet> rateSets, IList<ReportVariationInfo> invoiceTemplates, IList<UILabel> labels,
            IList<LANBEREX.Infrastructure.Domain.AutoBillingSchedule> autoBillingSchedules)
        {
            // Matter summaries go to the upper grid and invoice summaries to the lower one.
            matterSummaryGridControl.DataSource = matterSummaryItems;
            invoiceSummaryGridControl.DataSource = invoiceSummaryItems;
        }
    }
}
