/*
 * Operation kinds in the dictation area: assigned, modified, completed, deleted, played.
 */
namespace CMS.Business.Dictation
{
	public enum OperationType
	{
		Assigned,

		Modified,

		Completed,

		Deleted,

		Played
	}
}
