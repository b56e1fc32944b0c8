using System.IO;
using System.Text;

namespace CMS.Business.RTF.Word
{
    /// <summary>The page sizes of a WordDocument, in twips (1/1440 inch).</summary>
    public enum WordDocumentFormat
    {
        Letter_8_5x11
    }

    /// <summary>
    /// A plain-text document written as RTF (which Word opens): the text in one fixed-width font,
    /// each "\n" a new paragraph.
    /// </summary>
    public class WordDocument
    {
        private readonly StringBuilder body = new StringBuilder();
        private readonly int pageWidth;
        private readonly int pageHeight;

        public WordDocument(WordDocumentFormat format)
        {
            // Letter_8_5x11: 8.5 x 11 inches
            pageWidth = 12240;
            pageHeight = 15840;
        }

        public void Write(string text)
        {
            foreach (char c in text ?? string.Empty)
            {
                if (c == '\\' || c == '{' || c == '}')
                    body.Append('\\').Append(c);
                else if (c == '\n')
                    body.Append("\\par\r\n");
                else if (c == '\r')
                    continue;
                else if (c == '\t')
                    body.Append("\\tab ");
                else if (c > 127)
                    body.Append("\\u").Append((int)(short)c).Append('?');
                else
                    body.Append(c);
            }
        }

        public void WriteLine(string text)
        {
            Write(text);
            Write("\n");
        }

        public void SaveToFile(string filename)
        {
            string rtf = "{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0\\fmodern Courier New;}}\\paperw" + pageWidth + "\\paperh" + pageHeight
                + "\\margl1440\\margr1440\\margt1440\\margb1440\r\n\\f0\\fs20 " + body + "\r\n}";
            File.WriteAllText(filename, rtf, Encoding.ASCII);
        }
    }
}
