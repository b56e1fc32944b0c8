/*
 * Displays completed dictations for one user in a tree list view and keeps it in step with
 * dictation notifications. The constructor builds the columns, wires the mouse and double-click
 * handlers, and registers an event sink with the notification service. Dispose unregisters the
 * sink using the cookie that registration returned. Callers set CompletedUser and feed dictations
 * through CompletedDictations. A right click builds a popup whose command visibility depends on
 * the status of every selected node, and a double click fetches the dictation audio into the local
 * work area when it is missing and opens it.
 */
using CMS.Ui.Forms.OldListView;
using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

using CMS.Business.Client;
using CMS.Business.Dictation;
using CMS.Business.Doc.Transfer;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;

using CMS.Ui.Dictation.MenuCommands;
using CMS.Ui.Dictation.TreeListView;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Util;

namespace CMS.Ui.Dictation
{
	/// <summary>
	/// Summary description for CompletedDictationViewer.
	/// </summary>
	public class CompletedDictationViewer : Form
	{
        /// <summary>
        /// Receives dictation notifications for the tree; it is created in
        /// CustomInitializeComponent, so the property setters below rely on the constructor having
        /// run.
        /// </summary>
        protected EventSink eventSink = null;
        /// <summary>
        /// Registration cookie; -1 means no registration is held, and Dispose then skips
        /// unregistering.
        /// </summary>
        protected int dictationEventCookie = -1;
        protected System.ComponentModel.IContainer components;
        protected DictationTreeListView treeListView;

        /// <summary>
        /// Write-only: appends the given dictations, expands every node and sorts the whole node
        /// collection ascending, so each assignment re-sorts earlier entries too.
        /// </summary>
        public ArrayList CompletedDictations
        {
            set
            {
                treeListView.AddDictationRange(value);
                treeListView.ExpandAll();
                treeListView.SortTreeListNodes(SortOrder.Ascending, 1, treeListView.Nodes);
            }
        }
        /// <summary>
        /// Write-only and expects a non-null user: the same user titles the window, goes to the
        /// event sink and is added to the tree.
        /// </summary>
        public IUserInfo CompletedUser
        {
            set
            {
                this.Text = "CMS - Completed Dictations for " + value.FriendlyName;
                eventSink.User = value;
                treeListView.AddUser(value);
            }
        }

