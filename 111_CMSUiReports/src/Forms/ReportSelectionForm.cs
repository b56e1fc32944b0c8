using CMS.Business.Reports;
using CMS.Ui.Forms;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CMS.Ui.Reports.Forms
{
    /// <summary>
    /// Picks one of the reports the caller hands in (its callers choose them, for the kinds it
    /// names); a double-click on a report or OK closes it with that report.
    /// </summary>
    public class ReportSelectionForm : CMSForm
    {
        [Flags]
        public enum ReportTypes
        {
            None = 0,
            BulkArchive = 1,
            Case = 2,
            Matter = 4
        }

        private readonly ReportsTreeView reportTreeView;

        /// <summary>
        /// The chosen report, or null when a category or nothing is selected.
        /// </summary>
        public IReportInfo Report
        {
            get { return reportTreeView.Report; }
        }

        public ReportSelectionForm(List<IReportInfo> reports, ReportTypes reportTypes)
        {
            Text = "Select a report";
            Width = 400;
            Height = 500;
            reportTreeView = new ReportsTreeView(reports ?? new List<IReportInfo>());
            reportTreeView.Dock = DockStyle.Fill;
            reportTreeView.ExpandAll();
            reportTreeView.DoubleClick += (sender, e) => Choose();

            Button okButton = new Button { Text = "OK", Dock = DockStyle.Right };
            Button cancelButton = new Button { Text = "Cancel", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            okButton.Click += (sender, e) => Choose();
            Panel buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttonPanel.Controls.Add(okButton);
            buttonPanel.Controls.Add(cancelButton);

            Controls.Add(reportTreeView);
            Controls.Add(buttonPanel);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        private void Choose()
        {
            if (Report == null)
            {
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
