/*
 * Opens DocumentStatusForm with the status in inputs[0] preselected and returns the chosen status
 * through output. Returns false, leaving output untouched, when the input count is not exactly one
 * or the dialog is cancelled.
 */
using CMS.Business.Doc;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Ui.Workflow.Activities;

namespace CMS.Ui.Workflow.Editors.Forms
{
    public class DocumentStatusAttributeEditor : IActivityAttributeEditor
    {
        public bool Invoke(object[] inputs, ref object output)
        {
            if (inputs.Length != 1)
            {
                return false;
            }

            DocumentStatusForm attributeForm = new DocumentStatusForm();
            // A null or non-status input becomes null, which the form's Value setter ignores, so
            // nothing is preselected.
            attributeForm.Value = inputs[0] as DocumentStatusAttribute;
            attributeForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            if (System.Windows.Forms.DialogResult.Cancel == attributeForm.ShowDialog())
            {
                return false;
            }

            output = attributeForm.Value;
            return true;
        }
    }
}
