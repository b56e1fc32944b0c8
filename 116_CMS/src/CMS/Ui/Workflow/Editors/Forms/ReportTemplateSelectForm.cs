using System;
using System.Windows.Forms;
using CMS.Business.Reports;

namespace CMS.Ui.Workflow.Editors.Forms
{
  /// <summary>
  /// Description of ReportTemplateSelectForm.
  /// </summary>
  public partial class ReportTemplateSelectForm : CMS.Ui.Forms.CMSForm
  {
    /// <summary>
    /// Class constructor
    /// </summary>
    public ReportTemplateSelectForm()
    {
      InitializeComponent();
      this.Text = string.Format(this.Text,
        CMS.Business.Domain.DomainManager.Instance.Domain, CMS.Ui.Util.Authentication.Instance.LoggedOnUser.FriendlyName);
    }

    /// <summary>
    /// Fire's the on load event.
    /// </summary>
    protected override void OnLoad(System.EventArgs e)
    {
      base.OnLoad(e);
      // The title is formatted once again on load, so any placeholders left after the constructor
      // are filled from the domain.
      this.Text = string.Format(this.Text, CMS.Business.Domain.DomainManager.Instance.Domain);
    }
  }
}
