using System;
using System.Collections.Generic;
using CMS.Business.Brief;
using System.Text;

namespace CMS
{
    /// <summary>
    /// To be able to save this class as JSON, fields inside have to be accessible
    /// Do not change field types or names, there are data dependencies!
    /// </summary>
    public class BriefTOCTemplate
    {
        /// <summary>
        /// Turns a 1-based index into a letter label. Past the end of ALPHABET the same letter
        /// repeats instead of moving on: with an alphabet of length N, index 1 gives the first
        /// letter and N+1 gives it twice. The index must be 1 or more, because 0 would make the
        /// modulo negative.
        /// </summary>
        public static string ToLetter(int index)
        {
            index--; //indexed from 0
            int alphabetIndex = (index) % TableOfContentsAlphabeticalFormat.ALPHABET.Length;
            int additions = (index) / TableOfContentsAlphabeticalFormat.ALPHABET.Length;

            StringBuilder stringBuilder = new StringBuilder();
            for (int index2 = 0; index2 <= additions; index2++)
                stringBuilder.Append(char.ToUpper(TableOfContentsAlphabeticalFormat.ALPHABET[alphabetIndex]));

            return stringBuilder.ToString();
        }
        /// <summary>
        /// These are the placeholder tags a table of contents template can contain.
        /// Heading.Substitutes and BriefDocument.Substitutes supply values for these same strings.
        /// </summary>
        public static List<string> Fields = new List<string>()
        {
            "<HeadingName>",
            "<HeadingNumber>",
            "<HeadingLetter>",
            "<DocumentDate>",
            "<DocumentTitle>",
            "<DocumentID>",
            "<DocumentNumber>",
            "<DocumentLetter>",
            "<DocumentPage>",
            "<DocumentPageStart>",
            "<DocumentPageEnd>",
            "<DocumentPageCount>",
            "<DocumentHeadingNumber>",
            "<DocumentHeadingPage>",
            "<DocumentHeadingPageStart>",
            "<DocumentHeadingPageEnd>"
        };
    }

    /// <summary>
    /// To be able to save this class as JSON, fields inside have to be accessible
    /// Do not change field types or names, there are data dependencies!
    /// </summary>
    public class Heading
    {
        /// <summary>
        /// A new dictionary is built on every read, so changes made to the result are not kept in
        /// the heading.
        /// </summary>
        public Dictionary<string, string> Substitutes
        {
            get
            {
                return new Dictionary<string, string>()
                {
                    {"<HeadingName>",headingName},
                    {"<HeadingNumber>" ,headingNumber},
                    {"<HeadingLetter>" ,headingLetter}
                };
            }
        }
        public string headingName = string.Empty;
        public string headingNumber = string.Empty;
        public string headingLetter = string.Empty;
        public Heading() { }

        public Heading(string name, string number, string letter)
        {
            headingName = name;
            headingNumber = number;
            headingLetter = letter;
        }
    }

    /// <summary>
    /// To be able to save this class as JSON, fields inside have to be accessible
    /// Do not change field types or names, there are data dependencies!
    /// </summary>
    public class BriefBookmark
    {
        /// <summary>
        /// The bookmark name defaults to empty rather than null.
        /// </summary>
        public BriefBookmark(int page)
        {
                Page = page;
                Name = string.Empty;
        }

        public BriefBookmark(int page, string name)
        {
                Page = page;
                Name = name;
        }

        public string Name { set; get; }
        public int Page { set; get; }
    }
}
