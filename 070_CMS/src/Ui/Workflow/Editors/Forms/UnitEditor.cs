/*
 * Edits an integer unit attribute of a workflow activity in a modal dialog and returns the new
 * value through output.
 */
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using System.Windows.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{

    public class UnitEditor : IActivityAttributeEditor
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
            NorveVia.Forms.UnitEditorForm unitEditorForm = new NorveVia.Forms.UnitEditorForm();
            // Unboxing to int throws NullReferenceException on a null input and
            // InvalidCastException on a boxed long or other type.
            unitEditorForm.Value = (int)inputs[0];
            unitEditorForm.StartPosition = FormStartPosition.CenterParent;
            // Cancel returns false with output unchanged.
            if (unitEditorForm.ShowDialog() == DialogResult.Cancel)
                return false;
            output = unitEditorForm.Value;
            return true;
        }
    }
}
