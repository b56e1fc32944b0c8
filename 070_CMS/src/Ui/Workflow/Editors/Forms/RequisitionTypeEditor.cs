/*
 * Edits a requisition type attribute in a modal dialog; the value travels as a
 * PaymentRequestTypeAggregate and the edited one is returned through output.
 */
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using System.Windows.Forms;
using NorveVia.Forms;
using CMS.Business.Workflow.Requests;

namespace CMS.Ui.Workflow.Editors.Forms
{

    public class RequisitionTypeEditor : IActivityAttributeEditor
    {
        /// <summary>
        /// Invokes the specified inputs.
        /// </summary>
        /// <param name="inputs">The inputs.</param>
        /// <param name="output">The output.</param>
        /// <returns></returns>
        public bool Invoke(object[] inputs, ref object output)
        {
            // A count other than one returns false before any form is built.
            if (inputs.Length != 1)
                return false;
            NorveVia.Forms.RequisitionTypeEditorForm requisitionTypeEditorForm = new NorveVia.Forms.RequisitionTypeEditorForm();
            requisitionTypeEditorForm.Value = (PaymentRequestTypeAggregate)inputs[0];
            requisitionTypeEditorForm.StartPosition = FormStartPosition.CenterParent;
            // Cancel returns false and leaves output unchanged; any other result returns true.
            if (requisitionTypeEditorForm.ShowDialog() == DialogResult.Cancel)
                return false;
            output = requisitionTypeEditorForm.Value;
            return true;
        }

    }
}
