namespace CMS.Ui.Archive
{
	/// <summary>
	/// How the current user owns the selected items, and what kind of folder they are in.
	/// </summary>
	public enum ExplorerContextState
	{
		Owner,
		NoOwner,
		NotOwner,
		PartialOwner,
		Invalid,
		SpecialFolder,
		NormalFolder,
		Multiple,
		Nothing,
		// the recycle bin, which another version's workflow commands ask about; this explorer has none
		RecycleBin
	}
}
