/*
 * Points the shared payment-request editor at the approver form by its type name.
 */
namespace CMS.Ui.Workflow.Editors
{
    public class ApproverEditor : PaymentRequestEditorBase
    {
        public ApproverEditor()
            : base()
        {
            ui = "CMS.Ui.Workflow.Editors.Forms.ApproverEditor, IxmeVex.Workflow.UiLibrary";
        }
    }
}
