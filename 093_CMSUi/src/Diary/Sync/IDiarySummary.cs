/*
 * Contract for a diary sync summary item: its image index, description and change kind.
 */
using CMS.Diary.Calendar.Shared;

namespace CMS.Ui.Diary.Sync
{
	public interface IDiarySummary
	{
        int GetImageIndex();
		string GetDescription();
		DiarySyncChangeType GetChangeType();
	}
}
