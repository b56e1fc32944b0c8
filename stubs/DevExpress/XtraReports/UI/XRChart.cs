// Stand-in for DevExpress (DevExpress.XtraReports.UI): a chart placed in a report. It keeps its diagram,
// legend, titles and series and prints them as lines of text.
using System.Collections.Generic;
using DevExpress.XtraCharts;

namespace DevExpress.XtraReports.UI
{
    public class XRChart : XRControl
    {
        readonly SeriesCollection series = new SeriesCollection();

        public XRChart() { WidthF = 300; HeightF = 200; }

        public Diagram Diagram { get; set; }
        public Legend Legend { get; } = new Legend();
        public ChartTitleCollection Titles { get; } = new ChartTitleCollection();
        public SeriesCollection Series { get { return series; } }
        public object DataSource { get; set; }

        internal IEnumerable<string> PrintLines() { return ChartLines.Of(Titles, series, DataSource); }
    }
}
