/*
 * Edits one activity attribute in the modal query dialog. It returns true and sets output only
 * when the dialog ends with OK.
 */
using System.Windows.Forms;

using CMS.Business.Workflow.Activities;



namespace CMS.Ui.Workflow.Editors
{
  /// <summary>
  /// Description of InfoQueryAttributeEditor.
  /// </summary>
  public class InfoQueryAttributeEditor : CMS.Business.Workflow.Activities.IActivityAttributeEditor
  {
    public bool Invoke(object[] inputs, ref object output)
    {
      // Any input count other than one rejects the edit without showing a dialog.
      if (inputs.Length != 1)
      {
        return false;
      }
      else
      {
        Forms.InfoQueryForm frm = new Forms.InfoQueryForm();
        frm.Value = inputs[0] as CMS.Ui.Workflow.Activities.InfoQuery;
        frm.StartPosition = FormStartPosition.CenterParent;

        // Closing the window also yields Cancel, and output is then left untouched.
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
