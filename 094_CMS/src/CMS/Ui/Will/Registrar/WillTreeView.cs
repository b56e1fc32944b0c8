/*
 * Tree view for the will registry that keeps its nodes sorted, finds will nodes by ID and forwards
 * property refreshes to the viewer that owns it.
 */
using System.Windows.Forms;

using CMS.Ui.Forms;
using CMS.Ui.Registrar;
using CMS.Ui.Will.Registrar;
using CMS.Ui.Registrar.TreeNodes;
using CMS.Ui.Registrar.MenuCommands;
using CMS.Ui.Case.TreeNodes;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Util;

using CMS.Business;
using CMS.Business.Case;
using CMS.Business.Will;
using CMS.Business.Util;
using CMS.Business.DataDriven;

namespace CMS.Ui.Will.Registrar
{
    public class WillTreeView : RegistrarTreeView
    {
        /// <summary>
        /// Must be set through Viewer before InvalidateProperties is called, because that call goes
        /// straight to it.
        /// </summary>
        WillRegistrarViewer viewer = null;

        public WillTreeView()
        {
            this.Sorted = true;
        }

        public WillRegistrarViewer Viewer
        {
            set { this.viewer = value; }
        }

        /// <summary>
        /// Linear search over the top-level client nodes and their children, returning the first
        /// will with a matching ID, or null when none has it. The typed foreach variables cast each
        /// node, so the root must hold only client nodes and the level beneath them only will
        /// nodes.
        /// </summary>
        public WillRegistrarTreeNode GetWillNode( int willID )
        {
            foreach ( ClientRegistrarTreeNode clientNode in this.Nodes )
            {
                foreach ( WillRegistrarTreeNode node in clientNode.Nodes )
                {
                    if ( node.Will.ID == willID )
                        return node;
                }
            }
            return null;
        }

        public override void InvalidateProperties()
        {
            this.viewer.InvalidateProperties();
        }
    }
}
