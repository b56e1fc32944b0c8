namespace CMS.Business.Localisation
{
    /// <summary>
    /// Text ids that the options name, for Local.GetText. Their ids were not shipped, so these are
    /// ids that no shipped text has (GetText gives an empty string for them).
    /// </summary>
    public static class LocalisationConstants
    {
        public const int REPORTING_DATETIME_FORMAT_TEXT = 200951;
    }
}
