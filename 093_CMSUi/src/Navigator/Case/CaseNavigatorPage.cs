/*
 * A tab page, captioned with the domain's plural case name, that builds its
 * CaseNavigatorTabControl only when Initialise is first called.
 */
using System.Windows.Forms;

using CMS.Ui.Navigator.Client;

using CMS.Config;
using CMS.Business.Configuration;


namespace CMS.Ui.Navigator.Case
{
	/// <summary>
	/// Summary description for CaseNavigatorPage
	/// </summary>
	public class CaseNavigatorPage : DevExpress.XtraTab.XtraTabPage
	{

		public CaseNavigatorPage()
		{
			InitializeComponents();
		}

		private void InitializeComponents()
		{
			Text = string.Format("View by {0}", Business.Domain.DomainManager.Instance.CasePlural);
		}

		public void Initialise()
		{
			if (!initialised)
			{
				// The wait cursor is restored in finally even if construction throws. The
				// initialised flag is set only after the control is added, so a failed attempt can
				// be retried.
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					caseNavigatorControl = new CaseNavigatorTabControl();
					this.Controls.Add(caseNavigatorControl);
					
					initialised = true;
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
		}

		private bool initialised = false;

		private CaseNavigatorTabControl caseNavigatorControl = null;

		public bool Initialised
		{
			get
			{
				return initialised;
			}
		}
	}
}
