/*
 * Declares the handler signature for events that hand over an edited XtraReport as their data.
 */
using DevExpress.XtraReports.UI;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    public delegate void ChangesAcceptedEventHandler(object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<XtraReport> e);
}
