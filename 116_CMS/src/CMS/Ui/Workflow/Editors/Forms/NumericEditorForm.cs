/*
 * Shows one spin box for editing a whole number under a caller-supplied label.
 */
using System.Windows.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{
  /// <summary>
  /// Description of NumericEditorForm.
  /// </summary>
  public partial class NumericEditorForm : CMS.Ui.Forms.CMSForm
  {
    public NumericEditorForm()
    {
      InitializeComponent();

      // It formats the title with the domain name and switches off label auto-sizing, so the
      // controls must already exist.
      CustomInitializeComponent();
    }
  }

}
