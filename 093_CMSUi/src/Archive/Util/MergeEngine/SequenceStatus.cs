/*
 * Labels a sequence item as deleted, inserted or unchanged, visible only inside this assembly.
 */
namespace CMS.Ui.Archive.Util.MergeEngine
{
	internal enum SequenceStatus
	{
		Deleted,
		Inserted,
		NoChange
	};
}
