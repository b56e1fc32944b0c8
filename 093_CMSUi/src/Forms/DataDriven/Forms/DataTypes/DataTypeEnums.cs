/*
 * Internal enums that classify data-driven form data types by class and by editor kind.
 */
namespace CMS.Ui.Forms.DataDriven.Forms.DataTypes
{
    internal enum ClassType
    {
        Header,
        UiControl,
        SqlControl,
        Body
    }

    internal enum EditorType
    {
        String,
        Combo,
        Default
    }
}
