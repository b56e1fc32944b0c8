/*
 * A BranchAttributeAttributeEditor whose constructor sets sub to true, so the form's Subs is true.
 */
using System.Windows.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{
  using Activities;
  using Business.Domain;

  public class BranchAttributeSubValueTypeEditor : BranchAttributeAttributeEditor
  {
    public BranchAttributeSubValueTypeEditor()
    {
      sub = true;
    }
  }
}
