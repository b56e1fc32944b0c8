using System.Resources;

namespace CMS.Ui.Util
{
    /// <summary>
    /// The client's named texts (CMSResources.resx), looked up by name, such as the word the
    /// messages use for a dictation ("CMS.Dictation").
    /// </summary>
    public static class CMSResources
    {
        private static readonly ResourceManager resourceManager = new ResourceManager(typeof(CMSResources));

        public static string GetString(string name)
        {
            return resourceManager.GetString(name);
        }
    }
}
