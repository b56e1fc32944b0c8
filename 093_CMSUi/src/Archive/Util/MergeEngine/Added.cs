namespace CMS.Ui.Archive.Util.MergeEngine
{
	/// <summary>
	///		Multiple classes for custom tags, to make it easier to find if a word needs to have the special tags applied
	/// </summary>
	class Added
	{
		/// <summary>
		/// Holds only static tags; instances carry no state.
		/// </summary>
		public Added(){}

		//multiple constants hard-coded, since this should not ever be changed

					//tag that will be inserted <--
		public static string BeginTag = "<?:da>";
					// tag that will be inserted -->
		public static string EndTag = "</?:da>";
	}
}
