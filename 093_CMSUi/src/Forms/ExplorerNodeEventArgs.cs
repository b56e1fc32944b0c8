/*
 * Parameterless delegate for explorer node selection notifications; it carries no sender or event
 * arguments.
 */
namespace CMS.Ui.Forms
{
    public delegate void NodeSelectEventHandler();
}
