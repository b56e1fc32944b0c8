using System.Linq;
using CMS.Business.Plugin;
using CMS.Business.Reports;
using CMS.Business.Util;
using CMS.Ui.Reports;
using CMS.Ui.Reports.Forms;
using Xunit;

namespace Program.Tests
{
    // The desktop's reports (111): the report snap-ins are found where the desktop looks, and a
    // report prints its cells by their column's format.
    [Collection("CMS settings")]
    public class ReportsUiTests
    {
        static ReportsUiTests()
        {
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger(typeof(ReportsUiTests)));
        }

        // The reports tree lists the report snap-ins PluginLoader finds in the *Library.dll files
        // beside the desktop (the Reports tool itself needs the server's sessions to start).
        [Fact]
        public void TheReportsTreeFindsTheReportSnapIns()
        {
            PluginManager pluginManager = new PluginManager();
            pluginManager.InterfacePlugin = true;
            pluginManager.PluginType = typeof(IReportSnapIn);
            var names = pluginManager.GetPlugins().Cast<object>().Select(s => s.GetType().FullName).ToList();
            Assert.Contains("CMS.Reports.Ui.ExportReportSnapIn", names);
        }

        // Unformatted (Auto) cells print by their value: a decimal as currency; Number rounds to two
        // places, YesNo prints a word and the minimum date prints empty.
        [Fact]
        public void AReportPrintsItsCellsByTheirColumnFormat()
        {
            using (GenericReport report = new GenericReport())
            {
                Assert.Equal(string.Format("{0:c2}", 12.5m), report.ToString(Cell(12.5m, ColumnFormat.Auto)));
                Assert.Equal(3.14m.ToString(), report.ToString(Cell(3.14159m, ColumnFormat.Number)));
                Assert.Equal("Yes", report.ToString(Cell(true, ColumnFormat.YesNo)));
                Assert.Equal(string.Empty, report.ToString(Cell(DateTimeUtil.MIN_VALUE, ColumnFormat.Date)));
            }
        }

        // A large report goes to a spreadsheet: the row's number stands under "#" and each value
        // under its own column's header, a hidden column taking no place.
        [Fact]
        public void ASpreadsheetReportPutsEachValueUnderItsHeader()
        {
            ReportInfo info = new ReportInfo();
            info.Columns.Add(new ReportColumn("name", 0) { Title = "Name" });
            info.Columns.Add(new ReportColumn("code", 1) { Title = "Code", IsHidden = true });
            info.Columns.Add(new ReportColumn("fee", 2) { Title = "Fee" });
            ReportRow row = new ReportRow();
            row.Cells.Add(new ReportCell(string.Empty, string.Empty, "#", 1, 30));
            row.Cells.Add(new ReportCell("name", string.Empty, "Name", "Smith", 100));
            row.Cells.Add(new ReportCell("code", string.Empty, "Code", "S1", 100) { IsHidden = true });
            row.Cells.Add(new ReportCell("fee", string.Empty, "Fee", "250.00", 100));

            string file = new ReportUiFactory().SaveReportToXLS(info, new System.Collections.Generic.List<IReportRow> { row }, "Fees");
            Aspose.Cells.Cells cells = new Aspose.Cells.Workbook(file).Worksheets[0].Cells;
            System.IO.File.Delete(file);
            Assert.Equal("Fee", cells[1, 2].StringValue);
            Assert.Equal(new[] { "1", "Smith", "250.00" }, new[] { cells[2, 0].StringValue, cells[2, 1].StringValue, cells[2, 2].StringValue });
        }

        private static IReportCell Cell(object value, ColumnFormat format)
        {
            return new ReportCell("a", string.Empty, "A", value, format, false, false, false, false, 100);
        }
    }
}
