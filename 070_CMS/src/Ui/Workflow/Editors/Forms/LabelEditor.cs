/*
 * Edits a label collection attribute in a modal dialog configured by a label type, and returns the
 * edited collection through output.
 */
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using System.Windows.Forms;
using NorveVia.Forms;
using CMS.Business.Workflow.Requests;

namespace CMS.Ui.Workflow.Editors.Forms
{

    public class LabelEditor : IActivityAttributeEditor
    {
        /// <summary>
        /// Invokes the specified inputs.
        /// </summary>
        /// <param name="inputs">The inputs.</param>
        /// <param name="output">The output.</param>
        /// <returns></returns>
        public bool Invoke(object[] inputs, ref object output)
        {
            // Expects two inputs: the current LabelCollection first, then the label type.
            if (inputs.Length != 2)
                return false;

            // The as cast turns a non-collection first input into null instead of throwing, while
            // the label type cast throws on a mismatched second input.
            LabelEditorForm form = new LabelEditorForm((LANBEREX.Accounting.Interface.Constants.LabelType)inputs[1], inputs[0] as LabelCollection);
            form.Value = inputs[0] as LabelCollection;
            form.StartPosition = FormStartPosition.CenterParent;
            if (form.ShowDialog() == DialogResult.Cancel)
                return false;
            output = form.Value;
            return true;
        }
    }
}
