/*
 * Singleton converter between PrecedentActivityRequestData and one delimited string. Serialize
 * writes the precedent ids joined by ':' and then each later field after its own marker: '-'
 * status, '?' mandatory, '¿' hint, '<' checked out, '>' open, '"' save as email, '|' merge as one.
 * Deserialize reads every field independently through Extract, which returns the text between a
 * start marker and the next end marker.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class ActivityRequestDataPrecedentFactory : IActivityRequestDataFactory
    {
        private static ActivityRequestDataPrecedentFactory instance = new ActivityRequestDataPrecedentFactory();
        public static ActivityRequestDataPrecedentFactory Instance
        {
            get { return instance; }
        }

        private const string dataformat = "{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}{13}{14}";
        private const char precedentseparator = ':';
        private const char statusseparator = '-';
        private const char createallseparator = '?';
        private const char hintseparator = '¿';
        private const char checkedoutseparator = '<';
        private const char openseparator = '>';
        private const char saveasemailseparator = '\"';
        private const char mergeasoneseparator = '|';
        /// <summary>
        /// Serialize never writes this character; Extract treats it as meaning the start or end of
        /// the string.
        /// </summary>
        private const char noseparator = '~';
        private ActivityRequestDataPrecedentFactory()
        {
        }

        public object Deserialize(string data)
        {
            PrecedentActivityRequestData d = new PrecedentActivityRequestData();
            d.PrecedentIds = PrecedentIDs(data);
            d.Status = Status(data);
            d.Mandatory = Mandatory(data);
            d.Hint = Hint(data);
            d.CheckedOut = CheckedOut(data);
            d.Open = Open(data);
            d.SaveAsEmail = SaveAsEmail(data);
            d.MergeAsOne = MergeAsOne(data);
            return d;
        }

        public string Serialize(object data)
        {
            PrecedentActivityRequestData d = data as PrecedentActivityRequestData;
            if (d == null)
            {
                return string.Empty;
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                foreach (int i in d.PrecedentIds)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(precedentseparator);
                    }
                    sb.Append(i);
                }

                // Booleans print as "True" or "False". For example ids 3 and 5, status 2,
                // mandatory true, hint "h", checked out true, open false, save as email false and
                // merge as one true give 3:5-2?True¿h<True>False"False|True.
                return string.Format(ActivityRequestDataPrecedentFactory.dataformat, sb.ToString(), statusseparator, d.Status,
                                     createallseparator, d.Mandatory, hintseparator, d.Hint, checkedoutseparator, d.CheckedOut,
                                     openseparator, d.Open, saveasemailseparator, d.SaveAsEmail, mergeasoneseparator, d.MergeAsOne);
            }
        }

        /// <summary>
        /// Reads from the start of the string up to the first '-'; non-integer parts and repeated
        /// ids are dropped, and first-seen order is kept.
        /// </summary>
        private List<int> PrecedentIDs(string data)
        {
            List<int> r = new List<int>();
            if (string.IsNullOrWhiteSpace(data))
            {
                return r;
            }
            string[] list = Extract(noseparator, statusseparator, data).Split(precedentseparator);
            foreach (string i in list)
            {
                int id = -1;
                if (int.TryParse(i, out id) && !r.Contains(id))
                {
                    r.Add(id);
                }

            }

            return r;
        }

        private int Status(string data)
        {
            if (string.IsNullOrWhiteSpace(data))
            {
                return -1;
            }
            int r = -1;
            // int.TryParse sets r to 0 when it fails, so a non-blank string without a readable
            // status gives 0, while blank data gives -1.
            int.TryParse(Extract(statusseparator, createallseparator, data), out r);
            return r;
        }

        private bool Mandatory(string data)
        {
            if (string.IsNullOrWhiteSpace(data))
            {
                return false;
            }
            // Any text other than "false", in any letter case, counts as true, including an empty
            // section.
            return string.Compare(bool.FalseString, Extract(createallseparator, hintseparator, data), true) == 0 ? false : true;
        }

        private string Hint(string data)
        {
            if (string.IsNullOrWhiteSpace(data))
            {
                return string.Empty;
            }
            return Extract(hintseparator, checkedoutseparator, data);
        }

        private bool CheckedOut(string data)
        {
            if (string.IsNullOrWhiteSpace(data))
            {
                return true;
            }
            // Same rule as Mandatory: a missing '<' section yields true, matching the default for
            // blank data.
            return string.Compare(bool.FalseString, Extract(checkedoutseparator, openseparator, data), true) == 0 ? false : true;
        }

        private bool Open(string data)
        {
            if (string.IsNullOrWhiteSpace(data))
            {
                return true;
            }
            string result = Extract(openseparator, saveasemailseparator, data);
            // Unlike CheckedOut, an empty section yields false here, so a non-blank string without
            // a '>' section reads as not open while blank data reads as open; SaveAsEmail and
            // MergeAsOne follow the same rule.
            if (string.IsNullOrWhiteSpace(result))
            {
                return false;
            }
            return string.Compare(bool.FalseString, result, true) == 0 ? false : true;
        }

        private bool SaveAsEmail(string data)
        {
            if (string.IsNullOrWhiteSpace(data))
            {
                return true;
            }
            string result = Extract(saveasemailseparator, mergeasoneseparator, data);
            if (string.IsNullOrWhiteSpace(result))
            {
                return false;
            }
            return string.Compare(bool.FalseString, result, true) == 0 ? false : true;
        }

        private bool MergeAsOne(string data)
        {
            if (string.IsNullOrWhiteSpace(data))
            {
                return true;
            }
            string result = Extract(mergeasoneseparator, noseparator, data);
            if (string.IsNullOrWhiteSpace(result))
            {
                return false;
            }
            return string.Compare(bool.FalseString, result, true) == 0 ? false : true;
        }

        /// <summary>
        /// Worked case: Extract('-', '?', "3:5-2?True") finds '-' at 3, starts at 4, finds '?' at 5
        /// and returns "2". A missing begin marker gives an empty string, and a missing end marker
        /// runs to the end of the text. The begin marker is the first occurrence in the whole
        /// string, so a hint holding a later marker such as '&lt;' cuts the hint short.
        /// </summary>
        public string Extract(char begin, char end, string text)
        {
            int startIndex = begin == noseparator ? 0 : text.IndexOf(begin);
            if (startIndex == -1) { return string.Empty; }
            startIndex = begin == noseparator ? startIndex : startIndex + 1;
            int endIndex = end == noseparator ? text.Length : text.IndexOf(end, startIndex);
            endIndex = endIndex == -1 ? text.Length : endIndex;
            return text.Substring(startIndex, endIndex - startIndex);
        }
    }
}
