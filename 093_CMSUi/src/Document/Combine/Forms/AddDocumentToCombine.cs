/*
 * A menu command that opens a multi-select document dialog and appends the chosen documents to a
 * list view. Each item stores its IDocumentInfo in Tag, and shortcuts are swapped for the
 * documents they point to. Documents whose ID is already in the list are skipped.
 */
namespace CMS.Ui.Document.Combine.Forms
{
	using System;
	using System.Windows.Forms;
	using CMS.Business.DataDriven;
	using CMS.Ui.Document.Combine;
	using CMS.Ui.MenuCommands;
	using CMS.Business.Doc;
	using CMS.Ui.Util;
	using CMS.Ui.Forms;
	using CMS.Ui.Doc.Images;
	using CMS.Business.Util;

	public class AddDocumentToCombine : CMSMenuCommand
	{
		private ListView listView = null;
		private IDDInfoDescriptor infoDes = null;

		public AddDocumentToCombine(string text, ListView listView, IDDInfoDescriptor infoDes) : base(text)
		{
			this.listView = listView;
			this.infoDes = infoDes;
		}

		public void OnClick(EventArgs e)
		{
			base.OnClick (e);

			DocumentCombineSelectionForm form = new DocumentCombineSelectionForm(infoDes);
			form.StartPosition = FormStartPosition.CenterScreen;
			// Only Cancel stops the command; any other result goes on to add the selection.
			if (form.ShowDialog() == DialogResult.Cancel)
			{ 
				return;
			}
			
			foreach(IDocumentInfo d in form.SelectedDocuments)
			{
				IDocumentInfo doc = d;

				//-- if it is a shortcut document
				if (d is IDocumentShortcutInfo)
				{
					// Resolving the shortcut means the duplicate check and the stored Tag both use
					// the real target document.
					doc = BusinessAdapter.Instance.Document.GetDocument((d as IDocumentShortcutInfo).TargetDocumentId);
				}

				//--- prevent duplication
				bool docExists = false;
				foreach (ListViewItem item in listView.Items)
				{
					// This relies on every existing item's Tag holding an IDocumentInfo.
					if ((item.Tag as IDocumentInfo).ID == doc.ID)
					{
						docExists = true;
						break;
					}
				}

				if (docExists == true)
				{ 
					continue;
				}
				
				ListViewItem listViewItem = new ListViewItem();
				listViewItem.Text = doc.Name;
                listViewItem.ImageIndex = DocumentImageUtil.GetImageIndex(doc);
				listViewItem.Tag = doc;
				listView.Items.Add(listViewItem);
			}
		}
	}
}
