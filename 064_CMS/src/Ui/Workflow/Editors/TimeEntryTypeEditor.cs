/*
 * Time-entry editor subclass whose modal form is the entry type editor, named by type.
 */
namespace CMS.Ui.Workflow.Editors
{
    public class TimeEntryTypeEditor : TimeEntryEditorBase
    {
        public TimeEntryTypeEditor()
            : base()
        {
            ui = "CMS.Ui.Workflow.Editors.Forms.EntryTypeEditor, IxmeVex.Workflow.UiLibrary";
        }
    }
}
