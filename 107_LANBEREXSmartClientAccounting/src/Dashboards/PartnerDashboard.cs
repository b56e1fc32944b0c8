/*
 * Defines the firm-level partner dashboard. The constructor sets its title and subtitle, and
 * SeedLayout adds five widgets from the registry, then applies the arrangement stored in the
 * PartnerDashboardLayout resource.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using IxmeVex.Infrastructure.Client.Dashboard;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    [SmartPart]
    public class PartnerDashboard : LayoutDashboard
    {
        private System.ComponentModel.IContainer components = null;

        public PartnerDashboard()
        {
            InitializeComponent();
            Title = "Firm";
            Subtitle = "Metrics";
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
        }

        public override void SeedLayout()
        {
            // Layout is suspended while the widgets are added and the stored arrangement is
            // restored, so the control lays itself out once at ResumeLayout.
            this.SuspendLayout();

            AddWidget(Registry.CreateWidget(typeof(FirmSnapshotWidget).FullName, typeof(FirmSnapshotWidget).FullName));
            AddWidget(Registry.CreateWidget(typeof(FeesAnalysisWidget).FullName, typeof(FeesAnalysisWidget).FullName));
            AddWidget(Registry.CreateWidget("FeesByCategory.Firm", "FeesByCategory.Firm"));
            AddWidget(Registry.CreateWidget("FeesByDepartment.Firm", "FeesByDepartment.Firm"));
            AddWidget(Registry.CreateWidget("BillingHistory.Firm", "BillingHistory.Firm"));

            // The resource holds the layout as text; it is encoded to UTF-8 bytes because
            // RestoreLayoutFromStream reads a stream.
            var ms = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(Properties.Resources.PartnerDashboardLayout));

            layoutControl.RestoreLayoutFromStream(ms);

            this.ResumeLayout(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
