/*
 * IClientLoader whose Load leaves the client node unchanged, exposed as a shared instance.
 */
using CMS.Ui.Forms;
using CMS.Ui.Status;

namespace CMS.Ui.Client.TreeView.TreeNodes
{
    public class DoNothingLoader : IClientLoader
    {
       private static DoNothingLoader instance = new DoNothingLoader();
       public static DoNothingLoader Instance
       {
           get
           {
               return instance;
           }
       }

        #region IClientLoader Members

        /// <summary>
        /// No child nodes are added or removed.
        /// </summary>
        public void Load(BaseTreeView treeView, ClientTreeNode clientNode)
        {
        }

        #endregion
    }
}
