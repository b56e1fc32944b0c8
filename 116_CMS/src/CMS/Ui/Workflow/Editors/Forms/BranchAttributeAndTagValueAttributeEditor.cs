/*
 * Edits a BranchAttribute in a modal BranchAttributeForm with tag values enabled, writing the
 * dialog's attribute to output and returning true unless the dialog closes with Cancel.
 */
using System;
using System.Windows.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{
  using Activities;
  using Business.Domain;

  public class BranchAttributeAndTagValueAttributeEditor : CMS.Business.Workflow.Activities.IActivityAttributeEditor
  {
    public bool Invoke(object[] inputs, ref object output)
    {
      // Verify input parameters
      if (inputs.Length != 1)
        return false;

      // Create and verify a new value from current value
      BranchAttributeForm form = new BranchAttributeForm();
      // Set before Attribute because the Attribute setter reads this flag to decide whether the
      // text box is editable.
      form.AllowTagValue = true;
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
