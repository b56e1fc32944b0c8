/*
 * Edits a BranchComparison in a modal BranchComparisonForm: it needs exactly one input, passes it
 * to the form's Value, and for any result but Cancel writes the form's new Value to output and
 * returns true.
 */
using System.Windows.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{
  using Activities;
  using Business.Domain;

  public class BranchComparisonAttributeEditor : CMS.Business.Workflow.Activities.IActivityAttributeEditor
  {
    public bool Invoke(object[] inputs, ref object output)
    {
      // Verify input parameters
      if (inputs.Length != 1)
        return false;

      // Create and verify a new value from current value
      BranchComparisonForm form = new BranchComparisonForm();
      form.Value = inputs[0] as BranchComparison;
      form.StartPosition = FormStartPosition.CenterParent; // override designer setting
      if (form.ShowDialog() == DialogResult.Cancel)
        return false;

      // Return edited value
      output = form.Value;
      return true;
    }
  }
}