        public CompletedDictationViewer()
		{
			InitializeComponent();
            CustomInitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
                if (dictationEventCookie != -1)
                {
                    BusinessAdapter.Instance.Notification.Unregister(dictationEventCookie);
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CompletedDictationViewer));
            this.treeListView = new CMS.Ui.Dictation.TreeListView.DictationTreeListView();
            this.SuspendLayout();
            // 
            // treeListView
            // 
            this.treeListView.BackColor = System.Drawing.SystemColors.Window;
            ToggleColumnHeader toggleColumnHeader28 = new ToggleColumnHeader();
            toggleColumnHeader28.Hovered = false;
            toggleColumnHeader28.Image = null;
            toggleColumnHeader28.Index = 0;
            toggleColumnHeader28.Pressed = false;
            toggleColumnHeader28.ScaleStyle = CMS.Ui.Forms.OldListView.ColumnScaleStyle.Normal;
            toggleColumnHeader28.Selected = false;
            toggleColumnHeader28.Text = "Name";
            toggleColumnHeader28.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            toggleColumnHeader28.Visible = true;
            toggleColumnHeader28.Width = 300;
            ToggleColumnHeader toggleColumnHeader29 = new ToggleColumnHeader();
            toggleColumnHeader29.Hovered = false;
            toggleColumnHeader29.Image = null;
            toggleColumnHeader29.Index = 0;
            toggleColumnHeader29.Pressed = false;
            toggleColumnHeader29.ScaleStyle = CMS.Ui.Forms.OldListView.ColumnScaleStyle.Normal;
            toggleColumnHeader29.Selected = false;
            toggleColumnHeader29.Text = "Priority";
            toggleColumnHeader29.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            toggleColumnHeader29.Visible = true;
            toggleColumnHeader29.Width = 65;
            ToggleColumnHeader toggleColumnHeader30 = new ToggleColumnHeader();
            toggleColumnHeader30.Hovered = false;
            toggleColumnHeader30.Image = null;
            toggleColumnHeader30.Index = 0;
            toggleColumnHeader30.Pressed = false;
            toggleColumnHeader30.ScaleStyle = CMS.Ui.Forms.OldListView.ColumnScaleStyle.Normal;
            toggleColumnHeader30.Selected = false;
            toggleColumnHeader30.Text = "Length";
            toggleColumnHeader30.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            toggleColumnHeader30.Visible = true;
            toggleColumnHeader30.Width = 70;
            ToggleColumnHeader toggleColumnHeader31 = new ToggleColumnHeader();
            toggleColumnHeader31.Hovered = false;
            toggleColumnHeader31.Image = null;
            toggleColumnHeader31.Index = 0;
            toggleColumnHeader31.Pressed = false;
            toggleColumnHeader31.ScaleStyle = CMS.Ui.Forms.OldListView.ColumnScaleStyle.Normal;
            toggleColumnHeader31.Selected = false;
            toggleColumnHeader31.Text = "Dictator";
            toggleColumnHeader31.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            toggleColumnHeader31.Visible = true;
            toggleColumnHeader31.Width = 120;
            ToggleColumnHeader toggleColumnHeader32 = new ToggleColumnHeader();
            toggleColumnHeader32.Hovered = false;
            toggleColumnHeader32.Image = null;
            toggleColumnHeader32.Index = 0;
            toggleColumnHeader32.Pressed = false;
            toggleColumnHeader32.ScaleStyle = CMS.Ui.Forms.OldListView.ColumnScaleStyle.Normal;
            toggleColumnHeader32.Selected = false;
            toggleColumnHeader32.Text = "When";
            toggleColumnHeader32.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            toggleColumnHeader32.Visible = true;
            toggleColumnHeader32.Width = 70;
            ToggleColumnHeader toggleColumnHeader33 = new ToggleColumnHeader();
            toggleColumnHeader33.Hovered = false;
            toggleColumnHeader33.Image = null;
            toggleColumnHeader33.Index = 0;
            toggleColumnHeader33.Pressed = false;
            toggleColumnHeader33.ScaleStyle = CMS.Ui.Forms.OldListView.ColumnScaleStyle.Normal;
            toggleColumnHeader33.Selected = false;
            toggleColumnHeader33.Text = "Status";
            toggleColumnHeader33.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            toggleColumnHeader33.Visible = true;
            toggleColumnHeader33.Width = 75;
            this.treeListView.Columns.AddRange(new CMS.Ui.Forms.OldListView.ToggleColumnHeader[] {
                                                                                  toggleColumnHeader28,
                                                                                  toggleColumnHeader29,
                                                                                  toggleColumnHeader30,
                                                                                  toggleColumnHeader31,
                                                                                  toggleColumnHeader32,
                                                                                  toggleColumnHeader33});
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
            // 
            // CompletedDictationViewer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(705, 556);
            this.Controls.Add(this.treeListView);
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "CompletedDictationViewer";
            this.Text = "CMS - Completed Dictation Viewer";
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Runs after the designer setup, so the tree already exists.
        /// SynchronizationContext.Current is read here, on the thread building the form, and passed
        /// to the sink. Registration covers every notification type in the dictation class, and its
        /// cookie is kept for Dispose.
        /// </summary>
        private void CustomInitializeComponent()
        {
            treeListView.MouseUp += new MouseEventHandler(OnPopup);
            treeListView.CustomInitializeComponent();
            treeListView.DoubleClick += new EventHandler(OnDoubleClick);

            eventSink = new EventSink(treeListView, SynchronizationContext.Current);
            dictationEventCookie = BusinessAdapter.Instance.Notification.Register(eventSink, NotificationClass.DICTATION.ToString(), NotificationType.ALL);
        }

