/*
 * Rate-set editor subclass that only names the form type that EditValue loads.
 */
namespace CMS.Ui.Workflow.Editors
{
    class RateSetEditor : RateSetEditorBase
    {
        public RateSetEditor()
            : base()
        {
            ui = "CMS.Ui.Workflow.Editors.Forms.RateSetEditor, IxmeVex.Workflow.UiLibrary";
        }
    }
}
