/*
 * Shows dashboard chart data as a rotated bar chart of Actual and Projected series. SetData passes
 * the data to the base widget, then rebinds the chart to it.
 */
using IxmeVex.Infrastructure.Client.Interface.Views;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
   public partial class ActualProjectionBillingWidget : DashboardWidget
   {
      public ActualProjectionBillingWidget()
      {
         InitializeComponent();
      }

      public override void SetData(object data)
      {
         base.SetData(data);
         // Data that is not DashboardChartData throws InvalidCastException here, after the base
         // call has already run.
         this.bindingSource.DataSource = (LANBEREX.Accounting.Interface.DataTypes.Dashboard.DashboardChartData) data;
      }
   }
}
