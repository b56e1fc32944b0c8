namespace CMS.Business.Localisation
{
    /// <summary>
    /// Text ids that the contact views name, for Local.GetText. Their ids were not shipped, so these
    /// are ids that no shipped text has (GetText gives an empty string for them).
    /// </summary>
    public enum LocalisationMap
    {
        DA_CLIENT_REFERENCE_LOC_eval = 200952
    }
}
