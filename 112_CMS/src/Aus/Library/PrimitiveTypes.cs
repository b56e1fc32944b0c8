namespace CMS.Aus.Library
{
    /// <summary>
    /// The four value kinds this library names.
    /// </summary>
    public enum PrimitiveTypes
    {
        String,
        Decimal,
        Integer,
        DateTime,
        // the names the typed text box's schema attribute gives
        MONEY = Decimal,
        INT = Integer,
        DATETIME = DateTime
    }
}
