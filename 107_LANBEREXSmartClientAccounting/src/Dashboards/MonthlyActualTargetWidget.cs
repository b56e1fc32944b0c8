/*
 * Charts monthly actual against budget figures. SetData points the binding source at the given
 * MonthlyActualTargetData, and the designer's two series plot its Rows by Month.
 */
using DevExpress.XtraEditors;
using IxmeVex.Infrastructure.Client.Interface.Views;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    public partial class MonthlyActualTargetWidget : DashboardWidget
    {
        public MonthlyActualTargetWidget()
        {
            InitializeComponent();
        }

        public MonthlyActualTargetWidget(string widgetId) : this()
        {
            WidgetId = widgetId;
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            // Throws InvalidCastException for any other payload type.
            bindingSource1.DataSource = (MonthlyActualTargetData)data;
        }
    }
}
