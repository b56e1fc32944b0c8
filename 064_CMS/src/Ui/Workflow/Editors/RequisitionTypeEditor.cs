/*
 * Payment-request editor whose modal form is the requisition type editor, named by type.
 */
namespace CMS.Ui.Workflow.Editors
{
    public class RequisitionTypeEditor : PaymentRequestEditorBase
    {
        public RequisitionTypeEditor()
            : base()
        {
            ui = "CMS.Ui.Workflow.Editors.Forms.RequisitionTypeEditor, IxmeVex.Workflow.UiLibrary";
        }
    }
}
