namespace CMS.Business.Booklet
{
    /// <summary>
    /// The letters of the "Alphabetical" page numbering: 0 gives "A", 25 "Z", 26 "AA", 27 "BB".
    /// </summary>
    public class TableOfContentsAlphabeticalFormat
    {
        public static string ALPHABET = "abcdefghijklmnopqrstuvwxyz";

        public static string IntToLetters(int index)
        {
            return BriefTOCTemplate.ToLetter(index + 1);
        }
    }
}
