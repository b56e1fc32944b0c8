namespace LANBEREX.Accounting.Interface.DataTypes
{
    /// <summary>
    /// Represents the currency rounding kind.
    /// </summary>
    public enum CurrencyRoundingKind
    {
        /// <summary>
        /// Away from zero.
        /// </summary>
        AwayFromZero,

        /// <summary>
        /// Swiss.
        /// </summary>
        Swiss,

        /// <summary>
        /// Argentinian.
        /// </summary>
        Argentinian

    }
}
