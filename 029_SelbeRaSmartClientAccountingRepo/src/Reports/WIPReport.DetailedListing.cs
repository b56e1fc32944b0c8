/*
 * Switches the work-in-progress report between its summary and detailed-listing layouts through
 * one property, and releases the designer's component container on disposal.
 */
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    public partial class WIPReport : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// The setter keeps the field and bands in step, but the getter returns only the stored
        /// field, so band visibility changed elsewhere isn't reflected here.
        /// </summary>
        public bool ShowDetailedListing
        {
            get => _showDetailedListing;
            set
            {
                _showDetailedListing = value;
                this.GroupFooter2.Visible = this.GroupHeader5.Visible = this.Detail2.Visible= value;
                // Color.Empty leaves the table background unset when detail is hidden.
                this.ListingLevel1DataTable.BackColor = value ? System.Drawing.Color.WhiteSmoke : System.Drawing.Color.Empty;
                // In detailed mode each level-1 group starts on a new page.
                this.Level1ListingGroupHeader.PageBreak = value ? DevExpress.XtraReports.UI.PageBreak.BeforeBand : DevExpress.XtraReports.UI.PageBreak.None;
            }
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null when the designer created none.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
