/*
 * Lets a user edit an approver attribute of a workflow activity in a modal dialog, returning the
 * edited ApproverAggregate through output.
 */
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using System.Windows.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{

    public class ApproverEditor : IActivityAttributeEditor
    {
        /// <summary>
        /// Invokes the specified inputs.
        /// </summary>
        /// <param name="inputs">The inputs.</param>
        /// <param name="output">The output.</param>
        /// <returns></returns>
        public bool Invoke(object[] inputs, ref object output)
        {
            // Exactly one input is accepted; any other count returns false and leaves output
            // untouched.
            if (inputs.Length != 1)
                return false;
            NorveVia.Forms.ApproverEditorForm approverEditorForm = new NorveVia.Forms.ApproverEditorForm();
            approverEditorForm.Value = (CMS.Business.Workflow.Requests.ApproverAggregate)inputs[0];
            approverEditorForm.StartPosition = FormStartPosition.CenterParent;
            // Only Cancel is treated as abandonment; any other dialog result, such as OK, copies
            // the form's value out.
            if (approverEditorForm.ShowDialog() == DialogResult.Cancel)
                return false;
            output = approverEditorForm.Value;
            return true;
        }

    }
}
