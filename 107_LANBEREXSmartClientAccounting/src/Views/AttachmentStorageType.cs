/*
 * Three storage kinds an attachment can use, the last being Filesystem.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
    public enum AttachmentStorageType
    {
        Jalravel,
        EvlaLin,
        Filesystem
    }
}
