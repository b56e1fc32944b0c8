/*
 * Three attachment states, with None kept separate from No.
 */
namespace CMS.Ui.Forms.Doc
{
    public enum EmailAttachment
    {
        None,
        Yes,
        No
    }
}
