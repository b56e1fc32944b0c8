/*
 * Gathers the configuration key names for the HotDocs integration as string constants, so every
 * lookup uses one spelling. The keys name settings only, not their values or defaults.
 */
namespace CMS.HotDocs.Shared.Consts
{
	public static class CMSHotdocsConfigKeys
	{
		public const string HOTDOCS_DATALOCATION = "cms.hotdocs.datadirectory";
		public const string HOTDOCS_ANSWERFILE = "cms.hotdocs.answers";
		public const string HOTDOCS_EXECUTABLE = "cms.hotdocs.executable";
		public const string HOTDOCS_USEOLDINGEST = "cms.hotdocs.useoldingest";
		public const string HOTDOCS_MACROS = "cms.hotdocs.macrowait";
        public const string HOTDOCS_ENABLED = "cms.hotdocs.enabled";
        public const string HOTDOCS_VISIBLE = "cms.hotdocs.isvisible";
    }
}
