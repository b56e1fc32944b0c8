/*
 * COM interop declarations for the Windows Image Acquisition common dialog and its enums. The
 * signatures chain into one path: ShowSelectDevice returns a Device, ShowSelectItems takes that
 * Device and returns Items, and ShowTransfer takes one Item. The enums are passed as dialog
 * arguments, so their numeric values must stay as declared.
 */
namespace WIA
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("B4760F13-D9F3-4DF8-94B5-D225F86EE9A1"), TypeIdentifier]
    public interface ICommonDialog
    {
        /// <summary>
        /// With no arguments, DeviceType is 0, which equals UnspecifiedDeviceType, and both flags
        /// are false.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
        Device ShowSelectDevice([In] WiaDeviceType DeviceType = 0, [In] bool AlwaysSelectDevice = false, [In] bool CancelError = false);
        /// <summary>
        /// The defaults are Intent 0 (UnspecifiedIntent), the MaximizeQuality bias, single
        /// selection and the common UI.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
        Items ShowSelectItems([In, MarshalAs(UnmanagedType.Interface)] Device Device, [In] WiaImageIntent Intent = 0, [In] WiaImageBias Bias = WiaImageBias.MaximizeQuality, [In] bool SingleSelect = true, [In] bool UseCommonUI = true, [In] bool CancelError = false);
        /// <summary>
        /// The result is marshaled from a VARIANT into an object, so callers must cast it to the
        /// type they expect.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)] [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        object ShowTransfer([In, MarshalAs(UnmanagedType.Interface)] Item Item, [In, MarshalAs(UnmanagedType.BStr)] string FormatID = "{00000000-0000-0000-0000-000000000000}", [In] bool CancelError = false);
    }

    [Guid("E1FCB780-C848-4076-9637-7609156F47A2"), TypeIdentifier("94a0e92d-43c0-494e-ac29-fd45948a5221", "WIA.WiaDeviceType")]
    public enum WiaDeviceType
    {
        UnspecifiedDeviceType = 0,
        ScannerDeviceType = 1,
        CameraDeviceType = 2,
        VideoDeviceType = 3
    }

    [Guid("19E509B8-519E-48DE-90DC-D732144F7B9A"), TypeIdentifier("94a0e92d-43c0-494e-ac29-fd45948a5221", "WIA.WiaImageBias")]
    public enum WiaImageBias
    {
        /// <summary>
        /// The two biases are 0x10000 (65536) and 0x20000 (131072), passed unchanged to the dialog.
        /// </summary>
        MinimizeSize = 0x10000,
        MaximizeQuality = 0x20000
    }

    /// <summary>
    /// The non-zero intents are distinct powers of two (1, 2, 4), so TextIntent is 4 and not 3.
    /// </summary>
    [Guid("6165F914-C665-442C-B90B-D73DE216BE77"), TypeIdentifier("94a0e92d-43c0-494e-ac29-fd45948a5221", "WIA.WiaImageIntent")]
    public enum WiaImageIntent
    {
        UnspecifiedIntent = 0,
        ColorIntent = 1,
        GrayscaleIntent = 2,
        TextIntent = 4
    }
}
