namespace LANBEREX.Accounting.Interface.Security
{
    /// <summary>
    /// The values the permissions' IsSubsetOf checks AND together (one failed check gives 0).
    /// </summary>
    public enum BooleanCheck
    {
        False = 0,
        True = 1
    }
}
