using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.UI;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>
    /// The accounting reports that were not shipped, in their plainest form: a title, a line under it (the
    /// criteria), a line of the row's simple values (texts, numbers, dates, flags) for each row of the data, under
    /// the options it was run with.
    /// </summary>
    public class AccountingListReport : XtraReport
    {
        private readonly XRLabel titleLabel = new XRLabel();
        private readonly XRLabel subtitleLabel = new XRLabel();
        private readonly DetailBand detail = new DetailBand();

        protected AccountingListReport(string title)
        {
            var header = new ReportHeaderBand();
            titleLabel.Text = title;
            header.Controls.Add(titleLabel);
            header.Controls.Add(subtitleLabel);
            Bands.AddRange(new Band[] { header, detail });
        }

        /// <summary>The title, where the report is run under another name.</summary>
        protected string Title
        {
            get { return titleLabel.Text; }
            set { titleLabel.Text = value ?? string.Empty; }
        }

        /// <summary>A line under the title.</summary>
        protected string Subtitle
        {
            get { return subtitleLabel.Text; }
            set { subtitleLabel.Text = value ?? string.Empty; }
        }

        /// <summary>Options as a line: each name with its value ("Grouping: Client; Show details: True").</summary>
        protected static string Describe(params object[] namesAndValues)
        {
            var parts = new List<string>();
            for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
                parts.Add(string.Format("{0}: {1}", namesAndValues[i], namesAndValues[i + 1]));
            return string.Join("; ", parts);
        }

        /// <summary>
        /// The rows the report lists: the data's member (the data itself when it is a list, else its first list
        /// property when no member is named), a line of each row's simple values.
        /// </summary>
        protected void SetRows(object data, string member = null)
        {
            if (member == null && data != null && !(data is IEnumerable))
            {
                var list = data.GetType().GetProperties().FirstOrDefault(p => p.GetIndexParameters().Length == 0
                    && typeof(IEnumerable).IsAssignableFrom(p.PropertyType) && p.PropertyType != typeof(string));
                member = list?.Name;
            }
            DataSource = data;
            DataMember = member ?? string.Empty;
            foreach (var control in detail.Controls.ToList())
                detail.Controls.Remove(control);
            Type rowType = RowType(data, member);
            if (rowType == null)
                return;
            foreach (var property in rowType.GetProperties().Where(p => p.GetIndexParameters().Length == 0 && IsSimple(p.PropertyType)))
            {
                var label = new XRLabel();
                label.DataBindings.Add(new XRBinding("Text", null, property.Name));
                detail.Controls.Add(label);
            }
        }

        private static Type RowType(object data, string member)
        {
            if (data == null)
                return null;
            Type type = data.GetType();
            if (!string.IsNullOrEmpty(member))
            {
                var property = type.GetProperty(member);
                if (property == null)
                    return null;
                type = property.PropertyType;
            }
            if (type.IsArray)
                return type.GetElementType();
            var enumerable = type.GetInterfaces().Concat(new[] { type })
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return enumerable?.GetGenericArguments()[0];
        }

        private static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime);
        }
    }
}
