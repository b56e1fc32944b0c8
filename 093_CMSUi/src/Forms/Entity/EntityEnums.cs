/*
 * Layout options for entity forms: the direction in which a form grows, and the paging control
 * style.
 */
namespace CMS.Ui.Forms.Entity
{
    public enum GrowOrientation
    {
        Height,
        Width
    }

    public enum PagingControlStyle
    {
        Navigate,
        Button
    }
}
