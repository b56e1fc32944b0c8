/*
 * Builds the free-text feedback dialog; the domain name fills its title when the form loads.
 */
using System.Windows.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{
  public partial class GetUserFeedbackForm : CMS.Ui.Forms.CMSForm
  {
    public GetUserFeedbackForm()
    {
      InitializeComponent();
    }
  }
}
