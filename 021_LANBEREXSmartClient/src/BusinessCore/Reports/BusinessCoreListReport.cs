using System.Linq;
using DevExpress.XtraReports.UI;

namespace LANBEREX.SmartClient.BusinessCore.Reports
{
    /// <summary>
    /// The business-core reports in their plainest form: a title, a line of field values for each
    /// row of the data, and group headers where the grouping fields' values change.
    /// </summary>
    public class BusinessCoreListReport : XtraReport
    {
        private readonly XRLabel titleLabel;
        private readonly XRLabel subtitleLabel = new XRLabel();
        private readonly GroupHeaderBand groupHeader = new GroupHeaderBand();

        protected BusinessCoreListReport(string title, params string[] fields)
        {
            var header = new ReportHeaderBand();
            header.Controls.Add(titleLabel = new XRLabel { Text = title });
            header.Controls.Add(subtitleLabel);
            var detail = new DetailBand();
            foreach (string field in fields)
            {
                var label = new XRLabel();
                label.DataBindings.Add(new XRBinding("Text", null, field));
                detail.Controls.Add(label);
            }
            Bands.AddRange(new Band[] { header, detail });
        }

        /// <summary>A line under the title (the criteria or the record the report is of).</summary>
        protected string Subtitle
        {
            set { subtitleLabel.Text = value ?? string.Empty; }
        }

        /// <summary>Groups the rows by the fields, each group headed by its values (once, before the data is set).</summary>
        protected void GroupBy(params string[] fields)
        {
            foreach (string field in fields)
            {
                groupHeader.GroupFields.Add(new GroupField(field));
                var label = new XRLabel();
                label.DataBindings.Add(new XRBinding("Text", null, field));
                groupHeader.Controls.Add(label);
            }
            if (fields.Length > 0)
                Bands.Add(groupHeader);
        }

        /// <summary>The rows the report lists: the data's member, or the data itself when it is a list.</summary>
        protected void SetRows(object data, string member)
        {
            DataSource = data;
            DataMember = member ?? string.Empty;
        }
    }
}
