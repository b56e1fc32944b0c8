namespace CMS.Ui.Archive.Util.MergeEngine
{
	/// <summary>
	///  Start and end index of a range of words
	/// </summary>
	class Sequence
	{
		/// <summary>
		/// Both indexes are word positions in the range.
		/// </summary>
		public int StartIndex;
		public int EndIndex;		
		public Sequence()
		{
		}
		public Sequence(int startIndex, int endIndex)
		{
			this.StartIndex=startIndex;
			this.EndIndex=endIndex;
		}
	}
}
