/*
 * Edits a payment method attribute of a workflow activity in a modal dialog and returns the edited
 * PaymentMethodAggregate through output.
 */
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using System.Windows.Forms;
using NorveVia.Forms;
using CMS.Business.Workflow.Requests;

namespace CMS.Ui.Workflow.Editors.Forms
{

    public class PaymentMethodEditor : IActivityAttributeEditor
    {
        /// <summary>
        /// Invokes the specified inputs.
        /// </summary>
        /// <param name="inputs">The inputs.</param>
        /// <param name="output">The output.</param>
        /// <returns></returns>
        public bool Invoke(object[] inputs, ref object output)
        {
            // Exactly one input is required; another count returns false without showing any
            // dialog.
            if (inputs.Length != 1)
                return false;
            NorveVia.Forms.PaymentMethodEditorForm paymentMethodEditorForm = new NorveVia.Forms.PaymentMethodEditorForm();
            paymentMethodEditorForm.Value = (PaymentMethodAggregate)inputs[0];
            paymentMethodEditorForm.StartPosition = FormStartPosition.CenterParent;
            // Only Cancel counts as abandonment and returns false; every other dialog result
            // returns true with the form's value.
            if (paymentMethodEditorForm.ShowDialog() == DialogResult.Cancel)
                return false;
            output = paymentMethodEditorForm.Value;
            return true;
        }

    }
}
