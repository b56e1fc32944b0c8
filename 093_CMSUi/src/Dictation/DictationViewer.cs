/*
 * Lists active transcribers and their dictations in a tree list and keeps that list current from
 * dictation notifications. The form is a singleton that is recreated after disposal. Its
 * constructor builds the columns, optionally adds Reference and Template columns, registers an
 * event sink, loads users and dictations, then applies the saved sort. Right-click builds a
 * context menu from the first selected node, and double-click fetches and opens the dictation
 * audio. Dispose stores the current sort and unregisters the sink, and the public EventSink
 * marshals create, update and delete events onto the tree's thread, optionally limited to one
 * user.
 */
using CMS.Ui.Forms.OldListView;
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.IO;

using CMS.Config;
using CMS.Ui.Controls;
using CMS.Ui.Desktop;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.Doc;
using CMS.Business.Dictation;
using CMS.Business.Doc.Transfer;
using CMS.Business.Domain;
using CMS.Ui.Dictation.TreeListView;
using CMS.Ui.MenuCommands;
using CMS.Ui.Preference;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using CMS.Util;

namespace CMS.Ui.Dictation
{
	/// <summary>
	/// Summary description for DictationViewer.
	/// </summary>
	public class DictationViewer : Form
	{
		protected System.ComponentModel.IContainer components = null;
		protected CMS.Ui.Dictation.TreeListView.DictationTreeListView treeListView;
		private System.Windows.Forms.Panel mainFillPanel;
        
		protected EventSink eventSink = null;
		protected int dictationEventCookie=-1;
        /// <summary>
        /// Kept in step with the tree list's own flag through the DictationDesktop setter.
        /// </summary>
        private bool dictationDesktop = false;

        public bool DictationDesktop
        {
            set 
            { 
                dictationDesktop = value;
                treeListView.dictationDesktop = value;
            }
            get { return dictationDesktop; }
        }
		
		#region Singleton creation 
		private static DictationViewer instance;
		public static DictationViewer Instance
		{
			get
			{
                // A closed form is disposed, so asking again after closing yields a freshly built
                // and freshly loaded viewer.
                if (instance == null || instance.IsDisposed == true)
                    instance = new DictationViewer();
				return instance;
			}
		}

		public static DictationViewer ShowInstance()
		{
			DictationViewer dictationViewer = Instance;
            // If the viewer is already the active MDI child, nothing is re-shown or resized.
            if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild == dictationViewer)
			{
				return dictationViewer;
			}
            FormWindowState prevState = FormWindowState.Minimized;
            FormWindowState currentState = FormWindowState.Maximized;
            if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
            {
                prevState = currentState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
            }

            
            dictationViewer.MdiParent = DesktopMdiParent.Instance.MdiParent;
            // The viewer is always shown maximized inside the MDI parent.
            dictationViewer.WindowState = FormWindowState.Maximized;
			dictationViewer.Show();
			dictationViewer.BringToFront();
			return dictationViewer;
		}
		#endregion

		protected DictationViewer()
		{
			// The order matters: CustomInitializeComponent needs the tree list created by
			// InitializeComponent, and InitializeData sorts against the full column set.
			InitializeComponent();
			CustomInitializeComponent();
			InitializeData();
		}

		protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
				// The sort chosen by clicking column headers is read back from the comparer so
				// that the next viewer opens with the same order.
				_preferences.SortOrder = treeListView.Comparer.Sorting;
				_preferences.SortColumn = treeListView.Comparer.Column;

				_preferences.Save();

