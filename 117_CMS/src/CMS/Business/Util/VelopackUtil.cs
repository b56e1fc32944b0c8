namespace CMS.Business.Util
{
    /// <summary>
    /// Names of the Velopack update feed's files: a channel's release index is "releases.{channel}.json", as the
    /// product update (VelopackHelper) downloads it.
    /// </summary>
    public static class VelopackUtil
    {
        public static string GetVeloReleaseIndexName(string channel)
        {
            return "releases." + channel + ".json";
        }
    }

    /// <summary>The release index name under the name the URL and app-data update sources call.</summary>
    public static class CoreUtil
    {
        public static string GetVeloReleaseIndexName(string channel)
        {
            return VelopackUtil.GetVeloReleaseIndexName(channel);
        }
    }
}
