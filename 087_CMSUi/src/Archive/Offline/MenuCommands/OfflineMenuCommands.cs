/*
 * Menu commands for the offline case archive tree list view. The abstract base keeps the view it
 * acts on, reads the case from the view's Tag, and reaches the offline data by casting the view to
 * OfflineCaseArchiveTreeListView. The open command wires its own Click to Execute. Execute maps
 * each selected document to its work-area path, checks that the file exists, and opens it.
 */
namespace CMS.Ui.Archive.Offline.MenuCommands
{
    using System;
    using System.Windows.Forms;

    using CMS.Business;
    using CMS.Business.Doc;
    using CMS.Business.Case;
    using CMS.Business.Domain;
    using CMS.Business.Security;
    using CMS.Business.DataDriven;
    using CMS.Business.Archive;

    using CMS.Ui.Forms;
    using CMS.Ui.Images;
    using CMS.Ui.Forms.OldListView;
    using CMS.Ui.MenuCommands;
    using CMS.Ui.Archive.Offline.TreeListNodes;
    using CMS.Ui.Forms.Doc;


    /// <summary>
    /// 
    /// </summary>
    public abstract class OfflineBaseMenuCommand : CMSMenuCommand
    {
        #region Properties

        public CaseInfo Case
        {
            // Returns null when the Tag holds anything other than a CaseInfo, since the cast uses
            // as.
            get { return this._innerTreeListView.Tag as CaseInfo; }
        }

        public OfflineData Offline
        {
            // The direct cast throws InvalidCastException if the view passed to the constructor is
            // not an OfflineCaseArchiveTreeListView.
            get { return ((OfflineCaseArchiveTreeListView)this._innerTreeListView).Offline; }
            set { ((OfflineCaseArchiveTreeListView)this._innerTreeListView).Offline = value; }
        }

        #endregion

        #region Attributes

        protected BaseTreeListView _innerTreeListView = null;

        #endregion

        #region Constructors

        public OfflineBaseMenuCommand(BaseTreeListView innerTreeListView)
        {
            _innerTreeListView = innerTreeListView;
        }

        #endregion
    }

    public class OpenOfflineDocumentsMenuCommand : OfflineBaseMenuCommand
    {
        #region Constructors

        public OpenOfflineDocumentsMenuCommand(BaseTreeListView innerTreeListView)
            : base(innerTreeListView)
        {
            this.Text = "Open Documents...";
            this.ImageIndex = CMSImageList.Instance.Open;
            this.Click += new EventHandler(this.Execute);
        }
        #endregion

        #region EventHandlers

        public void Execute(Object sender, EventArgs e)
        {
            try
            {
                ICaseInfoDescriptor ccDes = new CaseInfoDescriptor(String.Empty, this.Case.ID, this.Case.ClientId, this.Case.Name, this.Case.Reference, false);
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // The typed loop variable casts every selected node, so a selected category node
                // throws here and the catch below handles it.
                foreach (DocumentOfflineTreeListNode node in _innerTreeListView.SelectedNodes)
                {
                    String sourceFullPath = OfflineArchiveHelper.Instance.MakeCurrentWorkareaLocation(node.Document);

                    if (!CMS.Business.Doc.FileSystemLayer.FileExists(sourceFullPath))
                    {
                        MessageBox.Show("Could not find the document " + sourceFullPath + ". The current offline " + CMS.Business.Domain.DomainManager.Instance.CaseSingular + " definition is out of sync.", "Open Document", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Stops at the first missing file, so selected documents after it are not
                        // opened.
                        return;
                    }

                    DocumentOpenHelper.OpenDocument(sourceFullPath);
                }
            }
            catch (Exception)
            {
                // Puts the cursor back before the message box so the dialog does not appear under
                // the wait cursor.
                Cursor.Current = System.Windows.Forms.Cursors.Default;
                MessageBox.Show("Failed to Open the document, make sure that the document is not already open and try again. If the problem persists contact Technical Support.", "CMS (Offline) - Archive - Open Document", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        #endregion
    }
}
