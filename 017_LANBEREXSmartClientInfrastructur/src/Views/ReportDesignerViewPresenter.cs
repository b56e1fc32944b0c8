/*
 * Declares a presenter for IReportDesignerView that adds nothing beyond its SmartClientPresenter
 * base class.
 */
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Library.UI;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
	public class ReportDesignerViewPresenter : SmartClientPresenter<IReportDesignerView>
	{
		public ReportDesignerViewPresenter()
		{
		}
	}
}
