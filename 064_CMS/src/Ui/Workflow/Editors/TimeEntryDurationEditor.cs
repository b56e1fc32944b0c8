/*
 * Time-entry editor subclass whose modal form is the duration editor, named by type.
 */
namespace CMS.Ui.Workflow.Editors
{
    public class TimeEntryDurationEditor : TimeEntryEditorBase
    {
        public TimeEntryDurationEditor()
            : base()
        {
            ui = "CMS.Ui.Workflow.Editors.Forms.DurationEditor, IxmeVex.Workflow.UiLibrary";
        }
    }
}
