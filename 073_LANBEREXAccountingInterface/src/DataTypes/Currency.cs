namespace LANBEREX.Accounting.Interface.DataTypes
{
    /// <summary>
    /// A currency a payment can be made in: its ISO 4217 code and its English name.
    /// </summary>
    public class Currency
    {
        public string CurrencyCode { get; set; }

        public string EnglishName { get; set; }
    }
}
