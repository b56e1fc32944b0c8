/*
 * Payment-request editor whose modal form is the payment method editor, loaded by its type name.
 */
namespace CMS.Ui.Workflow.Editors
{
    public class PaymentMethodEditor : PaymentRequestEditorBase
    {
        public PaymentMethodEditor()
            : base()
        {
            ui = "CMS.Ui.Workflow.Editors.Forms.PaymentMethodEditor, IxmeVex.Workflow.UiLibrary";
        }
    }
}
