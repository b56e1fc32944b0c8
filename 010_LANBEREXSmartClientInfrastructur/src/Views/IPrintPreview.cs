using DevExpress.XtraReports.UI;
using LANBEREX.SmartClient.Infrastructure.Interface;
using DevExpress.XtraPrinting;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Infrastructure.Library.Views
{
	/// <summary>
	/// Defines the external behavior of a print preview form.  The print preview form is designed to show only the report itself
	/// along with standard DevExpress print preview functionality, but no additional chrome.
	/// </summary>
	public interface IPrintPreviewView
	{
        void OpenReport(XtraReport report);
        /// <summary>
        /// Combines a printable body with a separate report used as its header.
        /// </summary>
        void OpenReport(IPrintable body, XtraReport header);
		bool AllowClose { get; set; }
		/// <summary>
		/// Tracks which of the three preview phases the form is in.
		/// </summary>
		PrintPreviewDisplayState DisplayState { get; set; }
		XtraReport Report { get; }
	}

	public enum PrintPreviewDisplayState
	{
		InitialState,
		GeneratingReport,	
		DisplayingReport
	}
}
