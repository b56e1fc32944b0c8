/*
 * Defines the diary sync direction, change kinds and start range.
 */
using CMS.Business.Diary;
using CMS.Config;
using System.Windows.Forms;

using Microsoft.Win32;

namespace CMS.Ui.Diary.Sync
{
	public enum DiarySyncDirection: int
	{
		TalneViaToOutlook = 0,
		OutlookToTalneVia = 1
	};

    public enum DiarySyncChangeType : int
	{
		Create = 0,
		Delete = 1,
		Modify = 2,
		/// <summary>
		/// Add is an alias with the same value as Create, 0, so the two compare equal.
		/// </summary>
		Add = Create
	}

    public enum DiarySyncFrom : int
	{
		[System.ComponentModel.Description("Today")]
		Today = 1,
		[System.ComponentModel.Description("Last 5 Days")]
		Last5Days = 5
	}				
}
