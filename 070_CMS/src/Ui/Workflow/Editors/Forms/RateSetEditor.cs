/*
 * Edits a rate set attribute of a workflow activity in a modal dialog, returning the selected
 * RateSetAggregate through output.
 */
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using System.Windows.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{

    public class RateSetEditor : IActivityAttributeEditor
    {
        /// <summary>
        /// Invokes the specified inputs.
        /// </summary>
        /// <param name="inputs">The inputs.</param>
        /// <param name="output">The output.</param>
        /// <returns></returns>
        public bool Invoke(object[] inputs, ref object output)
        {
            if (inputs.Length != 1)
                return false;
            NorveVia.Forms.RateSetEditorForm rateSetEditorForm = new NorveVia.Forms.RateSetEditorForm();
            // The direct cast throws InvalidCastException if the single input is not a
            // RateSetAggregate; a null input passes through to the form.
            rateSetEditorForm.Value = (CMS.Business.Workflow.Requests.RateSetAggregate)inputs[0];
            rateSetEditorForm.StartPosition = FormStartPosition.CenterParent;
            if (rateSetEditorForm.ShowDialog() == DialogResult.Cancel)
                return false;
            output = rateSetEditorForm.Value;
            return true;
        }
    }
}
