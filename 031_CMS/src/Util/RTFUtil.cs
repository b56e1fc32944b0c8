/*
 * Holds RTF text constants, such as a blank one-paragraph document, and builds font-size control
 * words.
 */
namespace CMS.Util
{
    public class RTFUtil
    {
        public const string RTF_NEWLINE = "/";

        public const string EMPTY = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang6153{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft Sans Serif;}}\\viewkind4\\uc1\\pard\\f0\\fs18\\par }";

        /// <summary>
        /// BuildPaddedFont(18) returns ' \fs18'; RTF counts \fs sizes in half-points, so that means
        /// 9 point.
        /// </summary>
        public static string BuildPaddedFont(int size)
        {
            return " \\fs" + size.ToString();
        }
    }
}
