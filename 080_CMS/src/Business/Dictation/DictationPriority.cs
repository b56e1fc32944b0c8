namespace CMS.Business.Dictation
{
	/// <summary>
	/// This value specifies the priority of the given item in the log.
	/// </summary>
	public enum DictationPriority
	{
		/// <summary>
		/// High is 0, so sorting by value in ascending order puts high priority first.
		/// </summary>
		High,

		Medium,

		Low
	}
}
