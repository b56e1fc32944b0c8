/*
 * Configures the fee analysis cube for the cube base controller. It supplies the cube name and
 * window title, and it turns the criteria from its parameter view into JSON for MakeCube.
 * PrepareCriteria has to succeed before the base class's Execute calls GetCubeCriteria.
 */
using System.Windows.Forms;
using Common.Logging;
using Newtonsoft.Json;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Report.Views;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    /// <summary>
    /// Controller for the fee analysis cube.
    /// </summary>
    public class FeeAnalysisCubeController : CubeReportControllerBase
    {
        static readonly ILog Log =
            LogManager.GetLogger<FeeAnalysisCubeController>();

        private FeeAnalysisCubeParameterView _view;
        private FeeAnalysisCubeCriteria _criteria;

        #region Properties

        /// <summary>
        /// The view is built directly and then registered with the work item on the first read
        /// only; later reads return that same instance.
        /// </summary>
        public override object ParameterView
        {
            get
            {
                if (_view == null)
                {
                    _view = new FeeAnalysisCubeParameterView();
                    WorkItem.SmartParts.Add(_view);
                }
                return _view;
            }
        }

        #endregion

        #region Overrides

        public override bool PrepareCriteria(ReportContext context)
        {
            // Returns false if the view was never shown or fails validation; the criteria from the
            // previous run are then kept.
            if (_view != null && _view.ValidateChildren())
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        #endregion
    
        /// <summary>
        /// The base class passes this to MakeCube and sets it as the view's cube name.
        /// </summary>
        protected override string CubeName
        {
            get { return "FeeAnalysis"; }
        }

        /// <summary>
        /// The base class uses this as the analysis window's title.
        /// </summary>
        protected override string DisplayName
        {
            get { return "Fee Analysis"; }
        }

        protected override string Description
        {
            get { return ""; }
        }

        /// <summary>
        /// Serialized with Newtonsoft JSON; if PrepareCriteria never succeeded, _criteria is null
        /// and the string sent is "null".
        /// </summary>
        protected override string GetCubeCriteria()
        {
            return JsonConvert.SerializeObject(_criteria);
        }
    }
}
