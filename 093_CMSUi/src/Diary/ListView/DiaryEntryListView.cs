/*
 * Lists every attachment of a set of diary entries in a Name/Text/Date grid, one row per attached
 * item, and opens an item on double-click the same way AttachmentListView does.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using CMS.Business.Client;
using CMS.Business.Case;
using CMS.Business.Diary;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.Contact;
using CMS.Ui.Diary.Contact;
using CMS.Ui.Util;
using CMS.Ui.Controls.Archive;
using CMS.Business.DataDriven;
using CMS.Business.Doc.Impl;

namespace CMS.Ui.Diary.ListView
{
	/// <summary>
	/// Summary description for DiaryEntryListView.
	/// </summary>
	public class DiaryEntryListView : CMS.Ui.Forms.BaseListView
	{
		public DiaryEntryListView() 
		{
			this.CustomInitializeComponent();
		}
		/// <summary>
		/// A width of -2 sizes each column to its header text; the initial sort is set to index 2,
		/// the Date column.
		/// </summary>
		private void CustomInitializeComponent()
		{
			ColumnHeader name = new ColumnHeader();
			name.Text = "Name";
			name.Width = -2;

			ColumnHeader text = new ColumnHeader();
			text.Text = "Text";
			text.Width = -2;

			ColumnHeader date = new ColumnHeader();
			date.Text = "Date";
			date.Width = -2;

			this.Columns.AddRange( new ColumnHeader[] {name, text, date} );

			this.InitialSortedColumn = 2;
			this.SmallImageList = CMS.Ui.Images.CMSImageList.Instance.Icons;
			this.View = View.Details;
			this.GridLines = true;

			this.DoubleClick+=new EventHandler(this.OnDoubleClick);
			this.MultiSelect = false;
		}


		/// <summary>
		/// Appends without clearing, so setting it twice lists entries twice; each entry adds its
		/// clients, then cases, documents and contacts, each row dated with that entry's start date
		/// and tagged with its info so Contains can find it.
		/// </summary>
		public ArrayList DiaryEntries
		{
			set
			{

				foreach ( DiaryEntryInfo entry in value )
				{
					ArrayList attachedInfos = new ArrayList( entry.AttachedClients );

					attachedInfos.AddRange( entry.AttachedCases );
					attachedInfos.AddRange( entry.AttachedDocuments );
					attachedInfos.AddRange( entry.AttachedContacts );

					foreach ( IInfo info in attachedInfos )
					{
						AttachmentListViewItem item = new AttachmentListViewItem( info, entry );
						item.Tag = info;
						this.Items.Add ( item );
					}
				}
			}
		}

		public bool Contains( IInfo info )
		{
			foreach ( ListViewItem item in this.Items )
			{
				IInfo infoTag = item.Tag as IInfo;

				if ( infoTag == null )
				{
					continue;
				}

				if ( infoTag.ID == info.ID )
				{
					return true;
				}
			}

			return false;
		}

		private void OnDoubleClick(object sender, EventArgs e)
		{
			if(this.SelectedItems.Count == 0)
			{
				return;
			}

			AttachmentListViewItem item = this.SelectedItems[0] as AttachmentListViewItem;
			item.OnDoubleClick();
		}
	}
}
