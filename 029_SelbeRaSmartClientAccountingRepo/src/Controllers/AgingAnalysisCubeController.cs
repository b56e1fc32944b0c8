/*
 * Supplies the aging analysis cube report with its parameter view and criteria. The view is
 * created on first read and registered with the work item's smart parts. PrepareCriteria validates
 * it and stores its criteria, which GetCubeCriteria serializes to JSON for the base class.
 * GetCubeCriteria reads whatever PrepareCriteria last stored.
 */
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Report.Views;
using Common.Logging;
using Microsoft.Practices.CompositeUI.Collections;
using Newtonsoft.Json;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class AgingAnalysisCubeController : CubeReportControllerBase
    {
        #region Private Fields

        AgingAnalysisCubeParameterView _view;
        AgingAnalysisCubeCriteria _criteria;

        static ILog Log = LogManager.GetLogger<AgingAnalysisCubeController>();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the parameter view.
        /// </summary>
        /// <value>
        /// The parameter view.
        /// </value>
        public override object ParameterView
        {
            get
            {
                if (_view == null)
                {
                    // The one instance kept in _view is returned by every later read, so the view
                    // is added to SmartParts only once.
                    _view = new AgingAnalysisCubeParameterView();
                    WorkItem.SmartParts.Add(_view);
                }

                return _view;
            }
        }

        #endregion

        #region Public functions

        /// <summary>
        /// Prepares the criteria.
        /// </summary>
        public override bool PrepareCriteria(ReportContext context)
        {
            // A null view means ParameterView was never read; the method then returns false and
            // leaves earlier criteria in place.
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        #endregion

        #region Protected functions

        protected override string CubeName
        {
            get { return "AgingAnalysis"; }
        }

        protected override string DisplayName
        {
            get { return "Aging Analysis"; }
        }

        protected override string Description
        {
            get { return ""; }
        }

        protected override string GetCubeCriteria()
        {
            // Uses Json.NET default settings; null _criteria produces the text null.
            return JsonConvert.SerializeObject(_criteria);
        }

        #endregion
    }
}