                if (components != null)
                {
                    components.Dispose();
                }
                // Stops dictation notifications for this form; the cookie is -1 only if
                // registration never ran.
                if (dictationEventCookie != -1)
                    BusinessAdapter.Instance.Notification.Unregister(dictationEventCookie);
            }
            base.Dispose( disposing );
        }

		#region Component Designer generated code
		/// <summary>
		/// Builds the six base columns Name, Priority, Length, Dictator, When and Status, with Name
		/// at index 0.
		/// </summary>
		private void InitializeComponent()
		{
            ToggleColumnHeader _ColumnHeader_0 = new ToggleColumnHeader();
            ToggleColumnHeader _ColumnHeader_1 = new ToggleColumnHeader();
            ToggleColumnHeader _ColumnHeader_2 = new ToggleColumnHeader();
            ToggleColumnHeader _ColumnHeader_3 = new ToggleColumnHeader();
            ToggleColumnHeader _ColumnHeader_4 = new ToggleColumnHeader();
            ToggleColumnHeader _ColumnHeader_5 = new ToggleColumnHeader();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DictationViewer));
            this.mainFillPanel = new System.Windows.Forms.Panel();
            this.treeListView = new CMS.Ui.Dictation.TreeListView.DictationTreeListView(dictationDesktop);
            this.mainFillPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainFillPanel
            // 
            this.mainFillPanel.Controls.Add(this.treeListView);
            this.mainFillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainFillPanel.Location = new System.Drawing.Point(0, 0);
            this.mainFillPanel.Name = "mainFillPanel";
            this.mainFillPanel.Size = new System.Drawing.Size(705, 556);
            this.mainFillPanel.TabIndex = 2;
            // 
            // treeListView
            // 
            this.treeListView.BackColor = System.Drawing.SystemColors.Window;
            _ColumnHeader_0.Hovered = false;
            _ColumnHeader_0.Image = null;
            _ColumnHeader_0.Index = 0;
            _ColumnHeader_0.Pressed = false;
            _ColumnHeader_0.ScaleStyle = CMS.Ui.Forms.OldListView.ColumnScaleStyle.None;
            _ColumnHeader_0.Selected = false;
            _ColumnHeader_0.Text = "Name";
            _ColumnHeader_0.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            _ColumnHeader_0.Visible = true;
            _ColumnHeader_0.Width = 300;
            _ColumnHeader_1.Hovered = false;
            _ColumnHeader_1.Image = null;
            _ColumnHeader_1.Index = 0;
            _ColumnHeader_1.Pressed = false;
            _ColumnHeader_1.ScaleStyle = CMS.Ui.Forms.OldListView.ColumnScaleStyle.None;
            _ColumnHeader_1.Selected = false;
            _ColumnHeader_1.Text = "Priority";
            _ColumnHeader_1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            _ColumnHeader_1.Visible = true;
            _ColumnHeader_1.Width = 65;
            _ColumnHeader_2.Hovered = false;
            _ColumnHeader_2.Image = null;
            _ColumnHeader_2.Index = 0;
            _ColumnHeader_2.Pressed = false;
            _ColumnHeader_2.ScaleStyle = CMS.Ui.Forms.OldListView.ColumnScaleStyle.None;
            _ColumnHeader_2.Selected = false;
            _ColumnHeader_2.Text = "Length";
            _ColumnHeader_2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            _ColumnHeader_2.Visible = true;
            _ColumnHeader_2.Width = 70;
            _ColumnHeader_3.Hovered = false;
            _ColumnHeader_3.Image = null;
            _ColumnHeader_3.Index = 0;
            _ColumnHeader_3.Pressed = false;
            _ColumnHeader_3.ScaleStyle = CMS.Ui.Forms.OldListView.ColumnScaleStyle.None;
            _ColumnHeader_3.Selected = false;
            _ColumnHeader_3.Text = "Dictator";
            _ColumnHeader_3.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            _ColumnHeader_3.Visible = true;
            _ColumnHeader_3.Width = 120;
            _ColumnHeader_4.Hovered = false;
            _ColumnHeader_4.Image = null;
            _ColumnHeader_4.Index = 0;
            _ColumnHeader_4.Pressed = false;
            _ColumnHeader_4.ScaleStyle = CMS.Ui.Forms.OldListView.ColumnScaleStyle.None;
            _ColumnHeader_4.Selected = false;
            _ColumnHeader_4.Text = "When";
            _ColumnHeader_4.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            _ColumnHeader_4.Visible = true;
            _ColumnHeader_4.Width = 70;
            _ColumnHeader_5.Hovered = false;
            _ColumnHeader_5.Image = null;
            _ColumnHeader_5.Index = 0;
            _ColumnHeader_5.Pressed = false;
            _ColumnHeader_5.ScaleStyle = CMS.Ui.Forms.OldListView.ColumnScaleStyle.None;
            _ColumnHeader_5.Selected = false;
            _ColumnHeader_5.Text = "Status";
            _ColumnHeader_5.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            _ColumnHeader_5.Visible = true;
            _ColumnHeader_5.Width = 75;
            this.treeListView.Columns.AddRange(new CMS.Ui.Forms.OldListView.ToggleColumnHeader[] {
            _ColumnHeader_0,
            _ColumnHeader_1,
            _ColumnHeader_2,
            _ColumnHeader_3,
            _ColumnHeader_4,
            _ColumnHeader_5});
            this.treeListView.ColumnSortColor = System.Drawing.Color.WhiteSmoke;
            this.treeListView.ColumnTrackColor = System.Drawing.Color.WhiteSmoke;
            this.treeListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListView.GridLineColor = System.Drawing.Color.Gainsboro;
            this.treeListView.HeaderMenu = null;
            this.treeListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.treeListView.HideSelection = false;
            this.treeListView.ItemHeight = 20;
            this.treeListView.ItemMenu = null;
            this.treeListView.LabelEdit = false;
            this.treeListView.Location = new System.Drawing.Point(0, 0);
            this.treeListView.MultiSelect = true;
            this.treeListView.Name = "treeListView";
            this.treeListView.RowSelectColor = System.Drawing.SystemColors.Highlight;
            this.treeListView.RowTrackColor = System.Drawing.Color.WhiteSmoke;
            this.treeListView.ShowLines = true;
            this.treeListView.ShowRootLines = true;
            this.treeListView.Size = new System.Drawing.Size(705, 556);
            this.treeListView.SmallImageList = null;
            this.treeListView.StateImageList = null;
            this.treeListView.TabIndex = 1;
            this.treeListView.SelectedIndexChanged += new System.EventHandler(this.DictationTreeListView_SelectedIndexChanged);
            this.treeListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DictationTreeListView_KeyDown);
            // 
            // DictationViewer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(705, 556);
            this.Controls.Add(this.mainFillPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "DictationViewer";
            this.Text = "CMS - Dictation Viewer";
            this.mainFillPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		
		/// <summary>
		/// When the config flag cms.dictation.autopopulate is true (its default), Reference and
		/// Template are appended, so the tree has eight columns instead of six.
		/// </summary>
		private void CustomInitializeComponent()
		{
			this.MinimizeBox = true;
			this.Text = "Dictation Viewer";
			this.treeListView.CustomInitializeComponent();
			this.treeListView.MouseUp += new MouseEventHandler(this.OnPopup);
			this.treeListView.DoubleClick += new EventHandler(this.OnDoubleClick);
            if (CMSConfigurationSettings.GetConfigBoolean("cms.dictation.autopopulate", true) == true)
            {
                ToggleColumnHeader referenceColumn = new ToggleColumnHeader();
                referenceColumn.Text = "Reference";
                this.treeListView.Columns.Add(referenceColumn);
                ToggleColumnHeader templateColumn = new ToggleColumnHeader();
                templateColumn.Text = "Template";
                this.treeListView.Columns.Add(templateColumn);
            }
		}
		#endregion
       

        /// <summary>
        /// Holds the viewer's sort column and order between sessions; defaults are column 1
        /// (Priority) ascending.
        /// </summary>
        private class DictationViewerPreferences
        {
            private const string Key = "oe.ui.dictation.viewer";
           

            private const string SortOrderKey = "oe.ui.dictation.viewer.sort.order";
            private const string SortColumnKey = "oe.ui.dictation.viewer.sort.column";
            
            private int _sortColumn = 1;
            public int SortColumn
            {
                get { return _sortColumn; }
                set { _sortColumn = value; }
            }
            

            private SortOrder _sortOrder = SortOrder.Ascending;
            public SortOrder SortOrder
            {
                get { return _sortOrder; }
                set { _sortOrder = value; }
            }
           
            /// <summary>
            /// Reads the stored values as strings and parses them; a missing key or a value that
            /// fails to parse leaves the default, and any exception is logged, so loading never
            /// stops the viewer from opening.
            /// </summary>
            public void Load()
            {
                try
                {
                    Dictionary<string, object> dictPrefs = PreferenceController.Instance.ReadPreferences(Key);

               	    
                    if (dictPrefs.ContainsKey(SortOrderKey))
                    {
                        int intSortOrder = 0;
                        // For example, a stored "1" becomes SortOrder 1, while "x" fails to parse
                        // and the order stays Ascending.
                        bool succeeded = Int32.TryParse((string)dictPrefs[SortOrderKey], out intSortOrder);
                        if (succeeded)
                        {
                            _sortOrder = (SortOrder)intSortOrder;
                        }
                    }
                    if (dictPrefs.ContainsKey(SortColumnKey))
                    {
                        int intSortColumn = 0;
                        bool succeeded = Int32.TryParse((string)dictPrefs[SortColumnKey], out intSortColumn);
                        if (succeeded)
                        {
                            _sortColumn = intSortColumn;
                        }
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }

            /// <summary>
            /// Stores both values as integers; errors are logged and swallowed, so Dispose
            /// continues.
            /// </summary>
            public void Save()
            {
                try
                {
                    Dictionary<string, object> dictPrefs = new Dictionary<string, object>();
				    dictPrefs.Add(SortOrderKey, (int)_sortOrder);
                    dictPrefs.Add(SortColumnKey, _sortColumn);
                    PreferenceController.Instance.SavePreferences(dictPrefs);
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
        }

        DictationViewerPreferences _preferences = new DictationViewerPreferences();


		/// <summary>
		/// Shows a wait cursor for the duration of the initial load, which queries every
		/// transcriber's dictations.
		/// </summary>
		protected virtual void InitializeData()
		{
			Cursor.Current = Cursors.WaitCursor;

			this.eventSink = new EventSink(treeListView, SynchronizationContext.Current);
            INotificationSink notificationHandler = eventSink;
            // Subscribes to all event types of the DICTATION class, so creates, updates and
            // deletes all reach the tree.
            this.dictationEventCookie = BusinessAdapter.Instance.Notification.Register(notificationHandler, EnumUtil.GetDescription(NotificationClass.DICTATION), NotificationType.ALL);
			
			//Retrieves all the active users (Transcribers), and there's dictations
			ArrayList users = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.User.GetAllActiveUsers("Transcriber"));
			
			// Each user node is added before that user's dictations.
			foreach (IUserInfo user in users)
			{
				this.treeListView.AddUser(user);
				ArrayList dictations = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.Dictation.GetDictationsForUser(user));
				foreach (DictationInfo dictation in dictations)
				{
					this.treeListView.AddDictation(dictation);
				}
            }
            // Only the logged-on user's node is expanded and scrolled into view; other
            // transcribers stay collapsed.
            foreach (UserTreeListNode userNode in treeListView.Nodes)
            {
                if (userNode.User.ID == Authentication.Instance.LoggedOnUser.ID)
                {
                    userNode.Expand();
                    //ensure it is visible
                    userNode.IsVisible = true;
                }
            }

			//Sorting
			_preferences.Load();
            int sortColumn = _preferences.SortColumn;
            // A saved column past the last one falls back to 1; for example, column 7 saved with
            // eight columns and reloaded with six: 7 > 5, so Priority is used.
            if (sortColumn > treeListView.Columns.Count - 1)
            {
                sortColumn = 1;
            }
            treeListView.SortTreeListNodes(_preferences.SortOrder, sortColumn, treeListView.Nodes);

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Only acts on a right mouse-up with at least one node selected.
		/// </summary>
		protected void OnPopup(object sender, MouseEventArgs e)
		{
			if (treeListView.SelectedNodes.Count == 0) { return; }
			if (e.Button != MouseButtons.Right) { return; }

			int NumberNew = 0;
			int NumberInProgress = 0;
			// Only dictation nodes are counted, but the totals are compared with the full
			// selection count, so a selection that includes a user node makes both flags false.
			foreach (BaseTreeListNode node in treeListView.SelectedNodes)
			{
				DictationTreeListNode item = node as DictationTreeListNode;
				if (item == null) { continue; }

				if (item.Dictation.Status == DictationStatus.Pending)
					NumberNew++;
				else if (item.Dictation.Status == DictationStatus.InProgress)
					NumberInProgress++;
			}
			// Example: three dictations selected, two Pending and one InProgress, gives allNew
			// false and allInProgress false, so the first three commands are hidden, and the
			// fourth is hidden too because more than one node is selected.
			bool allNew = (NumberNew == treeListView.SelectedNodes.Count);
			bool allInProgress = (NumberInProgress == treeListView.SelectedNodes.Count);

			// The menu comes from the first selected node only; the visibility rules below assume
			// a dictation node's list has at least four commands in this fixed order.
			BaseTreeListNode firstNode = treeListView.SelectedNodes[0] as BaseTreeListNode;
			ArrayList menuCommands = new ArrayList() ;
			
			menuCommands.AddRange(firstNode.MenuCommands);
			
			if (firstNode is DictationTreeListNode )
			{
				(menuCommands[0] as CMSMenuCommand).Visible = allNew;
				(menuCommands[1] as CMSMenuCommand).Visible = allInProgress;
				(menuCommands[2] as CMSMenuCommand).Visible = (allNew || allInProgress);
				(menuCommands[3] as CMSMenuCommand).Visible = (treeListView.SelectedNodes.Count == 1);

				// Snap-in commands depend only on the first node's dictation and are added after a
				// separator, and only when both lists have entries.
				ArrayList snapInCommands = SnapInManager.Instance.GetSnapInMenuCommands((firstNode as DictationTreeListNode).Dictation);
				if ((snapInCommands.Count!=0) && (menuCommands.Count != 0))
				{
					menuCommands.Add (new SeparatorMenuCommand());
					menuCommands.AddRange(snapInCommands);
				}
			}

			PopupMenu popupMenu = new PopupMenu();
			popupMenu.MenuCommands.AddRange(menuCommands);
			// Opens the menu at the mouse position, converted from tree-list coordinates to screen
			// coordinates.
			popupMenu.TrackPopup(this.treeListView, this.treeListView.PointToScreen(new Point(e.X, e.Y)));
		}
		
		/// <summary>
		/// Acts on the first selected node only, and only when that node is a dictation.
		/// </summary>
		private void OnDoubleClick(object sender, EventArgs e)
		{
			if (this.treeListView.SelectedNodes.Count == 0) { return; }

			DictationTreeListNode node = this.treeListView.SelectedNodes[0] as DictationTreeListNode;
			if (node == null) { return; }
			try
			{
                Cursor.Current = Cursors.WaitCursor;

				// Make a local copy of the appropriate mp3 file OBTAINING FILE FROM  serviceDirectory
				string localFilename = CMS.Ui.Dictation.MenuCommands.BaseMenuCommand.MakeLocalDictationFilename(node.Dictation);
				if (!File.Exists(localFilename))
				{
					// this is where download asks for the file
					string tempServerFilename = BusinessAdapter.Instance.Dictation.GetDictationMp3Document(node.Dictation);
					// If the server returns no file name, the method ends here without any
					// message.
					if (tempServerFilename == null) {return;}
					FileTransferClient FTclient = new FileTransferClient(false);
					FTclient.Download(localFilename, tempServerFilename, null);	
				}					
				
    			// Checked again after the download, so a failed transfer reaches the user as a
    			// message box instead of as an attempt to open a missing file.
    			if (!FileSystemLayer.FileExists(localFilename))
    			{

                    MessageBox.Show("It was not possible to download the file at this time. Please contact a member of technical support.", 
                                    DomainManager.Instance.Domain + " - Download", 
                                    MessageBoxButtons.OK, 
                                    MessageBoxIcon.Information);	
                    return;
				   
				}

				// Opens the audio file first, then fills in the dictation template.
				DocumentOpenHelper.OpenDocument(localFilename);

                DictationAutoCompleteHelper.AutoPopulateDictationTemplate(node.Dictation);
			}
			finally
			{
				// Runs on every exit, including the early returns, so the wait cursor never stays
				// on.
				Cursor.Current = Cursors.Default;
			}
		}

		private void DictationTreeListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		private void DictationTreeListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
	}

	/// <summary>
	/// Receives dictation notifications and applies them to one tree list, calling Invoke so that
	/// each change runs on the tree's thread.
	/// </summary>
	public class EventSink : UiEventSink
	{
        /// <summary>
        /// Set-only; when it is set, events for any other user's dictation are ignored, and while
        /// it is null every user's events pass.
        /// </summary>
        public IUserInfo User { set { userInfo = value; } }
		private DictationTreeListView treeListView = null;
	    private IUserInfo userInfo = null;

		public EventSink(DictationTreeListView treeListView, SynchronizationContext context) : base(context) 
		{
			this.treeListView = treeListView;
		}

		public override void OnUiEvent(ObjectEventArgs e)
		{
			
            DictationInfo dictation = e.EventObject as DictationInfo;
			if (dictation == null) { return; }
			
            //If there is a user ID will cause the loader to run until it gets to the user
            if (userInfo != null && userInfo.ID != dictation.User.ID)
			{
				return;
			}

			// CREATE adds a node, UPDATE changes one and DELETE removes one; any other event type
			// is ignored.
			if (e.EventType == NotificationType.CREATE)
			{
                //when show instance method is called MDI will be the parent of this instance so prevent it from popping up  
                //  when the currently opened dictation is finished
                if (treeListView != null && treeListView.Parent != null && treeListView.Parent is CompletedDictationViewer)
                {
                    // When the tree sits inside a CompletedDictationViewer, only newly created
                    // dictations that are already Complete are added.
                    if (dictation.Status!=DictationStatus.Complete)
                        return;
                }
				// Invoke blocks until the add has run on the tree's thread.
				treeListView.Invoke(new EventSink.ThreadSafeMethod(ThreadSafeAddDictation), new object[] {e.EventObject});
			}
			else if (e.EventType == NotificationType.UPDATE)
			{
				treeListView.Invoke(new EventSink.ThreadSafeMethod(ThreadSafeUpdateDictation), new object[] {e.EventObject});
			}
			else if (e.EventType == NotificationType.DELETE)
			{
				treeListView.Invoke(new EventSink.ThreadSafeMethod(ThreadSafeDeleteDictation), new object[] {e.EventObject});
			}
		}

		private delegate void ThreadSafeMethod(object obj);

		/// <summary>
		/// Each handler checks the type again, changes the tree, then refreshes it so the change is
		/// drawn right away.
		/// </summary>
		protected void ThreadSafeAddDictation(object obj)
		{
			DictationInfo dictation = obj as DictationInfo;
			if (dictation == null) { return; }
			
			treeListView.AddDictation(dictation);
			this.treeListView.Refresh();
		}

		protected void ThreadSafeUpdateDictation(object obj)
		{
			DictationInfo dictation = obj as DictationInfo;
			if (dictation == null) { return; }

			treeListView.UpdateDictation(dictation);
			this.treeListView.Refresh();
		}

		protected void ThreadSafeDeleteDictation(object obj)
		{
			DictationInfo dictation = obj as DictationInfo;
			if (dictation == null) { return; }

			treeListView.RemoveDictation(dictation);
			this.treeListView.Refresh();
		}
	}
}
