/*
 * Pairs an email address string with its role in a message.
 */
namespace CMS.Ui.Forms.Doc
{
    public struct EmailAddress
    {
        public EmailAddressType AddressType;
        public string Address;
    }
}
