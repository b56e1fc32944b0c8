namespace CMS.Business.Localisation
{
    /// <summary>
    /// Names for the numbers of texts that Local looks up (the texts themselves are in the
    /// language files, which were not shipped).
    /// </summary>
    public static class LocalisationKey
    {
        public const int Library_Template_s_200033 = 200033;
    }
}
