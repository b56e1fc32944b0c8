/*
 * Shows payment slips in a DevExpress grid. Its presenter is injected and pointed back at the
 * view, then pushes each page of slips to OnUpdateData.
 */
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The cheque history of an account: the payment slips its presenter finds (number, date,
    /// memo, amount), a page at a time.
    /// </summary>
    [SmartPart]
    public class PrepareChequeHistoryView : BaseView
    {
        private PrepareChequeHistoryViewPresenter _presenter;
        private readonly GridControl slipGridControl = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView slipGridView = new GridView();

        public PrepareChequeHistoryView()
        {
            // The grid control and its view are created separately, so each is set to refer to the
            // other before the grid is shown.
            slipGridControl.MainView = slipGridView;
            slipGridView.GridControl = slipGridControl;
            Controls.Add(slipGridControl);
        }

        [CreateNew]
        public PrepareChequeHistoryViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public void OnUpdateData(IPagedList<UIPaymentSlip> paymentSlips)
        {
            // The paged list is bound as given, so each new page replaces everything the grid
            // showed.
            slipGridControl.DataSource = paymentSlips;
        }
    }
}
