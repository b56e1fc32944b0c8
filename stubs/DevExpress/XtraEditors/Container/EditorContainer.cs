// Stand-in for DevExpress (DevExpress.XtraEditors.Container): the base of controls that host in-place
// editors (grids, trees): their repository items, tooltip controller and look and feel.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Container
{
    public class EditorContainer : Control, ISupportInitialize
    {
        readonly RepositoryItemCollection repositoryItems;
        readonly UserLookAndFeel lookAndFeel;
        ToolTipController toolTipController;

        public EditorContainer()
        {
            repositoryItems = new RepositoryItemCollection(this);
            lookAndFeel = new UserLookAndFeel(this);
        }

        /// <summary>The repository items of this control's columns.</summary>
        public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }
        /// <summary>A shared repository whose items columns may also use.</summary>
        public PersistentRepository ExternalRepository { get; set; }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public IDXMenuManager MenuManager { get; set; }

        public ToolTipController ToolTipController
        {
            get { return toolTipController; }
            set
            {
                toolTipController?.RemoveClientControl(this);
                toolTipController = value;
                toolTipController?.AddClientControl(this);
            }
        }

        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }
}
