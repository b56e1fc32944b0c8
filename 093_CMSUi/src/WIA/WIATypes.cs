namespace WIA
{
    using System.Collections;
    using System.Runtime.InteropServices;

    // WIA scanner types that the embedded ICommonDialog declaration (WIASupport.cs) and the scan dialog use
    // but the first commit does not hold. The scanner is a device that is not here: CommonDialog is a plain
    // stand-in that finds no device, as WIA does on a machine without a scanner; the other types are plain
    // declarations, not bound to the WIA type library.

    [ComImport, Guid("850D1D11-70F3-4BE5-9A11-77AA6B2BB201"), CoClass(typeof(CommonDialogClass))]
    public interface CommonDialog : ICommonDialog
    {
    }

    /// <summary>Finds no scanner: every dialog fails with WIA's "no device available" error.</summary>
    public class CommonDialogClass : CommonDialog
    {
        private const int NoDeviceAvailable = unchecked((int)0x80210015);

        public Device ShowSelectDevice(WiaDeviceType DeviceType = WiaDeviceType.UnspecifiedDeviceType, bool AlwaysSelectDevice = false, bool CancelError = false)
        {
            throw NoDevice();
        }

        public Items ShowSelectItems(Device Device, WiaImageIntent Intent = WiaImageIntent.UnspecifiedIntent, WiaImageBias Bias = WiaImageBias.MaximizeQuality, bool SingleSelect = true, bool UseCommonUI = true, bool CancelError = false)
        {
            throw NoDevice();
        }

        public object ShowTransfer(Item Item, string FormatID = "{00000000-0000-0000-0000-000000000000}", bool CancelError = false)
        {
            throw NoDevice();
        }

        private static COMException NoDevice()
        {
            return new COMException("No WIA device is available on this machine.", NoDeviceAvailable);
        }
    }

    public interface Property
    {
        string Name { get; }

        int PropertyID { get; }

        object Value { get; set; }
    }

    public interface Properties : IEnumerable
    {
    }

    public interface Device
    {
        Properties Properties { get; }
    }

    public interface Item
    {
    }

    public interface Items : IEnumerable
    {
        int Count { get; }

        Item this[int Index] { get; }
    }

    public interface ImageFile
    {
        void SaveFile(string Filename);
    }

    public static class FormatID
    {
        public const string wiaFormatBMP = "{B96B3CAB-0728-11D3-9D7B-0000F81EF32E}";
    }
}
