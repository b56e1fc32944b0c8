/*
 * Supplies the named-pipe name and base URI for document automation from user-scope environment
 * variables. It also flattens property sets to one string and parses that string back. A flattened
 * string is a list of name/value pairs: pairs are separated by 'µ', and name and value by 'α'.
 * ToDictionary reverses the two ToString overloads, one of which flattens a string dictionary and
 * the other a data-driven info's attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CMS.Business.DataDriven;

namespace CMS.Ui.Automation
{
    public class DocumentAutomationConstants
    {
        public static readonly string PIPEENV = "OEDocAutPipe";
        public static readonly string URIENV = "OEDocAutUri";

        /// <summary>A document search asks for this many times the results wanted, as the navigator's does.</summary>
        public const int DOCSEARCHMULTIPLIER = 5;

        public static string PIPENAME
        {
            get
            {
                // Read on each access, so a changed variable takes effect on the next call; the
                // result is null when the variable is not set for the current user.
                return System.Environment.GetEnvironmentVariable(PIPEENV, EnvironmentVariableTarget.User);
            }
        }

        public static string URI
        {
            get
            {
                return System.Environment.GetEnvironmentVariable(URIENV, EnvironmentVariableTarget.User);
            }
        }

        public static Dictionary<string, string> ToDictionary(string value)
        {
            Dictionary<string, string> properties = new Dictionary<string, string>();
            // Null, empty or whitespace input gives an empty dictionary, not null.
            if (string.IsNullOrWhiteSpace(value))
                return properties;
            foreach (string attr in value.Split(new char[] { 'µ' }))
            {
                if (string.IsNullOrWhiteSpace(attr))
                    continue;
                string[] nameValue = attr.Split(new char[] { 'α' });
                // A pair must split into exactly two parts. "aαb" gives a = b, while "a" or
                // "aαbαc" is dropped.
                if (nameValue.Length != 2)
                    continue;
                // The indexer overwrites, so when a name repeats, its last value wins.
                properties[nameValue[0]] = nameValue[1];
            }
            return properties;
        }

        public static string ToString(Dictionary<string, string> value)
        {
            StringBuilder strBuilder = new StringBuilder();
            if (value == null)
                return string.Empty;
            foreach (string key in value.Keys)
            {
                // The separator goes before every pair but the first, so {a:1, b:2} becomes
                // "aα1µbα2".
                if (strBuilder.Length != 0)
                    strBuilder.Append("µ");
                strBuilder.AppendFormat("{0}α{1}", key, value[key]);
            }
            return strBuilder.ToString();
        }

        public static string ToString(IDataDrivenInfo info)
        {
            StringBuilder strBuilder = new StringBuilder();
            if (info == null)
                return string.Empty;
            foreach (IDataDrivenAttribute attr in info.Attributes)
            {
                if (strBuilder.Length != 0)
                    strBuilder.Append("µ");
                // The name comes from EntityUtil.GetNameOrTitle. A null Value writes an empty
                // string; otherwise the attribute's own ToString is written.
                strBuilder.AppendFormat("{0}α{1}", EntityUtil.GetNameOrTitle(attr), attr.Value == null ? string.Empty : attr.ToString());
            }
            return strBuilder.ToString();
        }
    }
}
