/*
 * Shows dictation files as checkable DictationListItem rows under five localised columns, and adds
 * files while skipping any path already listed, compared without regard to case.
 */
using System.Windows.Forms;
using System.Collections;

namespace CMS.Ui.Dictation.ListView
{
	public class DictationListView : CMS.Ui.Forms.BaseListView
	{
		public DictationListView()
		{			
			ColumnHeader dictationName	= new ColumnHeader();
			ColumnHeader wavFile		= new ColumnHeader();
			ColumnHeader wavPath		= new ColumnHeader();
			ColumnHeader createdOn		= new ColumnHeader();
			ColumnHeader modifiedOn		= new ColumnHeader();
			
			dictationName.Text	= CMS.Business.Localisation.Local.Instance.GetText(400007);
			wavFile.Text		= CMS.Business.Localisation.Local.Instance.GetText(400008);
			wavPath.Text		= CMS.Business.Localisation.Local.Instance.GetText(400009);
			createdOn.Text		= CMS.Business.Localisation.Local.Instance.GetText(400010);
			modifiedOn.Text		= CMS.Business.Localisation.Local.Instance.GetText(400011);

			dictationName.Width	= 150;
			// A width of -1 makes the column fit its longest item text.
			wavFile.Width		= -1;
			wavPath.Width		= 200;
			createdOn.Width		= -1;
			modifiedOn.Width	= -1;

			this.Columns.AddRange(new ColumnHeader[] {	dictationName,
														wavFile,
														wavPath,
														createdOn,
														modifiedOn});
			CheckBoxes = true;
			SmallImageList	= CMS.Ui.Images.CMSImageList.Instance.Icons;
		}

		public void AddDictation(string dictation)
		{
			// A single path goes through the range method so it gets the same duplicate check.
			ArrayList dictations = new ArrayList(1);
			dictations.Add(dictation);
			
			AddDictationRange(dictations);
		}

		public void AddDictationRange(ArrayList dictations)
		{
			foreach ( string dictation in dictations )
			{
				// The item is built before the check, so a path already listed still runs
				// GetNextDictationName and, with auto-naming on, still advances the stored
				// counter.
				DictationListItem item = new DictationListItem(dictation);

				bool exists = false;
				foreach ( DictationListItem dli in Items )
				{
					// Rows added earlier in this same call are already in Items, so repeats within
					// one batch are dropped too.
					if ( string.Compare(dli.DictationFilename, item.DictationFilename, true) == 0 )
					{
						exists = true;
						break;
					}
				}

				if ( !exists )
					Items.Add(item);
			}
		}
	}
}
