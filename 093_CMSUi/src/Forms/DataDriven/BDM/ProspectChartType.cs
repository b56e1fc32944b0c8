/*
 * Lists the chart styles available for prospect data: funnel, bar or pie.
 */
namespace CMS.Ui.Forms.DataDriven.BDM
{
    public enum ProspectChartType
    {
        Funnel,
        Bar,
        Pie
    }
}
