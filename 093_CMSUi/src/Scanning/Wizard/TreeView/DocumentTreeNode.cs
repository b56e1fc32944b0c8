/*
 * Tree node that stands for one document. It shows the document's name and icon, keeps the
 * document in Tag and opens it on double-click. Failures are reported in a message box, except
 * when the user cancels.
 */
using System;
using CMS.Business.Doc;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Images;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Util;
using CMS.Business.Util;
using CMS.Business.FreeImageAPI;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using System.Windows.Forms;

namespace CMS.Ui.Scanning.Wizard.TreeView
{
    public class DocumentTreeNode : BaseTreeNode
    {
        public IDocumentInfo Document { get { return Tag as IDocumentInfo; } }

        /// <summary>
        /// The node is marked loaded at creation, and the icon is chosen from the document by
        /// DocumentImageUtil.
        /// </summary>
        public DocumentTreeNode(IDocumentInfo document)
        {
            this.Text = document.Name;
            this.Tag = document;


            // Clear the Tree
            this.Nodes.Clear();
            this.loaded = true;

            this.SelectedImageIndex = this.ImageIndex = DocumentImageUtil.GetImageIndex(document);
        }

        /// <summary>
        /// Neither branch adds child nodes; the else branch only keeps loaded false.
        /// </summary>
        public override void Load()
        {
            if (loaded)
            {
                // do nothing
            }
            else
            {
                // Do Nothing
                this.loaded = false;
            }
        }

        public override void OnDoubleClick()
        {
            try
            {
                DocumentOpenHelper.OpenDocument(Document);
            }
            catch (UserCancelledException)
            {
                // do nothing
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Opening Documents", ex);
                // The cursor is reset before the message box so the error appears with the normal
                // cursor. The finally block covers the success and cancel paths.
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Open the document due to " + ex.ToString() + ". Check to ensure that the document is not already in use.", "CMS - Open Document - Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
