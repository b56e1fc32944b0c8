/*
 * Shows a document's audit history in a DevExpress grid beside a list of its checkins, and keeps
 * the two in step. A caller sets DocumentInfo first and then History; the History setter sorts the
 * audit entries, numbers them by checkin, rebuilds the grid's BindingList of AuditRow wrappers and
 * refills the checkin list from the server's version list. Selecting in either control selects the
 * matching entry in the other, with two flags stopping the handlers from re-entering each other. A
 * notification sink registered at construction appends newly created history entries on the UI
 * thread by reading History, adding to it and assigning it back, and OnClosing drops the
 * registration. The grid layout is restored from and saved to DocumentHistory.xml in the client
 * preference folder.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using CMS.Business;
using CMS.Business.Doc;
using CMS.Business.Doc.Audit;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Controls.Archive.Util;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Doc.Images;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Preference;
using CMS.Ui.User;
using CMS.Ui.Util;

namespace CMS.Ui.Archive
{
	/// <summary>
	/// The audit grid and the checkin list are built in CustomInitializeComponent rather than in
	/// the designer method, so both exist only after the constructor has run both initializers.
	/// </summary>
	public class DocumentHistoryViewer : CMSForm
	{
		/// <summary>
		/// Handle from the notification registration; -1 means nothing is registered, and OnClosing
		/// unregisters only when the value differs from -1.
		/// </summary>
		private int documentHistoryEventCookie = -1;
        private BaseListView documentVersionListView;
        private DevExpress.XtraGrid.GridControl documentHistoryGridControl = null;
        private DevExpress.XtraGrid.Views.Grid.GridView documentHistoryGridView;
		private System.ComponentModel.IContainer components = null;
		private PreferenceGroupControl versionGroup;
		private PreferenceGroupControl auditGroup;
        /// <summary>
        /// Must be set through DocumentInfo before History is assigned, because the History setter
        /// reads its ID, Owner and Name.
        /// </summary>
        private IDocumentInfo documentInfo = null;
		/// <summary>
		/// Set while OnDocumentVersionSelected changes the grid selection, so
		/// OnDocumentHistorySelected ignores the focus change this causes and does not push a
		/// selection back into the list.
		/// </summary>
		private bool inVersionSelect = false;
		/// <summary>
		/// The mirror flag, set while OnDocumentHistorySelected selects a list item, so
		/// OnDocumentVersionSelected does not push that selection back into the grid.
		/// </summary>
		private bool inHistorySelect = false;

        /// <summary>
        /// Held for the life of the form, so the sink stays reachable while it is registered.
        /// </summary>
        private DocumentHistoryViewEventSink eventSink = null;

        #region Audit Info
        /// <summary>
        /// Wraps one audit entry as a grid row; the grid's columns are unbound, so their values are
        /// pulled through GetFieldValue by OnCustomUnboundColumnData rather than by property
        /// binding.
        /// </summary>
        private class AuditRow : INotifyPropertyChanged
        {
            /// <summary>
            /// Map from VersionId to checkin number, built once per History assignment and shared
            /// by every row of that load.
            /// </summary>
            private Dictionary<int, int> sequence = new Dictionary<int, int>();
            private IDocumentAuditInfo auditInfo = null;
            /// <summary>
            /// Replacing the entry raises PropertyChanged so a bound grid can refresh the row.
            /// </summary>
            public IDocumentAuditInfo Audit
            {
                get
                {
                    return auditInfo;
                }
                set
                {
                    this.auditInfo = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Audit"));
                    }
                }
            }

            public AuditRow(IDocumentAuditInfo auditInfo, Dictionary<int, int> sequence)
            {
                this.auditInfo = auditInfo;
                this.sequence = sequence;
            }

            /// <summary>
            /// Field names must match the column names added in CustomInitializeComponent; an
            /// unknown name, or a row without an audit entry, yields an empty string.
            /// </summary>
            public object GetFieldValue(string field)
            {
                if (auditInfo == null)
                {
                    return string.Empty;
                }
                switch (field)
                {
                    case "Date":
                        // The date is returned as text in the date-only format.
                        // OnCustomUnboundColumnData parses it back with this same format
                        // under the current culture.
                        return DateTimeUtil.ToLocalDt(auditInfo.Timestamp).ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.DateOnlyNumeric));
                    case "Checkin":
                        // Shows the checkin number from the shared map, or the raw VersionId when
                        // the map has no entry for it.
                        return sequence.ContainsKey(auditInfo.VersionId) ? sequence[auditInfo.VersionId] : auditInfo.VersionId;
                    case "Version Tag":
                        return auditInfo.Version;
                    case "Action":
                        return auditInfo.Action;
                    case "Message":
                        return auditInfo.Comment;
                    case "User":
                        // Returns whatever the session proxy gives for the user id; the column
                        // itself is declared as a String unbound column.
                        return UserSessionProxy.Instance.GetUserByID(auditInfo.UserId);
                }
                return string.Empty;
            }

            public override string ToString()
            {
                return auditInfo == null ? string.Empty : this.auditInfo.Action;
            }

            #region INotifyPropertyChanged Members

            /// <summary>
            /// NonSerialized on the backing field keeps subscribers out of any serialization of the
            /// row.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            #endregion
        }
        #endregion

        #region Event Sinks
        /// <summary>
        /// Receives history notifications on the notification side and hands document history
        /// creations to the viewer.
        /// </summary>
        internal class DocumentHistoryViewEventSink : UiEventSink
        {
            private DocumentHistoryViewer viewer = null;

            public DocumentHistoryViewEventSink(DocumentHistoryViewer viewer, SynchronizationContext context)
                : base(context)
            {
                this.viewer = viewer;
            }

            public override void OnUiEvent(ObjectEventArgs e)
            {
                // Only DocumentHistoryInfo payloads are handled; any other event object is
                // ignored.
                if (e.EventObject is DocumentHistoryInfo)
                {
                    OnDocumentHistoryEvent(e);
                }
            }

            public void OnDocumentHistoryEvent(ObjectEventArgs e)
            {
                DocumentHistoryInfo documentHistoryInfo = e.EventObject as DocumentHistoryInfo;
                if (documentHistoryInfo == null)
                {
                    return;
                }

                // Only CREATE events are acted on; Invoke blocks until the viewer's UI thread has
                // run the update, because the grid and list view may only be touched from that
                // thread.
                if (e.EventType == NotificationType.CREATE)
                {
                    viewer.Invoke(new Action<IDocumentAuditInfo>(this.ThreadSafeUpdateDocumentAuditUI), documentHistoryInfo);
                }
            }
            
            /// <summary>
            /// Rebuilds the whole view instead of adding a single row: the History getter copies
            /// the current entries out of the grid, the new entry is appended, and the setter
            /// re-sorts, renumbers and fetches the version list again.
            /// </summary>
            protected void ThreadSafeUpdateDocumentAuditUI(IDocumentAuditInfo historyInfo)
            {
                List<IDocumentAuditInfo> list = viewer.History;
                list.Add(historyInfo);
                viewer.History = list;
            }
        }
        #endregion Event Sinks

        /// <summary>
        /// Write-only; besides storing the document it sets the form and checkin-group captions
        /// from the document name, so a null value throws here.
        /// </summary>
        public IDocumentInfo DocumentInfo
		{
			set
			{
				this.documentInfo = value;
				Text = string.Format("{0} - {1} History", DomainManager.Instance.Domain, this.documentInfo.Name);
                this.versionGroup.Text = this.Text = string.Format("'{0}' History", this.documentInfo.Name);
            }
        }

        /// <summary>
        /// The getter returns a new list of the audit entries currently bound to the grid, in
        /// data-source order, so callers can change it without affecting the grid until they assign
        /// it back.
        /// </summary>
        public List<IDocumentAuditInfo> History
		{
            get
            {
                List<IDocumentAuditInfo> docHistory = new List<IDocumentAuditInfo>();
                // The loop expects the grid to be bound to the AuditRow list created in
                // CustomInitializeComponent or by an earlier assignment.
                foreach (AuditRow row in documentHistoryGridControl.DataSource as BindingList<AuditRow>)
                {
                    docHistory.Add(row.Audit);
                }
                return docHistory;
            }
            set
            {
                // Sorts the caller's list in place with DocumentHistoryComparer; the numbering and
                // backfill passes below walk the list from its end and depend on that order.
                value.Sort(new DocumentHistoryComparer());

                // One server call per assignment; the result feeds both the checkin numbering and
                // the checkin list.
                List<IDocumentVersionInfo> versions = BusinessAdapter.Instance.Document.GetDocumentVersions(this.documentInfo.ID);

                try
                {
                    documentVersionListView.Items.Clear();
                    documentHistoryGridControl.BeginUpdate();

                    // Any bound list is replaced by an empty one before rows are added, so
                    // repeated assignments never accumulate rows.
                    if (documentHistoryGridControl.DataSource is BindingList<AuditRow>)
                    {
                        documentHistoryGridControl.DataSource = new BindingList<AuditRow>();
                    }

                    // Walks the entries from last to first and gives each new VersionId the
                    // Version number of its matching server version. An id with no match reuses
                    // the last number assigned, starting at 1: with ids 12, -1, 10 read from the
                    // end, where 12 is version 3 and 10 is version 2, the map becomes 12→3, -1→3,
                    // 10→2.
                    Dictionary<int, int> versionSequence = new Dictionary<int, int>();
                    int sequencial = 1;
                    for (int idx = value.Count - 1; idx > -1; idx--)
                    {
                        if (!versionSequence.ContainsKey(value[idx].VersionId))
                        {
                            IDocumentVersionInfo docVersionInfo = versions.FirstOrDefault((IDocumentVersionInfo v) => v.VersionId == value[idx].VersionId);
                            if (docVersionInfo != null)
                            {
                                sequencial = docVersionInfo.Version;
                            }
                            versionSequence[value[idx].VersionId] = sequencial;
                        }
                    }

                    if (!(documentHistoryGridControl.DataSource is BindingList<AuditRow>))
                    {
                        documentHistoryGridControl.DataSource = new BindingList<AuditRow>();
                    }

                    // For an empty history the finally block still ends the grid update, but the
                    // setter leaves here, so the checkin list cleared above stays empty.
                    if (value.Count == 0)
                    {
                        return;
                    }

                    // Every row shares the same versionSequence map, and the Checkin column looks
                    // it up when the cell is displayed.
                    foreach (IDocumentAuditInfo docAuditInfo in value)
                    {
                        (documentHistoryGridControl.DataSource as BindingList<AuditRow>).Add(new AuditRow(docAuditInfo, versionSequence));
                    }
                }
                finally
                {
                    // EndUpdate runs on every path, including the early return, so the grid is not
                    // left in update mode.
                    documentHistoryGridControl.EndUpdate();
                }

                // Fills entries whose VersionId is -1 with the id of the nearest later entry in
                // the sorted list that has one; entries after the last real id keep -1. For ids
                // 10, -1, 12, -1 the result is 10, 12, 12, -1. VersionId changes on the audit
                // objects themselves, and the selection handlers later compare these ids with the
                // checkin list.
                int lastVersionId = -1;
                for (int idx = value.Count - 1; idx >= 0; idx--)
                {
                    IDocumentAuditInfo tempAudit = value[idx];
                    if (tempAudit.VersionId != -1)
                    {
                        lastVersionId = tempAudit.VersionId;
                    }

                    tempAudit.VersionId = lastVersionId;
                }

                // A shortcut gets its grid rows but no checkin list.
                if (this.documentInfo is IDocumentShortcutInfo)
                {
                    return;
                }
                
                // The padding width comes from the count plus one: 9 versions give 10, two digits,
                // so version 3 shows as "Checkin 03"; 99 versions give 100, so it shows as
                // "Checkin 003".
                int biggest = versions.Count + 1;
                int versionPlaceholderLength = biggest.ToString().Length;

                ListViewItem finalVersion = null;
                // Items are added in the order the server returns the versions, and the last one
                // added is kept as the final version for the owner handling below.
                foreach (IDocumentVersionInfo versionInfo in versions)
                {
                    if (versionInfo == null)
                    {
                        continue;
                    }
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Checkin ");
                    for (int i = 0; i < versionPlaceholderLength - versionInfo.Version.ToString().Length; i++)
                    {
                        sb.Append('0');
                    }

                    sb.Append(versionInfo.Version);

                    ListViewItem item = new ListViewItem(sb.ToString());
                    // Each item carries its version object in Tag, which the selection, open,
                    // drag, popup and rename handlers read back.
                    item.Tag = versionInfo;
                    item.ImageIndex = DocumentImageUtil.GetImageIndex(this.documentInfo.Name);
                    documentVersionListView.Items.Add(item);
                    finalVersion = item;
                }

                // When the logged-on user owns the document, a green "Checked-out" item tagged
                // with the document itself is appended; when someone else owns it, the last
                // checkin is shown in red.
                int ownerOID = documentInfo.Owner;
                if (ownerOID == Authentication.Instance.LoggedOnUser.ID)
                {
                    ListViewItem checkoutItem = new ListViewItem("Checked-out");
                    checkoutItem.Tag = documentInfo;
                    checkoutItem.ImageIndex = DocumentImageUtil.GetImageIndex(this.documentInfo.Name);
                    checkoutItem.ForeColor = Color.Green;
                    documentVersionListView.Items.Add(checkoutItem);
                }
                else if (ownerOID != -1)
                {
                    finalVersion.ForeColor = Color.Red;
                }

                // who cares if its the owner or not
                if (ownerOID != InfoBase.INVALID_ID)
                {
                    ((IDocumentInfo)finalVersion.Tag).Owner = -1;
                    ((IDocumentInfo)finalVersion.Tag).OwnerMachine = string.Empty;
                }

                // No sorting, so the list keeps the insertion order built above.
                documentVersionListView.SortOrder = SortOrder.None;
                // OnDocumentVersionPopup shows a menu only when this Tag holds a document.
                documentVersionListView.Tag = this.documentInfo;
            }
		}

		/// <summary>
		/// Both initializers run here, so the notification registration in
		/// CustomInitializeComponent happens at construction, using the synchronization context
		/// that is current at that moment.
		/// </summary>
		public DocumentHistoryViewer()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			CustomInitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the notification registration is
			// released in OnClosing.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.versionGroup = new CMS.Ui.Preference.PreferenceGroupControl();
			this.auditGroup = new CMS.Ui.Preference.PreferenceGroupControl();
			this.SuspendLayout();
			// 
			// versionGroup
			// 
			this.versionGroup.Dock = System.Windows.Forms.DockStyle.Top;
			this.versionGroup.Name = "versionGroup";
			this.versionGroup.TabIndex = 1;
			this.versionGroup.TabStop = false;
			this.versionGroup.Text = "Checkins";
			// 
			// auditGroup
			// 
			this.auditGroup.Padding = new System.Windows.Forms.Padding(3);
			this.auditGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.auditGroup.Name = "auditGroup";
			this.auditGroup.Text = "Audit";
			// 
			// Document Viewer
			// 
			this.Padding = new System.Windows.Forms.Padding(3);
			this.Controls.Add(this.auditGroup);
			this.Controls.Add(this.versionGroup);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.ClientSize = new System.Drawing.Size(544, 375);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "DocumentHistoryViewer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = DomainManager.Instance.Domain + " Document History";
			this.ResumeLayout(false);
		}
		#endregion
        /// <summary>
        /// Builds the audit grid and the checkin list, wires their handlers, registers the history
        /// sink and restores the saved grid layout. The grid columns are unbound and typed from the
        /// dictionary, and the Date column is DateTime with the date-only display format. Errors
        /// while loading the layout are swallowed, so a damaged file leaves the default layout. The
        /// sort settings come last, so they override whatever the restored layout held, and the
        /// Checkin column is switched to custom sorting, which OnCustomSortColumn handles.
        /// </summary>
        private void CustomInitializeComponent()
        {
            documentHistoryGridControl = new DevExpress.XtraGrid.GridControl();
            documentHistoryGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            documentHistoryGridView.GridControl = documentHistoryGridControl;
            documentHistoryGridView.Name = "documentHistoryGridView";
            documentHistoryGridView.OptionsView.ColumnAutoWidth = false;
            documentHistoryGridView.OptionsDetail.EnableDetailToolTip = true;
            documentHistoryGridView.KeyDown += new KeyEventHandler(OnAuditKeyDown);
            documentHistoryGridView.DoubleClick += new EventHandler(OnAuditDoubleClicked);
            documentHistoryGridView.CustomUnboundColumnData += new CustomColumnDataEventHandler(OnCustomUnboundColumnData);
            documentHistoryGridView.FocusedRowChanged += new FocusedRowChangedEventHandler(OnDocumentHistorySelected);
            documentHistoryGridView.KeyDown += new KeyEventHandler(OnKeyDown);
            documentHistoryGridView.MouseUp += new MouseEventHandler(OnPopup);
            documentHistoryGridView.OptionsSelection.EnableAppearanceFocusedCell = false;

            documentHistoryGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            documentHistoryGridControl.Location = new System.Drawing.Point(0, 0);
            documentHistoryGridControl.MainView = documentHistoryGridView;
            documentHistoryGridControl.Name = "documentHistoryGridControl";
            documentHistoryGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            documentHistoryGridControl.TabIndex = 0;
            documentHistoryGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            documentHistoryGridView});
            documentHistoryGridControl.DataSource = new BindingList<AuditRow>();

            documentHistoryGridControl.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            documentHistoryGridControl.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            documentHistoryGridControl.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            Dictionary<string, UnboundColumnType> columns = new Dictionary<string, UnboundColumnType>() 
            { 
                { "Checkin", UnboundColumnType.Integer }, 
                { "Action", UnboundColumnType.String }, 
                { "User", UnboundColumnType.String },
                { "Date", UnboundColumnType.DateTime }, 
                { "Version Tag", UnboundColumnType.String }, 
                { "Message", UnboundColumnType.String }
            };
            foreach (string field in columns.Keys)
            {
                GridColumn column = documentHistoryGridView.Columns.AddField(field);
                column.View.OptionsSelection.MultiSelect = true;
                column.Caption = field;
                column.UnboundType = columns[field];
                column.OptionsColumn.AllowEdit = false;
                column.Visible = true;
                column.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
                column.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;

                if (columns[field] == UnboundColumnType.DateTime)
                {
                    column.DisplayFormat.FormatType = FormatType.DateTime;
                    column.DisplayFormat.FormatString = DateTimeUtil.GetCustomFormat(CMSDateTimePattern.DateOnlyNumeric);
                }
            }
            documentHistoryGridView.AutoFillColumn = documentHistoryGridView.Columns[documentHistoryGridView.Columns.Count - 1];

            this.documentVersionListView = new CMS.Ui.Forms.BaseListView();
            this.documentVersionListView.View = System.Windows.Forms.View.SmallIcon;
            this.documentVersionListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentVersionListView.SmallImageList = CMSImageList.Instance.Icons;
            this.documentVersionListView.DoubleClick += new System.EventHandler(OnOpenVersionDocument);
            this.documentVersionListView.MouseUp += new System.Windows.Forms.MouseEventHandler(OnDocumentVersionPopup);
            this.documentVersionListView.SelectedIndexChanged += new EventHandler(OnDocumentVersionSelected);
            this.documentVersionListView.ItemDrag += new ItemDragEventHandler(OnDocumentVersionDrag);
            this.documentVersionListView.HideSelection = false;

            NotificationClass class2 = NotificationClass.DOCUMENTHISTORY;
            NotificationType add = NotificationType.CREATE;
            eventSink = new DocumentHistoryViewEventSink(this, SynchronizationContext.Current);
            documentHistoryEventCookie = BusinessAdapter.Instance.Notification.Register(eventSink, class2.ToString(), add);
            documentVersionListView.KeyDown += new KeyEventHandler(OnKeyDown);

            auditGroup.Controls.Add(documentHistoryGridControl);
            versionGroup.Controls.Add(documentVersionListView);

            try
			{
                string configDir = string.Format("{0}\\{1}", PreferenceController.ConfigRoot, PreferenceController.ClientPath);
                FileSystemLayer.GetOrCreateDirectory(configDir);
                string path = string.Format("{0}\\DocumentHistory.xml", configDir);

                documentHistoryGridControl.ForceInitialize();
                if (FileSystemLayer.FileExists(path))
                {
                    documentHistoryGridView.RestoreLayoutFromXml(path);
                }
            }
            catch (Exception)
            {
            }

            documentHistoryGridView.CustomColumnSort += new CustomColumnSortEventHandler(OnCustomSortColumn);
            foreach (GridColumn column in documentHistoryGridView.Columns)
            {
                column.SortOrder = DevExpress.Data.ColumnSortOrder.None;
                column.SortMode = string.Compare(column.FieldName, "Checkin", true) == 0 ? DevExpress.XtraGrid.ColumnSortMode.Custom : DevExpress.XtraGrid.ColumnSortMode.Value;
            }
        }

        /// <summary>
        /// Orders the Checkin column by audit timestamp rather than by the displayed number; for
        /// other columns, or when either row is missing, Handled stays false and the grid compares
        /// the values itself.
        /// </summary>
        private void OnCustomSortColumn(object sender, CustomColumnSortEventArgs e)
        {
            e.Handled = false;
            if (string.Compare(e.Column.FieldName, "Checkin", true) == 0)
            {
                BindingList<AuditRow> models = documentHistoryGridControl.DataSource as BindingList<AuditRow>;
                AuditRow model1 = models[e.ListSourceRowIndex1];
                AuditRow model2 = models[e.ListSourceRowIndex2];
                if (model1 != null && model2 != null)
                {
                    e.Handled = true;
                    e.Result = model1.Audit.Timestamp.CompareTo(model2.Audit.Timestamp);
                }
            }
        }

        /// <summary>
        /// Each group control restores its saved preferences under the form's Name.
        /// </summary>
        protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			this.versionGroup.LoadPreferences(this.Name);
            this.auditGroup.LoadPreferences(this.Name);
        }

        /// <summary>
        /// Replaces the layout file with the current grid layout and then unregisters the sink; any
        /// exception in these steps is swallowed so the form still closes.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            try
			{
                string configDir = string.Format("{0}\\{1}", PreferenceController.ConfigRoot, PreferenceController.ClientPath);
                FileSystemLayer.GetOrCreateDirectory(configDir);
                string path = string.Format("{0}\\DocumentHistory.xml", configDir);

                // The old file is deleted first so the save writes a fresh file.
                FileSystemLayer.TryDeleteIfExists(path);
                documentHistoryGridView.SaveLayoutToXml(path);

                if (this.documentHistoryEventCookie != -1)
                {
                    BusinessAdapter.Instance.Notification.Unregister(this.documentHistoryEventCookie);
                } 
            }
            catch (Exception)
            {
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Enter in the grid opens the checkin selected in the list; focusing a grid row has
        /// already selected the matching list item through OnDocumentHistorySelected.
        /// </summary>
        private void OnAuditKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                OnOpenVersionDocument(sender, EventArgs.Empty);
            }
        }

        private void OnAuditDoubleClicked(object sender, EventArgs e)
        {
            OnOpenVersionDocument(sender, EventArgs.Empty);
        }

        /// <summary>
        /// The grid asks for each unbound cell here; the DateTime column gets a DateTime parsed
        /// back from the row's date text, and every other column gets the raw field value.
        /// </summary>
        private void OnCustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            BindingList<AuditRow> models = documentHistoryGridControl.DataSource as BindingList<AuditRow>;
            AuditRow model = models[e.ListSourceRowIndex];
            if (model != null)
            {
                if (e.Column.UnboundType == UnboundColumnType.DateTime)
                {
                    e.Value = DateTime.ParseExact(model.GetFieldValue(e.Column.FieldName).ToString(), DateTimeUtil.GetCustomFormat(CMSDateTimePattern.DateOnlyNumeric), CultureInfo.CurrentCulture);
                }
                else
                {
                    e.Value = model.GetFieldValue(e.Column.FieldName);
                }
            }
        }

        /// <summary>
        /// Right-click menu for the grid: Print covers every bound entry, Print Notes covers only
        /// entries whose action is "Note", compared case-insensitively, and a further command adds
        /// a history note to the document.
        /// </summary>
        private void OnPopup(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Right)
                {
                    return;
                }

                PopupMenu popup = new PopupMenu();

                List<IDocumentAuditInfo> list = new List<IDocumentAuditInfo>();
                List<IDocumentAuditInfo> noteList = new List<IDocumentAuditInfo>();
                foreach (AuditRow row in documentHistoryGridControl.DataSource as BindingList<AuditRow>)
                {
                    IDocumentAuditInfo docAuditInfo = row.Audit;
                    if (string.Compare("Note", docAuditInfo.Action, true) == 0)
                    {
                        noteList.Add(docAuditInfo);
                    }

                    list.Add(docAuditInfo);
                }
                popup.MenuCommands.Add(new PrintHistoryMenuCommand(documentInfo, list, "Print"));
                popup.MenuCommands.Add(new PrintHistoryMenuCommand(documentInfo, noteList, "Print Notes"));

                List<InfoDocument> cdocs = new List<InfoDocument>();
                // The note command needs the document paired with its container descriptor.
                IDDInfoDescriptor containerDescriptor = ArchiveHelper.GetDocumentContainerDescriptor(this.documentInfo.InfoID);
                cdocs.Add(new InfoDocument(containerDescriptor, documentInfo));
                popup.MenuCommands.Add(new AddHistoryNoteMenuCommand(cdocs));

                popup.TrackPopup(documentHistoryGridControl, documentHistoryGridControl.PointToScreen(new Point(e.X, e.Y)));
            }
            catch(Exception ex)
            {
                // Failures while building or showing the menu are only logged.
                CMSLogger.Logger.Error(ex);
            }
        }
        
        /// <summary>
        /// Selects the grid row for the checkin picked in the list. It checks every row and records
        /// the handle of each one whose VersionId matches and whose timestamp is past the minimum
        /// value, so the last such row in data-source order wins; the grid selection is then
        /// cleared, and it stays empty when nothing matched.
        /// </summary>
        private void OnDocumentVersionSelected(object sender, EventArgs e)         
		{            
			if(this.inHistorySelect) return;
			try
			{
                inVersionSelect = true;
                // A multi-selection, a click on empty space or an empty grid leaves the grid
                // untouched.
                if (documentVersionListView.SelectedItems.Count != 1 || (documentHistoryGridControl.DataSource as BindingList<AuditRow>).Count == 0)
                {
                    return; // clicking someplace else in the list
                }
				ListViewItem item = documentVersionListView.SelectedItems[0];

				IDocumentVersionInfo selectedVersion = item.Tag as IDocumentVersionInfo;
				if (selectedVersion == null)
				{
					return;
				}

                BindingList<AuditRow> rows = documentHistoryGridControl.DataSource as BindingList<AuditRow>;
                if (rows == null || rows.Count == 0)
                {
                    return;
                }

                long closestTime = 0;
                int controlRow = -1;
                for (int idx = 0; idx < rows.Count; idx++)
                {
                    if (rows[idx].Audit.VersionId == selectedVersion.VersionId && closestTime < rows[idx].Audit.Timestamp.Ticks)
                    {
                        // The index in the bound list is turned into a grid row handle, because
                        // sorting or grouping changes where rows appear.
                        controlRow = documentHistoryGridView.GetRowHandle(idx);
                    }
                }
                documentHistoryGridView.ClearSelection();

                if (controlRow == -1)
                {
                    return;
                }
                documentHistoryGridView.SelectRow(controlRow);
			}
			catch(Exception )
			{
			}
            finally
            {
                this.inVersionSelect = false;
            }
        }
        
        /// <summary>
        /// Focusing a grid row selects the first checkin item whose version has the same VersionId
        /// as the row, using the id as rewritten by the backfill in History, and scrolls that item
        /// into view.
        /// </summary>
        private void OnDocumentHistorySelected(object sender, FocusedRowChangedEventArgs e)
		{
            if (this.inVersionSelect)
            {
                return;
            }
            
            try
			{
                inHistorySelect = true;
                AuditRow row = documentHistoryGridView.GetRow(e.FocusedRowHandle) as AuditRow;
                if (row == null)
                {
                    return;
                }

                // The list selection is cleared first, so a row with no matching checkin leaves
                // nothing selected.
                documentVersionListView.SelectedItems.Clear();
                IDocumentAuditInfo docAuditInfo = row.Audit;

                ListViewItem versionItem = null;
                foreach (ListViewItem item in documentVersionListView.Items)
                {
					IDocumentVersionInfo versionInfo = item.Tag as IDocumentVersionInfo;
					if (versionInfo == null)
					{
						continue;
					}
					if (docAuditInfo.VersionId == versionInfo.VersionId)
					{
						versionItem = item;
                        break;
					}
				}

                if (versionItem == null)
                {
                    return;
                }

                versionItem.Selected = true;
                versionItem.EnsureVisible();
			}
			catch(Exception)
			{

			}
            finally
            {
                inHistorySelect = false;
            }
        }

        #region Document manager events
		/// <summary>
		/// Opens the single selected list item when its Tag is a document; if the user's work-area
		/// copy is already open, a notice is shown and nothing is opened.
		/// </summary>
		private void OnOpenVersionDocument(object sender, EventArgs e)
		{            
            if (documentVersionListView.SelectedItems.Count != 1)
            {
                return; // clicking someplace else in the list
            }
            try
			{
				ListViewItem item = documentVersionListView.SelectedItems[0];
                IDocumentInfo selectedInfo = item.Tag as IDocumentInfo;
                if (selectedInfo == null)
                {
                    return;
                }

                if (FileSystemLayer.IsFileOpen(DocPathFormatter.MakeCurrentWorkareaLocation(selectedInfo, Authentication.Instance.LoggedOnUser.ID)))
                {
                    string msg = string.Format("'{0}' is already open.", selectedInfo.Name);
                    MessageBox.Show(msg, string.Format("{0} - Open Document", DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                DocumentOpenHelper.OpenDocument(selectedInfo);
			}
			catch (UserCancelledException )
			{
			}
			catch(Exception ex)
			{
                // Any other failure is logged and reported to the user, while a user cancel passes
                // silently.
                CMSLogger.Logger.Error("Opening Documents", ex);
				Cursor.Current = Cursors.Default;
				MessageBox.Show("Failed to Open the document. Check to ensure that the document is not already in use.", DomainManager.Instance.Domain + " - Open Document Version - Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
        }

        /// <summary>
        /// Starts a file drag of the selected checkins. Each one is downloaded first; items that
        /// are not documents, or whose downloaded path does not exist, are skipped, and nothing is
        /// dragged if none remain.
        /// </summary>
        private void OnDocumentVersionDrag(object sender, ItemDragEventArgs e)
		{
            if (this.documentVersionListView.SelectedItems.Count == 0)
            {
                return; // clicking someplace else in the list
            }
			try
			{
                List<string> paths = new List<string>();
                foreach (ListViewItem item in documentVersionListView.SelectedItems)
                {
                    IDocumentInfo docInfo = item.Tag as IDocumentInfo;
                    if (docInfo == null)
                    {
                        continue;
                    }
                    string src = DocumentController.DownloadDocument(docInfo, null);
                    if (!FileSystemLayer.FileExists(src))
                    {
                        continue;
                    }

                    // With several items, each copy is renamed with its version so checkins with
                    // the same name do not clash: "Report.docx" at version 3 becomes
                    // "Report(3).docx" under a temp path built from a new GUID. A single item is
                    // dragged from the downloaded file as is.
                    if (this.documentVersionListView.SelectedItems.Count > 1) // tmp files
                    {
                        string temp = FileSystemLayer.GetTempPath(Guid.NewGuid().ToString());
                        string tempName = string.Format("{0}({1}){2}", FileSystemLayer.GetFileNameWithoutExtension(docInfo.Name), docInfo.Version, FileSystemLayer.GetExtension(docInfo.Name));
                        string dst = FileSystemLayer.CombinePaths(temp, DocumentHelper.GetValidDocumentName(tempName));
                        FileSystemLayer.FileCopy(src, dst);
                        CMSLogger.Logger.Debug(System.Reflection.MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + dst + "'");
                        src = dst;
                    }
                    paths.Add(src);
                }
                if (paths.Count == 0)
                {
                    return;
                }

                DataObject obj = new DataObject(DataFormats.FileDrop, paths.ToArray());
                DoDragDrop(obj, DragDropEffects.Copy);
            }
			catch(Exception ex)
			{
                CMSLogger.Logger.Error("Dragging Documents", ex);
				MessageBox.Show("Failed to drag the document. Check to ensure that the document is not already in use.", DomainManager.Instance.Domain + " - Open Document Version - Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
        }

        /// <summary>
        /// Right-click menu for the checkin list, shown only when the list Tag holds a document and
        /// one or two items are selected. Two items offer a differences view, plus a
        /// saved-comparison variant where the format allows one, and no menu if the document type
        /// cannot be compared. One item offers open, and for a version older than the document's
        /// current version also compare-with-latest, rename and revert.
        /// </summary>
        private void OnDocumentVersionPopup(object sender, MouseEventArgs e)
		{
            if (e.Button != MouseButtons.Right || !(this.documentVersionListView.Tag is IDocumentInfo) || this.documentVersionListView.SelectedItems.Count > 2 || this.documentVersionListView.SelectedItems.Count == 0)
            {
                return; // clicking someplace else in the list
            }

            List<CMSMenuCommand> list = null;
            if (documentVersionListView.SelectedItems.Count == 2)
            {
                if (!WordDocCompareController.IsComparable(this.documentInfo.Name))
                {
                    return;
                }
                list = new List<CMSMenuCommand>();
                list.Add(new ShowDifferencesMenuCommand(this.documentVersionListView, this.documentInfo, false));
                if (WordDocCompareController.CanSaveComparison(this.documentInfo.Name))
                {
                    list.Add(new ShowDifferencesMenuCommand(this.documentVersionListView, this.documentInfo, true));
                }
            }
            else
            {
                list = new List<CMSMenuCommand>(new CMSMenuCommand[]{new OpenVersionMenuCommand(this.documentVersionListView.SelectedItems[0].Tag as IDocumentInfo)});
                IDocumentVersionInfo item = this.documentVersionListView.SelectedItems[0].Tag as IDocumentVersionInfo;
                if (item != null && item.Version < this.documentInfo.Version)
                {
                    if (WordDocCompareController.IsComparable(this.documentInfo.Name))
                    {
                        list.Add(new CompareWithLatestMenuCommand(this.documentInfo, item));
                    }
                }

                if (item != null && item.Version < this.documentInfo.Version)
                {
                    list.Add(new SeparatorMenuCommand());
                    // Rename and revert receive the document field by ref, so those commands can
                    // replace the document this viewer holds.
                    list.Add(new RenameVersionMenuCommand(ref this.documentInfo, item, this));
                }

                if (item != null && item.Version < this.documentInfo.Version)
                {
                    list.Add(new RevertToVersionMenuCommand(ref this.documentInfo, item, this));
                }
            }

            PopupMenu popup = new PopupMenu();
            List<InfoDocument> cdocs = new List<InfoDocument>();
            IDDInfoDescriptor containerDescriptor = ArchiveHelper.GetDocumentContainerDescriptor(this.documentInfo.InfoID);
            cdocs.Add(new InfoDocument(containerDescriptor, documentInfo));
            popup.MenuCommands.AddRange(list.ToArray());            
            popup.TrackPopup(this.documentVersionListView, this.documentVersionListView.PointToScreen(new Point(e.X, e.Y)));
		}

        /// <summary>
        /// F2 in either control renames the selected checkin when it is older than the current
        /// version, then reloads the history from the server so the new name shows; a cancel is
        /// ignored and other errors are logged.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.F2)
                {
                    ListViewItem item = documentVersionListView.SelectedItems[0];
                    IDocumentVersionInfo renameVersionDocumentInfo = item.Tag as IDocumentVersionInfo;
                    if (renameVersionDocumentInfo == null)
                    {
                        return;
                    }
                    if (renameVersionDocumentInfo.Version < this.documentInfo.Version)
                    {
                        RenameDocumentVersion(documentInfo, renameVersionDocumentInfo);
                        this.History = BusinessAdapter.Instance.DocumentAudit.GetDocumentHistory(this.documentInfo.ID);
                    }
                }
            }
            catch (UserCancelledException )
            {
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        #endregion
        /// <summary>
        /// Shared rename flow: a null document only shows a message. Otherwise the dialog requires
        /// a name different from the current one and keeps the extension, and a confirmed name goes
        /// to the server together with the version's existing tag.
        /// </summary>
        public static void RenameDocumentVersion(IDocumentInfo documentInfo, IDocumentVersionInfo renameVersionDocumentInfo)
        {
            if (documentInfo == null)
            {
                MessageBox.Show("The document '" + (renameVersionDocumentInfo != null ? renameVersionDocumentInfo.Name : string.Empty) + "' could not be found on the server, please contact technical support for help.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            RenameDocumentNameSelectorDialog renameDlg = new RenameDocumentNameSelectorDialog();
            renameDlg.ForceDifferentName = true;
            renameDlg.DocumentName = renameVersionDocumentInfo.Name;
            renameDlg.AllowExtensionChange = false;
            if (renameDlg.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }
            BusinessAdapter.Instance.Document.RenameVersion(documentInfo.ID, renameVersionDocumentInfo.VersionId, renameDlg.DocumentName, renameVersionDocumentInfo.VersionTag);
        }

        /// <summary>
        /// Builds the action text followed by " by " and the user's friendly name, or the action
        /// alone when the user id resolves to nothing.
        /// </summary>
        private static string GenerateHistoryString(IDocumentAuditInfo docAuditInfo)
		{			        
            StringBuilder docTitle = new StringBuilder();
            docTitle.Append(docAuditInfo.Action);
            IUserInfo userInfo = BusinessAdapter.Instance.User.GetUserByID(docAuditInfo.UserId);
            if (userInfo != null)
            {
                docTitle.Append(" by ");
                docTitle.Append(userInfo.FriendlyName);
            }
            return docTitle.ToString();
        }

        /// <summary>
        /// Class representing a history item for our document
        /// </summary>
        public class DocumentAuditListViewItem : ListViewItem
        {
            #region Member vars
            /// <summary>
            /// Audit entry shown by this item.
            /// </summary>
            private IDocumentAuditInfo documentInfo = null;
            #endregion

            #region Properties

            public IUserInfo CurrentOwner
            {
                get
                {
                    IUserInfo ret = new UserInfo();
                    return ret;
                }
            }

            public IDocumentAuditInfo DocumentAuditInfo
            {
                get
                {
                    return this.documentInfo;
                }
                set
                {
                    this.documentInfo = value;
                }
            }

            #endregion

            #region Constructors/Finalizers

			/// <summary>
			/// The item text is built from the action and the user before the entry is stored.
			/// </summary>
			public DocumentAuditListViewItem(IDocumentAuditInfo docAuditInfo) : base(GenerateHistoryString(docAuditInfo))
			{
				this.DocumentAuditInfo = docAuditInfo;
			}

            #endregion
        }

    }
}
