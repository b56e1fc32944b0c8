/*
 * Shows a filterable list of post approval (PAF) records and offers right-click commands to print
 * enclosures, mark them as printed or collected, produce a PAF list Word document, or delete the
 * record. OnLoad and every change to the date pickers or combos go through OnSearchClicked. It
 * fetches records for the logged-on user in the date range from the PAF session and hands them to
 * LoadData, which drops rows that fail the printed/collected filter before filling the list view.
 * The menu commands change the post record and its Documents collection, call
 * SetPrintedCollectedTotal to recompute the roll-up fields, save through the entity session and
 * raise a POST_APPROVAL notification. GeneratePAFDocument uses Aspose.Words to fill a template
 * table with one row per enclosure and imports the result into the case whose reference matches
 * the post record.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Notification;
using CMS.Business.Reports;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Word;
using CMS.Config;
using CMS.Documents.Legacy.Shared;
using CMS.Ui.Archive;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Case;
using CMS.Ui.Forms.Doc;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Legal.Ireland.Post
{
    public partial class PostApprovalForm : CMSForm
    {

        private Panel topPanel;
        private Splitter splitter1;
        private Panel panel2;
        private Splitter splitter2;
        /// <summary>
        /// Created in the constructor rather than by the designer. Each item's Tag holds the
        /// PAFInfo that the double-click and right-click handlers read back.
        /// </summary>
        BaseListView _listView = null;
        /// <summary>
        /// Dispose unregisters a notification with this value only when it differs from -1.
        /// </summary>
        int _cookie = -1;
        private ComboBox comboPrintedCollected;
        private Label label1;
        private Label labelFrom;
        private DateTimePicker dateTo;
        private Label labelTo;
        private DateTimePicker dateFrom;
        private Label labelArchived;
        private ComboBox comboArchived;
        private PostApprovalEventSink postApprovalEventSink = null;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Recomputes the post record's roll-up fields from its Documents collection. With 3
        /// enclosures of which 2 are Yes, All Printed Collected becomes false and Printed Collected
        /// Count becomes empty. With 3 of 3 it becomes true and the text Printed/Collected. An
        /// empty collection gives 0 == 0, so it counts as all printed.
        /// </summary>
        public static void SetPrintedCollectedTotal(IDataDrivenInfo postInfo)
        {
            OneToManyCollection documents = postInfo["Documents"].Value as OneToManyCollection;
            int numberOfDocumentsPrinted = 0;

            for (int index = 0; index < documents.Count; index++)
            {
                IDataDrivenInfo docInfo = documents[index];

                // The comparison ignores case, so yes and YES count. A null or non-string value
                // does not match and is not counted.
                if (string.Compare(docInfo["Printed Collected"].Value as string, "Yes", true) == 0)
                {
                    ++numberOfDocumentsPrinted;
                }
            }

            // Both fields come from the same comparison, so the flag and the display text always
            // agree.
            postInfo["All Printed Collected"].Value = (numberOfDocumentsPrinted == documents.Count);
            postInfo["Printed Collected Count"].Value = numberOfDocumentsPrinted == documents.Count ? "Printed/Collected" : string.Empty;
        }

        /// <summary>
        /// Opens the selected record in a generic data-driven editor. It does nothing when no item
        /// is selected and otherwise uses only the first selected item.
        /// </summary>
        private void OnListViewDoubleClick(object sender, EventArgs e)
        {
            if (_listView.SelectedItems.Count == 0)
            {
                return;
            }
            else
            {
                // The list item holds only a PAFInfo summary, so the full postrecords entity is
                // loaded again by its ID before editing.
                PAFInfo info = _listView.SelectedItems[0].Tag as PAFInfo;
                IDataDrivenInfo postInfo = EntityUtil.Instance.Session.FindByPrimaryKey("postrecords", info.ID);

                DataDrivenForm dataDrivenForm = new DataDrivenForm();
                dataDrivenForm.DataDrivenInfo = postInfo;

                // Cancelling the dialog leaves the record as it was. Nothing is saved or
                // announced.
                if (dataDrivenForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                // The edited object is read back from the form before saving. Update takes it by
                // ref, so the session may replace it, and the notification carries whatever
                // instance Update leaves behind.
                postInfo = dataDrivenForm.DataDrivenInfo;
                EntityUtil.Instance.Session.Update(ref postInfo);

                // Update Post Details
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.POST_APPROVAL, NotificationType.UPDATE, postInfo));
            }

        }

        /// <summary>
        /// Empties every cell of a cloned row so it can be refilled. RemoveAllChildren leaves a
        /// cell with no paragraph, and EnsureMinimum puts back the empty paragraph that callers
        /// then write into through FirstParagraph. The row is changed in place and also returned.
        /// </summary>
        public static Aspose.Words.Tables.Row CleanRow(ref Aspose.Words.Tables.Row clonedRow)
        {
            foreach (Aspose.Words.Tables.Cell cell in clonedRow.Cells)
            {
                cell.RemoveAllChildren();
                cell.EnsureMinimum();
            }

            return clonedRow;
        }

        /// <summary>
        /// Centres text vertically and horizontally in rows 1 through newRowPosition inclusive, and
        /// row 0 keeps its template formatting. With three enclosures GeneratePAFDocument passes 4,
        /// so rows 1 to 4 are formatted: the template row 1 and the three inserted rows.
        /// </summary>
        public static void FormatTable(Aspose.Words.Tables.Table table, int newRowPosition)
        {
            // Reads FirstParagraph of each cell. After CleanRow every inserted cell has one.
            for (int index = 1; index <= newRowPosition; index++)
            {
                foreach (Aspose.Words.Tables.Cell cell in table.Rows[index].Cells)
                {
                    cell.CellFormat.VerticalAlignment = Aspose.Words.Tables.CellVerticalAlignment.Center;
                    cell.FirstParagraph.ParagraphFormat.Alignment = Aspose.Words.ParagraphAlignment.Center;
                }
            }
        }

        /// <summary>
        /// Builds a PAF list from a Word template, fills one table row per enclosure and the
        /// CreatedOn, CreatedBy and PrintedBy tags, saves it to a temporary file, then imports and
        /// opens it in the case that matches the record's Reference.
        /// </summary>
        public static void GeneratePAFDocument(IDataDrivenInfo postInfo)
        {
            CMSLogger.Logger.Info("paf here 0");
            // Uses the first library returned for the name System Templates.
            IDocumentLibraryInfo documentLibraryInfo = DocumentLibraryUtil.Instance.Session.FindByName("System Templates")[0];
            // Stays -1 when no root folder of that library is named PAF. The document lookup below
            // is then made with -1.
            int folderId = -1;

            CMSLogger.Logger.Info("paf here 1");

            foreach (IFolderInfo folderInfo in DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(documentLibraryInfo.ID))
            {
                if (folderInfo.Name == "PAF")
                {
                    folderId = folderInfo.ID;
                    break;
                }
            }
            
            CMSLogger.Logger.Info("paf here 2 "+folderId);
            // The template is whatever document comes first in this folder.
            List<IDocumentInfo> docInfoList = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(folderId);

            IDocumentInfo docInfo = docInfoList[0];

            CMSLogger.Logger.Info("paf here 3");

            // The downloaded template is copied to a new temporary .docx, and Aspose opens and
            // edits that copy, not the downloaded file.
            string originalPath = DocumentController.DownloadDocument(docInfo, null);
            string newPath = FileSystemLayer.GetTempFileName(".docx");

            FileSystemLayer.FileCopy(originalPath, newPath);

            Aspose.Words.Document wordDoc = new Aspose.Words.Document(newPath);

            // Get reference for replacing fields at the top of the document with data from the post info
            string postRecordReference = EntityUtil.GetAttribute("Reference", postInfo).Value.ToString();
            // Reference and Post Method are read once because every row repeats them. Reference is
            // also used later to find the target case.
            string postMethod = EntityUtil.GetAttribute("Post Method", postInfo).Value.ToString();

            // Get the table inside the bottom part of the document
            Aspose.Words.Tables.Table table = (Aspose.Words.Tables.Table)wordDoc.GetChild(Aspose.Words.NodeType.Table, 1, true);

            // Set Index for the rows that need to be populated. This way we add on newlines at the end
            int newRowPosition = 1;

            // Add each document to the table
            OneToManyCollection documents = (OneToManyCollection)EntityUtil.GetAttribute("Documents", postInfo).Value;

            // Each enclosure in the post record's Documents collection adds one row, in collection
            // order.
            foreach (IDataDrivenInfo doc in documents)
            {
                // Clones whatever row is currently last, with its formatting, and CleanRow strips
                // its text so only the formatting carries over to the new row.
                Aspose.Words.Tables.Row clonedRow = (Aspose.Words.Tables.Row)table.LastRow.Clone(isCloneChildren: true);
                // The lines below add one run to each cell. Cells 0 to 2 repeat the post-level
                // Reference, Post Method and Enclosed Cheques on every row, and cells 3 to 6 come
                // from the enclosure. The template row therefore needs at least seven cells.
                CleanRow(ref clonedRow);

                // Add Post Record Table Info
                clonedRow.Cells[0].FirstParagraph.Runs.Add(new Aspose.Words.Run(wordDoc, postRecordReference));
                clonedRow.Cells[1].FirstParagraph.Runs.Add(new Aspose.Words.Run(wordDoc, postMethod));
                clonedRow.Cells[2].FirstParagraph.Runs.Add(new Aspose.Words.Run(wordDoc, EntityUtil.GetAttribute("Enclosed Cheques", postInfo).Value.ToString()));
                clonedRow.Cells[3].FirstParagraph.Runs.Add(new Aspose.Words.Run(wordDoc, doc.Name));
                clonedRow.Cells[4].FirstParagraph.Runs.Add(new Aspose.Words.Run(wordDoc, EntityUtil.GetAttribute("Original Document", doc).Value.ToString()));
                clonedRow.Cells[5].FirstParagraph.Runs.Add(new Aspose.Words.Run(wordDoc, EntityUtil.GetAttribute("No of Copies", doc).Value.ToString()));
                clonedRow.Cells[6].FirstParagraph.Runs.Add(new Aspose.Words.Run(wordDoc, EntityUtil.GetAttribute("Notes", doc).Value.ToString()));

                // Inserts after the row at newRowPosition and then moves that position down by
                // one. With enclosures A and B, A goes in at index 2 and B at index 3, right below
                // row 1.
                table.Rows[newRowPosition].ParentNode.InsertAfter(clonedRow, table.Rows[newRowPosition]);
                ++newRowPosition;
            }

            // newRowPosition now indexes the last inserted row, so the formatting pass covers
            // exactly row 1 and the new rows.
            FormatTable(table, newRowPosition);

            Dictionary<string, string> replacementTags = new Dictionary<string, string>();
            // The document date uses slashes, dd/MM/yyyy. The file name below uses dashes because
            // a slash cannot appear in a file name.
            replacementTags.Add("CreatedOn", DateTime.Now.ToString("dd/MM/yyyy"));
            // Created By must hold an IUserInfo. PrintedBy is the logged-on user who generates the
            // list, not the record's own Printed By field.
            replacementTags.Add("CreatedBy", (postInfo["Created By"].Value as IUserInfo).FriendlyName);
            replacementTags.Add("PrintedBy", Authentication.Instance.LoggedOnUser.FriendlyName);
            AsposeWordHelper.Instance.ReplaceTags(wordDoc, replacementTags);

            string savePath = FileSystemLayer.GetTempFileName(".docx");
            wordDoc.Save(savePath);

            // When no case has this reference, the method returns with the saved file left in the
            // temp folder, and it is neither imported nor opened.
            ICaseInfoDescriptor caseInfo = DDCaseMgmtSession.Session.GetCaseByReference(postRecordReference);

            if (caseInfo == null)
            {
                return;
            }

            // Resolves the PAF Sent folder path under the case and imports into its leaf folder.
            int temporaryFolderId = DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(caseInfo.ID, -1, "PAF Sent", true).LeafFolder.ID;

            // The file is named after today's date, for example PAF List 05-03-2024.docx, so lists
            // generated on the same day get the same name.
            IDocumentInfo importedDoc = DocumentController.Import(caseInfo.ClientId, caseInfo.ID, temporaryFolderId, String.Format("PAF List {0}.docx", DateTime.Now.ToString("dd-MM-yyyy")), savePath, null);
            // The creation is announced before the document is opened, so listeners learn of it
            // even while the user is viewing it.
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, importedDoc));
            DocumentOpenHelper.OpenDocument(importedDoc);
        }

        /// <summary>
        /// Acts only when the right mouse button is released with at least one item selected.
        /// </summary>
        private void OnBaseListViewMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            PAFInfo info = null;

            if (_listView.SelectedItems.Count > 0)
            {
                ListViewItem item = _listView.SelectedItems[0];
                info = item.Tag as PAFInfo;
            }

            if (info == null)
            {
                return;
            }

            // The menu is rebuilt on every click from the record freshly loaded by ID, so the
            // submenus built by the Print and Mark commands reflect the current enclosure states.
            PopupMenu popupMenu = new PopupMenu();
            IDataDrivenInfo postInfo = EntityUtil.Instance.Session.FindByPrimaryKey("postrecords", info.ID);
            if (info != null)
            {
                // The menu order is Print, Mark as Printed/Collected, Print PAF List, then Delete.
                popupMenu.MenuCommands.AddRange(new PrintPostRecordMenuCommand[] { new PrintPostRecordMenuCommand(postInfo) });
                popupMenu.MenuCommands.AddRange(new MarkAsPrintedCollectedMenuCommand[] { new MarkAsPrintedCollectedMenuCommand(postInfo) });
                popupMenu.MenuCommands.AddRange(new GeneratePAFDocumentMenuCommand[] { new GeneratePAFDocumentMenuCommand(postInfo) });
                popupMenu.MenuCommands.AddRange(new DeletePAFMenuCommand[] { new DeletePAFMenuCommand(postInfo) });
                
            }

            // The mouse position is relative to the list view, so it is converted to screen
            // coordinates for the popup.
            popupMenu.TrackPopup(_listView, _listView.PointToScreen(new Point(e.X, e.Y)));
        }

        /// <summary>
        /// InitializeComponent must run first because the rest of the constructor adds the list
        /// view to panel2 and fills the designer-created combos and pickers.
        /// </summary>
        public PostApprovalForm()
        {
            InitializeComponent();

            _listView = new BaseListView();
            _listView.View = View.Details;
            _listView.GridLines = true;
            _listView.MouseUp += new MouseEventHandler(OnBaseListViewMouseUp);
            _listView.Dock = DockStyle.Fill;

            _listView.DoubleClick += new EventHandler(OnListViewDoubleClick);

            // The column order here must match the order in which LoadData adds sub-items:
            // Reference, Post Method, Created On, Created By, Enclosed Cheques, Enclosures,
            // Printed/Collected, Printed By.
            var colArchived = new ColumnHeader();
            colArchived.Text = "Reference";
            // In Windows Forms a width of -2 sizes each column to fit its header text.
            colArchived.Width = -2;
            _listView.Columns.Add(colArchived);

            var colType = new ColumnHeader();
            colType.Text = "Post Method";
            colType.Width = -2;
            _listView.Columns.Add(colType);

            var colCreatedOn = new ColumnHeader();
            colCreatedOn.Text = "Created On";
            colCreatedOn.Width = -2;
            _listView.Columns.Add(colCreatedOn);

            var colCreatedBy = new ColumnHeader();
            colCreatedBy.Text = "Created By";
            colCreatedBy.Width = -2;
            _listView.Columns.Add(colCreatedBy);

            ColumnHeader colEnclosedCheques = new ColumnHeader();
            colEnclosedCheques.Text = "Enclosed Cheques";
            colEnclosedCheques.Width = -2;
            _listView.Columns.Add(colEnclosedCheques);

            ColumnHeader colEnclosures = new ColumnHeader();
            colEnclosures.Text = "Enclosures";
            colEnclosures.Width = -2;
            _listView.Columns.Add(colEnclosures);

            ColumnHeader colPrintedCollected = new ColumnHeader();
            colPrintedCollected.Text = "Printed/Collected";
            colPrintedCollected.Width = -2;
            _listView.Columns.Add(colPrintedCollected);

            var colPrintedBy = new ColumnHeader();
            colPrintedBy.Text = "Printed By";
            colPrintedBy.Width = -2;
            _listView.Columns.Add(colPrintedBy);

            panel2.Controls.Add(_listView);
            
            // These item strings are compared literally by the search and by LoadData. Renaming an
            // item changes which records are shown.
            comboArchived.Items.Add("Active");
            comboArchived.Items.Add("Archived");
            comboArchived.Items.Add("All");
            // The default selections are set before the change handlers are attached below, so
            // building the form does not start a search.
            comboArchived.SelectedIndex = 0;
            
            comboPrintedCollected.Items.Add("Outstanding");
            comboPrintedCollected.Items.Add("Printed/Collected");
            comboPrintedCollected.Items.Add("All");
            comboPrintedCollected.SelectedIndex = 0;

            // The default range runs from the start of yesterday to the end of today.
            dateFrom.Value = DateTimeUtil.StartOfDay(DateTime.Now.AddDays(-1));
            dateTo.Value = DateTimeUtil.EndOfDay(DateTime.Now);

            // Any of the four filter controls triggers a new search, and OnLoad runs the first
            // one.
            dateFrom.ValueChanged+=new EventHandler(OnStatusSelectedIndexChanged);
            dateTo.ValueChanged += new EventHandler(OnStatusSelectedIndexChanged);
            comboArchived.SelectedIndexChanged+=new EventHandler(OnStatusSelectedIndexChanged);
            comboPrintedCollected.SelectedIndexChanged += new EventHandler(OnStatusSelectedIndexChanged);


            // Registered only after the list view and filters are in place.
            PostApprovalEventSink eventSink = new PostApprovalEventSink(this);
            eventSink.Register();
        }

        /// <summary>
        /// Shared handler for the date pickers and both combos. It reruns the full search.
        /// </summary>
        private void OnStatusSelectedIndexChanged(object sender, EventArgs e)
        {
            OnSearchClicked(this, new EventArgs());
        }

        /// <summary>
        /// Fills the list once the base form has loaded.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            OnSearchClicked(this, new EventArgs());
        }

        /// <summary>
        /// Checks whether the logged-on user may see an incoming record. Users allowed to see all
        /// records pass. Anyone else passes only when their ID is among the record's users;
        /// otherwise the skip is logged and the method returns.
        /// </summary>
        public void Add(IDataDrivenInfo info)
        {
            if (!CanSeeAllPostRecords())
            {
                List<int> userIdsForPostRecord = GetPostRecordUsers(info);

                if (!userIdsForPostRecord.Contains(Authentication.Instance.LoggedOnUser.ID))
                {
                    CMSLogger.Logger.InfoFormat("Skipping post record {0}", info.ID);
                    return;
                }
            }

        }

        /// <summary>
        /// Refills the list with the same fetch as OnSearchClicked. The stopwatch here also covers
        /// LoadData, so the logged time includes filling the list.
        /// </summary>
        public void ReLoadData()
        {
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            List< DDQueryParameter > qPar = new List<DDQueryParameter>();
            qPar.Add(new DDQueryParameter("Created On", DateTimeUtil.StartOfDay(dateFrom.Value), " AND ", " >= "));
            qPar.Add(new DDQueryParameter("Created On", DateTimeUtil.EndOfDay(dateTo.Value), " AND ", " <= "));
            if (string.Compare(comboPrintedCollected.SelectedItem as string, "All", true) != 0)
            {
                qPar.Add(new DDQueryParameter("All Printed Collected", comboPrintedCollected.SelectedItem as string != "Outstanding", " AND ", " = "));
            }

            if (string.Compare(comboArchived.SelectedItem as string, "All", true) != 0)
            {
                qPar.Add(new DDQueryParameter("Archived", comboArchived.SelectedItem as string != "Active", " AND ", " = "));
            }

            PAFMgmtSession pafSession = SessionResolver.Resolve<PAFMgmtSession>("PAFMgmtSession");
            // GetPAF is filtered only by the pickers' dates, passed through StartOfDay and
            // EndOfDay, and by the logged-on user's ID. The Printed/Collected combo is applied
            // afterwards in LoadData.
            List<PAFInfo> pafList = pafSession.GetPAF(DateTimeUtil.StartOfDay(dateFrom.Value), DateTimeUtil.EndOfDay(dateTo.Value), Authentication.Instance.LoggedOnUser.ID);

            LoadData(pafList);
            
            sw.Stop();
            CMSLogger.Logger.Info("PAF.ReloadData in " + sw.Elapsed.ToString());
        }

        /// <summary>
        /// Splits the record's UserIds on semicolons into integers, skipping empty pieces and any
        /// piece that is not a number. Each non-empty piece also adds the creator's ID when Created
        /// By is set. For example, "5;7;" with creator 3 gives 3, 5, 3, 7, and an empty UserIds
        /// string gives an empty list.
        /// </summary>
        List<int> GetPostRecordUsers(IDataDrivenInfo info)
        {
            List<int> ret = new List<int>();
            string userIdInfo = info["UserIds"].Value as string;

            foreach (string userIdString in userIdInfo.Split(';'))
            {
                if (string.IsNullOrEmpty(userIdString))
                {
                    continue;
                }

                int createdByUserId = this.GetCreatedBy(info);
                if (createdByUserId != -1)
                {
                    ret.Add(createdByUserId);
                }

                int userId = -1;
                bool isValidUserId = int.TryParse(userIdString, out userId);
                if (isValidUserId)
                {
                    ret.Add(userId);
                }
            }

            return ret;
        }



        /// <summary>
        /// The user named Admin can always see every record. Otherwise the user qualifies by
        /// holding any role in the semicolon-separated setting cms.postapproval.viewall.roles,
        /// which defaults to Post Signers. With "Post Signers;Partners", either role is enough.
        /// </summary>
        bool CanSeeAllPostRecords()
        {
            if (Authentication.Instance.LoggedOnUser.Name == "Admin")
            {
                return true;
            }

            string allowedRolesString = CMSConfigurationSettings.GetConfigString("cms.postapproval.viewall.roles", "Post Signers");

            foreach (string role in allowedRolesString.Split(';'))
            {
                if (Authentication.Instance.LoggedOnUser.HasRole(role))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the ID of the Created By user, or -1 when that attribute does not hold an
        /// IUserInfo.
        /// </summary>
        int GetCreatedBy(IDataDrivenInfo postInfo)
        {
            IUserInfo userInfo = postInfo["Created By"].Value as IUserInfo;
            if (userInfo != null)
            {
                return userInfo.ID;
            }
            return -1;
        }
        
        /// <summary>
        /// Clears the list and rebuilds it from the given records. Null entries are skipped. Each
        /// PAFInfo's AllPrinted flag is checked against the combo: Outstanding hides fully printed
        /// records, Printed/Collected hides the others, and All keeps everything.
        /// </summary>
        private void LoadData(List<PAFInfo> post)
        {
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            _listView.Items.Clear();
            List<ListViewItem> itemList = new List<ListViewItem>();
            foreach (PAFInfo docInfo in post)
            {
                if (docInfo == null)
                {
                    continue;
                }
                // Matching ignores case. Any selection other than these two, including All,
                // filters nothing.
                string printedCollectedSelection = comboPrintedCollected.SelectedItem as string;
                if (string.Compare(printedCollectedSelection, "Outstanding", true) == 0)
                {
                    if (docInfo.AllPrinted)
                    {
                        continue;
                    }
                }
                else if (string.Compare(printedCollectedSelection, "Printed/Collected", true) == 0)
                {
                    if (!docInfo.AllPrinted)
                    {
                        continue;
                    }
                }
                ListViewItem item = new ListViewItem();

                item.Tag = docInfo;
                item.Text = docInfo.Reference;
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, docInfo.PostMethod));
                // Created On is shown with a 24-hour time, for example 05/03/2024 14:07.
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, docInfo.CreatedOn.ToString("dd/MM/yyyy HH:mm")));
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, docInfo.CreatedByName));
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, docInfo.EnclosedCheques));
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, docInfo.DocNames));
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, docInfo.PrintedCollectedCount));
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, docInfo.PrintedByName.ToString()));
                itemList.Add(item);
            }
            CMSLogger.Logger.Info("PAF.1 in " + sw.Elapsed.ToString());
            // All rows are added in one AddRange call, and the two log lines split the time
            // between building the items and adding them.
            _listView.Items.AddRange(itemList.ToArray());
            CMSLogger.Logger.Info("PAF.2 in " + sw.Elapsed.ToString());
        }

        /// <summary>
        /// Returns the friendly name only for an IUserInfo whose ID is neither -1 nor 0. Any other
        /// value, including a non-user value, gives an empty string.
        /// </summary>
        string ToUserString(IDataDrivenAttribute attribute)
        {
            if (attribute.Value is IUserInfo)
            {
                IUserInfo userInfo = attribute.Value as IUserInfo;

                if (userInfo != null && userInfo.ID != -1 && userInfo.ID != 0)
                {
                    return userInfo.FriendlyName;
                }

                return string.Empty;
            }
            else
            {
                return string.Empty;
            }

        }

        /// <summary>
        /// Entry point for OnLoad and every filter change. The stopwatch times only the fetch from
        /// the PAF session, before LoadData fills the list.
        /// </summary>
        private void OnSearchClicked(Object sender, EventArgs e)
        {
                List<DDQueryParameter> qPar = new List<DDQueryParameter>();
                qPar.Add(new DDQueryParameter("Created On", DateTimeUtil.StartOfDay(dateFrom.Value), " AND ", " >= "));
                qPar.Add(new DDQueryParameter("Created On", DateTimeUtil.EndOfDay(dateTo.Value), " AND ", " <= "));
                if (string.Compare(comboPrintedCollected.SelectedItem as string, "All", true) != 0)
            {
                    qPar.Add(new DDQueryParameter("All Printed Collected", comboPrintedCollected.SelectedItem as string != "Outstanding", " AND ", " = "));
                }

                if (string.Compare(comboArchived.SelectedItem as string, "All", true) != 0)
                {
                    qPar.Add(new DDQueryParameter("Archived", comboArchived.SelectedItem as string != "Active", " AND ", " = "));
                }

                System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
                PAFMgmtSession pafSession = SessionResolver.Resolve<PAFMgmtSession>("PAFMgmtSession");
                List<PAFInfo> pafList = pafSession.GetPAF(DateTimeUtil.StartOfDay(dateFrom.Value), DateTimeUtil.EndOfDay(dateTo.Value), Authentication.Instance.LoggedOnUser.ID);
            sw.Stop();
            
            CMSLogger.Logger.Info("PAF.Search " + sw.Elapsed.ToString());

            LoadData(pafList);
        }
        
        /// <summary>
        /// A notification is unregistered only when _cookie holds a value other than -1. Designer
        /// components are disposed only on the explicit disposing path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_cookie != -1)
            {
                BusinessAdapter.Instance.Notification.Unregister(_cookie);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.topPanel = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel2 = new System.Windows.Forms.Panel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.label1 = new System.Windows.Forms.Label();
            this.comboPrintedCollected = new System.Windows.Forms.ComboBox();
            this.labelFrom = new System.Windows.Forms.Label();
            this.dateFrom = new System.Windows.Forms.DateTimePicker();
            this.labelTo = new System.Windows.Forms.Label();
            this.dateTo = new System.Windows.Forms.DateTimePicker();
            this.labelArchived = new System.Windows.Forms.Label();
            this.comboArchived = new System.Windows.Forms.ComboBox();
            this.topPanel.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.AutoScroll = true;
            this.topPanel.Controls.Add(this.comboArchived);
            this.topPanel.Controls.Add(this.labelArchived);
            this.topPanel.Controls.Add(this.dateTo);
            this.topPanel.Controls.Add(this.labelTo);
            this.topPanel.Controls.Add(this.dateFrom);
            this.topPanel.Controls.Add(this.labelFrom);
            this.topPanel.Controls.Add(this.comboPrintedCollected);
            this.topPanel.Controls.Add(this.label1);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(1126, 91);
            this.topPanel.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Enabled = false;
            this.splitter1.Location = new System.Drawing.Point(0, 91);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(1126, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.splitter2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 94);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1126, 440);
            this.panel2.TabIndex = 2;
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Enabled = false;
            this.splitter2.Location = new System.Drawing.Point(0, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(1126, 3);
            this.splitter2.TabIndex = 1;
            this.splitter2.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Printed/Collected:";
            // 
            // comboPrintedCollected
            // 
            this.comboPrintedCollected.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPrintedCollected.FormattingEnabled = true;
            this.comboPrintedCollected.Location = new System.Drawing.Point(121, 51);
            this.comboPrintedCollected.Name = "comboPrintedCollected";
            this.comboPrintedCollected.Size = new System.Drawing.Size(247, 21);
            this.comboPrintedCollected.TabIndex = 3;
            // 
            // labelFrom
            // 
            this.labelFrom.AutoSize = true;
            this.labelFrom.Location = new System.Drawing.Point(23, 18);
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.Size = new System.Drawing.Size(33, 13);
            this.labelFrom.TabIndex = 4;
            this.labelFrom.Text = "From:";
            // 
            // dateFrom
            // 
            this.dateFrom.Location = new System.Drawing.Point(121, 15);
            this.dateFrom.Name = "dateFrom";
            this.dateFrom.Size = new System.Drawing.Size(200, 20);
            this.dateFrom.TabIndex = 5;
            // 
            // labelTo
            // 
            this.labelTo.AutoSize = true;
            this.labelTo.Location = new System.Drawing.Point(411, 18);
            this.labelTo.Name = "labelTo";
            this.labelTo.Size = new System.Drawing.Size(23, 13);
            this.labelTo.TabIndex = 6;
            this.labelTo.Text = "To:";
            // 
            // dateTo
            // 
            this.dateTo.Location = new System.Drawing.Point(450, 16);
            this.dateTo.Name = "dateTo";
            this.dateTo.Size = new System.Drawing.Size(200, 20);
            this.dateTo.TabIndex = 7;
            // 
            // labelArchived
            // 
            this.labelArchived.AutoSize = true;
            this.labelArchived.Location = new System.Drawing.Point(411, 54);
            this.labelArchived.Name = "labelArchived";
            this.labelArchived.Size = new System.Drawing.Size(52, 13);
            this.labelArchived.TabIndex = 8;
            this.labelArchived.Text = "Archived:";
            // 
            // comboArchived
            // 
            this.comboArchived.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboArchived.FormattingEnabled = true;
            this.comboArchived.Location = new System.Drawing.Point(469, 51);
            this.comboArchived.Name = "comboArchived";
            this.comboArchived.Size = new System.Drawing.Size(247, 21);
            this.comboArchived.TabIndex = 9;
            // 
            // PostApprovalForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1126, 534);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.topPanel);
            this.Name = "PostApprovalForm";
            this.Text = "Post Approval";
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Menu command that starts a workflow for the post record against a fixed site document. A
        /// failure during the click is logged instead of being passed on.
        /// </summary>
        class StartWorkflowMenuCommand : CMSMenuCommand
        {
            private IDataDrivenInfo postInfo = null;

            public StartWorkflowMenuCommand(IDataDrivenInfo postInfo)
            {
                this.postInfo = postInfo;
                Text = "Start Workflow";
            }

            /// <summary>
            /// base.OnClick runs first, inside the try, so an exception it throws is logged as
            /// well.
            /// </summary>
            protected override void OnClick(EventArgs e)
            {
                try
                {
                    base.OnClick(e);

                    IDocumentInfo documentInfo = DocumentMgmtSessionSingleton.SiteSession.GetDocument(1444);
                    this.InstantiateWorkflow(postInfo, documentInfo, new List<string>());
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }

            private void InstantiateWorkflow(IDataDrivenInfo postInfo, IDocumentInfo documentInfo, List<string> startAt)
            {
                Business.Workflow.WorkflowFeatureSession session = BusinessAdapter.Instance.GetFeature(typeof(Business.Workflow.WorkflowFeatureSession), "WorkflowFeatureSession") as Business.Workflow.WorkflowFeatureSession;
                Business.DataDriven.IDDInfoDescriptor descriptor = new Business.DataDriven.DataDrivenInfoDescriptor(postInfo, false);

                Business.Workflow.WorkflowInstanceInfo instanceInfo = session.InstantiateWorkflow(descriptor, Authentication.Instance.LoggedOnUser, new List<Business.Workflow.WorkflowInstanceUser>(), documentInfo, startAt);

                // A null instance means the workflow did not start. The user is told through a
                // message box titled with the current domain.
                if (instanceInfo == null)
                {
                    MessageBox.Show("It was not possible to start the workflow at this time.", Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.WORKFLOW, NotificationType.CREATE, instanceInfo));
            }

        }

        /// <summary>
        /// A parent menu item whose submenu holds All followed by one entry per enclosure not yet
        /// marked Yes. With enclosure A at Yes, B at No and C unset, the submenu is All, B, C.
        /// </summary>
        class MarkAsPrintedCollectedMenuCommand : CMSMenuCommand
        {
            private IDataDrivenInfo postInfo = null;
            public MarkAsPrintedCollectedMenuCommand(IDataDrivenInfo postInfo)
            {
                this.postInfo = postInfo;

                Text = "Mark as Printed/Collected";
                // All comes first, and the per-enclosure entries follow in collection order.
                MenuCommands.Add(new MarkAllAsPrintedCollectedMenuCommand(this.postInfo));
                OneToManyCollection documents = postInfo["Documents"].Value as OneToManyCollection;
                IDataDrivenInfo doc;
                for (int index = 0; index < documents.Count; index++)
                {
                    doc = documents[index];
                    // The comparison ignores case. A null value does not equal Yes, so unset
                    // enclosures are listed.
                    if (string.Compare(doc["Printed Collected"].Value as string, "Yes", true) != 0)
                    {
                        MenuCommands.Add(new MarkAsPrintedCollectedDocumentMenuCommand(this.postInfo, doc.Name, doc.ID));
                    }
                }
            }

            protected override void OnClick(EventArgs e)
            {
                try
                {
                    base.OnClick(e);
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// A parent menu item whose submenu holds All followed by one entry per printable
        /// enclosure. Enclosures whose Original Document is Yes get no entry.
        /// </summary>
        class PrintPostRecordMenuCommand : CMSMenuCommand
        {
            private IDataDrivenInfo postInfo = null;
            public PrintPostRecordMenuCommand(IDataDrivenInfo postInfo)
            {
                this.postInfo = postInfo;
                Text = "Print";
                MenuCommands.Add(new PrintAllPostRecordsMenuCommand(this.postInfo));
                OneToManyCollection documents = postInfo["Documents"].Value as OneToManyCollection;
                IDataDrivenInfo doc;
                for (int index = 0; index < documents.Count; index++)
                {
                    doc = documents[index];
                    if (string.Compare(doc["Original Document"].Value as string, "Yes", true) != 0)
                    {
                        // Document ID must hold a boxed int for this cast. Enclosures whose
                        // Document ID is -1 get no entry.
                        int docId = (int)doc["Document ID"].Value;
                        if (docId == -1)
                        {
                            continue;
                        }
                        // The entry stores the enclosure's own record ID, doc.ID, not its Document
                        // ID. The print command matches on that record ID.
                        MenuCommands.Add(new PrintPostRecordsDocumentMenuCommand(this.postInfo, doc.Name, doc.ID));
                    }
                }
            }

            protected override void OnClick(EventArgs e)
            {
                try
                {
                    base.OnClick(e);
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Menu command that saves the post record and raises a POST_APPROVAL update, logging any
        /// exception.
        /// </summary>
        class SignPostRecordMenuCommand : CMSMenuCommand
        {
            private IDataDrivenInfo postInfo = null;

            public SignPostRecordMenuCommand(IDataDrivenInfo postInfo)
            {
                this.postInfo = postInfo;
                Text = "Mark as Signed";
            }

            protected override void OnClick(EventArgs e)
            {
                try
                {
                    base.OnClick(e);

                    EntityUtil.Instance.Session.Update(ref postInfo);
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.POST_APPROVAL, NotificationType.UPDATE, postInfo));
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Menu item Print PAF List. It runs GeneratePAFDocument for the record chosen when the
        /// menu was built.
        /// </summary>
        class GeneratePAFDocumentMenuCommand : CMSMenuCommand
        {
            private IDataDrivenInfo postInfo = null;

            public GeneratePAFDocumentMenuCommand(IDataDrivenInfo postInfo)
            {
                this.postInfo = postInfo;
                Text = "Print PAF List";
            }

            protected override void OnClick(EventArgs e)
            {
                try
                {
                    base.OnClick(e);
                    // An exception from document generation, such as a missing template, is logged
                    // and not shown to the user.
                    GeneratePAFDocument(postInfo);
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Deletes the post record after a Yes/No confirmation. Answering No does nothing.
        /// </summary>
        class DeletePAFMenuCommand : CMSMenuCommand
        {
            private IDataDrivenInfo postInfo = null;
            public DeletePAFMenuCommand(IDataDrivenInfo postInfo)
            {
                this.postInfo = postInfo;
                Text = "Delete";
            }

            protected override void OnClick(EventArgs e)
            {
                try
                {
                    base.OnClick(e);

                    var result = System.Windows.Forms.MessageBox.Show("Are you sure you want to delete this PAF entry?",
                                                   "Post Approval - Delete",
                                                   System.Windows.Forms.MessageBoxButtons.YesNo,
                                                   System.Windows.Forms.MessageBoxIcon.Question);
                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        // The record is removed by its model and ID, and the DELETE notification
                        // then carries the object as it was before removal.
                        EntityUtil.Instance.Session.Delete(postInfo.ModelId, postInfo.ID);
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.POST_APPROVAL, NotificationType.DELETE, postInfo));
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Prints and marks every enclosure that is not an original. For each one it sets Printed
        /// Collected to Yes, prints and logs a PRINTED history entry when the Document ID resolves,
        /// and saves the enclosure. Afterwards the roll-ups are recomputed, Printed By is set to
        /// the current user, the record is saved and an update is announced.
        /// </summary>
        class PrintAllPostRecordsMenuCommand : CMSMenuCommand
        {
            private IDataDrivenInfo postInfo = null;

            public PrintAllPostRecordsMenuCommand(IDataDrivenInfo postInfo)
            {
                this.postInfo = postInfo;
                Text = "All";
            }

            protected override void OnClick(EventArgs e)
            {
                try
                {
                    base.OnClick(e);
                    OneToManyCollection documents = postInfo["Documents"].Value as OneToManyCollection;

                    string currentValue;
                    
                    bool firstIteration = true;
                    IDataDrivenInfo docInfo;
                    for (int index = 0; index < documents.Count; index++)
                    {
                        docInfo = documents[index];
                        // Enclosures flagged as originals are left as they are. They are not
                        // printed and their Printed Collected value does not change.
                        if (string.Compare(docInfo["Original Document"].Value as string, "Yes", true) == 0)
                        {
                            continue;
                        }

                        currentValue = docInfo["Printed Collected"].Value as string;

                        if (firstIteration)
                        {
                            docInfo["Printed Collected"].Value = "Yes";
                            int docId = (int)docInfo["Document ID"].Value;
                            // With Document ID -1 the flag has already been set to Yes in memory,
                            // but printing and the enclosure's own save are skipped.
                            if (docId == -1)
                            {
                                continue;
                            }
                            IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(docId);
                            if (doc != null)
                            {
                                // The document is downloaded to a local path and that file is
                                // passed to ArchiveHelper.PrintDocument. A null lookup skips
                                // printing and the history entry, but the enclosure is still
                                // saved.
                                ArchiveHelper.PrintDocument(DocumentController.DownloadDocument(doc, null));
                                BusinessAdapter.Instance.Document.Log(doc, Business.Doc.Audit.DocumentHistoryInfo.Operations.PRINTED, string.Empty);
                            }
                            // The out argument replaces only the local variable. The documents
                            // collection keeps the object whose flag was just set, and
                            // SetPrintedCollectedTotal counts that object.
                            EntityUtil.Instance.Session.Update(docInfo, out docInfo);
                        }
                    }
                    // The collection is assigned back to the record before the roll-ups are
                    // computed from it.
                    postInfo["Documents"].Value = documents;
                    PostApprovalForm.SetPrintedCollectedTotal(postInfo);
                    postInfo["Printed By"].Value = Authentication.Instance.LoggedOnUser;
                    // The saved instance replaces the postInfo field, so the notification and any
                    // later click on this same command use it.
                    EntityUtil.Instance.Session.Update(postInfo, out postInfo);

                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.POST_APPROVAL, NotificationType.UPDATE, postInfo));

                    System.Windows.Forms.MessageBox.Show("Printed all documents");
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Marks every enclosure, originals included, as Yes without printing anything.
        /// SetPrintedCollectedTotal then sets All Printed Collected to true and the count text to
        /// Printed/Collected.
        /// </summary>
        class MarkAllAsPrintedCollectedMenuCommand : CMSMenuCommand
        {
            private IDataDrivenInfo postInfo = null;

            public MarkAllAsPrintedCollectedMenuCommand(IDataDrivenInfo postInfo)
            {
                this.postInfo = postInfo;
                Text = "All";
            }

            protected override void OnClick(EventArgs e)
            {
                try
                {
                    base.OnClick(e);
                    OneToManyCollection documents = postInfo["Documents"].Value as OneToManyCollection;

                    // Each enclosure is saved on its own before the post record is saved.
                    for (int index = 0; index < documents.Count; index++)
                    {
                        IDataDrivenInfo docInfo = documents[index];
                        docInfo["Printed Collected"].Value = "Yes";
                        EntityUtil.Instance.Session.Update(docInfo, out docInfo);
                    }
                    postInfo["Documents"].Value = documents;
                    // Called after the flags are set, so the roll-up reflects the new Yes values.
                    PostApprovalForm.SetPrintedCollectedTotal(postInfo);
                    postInfo["Printed By"].Value = Authentication.Instance.LoggedOnUser;
                    EntityUtil.Instance.Session.Update(postInfo, out postInfo);

                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.POST_APPROVAL, NotificationType.UPDATE, postInfo));
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Prints one enclosure chosen from the Print submenu, using the same steps as the All
        /// command but limited to a single enclosure.
        /// </summary>
        class PrintPostRecordsDocumentMenuCommand : CMSMenuCommand
        {
            /// <summary>
            /// Holds the enclosure record's ID from its doc.ID, which is not the stored document's
            /// ID.
            /// </summary>
            private int enclosureId = -1;
            private IDataDrivenInfo postInfo = null;
            private string docName = string.Empty;
            public PrintPostRecordsDocumentMenuCommand(IDataDrivenInfo postInfo, string docName, int enclosureId)
            {
                this.enclosureId = enclosureId;
                this.postInfo = postInfo;
                this.docName = docName;
                Text = docName;
            }

            protected override void OnClick(EventArgs e)
            {
                try
                {
                    base.OnClick(e);
                    OneToManyCollection documents = postInfo["Documents"].Value as OneToManyCollection;

                    string currentValue;
                    
                    bool firstIteration = true;
                    IDataDrivenInfo docInfo;
                    for (int index = 0; index < documents.Count; index++)
                    {
                        docInfo = documents[index];
                        // Only the enclosure whose record ID matches is handled. The other
                        // enclosures are passed over but still count in the roll-up.
                        if (docInfo.ID != enclosureId)
                        {
                            continue;
                        }
                        if (string.Compare(docInfo["Original Document"].Value as string, "Yes", true) == 0)
                        {
                            continue;
                        }
                        currentValue = docInfo["Printed Collected"].Value as string;

                        if (firstIteration)
                        {
                            docInfo["Printed Collected"].Value = "Yes";
                            int docId = (int)docInfo["Document ID"].Value;
                            if (docId == -1)
                            {
                                continue;
                            }
                            IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(docId);
                            if (doc != null)
                            {
                                ArchiveHelper.PrintDocument(DocumentController.DownloadDocument(doc, null));
                                BusinessAdapter.Instance.Document.Log(doc, Business.Doc.Audit.DocumentHistoryInfo.Operations.PRINTED, string.Empty);
                            }
                            EntityUtil.Instance.Session.Update(docInfo, out docInfo);
                        }
                    }
                    // The roll-ups are recomputed over the whole collection. If this was the last
                    // unprinted enclosure, the record becomes fully printed.
                    postInfo["Documents"].Value = documents;
                    PostApprovalForm.SetPrintedCollectedTotal(postInfo);
                    postInfo["Printed By"].Value = Authentication.Instance.LoggedOnUser;
                    EntityUtil.Instance.Session.Update(postInfo, out postInfo);

                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.POST_APPROVAL, NotificationType.UPDATE, postInfo));

                    MessageBox.Show(string.Format("Printed {0}", docName));

                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Marks one chosen enclosure as Yes without printing. Unlike the print command, this does
        /// not skip an enclosure flagged as an original.
        /// </summary>
        class MarkAsPrintedCollectedDocumentMenuCommand : CMSMenuCommand
        {
            private int enclosureId = -1;
            private IDataDrivenInfo postInfo = null;
            private string docName = string.Empty;

            public MarkAsPrintedCollectedDocumentMenuCommand(IDataDrivenInfo postInfo, string docName, int enclosureId)
            {
                this.enclosureId = enclosureId;
                this.postInfo = postInfo;
                this.docName = docName;
                Text = docName;
            }

            protected override void OnClick(EventArgs e)
            {
                try
                {
                    base.OnClick(e);
                    OneToManyCollection documents = postInfo["Documents"].Value as OneToManyCollection;

                    string currentValue;
                    
                    bool firstIteration = true;
                    IDataDrivenInfo docInfo;
                    for (int index = 0; index < documents.Count; index++)
                    {
                        docInfo = documents[index];
                        // Matches on the enclosure record ID passed in when the submenu was built.
                        if (docInfo.ID != enclosureId)
                        {
                            continue;
                        }
                        currentValue = docInfo["Printed Collected"].Value as string;

                        if (firstIteration)
                        {
                            docInfo["Printed Collected"].Value = "Yes";
                            EntityUtil.Instance.Session.Update(docInfo, out docInfo);
                        }
                    }
                    postInfo["Documents"].Value = documents;
                    // If the enclosure just marked was the last one not at Yes, All Printed
                    // Collected becomes true and the list row moves from Outstanding to
                    // Printed/Collected on the next reload.
                    PostApprovalForm.SetPrintedCollectedTotal(postInfo);
                    postInfo["Printed By"].Value = Authentication.Instance.LoggedOnUser;
                    EntityUtil.Instance.Session.Update(postInfo, out postInfo);

                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.POST_APPROVAL, NotificationType.UPDATE, postInfo));
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
        }
    }
}
