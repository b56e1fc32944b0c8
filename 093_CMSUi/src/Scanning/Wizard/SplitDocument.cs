/*
 * Holds the data for documents produced by splitting a scan and shows each one as a list view row.
 * The first column shows the document name and the second shows its page count.
 */
using System.Collections;
using System.Windows.Forms;

using CMS.Business.Domain;

using CMS.Business.Localisation;
using CMS.Ui.Forms;
using CMS.Ui.Util;

using CMS.Archive;
using CMS.Ui.DataDriven.Render;

namespace CMS.Ui.Scanning.Wizard
{
	/// <summary>
	/// Summary description for SplitDocument.
	/// </summary>
	public class SplitDocumentData
	{
		public string documentName = string.Empty;
		public ArrayList pages = null;
		public string whitePage = string.Empty;
	}

	public class AsyncSplitData
	{
		public ProgressWindow progressWnd = null;
		public ArrayList splitPages = null;
		public ArrayList splitItems = null;
	}

	public class SplitDocumentListViewItem : ListViewItem
	{
		private  SplitDocumentData splitDocument = null;

		public SplitDocumentListViewItem(SplitDocumentData splitDocument)
		{
			// add 2 subitems
			this.SubItems.Add(string.Empty);
			// A new ListViewItem already has one subitem, the item text; adding two gives indexes
			// 1 and 2, and the setter fills 0 and 1.
			this.SubItems.Add(string.Empty);

			this.SplitDocument = splitDocument;
		}

		public override object Clone()
		{
			// The copy shares the same SplitDocumentData object rather than duplicating it.
			return new SplitDocumentListViewItem(this.SplitDocument);
		}
		
		public SplitDocumentData SplitDocument
		{
			get { return splitDocument; }
			set
			{
				this.splitDocument = value;
				this.SubItems[0].Text = value.documentName;
				// pages must not be null, since its Count is read to fill the page-count column.
				this.SubItems[1].Text = value.pages.Count.ToString();
			}
		}
	}
}
