namespace CMS.Dashboard.Ui
{
    public partial class MatterTypeDashboardWidgetControl
    {
        /// <summary>
        /// The control's own settings; the constructor adds the chart.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "MatterTypeDashboardWidgetControl";
            this.Size = new System.Drawing.Size(393, 207);
        }
    }
}
