namespace CMS.Business.Plugin
{
	public interface ICaseProfileMgmtSession
	{
		// Returns list of all case profile plugins in the system.
		ICaseProfilePlugin[] GetCaseProfilePlugins();

		// Returns a list of profile tags given the category and the instance
		string[] GetCaseProfile(string caseCategory, string caseInstance);

		// Returns a paritcular case profile plugin based on the category and instance.
		ICaseProfilePlugin GetCaseProfilePlugin(string caseCategory, string caseInstance);

		/// <summary>
		/// The booklet title is found from the same category and instance pair that selects the
		/// profile plugin.
		/// </summary>
		string GetCaseBookletTitle(string caseCategory, string caseInstance);
	}
}
