namespace CMS.Business.Localisation
{
    /// <summary>
    /// Text ids that the scan filing names, for Local.GetText. Their ids were not shipped, so these
    /// are ids that no shipped text has (GetText gives an empty string for them).
    /// </summary>
    public static class LocalTextIndex
    {
        public const int CannotDropWrongFileCabinet = 200953;
        public const int DocumentInUse = 200954;
        public const int TitleImportError = 200955;
    }
}
