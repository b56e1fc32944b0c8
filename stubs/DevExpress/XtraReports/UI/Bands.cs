// Stand-in for DevExpress (DevExpress.XtraReports.UI): report bands. Each band keeps its controls and
// settings; a report (or detail report band) keeps its bands, data source and data member, and its group
// headers keep the fields that group its rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.XtraReports.UI
{
    public enum BandKind
    {
        TopMargin, ReportHeader, PageHeader, GroupHeader, Detail, DetailReport, GroupFooter, ReportFooter, PageFooter, BottomMargin
    }

    public enum PageBreak { None, BeforeBand, AfterBand }

    public enum PrintOnPages { AllPages, NotWithReportHeader, NotWithReportFooter, NotWithReportHeaderAndFooter }

    public enum XRColumnSortOrder { None, Ascending, Descending }

    public abstract class Band : XRControl
    {
        protected Band() { HeightF = 100; }

        public abstract BandKind BandKind { get; }
        public PageBreak PageBreak { get; set; }
        /// <summary>Kept for the designer: whether the band is shown expanded.</summary>
        public bool Expanded { get; set; } = true;
    }

    public class BandCollection : IEnumerable<Band>
    {
        readonly XRControl owner;
        readonly List<Band> items = new List<Band>();

        internal BandCollection(XRControl owner) { this.owner = owner; }

        public int Count { get { return items.Count; } }
        /// <summary>The first band of this kind, or null.</summary>
        public Band this[BandKind kind] { get { return items.FirstOrDefault(b => b.BandKind == kind); } }

        public void Add(Band band)
        {
            if (items.Contains(band)) return;
            band.Parent = owner;
            items.Add(band);
        }
        public void AddRange(Band[] bands) { foreach (var band in bands) Add(band); }
        public IEnumerator<Band> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class GroupField
    {
        public GroupField(string fieldName) : this(fieldName, XRColumnSortOrder.Ascending) { }
        public GroupField(string fieldName, XRColumnSortOrder sortOrder) { FieldName = fieldName; SortOrder = sortOrder; }

        public string FieldName { get; set; }
        public XRColumnSortOrder SortOrder { get; set; }
    }

    public class GroupFieldCollection : List<GroupField> { }

    /// <summary>A report or detail report band: bands printed once for each row of its data.</summary>
    public abstract class XtraReportBase : Band
    {
        readonly BandCollection bands;

        protected XtraReportBase() { bands = new BandCollection(this); }

        public BandCollection Bands { get { return bands; } }
        public object DataSource { get; set; }
        public string DataMember { get; set; } = string.Empty;
        /// <summary>Kept; rows are not filtered by it.</summary>
        public string FilterString { get; set; }
        public ReportPrintOptions ReportPrintOptions { get; } = new ReportPrintOptions();
    }

    public class ReportPrintOptions
    {
        public bool PrintOnEmptyDataSource { get; set; } = true;
    }

    public class DetailReportBand : XtraReportBase
    {
        public override BandKind BandKind { get { return BandKind.DetailReport; } }
        public int Level { get; set; }
    }

    public class DetailBand : Band
    {
        public override BandKind BandKind { get { return BandKind.Detail; } }
        /// <summary>The fields the rows are sorted by before they print.</summary>
        public GroupFieldCollection SortFields { get; } = new GroupFieldCollection();
    }

    public class GroupHeaderBand : Band
    {
        public override BandKind BandKind { get { return BandKind.GroupHeader; } }
        /// <summary>A new group (and this header) starts where these fields' values change.</summary>
        public GroupFieldCollection GroupFields { get; } = new GroupFieldCollection();
        /// <summary>Groups with a higher level enclose those with a lower one.</summary>
        public int Level { get; set; }
        public bool RepeatEveryPage { get; set; }
    }

    public class GroupFooterBand : Band
    {
        public override BandKind BandKind { get { return BandKind.GroupFooter; } }
        /// <summary>Closes the group header of the same level.</summary>
        public int Level { get; set; }
        public bool RepeatEveryPage { get; set; }
    }

    public class PageHeaderBand : Band
    {
        public override BandKind BandKind { get { return BandKind.PageHeader; } }
        public PrintOnPages PrintOn { get; set; }
    }

    public class PageFooterBand : Band
    {
        public override BandKind BandKind { get { return BandKind.PageFooter; } }
    }

    public class ReportHeaderBand : Band
    {
        public override BandKind BandKind { get { return BandKind.ReportHeader; } }
    }

    public class ReportFooterBand : Band
    {
        public override BandKind BandKind { get { return BandKind.ReportFooter; } }
    }

    public class TopMarginBand : Band
    {
        public override BandKind BandKind { get { return BandKind.TopMargin; } }
    }

    public class BottomMarginBand : Band
    {
        public override BandKind BandKind { get { return BandKind.BottomMargin; } }
    }
}
