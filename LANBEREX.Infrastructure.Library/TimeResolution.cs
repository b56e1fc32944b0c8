namespace LANBEREX.Infrastructure.Library
{
    /// <summary>
    /// How finely report figures are broken down over time (report criteria).
    /// </summary>
    public enum TimeResolution
    {
        None,
        Day,
        Months,
        Invoice,
        Value
    }
}
