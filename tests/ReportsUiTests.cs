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

        private static IReportCell Cell(object value, ColumnFormat format)
        {
            return new ReportCell("a", string.Empty, "A", value, format, false, false, false, false, 100);
        }
    }
}
