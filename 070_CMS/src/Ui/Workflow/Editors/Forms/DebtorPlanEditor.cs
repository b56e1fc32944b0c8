/*
 * Edits a debtor plan attribute of a workflow activity in a modal dialog, returning the chosen
 * DebtorPlanAggregate through output.
 */
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using System.Windows.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{

    public class DebtorPlanEditor : IActivityAttributeEditor
    {
        /// <summary>
        /// Invokes the specified inputs.
        /// </summary>
        /// <param name="inputs">The inputs.</param>
        /// <param name="output">The output.</param>
        /// <returns></returns>
        public bool Invoke(object[] inputs, ref object output)
        {
            // One input only; otherwise false is returned before any form is created.
            if (inputs.Length != 1)
                return false;
            NorveVia.Forms.DebtorPlanEditorForm debtorPlanEditorForm = new NorveVia.Forms.DebtorPlanEditorForm();
            debtorPlanEditorForm.Value = (CMS.Business.Workflow.Requests.DebtorPlanAggregate)inputs[0];
            debtorPlanEditorForm.StartPosition = FormStartPosition.CenterParent;
            // Cancel returns false with output unchanged; any other result returns true with the
            // form's value.
            if (debtorPlanEditorForm.ShowDialog() == DialogResult.Cancel)
                return false;
            output = debtorPlanEditorForm.Value;
            return true;
        }
    }
}
