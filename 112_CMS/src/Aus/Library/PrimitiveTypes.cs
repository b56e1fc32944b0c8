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
        DateTime
    }
}
