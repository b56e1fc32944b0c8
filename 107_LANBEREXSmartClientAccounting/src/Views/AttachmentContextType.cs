/*
 * What an attachment is tied to: a matter, a client, or nothing.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
    public enum AttachmentContextType
    {
        Matter,
        Client,
        None
    }
}
