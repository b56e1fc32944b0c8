/*
 * Shows diary sync log messages in a resizable dialog with two tabs, one list view per sync
 * direction, and a Close button. The constructor builds the tabs and lists. A caller then passes
 * the messages to Populate, which turns each one into a row through CreateListViewItem, sends it
 * to a tab by its direction, and writes the per-tab counts into the tab captions. Populate only
 * adds rows, so a second call appends to the earlier rows while the captions show only that call's
 * counts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Business.Diary;
using CMS.Ui.Images;
using CMS.Ui.Controls.Dialog;
using CMS.Ui.Diary.Sync;

namespace CMS.Ui.Forms
{
    public class DiarySyncOutputForm : CMSTitleForm
    {
        #region Fields

        private IContainer components = null;
		private TabControl _tabControl = null;
		private BaseListView _evolveToOutlookListView = null;
		private BaseListView _outlookToEvolveListView = null;
		private TabPage _evolveToOutlookTab = null;
		private TabPage _outlookToEvolveTab = null;

		#endregion

		#region Ctor

		public DiarySyncOutputForm()
		{
		    this.InitializeComponent();

		    this.FormBorderStyle = FormBorderStyle.Sizable;
		    // The window caption and the title control share one text, and the description line is
		    // blanked because nothing else is shown under the title.
		    this.Text = this.TitleControl.Title = "Diary Sync Results";
		    this.TitleControl.Description = String.Empty;
		    this._tabControl = new TabControl();
		    this._tabControl.Dock = DockStyle.Fill;
		    this.ContentPanel.Controls.Add(this._tabControl);

		    this._evolveToOutlookTab = new TabPage();
		    this._evolveToOutlookTab.Text = "Evolve to Outlook";
		    this._tabControl.TabPages.Add(this._evolveToOutlookTab);

		    this._outlookToEvolveTab = new TabPage();
		    this._outlookToEvolveTab.Text = "Outlook to Evolve";
		    this._tabControl.TabPages.Add(this._outlookToEvolveTab);

		    // CreateListView returns a new list view on each call, and the returned object is what
		    // gets stored in the field, docked and added to its tab.
		    this._evolveToOutlookListView = CreateListView(_evolveToOutlookListView);
		    this._outlookToEvolveListView = CreateListView(_outlookToEvolveListView);

		    this._evolveToOutlookListView.Dock = DockStyle.Fill;
		    this._evolveToOutlookTab.Controls.Add(_evolveToOutlookListView);

		    this._outlookToEvolveListView.Dock = DockStyle.Fill;
		    this._outlookToEvolveTab.Controls.Add(this._outlookToEvolveListView);

		    // The third button of the button strip becomes Close and is wired to OnCloseClick.
		    Button button = this.buttonControl.GetButton3();
		    button.Text = "Close";
		    button.Visible = true;
		    button.Click += this.OnCloseClick;
		}

		private void OnCloseClick(object sender, System.EventArgs e)
		{
		    this.Close();
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Builds one three-cell row (item name, the entity as text, then the message) that matches
		/// the Name, Type and Message columns from CreateListView. Only appointments, contacts and
		/// reminders get an icon; any other entity keeps the default ImageIndex.
		/// </summary>
		private ListViewItem CreateListViewItem(DiarySyncLogMessage message)
		{
		    ListViewItem item = new ListViewItem();
		    item.Text = message.ItemName;
		    item.SubItems.Add(new ListViewItem.ListViewSubItem(item, message.DiaryEntity.ToString()));
		    item.SubItems.Add(new ListViewItem.ListViewSubItem(item, message.Message));

		    switch (message.DiaryEntity)
		    {
		        case DiaryEntity.APPOINTMENT: { item.ImageIndex = CMSImageList.Instance.Appointment; break; }
		        case DiaryEntity.CONTACT: { item.ImageIndex = CMSImageList.Instance.Contact; break; }
		        case DiaryEntity.REMINDER: { item.ImageIndex = CMSImageList.Instance.Reminder; break; }
		    }

		    return item;
		}

		/// <summary>
		/// The counts are local, so the captions reflect only this call's messages: for example, 3
		/// messages with direction TalneViaToOutlook and 2 others give captions ending in (3) on
		/// the first tab and (2) on the second.
		/// </summary>
		public void Populate(List<DiarySyncLogMessage> messages)
		{
		    int _outlookToEvolveCount = 0;
		    int _evolveToOutlookCount = 0;

		    foreach (DiarySyncLogMessage message in messages)
		    {
		        ListViewItem item = this.CreateListViewItem(message);

		        // Any direction other than TalneViaToOutlook is shown on the Outlook to Evolve
		        // tab.
		        if (message.SyncDirection == DiarySyncDirection.TalneViaToOutlook)
		        {
		            this._evolveToOutlookListView.Items.Add(item);
		            _evolveToOutlookCount++;
		        }
		        else
		        {
		            this._outlookToEvolveListView.Items.Add(item);
		            _outlookToEvolveCount++;
		        }
		    }

		    this._evolveToOutlookTab.Text = String.Format("Evolve to Outlook ({0})", _evolveToOutlookCount);
		    this._outlookToEvolveTab.Text = String.Format("Outlook to Evolve ({0})", _outlookToEvolveCount);
		}

		private BaseListView CreateListView(BaseListView listView)
		{
		    listView = new BaseListView();
		    listView.GridLines = true;
		    listView.View = View.Details;
		    listView.SmallImageList = CMSImageList.Instance.Icons;

		    ColumnHeader header1 = new ColumnHeader();
		    header1.Text = "Name";
		    // A width of -2 makes the column size itself to fit its header text.
		    header1.Width = -2;

		    ColumnHeader header2 = new ColumnHeader();
		    header2.Text = "Type";
		    header2.Width = -2;

		    ColumnHeader header3 = new ColumnHeader();
		    header3.Text = "Message";
		    header3.Width = -2;

		    listView.Columns.Add(header1);
		    listView.Columns.Add(header2);
		    listView.Columns.Add(header3);

		    return listView;
		}

		#endregion

		#region Designer

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
		    if (disposing && (this.components != null))
		    {
		        this.components.Dispose();
		    }

		    base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Text = "DiarySyncOutputForm";
		}

		#endregion
	}
}
