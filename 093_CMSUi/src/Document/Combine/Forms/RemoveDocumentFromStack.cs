namespace CMS.Ui.Document.Combine.Forms
{
	using System;
	using System.Windows.Forms;
	using CMS.Ui.MenuCommands;

	/// <summary>
	/// Menu command that removes the first selected document from the stack list view.
	/// </summary>
	public class RemoveDocumentFromStack : CMSMenuCommand
	{
		private ListView listView = null;

		public RemoveDocumentFromStack(string text, ListView listView) : base(text)
		{
			this.listView = listView;
		}
		public void OnClick(EventArgs e)
		{
			base.OnClick (e);
			// Does nothing if nothing is selected; with several selected, only the first is removed.
			if (listView.SelectedItems.Count > 0)
				listView.Items.Remove(listView.SelectedItems[0]);
		}
	}
}
