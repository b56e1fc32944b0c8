/*
 * Menu item that renames one dictation list item through a dialog. The dialog opens centered,
 * filled with the current name. A Cancel result changes nothing; any other result assigns the
 * entered name to the item's DictationName.
 */
using System;
using System.Windows.Forms;

using CMS.Business.Util;
using CMS.Ui.Dictation.ListView;
using CMS.Ui.Dictation.Util;
using CMS.Ui.Util;

namespace CMS.Ui.Dictation
{
	/// <summary>
	/// Summary description for RenameDictationMenuItem.
	/// </summary>
	public class RenameDictationMenuItem : MenuItem
	{
		private DictationListItem dictationItem=null;

		public RenameDictationMenuItem(DictationListItem dictation, string text) : base(text)
		{
			dictationItem = dictation;
		} 
 
		protected override void OnClick(EventArgs e) 
		{ 
			RenameDictationForm form = new RenameDictationForm();
			form.StartPosition = FormStartPosition.CenterParent;
			form.DictationName = dictationItem.Dictation.Name;
			if (form.ShowDialog()==DialogResult.Cancel)
				return;
			dictationItem.DictationName = form.DictationName;
		} 
	}
}
