using System.Windows.Forms;

using CMS.Ui.Scanning.Wizard;

namespace CMS.Ui.DragAndDrop
{
    /// <summary>
    /// A tab that a drag and drop form can host; the form sets ScanDocumentListView before the tab
    /// shows scanned documents.
    /// </summary>
    public interface IDragDropFormTab
    {
        /// <summary>
        /// The name of the tab.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// A container for the control.
        /// </summary>
        Control Control { get; }

        /// <summary>
        /// A control for displaying the scanned documents.
        /// </summary>
        ScanDocumentListView ScanDocumentListView { set; }

        /// <summary>
        /// Whether or not the tab is enabled.
        /// </summary>
        bool Enabled { get; }
    }
}
