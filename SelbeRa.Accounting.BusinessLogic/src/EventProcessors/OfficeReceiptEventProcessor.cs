namespace SelbeRa.Accounting.BusinessLogic.EventProcessors
{
    /// <summary>
    /// The accounting server's processor of office receipt events. The server that runs it is not
    /// shipped; the shared fixture of the server tests (057) makes one and holds it for its tests.
    /// </summary>
    public class OfficeReceiptEventProcessor
    {
    }
}
