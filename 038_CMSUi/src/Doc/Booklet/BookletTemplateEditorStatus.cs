/*
 * Two modes of the booklet template editor: creating or selecting a template.
 */
namespace CMS.Ui.Doc.Booklet
{
    public enum BookletTemplateEditorStatus
    {
        Create,
        Selection
    }
}
