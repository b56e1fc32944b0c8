/*
 * A personal metrics dashboard page. SeedLayout builds its starting contents by adding five
 * widgets created through the registry under fixed ids. It then restores their arrangement from a
 * layout stored as a resource string.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using IxmeVex.Infrastructure.Client.Dashboard;
using DevExpress.XtraEditors;
using IxmeVex.Infrastructure.Client.Interface.Views;
using DevExpress.XtraCharts;
using LANBEREX.SmartClient.Accounting.Properties;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    [SmartPart]
    public partial class LawyerDashboard : LayoutDashboard
    {
        public LawyerDashboard() : base()
        {
            InitializeComponent();
            this.Title = "Personal";
            this.Subtitle = "Metrics";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        public override void SeedLayout()
        {
            // Layout is suspended while widgets are added and the saved layout applied, then
            // resumed with a forced layout pass.
            SuspendLayout();

            // Each widget is requested with the same string for both arguments; the first uses
            // BillingSnapshotWidget's full type name.
            AddWidget(Registry.CreateWidget(typeof(BillingSnapshotWidget).FullName, typeof(BillingSnapshotWidget).FullName));
            AddWidget(Registry.CreateWidget("Billing.Personal", "Billing.Personal"));
            AddWidget(Registry.CreateWidget("Chargeable.Personal", "Chargeable.Personal"));
            AddWidget(Registry.CreateWidget("ChargeableHistory.Personal", "ChargeableHistory.Personal"));
            AddWidget(Registry.CreateWidget("BillingHistory.Personal", "BillingHistory.Personal"));

            // The resource string is turned into UTF-8 bytes so the layout control can read it as
            // a stream. It is restored only after all five widgets exist, so the saved arrangement
            // is applied to them.
            var seedStream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(Resources.LawyerDashboardLayout));
            layoutControl.RestoreLayoutFromStream(seedStream);

            ResumeLayout(true);
        }
    }
}
