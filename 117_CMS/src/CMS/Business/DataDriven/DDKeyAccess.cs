namespace CMS.Business.DataDriven
{
    /// <summary>
    /// The kinds of access to a data-driven model's records; upper-cased, a member's name is the
    /// permission key the role checks ask for.
    /// </summary>
    public enum DDKeyAccess
    {
        Create,
        Update,
        Delete
    }
}
