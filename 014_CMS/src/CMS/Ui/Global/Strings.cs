using System.Resources;

namespace CMS.Ui.Global
{
    /// <summary>
    /// The desktop's texts by their keys (CMS.Resources.StringResources), read from Strings.resx.
    /// </summary>
    public static class Strings
    {
        private static readonly ResourceManager resources = new ResourceManager("CMS.Ui.Global.Strings", typeof(Strings).Assembly);

        public static string Get(string key)
        {
            return resources.GetString(key);
        }
    }
}

namespace CMS.Resources
{
    /// <summary>
    /// The keys of the texts that CMS.Ui.Global.Strings gives.
    /// </summary>
    public static class StringResources
    {
        public const string CAPTION_CLIENT_HAS_BEEN_DELETED = "CAPTION_CLIENT_HAS_BEEN_DELETED";
    }
}
