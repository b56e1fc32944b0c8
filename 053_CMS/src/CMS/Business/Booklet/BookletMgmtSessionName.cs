namespace CMS.Business.Booklet
{
	/// <summary>
	/// Class with static constants to hold session name.
	/// </summary>
	public static class BookletMgmtSessionName
	{
		/// <summary>
		/// Name of the booklet management session
		/// </summary>
		public static string NAME = "BookletMgmtSession";
	}
}
