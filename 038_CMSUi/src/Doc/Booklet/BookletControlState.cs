/*
 * Four modes a booklet control can be in, from editing to read-only.
 */
namespace CMS.Ui.Doc.Booklet
{
    public enum BookletControlState
    {
        BookletEditing,
        AddDocumentToBooklet,
        TemplateEditing,
        ReadOnly
    }
}
