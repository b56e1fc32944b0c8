/*
 * Extends the progress callback into a progress view with a settable image and text, a percentage,
 * a marquee mode for progress of unknown length, and a switch that allows cancelling.
 */
using LANBEREX.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using System.Windows.Forms;
using System.Drawing;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    public interface IProgressInfoView : IProgressCallback
    {
        Image Image { get; set; }
        string Text { get; set; }
		bool MarqueeMode { get; set; }
		int Percentage { get; set; }
        bool AllowCancel { get; set; }
    }//interface IProgressInfoView
}
