// Stand-in for DevExpress (DevExpress.XtraCharts): the chart control. It keeps its series, diagram, legend,
// titles and annotations, reads data-bound series from its data source, and shows as plain text: the
// titles, then each visible series with its points' arguments and values.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public class CrosshairOptions
    {
        public CrosshairLabelMode CrosshairLabelMode { get; set; }
        public bool ShowArgumentLabels { get; set; }
        public bool ShowArgumentLine { get; set; }
        public bool ShowValueLabels { get; set; }
        public bool ShowValueLine { get; set; }
    }

    /// <summary>The text shown where the chart is too small to draw.</summary>
    public class SmallChartText
    {
        public Font Font { get; set; }
    }

    internal static class ChartLines
    {
        /// <summary>The titles and, for each visible series, a line with its points.</summary>
        public static IEnumerable<string> Of(IEnumerable<ChartTitle> titles, IEnumerable<Series> series, object dataSource)
        {
            foreach (var title in titles.Where(t => !string.IsNullOrEmpty(t.Text))) yield return title.Text;
            foreach (var item in series.Where(s => s.Visible))
            {
                var points = item.PointsFor(dataSource).Select(p => string.Format(CultureInfo.CurrentCulture, "{0}: {1}", p.Argument,
                    string.Join(", ", p.Values.Select(v => v.ToString("#,0.##", CultureInfo.CurrentCulture)))));
                yield return string.Format("{0}  {1}", item.Name, string.Join("; ", points)).Trim();
            }
        }
    }

    public class ChartControl : Control, ISupportInitialize
    {
        readonly SeriesCollection series = new SeriesCollection();
        Diagram diagram;
        object dataSource;

        public ChartControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
            series.Changed += (s, e) => Invalidate();
        }

        public SeriesCollection Series { get { return series; } }
        public Series[] SeriesSerializable { set { series.Clear(); series.AddRange(value); } }
        public SeriesBase SeriesTemplate { get; } = new SeriesBase();
        public Legend Legend { get; } = new Legend();
        public ChartTitleCollection Titles { get; } = new ChartTitleCollection();
        public AnnotationRepository AnnotationRepository { get; } = new AnnotationRepository();
        public BorderOptions BorderOptions { get; } = new BorderOptions();
        public CrosshairOptions CrosshairOptions { get; } = new CrosshairOptions();
        public DefaultBoolean CrosshairEnabled { get; set; } = DefaultBoolean.Default;
        public SmallChartText SmallChartText { get; } = new SmallChartText();
        public new RectangleIndents Padding { get; } = new RectangleIndents();
        public string PaletteName { get; set; }
        public bool RuntimeHitTesting { get; set; }
        public int SideBySideBarDistanceFixed { get; set; }

        /// <summary>The diagram set, else the one the series need: a pie diagram for pie series, an XY diagram for the others.</summary>
        public Diagram Diagram
        {
            get
            {
                if (diagram == null)
                    diagram = series.Count > 0 && series[0].View != null && series[0].View.IsPie ? new SimpleDiagram() : new XYDiagram();
                return diagram;
            }
            set { diagram = value; Invalidate(); }
        }

        /// <summary>The data that series with argument and value data members read their points from.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                var bindingSource = dataSource as BindingSource;
                if (bindingSource != null) bindingSource.ListChanged -= OnDataChanged;
                dataSource = value;
                bindingSource = dataSource as BindingSource;
                if (bindingSource != null) bindingSource.ListChanged += OnDataChanged;
                Invalidate();
            }
        }

        void OnDataChanged(object sender, ListChangedEventArgs e) { Invalidate(); }

        /// <summary>Reads the data and the series' points again.</summary>
        public void RefreshData() { Invalidate(); }

        public void BeginInit() { }
        public void EndInit() { Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var bounds = new Rectangle(Padding.Left, Padding.Top, Math.Max(0, Width - Padding.Left - Padding.Right), Math.Max(0, Height - Padding.Top - Padding.Bottom));
            string text = string.Join(Environment.NewLine, ChartLines.Of(Titles, series, dataSource));
            TextRenderer.DrawText(e.Graphics, text, SmallChartText.Font ?? Font, bounds, ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.Top | TextFormatFlags.Left);
        }
    }
}
