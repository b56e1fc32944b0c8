/*
 * Address roles that EmailAddress uses to mark a sender or recipient.
 */
namespace CMS.Ui.Forms.Doc
{
    public enum EmailAddressType
    {
        To,
        From,
        CC,
        BCC
    }
}
