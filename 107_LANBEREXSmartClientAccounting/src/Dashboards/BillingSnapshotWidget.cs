/*
 * Builds six cards in a two-column table: for billed, collected and outstanding, a this-month and
 * a last-month card on one row. SetData fills them from a billing snapshot. Each card gets three
 * marked-up lines: a small title, the figure in larger type, and a grey footnote.
 */
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.DataTypes.Dashboard;
using IxmeVex.Infrastructure.Client.Interface.Views;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    /// <summary>
    /// The fee earner's billing stats: billed and collected this month and last against their budgets, and what is
    /// outstanding (count and amount), each on a card; an actual above its budget shows green, else red.
    /// </summary>
    public class BillingSnapshotWidget : DashboardWidget
    {
        private readonly CardControl billedThisMonthCard = new CardControl { Caption = "Billed", Dock = DockStyle.Fill };
        /// <summary>
        /// Only the left card of each row gets a caption, so the row heading shows once. An empty
        /// caption stays hidden.
        /// </summary>
        private readonly CardControl billedLastMonthCard = new CardControl { Dock = DockStyle.Fill };
        private readonly CardControl collectedThisMonthCard = new CardControl { Caption = "Collected", Dock = DockStyle.Fill };
        private readonly CardControl collectedLastMonthCard = new CardControl { Dock = DockStyle.Fill };
        private readonly CardControl outstandingThisMonthCard = new CardControl { Caption = "Outstanding", Dock = DockStyle.Fill };
        private readonly CardControl outstandingLastMonthCard = new CardControl { Dock = DockStyle.Fill };

        public BillingSnapshotWidget()
        {
            captionControl.Text = "Billing Stats";
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3, BackColor = System.Drawing.Color.White };
            // The order matters: two columns fill left to right, so each this-month and last-month
            // pair lands on one row.
            table.Controls.AddRange(new Control[] { billedThisMonthCard, billedLastMonthCard, collectedThisMonthCard, collectedLastMonthCard, outstandingThisMonthCard, outstandingLastMonthCard });
            containerControl.Controls.Add(table);
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            // The cast throws if data is of another type, and null data fails at the first
            // property read.
            var d = (DashboardBillingSnapshotData)data;
            SetCard(billedThisMonthCard, "This Month", d.BilledThisMonthActual, d.BilledThisMonthBudget);
            SetCard(billedLastMonthCard, "Last Month", d.BilledLastMonthActual, d.BilledLastMonthBudget);
            SetCard(collectedThisMonthCard, "This Month", d.CollectedThisMonthActual, d.CollectedThisMonthBudget);
            SetCard(collectedLastMonthCard, "Last Month", d.CollectedLastMonthActual, d.CollectedLastMonthBudget);
            SetOutstandingCard(outstandingThisMonthCard, "This Month", d.OutstandingThisMonthCount, d.OutstandingThisMonthAmount);
            SetOutstandingCard(outstandingLastMonthCard, "Last Month", d.OutstandingLastMonthCount, d.OutstandingLastMonthAmount);
        }

        private static void SetCard(CardControl card, string title, decimal actual, decimal budget)
        {
            card.Line1 = "<size=10>" + title + "</size>";
            // The comparison is strictly greater-than, so meeting the budget exactly still shows
            // red. For example, 5000 against a budget of 5000 is darkred, while 5001 is darkgreen.
            // The c0 format is currency with no decimals in the current culture.
            card.Line2 = string.Format("<size=13><color={1}>{0:c0}</color></size>", actual, actual > budget ? "darkgreen" : "darkred");
            // A zero budget leaves the target line blank instead of showing a target of 0.
            card.Line3 = budget == 0 ? "" : string.Format("<size=10><color=darkgray>Target: {0:c0}</color></size>", budget);
        }

        private static void SetOutstandingCard(CardControl card, string title, int count, decimal amount)
        {
            card.Line1 = "<size=10>" + title + "</size>";
            card.Line2 = string.Format("<size=13>{0:c0}</size>", amount);
            // n0 adds group separators with no decimals, so 1234 shows as 1,234 items in an
            // English culture.
            card.Line3 = string.Format("<size=10><color=darkgray>{0:n0} items</color></size>", count);
        }
    }
}
