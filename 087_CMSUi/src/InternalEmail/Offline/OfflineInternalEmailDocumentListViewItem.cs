/*
 * Shows one offline internal mail as a list row: the constructor adds three empty sub-items, and
 * setting InternalEmail stores the mail, picks the row icon from its Document and writes the
 * mail's day as a short date-time into column 3.
 */
using System;
using CMS.Ui.Archive;
using CMS.Ui.Doc.Images;
using CMS.Business.Util;

namespace CMS.Ui.InternalEmail.Offline
{
	/// <summary>
	/// ListViewItem for OfflineInternalEmailDocumentInternalEmailDocumentListViewItem Type of Document Viewer.
	/// </summary>
	public class OfflineInternalEmailDocumentListViewItem : Archive.DocumentListViewItem
	{
		private Business.InternalEmail.InternalEmailInfo _internalEmail = null;
		public OfflineInternalEmailDocumentListViewItem()
		{
			this.SubItems.Add(string.Empty);
			this.SubItems.Add(string.Empty);
			this.SubItems.Add(string.Empty);
		}

		public Business.InternalEmail.InternalEmailInfo InternalEmail
		{
			get
			{
				return _internalEmail;
			}

			set
			{
				_internalEmail = value;
				// The icon comes from Document, not from the mail, so set Document before
				// InternalEmail or the icon will be wrong.
				this.ImageIndex = DocumentImageUtil.GetImageIndex(this.Document);
				this.SubItems[3].Text = value.Day.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDateTimePattern));
                this.SubItems[4].Text = string.Empty;
                this.SubItems[5].Text = string.Empty;
                this.SubItems[6].Text = string.Empty;
			}
		}


	}
}
