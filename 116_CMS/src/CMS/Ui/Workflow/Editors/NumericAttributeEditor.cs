/*
 * Edits a whole-number activity attribute in a modal spin-box dialog. The inputs are the value, a
 * label and an optional flag.
 */
using System.Windows.Forms;

using CMS.Business.Workflow.Activities;

namespace CMS.Ui.Workflow.Editors
{
  /// <summary>
  /// Description of NumericAttributeEditor.
  /// </summary>
  public class NumericAttributeEditor : CMS.Business.Workflow.Activities.IActivityAttributeEditor
  {
    public bool Invoke(object[] inputs, ref object output)
    {
      if (inputs.Length != 2 && inputs.Length != 3)
        return false;
      else
      {
        // Parsing the value's text accepts a boxed 42 or the string "42"; non-numeric text throws
        // FormatException.
        int value = int.Parse(inputs[0].ToString());
        string property = (string)inputs[1];
        bool isCurrency = false;
        if (inputs.Length == 3)
        {
          isCurrency = (bool)inputs[2];
        }
        Forms.NumericEditorForm frm = new Forms.NumericEditorForm();
        frm.Property = property;
        // The spin box keeps its default 0 to 100 range, so a value such as 150 makes this
        // assignment throw.
        frm.Value = value;
        frm.StartPosition = FormStartPosition.CenterParent;

        if (frm.ShowDialog() == DialogResult.Cancel)
          return false;
        else
        {
          output = frm.Value;
          return true;
        }
      }
    }
  }
}
