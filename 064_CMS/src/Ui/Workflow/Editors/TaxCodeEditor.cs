/*
 * Payment-request editor that opens the tax code form, named by its type.
 */
namespace CMS.Ui.Workflow.Editors
{
    public class TaxCodeEditor : PaymentRequestEditorBase
    {
        public TaxCodeEditor()
            : base()
        {
            ui = "CMS.Ui.Workflow.Editors.Forms.TaxCodeEditor, IxmeVex.Workflow.UiLibrary";
        }
    }
}
