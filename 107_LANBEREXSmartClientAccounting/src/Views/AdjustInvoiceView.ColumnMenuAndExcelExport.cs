/*
 * Tailors the invoice item grid's column header menu, exports the grid's data rows to an Excel
 * workbook through Aspose.Cells, switches the adjustment mode between employee and bill-to-limit,
 * and disposes the view's presenter and components. The menu and export handlers both read
 * mainInvoiceItemGridView. The combo box handler sets _adjustByEmployee, which other parts of this
 * partial class can read.
 */
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using DevExpress.Data;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using System.Linq;
using LANBEREX.SmartClient.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.SmartParts;
using Aspose.Cells;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class AdjustInvoiceView : WizardPageView, IAdjustInvoiceView
    {
        private void mainInvoiceItemGridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Only the column header menu is changed; other grid menus are left as the grid builds
            // them.
            if (e.MenuType == GridMenuType.Column)
            {
                // Items are found by their displayed caption, so an item whose caption differs is
                // not found and stays as it is.
                DXMenuItem localmenu = e.Menu.Items.FirstOrDefault(m => m.Caption == "Show Group By Box");
                if (localmenu != null)
                    localmenu.Visible = false;
                // A right-click on a header area with no column returns here, so the per-column
                // items are left alone.
                if (e.HitInfo.Column == null)
                    return;
                // Only the column captioned "Type" can be grouped by, and it cannot be hidden;
                // every other column can be hidden but not grouped by.
                if (e.HitInfo.Column.Caption == "Type")
                {
                    DXMenuItem localmenu1 = e.Menu.Items.FirstOrDefault(m => m.Caption == "Group By This Column");
                    if (localmenu1 != null)
                        localmenu1.Visible = true;
                    DXMenuItem localmenu2 = e.Menu.Items.FirstOrDefault(m => m.Caption == "Hide This Column");
                    if (localmenu2 != null)
                        localmenu2.Visible = false;
                }
                else
                {
                    DXMenuItem localmenu1 = e.Menu.Items.FirstOrDefault(m => m.Caption == "Group By This Column");
                    if (localmenu1 != null)
                        localmenu1.Visible = false;
                    DXMenuItem localmenu2 = e.Menu.Items.FirstOrDefault(m => m.Caption == "Hide This Column");
                    if (localmenu2 != null)
                        localmenu2.Visible = true;
                }
            }
        }
        private void exportAsExcel_ItemClick(object sender, ItemClickEventArgs e)
        {
            // With no data rows, nothing is built and no dialog opens.
            if (mainInvoiceItemGridView.DataRowCount == 0)
                return;
            License license = new License();
            // The license file is loaded from the folder of the executing assembly.
            license.SetLicense(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Aspose.Cells.lic");

            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets[0];

            // Row 0 holds the headers, and grid row r goes to sheet row r + 1; for example, 3
            // columns and 2 rows fill cells A1:C3.
            for (int c = 0; c < mainInvoiceItemGridView.Columns.Count; c++)
            {
                GridColumn gridColumn = mainInvoiceItemGridView.Columns[c];
                // A blank caption falls back to the field name, so each header cell has text.
                worksheet.Cells[0, c].Value = (string.IsNullOrWhiteSpace(gridColumn.Caption) ? gridColumn.FieldName : gridColumn.Caption);
                Aspose.Cells.Style style = workbook.CreateStyle();
                StyleFlag flag = new StyleFlag();
                flag.NumberFormat = true;
                // Date columns get one number format, and fields whose name contains "Price" or
                // "Total", or is exactly "Tax", get another.
                if (gridColumn.ColumnType == typeof(DateTime) || gridColumn.ColumnType == typeof(DateTime?))
                {
                    style.Number = 14;
                }
                else if (gridColumn.FieldName.Contains("Price") || gridColumn.FieldName.Contains("Total") || gridColumn.FieldName == "Tax")
                {
                    style.Number = 4;
                }

                // The flag limits ApplyStyle to the number format across the whole column, header
                // cell included.
                worksheet.Cells.Columns[c].ApplyStyle(style, flag);

                for (int r = 0; r < mainInvoiceItemGridView.DataRowCount; r++)
                {
                    // Raw cell values are copied, not their displayed text.
                    object val = mainInvoiceItemGridView.GetRowCellValue(r, gridColumn);
                    worksheet.Cells[r + 1, c].Value = val;
                }
            }
            worksheet.AutoFitColumns();
            worksheet.AutoFitRows();
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            // The default name uses dashes in the date and time because colons and slashes cannot
            // appear in file names.
            saveFileDialog.FileName = string.Format("Invoice {0:dd-MM-yyyy hh-mm}.xlsx", DateTime.Now);
            saveFileDialog.Filter = "Excel Files | *.xlsx";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                workbook.Save(saveFileDialog.FileName, SaveFormat.Xlsx);
                // After saving, the shell opens the file; if the dialog is cancelled, the workbook
                // is never saved.
                Process.Start(new ProcessStartInfo { UseShellExecute = true, FileName = saveFileDialog.FileName });
            }
        }
        private void adjustByComboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any item other than these two captions changes nothing.
            switch (adjustByComboBoxEdit.SelectedItem.ToString())
            {
                case "Employee":
                    adjustEmployeeLookUpEdit.Enabled = true;
                    employeeLabel.Visible = true;
                    _adjustByEmployee = true;
                    break;
                case "Bill To Limit":
                    adjustEmployeeLookUpEdit.Enabled = false;
                    employeeLabel.Visible = false;
                    _adjustByEmployee = false;
                    break;
                default:
                    break;
            }
        }
        #region Dispose
        /// <summary>
        /// The presenter and components are released only when disposing is true, before the base
        /// class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                    _presenter.Dispose();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
