namespace CMS.Ui.Case.TreeView
{
    using CMS.Business.Case;
    using CMS.Business.Client;
    using CMS.Ui.Client.TreeView;
    using CMS.Ui.Util;

    /// <summary>
    /// Case tree view that holds a reference to an AllCaseViewer.
    /// </summary>
    public class AllCaseTreeView : CaseTreeView
    {
        /// <summary>
        /// Stays null until Viewer is assigned.
        /// </summary>
        private AllCaseViewer viewer = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="AllCaseTreeView"/> class.
        /// </summary>
        public AllCaseTreeView()
        {
        }

        /// <summary>
        /// Gets or sets the viewer.
        /// </summary>
        /// <value>The viewer.</value>
        public AllCaseViewer Viewer
        {
            get
            {
                return this.viewer;
            }

            set
            {
                this.viewer = value;
            }
        }
    }
}
