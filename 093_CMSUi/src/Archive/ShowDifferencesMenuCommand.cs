/*
 * Compares two versions selected in a list view. It shows the differences, or saves them as a
 * linked document when built with saveChanges. OnClick runs only with exactly two rows selected
 * and resolves each row to a downloaded local file through GetDocumentLocation. It then passes
 * both paths, with the rows' documents, to WordDocCompareController.ShowDifferences.
 * GetDocumentLocation tells the user why a row cannot be used, so OnClick simply stops on an empty
 * or null path.
 */
using System;
using CMS.Business.Doc;
using CMS.Ui.MenuCommands;
using CMS.Ui.Images;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using CMS.Ui.Doc.Controller;
using CMS.Business.Domain;
using CMS.Ui.Forms;
using CMS.Business.Exceptions;
using CMS.Ui.Status;
using CMS.Business.Util;

namespace CMS.Ui.Archive
{
    public class ShowDifferencesMenuCommand : CMSMenuCommand
    {
        #region Fields

        private IDocumentInfo documentInfo = null;
        private BaseListView listView = null;
        bool saveChanges = false;

        #endregion

        #region Constructors

        public ShowDifferencesMenuCommand(BaseListView listView, IDocumentInfo documentInfo, bool saveChanges = false)
        {
            this.Text = (saveChanges) ? "Save Differences" : "Show Differences";
            this.documentInfo = documentInfo;
            this.listView = listView;
            this.saveChanges = saveChanges;
            this.ImageIndex = CMSImageList.Instance.ShowHistory;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a local path for the row's document. It returns null when the file is open. It
        /// returns an empty string when the row holds no document, the download gives no path, the
        /// file type is not comparable or the user cancels.
        /// </summary>
        private string GetDocumentLocation(ListViewItem documentItem)
        {
            if (!(documentItem.Tag is IDocumentInfo))
                return string.Empty;

            try
            {
                IDocumentInfo documentInfo = ((IDocumentInfo)(documentItem.Tag));
                string filename = DocumentController.DownloadDocument(documentInfo, null);
                if (FileSystemLayer.IsFileOpen(filename))
                {
                    MessageBox.Show(string.Format("The document '{0}' is currently open. Please close it before attempting to continue.", Path.GetFileName(documentItem.Text)), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return null;
                }

                if (filename == null || filename == string.Empty)
                {
                    MessageBox.Show("The document associated with this change is not present in the Archive.",
                        string.Format("{0} - Open Document Version", DomainManager.Instance.Domain),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return string.Empty;
                }
                else if (!WordDocCompareController.IsComparable(filename))
                {
                    MessageBox.Show(string.Format("The document '{0}' cannot be compared", Path.GetFileName(filename)), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return string.Empty;
                }

                return filename;
            }
            catch (UserCancelledException)
            {
                return string.Empty;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Exactly two rows are required because ShowDifferences compares one pair.
            if (listView.SelectedItems.Count != 2) return;
            try
            {
                // OrderedSelectedItems fixes which row becomes A and which becomes B, and so which
                // file is passed first to the comparison.
                List<ListViewItem> items = new List<ListViewItem>(listView.OrderedSelectedItems);

                string filenameA = GetDocumentLocation(items[0]);
                string filenameB = GetDocumentLocation(items[1]);

                // Both null and empty mean a row was refused and any message has already been
                // shown, so nothing more is done.
                if (filenameA == null || filenameA.ToString() == string.Empty || filenameB == null || filenameB == string.Empty)
                {
                    return;
                }

                WordDocCompareController.ShowDifferences(filenameA, filenameB, saveChanges, documentInfo, items[0].Tag as IDocumentInfo, items[1].Tag as IDocumentInfo);
            }
            catch (Exception exc)
            {
                Business.Util.CMSLogger.Logger.Error(exc);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion
    }
}