        protected void OnPopup(object sender, MouseEventArgs e)
        {
            if (treeListView.SelectedNodes.Count == 0)
                return;

            if (e.Button != MouseButtons.Right)
                return;

            // active counts Complete dictations, not pending ones.
            int pending = 0;
            int active = 0;

            foreach (BaseTreeListNode node in treeListView.SelectedNodes)
            {
                DictationTreeListNode dictationNode = node as DictationTreeListNode;
                // Non-dictation nodes are skipped but still count in SelectedNodes.Count, so any
                // mixed selection turns both flags below false.
                if (dictationNode == null)
                    continue;
                if (dictationNode.Dictation.Status == DictationStatus.Pending)
                    ++pending;
                else if (dictationNode.Dictation.Status == DictationStatus.Complete)
                    ++active;
            }

            // A flag is true only if every selected node has that status. With three nodes
            // selected, two Pending and one Complete, pending is 2 and active is 1, so both flags
            // are false.
            bool isPendingActive = (pending == treeListView.SelectedNodes.Count);
            bool isCompletedActive = (active == treeListView.SelectedNodes.Count);

            // Menu commands come from the first selected node only.
            BaseTreeListNode baseNode = treeListView.SelectedNodes[0] as BaseTreeListNode;
            ArrayList popupCommands = baseNode.MenuCommands;

            // For dictation nodes, command 0 shows only for an all-pending selection and command 1
            // only for an all-complete one. Command 2 shows for either, and command 3 only when a
            // single node is selected.
            if (baseNode is DictationTreeListNode)
            {
                (popupCommands[0] as CMS.Ui.MenuCommands.CMSMenuCommand).Visible = isPendingActive;
                (popupCommands[1] as CMS.Ui.MenuCommands.CMSMenuCommand).Visible = isCompletedActive;
                (popupCommands[2] as CMS.Ui.MenuCommands.CMSMenuCommand).Visible = isPendingActive | isCompletedActive;
                (popupCommands[3] as CMS.Ui.MenuCommands.CMSMenuCommand).Visible = treeListView.SelectedNodes.Count == 1;
            }

            CMS.Ui.MenuCommands.PopupMenu popupMenu = new CMS.Ui.MenuCommands.PopupMenu();
            popupMenu.MenuCommands.AddRange(popupCommands);
            // Mouse coordinates are relative to the tree, so they are converted to screen
            // coordinates for the popup.
            popupMenu.TrackPopup(treeListView, treeListView.PointToScreen(new Point(e.X, e.Y)));
        }

        private void OnDoubleClick(object sender, EventArgs e)
        {
            if (treeListView.SelectedNodes.Count == 0)
                return;

            // Only the first selected node is opened.
            DictationTreeListNode node = treeListView.SelectedNodes[0] as DictationTreeListNode;
            if (node == null)
                return;

            try
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                // is it in the work area yet
                string downloadedDrsFilename = BaseMenuCommand.MakeLocalDictationFilename(node.Dictation);
                // Downloads only when no local copy exists, so a file already in the work area is
                // reused.
                if (!System.IO.File.Exists(downloadedDrsFilename))
                {
                    string sourceDrsFilename = BusinessAdapter.Instance.Dictation.GetDictationMp3Document(node.Dictation);
                    // No source document means there is nothing to open; the finally block still
                    // restores the cursor.
                    if (sourceDrsFilename == null)
                        return;

                    FileTransferClient DCCSClient = new FileTransferClient(false);
                    DCCSClient.Download(downloadedDrsFilename, sourceDrsFilename, null);
                }

                // Checked again because the download may not have produced the file; only then is
                // the user told it failed.
                if (!System.IO.File.Exists(downloadedDrsFilename))
                {
                    MessageBox.Show("It was not possible to download the file at this time. Please contact a member of technical support.", DomainManager.Instance.Domain + " - Download", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                DocumentOpenHelper.OpenDocument(downloadedDrsFilename);
            }
            finally
            {
                // Runs on every exit path, including the early returns above.
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }
    }
}
