/*
 * Edits a task type attribute of a workflow activity in a modal dialog, returning the edited
 * TaskTypeAggregate through output.
 */
using System.Windows.Forms;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using NorveVia.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{

    public class TaskTypeEditor : IActivityAttributeEditor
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
            TaskTypeEditorForm form = new TaskTypeEditorForm();
            // Casting throws InvalidCastException when the single input is not a
            // TaskTypeAggregate.
            form.Value = (TaskTypeAggregate)inputs[0];
            form.StartPosition = FormStartPosition.CenterParent;
            // Cancel gives false; any other result gives true.
            if (form.ShowDialog() == DialogResult.Cancel)
                return false;
            output = form.Value;
            return true;
        }
    }
}
