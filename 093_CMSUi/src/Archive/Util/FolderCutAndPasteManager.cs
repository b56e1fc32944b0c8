/*
 * Holds one folder waiting to be cut or copied and pastes it into a target folder on an STA worker
 * thread, behind a modal marquee ProgressWindow. Copy and Cut here clear the document clipboard.
 * DocumentCutAndPasteManager's Cut, and its Copy when given documents, clear this one. Paste does
 * not clear the stored folder, so it can be pasted again.
 */
using System;
using CMS.Business.Doc.Folder;
using CMS.Business.Domain;
using System.Threading;
using CMS.Ui.Util;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Archive.Util;
using CMS.Business.Util;
using System.Windows.Forms;

namespace CMS.Ui.Archive.Util
{
    public class FolderCutAndPasteManager
    {
        public static FolderCutAndPasteManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// A null folder means nothing is waiting to be pasted; _cut chooses a move or a duplicate.
        /// </summary>
        IFolderInfo _cutCopyfolder = null;
        bool _cut = false;


        public void Copy(IFolderInfo folderInfo)
        {
            _cutCopyfolder = folderInfo;
            _cut = false;
            DocumentCutAndPasteManager.Instance.Clear();
        }

        public void Cut(IFolderInfo folderInfo)
        {

            _cutCopyfolder = folderInfo;
            _cut = true;
            DocumentCutAndPasteManager.Instance.Clear();
        }

        public void Clear()
        {
            // _cut is left as it is; Copy and Cut always set it again before the next use.
            _cutCopyfolder = null;
        }

        public bool HasPaste
        {
            get { return _cutCopyfolder != null; }
        }

        public bool CanPaste(InfoFolder folderInfo)
        {
            // Both remaining branches return true, so any stored folder can be pasted anywhere;
            // the target argument is not examined.
            if (!HasPaste)
            {
                return false;
            }
            else if (!_cut)
            {
                return true;
            }
            else if (_cut)
            {
                return true;
            }

            return false;
        }

        public bool Paste(InfoFolder pasteToFolderInfo)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (!CanPaste(pasteToFolderInfo))
                {
                    return false;
                }

                ProgressWindow progresswindow = new ProgressWindow();
                progresswindow.Style = ProgressBarStyle.Marquee;
                progresswindow.Text = "Paste";
                // Slot order expected by both worker methods: window, source folder, target
                // folder.
                object[] parameter = new object[] { progresswindow, _cutCopyfolder, pasteToFolderInfo };


                if (_cut)
                {
                    Thread pasteThread = new Thread(ExplorerDocumentAction.Instance.PasteCutFolder);
                    pasteThread.SetApartmentState(ApartmentState.STA);
                    pasteThread.Start(parameter);
                }
                else
                {
                    Thread pasteThread = new Thread(ExplorerDocumentAction.Instance.PasteCopyFolder);
                    pasteThread.SetApartmentState(ApartmentState.STA);
                    pasteThread.Start(parameter);
                }

                progresswindow.ShowDialog();

                // Cancelling returns false; in either case the stored folder stays set.
                if (progresswindow.UserCanceled)
                {
                    return false;
                }
                return true;
            }
            catch (System.Exception exception)
            {
                CMSLogger.Logger.Error(exception);

                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Paste the folder.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }


        public FolderCutAndPasteManager()
        {
        }

        private static FolderCutAndPasteManager instance = new FolderCutAndPasteManager();
    }
}
