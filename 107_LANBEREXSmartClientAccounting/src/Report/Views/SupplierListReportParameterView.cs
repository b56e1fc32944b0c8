/*
 * Builds a supplier search from a keywords box and a show-deleted box, with no journal or period
 * rows.
 */
using DevExpress.XtraEditors;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views.Reports
{
    /// <summary>The supplier list report's parameters: the suppliers' keywords, deleted ones or not.</summary>
    [SmartPart]
    public class SupplierListReportParameterView : ReportParametersPanel
    {
        private readonly TextEdit keywordsTextEdit;
        private readonly CheckEdit showDeletedCheckEdit;

        public SupplierListReportParameterView() : base(false, null, false, false)
        {
            keywordsTextEdit = AddRow("Keywords", new TextEdit());
            showDeletedCheckEdit = AddRow("", new CheckEdit { Text = "Show Deleted" });
        }

        public SupplierSearchCriteria GetCriteria()
        {
            return new SupplierSearchCriteria
            {
                QuickSearchText = string.IsNullOrWhiteSpace(keywordsTextEdit.Text) ? null : keywordsTextEdit.Text.Trim(),
                ShowDeleted = showDeletedCheckEdit.Checked
            };
        }
    }
}
