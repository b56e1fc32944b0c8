/*
 * Time-entry editor subclass whose modal form is the currency editor, named by type.
 */
namespace CMS.Ui.Workflow.Editors
{
    public class TimeEntryCurrencyEditor : TimeEntryEditorBase
    {
        public TimeEntryCurrencyEditor()
            : base()
        {
            ui = "CMS.Ui.Workflow.Editors.Forms.CurrencyEditor, IxmeVex.Workflow.UiLibrary";
        }
    }
}
