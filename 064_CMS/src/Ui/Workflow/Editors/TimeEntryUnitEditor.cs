/*
 * Time-entry editor subclass that opens the unit form, named by its type.
 */
namespace CMS.Ui.Workflow.Editors
{
    public class TimeEntryUnitEditor : TimeEntryEditorBase
    {
        public TimeEntryUnitEditor()
            : base()
        {
            ui = "CMS.Ui.Workflow.Editors.Forms.UnitEditor, IxmeVex.Workflow.UiLibrary";
        }
    }
}
