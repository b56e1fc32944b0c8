/*
 * Menu command, visible only when the model cache returns at least one model, that passes
 * new-report creation with its optional category to the reports UI factory.
 */
using CMS.Business.DataDriven;
using CMS.Business.Reports;
using CMS.Business.Localisation;
using CMS.Ui.MenuCommands;
using System;
namespace CMS.Ui.Reports.MenuCommands
{
    public class NewReportMenuCommand : CMSMenuCommand
    {
        readonly string category = string.Empty;
        public NewReportMenuCommand()
        {
            Text = Local.Instance.GetText(1100000);
            Visible = DDMdlCache.Instance.GetModels(true).Count != 0;
        }

        public NewReportMenuCommand(string category)
            : this()
        {
            this.category = category;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // The category is empty when the parameterless constructor was used.
            ReportsUtil.Instance.ReportUiFactory.NewReport(category); 
        }
    }
}
