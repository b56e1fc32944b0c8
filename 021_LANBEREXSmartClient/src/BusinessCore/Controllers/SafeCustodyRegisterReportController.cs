/*
 * Builds the safe custody register, printed with the paper document list report layout. Execute
 * loads every matching safe custody record and a set of property values, which it turns into a
 * lookup from stored code to display name. It then converts the criteria into readable filter text
 * and each record into a formatted document row. getDocumentTypeDescription reads that lookup, so
 * the lookup must be filled before any row or filter text is produced.
 */
using System;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts.DataTypes.BusinessCore;
using Microsoft.Practices.CompositeUI;
using SelbeRa.Client.BusinessCore.Reports;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;
using SelbeRa.Client.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.SmartClient.BusinessCore.Controllers
{
    public class SafeCustodyRegisterReportController : XtraReportController
    {
        SafeCustodyRegisterReportParameterView _view;
        PaperDocumentListReport _report;

        SafeCustodySearchCriteria _criteria;
        DocumentRegisterReportData _reportData;
        /// <summary>
        /// Maps a property value's StringValue to its Name; one code may carry several names, and
        /// it is rebuilt on every Execute.
        /// </summary>
        ILookup<string, string> propertyValues;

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
                    // Created once and added to the work item's smart parts, so repeated access
                    // returns the same view.
                    _view = WorkItem.SmartParts.AddNew<SafeCustodyRegisterReportParameterView>();
                }
                return _view;
            }
        }

        public override void ConstructReport(ReportContext context)
        {
            _report = ConstructReport<PaperDocumentListReport>(ReportNames.PaperDocumentListReport, context);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // Leaves _criteria unchanged and returns false if the view is missing or fails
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
            // Page 0 with int.MaxValue as page size requests all matching records in one call, so
            // the register is not cut to a page.
            var documents = BusinessCoreService.FindSafeCustody(_criteria, new PageInfo(0, int.MaxValue));
            var propertyValueAggregates = BusinessCoreService.FindPropertyValues(30L);
            // Must be assigned before _reportData is built, because both the filter text and every
            // row call getDocumentTypeDescription.
            propertyValues =
                propertyValueAggregates.Select(a => ET.Translate<PropertyValue>(a))
                    .ToLookup(v => v.Value.StringValue, v => v.Name);
            // Each set date range becomes its Min and Max in short date form joined by "and", and
            // an unset range stays null. The document type shows "Any" only when the description
            // lookup returns null.
            _reportData = new DocumentRegisterReportData()
            {
                DocumentType = getDocumentTypeDescription(_criteria.DocumentType) ?? "Any",
                ShowDispatched = _criteria.ShowDispatched,
                DispatchedOnFilter = _criteria.DispatchedOn != null ? string.Format("{0:d} and {1:d}", _criteria.DispatchedOn.Value.Min, _criteria.DispatchedOn.Value.Max) : null,
                ReceivedOnFilter = _criteria.ReceivedOn != null ? string.Format("{0:d} and {1:d}", _criteria.ReceivedOn.Value.Min, _criteria.ReceivedOn.Value.Max) : null,
                DocumentDateFilter = _criteria.DocumentDate != null ? string.Format("{0:d} and {1:d}", _criteria.DocumentDate.Value.Min, _criteria.DocumentDate.Value.Max) : null,
                ReviewDateFilter = _criteria.ReviewDate != null ? string.Format("{0:d} and {1:d}", _criteria.ReviewDate.Value.Min, _criteria.ReviewDate.Value.Max) : null,
                DocumentNameContains = _criteria.DocumentName,
                PacketNumber = _criteria.PacketNumber,
                Documents = documents.Select(sc =>
                {
                    // Overwrites the record's type code with its description, changing the service
                    // objects in place. The ToList below makes this happen inside Execute rather
                    // than when the report enumerates rows.
                    sc.Document.DocumentType = getDocumentTypeDescription(sc.Document.DocumentType);
                    sc.Document.Client = sc.Client != null ? ET.Translate<Client>(sc.Client) : null;
                    sc.Document.Matter = sc.Matter != null ? ET.Translate<Matter>(sc.Matter) : null;
                    return new FormattedPaperDocument(sc.Document)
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
            _report.SetData(_reportData);
            _report.CreateDocument();
        }

        public override object Report
        {
            get { return _report; }
        }

        /// <summary>
        /// Returns the first name listed for a known code, so a code with names "Deed" and "Will"
        /// gives "Deed". An unknown code comes back unchanged, and null results only from a null
        /// input with no entry.
        /// </summary>
        private string getDocumentTypeDescription(string Value)
        {
            string value = null;
            if (propertyValues != null && propertyValues.Contains(Value))
            {
                value = propertyValues[Value].First().ToString();
            }

            return value != null ? value : Value;
        }
    }
}
