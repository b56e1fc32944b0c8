namespace CMS.Business.Localisation
{
    /// <summary>
    /// Text ids that the client commands name, for Local.GetText. Their ids were not shipped, so these
    /// are ids that no shipped text has (GetText gives an empty string for them).
    /// </summary>
    public static class LocalTextID
    {
        public const int Client = 200960;
        public const int Clients = 200961;
        public const int Client_Close = 200962;
        public const int Message_ArchiveWithCheckedOutDocs = 200963;
        public const int Diary = 200964;
    }

    /// <summary>
    /// Text ids that the case commands name, for Local.GetText; as with LocalTextID, ids that no shipped text has.
    /// </summary>
    public static class LocalTextValue
    {
        public const int Client = 200970;
        public const int CreateReport = 200971;
        public const int ViewUndertakings = 200972;
        public const int NoUndertakingsAssociatedWithCase = 200973;
        public const int SetSecurityProperties = 200974;
        public const int CaseHistory = 200975;
    }

    /// <summary>
    /// Text ids that the one-to-many list's menu names, for Local.GetText; as with LocalTextID, ids that no shipped text has.
    /// </summary>
    public enum LocTextId
    {
        LI_LISTVIEW_IMPORTNEW_TXT = 200980,
    }

    /// <summary>
    /// Text ids that the workflow instance commands name, for Local.GetText; as with LocalTextID, ids that no shipped text has.
    /// </summary>
    public enum LocalisationCode
    {
        SHOW_HISTORY_MENU = 200981,
        TERMINATE_WORKFLOW_INSTANCE_MENU = 200982,
    }
}
