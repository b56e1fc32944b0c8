namespace LANBEREX.SmartClient.Infrastructure.Library
{
    /// <summary>Amount helpers as the views call them.</summary>
    public static class DecimalExtensions
    {
        /// <summary>The smaller of two amounts: e.g. a balance of 120 capped by a credit of 80 gives 80.</summary>
        public static decimal Min(this decimal value, decimal other)
        {
            return value < other ? value : other;
        }
    }
}
