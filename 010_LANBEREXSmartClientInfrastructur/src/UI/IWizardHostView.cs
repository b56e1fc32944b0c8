/*
 * Contract for the window hosting wizard pages, with a settable title and description, flags
 * enabling next, back, cancel and finish, closing, and auto close on finish.
 */
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    public interface IWizardHostView
    {
        bool AutoCloseOnFinish { get; set; }
        string Title { get; set; }
        string Description { get; set; }
        bool CanProceed { get; set; }
        bool CanMoveBack { get; set; }
        bool CanCancel { get; set; }
        bool CanFinish { get; set; }
        void Close();
    }
}
