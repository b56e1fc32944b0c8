/*
 * Fills the six cards of the firm metrics widget from a DashboardFirmSnapshotData. SetData casts
 * the data and passes each billed and collected actual/budget pair to SetWidgetData. That method
 * writes three markup lines per card and colours the actual by a condition comparing it to the
 * budget. The two matter cards instead get opened and closed counts through SetMatterWidgetData.
 */
using DevExpress.XtraEditors;
using IxmeVex.Infrastructure.Client.Interface.Views;
using System;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    public partial class FirmSnapshotWidget : DashboardWidget
    {
        public FirmSnapshotWidget()
        {
            InitializeComponent();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            // A payload of any other type throws InvalidCastException here.
            var tData = (LANBEREX.Accounting.Interface.DataTypes.Dashboard.DashboardFirmSnapshotData)data;

            // Green only when the actual strictly exceeds the budget, so 25000 against 20000 is
            // green but 20000 against 20000 is red.
            SetWidgetData(billedThisMonthWidget, "This Month", tData.BilledThisMonthActual, tData.BilledThisMonthBudget, greenCondition: (actual => actual > tData.BilledThisMonthBudget));
            SetWidgetData(billedLastMonthWidget, "Last Month", tData.BilledLastMonthActual, tData.BilledLastMonthBudget, greenCondition: (actual => actual > tData.BilledLastMonthBudget));

            SetWidgetData(collectedThisMonthWidget, "This Month", tData.CollectedThisMonthActual, tData.CollectedThisMonthBudget, greenCondition: (actual => actual > tData.CollectedThisMonthBudget));
            SetWidgetData(collectedLastMonthWidget, "Last Month", tData.CollectedLastMonthActual, tData.CollectedLastMonthBudget, greenCondition: (actual => actual > tData.CollectedLastMonthBudget));

            SetMatterWidgetData(mattersThisMonthCard, tData.MattersOpenedThisMonth, tData.MattersCompletedThisMonth);
            SetMatterWidgetData(mattersLastMonthCard, tData.MattersOpenedLastMonth, tData.MattersCompletedLastMonth);
        }

        /// <summary>
        /// Only Line1 and Line2 are overwritten, so the designer's "This Month"/"Last Month" title
        /// is replaced by the opened count and Line3 keeps whatever it already held.
        /// </summary>
        private void SetMatterWidgetData(CardControl widget, int opened, int closed)
        {
            widget.Line1 = string.Format("<size=9>Opened: <color=darkgreen>{0:n0}</color></size>", opened);
            widget.Line2 = string.Format("<size=9>Closed: <color=darkgreen>{0:n0}</color></size>", closed);
        }

        private void SetWidgetData(CardControl widget, string title, decimal actual, decimal target, string actualFormat = "{0:c0}", string targetFormat = "Target: {0:c0}", Func<decimal, bool> greenCondition = null)
        {
            // Without a condition, any non-negative actual counts as green.
            if (greenCondition == null)
                greenCondition = (a => a >= 0);

            widget.Line1 = "<size=10>" + title + "</size>";
            // The actual is formatted first, then wrapped in colour markup. For example, 16500
            // with "{0:c0}" gives a whole-unit currency string in the current culture, coloured
            // darkred if the condition fails.
            widget.Line2 = string.Format("<size=13><color={1}>{0}</color></size>", string.Format(actualFormat, actual), greenCondition(actual) ? "darkgreen" : "darkred");
            // A zero target blanks the target line instead of showing "Target: 0".
            widget.Line3 = (target == 0 ? "" : string.Format("<size=10><color=darkgray>{0}</color></size>", string.Format(targetFormat, target)));
        }
    }
}
