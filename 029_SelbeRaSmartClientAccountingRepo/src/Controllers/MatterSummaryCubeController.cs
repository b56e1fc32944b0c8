/*
 * Feeds the matter summary cube. It supplies the cube's name and display name, and returns the
 * parameter view's criteria as a JSON string through GetCubeCriteria.
 */
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain.DataTypes;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.Views;
using Common.Logging;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;
using Newtonsoft.Json;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class MatterSummaryCubeController : CubeReportControllerBase
    {
        private static readonly ILog Log = LogManager.GetLogger<MatterSummaryCubeController>();

        private MatterSummaryCubeParameterView _view;
        private MatterSummaryCubeCriteria      _criteria;

        public override object ParameterView
        {
            get
            {
                if (_view == null)
                {
                    // Constructed directly and then added to the work item's smart parts, rather
                    // than created through AddNew; later reads reuse the same instance.
                    _view = new MatterSummaryCubeParameterView();

                    this.WorkItem.SmartParts.Add(_view);
                }

                return _view;
            }
        }

        /// <summary>
        /// Stores the view's criteria only when the view exists and validates; otherwise the
        /// previous value stays.
        /// </summary>
        public override bool PrepareCriteria(ReportContext context)
        {
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }

            return false;
        }

        protected override string CubeName => "MatterSummary";

        protected override string DisplayName => "Matter Summary";

        protected override string Description => "";

        /// <summary>
        /// Serializes whatever PrepareCriteria last stored. Before any successful call _criteria is
        /// null, and the JSON is the literal null.
        /// </summary>
        protected override string GetCubeCriteria()
        {
            return JsonConvert.SerializeObject(_criteria);
        }

    }
}
