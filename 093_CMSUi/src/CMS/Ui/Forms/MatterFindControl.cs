/*
 * A Windows Forms control that searches matters using the filled criteria boxes, lists the hits,
 * and imports files dropped onto a hit into that matter. RunSearch builds a query string from the
 * boxes and the archived check box, runs it through the search session, and adds one list item per
 * result, tagged with a SearchPrecedenceTag that holds the result and its rank. A drop on a row
 * gathers the dragged files and any unsplit email attachments, then runs ImportDocuments on a
 * separate STA thread while a modal progress window blocks the UI thread. ImportDocuments hands
 * each file to ImportDocument, and both write into a shared dictionary that the drop handler reads
 * once the progress window has closed. A left click on a case result opens it, and a right click
 * shows its menu commands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Exceptions;
using CMS.Business.Notification;
using CMS.Business.Search;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui;
using CMS.Ui.Archive;
using CMS.Ui.Archive.Beta;
using CMS.Ui.DragAndDrop;
using CMS.Ui.Forms.Navigator;
using CMS.Ui.Images;
using CMS.Ui.InternalEmail;
using CMS.Business.Localisation;
using CMS.Ui.MenuCommands;
using CMS.Ui.Navigator;
using CMS.Ui.Notification;
using CMS.Ui.Scanning.Wizard;
using CMS.Ui.Search;
using CMS.Ui.Util;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Doc.Email;
using CMS.Ui.Doc;
using CMS.Data.Archive;
using CMS.Ui.Forms.Doc;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// The designer builds a criteria panel docked at the top, a splitter, and a fill panel. The
    /// results list is created in code and added to the fill panel, so it only exists after the
    /// constructor has run.
    /// </summary>
    public class MatterFindControl : UserControl
    {
        System.Windows.Forms.Panel panel1;
        System.Windows.Forms.Splitter splitter1;
        System.Windows.Forms.Panel panel2;
        private TextBox _txtLastName;
        private TextBox _txtFileNumber;
        private TextBox _txtAddress;
        private TextBox _txtReference;
        private Label label5;
        private Label label3;
        private Label label2;
        private Label label1;
        private Button _btnSearch;
        private TextBox _txtMatterName;
        private Label label6;
        private Button _btnClear;
        private CheckBox checkBox1;
        /// <summary>
        /// Stays null until CustomInitialiseComponent runs. Every handler in this class
        /// dereferences it without a check.
        /// </summary>
        private BaseListView _listView = null;
        /// <summary>
        /// Maps each search index name to a column header text. RunSearch uses each value in two
        /// ways: it compares it with the first column's header, and it uses it as a sub-item Name.
        /// So every value must match both a header text and a sub-item name. "Reference" is the
        /// first column's header, so the matterReference value goes to the item text rather than to
        /// a sub-item.
        /// </summary>
        private Dictionary<string, string> _indexedFields = new Dictionary<string, string>()
        {
            { "client.displayaddress", "Address" },
            { "client.name", "Client Name" },
            { "matter", "Matter Name" },
            { "matterReference", "Reference" },
            { "fileNumber", "File Number" }
        };
        private IContainer components = null;

        public MatterFindControl()
        {
            // Must run first. CustomInitialiseComponent adds to panel2 and hooks up buttons and
            // text boxes that only exist once the designer code has created them.
            InitializeComponent();

            CustomInitialiseComponent();
        }

        /// <summary>
        /// Empties the results and all five text boxes. The archived check box keeps its state.
        /// </summary>
        void OnClearClick(object sender, EventArgs e)
        {
            _listView.Items.Clear();
            _txtAddress.Text = string.Empty;
            _txtFileNumber.Text = string.Empty;
            _txtLastName.Text = string.Empty;
            _txtMatterName.Text = string.Empty;
            _txtReference.Text = string.Empty;
        }

        /// <summary>
        /// Creates the results list and wires up all event handlers. The columns are added in index
        /// order 0 to 5 (Reference, File Number, Matter Name, Client Name, Address, Archived).
        /// RunSearch adds sub-items in that same order, and OnHandleCreated sizes the first five
        /// columns by index.
        /// </summary>
        private void CustomInitialiseComponent()
        {
            _btnClear.Click +=new EventHandler(OnClearClick);

            _listView = new BaseListView();
            _listView.GridLines = true;
            _listView.SmallImageList = CMSImageList.Instance.Icons;
            _listView.Dock = DockStyle.Fill;

            panel2.Controls.Add(_listView);

            ColumnHeader col0 = new ColumnHeader();
            col0.Text = "Reference";
            _listView.Columns.Add(col0);

            ColumnHeader col1 = new ColumnHeader();
            col1.Text = "File Number";
            _listView.Columns.Add(col1);

            ColumnHeader col2 = new ColumnHeader();
            col2.Text = "Matter Name";
            _listView.Columns.Add(col2);

            ColumnHeader col4 = new ColumnHeader();
            col4.Text = "Client Name";
            _listView.Columns.Add(col4);

            ColumnHeader col5 = new ColumnHeader();
            col5.Text = "Address";
            _listView.Columns.Add(col5);

            ColumnHeader col6 = new ColumnHeader();
            col6.Text = "Archived";
            _listView.Columns.Add(col6);

            _btnSearch.Click += new EventHandler(OnSearchClick);

            // Each criteria box runs a search when Tab or Return reaches its KeyDown handler.
            _txtReference.KeyDown += new KeyEventHandler(OnTextBoxKeyDown);
            _txtAddress.KeyDown += new KeyEventHandler(OnTextBoxKeyDown);
            _txtLastName.KeyDown += new KeyEventHandler(OnTextBoxKeyDown);
            _txtFileNumber.KeyDown += new KeyEventHandler(OnTextBoxKeyDown);
            _txtMatterName.KeyDown += new KeyEventHandler(OnTextBoxKeyDown);
            _listView.MouseUp += new MouseEventHandler(OnMouseUp);

            // Interactive sorting is switched off. The custom comparer orders items by their
            // search rank, not by column text.
            _listView.SortingEnabled = false;
            _listView.SortOrder = SortOrder.None;
            _listView.CustomListItemComparer = new SearchListViewItemSorter();

            //drag and drop
            _listView.AllowDrop = true;
            // The list only accepts drops; it starts no drag of its own.
            _listView.DragOver += new DragEventHandler(OnListViewDragOver);
            _listView.DragDrop += new DragEventHandler(OnListViewDragDrop);
        }

        /// <summary>
        /// Accepts only data carrying a ListView selected-item collection, which is what the drop
        /// handler reads. The Move effect is set only while the pointer is over a result row. Over
        /// empty space the method returns and leaves Effect as it was.
        /// </summary>
        private void OnListViewDragOver(object sender, DragEventArgs e)
        {
            try
            {
                this.Focus();

                if (!e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection)))
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }

                Point point = new Point();
                // DragEventArgs coordinates are in screen space, so they are converted to
                // list-client coordinates before the hit test.
                point = _listView.PointToClient(new Point(e.X, e.Y));

                ListViewItem item = _listView.GetItemAt(point.X, point.Y);

                if (item == null)
                {
                    return;
                }
                else
                {
                    e.Effect = DragDropEffects.Move;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
        /// <summary>
        /// When this is set, each imported file path is also removed from that list after the
        /// import.
        /// </summary>
        public ScanDocumentListView ScanDocumentListView{get;set;}

        /// <summary>
        /// The row under the drop point is the target. Its tag's InfoDes becomes the destination
        /// for every dropped file and its attachments. Any exception anywhere in the handler is
        /// only logged, and the rest of the drop is abandoned.
        /// </summary>
        private void OnListViewDragDrop(object sender, DragEventArgs e)
        {
            try
            {
                Point point = new Point();
                point = _listView.PointToClient(new Point(e.X, e.Y));

                // A drop on empty space below the rows finds no item and does nothing.
                ListViewItem listViewItemParent = _listView.GetItemAt(point.X, point.Y);

                if (listViewItemParent == null)
                {
                    return;
                }

                ListView.SelectedListViewItemCollection items = e.Data.GetData(typeof(ListView.SelectedListViewItemCollection)) as ListView.SelectedListViewItemCollection;

                // This first pass converts emails flagged as WORD and replaces their FilePath. It
                // has to run before the path collection below, so the converted path is the one
                // imported and used as a key.
                foreach (ListViewItem i in items)
                {
                    if (i != null && i.Tag != null && i.Tag is DragAndDropEmailDocument)
                    {
                        if ( ( i.Tag as DragAndDropEmailDocument ).EmailType == EmailImportType.WORD )
                        {
                            ( i.Tag as DragAndDropEmailDocument ).FilePath = ArchiveHelper.EmailToWord( ( i.Tag as DragAndDropEmailDocument ).FilePath );
                        }
                    }
                }

                bool dragAndDrop = false;
                // Maps each source file path to its document name. Hashtable.Add throws on a
                // repeated path, which ends the drop in the outer catch.
                Hashtable files = new Hashtable();

                // Maps an email's path to its attachments (path to name). It is filled only for
                // emails whose attachments have not already been split out, so those attachments
                // are imported as documents linked to the email.
                Dictionary<string, Dictionary<string, string>> emailAttachmentsToIncludeList = new Dictionary<string, Dictionary<string, string>>();
                // Records which imported paths came from emails, ignoring case. It is used after
                // the import to decide which documents receive header metadata.
                Dictionary<string, DragAndDropEmailDocument> emailDict = new Dictionary<string, DragAndDropEmailDocument>(StringComparer.OrdinalIgnoreCase);
                foreach (ListViewItem i in items)
                {
                    if (i == null) { continue; }

                    if (i.Tag is DragAndDropDocument)
                    {
                        dragAndDrop = true;

                        DragAndDropDocument document = i.Tag as DragAndDropDocument;
                        string documentName = document.DocumentName;
                        string filePath = document.FilePath;
                        files.Add(filePath, documentName);
                        if (document is DragAndDropEmailDocument)
                        {
                            DragAndDropEmailDocument email = document as DragAndDropEmailDocument;
                            emailDict[filePath] = email;
                            if (!email.AttachmentsSplit)
                            {
                                foreach (DragAndDropAttachmentDocument attachment in email.Attachments)
                                {
                                    // Creates the inner dictionary on the first attachment of each
                                    // email. An attachment path repeated within one email makes
                                    // Add throw.
                                    if (!emailAttachmentsToIncludeList.ContainsKey(email.FilePath))
                                    {
                                        emailAttachmentsToIncludeList[email.FilePath] = new Dictionary<string, string>();
                                        emailAttachmentsToIncludeList[email.FilePath].Add(attachment.FilePath, attachment.DocumentName);
                                    }
                                    else
                                    {
                                        emailAttachmentsToIncludeList[email.FilePath].Add(attachment.FilePath, attachment.DocumentName);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Items that are not drag-and-drop documents use their text as the name
                        // and their tag's string form as the path.
                        string documentName = i.Text;
                        string filePath = i.Tag.ToString();
                        files.Add(filePath, documentName);
                    }
                }

                MultipleDocumentDropDialog dialog = null;
                ProgressWindow progress = new ProgressWindow();
                progress.Text = "Importing";
                //import the documents on a new thread
                Dictionary<string, IDocumentInfo> imported = new Dictionary<string, IDocumentInfo>();
                // The element order here must match the six indices ImportDocuments reads. Index 2
                // must be a boxed int, because it is unboxed directly there. The status comes from
                // the dialog when one exists, and is 0 otherwise.
                object[] arguments = new object[] { progress, files, dialog == null ? 0 : dialog.DocumentStatus, imported, emailAttachmentsToIncludeList, ( listViewItemParent.Tag as SearchPrecedenceTag ).SearchResult.InfoDes };
                Thread thread = new Thread(new ParameterizedThreadStart(ImportDocuments));
                // STA is needed because the import thread shows message boxes and may show the
                // properties dialog.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start(arguments);
                // Blocks this handler until the progress window closes. Only after that is the
                // shared imported dictionary read here.
                progress.ShowDialog();

                List<IDocumentInfo> addedDocs = new List<IDocumentInfo>();

                // Keys include attachment paths as well as the dropped files, because
                // ImportDocument records linked documents in the same dictionary.
                foreach (string filePath in imported.Keys)
                {
                    if(ScanDocumentListView != null)
                    {
                        ScanDocumentListView.RemoveDocument(filePath, true);
                    }

                    IDocumentInfo documentInfo = imported[filePath];
                    if (documentInfo == null) { continue; }

                    // Only emails left in their mail format get header data. Emails converted to
                    // Word are imported as plain documents.
                    if (emailDict.ContainsKey(filePath) && emailDict[filePath].EmailType != EmailImportType.WORD)
                    {
                        // Loads the document's data-driven record by ID, so the mail headers can
                        // be written onto it and saved.
                        IDataDrivenInfo dai = EntityUtil.Instance.FindByPrimaryKey("oe.doc", documentInfo.ID, null);
                        if (dai != null)
                        {
                            Aspose.Email.MailMessage message = Aspose.Email.MailMessage.Load(filePath, ArchiveHelper.GetMessageFormat(filePath));
                            string to = message.To == null ? string.Empty : Convert.ToString(message.To);
                            string from = message.From == null ? string.Empty : Convert.ToString(message.From);
                            string cc = message.CC == null ? string.Empty : Convert.ToString(message.CC);
                            string bcc = message.Bcc == null ? string.Empty : Convert.ToString(message.Bcc);
                            if (String.IsNullOrEmpty(from))
                            {
                                // Used when the parsed message gives no From value.
                                from = EmailFormat.GetFromDisplayNameLegacy(filePath);
                            }
                            DateTime date = message.Date;
                            string subject = message.Subject == null ? string.Empty : Convert.ToString(message.Subject);

                            // Passed by ref, so the helper may replace the record instance that is
                            // then updated and broadcast.
                            DocumentEmailMetaDataHelper.PopulateDocumentWithEmailData(ref dai, to, from, date, subject, cc, bcc);
                            EntityUtil.Instance.Session.Update(ref dai);

                            {
                                EventSinkResponse.Instance.Respond(new global::CMS.Ui.Notification.LocalObjectEventArgs(dai.Model.ModelName, CMS.Business.Notification.NotificationType.UPDATE, dai));
                            }
                        }
                    }

                    addedDocs.Add(documentInfo);
                }

                //refresh tabs
                foreach (CMS.Ui.IUiObjectLocater loc in CMS.Ui.UiObjectLocaterCache.Instance.Locaters)
                {
                    if (loc is IUiDocumentLocater)
                    {
                        ArrayList docs = new ArrayList(imported.Values.Count);
                        foreach (IDocumentInfo doc in imported.Values)
                        {
                            docs.Add(doc);
                        }
                        loc.Locate(docs);
                    }
                }

                if (dialog != null && ScanDocumentListView.EnableInternalEmailDialog)
                {
                    if (dialog.AttentionOf != null && dialog.AttentionOf.Count > 0)
                    {
                        string text = BuildInternalEmailText(dragAndDrop);
                        InternalEmailHelper.sendEmails(CMS.Ui.Util.Authentication.Instance.LoggedOnUser, new ArrayList(dialog.AttentionOf), text, text, addedDocs);
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns "Imported Document" when at least one dropped item was a drag-and-drop document,
        /// and "Scanned Mail" otherwise.
        /// </summary>
        private string BuildInternalEmailText(bool dragAndDrop)
        {
            string text = string.Empty;
            if (dragAndDrop)
            {
                text = "Imported Document";
            }
            else
            {
                text = "Scanned Mail";
            }
            
            return text;
        }

        /// <summary>
        /// Runs on the worker thread started by the drop handler. The argument must be an object
        /// array of exactly six elements, in the order the handler builds it. Results reach the
        /// caller only through the imported dictionary at index 3, which both methods write to.
        /// </summary>
        protected void ImportDocuments(object threadState)
        {
            Cursor.Current = Cursors.WaitCursor;

            //extract the arguments
            object[] arguments = threadState as object[];
            if (arguments == null || arguments.Length != 6)
            {
                CMSLogger.Logger.Warn("Invalid arguments passed to ImportDocuments");
                return;
            }
            IProgressCallback progress = arguments[0] as IProgressCallback;
            Hashtable files = arguments[1] as Hashtable;
            int documentStatus = (int)arguments[2];
            Dictionary<string, IDocumentInfo> imported = arguments[3] as Dictionary<string, IDocumentInfo>;
            Dictionary<string, Dictionary<string, string>> emailAttachmentsToIncludeList = arguments[4] as Dictionary<string, Dictionary<string, string>>;
            IDDInfoDescriptor infoDes = arguments[5] as IDDInfoDescriptor;

            // Returns without starting the progress bar if a required argument is missing or there
            // are no files.
            if (progress == null || files == null || files.Count == 0 || emailAttachmentsToIncludeList == null) { return; }

            //before we start show a progress bar
            progress.Begin(0, files.Count);
            try
            {
                int nextFile = 0;
                foreach (string localFilename in files.Keys)
                {
                    //show to the user what doc we are trying to import
                    progress.SetText("Importing " + Path.GetFileName(localFilename));
                    progress.StepTo(nextFile++);

                    //if the user is trying to abort stop importing
                    if (progress.IsAborting)
                    {
                        progress.End();
                        return;
                    }

                    //check if the file is already open
                    if (FileSystemLayer.IsFileOpen(localFilename))
                    {
                        MessageBox.Show(Local.Instance.GetText(500032, new string[] { files[localFilename].ToString() }), Local.Instance.GetText(500019, new string[] { CMS.Business.Domain.DomainManager.Instance.Domain }), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        continue;
                    }

                    Dictionary<string, string> attachments = new Dictionary<string, string>();
                    // Files with no attachment entry get an empty dictionary, so ImportDocument's
                    // attachment loop runs zero times.
                    if (emailAttachmentsToIncludeList.ContainsKey(localFilename))
                    {
                        attachments = emailAttachmentsToIncludeList[localFilename];
                    }
                    // The return value is ignored, because ImportDocument records its results
                    // directly in imported.
                    ImportDocument(infoDes, localFilename, (string)files[localFilename], documentStatus, progress, imported, attachments);
                }
            }
            catch (Exception ex)
            {
                // Any exception that escapes ImportDocument stops the files that remain, not just
                // the current one.
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("Failed to import the document(s).", CMS.Business.Domain.DomainManager.Instance.Domain + " - Import Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                progress.End();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Imports one file into the matter's Correspondence folder, broadcasts a create
        /// notification, and can show the properties dialog. It then imports each attachment as a
        /// document linked to the new one. It returns the shared dictionary on success or on user
        /// cancel. It returns null if the matter descriptor or the imported document is null, or on
        /// validation or other errors.
        /// </summary>
        public Dictionary<string, IDocumentInfo> ImportDocument(IDDInfoDescriptor infoDes, string filename, string docName, int status, IProgressCallback progress, Dictionary<string, IDocumentInfo> imported, Dictionary<string, string> attachmentDict)
        {
            //get a valid document name
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Cleans the document name before anything else, so every later call uses the
                // valid form.
                docName = global::CMS.Business.Doc.DocumentHelper.GetValidDocumentName(docName);


                if (infoDes == null) { return null; }

                //get the correspondence folder of the matter
                IFolderPath folderPath = DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(infoDes.ID, -1, "Correspondence", true);

                IDocumentInfo documentInfo = DocumentController.Import(ClientDocumentHelper.GetFsId(infoDes), infoDes.ID, folderPath.LeafFolder.ID, docName, filename, status, progress);
                if (documentInfo == null) { return null; }
                {
                    EventSinkResponse.Instance.Respond(new global::CMS.Ui.Notification.LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, documentInfo));
                }

                // Off unless the configuration turns it on. When on, a properties dialog opens for
                // the main document and again for each attachment.
                bool showProperties = CMSConfigurationSettings.GetConfigBoolean("cms.document.create.properties.show", false);
                if (showProperties)
                {
                    DocumentPropertiesDialog.ShowDialog(documentInfo, progress as Control);
                }

                // The first mapping for a source path wins, so a repeated path keeps its earlier
                // document.
                if (!imported.ContainsKey(filename))
                {
                    imported.Add(filename, documentInfo);
                }

                foreach (string attachment in attachmentDict.Keys)
                {
                    string attachmentDocName = DocumentHelper.GetValidDocumentName(attachmentDict[attachment]);
                    // Each attachment is imported linked to the parent document just created,
                    // under a name cleaned the same way as the main document's.
                    IDocumentInfo linkedDocumentInfo = DocumentController.ImportLinked(documentInfo, attachmentDocName, attachment, progress);
                    if (!imported.ContainsKey(attachment))
                    {
                        imported.Add(attachment, linkedDocumentInfo);
                    }

                    {
                        EventSinkResponse.Instance.Respond(new global::CMS.Ui.Notification.LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, linkedDocumentInfo));
                    }

                    if (showProperties)
                    {
                        DocumentPropertiesDialog.ShowDialog(linkedDocumentInfo, progress as Control);
                    }
                }

                return imported;
            }
            catch (UserCancelledException)
            {
                // Documents already recorded before the cancel stay in the dictionary and are
                // still processed by the drop handler.
                return imported;
            }
            catch (ValidationException ex)
            {
                DocumentUiFormHelper.HandleValidationException(ex, null);
                return null;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                // Resets the cursor before the message box, so the wait cursor does not show over
                // the dialog.
                Cursor.Current = Cursors.Default;

                MessageBox.Show(Local.Instance.GetText(500022, new string[] { filename }), Local.Instance.GetText(500019, new string[] { CMS.Business.Domain.DomainManager.Instance.Domain }), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Acts on the first selected item, not on whatever lies under the pointer. It returns
        /// quietly when that item has no search result or descriptor.
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (_listView.SelectedItems.Count == 0)
            {
                return;
            }

            SearchPrecedenceTag tag = _listView.SelectedItems[0].Tag as SearchPrecedenceTag;
            if (tag == null || tag.SearchResult == null)
            {
                return;
            }

            if (tag.SearchResult.InfoDes == null)
            {
                return;
            }

            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    IDDInfoDescriptor infodes = tag.SearchResult.InfoDes;
                    // Every result is shown in the navigator hierarchy. Only case descriptors then
                    // open the document explorer and raise an open-case notification.
                    NavigatorControl.Instance.SelectedTabPage = ListSearchNavigatorPage.Instance;
                    ListSearchNavigatorPage.Instance.SearchPanel.ShowInHierarchy(tag.SearchResult.InfoDes);

                    if (infodes is ICaseInfoDescriptor)
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        //open docexplorer
                        DocumentExplorerForm.ShowInstance(infodes.ID);
                        
                        {
                            EventSinkResponse.Instance.Respond(new global::CMS.Ui.Notification.LocalObjectEventArgs(NotificationClass.OPEN_CASE, NotificationType.CREATE, infodes));
                        }

                        Cursor.Current = Cursors.Default;
                    }
                }
                else
                    if (e.Button == MouseButtons.Right)
                    {
                        //show popup menu of all operations on this case
                        Point point = _listView.PointToScreen(new Point(e.X, e.Y));
                        DisplayMenuCommands(_listView, point, SearchUiController.GetMenuCommands(tag.SearchResult.InfoDes));
                    }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void DisplayMenuCommands(Control control, Point point, List<ICMSMenuCommand> menuCommands)
        {
            // Builds a fresh popup menu each time from the commands the search controller returns
            // for the clicked result.
            PopupMenu menu = new PopupMenu();
            menu.MenuCommands.AddRange(menuCommands);
            menu.TrackPopup(control, point);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // Widths are set once the handle exists. The sixth column, Archived, keeps its default
            // width.
            _listView.Columns[0].Width = 140;
            _listView.Columns[1].Width = 140;
            _listView.Columns[2].Width = 140;
            _listView.Columns[3].Width = 180;
            _listView.Columns[4].Width = 180;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Tab anywhere inside the control runs a search first. The key is then still passed to
            // the base class, so normal focus movement carries on.
            if(keyData == Keys.Tab)
            {
                RunSearch();
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Return)
            {
                RunSearch();
            }
        }

        void OnSearchClick(object sender, EventArgs e)
        {
            RunSearch();
        }

        /// <summary>
        /// Clears the list, then builds an AND query from the non-empty boxes. Matter name "smith"
        /// with archived unticked gives "( TYPE:CASE AND ( matter:*smith* AND closed:False )) ".
        /// With every box empty and the box unticked, the query is just "closed:False". With every
        /// box empty and the box ticked, the query is empty and nothing is searched.
        /// </summary>
        private void RunSearch()
        {
            try
            {
                _listView.Items.Clear();

                List<string> indexes = new List<string>();
                // The TYPE:CASE wrapper and its closing brackets are added only when at least one
                // text box has content.
                bool addMatterType = !string.IsNullOrEmpty(_txtFileNumber.Text) || !string.IsNullOrEmpty(_txtReference.Text) || !string.IsNullOrEmpty(_txtMatterName.Text) || !string.IsNullOrEmpty(_txtLastName.Text) || !string.IsNullOrEmpty(_txtAddress.Text);
                // Tracks whether a clause already exists, so " AND " is inserted only between
                // clauses.
                bool addedCriteria = false;

                StringBuilder q = new StringBuilder();

                if (addMatterType)
                {
                    q.Append("( TYPE:CASE AND ( ");
                }

                if (!string.IsNullOrEmpty(_txtMatterName.Text))
                {
                    q.Append("matter:*");
                    q.Append(_txtMatterName.Text);
                    q.Append("*");
                    addedCriteria = true;
                    indexes.Add("matter");
                }

                if (!string.IsNullOrEmpty(_txtReference.Text))
                {
                    if (addedCriteria) { q.Append(" AND "); }
                    // Unlike the other fields, the reference has no leading wildcard, so "AB"
                    // matches only references that start with AB.
                    q.Append("matterReference:");
                    q.Append(_txtReference.Text);
                    q.Append("*");
                    indexes.Add("matterReference");
                    addedCriteria = true;
                }

                if (!string.IsNullOrEmpty(_txtFileNumber.Text))
                {
                    if (addedCriteria) { q.Append(" AND "); }
                    q.Append("fileNumber:*");
                    q.Append(_txtFileNumber.Text);
                    q.Append("*");
                    addedCriteria = true;
                    indexes.Add("fileNumber");
                }

                if (!string.IsNullOrEmpty(_txtLastName.Text))
                {
                    if (addedCriteria) { q.Append(" AND "); }

                    // Each space-separated word must match the client name. "John Smith" gives "(
                    // client.name:*John* AND client.name:*Smith* ) ", and repeated spaces create
                    // no empty terms.
                    string[] names = _txtLastName.Text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    q.Append("( ");
                    int count = 0;
                    foreach (string name in names)
                    {
                        q.Append("client.name:*");
                        q.Append(name);
                        q.Append("*");
                        if (count < names.Length - 1)
                        {
                            q.Append(" AND ");
                        }
                        count++;
                    }
                    q.Append(" ) ");
                    addedCriteria = true;
                    indexes.Add("client.name");
                }

                if (!string.IsNullOrEmpty(_txtAddress.Text))
                {
                    if (addedCriteria) { q.Append(" AND "); }
                    q.Append("( ");
                    q.Append("client.displayaddress:*");
                    q.Append(_txtAddress.Text);
                    q.Append("*");
                    q.Append(" ) ");
                    addedCriteria = true;
                    indexes.Add("client.displayaddress");
                }

                // Unless archived matters are included, results are limited to records whose
                // closed field is False.
                if (!checkBox1.Checked)
                {
                    if (addedCriteria) { q.Append(" AND "); }
                    q.Append("closed:False");
                    addedCriteria = true;
                    indexes.Add("closed");
                }

                if (addMatterType)
                {
                    q.Append(" )) ");
                }

                if (string.IsNullOrEmpty(q.ToString())) { return; }

                // The search is limited to the case type and given the list of indexes that the
                // query used.
                ISearchDetails searchDetails = new SearchDetails(q.ToString(),
                    new List<SearchType>() { new SearchType(CMS.Business.DefaultInfoTypes.Instance.CaseType) },
                        indexes);
                // Total defaults to 30 and MaxResults to 1000 when the configuration has no value.
                searchDetails.Total = CMSConfigurationSettings.GetConfigInt("cms.matterlistsearch.total", 30);
                searchDetails.MaxResults = CMSConfigurationSettings.GetConfigInt("cms.search.list.max", 1000);

                ISearchPagedResult results = SearchMgmtSessionSingleton.Session.Search(searchDetails, false);

                // Ranks start at 1 for the first result returned. The sorter orders items by this
                // rank, so the list keeps the search engine's order.
                int order = 0;
                foreach (ISearchResult result in SearchPagedResultUtil.GetResults(ref results, true))
                {
                    order++;

                    ListViewItem item = new ListViewItem();

                    // The icon reflects the kind of result, and closed cases get their own icon.
                    if (result.InfoDes is IClientInfoDescriptor)
                    {
                        item.ImageIndex = CMSImageList.Instance.Client;
                    }
                    else if (result.InfoDes is ICaseInfoDescriptor)
                    {
                        if ( ( ( ICaseInfoDescriptor )( result.InfoDes ) ).Closed )
                        {
                            item.ImageIndex = CMSImageList.Instance.CloseCase;
                        }
                        else
                        {
                            item.ImageIndex = CMSImageList.Instance.Case;
                        }
                    }

                    item.Tag = new SearchPrecedenceTag(result, order);

                    // Sub-items are added in column order with Names equal to the header texts, so
                    // the name lookup below finds the right cell.
                    var fileNo = new ListViewItem.ListViewSubItem(item, string.Empty);
                    fileNo.Name = "File Number";
                    item.SubItems.Add(fileNo);

                    var mattername = new ListViewItem.ListViewSubItem(item, string.Empty);
                    mattername.Name = "Matter Name";
                    item.SubItems.Add(mattername);

                    var clientname = new ListViewItem.ListViewSubItem(item, string.Empty);
                    clientname.Name = "Client Name";
                    item.SubItems.Add(clientname);

                    var address = new ListViewItem.ListViewSubItem(item, string.Empty);
                    address.Name = "Address";
                    item.SubItems.Add(address);

                    var archived = new ListViewItem.ListViewSubItem(item, string.Empty);
                    archived.Name = "Archived";
                    item.SubItems.Add(archived);


                    // Only a closed case shows "Yes". Clients and open cases show "No".
                    archived.Text = result.InfoDes is ICaseInfoDescriptor && ( result.InfoDes as ICaseInfoDescriptor ).Closed ? "Yes" : "No";


                    // Copies each non-empty indexed field into the cell for its column. Results
                    // without indexed fields keep empty cells.
                    foreach (string index in _indexedFields.Keys)
                    {
                        if (result == null || result.InfoDes == null || result.IndexedFields == null)
                        {
                            continue;
                        }
                        if (result.IndexedFields.ContainsKey(index) && !string.IsNullOrEmpty(result.IndexedFields[index]))
                        {
                            // The field whose mapped name is the first column's header writes the
                            // item text, because that column is the item itself, not a sub-item.
                            if (_indexedFields[index] == _listView.Columns[0].Text)
                            {
                                item.Text = result.IndexedFields[index];
                            }
                            else
                            {
                                item.SubItems[_indexedFields[index]].Text = result.IndexedFields[index];
                            }
                        }
                    }

                    // Sets the first column from the case's Reference, or otherwise from the
                    // client's Reference. This replaces any text set from the indexed fields.
                    item.Text = result.InfoDes is ICaseInfoDescriptor ? ( result.InfoDes as ICaseInfoDescriptor ).Reference : ( result.InfoDes as IClientInfoDescriptor ).Reference;

                    _listView.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Frees designer components only during explicit disposal, then lets the base class
            // release the control.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout code. panel2 (Fill) is added before the splitter and panel1 (Top), and
        /// Windows Forms docks controls in reverse order of addition. So the top panel and splitter
        /// take their space first, and panel2 fills what remains.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this._btnClear = new System.Windows.Forms.Button();
            this._txtMatterName = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this._btnSearch = new System.Windows.Forms.Button();
            this._txtLastName = new System.Windows.Forms.TextBox();
            this._txtFileNumber = new System.Windows.Forms.TextBox();
            this._txtAddress = new System.Windows.Forms.TextBox();
            this._txtReference = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel2 = new System.Windows.Forms.Panel();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Controls.Add(this._btnClear);
            this.panel1.Controls.Add(this._txtMatterName);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this._btnSearch);
            this.panel1.Controls.Add(this._txtLastName);
            this.panel1.Controls.Add(this._txtFileNumber);
            this.panel1.Controls.Add(this._txtAddress);
            this.panel1.Controls.Add(this._txtReference);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(484, 134);
            this.panel1.TabIndex = 0;
            // 
            // _btnClear
            // 
            this._btnClear.Location = new System.Drawing.Point(379, 80);
            this._btnClear.Name = "_btnClear";
            this._btnClear.Size = new System.Drawing.Size(75, 23);
            this._btnClear.TabIndex = 0;
            this._btnClear.Text = "Clear";
            this._btnClear.UseVisualStyleBackColor = true;
            // 
            // _txtMatterName
            // 
            this._txtMatterName.Location = new System.Drawing.Point(354, 45);
            this._txtMatterName.Name = "_txtMatterName";
            this._txtMatterName.Size = new System.Drawing.Size(100, 20);
            this._txtMatterName.TabIndex = 8;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(255, 50);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(93, 13);
            this.label6.TabIndex = 7;
            this.label6.Text = "Matter Description";
            // 
            // _btnSearch
            // 
            this._btnSearch.Location = new System.Drawing.Point(288, 80);
            this._btnSearch.Name = "_btnSearch";
            this._btnSearch.Size = new System.Drawing.Size(75, 23);
            this._btnSearch.TabIndex = 11;
            this._btnSearch.Text = "Search";
            this._btnSearch.UseVisualStyleBackColor = true;
            // 
            // _txtLastName
            // 
            this._txtLastName.Location = new System.Drawing.Point(127, 52);
            this._txtLastName.Name = "_txtLastName";
            this._txtLastName.Size = new System.Drawing.Size(100, 20);
            this._txtLastName.TabIndex = 6;
            // 
            // _txtFileNumber
            // 
            this._txtFileNumber.Location = new System.Drawing.Point(354, 16);
            this._txtFileNumber.Name = "_txtFileNumber";
            this._txtFileNumber.Size = new System.Drawing.Size(100, 20);
            this._txtFileNumber.TabIndex = 4;
            // 
            // _txtAddress
            // 
            this._txtAddress.Location = new System.Drawing.Point(127, 82);
            this._txtAddress.Name = "_txtAddress";
            this._txtAddress.Size = new System.Drawing.Size(100, 20);
            this._txtAddress.TabIndex = 10;
            // 
            // _txtReference
            // 
            this._txtReference.Location = new System.Drawing.Point(127, 21);
            this._txtReference.Name = "_txtReference";
            this._txtReference.Size = new System.Drawing.Size(100, 20);
            this._txtReference.TabIndex = 2;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(22, 55);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Client Name";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(255, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "OldRef";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 85);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Address";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Account Reference";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 134);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(484, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 137);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(484, 301);
            this.panel2.TabIndex = 1;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(310, 111);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(144, 17);
            this.checkBox1.TabIndex = 12;
            this.checkBox1.Text = "Include Archived Matters";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // MatterFindControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.Name = "MatterFindControl";
            this.Size = new System.Drawing.Size(484, 438);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Column and Order are stored but never read. Compare orders items only by search rank,
        /// ascending.
        /// </summary>
        class SearchListViewItemSorter : IListViewItemSorter
        {
            public int Column
            {
                get
                {
                    return column;
                }
                set
                {
                    column = value;
                }
            }
            public SortOrder Order
            {
                get
                {
                    return order;
                }
                set
                {
                    order = value;
                }
            }

            /// <summary>
            /// Assumes both items carry a SearchPrecedenceTag. For ranks 3 and 1 it returns a
            /// positive value, which places rank 1 first.
            /// </summary>
            public int Compare(object x, object y) // IComparer Member
            {
                //Cast the objects to be compared to ListViewItem objects
                ListViewItem itemX = x as ListViewItem;
                ListViewItem itemY = y as ListViewItem;
                SearchPrecedenceTag tagX = itemX.Tag as SearchPrecedenceTag;
                SearchPrecedenceTag tagY = itemY.Tag as SearchPrecedenceTag;
                return tagX.SearchOrder.CompareTo(tagY.SearchOrder);
            }

            private int column = 0;
            private SortOrder order = SortOrder.None;
        }

        /// <summary>
        /// Attached to each result row. It pairs the search result used by the click and drop
        /// handlers with the rank used for ordering, and neither value changes after construction.
        /// </summary>
        private class SearchPrecedenceTag
        {
            public int SearchOrder { get; private set; }
            public ISearchResult SearchResult { get; private set; }
            public SearchPrecedenceTag(ISearchResult result, int searchOrder)
            {
                SearchResult = result;
                SearchOrder = searchOrder;
            }
        }
    }
}
