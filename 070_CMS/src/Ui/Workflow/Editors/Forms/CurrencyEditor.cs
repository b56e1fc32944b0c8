/*
 * Edits a nullable decimal currency attribute of a workflow activity in a modal dialog and hands
 * the result back through output.
 */
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using System.Windows.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{

    public class CurrencyEditor : IActivityAttributeEditor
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
            NorveVia.Forms.CurrencyEditorForm currencyEditorForm = new NorveVia.Forms.CurrencyEditorForm();
            // The cast to decimal? accepts a null input, which the form receives as no value; a
            // boxed value of another type throws InvalidCastException.
            currencyEditorForm.Value = (decimal?)inputs[0];
            currencyEditorForm.StartPosition = FormStartPosition.CenterParent;
            if (currencyEditorForm.ShowDialog() == DialogResult.Cancel)
                return false;
            output = currencyEditorForm.Value;
            return true;
        }
    }
}
