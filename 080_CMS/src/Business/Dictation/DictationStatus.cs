/*
 * Progress states of a dictation item: pending, in progress, complete.
 */
namespace CMS.Business.Dictation
{
	public enum DictationStatus
	{
		Pending,
		InProgress,
		Complete
	}
}
