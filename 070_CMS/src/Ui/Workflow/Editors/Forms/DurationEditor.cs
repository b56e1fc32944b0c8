/*
 * Edits a TimeSpan duration attribute of a workflow activity in a modal dialog and returns the new
 * duration through output.
 */
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using System.Windows.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{

    public class DurationEditor : IActivityAttributeEditor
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
            NorveVia.Forms.DurationEditorForm durationEditorForm = new NorveVia.Forms.DurationEditorForm();
            // Unboxing to TimeSpan means a null input throws NullReferenceException and a value of
            // any other type throws InvalidCastException.
            durationEditorForm.Value = (System.TimeSpan)inputs[0];
            durationEditorForm.StartPosition = FormStartPosition.CenterParent;
            if (durationEditorForm.ShowDialog() == DialogResult.Cancel)
                return false;
            output = durationEditorForm.Value;
            return true;
        }
    }
}
