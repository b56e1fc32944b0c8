/*
 * Edits a tax code attribute, held as a string, in a modal dialog and returns the edited code
 * through output.
 */
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using System.Windows.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{

    public class TaxCodeEditor : IActivityAttributeEditor
    {
        /// <summary>
        /// Invokes the specified inputs.
        /// </summary>
        /// <param name="inputs">The inputs.</param>
        /// <param name="output">The output.</param>
        /// <returns></returns>
        public bool Invoke(object[] inputs, ref object output)
        {
            // One input only; anything else returns false with output untouched.
            if (inputs.Length != 1)
                return false;
            NorveVia.Forms.TaxCodeEditorForm taxCodeEditorForm = new NorveVia.Forms.TaxCodeEditorForm();
            taxCodeEditorForm.Value = (string)inputs[0];
            taxCodeEditorForm.StartPosition = FormStartPosition.CenterParent;
            // Only Cancel returns false; other results copy the form's value out and return true.
            if (taxCodeEditorForm.ShowDialog() == DialogResult.Cancel)
                return false;
            output = taxCodeEditorForm.Value;
            return true;
        }
    }
}
