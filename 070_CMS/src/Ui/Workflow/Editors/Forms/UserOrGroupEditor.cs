/*
 * Picks a user or group for a workflow activity attribute in a modal dialog, returning a
 * SecurityEntityWorkflowAggregate through output.
 */
using System.Windows.Forms;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using NorveVia.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{

    public class UserOrGroupEditor : IActivityAttributeEditor
    {
        /// <summary>
        /// Invokes the specified inputs.
        /// </summary>
        /// <param name="inputs">The inputs.</param>
        /// <param name="output">The output.</param>
        /// <returns></returns>
        public bool Invoke(object[] inputs, ref object output)
        {
            // A single input is required; otherwise false is returned before the dialog is
            // created.
            if (inputs.Length != 1)
                return false;
            UserOrGroupEditorForm form = new UserOrGroupEditorForm();
            form.Value = (SecurityEntityWorkflowAggregate)inputs[0];
            form.StartPosition = FormStartPosition.CenterParent;
            // Cancel returns false; any other result returns true with the form's value.
            if (form.ShowDialog() == DialogResult.Cancel)
                return false;
            output = form.Value;
            return true;
        }
    }
}
