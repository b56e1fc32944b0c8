/*
 * Edits a BranchAttribute in a modal BranchAttributeForm and passes the sub field to the form's
 * Subs; exactly one input is required, and Cancel returns false with output untouched.
 */
using System.Windows.Forms;
using CMS.Ui.Workflow.Activities;

namespace CMS.Ui.Workflow.Editors.Forms
{
  public class BranchAttributeAttributeEditor : CMS.Business.Workflow.Activities.IActivityAttributeEditor
  {
    /// <summary>
    /// Forwarded to BranchAttributeForm.Subs, which hands it to the model tree view; subclasses can
    /// set it in their constructors.
    /// </summary>
    protected bool sub = true;
    public bool Invoke(object[] inputs, ref object output)
    {
      // Verify input parameters
      if (inputs.Length != 1)
        return false;

      // Create and verify a new value from current value
      BranchAttributeForm form = new BranchAttributeForm();
      form.Subs = sub;
      form.Attribute = inputs[0] as BranchAttribute;
      form.StartPosition = FormStartPosition.CenterParent; // override designer setting
      if (form.ShowDialog() == DialogResult.Cancel)
        return false;

      // Return edited value
      output = form.Attribute;
      return true;
    }
  }
}
