/*
 * Tree node for one will in the will registry tree. Its context menu offers Open, Modify and
 * Delete, and a double-click runs Open; each command is bound to the node's tree view.
 */
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Registrar.TreeNodes;

using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Will;
using CMS.Ui.Notification;
using CMS.Ui.Will.MenuCommands;

namespace CMS.Ui.Will.Registrar
{
    public class WillRegistrarTreeNode : RegistrarTreeNode
    {
        private WillInfo willInfo = null;
        private EventSinkResponse response = null;
        public WillRegistrarTreeNode( EventSinkResponse response )
        {
            this.ImageIndex = CMSImageList.Instance.Case;
            this.SelectedImageIndex = CMSImageList.Instance.Case;
            this.response = response;
        }
        public WillInfo Will
        {
            get { return this.willInfo; }
            // The value must not be null, because its ToString gives the label. When any will node
            // is selected in the tree, not only this one, the properties panel is rebuilt, so an
            // update to the shown will appears at once.
            set 
            {
                this.willInfo = value; 
                this.Text = this.willInfo.ToString();
                if ( this.TreeView != null )
                {
                    if ( this.TreeView.SelectedNode is WillRegistrarTreeNode )
                    {
                        WillTreeView wTV = this.TreeView as WillTreeView;
                        wTV.InvalidateProperties();
                    }
                }
            }
        }

        public override CMSMenuCommand[] ContextMenuItems
        {
            get
            {
                // A fresh set of commands is built each time this property is read.
                return new CMSMenuCommand[]
                {
                    new OpenWillMenuCommand( this.TreeView as WillTreeView ), 
                    new ModifyWillMenuCommand( this.TreeView as WillTreeView ), 
                    new DeleteWillMenuCommand( this.TreeView as WillTreeView )
                };
            }
        }

        public override void OnDoubleClick()
        {
            OpenWillMenuCommand cmd = new OpenWillMenuCommand( this.TreeView as WillTreeView );
            cmd.PerformClick();
        }

    }
}
