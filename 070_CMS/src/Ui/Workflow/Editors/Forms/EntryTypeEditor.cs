/*
 * Edits an entry type attribute, held as a string, in a modal dialog and returns the edited string
 * through output.
 */
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using System.Windows.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{

    public class EntryTypeEditor : IActivityAttributeEditor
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
            NorveVia.Forms.EntryTypeEditorForm entryTypeEditorForm = new NorveVia.Forms.EntryTypeEditorForm();
            // A null input passes the string cast and reaches the form as null; a non-string input
            // throws InvalidCastException.
            entryTypeEditorForm.Value = (string)inputs[0];
            entryTypeEditorForm.StartPosition = FormStartPosition.CenterParent;
            // Cancel yields false and leaves output as it was.
            if (entryTypeEditorForm.ShowDialog() == DialogResult.Cancel)
                return false;
            output = entryTypeEditorForm.Value;
            return true;
        }
    }
}
