/*
 * Singleton converter between BranchMultipleChoiceActivityRequestData and a '§'-separated string:
 * the cardinality as an integer first, then alternating option key and option text. Serialize
 * writes that layout and Deserialize reads it back.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class ActivityRequestDataBranchMultipleChoiceFactory : IActivityRequestDataFactory
    {
        private static ActivityRequestDataBranchMultipleChoiceFactory instance = new ActivityRequestDataBranchMultipleChoiceFactory();
        public static ActivityRequestDataBranchMultipleChoiceFactory Instance
        {
            get { return instance; }
        }

        private const char itemseparator = '§';

        private ActivityRequestDataBranchMultipleChoiceFactory()
        {
        }

        /// <summary>
        /// Parts after the first are read as key/text pairs, so option text must not contain '§' or
        /// the pairs shift; for example "2§1§Yes§2§No" gives OnlyOne with options 1 and 2. A null
        /// or empty string returns an empty Dictionary&lt;int, string&gt; rather than a request
        /// data object.
        /// </summary>
        public object Deserialize(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return new Dictionary<int, string>();
            }
            else
            {
                string[] parts = data.Split(itemseparator);
                BranchMultipleChoiceActivityRequestData d = new BranchMultipleChoiceActivityRequestData();
                d.Cardinality = (BranchMultipleChoiceOptions)Convert.ToInt32(parts[0]);
                for (int i = 1; i < parts.Length; i += 2)
                {
                    d.Options[Convert.ToInt32(parts[i])] = parts[i + 1];
                }
                return d;
            }
        }

        /// <summary>
        /// Null gives an empty string; any other object that is not
        /// BranchMultipleChoiceActivityRequestData is written as a fresh default, giving "1"
        /// (OneOrMore, no options).
        /// </summary>
        public string Serialize(object data)
        {
            if (data == null)
            {
                return string.Empty;
            }
            else
            {
                BranchMultipleChoiceActivityRequestData d = data as BranchMultipleChoiceActivityRequestData;
                if (d == null)
                {
                    d = new BranchMultipleChoiceActivityRequestData();
                }
                StringBuilder sb = new StringBuilder();
                sb.Append((int)d.Cardinality);
                foreach (int i in d.Options.Keys)
                {
                    sb.Append(itemseparator);
                    sb.Append(i);
                    sb.Append(itemseparator);
                    sb.Append(d.Options[i]);
                }
                return sb.ToString();
            }
        }
    }
}
