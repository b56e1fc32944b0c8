/*
 * Grid view of per-operation call statistics. Its presenter is injected through the Present setter
 * and is asked to load data when the view loads. The presenter pushes each report into the grid
 * through UpdateData. The Auto Refresh check button starts and stops the presenter's background
 * polling.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;

namespace SelbeRa.Management.Client.Views {
    [SmartPart]
    public partial class OperationsListView: BaseView {
        //Private
        private OperationsListViewPresenter _presenter;

        public OperationsListView() {
            InitializeComponent();
        }

        [CreateNew]
        public OperationsListViewPresenter Present {
            set {
                this._presenter = value;
                // Links the presenter back to this view so it can call UpdateData.
                this._presenter.View = this;
            }
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);

            // initialize the presenter
            _presenter.OnViewReady();
            // show the ribbon as our own ("Contextual Main Menu")
            _presenter.WorkItem.UIExtensionSites["ContextualMainMenu"].Add(this.ribbonPage1);
        }

        protected override void OnClosing(CancelEventArgs e) {
        }

        public void UpdateData(ServiceCallReportData report) {

            // The grid's whole data source is replaced by each new report's operations.
            this.userBindingSource.DataSource = report.Operations;
        }

        private void refreshBarButtonItem_DownChanged(object sender, ItemClickEventArgs e) {
            if (this.refreshBarButtonItem.Down) {
                this._presenter.StartMonitor();
            } else {
                this._presenter.StopMonitor();
            }
        }
    }
}
