/*
 * Shows a list of query categories and closes with OK only once one is selected.
 */
using System.Windows.Forms;


namespace CMS.Ui.Workflow.Editors.Forms
{
  /// <summary>
  /// Description of InfoQueryForm.
  /// </summary>
  public partial class InfoQueryForm : CMS.Ui.Forms.CMSForm
  {
    public InfoQueryForm()
    {
      // This must run first because the next call fills the list and formats the title, and both
      // need the controls created here.
      InitializeComponent();

      CustomInitializeComponent();
    }
  }

}
