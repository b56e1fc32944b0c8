namespace LANBEREX.Infrastructure.Library
{
    /// <summary>
    /// Truncate for strings: the text cut to at most the given length (fixed-width file fields).
    /// </summary>
    public static class StringExtensions
    {
        public static string Truncate(this string value, int maxLength)
        {
            if (value == null || value.Length <= maxLength)
            {
                return value;
            }
            return value.Substring(0, maxLength);
        }
    }
}
