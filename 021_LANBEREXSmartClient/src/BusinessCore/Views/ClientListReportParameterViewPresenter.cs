/*
 * Presenter that runs the client-list report. Search sends the criteria to the business-core
 * service, turns each returned row into a formatted client paired with its matters, and passes the
 * result and the criteria to the view.
 */
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Interface.Collections;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities.Report;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public class ClientListReportParameterViewPresenter : BaseBusinessCorePresenter<IClientListParameterReportView>
    {
        private IList<FormattedClient> clients;

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        
        public override void OnCloseView()
        {
            CloseView();
        }
        public void Search(ClientListReportCriteria criteria)
        {
            // The translator is looked up in the work item's services on each search.
            var translator = WorkItem.Services.Get<LANBEREX.Infrastructure.Interface.Services.IEntityTranslatorService>();
            // Each returned row's client is translated to the domain Client and wrapped. It is
            // paired with that row's matters, and ToArray makes the rows fixed before they reach
            // the view.
            var reportData =
                new LANBEREX.SmartClient.BusinessCore.BusinessEntities.Report.FormattedClientReportData
                    {
                        Clients =
                            BusinessCoreService.GetClientListReportData(criteria).Clients.Select(
                                c =>
                                new FormattedClientListReportRow(
                                    new FormattedClient(translator.Translate<LANBEREX.Infrastructure.Domain.Client>(c.Client)),
                                    c.Matters)).ToArray(),
                    };
            // The criteria go along with the data so the view can tell which options produced it.
            View.LoadReportData(reportData, criteria);
        }

        public void Reload()
        {
            FindByCriteria(null);
        }

        private void FindByCriteria(LANBEREX.WebService.ServiceContracts.DataTypes.ClientSearchCriteria criteria)
        {
        }


    }
}
