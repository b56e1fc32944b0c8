/*
 * Holds the wizard's list of documents, filled from file paths, folders and drag-and-drop. Each
 * item's Tag holds either a path string or a DragAndDropDocument, and removal matches on either.
 * RemoveDocument can raise ScanDocumentRemoved with the removed path. Drag events are acted on
 * only when their arguments are Aspose FileDragEventArgs; an Aspose drop manager is registered
 * with each window handle. Both kinds of drop go through DragAndDropUiController to become list
 * items, and double-clicking a path item opens that file.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using CMS.Ui.Util;
using CMS.Ui.DragAndDrop;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc;
using System.Collections.Generic;
using CMS.Business.Localisation;
using CMS.Business.Domain;

namespace CMS.Ui.Scanning.Wizard
{
    /// <summary>
    /// Carries the path that was passed to RemoveDocument when ScanDocumentRemoved is raised.
    /// </summary>
    public class ScanDocumentRemovedEventArgs : EventArgs
    {
        public string ScanDocumentFilepath
        {
            get
            {
                return _scanDocumentPath;
            }
            set
            {
                _scanDocumentPath = value;
            }
        }
        private string _scanDocumentPath = string.Empty;

        public ScanDocumentRemovedEventArgs(string scanDocumentPath)
        {
            _scanDocumentPath = scanDocumentPath;
        }
    }

    public class ScanDocumentListView : BaseListView
    {
        /// <summary>
        /// The event is declared as a plain EventHandler, so handlers must cast the EventArgs to
        /// ScanDocumentRemovedEventArgs to read the path. The attribute applies to the event's
        /// backing delegate field, keeping subscribers out of serialisation.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler ScanDocumentRemoved;
        /// <summary>
        /// Created and registered in OnHandleCreated, and unregistered in OnHandleDestroyed.
        /// </summary>
        private Aspose.Email.Windows.Forms.FileDropTargetManager asposeFileDropMgr;

        private bool _enableInternalEmailDialog = true;

        public string DropAction;

        public ScanDocumentListView()
        {
            this.AllowDrop = true;
            ColumnHeader ch = new ColumnHeader();
            ch.Text = Local.Instance.GetText(500004);
            // A width of -2 makes the ListView size the column to its header text; as the last
            // column, it also stretches to fill the remaining width.
            ch.Width = -2;
            this.Columns.Add(ch);
            this.View = System.Windows.Forms.View.Details;
        }

        public bool EnableInternalEmailDialog
        {
            get
            {
                return _enableInternalEmailDialog;
            }
            set
            {
                _enableInternalEmailDialog = value;
            }
        }

        /// <summary>
        /// Expands folders recursively, files first and then subfolders, so a folder tree adds
        /// every file inside it. Any other entry goes to AddDocument(string) as a path, whether or
        /// not such a file exists.
        /// </summary>
        public void AddDocumentRange(System.Collections.ICollection filenames)
        {
            foreach (String filename in filenames)
            {
                if (System.IO.Directory.Exists(filename))
                {
                    this.AddDocumentRange(System.IO.Directory.GetFiles(filename));
                    this.AddDocumentRange(System.IO.Directory.GetDirectories(filename));
                }
                else
                {
                    this.AddDocument(filename);
                }
            }
        }

        /// <summary>
        /// Skips the add when any item's Text equals the given string. A new item shows the file
        /// name and keeps the full path in Tag, which RemoveDocument and OnDoubleClick match and
        /// open by.
        /// </summary>
        public void AddDocument(string filename)
        {
            bool exists = false;
            foreach (ListViewItem item in this.Items)
            {
                if (item.Text.Equals(filename))
                {
                    exists = true;
                    break;
                }
            }
            if (!exists)
            {
                ListViewItem item = new ListViewItem();
                item.ImageIndex = CMS.Ui.Doc.Images.DocumentImageUtil.GetImageIndex(filename);
                item.Text = System.IO.Path.GetFileName(filename);
                item.Tag = filename;
                this.Items.Add(item);
            }
        }

        /// <summary>
        /// This overload does no duplicate check. Its Tag holds the DragAndDropDocument, so a
        /// double-click does not open these items.
        /// </summary>
        public void AddDocument(DragAndDropDocument dropDocument)
        {
            ListViewItem item = new ListViewItem();

            item.Text = dropDocument.DocumentName;
            item.Tag = dropDocument;
            item.ImageIndex = CMS.Ui.Doc.Images.DocumentImageUtil.GetImageIndex(dropDocument.DocumentName);
            this.Items.Add(item);
        }

        /// <summary>
        /// Raises ScanDocumentRemoved for each path that matches an item.
        /// </summary>
        public void RemoveDocumentRange(System.Collections.ICollection filenames)
        {
            foreach (String filename in filenames)
            {
                this.RemoveDocument(filename, true);
            }
        }

        /// <summary>
        /// Removes the first item whose DragAndDropDocument FilePath, or whose Tag text, equals
        /// filename. The event is raised only when fireRemoveEvent is true and someone has
        /// subscribed. Any exception is logged and not rethrown.
        /// </summary>
        public void RemoveDocument(string filename, bool fireRemoveEvent)
        {
            try
            {
                foreach (ListViewItem item in this.Items)
                {
                    if (item.Tag is DragAndDropDocument && (item.Tag as DragAndDropDocument).FilePath == filename)
                    {
                        this.Items.Remove(item);

                        if (fireRemoveEvent && ScanDocumentRemoved != null)
                        {
                            ScanDocumentRemoved(this, new ScanDocumentRemovedEventArgs(filename));
                        }

                        // Only the first match is removed; the loop ends straight after Items is
                        // changed.
                        break;
                    }
                    else if (item.Tag.ToString().Equals(filename))
                    {
                        this.Items.Remove(item);

                        if (fireRemoveEvent && ScanDocumentRemoved != null)
                        {
                            ScanDocumentRemoved(this, new ScanDocumentRemovedEventArgs(filename));
                        }

                        break;
                    }
                }
            }
            catch (Exception e)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Clears every item without raising ScanDocumentRemoved.
        /// </summary>
        public void RemoveAll()
        {
            this.Items.Clear();
        }

        #region Override Events

        /// <summary>
        /// The Delete key removes the selected items directly, without raising ScanDocumentRemoved.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && this.SelectedItems.Count != 0)
            {
                foreach (ListViewItem item in this.SelectedItems)
                {
                    this.Items.Remove(item);
                }
            }
        }

        #endregion

        #region Drag'n'Drop

        /// <summary>
        /// Drag arguments that are not Aspose's are ignored. The FileGroupDescriptor format, the
        /// shell's format for virtual files such as mail items, selects the Outlook path, which
        /// shows its failures to the user. Every other drop goes to DoExplorerDrop.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            Aspose.Email.Windows.Forms.FileDragEventArgs fileData = e as Aspose.Email.Windows.Forms.FileDragEventArgs;
            if (fileData == null)
                return;

            // will not handle the drop ourselves, just need to add to list of files
            if (e.Data != null && e.Data.GetDataPresent("FileGroupDescriptor"))
            {
                this.DoOutlookDrop(e);
            }
            else
            {
                this.DoExplorerDrop(e);
            }
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
        }

        /// <summary>
        /// Sets the drag effect: file drops and virtual-file descriptors copy, a drag of ListView
        /// items such as OnItemDrag starts moves, and anything else is refused.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            Aspose.Email.Windows.Forms.FileDragEventArgs fileData = e as Aspose.Email.Windows.Forms.FileDragEventArgs;
            if (fileData == null)
                return;


            if (fileData.Data != null)
            {
                if (fileData.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    fileData.Effect = DragDropEffects.Copy;
                }
                else if (fileData.Data.GetDataPresent("FileGroupDescriptor"))
                {
                    fileData.Effect = DragDropEffects.Copy;
                }
                else if (fileData.Data.GetDataPresent(typeof(System.Windows.Forms.ListView.SelectedListViewItemCollection)))
                {
                    fileData.Effect = DragDropEffects.Move;
                }
                else
                {
                    fileData.Effect = DragDropEffects.None;
                }
            }
            else
            {    // No Data!  IE!
                // With no data object, the utility is asked for file names. The effect becomes
                // Copy only if it finds any, and otherwise stays as it was.
                var items = AsposeFileDragEventArgsUtility.FileNames(fileData, false);

                if (items.Count > 0)
                    fileData.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Applies the same rules as OnDragOver at the moment the drag first enters the list.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs e)
        {
            Aspose.Email.Windows.Forms.FileDragEventArgs fileData = e as Aspose.Email.Windows.Forms.FileDragEventArgs;
            if (fileData == null)
                return;


            if (fileData.Data != null)
            {
                if (fileData.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    fileData.Effect = DragDropEffects.Copy;
                }
                else if (fileData.Data.GetDataPresent("FileGroupDescriptor"))
                {
                    fileData.Effect = DragDropEffects.Copy;
                }
                else if (fileData.Data.GetDataPresent(typeof(System.Windows.Forms.ListView.SelectedListViewItemCollection)))
                {
                    fileData.Effect = DragDropEffects.Move;
                }
                else
                {
                    fileData.Effect = DragDropEffects.None;
                }
            }
            else
            {    // No Data!  IE!
                var items = AsposeFileDragEventArgsUtility.FileNames(fileData, false);

                if (items.Count > 0)
                    fileData.Effect = DragDropEffects.Copy;
            }
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            // we can only handle one or more selected items!!
            // no other types!
            if (this.SelectedItems.Count == 0)
                return;

            // Starts a drag that carries the SelectedListViewItemCollection, the type that the
            // drag handlers map to Move.
            base.DoDragDrop(this.SelectedItems, DragDropEffects.Move);
        }

        #endregion

        #region Open On Double Click

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);

            // Opens only a single selected item whose Tag is a path string to an existing file.
            // For a DragAndDropDocument item the string cast gives null, so the item is skipped.
            if (this.SelectedItems.Count != 1)
                return;

            string filename = this.SelectedItems[0].Tag as string;
            if (filename == null || !System.IO.File.Exists(filename))
            {
                return;
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            try
            {
                // Errors while opening are swallowed, so the cursor reset below always runs.
                DocumentOpenHelper.OpenDocument(filename);
            }
            catch (Exception) { }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        #endregion

        #region Drop

        /// <summary>
        /// Turns the dropped virtual files into DragAndDropDocuments and adds each non-null one.
        /// Any exception is reported in a message box instead of escaping from the drop event.
        /// </summary>
        private void DoOutlookDrop(DragEventArgs e)
        {
            try
            {
                Aspose.Email.Windows.Forms.FileDragEventArgs fileData = e as Aspose.Email.Windows.Forms.FileDragEventArgs;
                if (fileData == null)
                {
                    return;
                }

                List<DragAndDropDocument> droppedDocuments = DragAndDropUiController.Instance.GetDragDropDocuments(fileData, false);

                foreach (DragAndDropDocument dropDoc in droppedDocuments)
                {
                    if (dropDoc != null)
                    {
                        this.AddDocument(dropDoc);
                    }
                }
            }
            catch (Exception e2)
            {
                MessageBox.Show(Local.Instance.GetText(500036, e2.ToString()), Local.Instance.GetText(500019, DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void DoOutlookContentDrop(System.IO.Stream stream, string filename)
        {
            byte[] bytes = new byte[stream.Length];
            stream.Position = 0;
            stream.Read(bytes, 0, (int)stream.Length);
            System.IO.FileStream fileStream = new System.IO.FileStream(filename, System.IO.FileMode.Create);
            fileStream.Write(bytes, 0, bytes.Length);
            fileStream.Close();
        }

        /// <summary>
        /// Same conversion as DoOutlookDrop but without a catch, so exceptions here reach the drop
        /// handler.
        /// </summary>
        private void DoExplorerDrop(DragEventArgs e)
        {
            Aspose.Email.Windows.Forms.FileDragEventArgs fileData = e as Aspose.Email.Windows.Forms.FileDragEventArgs;
            if (fileData == null)
                return;


            List<DragAndDropDocument> droppedDocuments = DragAndDropUiController.Instance.GetDragDropDocuments(fileData, false);

            foreach (DragAndDropDocument dropDoc in droppedDocuments)
            {
                if (dropDoc != null)
                {
                    this.AddDocument(dropDoc);
                }
            }
        }

        /// <summary>
        /// The drop manager is created and registered each time a window handle is created, because
        /// drop-target registration belongs to that handle; OnHandleDestroyed unregisters it.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            this.AllowDrop = true;

            asposeFileDropMgr = new Aspose.Email.Windows.Forms.FileDropTargetManager(this);
            asposeFileDropMgr.EnsureRegistered(this);

            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            asposeFileDropMgr.EnsureUnRegistered(this);
            base.OnHandleDestroyed(e);
        }

        #endregion
    }
}
