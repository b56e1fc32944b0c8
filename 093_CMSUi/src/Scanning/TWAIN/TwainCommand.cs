/*
 * Command kinds for TWAIN message handling, numbered explicitly from -1.
 */
namespace CMS.Ui.Scanning.TWAIN
{
    public enum TwainCommand
    {
        Not = -1,
        Null = 0,
        TransferReady = 1,
        CloseRequest = 2,
        CloseOk = 3,
        DeviceEvent = 4
    }
}
