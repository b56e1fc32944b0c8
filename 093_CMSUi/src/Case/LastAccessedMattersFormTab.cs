/*
 * Supplies two drag-and-drop form tabs: one hosts a matter search control and the other hosts the
 * last-accessed matters viewer. Each tab keeps the scan document list view it is given and hands
 * it to a new control built on every read of Control. Each tab is switched on only by its own
 * configuration flag, which is off by default.
 */
using CMS.Business.Util;
using CMS.Ui.DragAndDrop;

namespace CMS.Ui.Case
{
    public class SearchDragDropFormTab : IDragDropFormTab
    {
        public string Name
        {
            get
            {
                return "Search";
            }
        }

        /// <summary>
        /// A new control is built on every read, so the list view must be set before Control is
        /// read for the new control to receive it.
        /// </summary>
        public System.Windows.Forms.Control Control
        {
            get
            {
                Ui.Forms.MatterFindControl findControl = new CMS.Ui.Forms.MatterFindControl();
                findControl.ScanDocumentListView = _scListView;
                
                return findControl;
            }
        }

        private Ui.Scanning.Wizard.ScanDocumentListView _scListView = null;
        public CMS.Ui.Scanning.Wizard.ScanDocumentListView ScanDocumentListView
        {
            set
            {
                _scListView = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.dragdrop.form.listsearch.enabled", false);
            }
        }
    }

    public class LastAccessedDragDropFormTab : IDragDropFormTab
    {
        public string Name
        {
            get
            {
                return "Last Accessed";
            }
        }

        /// <summary>
        /// The viewer's data is loaded before the list view is attached, and the viewer's setter
        /// also turns on dropping into its tree.
        /// </summary>
        public System.Windows.Forms.Control Control
        {
            get
            {
                LastFiftyViewer viewer = new LastFiftyViewer();
                viewer.InitializeData();
                viewer.ScanDocumentListView = _scListView;
                return viewer;
            }
        }

        private Ui.Scanning.Wizard.ScanDocumentListView _scListView = null;
        public CMS.Ui.Scanning.Wizard.ScanDocumentListView ScanDocumentListView 
        {
            set 
            { 
                _scListView = value; 
            }
        }
        public bool Enabled
        {
            get
            {
                return CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.dragdrop.form.lastaccessed.enabled", false);
            }
        }
    }
}
