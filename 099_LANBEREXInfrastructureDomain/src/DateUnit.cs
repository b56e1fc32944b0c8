namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// The unit of an account's duration (Account.DurationUnit), in the order the account screen
    /// offers them.
    /// </summary>
    public enum DateUnit : short
    {
        Days = 0,
        Months = 1,
        Years = 2
    }
}
