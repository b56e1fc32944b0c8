/*
 * Time-entry editor subclass whose modal form is the task type editor, named by type.
 */
namespace CMS.Ui.Workflow.Editors
{
    public class TimeEntryTaskTypeEditor : TimeEntryEditorBase
    {
        public TimeEntryTaskTypeEditor()
            : base()
        {
            ui = "CMS.Ui.Workflow.Editors.Forms.TaskTypeEditor, IxmeVex.Workflow.UiLibrary";
        }
    }
}
