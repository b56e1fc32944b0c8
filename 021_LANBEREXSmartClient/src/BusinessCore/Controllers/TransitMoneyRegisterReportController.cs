/*
 * Builds the transit money register report. Execute loads every matching transit money record in
 * one call, then resolves the division, client and matter IDs in the criteria to display text with
 * extra service calls. It also formats the date ranges and wraps each record as a report row.
 * DisplayReport only binds that prepared data, so PrepareCriteria and Execute must run first, and
 * ConstructReport must have created the report.
 */
using System.Linq;
using LANBEREX.SmartClient.BusinessCore.Constants;
using SelbeRa.Client.BusinessCore.Reports;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts.DataTypes.BusinessCore;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.SmartClient.BusinessCore.Controllers
{
    public class TransitMoneyRegisterReportController : XtraReportController
    {
        TransitMoneyRegisterReportParameterView _view;
        TransitMoneyRegisterReport _report;

        TransitMoneySearchCriteria _criteria;
        TransitMoneyRegisterReportData _reportData;

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }
        [ServiceDependency]
        public IEntityTranslatorService ET { get; set; }

        public override object ParameterView
        {
            get
            {
                if (_view == null)
                {
                    // Created once and added to the work item's smart parts; later calls return
                    // it.
                    _view = WorkItem.SmartParts.AddNew<TransitMoneyRegisterReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<TransitMoneyRegisterReport>(ReportNames.TransitMoneyListReport, context);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // Returns false without changing _criteria if the view was never shown or fails
            // validation.
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            // Page 0 with int.MaxValue as page size fetches every match at once, so the register
            // is not truncated.
            PagedList<TransitMoneySimpleAggregate> transitMoneyDocs = BusinessCoreService.FindTransitMoney(_criteria, new PageInfo(0, int.MaxValue));

            // A set DivisionID loads all divisions and takes the matching name, giving null if
            // none matches; unset gives "All divisions". The client search includes inactive
            // clients and uses the first of up to ten results and its FullName. Matter shows
            // MatterNumber. An unset client or matter gives an empty string, while an unset date
            // range gives null.
            _reportData = new TransitMoneyRegisterReportData()
            {
                ShowDispatched = _criteria.ShowDispatched,
                Division = _criteria.DivisionID != null ? BusinessCoreService.FindDivisions(null).Where(div => div.DivisionID == _criteria.DivisionID).Select(div => div.DivisionName).FirstOrDefault() : "All divisions",
                DispatchedOnFilter = _criteria.DispatchedOn != null ? string.Format("{0:d} and {1:d}", _criteria.DispatchedOn.Value.Min, _criteria.DispatchedOn.Value.Max) : null,
                ReceivedOnFilter = _criteria.ReceivedOn != null ? string.Format("{0:d} and {1:d}", _criteria.ReceivedOn.Value.Min, _criteria.ReceivedOn.Value.Max) : null,
                ChequeDateFilter = _criteria.ChequeDate != null ? string.Format("{0:d} and {1:d}", _criteria.ChequeDate.Value.Min, _criteria.ChequeDate.Value.Max) : null,
                DocumentDateFilter = _criteria.DocumentDate != null ? string.Format("{0:d} and {1:d}", _criteria.DocumentDate.Value.Min, _criteria.DocumentDate.Value.Max) : null,
                DocumentNameContains = _criteria.DocumentName,
                PacketNumber = _criteria.PacketNumber,
                ClientName = (_criteria.ClientID != null) ? ET.Translate<Client>(BusinessCoreService.FindClientsByCriteria(new ClientSearchCriteria
                {
                    ClientID = _criteria.ClientID,

                    ShowInactive = true
                }, new PageInfo(0, 10)).FirstOrDefault()).Entity.FullName : string.Empty,

                MatterName = (_criteria.MatterID != null) ? ET.Translate<Matter>
                (BusinessCoreService.FindMattersByCriteriaSet(new MatterSearchCriteria
                {
                    MatterID = _criteria.MatterID
                }, new PageInfo(0, 10)).Results.FirstOrDefault()).MatterNumber : string.Empty,

                Documents = transitMoneyDocs.Select(sc =>
                {
                    // Client and Matter are translated onto the document itself, changing the
                    // service objects in place; the document type is left as stored.
                    sc.Document.Client = sc.Client != null ? ET.Translate<Client>(sc.Client) : null;
                    sc.Document.Matter = sc.Matter != null ? ET.Translate<Matter>(sc.Matter) : null;
                    // Packet fields come from the aggregate, not the document. ToList makes all
                    // translation happen within Execute.
                    return new UITransitMoney(sc.Document)
                    {
                        PacketNumber = sc.PacketNumber,
                        PacketName = sc.PacketName,
                        PacketLocation = sc.PacketLocation
                    };
                }).ToList()
            };
        }

        public override void DisplayReport(ReportContext context)
        {
            // Binds the data gathered in Execute and then builds the document, so Execute must
            // have completed first.
            _report.SetData(_reportData);
            _report.CreateDocument();
        }

        public override object Report
        {
            get { return _report; }
        }
    }
}
