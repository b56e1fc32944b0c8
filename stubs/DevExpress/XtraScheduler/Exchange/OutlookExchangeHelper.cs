// Stand-in for DevExpress (DevExpress.XtraScheduler.Outlook): the calendar folders of the machine's Outlook.
// Outlook is a host that is not here: asking for them gives the error a machine without Outlook gives.
using System.Runtime.InteropServices;

namespace DevExpress.XtraScheduler.Outlook
{
    public static class OutlookExchangeHelper
    {
        public static string[] GetOutlookCalendarPaths()
        {
            throw new COMException("Outlook is not available on this machine (class not registered).", unchecked((int)0x80040154));
        }
    }
}
