/*
 * Shows post records in a detail list view that is filled by searches and kept in step with record
 * changes. The constructor builds eight columns, puts the search-term control in the top panel and
 * the list in the lower panel, and registers a sink for "PostRecords" notifications. Dispose later
 * unregisters it with the returned cookie. On load the Search button runs a query whose results
 * LoadData turns into rows. Right-click commands and double-click edit records in a
 * DataDrivenForm, save them through the session and raise a local PostRecords event. The sink
 * routes such events to Add, Update or Delete, which find rows by the record ID kept in each
 * item's Tag.
 */
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CMS.Legal.Ireland.Post
{
    public partial class PostRecordsForm : CMSForm
    {
        /// <summary>
        /// Built in the constructor; every row's Tag holds the IDataDrivenInfo it displays, and
        /// Add, Update, Delete and the menu handlers all read records back from there.
        /// </summary>
        private BaseListView _listView = null;
        /// <summary>
        /// Creates a record: makes a fresh "PostRecords" instance with Date Received preset to now,
        /// lets the user fill it in a DataDrivenForm, and on OK creates it in the session and
        /// announces a CREATE event.
        /// </summary>
        private class AddPostRecordMenuCommand : CMSMenuCommand
        {
            public AddPostRecordMenuCommand() { Text = "Add..."; }

            protected override void OnClick(System.EventArgs e)
            {
                try
                {
                    base.OnClick(e);

                    IDataDrivenInfo info = EntityUtil.Instance.Session.MakeInstance("PostRecords");
                    info["Date Received"].Value = System.DateTime.Now;
                    DataDrivenForm form = new DataDrivenForm();
                    form.DataDrivenInfo = info;

                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // Takes the edited record from the form's property rather than keeping the
                        // local reference.
                        info = form.DataDrivenInfo;

                        // Create takes the record by ref, so the event below carries whatever
                        // instance the session leaves in the variable.
                        EntityUtil.Instance.Session.Create(ref info);

                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs("PostRecords", CMS.Business.Notification.NotificationType.CREATE, info));
                    }
                }
                catch (System.Exception ex)
                {
                    // Any exception is logged and swallowed; the user sees no error message from
                    // this command.
                    CMSLogger.Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Edits the record captured when the menu was built. On OK it saves it with Session.Update
        /// and announces an UPDATE event. The field is replaced with the edited result.
        /// </summary>
        private class UpdatePostRecordMenuCommand : CMSMenuCommand
        {
            private IDataDrivenInfo _info = null;
            public UpdatePostRecordMenuCommand(IDataDrivenInfo info)
            {
                _info = info;
                Text = "Update...";
            }

            protected override void OnClick(System.EventArgs e)
            {
                try
                {
                    base.OnClick(e);

                    DataDrivenForm form = new DataDrivenForm();
                    form.DataDrivenInfo = _info;

                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        _info = form.DataDrivenInfo;

                        EntityUtil.Instance.Session.Update(ref _info);

                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs("PostRecords", CMS.Business.Notification.NotificationType.UPDATE, _info));
                    }
                }
                catch (System.Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }	
        }

        /// <summary>
        /// After a Yes to the confirmation box, deletes by model ID and record ID, then announces
        /// DELETE with the same record so its row can be found by ID and removed.
        /// </summary>
        private class DeletePostRecordMenuCommand : CMSMenuCommand
        {
            private IDataDrivenInfo _info = null;
            public DeletePostRecordMenuCommand(IDataDrivenInfo info)
            {
                _info = info;
                Text = "Delete...";
            }

            protected override void OnClick(System.EventArgs e)
            {
                try
                {
                    base.OnClick(e);

                    if (MessageBox.Show("Are you sure you to want to delete this Post Record ?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        EntityUtil.Instance.Session.Delete(_info.ModelId, _info.ID);

                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs("PostRecords", CMS.Business.Notification.NotificationType.DELETE, _info));
                    }
                }
                catch (System.Exception ex)
                {	
                    CMSLogger.Logger.Error(ex);
                }
            }	
        }

        /// <summary>
        /// Only added to the menu when the record's Document ID is not -1, yet OnClick checks both
        /// the ID and the document's existence again before locating it.
        /// </summary>
        private class OpenDocumentLocationMenuCommand : CMSMenuCommand
        {
            private IDataDrivenInfo _info = null;
            public OpenDocumentLocationMenuCommand(IDataDrivenInfo info)
            {
                _info = info;
                Text = "Open Document Location...";
            }

            protected override void OnClick(System.EventArgs e)
            {
                try
                {
                    base.OnClick(e);

                    // -1 is the value this form uses throughout for a record with no attached
                    // document.
                    int documentId = (int)_info["Document ID"].Value;
                    if (documentId == -1)
                    {
                        MessageBox.Show("There is no document associated with this post record.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    
                    IDocumentInfo doc = BusinessAdapter.Instance.Document.GetDocument(documentId);
                    if (doc == null)
                    {
                        MessageBox.Show("The document associated with this post record is no longer available.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // Hands the document to each cached locater that implements
                    // IUiDocumentLocater; if none do, nothing happens and no message is shown.
                    foreach (IUiObjectLocater sublocater in UiObjectLocaterCache.Instance.Locaters)
                    {
                        if (!(sublocater is IUiDocumentLocater))
                            continue;

                        IUiDocumentLocater docLocator = (IUiDocumentLocater)sublocater;
                        // Each locater receives a new one-element ArrayList holding the document.
                        docLocator.Locate(new System.Collections.ArrayList(new[] { doc }));
                    }
                }
                catch (System.Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Receives notifications for the form. It returns early for events whose class is not
        /// "PostRecords" or whose object is not an IDataDrivenInfo, and maps CREATE, DELETE and
        /// UPDATE to the form's Add, Delete and Update; other event types fall through the switch.
        /// </summary>
        public class PostRecordsEventSink : UiEventSink
        {
            private PostRecordsForm _postRecordsForm = null;
            public PostRecordsEventSink(PostRecordsForm form)
            {
                _postRecordsForm = form;
            }

            public override void OnUiEvent(CMS.Business.Notification.ObjectEventArgs e)
            {
                try
                {
                    if (e.EventClass != "PostRecords")
                        return;

                    IDataDrivenInfo info = e.EventObject as IDataDrivenInfo;
                    if (info == null)
                        return;

                    switch (e.EventType)
                    {
                        case CMS.Business.Notification.NotificationType.CREATE:
                            // Control.Invoke runs the handler on the thread owning the form's
                            // handle and waits for it, so the list view is changed on the UI
                            // thread whichever thread delivered the notification.
                            _postRecordsForm.Invoke(new System.Action<IDataDrivenInfo>(_postRecordsForm.Add), info);
                            break;
                        case CMS.Business.Notification.NotificationType.DELETE:
                            _postRecordsForm.Invoke(new System.Action<IDataDrivenInfo>(_postRecordsForm.Delete), info);
                            break;
                        case CMS.Business.Notification.NotificationType.UPDATE:
                            _postRecordsForm.Invoke(new System.Action<IDataDrivenInfo>(_postRecordsForm.Update), info);
                            break;
                    }
                }
                catch (System.Exception ex)
                {
                    // Exceptions from Invoke or from the row handlers are logged, not rethrown to
                    // the notifier.
                    CMSLogger.Logger.Error(ex);
                }

            }

        }//PostRecordsEventSink

        /// <summary>
        /// _cookie is the handle returned by Register; -1 means no registration, and Dispose
        /// unregisters only when it holds another value.
        /// </summary>
        private PostRecordsEventSink _sink = null;
        private int _cookie = -1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Unregisters before the controls are disposed, so the notification service stops
            // routing events to this form's sink.
            if (_cookie != -1)
                CMS.Ui.Util.BusinessAdapter.Instance.Notification.Unregister(_cookie);

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public PostRecordsForm()
        {
            
            InitializeComponent();


            System.Windows.Forms.ColumnHeader receivedColumn = new System.Windows.Forms.ColumnHeader();
            receivedColumn.Text = "Date Received";
            receivedColumn.Width = -2;//auto

            System.Windows.Forms.ColumnHeader sentColumn = new System.Windows.Forms.ColumnHeader();
            sentColumn.Text = "Date Sent";
            sentColumn.Width = -2;//auto

            System.Windows.Forms.ColumnHeader caseNameColumn = new System.Windows.Forms.ColumnHeader();
            caseNameColumn.Text = "Case Name";
            caseNameColumn.Width = -2;//auto

            System.Windows.Forms.ColumnHeader caseNoColumn = new System.Windows.Forms.ColumnHeader();
            caseNoColumn.Text = "Case #";
            caseNoColumn.Width = -2;//auto

            System.Windows.Forms.ColumnHeader letterFromColumn = new System.Windows.Forms.ColumnHeader();
            letterFromColumn.Text = "Letter From";
            letterFromColumn.Width = -2;//auto

            System.Windows.Forms.ColumnHeader documentColumn = new System.Windows.Forms.ColumnHeader();
            documentColumn.Text = "Document";
            documentColumn.Width = -2;//auto

            System.Windows.Forms.ColumnHeader outGoingPostColumn = new System.Windows.Forms.ColumnHeader();
            outGoingPostColumn.Text = "Out Going Post";
            outGoingPostColumn.Width = -2;//auto

            System.Windows.Forms.ColumnHeader userColumn = new System.Windows.Forms.ColumnHeader();
            userColumn.Text = "User";
            userColumn.Width = -2;//auto

            // The search control fills the top panel; its Search event and button1's Click both go
            // to OnSearchClicked.
            _searchTermControl = new SearchTermPostBuilderControl();
            _searchTermControl.Search += OnSearchClicked;
            _searchTermControl.Dock = DockStyle.Fill;

            this.button1.Click += OnSearchClicked;

            // Columns are added in the order Add and LoadData append cells: 0 Date Received, 1
            // Date Sent, 2 Case Name, 3 Case #, 4 Letter From, 5 Document, 6 Out Going Post, 7
            // User. Update writes cells by these indexes.
            _listView = new BaseListView();
            _listView.View = View.Details;
            _listView.GridLines = true;
            _listView.MouseUp += OnBaseListViewMouseUp;
            _listView.Dock = DockStyle.Fill;
            _listView.DoubleClick += OnListViewDoubleClick;
            _listView.Columns.Add(receivedColumn);
            _listView.Columns.Add(sentColumn);
            _listView.Columns.Add(caseNameColumn);
            _listView.Columns.Add(caseNoColumn);
            _listView.Columns.Add(letterFromColumn);
            _listView.Columns.Add(documentColumn);
            _listView.Columns.Add(outGoingPostColumn);
            _listView.Columns.Add(userColumn);

            this.panel1.Controls.Add(_searchTermControl);
            this.panel4.Controls.Add(_listView);

            _sink = new PostRecordsEventSink(this);
            // Registered last, once _listView exists, because every routed event goes straight to
            // Add, Update or Delete, which read the list view.
            _cookie = CMS.Ui.Util.BusinessAdapter.Instance.Notification.Register(_sink, "PostRecords", CMS.Business.Notification.NotificationType.ALL);
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // Prepares the search control first, then PerformClick runs OnSearchClicked so the
            // list opens with the results of the initial search terms.
            _searchTermControl.InitialLoad();
            this.button1.PerformClick();
        }

        public SearchTermPostBuilderControl _searchTermControl { get; set; }

        /// <summary>
        /// Appends a row for a created record unless a row with the same ID already exists, so a
        /// repeated CREATE, or one for a record the current search already loaded, adds nothing.
        /// </summary>
        public void Add(IDataDrivenInfo info)
        {
            ListViewItem item = null;

            // Linear scan comparing the ID in each row's Tag with the incoming record's ID.
            foreach (ListViewItem listViewItem in _listView.Items)
            {
                IDataDrivenInfo existingInfo = listViewItem.Tag as IDataDrivenInfo;

                if (existingInfo.ID == info.ID)
                {
                    item = listViewItem;
                    break;
                }
            }

            if (item != null)
                return;

            {
                item = new ListViewItem();
                item.Tag = info;

                System.DateTime rec = (System.DateTime)info["Date Received"].Value;
                // A date not later than DateTimeUtil.MIN_VALUE counts as unset and shows as an
                // empty cell; otherwise the short date string of the current culture is shown.
                item.Text = (rec > DateTimeUtil.MIN_VALUE) ? rec.ToShortDateString() : string.Empty;

                System.DateTime sent = (System.DateTime)info["Date Sent"].Value;
                item.SubItems.Add((sent > DateTimeUtil.MIN_VALUE) ? sent.ToShortDateString() : string.Empty);

                item.SubItems.Add(info["Case Name"].Value as string);
                item.SubItems.Add(info["Case Ref"].Value as string);
                item.SubItems.Add(info["Letter From"].Value as string);

                // The Document cell shows the looked-up document's name, or stays empty when the
                // ID is -1 or the lookup returns null.
                int documentId = (int)info["Document ID"].Value;
                if (documentId != -1)
                {
                    IDocumentInfo doc = CMS.Ui.Util.BusinessAdapter.Instance.Document.GetDocument(documentId);
                    if (doc != null)
                        item.SubItems.Add(doc.Name);
                    else
                        item.SubItems.Add(string.Empty);
                }
                else
                {
                    item.SubItems.Add(string.Empty);
                }

                // A DBNull Outgoing value is shown as an empty string.
                item.SubItems.Add(info["Outgoing"].Value != System.DBNull.Value ? info["Outgoing"].Value as string : string.Empty);


                CMS.Business.User.IUserInfo user = (CMS.Business.User.IUserInfo)info["user"].Value;
                if (user != null)
                    item.SubItems.Add(user.FriendlyName);
                else
                    item.SubItems.Add(string.Empty);
                
                _listView.Items.Add(item);
            }
        }

        /// <summary>
        /// Rewrites the matching row in place, including its Tag so later menu commands act on the
        /// new record; a record with no row in the current results is ignored.
        /// </summary>
        public void Update(IDataDrivenInfo info)
        {
            ListViewItem item = null;

            foreach (ListViewItem listViewItem in _listView.Items)
            {
                IDataDrivenInfo existingInfo = listViewItem.Tag as IDataDrivenInfo;

                if (existingInfo.ID == info.ID)
                {
                    item = listViewItem;
                    break;
                }
            }

            if (item != null)
            {
                item.Tag = info;

                System.DateTime rec = (System.DateTime) info["Date Received"].Value;
                item.Text = (rec > DateTimeUtil.MIN_VALUE) ? rec.ToShortDateString() : string.Empty;

                System.DateTime sent = (System.DateTime) info["Date Sent"].Value;
                // Cell indexes follow the column order set in the constructor, with index 0 being
                // the item's own Text.
                item.SubItems[1].Text = (sent > DateTimeUtil.MIN_VALUE) ? sent.ToShortDateString() : string.Empty;

                item.SubItems[2].Text = info["Case Name"].Value as string;
                item.SubItems[3].Text = info["Case Ref"].Value as string;
                item.SubItems[4].Text = info["Letter From"].Value as string;

                int documentId = (int)info["Document ID"].Value;
                if (documentId != -1)
                {
                    IDocumentInfo doc = CMS.Ui.Util.BusinessAdapter.Instance.Document.GetDocument(documentId);
                    if (doc != null)
                        item.SubItems[5].Text = doc.Name;
                }
                else
                {
                    // Document ID -1 clears the Document cell.
                    item.SubItems[5].Text = string.Empty;
                }

                item.SubItems[6].Text = info["Outgoing"].Value != System.DBNull.Value ? info["Outgoing"].Value as string : string.Empty;


                CMS.Business.User.IUserInfo user = (CMS.Business.User.IUserInfo)info["user"].Value;
                if (user != null)
                    item.SubItems[7].Text = user.FriendlyName;
          
            }
        }

        /// <summary>
        /// Removes the row whose Tag has the same ID; does nothing when no such row is listed.
        /// </summary>
        public void Delete(IDataDrivenInfo info)
        {
            ListViewItem item = null;

            foreach (ListViewItem listViewItem in _listView.Items)
            {
                IDataDrivenInfo existingInfo = listViewItem.Tag as IDataDrivenInfo;

                if (existingInfo.ID == info.ID)
                {
                    item = listViewItem;
                    break;
                }
            }

            if (item != null)
                _listView.Items.Remove(item);
        }

        /// <summary>
        /// Rebuilds the list from search results: each descriptor's full record is fetched again by
        /// primary key from "postrecords", records that fail to load are skipped, and rows are
        /// collected first and then added in one AddRange call.
        /// </summary>
        private void LoadData(List<IDataDrivenEntityInfoDescriptor> post)
        {
            _listView.Items.Clear();

            List<ListViewItem> items = new List<ListViewItem>();
            foreach (IDataDrivenEntityInfoDescriptor descriptor in post)
            {
                IDataDrivenInfo info = EntityUtil.Instance.Session.FindByPrimaryKey("postrecords", descriptor.ID);
                if (info == null)
                    continue;

                ListViewItem item = new ListViewItem();
                item.Tag = info;

                System.DateTime rec = (System.DateTime)info["Date Received"].Value;
                item.Text = (rec > DateTimeUtil.MIN_VALUE) ? rec.ToShortDateString() : string.Empty;

                System.DateTime sent = (System.DateTime)info["Date Sent"].Value;
                item.SubItems.Add((sent > DateTimeUtil.MIN_VALUE) ? sent.ToShortDateString() : string.Empty);

                item.SubItems.Add(info["Case Name"].Value as string);
                item.SubItems.Add(info["Case Ref"].Value as string);
                item.SubItems.Add(info["Letter From"].Value as string);

                int documentId = (int)info["Document ID"].Value;
                if (documentId != -1)
                {
                    IDocumentInfo doc = CMS.Ui.Util.BusinessAdapter.Instance.Document.GetDocument(documentId);
                    if (doc != null)
                        item.SubItems.Add(doc.Name);
                    else
                        item.SubItems.Add(string.Empty);
                }
                else
                {
                    item.SubItems.Add(string.Empty);
                }

                // Here the Outgoing and user attributes are checked for existence before their
                // values are read.
                if (info["Outgoing"] != null)
                    item.SubItems.Add(info["Outgoing"].Value != System.DBNull.Value ? info["Outgoing"].Value as string : string.Empty);

                // The user cell is empty both when the attribute is missing and when its value is
                // null.
                CMS.Business.User.IUserInfo user = info["user"] != null ? (CMS.Business.User.IUserInfo)info["user"].Value : null;
                if (user != null)
                    item.SubItems.Add(user.FriendlyName);
                else
                    item.SubItems.Add(string.Empty);

                items.Add(item);
            }

            _listView.Items.AddRange(items.ToArray());
        }

        /// <summary>
        /// Queries "postrecords" with the search control's AND terms. With zero matches LoadData
        /// still runs, so earlier results are cleared before the "No Result Matches" message.
        /// </summary>
        private void OnSearchClicked(object sender, System.EventArgs e)
        {
            List<DDQueryParameter> parameters = _searchTermControl.AndTerms;

            List<IDataDrivenEntityInfoDescriptor> records = EntityUtil.Instance.Session.Find("postrecords", parameters);

            if (records.Count == 0)
            {             
                LoadData(records);
                MessageBox.Show("No Result Matches were found", "Results", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
                LoadData(records);
        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Right-click only. The menu always offers Add; with a selection it adds Update and Delete
        /// for the first selected row, and Open Document Location only when that row's Document ID
        /// is not -1.
        /// </summary>
        private void OnBaseListViewMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            IDataDrivenInfo info = null;

            if (_listView.SelectedItems.Count > 0)
            {
                ListViewItem item = _listView.SelectedItems[0];
                info = item.Tag as IDataDrivenInfo;
            }

            PopupMenu popUpMenu = new PopupMenu();
            popUpMenu.MenuCommands.AddRange(new AddPostRecordMenuCommand[] { new AddPostRecordMenuCommand() });
            if (info != null)
            {
                popUpMenu.MenuCommands.Add(new UpdatePostRecordMenuCommand(info));
                popUpMenu.MenuCommands.Add(new DeletePostRecordMenuCommand(info));

                int documentId = (int)info["Document ID"].Value;
                if (documentId != -1)
                {
                    popUpMenu.MenuCommands.Add(new OpenDocumentLocationMenuCommand(info));
                }
            }
            // The click point is converted from list view coordinates to screen coordinates for
            // the popup.
            popUpMenu.TrackPopup(_listView, _listView.PointToScreen(new System.Drawing.Point(e.X, e.Y)));

        }

        /// <summary>
        /// Double-click edits the first selected record like the Update command: the record is
        /// saved only on OK, and an UPDATE event is announced so the sink can refresh its row.
        /// </summary>
        private void OnListViewDoubleClick(object sender, System.EventArgs e)
        {
            if (_listView.SelectedItems.Count == 0)
                return;

            IDataDrivenInfo info = _listView.SelectedItems[0].Tag as IDataDrivenInfo;

            DataDrivenForm form = new DataDrivenForm();
            form.DataDrivenInfo = info;

            if (form.ShowDialog() != DialogResult.OK)
                return;

            info = form.DataDrivenInfo;

            EntityUtil.Instance.Session.Update(ref info);

            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs("PostRecords", CMS.Business.Notification.NotificationType.UPDATE, info));
        }

    }//PostRecordsForm

}
