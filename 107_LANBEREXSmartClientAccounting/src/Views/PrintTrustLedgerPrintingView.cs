/*
 * Shows the statement printing options: a mark-as-issued box, a show-reversals box and a statement
 * template picker. On first load it fetches the trust ledger statement variations from the report
 * registry on a background task. It drops the "Global" variation, puts a standard entry keyed by
 * the empty-Guid string first and selects it. GetOptions reads the controls back into a
 * PrintTrustLedgerPrintingOptions, and SetPrintTrustLedgerPrintingOptions presets the two check
 * boxes.
 */
using System;
using System.ComponentModel;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Windows.Forms;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class PrintTrustLedgerPrintingView : BaseView
    {
        /// <summary>
        /// The CompositeUI container sets ServiceDependency properties when it builds the view. Of
        /// these three, only ReportRegistry is read in this class.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }
        [ServiceDependency]
        public IReportRegistryService ReportRegistry { get; set; }

        public PrintTrustLedgerPrintingView()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // When HasLoaded is already true, the method returns before base.OnLoad and the
            // template fetch, so neither runs again.
            if (HasLoaded)
                return;
            base.OnLoad(e);

            this.LoadStatementTemplates();

            return;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public PrintTrustLedgerPrintingOptions GetOptions()
        {
            // A null or non-string edit value becomes an empty string, while the standard entry
            // yields the empty-Guid string.
            return new PrintTrustLedgerPrintingOptions
            {
                MarkAsIssued = markAsIssuedCheckEdit.Checked,
                ShowReversals = includeReversalsCheckEdit.Checked,
                StatementTemplateID = this.templateLookUpEdit.EditValue as string ?? ""
            };
        }

        public void SetPrintTrustLedgerPrintingOptions(bool markStatementAsIssued, bool showReversals)
        {
            markAsIssuedCheckEdit.Checked = markStatementAsIssued;
            includeReversalsCheckEdit.Checked = showReversals;
        }

        /// <summary>
        /// Because this is async void, OnLoad does not wait for it. Until the fetch completes, the
        /// picker has no rows and GetOptions gives an empty template ID.
        /// </summary>
        private async void LoadStatementTemplates()
        {
            IList<ReportVariationInfo> reportVariations = null;

            try
            {
                // FindReports runs on a worker thread, and after the await the code resumes on the
                // captured UI context, where the binding source can be set. Only variations named
                // exactly "Global" are removed.
                reportVariations = (await Task.Run(() => ReportRegistry.FindReports("report://Accounting/TrustLedgerStatement"))).Where(sv => sv.Variation != "Global").Select(ri => new ReportVariationInfo("report://Accounting/TrustLedgerStatement")
                {
                    Name = ri.DisplayName,
                    Variation = ri.Variation,
                    Description = ri.Description
                }).ToList();
            }
            catch (Exception)
            {
                // When the registry cannot be reached, only the standard entry is offered.
                reportVariations = new List<ReportVariationInfo>();
            }
            // Runs after either the success or the failure path, so the list always holds at least
            // this entry at index 0.
            reportVariations.Insert(0, new ReportVariationInfo("report://Accounting/TrustLedgerStatement") { Name = "Standard Template", Variation = Guid.Empty.ToString() });

            this.templatesBindingSource.DataSource = reportVariations;

            // This matches the standard entry through the picker's ValueMember "Variation", so it
            // is selected by default.
            this.templateLookUpEdit.EditValue = Guid.Empty.ToString();
        }
    }

    public class PrintTrustLedgerPrintingOptions
    {
        public bool MarkAsIssued { get; set; }
        public bool ShowReversals { get; set; }
        public string StatementTemplateID { get; set; }
    }
}
