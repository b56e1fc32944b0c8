/*
 * Lists the history records of one dictation in a sortable details view with a Close button. The
 * constructor builds an empty list that is initially sorted on the Date column in descending
 * order. LoadData then puts the dictation's name into the description and adds one row for each
 * history record fetched by the dictation's ID. LoadData only adds rows, so repeated calls append
 * to the list.
 */
using System.ComponentModel;

using System.Windows.Forms;

using CMS.Business.Dictation;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Util;
using CMS.Ui.Controls.Dialog;

namespace CMS.Ui.Forms
{
    public class DictationHistoryForm : CMSTitleForm
    {
        #region Fields

		private IContainer components = null;
		private BaseListView _listView = null;

		#endregion

		#region Ctor

		public DictationHistoryForm()
		{
		    this.InitializeComponent();

		    // Set the title.
		    this.Text = this.TitleControl.Title = "Dictation History";

		    // Make the description blank as it is only used to display the dictation name.
		    this.TitleControl.Description = string.Empty;

		    this._listView = new BaseListView();
		    this._listView.GridLines = true;
		    this._listView.FullRowSelect = true;
		    this._listView.View = View.Details;
		    this._listView.Dock = DockStyle.Fill;
		    // Index 1 is the Date column in the header list below, so the initial sort is on date,
		    // descending, through the custom comparer.
		    this._listView.CustomListItemComparer = new CustomItemSorter();
		    this._listView.InitialSortedColumn = 1;
		    this._listView.SortOrder = SortOrder.Descending;
		    this.ContentPanel.Controls.Add(this._listView);

		    string[] headers = {
		        "Operation", "Date", "User",
		        "Message"
		    };

		    foreach (string header in headers)
		    {
		        ColumnHeader columnHeader = new ColumnHeader();
		        columnHeader.Text = header;
		        // A width of -2 sizes each column to fit its header text.
		        columnHeader.Width = -2;
		        this._listView.Columns.Add(columnHeader);
		    }

		    Button button = this.buttonControl.GetButton3();
		    button.Text = "Close";
		    button.Visible = true;
		    button.Click += (sender, e) =>
		       {
		           this.Close();
		       };
		}

		#endregion

		#region Methods

		public void LoadData(DictationInfo dictationInfo)
		{
		    // The constructor left the description blank so it can carry the dictation name here,
		    // as "History - " followed by the name.
		    this.TitleControl.Description = string.Format("History - {0}", dictationInfo.Name);

		    // Get the history.
		    var list = BusinessAdapter.Instance.DictationHistory.GetDictationHistory(dictationInfo.ID);

		    foreach (var infoObject in list)
		    {
		        ListViewItem item = new ListViewItem();
		        item.Text = infoObject.Operation.ToString();
		        // The timestamp is converted to local time and formatted day first, with a 24-hour
		        // clock and seconds.
		        item.SubItems.Add(new ListViewItem.ListViewSubItem(item, infoObject.Timestamp.ToLocalDt().ToString("dd/MM/yyyy HH:mm:ss")));
		        item.SubItems.Add(new ListViewItem.ListViewSubItem(item, infoObject.User.FriendlyName));
		        item.SubItems.Add(new ListViewItem.ListViewSubItem(item, infoObject.Message));
		        this._listView.Items.Add(item);
		    }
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
		///  Required method for Designer support - do not modify
		///  the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Text = "DictationHistoryForm";
		}

		#endregion
	}
}
