// Stand-in for DevExpress (DevExpress.XtraCharts): series, their points, views and labels. Charts are a
// rendering engine and are not rebuilt: a series keeps its points (or reads them from the chart's data
// source through its argument and value data members) and the settings the code gives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraCharts
{
    public enum ViewType { Bar, Pie3D, Pie, Funnel }
    public enum PointView { Undefined, ArgumentAndValues }
    public enum NumericFormat { General, FixedPoint, Currency }
    public enum ResolveOverlappingMode { None, Default }
    public enum FillMode { Empty, Solid }
    public enum MarkerKind { Square, Diamond }
    public enum PieExplodeMode { None, All }

    public class SeriesPoint
    {
        public SeriesPoint(object argument, params double[] values) { Argument = Convert.ToString(argument, CultureInfo.CurrentCulture); Values = values ?? new double[0]; }
        public SeriesPoint(string argument, double value) : this(argument, new[] { value }) { }
        public SeriesPoint(string argument, object[] values)
            : this(argument, (values ?? new object[0]).Select(v => v == null ? 0 : Convert.ToDouble(v, CultureInfo.CurrentCulture)).ToArray()) { }

        public string Argument { get; private set; }
        public double[] Values { get; private set; }
        public object Tag { get; set; }
    }

    public class SeriesPointCollection : IEnumerable<SeriesPoint>
    {
        readonly List<SeriesPoint> items = new List<SeriesPoint>();

        public int Count { get { return items.Count; } }
        public SeriesPoint this[int index] { get { return items[index]; } }
        public void Add(SeriesPoint point) { items.Add(point); }
        public void AddRange(SeriesPoint[] points) { items.AddRange(points); }
        public void Clear() { items.Clear(); }
        public IEnumerator<SeriesPoint> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class BorderOptions
    {
        public Color Color { get; set; }
        public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
    }

    public class FillStyle
    {
        public FillMode FillMode { get; set; }
    }

    public abstract class SeriesViewBase : ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        internal virtual bool IsPie { get { return false; } }
    }

    public class PieSeriesView : SeriesViewBase
    {
        internal override bool IsPie { get { return true; } }
        public int Rotation { get; set; }
        public bool RuntimeExploding { get; set; }
    }

    public class Pie3DSeriesView : PieSeriesView
    {
        public int Depth { get; set; }
        public int ExplodedDistancePercentage { get; set; }
        public PieExplodeMode ExplodeMode { get; set; }
    }

    public class LineSeriesView : SeriesViewBase { }

    public class PointSeriesView : SeriesViewBase
    {
        public MarkerOptions PointMarkerOptions { get; } = new MarkerOptions();
    }

    public class MarkerOptions
    {
        public MarkerKind Kind { get; set; }
    }

    public class BarSeriesView : SeriesViewBase
    {
        public double BarWidth { get; set; } = 0.6;
        public Color Color { get; set; }
        public bool ColorEach { get; set; }
        public byte Transparency { get; set; }
        public BorderOptions Border { get; } = new BorderOptions();
        public FillStyle FillStyle { get; } = new FillStyle();
    }

    public class SideBySideBarSeriesView : BarSeriesView { }

    public class SideBySideStackedBarSeriesView : BarSeriesView
    {
        public string StackedGroupSerializable { get; set; }
    }

    public class SideBySideFullStackedBarSeriesView : SideBySideStackedBarSeriesView { }

    public abstract class SeriesLabelBase : ISupportInitialize
    {
        public bool Visible { get; set; } = true;
        public string TextPattern { get; set; }
        public Color BackColor { get; set; }
        public Color TextColor { get; set; }
        public Font Font { get; set; }
        public BorderOptions Border { get; } = new BorderOptions();
        public ResolveOverlappingMode ResolveOverlappingMode { get; set; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class PieSeriesLabel : SeriesLabelBase { }
    public class PointSeriesLabel : SeriesLabelBase { }
    public class SideBySideBarSeriesLabel : SeriesLabelBase { }
    public class StackedBarSeriesLabel : SideBySideBarSeriesLabel { }
    public class FullStackedBarSeriesLabel : StackedBarSeriesLabel { }

    public class PointOptions
    {
        public PointView PointView { get; set; }
        public NumericOptions ValueNumericOptions { get; } = new NumericOptions();
    }

    public class NumericOptions
    {
        public NumericFormat Format { get; set; }
    }

    public class TopNOptions
    {
        public bool Enabled { get; set; }
    }

    /// <summary>The settings a chart gives the series it creates from its data.</summary>
    public class SeriesBase
    {
        public SeriesViewBase View { get; set; }
    }

    public class Series : SeriesBase, ISupportInitialize
    {
        readonly SeriesPointCollection points = new SeriesPointCollection();

        public Series() : this(null, ViewType.Bar) { }
        public Series(string name, ViewType viewType)
        {
            Name = name;
            View = CreateView(viewType);
            Label = View.IsPie ? new PieSeriesLabel() : new SideBySideBarSeriesLabel();
        }

        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public bool ShowInLegend { get; set; } = true;
        public SeriesPointCollection Points { get { return points; } }
        public SeriesLabelBase Label { get; set; }
        public DefaultBoolean LabelsVisibility { get; set; } = DefaultBoolean.Default;
        public string LegendTextPattern { get; set; }
        public PointOptions PointOptions { get; } = new PointOptions();
        public TopNOptions TopNOptions { get; } = new TopNOptions();
        public DefaultBoolean CrosshairEnabled { get; set; } = DefaultBoolean.Default;
        public string CrosshairLabelPattern { get; set; }
        public DefaultBoolean ToolTipEnabled { get; set; } = DefaultBoolean.Default;
        public string ToolTipPointPattern { get; set; }
        public string ToolTipSeriesPattern { get; set; }
        /// <summary>The data member (a dotted path) of the chart's data that gives each point's argument.</summary>
        public string ArgumentDataMember { get; set; }
        /// <summary>The data members that give each point's values, separated by ';'.</summary>
        public string ValueDataMembersSerializable { get; set; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        /// <summary>The points the series shows: those added, or, where it has data members, those of the chart's data.</summary>
        internal IList<SeriesPoint> PointsFor(object dataSource)
        {
            if (string.IsNullOrEmpty(ArgumentDataMember) || string.IsNullOrEmpty(ValueDataMembersSerializable) || dataSource == null)
                return points.ToList();
            var argumentPath = ArgumentDataMember.Split('.');
            var valuePaths = ValueDataMembersSerializable.Split(';').Select(v => v.Trim().Split('.')).ToList();
            // The leading members that the argument and all values share name a list of rows within the data.
            int shared = 0;
            while (shared < argumentPath.Length - 1 && valuePaths.All(v => v.Length - 1 > shared && v[shared] == argumentPath[shared])) shared++;
            var rows = DataPath.ListOf(dataSource);
            for (int i = 0; i < shared; i++)
            {
                string name = argumentPath[i];
                rows = rows.SelectMany(r => { object v; return DataPath.ValueOf(r, name, out v) ? DataPath.ListOf(v) : new List<object>(); }).ToList();
            }
            var result = new List<SeriesPoint>();
            foreach (var row in rows)
            {
                object argument;
                DataPath.ValueOf(row, string.Join(".", argumentPath.Skip(shared)), out argument);
                var values = valuePaths.Select(p => { object v; return DataPath.ValueOf(row, string.Join(".", p.Skip(shared)), out v) && v != null ? Convert.ToDouble(v, CultureInfo.CurrentCulture) : 0; });
                result.Add(new SeriesPoint(argument, values.ToArray()));
            }
            return result;
        }

        static SeriesViewBase CreateView(ViewType viewType)
        {
            switch (viewType)
            {
                case ViewType.Pie3D: return new Pie3DSeriesView();
                case ViewType.Pie: return new PieSeriesView();
                default: return new SideBySideBarSeriesView();
            }
        }
    }

    public class SeriesCollection : IEnumerable<Series>
    {
        readonly List<Series> items = new List<Series>();
        internal event EventHandler Changed;

        public int Count { get { return items.Count; } }
        public Series this[int index] { get { return items[index]; } }
        public void Add(Series series) { items.Add(series); Changed?.Invoke(this, EventArgs.Empty); }
        public void AddRange(Series[] series) { items.AddRange(series); Changed?.Invoke(this, EventArgs.Empty); }
        public void Clear() { items.Clear(); Changed?.Invoke(this, EventArgs.Empty); }
        public IEnumerator<Series> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
