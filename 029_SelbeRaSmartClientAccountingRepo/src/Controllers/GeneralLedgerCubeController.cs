/*
 * Supplies parameters for the general ledger cube to the cube reporting base class. The parameter
 * form is created on first access and added to the work item. PrepareCriteria copies validated
 * input from the form into the criteria field. GetCubeCriteria turns those criteria into a JSON
 * string for the base class, alongside the fixed cube name and display text.
 */
using System;
using System.Windows.Forms;
using Common.Logging;
using DevExpress.XtraPivotGrid;
using Newtonsoft.Json;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Report.Views;
using LANBEREX.SmartClient.BusinessCore;
using DevExpress.XtraPrinting;
using Microsoft.Practices.CompositeUI.UIElements;
using DevExpress.XtraBars;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface.Properties;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.Accounting.Interface.Constants;
namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class GeneralLedgerCubeController : CubeReportControllerBase
    {
        private GeneralLedgerCubeParameterView _view;

        private GeneralLedgerCubeCriteria _criteria;
        private static readonly ILog Log = LogManager.GetLogger<GeneralLedgerCubeController>();

        public override object ParameterView
        {
            get
            {
                if (_view == null)
                {
                    // Created directly and then registered with the work item's smart parts, only
                    // on the first read; later reads return the same form.
                    _view = new GeneralLedgerCubeParameterView();
                    WorkItem.SmartParts.Add(_view);
                }
                return _view;
            }
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // Returns false and keeps the previous criteria when the form is missing or fails
            // child validation.
            if ((_view != null) && (_view.ValidateChildren()))
            {
                _criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        protected override String CubeName
        {
            // This is the fixed cube key given to the base class; DisplayName is the separate
            // human-readable label.
            get { return "GeneralLedger"; }
        }

        protected override String DisplayName
        {
            get { return "General Ledger Cube"; }
        }

        protected override String Description
        {
            get { return ""; }
        }

        /// <summary>
        /// Serialized with Newtonsoft default settings. Until PrepareCriteria succeeds, the
        /// criteria field is null and the result is the JSON text null.
        /// </summary>
        protected override String GetCubeCriteria()
        {
            return JsonConvert.SerializeObject(_criteria);
        }
    }
}
