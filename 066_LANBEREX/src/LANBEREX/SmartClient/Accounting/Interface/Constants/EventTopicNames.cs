namespace LANBEREX.SmartClient.Accounting.Interface.Constants
{
    public class EventTopicNames
    {
        public const string InvoiceEditInvoiceSelected     = "InvoiceEditInvoiceSelected";
        public const string InvoiceEditAddExtensions       = "InvoiceEditAddExtensions";

        public const string TimeEntryStartStopEvent = "event://Accounting.Interface/TimeEntryStartStopEvent";

        public const string MatterTrustRibbonGroupItemsRequested = "MatterTrustRibbonGroupItemsRequested";
    }   
}
