#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using CMS.Business.Tag.Language.Interpreters;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Util;
using CMS.Config;
using CMS.DataDriven;
using AsposeWords = Aspose.Words;

#endregion

namespace CMS.Business.Tag.Language
{
    /// <summary>
    /// Libary of function useful for operation with if tags
    /// </summary>
    public class IfTagHelper
    {
        /// <summary>
        /// Regular expression to get the variable out of the if tag
        /// </summary>
        public static readonly string VARIABLE_LEFT_FORMAT = "([{0}]?([a-z0-9])+[{0}]?) *(>=|<=|<>|=|<|>| contains )";

        /// <summary>
        /// Regular expression to get the variable right of the if tag
        /// </summary>
        public static readonly string VARIABLE_RIGHT_FORMAT = "(>=|<=|<>|=|<|>| contains ) *[a-z0-9]([a-z0-9])*";

        /// <summary>
        /// Combined regular expression to get the variables formats
        /// </summary>
        public static readonly string VARIABLE_FORMAT = "[{0}]?([a-z0-9])+[{0}]?";

        /// <summary>
        /// Combined regular expression to get the variables
        /// </summary>
        public static readonly string VARIABLES_FORMAT =
        "(((AND|OR)? *\\()? *([{0}]?([a-z0-9])+[{0}]?) *(>=|<=|<>|=|<|>| contains ) *([{0}].*?[{0}]|([{0}]?[0-9a-z][{0}]?|[\\.,$-])+) *,? *)+ *([ \\)])* *\\?";

        /// <summary>
        /// Regular expression to get the expression out of the if tag
        /// </summary>
        public static readonly string EXPRESSION_FORMAT = "< *IF *{0} *([{1}].*?[{1}]|.*?) *: *(.*?) *>";
        /// <summary>
        /// Matches only the opening part of an if tag, up to and including the '?' that ends its
        /// conditions.
        /// </summary>
        private static readonly string PARAMS = "< *IF *{0}";

        /// <summary>
        /// This function gets the formula from the tag.
        /// </summary>
        /// <param name="value">string,
        /// param to check for if tag</param>
        /// <returns>string
        /// returns the if formula</returns>
        public static string GetFormula(string value, bool strip = true)
        {
            try
            {
                // The search is culture-aware and case-insensitive, so the first "if" anywhere in
                // the text is used, even inside another word.
                int start = value.IndexOf("if", StringComparison.CurrentCultureIgnoreCase);
                if (start == -1)
                    return null;

                int end = value.IndexOf("?", start + 1, StringComparison.CurrentCultureIgnoreCase);
                if (end == -1 || end < start)
                    return null;
                // A '?' preceded by a backslash is escaped, so the search moves on to the next
                // one.
                while (end != -1 && value[end - 1] == '\\')
                    end = value.IndexOf("?", end + 1, StringComparison.CurrentCultureIgnoreCase);
                if (end == -1)
                    return null;

                start += 2;

                // With strip set, the result is the text between "if" and '?'. Otherwise it is
                // everything from the start up to and including the '?'; for "<IF a=1?x>" that is
                // "<IF a=1?".
                return strip ? value.Substring(start, end - start) : value.Substring(0, end + 1);
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// This function takes in tag as a parameter and if the display parameter is true then
        /// it removes the parameters inside quotes from data an returns it
        /// </summary>
        /// <param name="tag">
        /// ITag
        /// </param>
        /// <param name="display">
        /// bool
        /// </param>
        /// <returns>
        /// string
        /// </returns>
        public static string GetFormula(ITag tag, bool display)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < SpecialTagConstants.QUOTATIONS.Length; i++)
            {
                sb.Append(SpecialTagConstants.QUOTATIONS[i]);
            }
            string list = sb.ToString();

            string variables = string.Format(VARIABLES_FORMAT, list);
            string expression = string.Format(EXPRESSION_FORMAT, variables, list);

            string pars = string.Format(PARAMS, variables);

            // This Regex.Match call passes the configured timeout, like the other regex
            // calls.
            string formula = Regex.Match(
                tag.Data,
                pars,
                RegexOptions.Singleline | RegexOptions.IgnoreCase,
                CMSConfigurationSettings.RegexTimeout).Value;

            if (string.IsNullOrEmpty(formula))
            {
                // When there is no if header, the tag name is used as the formula.
                return tag.Name;
            }

            formula = formula.Trim();
            // Drops the leading '<' and the trailing '?' together with the surrounding spaces; for
            // "< IF a=1 ?" the result is "IF a=1".
            formula = formula.Remove(0, 1);
            formula = formula.Trim();
            formula = formula.Remove(formula.Length - 1, 1);
            formula = formula.Trim();
            
            if (display){
                for (int i=0; i<SpecialTagConstants.QUOTATIONS.Length; i++){
                    formula = formula.Replace(SpecialTagConstants.QUOTATIONS[i].ToString(), string.Empty);
                }
            }

            return formula;
        }

        /// <summary>
        /// This function takes in data and gets all the variables inside it.
        /// </summary>
        /// <param name="data">
        /// string,
        /// Text from which the variable need to be retrieved</param>
        /// <returns>
        /// Dictionary>string,
        /// returns the variables as string format inside a dictionary</returns>
        public static Dictionary<string, string> GetVariables(string data)
        {
            StringBuilder sb = new StringBuilder();
            
            foreach (char c in SpecialTagConstants.SINGLEQUOTATIONS)
            {
                sb.Append(c);
            }
            // Removes any '[' followed by a single-quote character before searching for quoted
            // values.
            data = Regex.Replace(
                 data
                 , string.Format(@"(\[{0}])", sb.ToString())
                 ,""
                 , RegexOptions.IgnoreCase  | RegexOptions.Singleline
                 , CMSConfigurationSettings.RegexTimeout);
            
            Regex reg = new Regex(string.Format(@"[{0}]{1}[{0}]", sb.ToString(), SpecialTagConstants.DEFAULT_EXPRESSION_TEXT),
                RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);

            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            int i = 1;

            foreach (Match m in reg.Matches(data))
            {
                string value = m.Value;
                foreach (char c in SpecialTagConstants.SINGLEQUOTATIONS)
                {
                    if (value.StartsWith(new string(c, 1)))
                    {
                        value = value.Remove(0, 1);
                    }
                    if (value.EndsWith(new string(c, 1)))
                    {
                        value = value.Remove(value.Length - 1, 1);
                    }
                }
                // Values are keyed "1", "2" and so on, in the order they are found.
                values[i.ToString()] = value;

                i++;
            }

            return values;
        }

        /// <summary>
        /// Returns the letterhead tag of the parent
        /// </summary>
        /// <param name="tag">tag to check</param>
        /// <returns>parent if the tag is a letter head else null</returns>
        public static ITag LetterheadTag(ITag tag)
        {
            if (tag.Profile != TagProfile.If)
            {
                return null;
            }

            IfTag ifTag = tag as IfTag;

            if (ifTag == null || ifTag.DecisionTags == null)
            {
                return null;
            }

            foreach (ITag decidingTag in ifTag.DecisionTags)
            {
                if (PrimitiveTagHelper.IsLetterheadTag(decidingTag))
                {
                    return decidingTag;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a session save version of instance with all the fonts attribute
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public static IfTag Validate(IfTag tag, ITagDocument tagDocument)
        {            
            // Both branches are made into InterpretationDataEx first so the byte conversion below
            // always gets a non-null value.
            if (tag.TrueDataEx == null || !(tag.TrueDataEx is InterpretationDataEx))
            {
                tag.TrueDataEx = new InterpretationDataEx();
            }

            if (tag.FalseDataEx == null || !(tag.FalseDataEx is InterpretationDataEx))
            {
                tag.FalseDataEx = new InterpretationDataEx();
            }

            // The ID is computed before the branch data is converted, from the tag data with
            // spaces removed, so the same condition always gets the same ID.
            tag.Id = UniqueTagIdFactory.Instance.Get(GetUniqueData(tag));

            tag.TrueDataEx = TagHelper.DataExToBytes(tag.TrueDataEx as InterpretationDataEx, tagDocument);
            tag.FalseDataEx = TagHelper.DataExToBytes(tag.FalseDataEx as InterpretationDataEx, tagDocument);

            return tag;
        }

        /// <summary>
        /// Get's the unique data of a <see cref="IfTag"/>, containing no font information.
        /// </summary>
        /// <param name="ifTag">Tag to get unique data from</param>
        public static string GetUniqueData(IfTag ifTag)
        {
            try
            {
                int p = ifTag.Data.IndexOf("?");
                if (p == -1)
                {
                    return ifTag.Data;
                }

                StringBuilder b = new StringBuilder();

                bool inString = false;
                List<char> quotes = new List<char>(SpecialTagConstants.DOUBLEQUOTATIONS);
                for (int i = 0; i < p; i++)
                {
                    // A quote escaped with a backslash does not toggle the in-string state.
                    if (quotes.Contains(ifTag.Data[i]) && (i == 0 ||  ifTag.Data[i - 1] != '\\'))
                    {
                        inString = !inString;
                    }

                    // Skip spaces outside strings
                    if (!inString && ifTag.Data[i] == ' ')
                    {
                        continue;
                    }

                    b.Append(ifTag.Data[i]);
                }

                // Everything from the '?' onward is kept as written, including its spaces; for
                // example "IF a = 1 ?x" becomes "IFa=1?x".
                b.Append(ifTag.Data.Substring(p, ifTag.Data.Length - p));
                return b.ToString();
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                // On any error, the raw data is used as the unique data.
                return ifTag.Data;
            }
        }

    }

    #region EmptyDocumentInfo
    /// <summary>
    /// Document class to have a representation to use as IDocumentInfo
    /// </summary>
    public class EmptyDocumentInfo : CMS.Business.Doc.Impl.DocumentInfo
    {
        private int id;
        private ITag tag;
        private byte[] data;
        private IDocumentInfo parent;

        /// <summary>
        /// Parent
        /// </summary>
        public IDocumentInfo Parent
        {
            get { return parent; }
            set { parent = value; }
        }
        
        /// <summary>
        /// Tag
        /// </summary>
        public ITag Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        /// <summary>
        /// Data
        /// </summary>
        public byte[] Data
        {
            get { return data; }
            set { data = value; }
        }

        /// <summary>
        /// Unique string
        /// </summary>
        public string Unique
        {
            get
            {
                if (tag is IfTag)
                {
                    // The suffix is "-1" or "-0" for the if decision, or "-" plus the decision ID
                    // for a choice; it is empty otherwise.
                    return tag is IfTag ? ((IfTag)tag).Decision ? "-1" : "-0" : string.Empty;
                }
                else if (tag is ChoiceTag)
                {
                    return ((ChoiceTag)tag).Decision != null ? string.Format("-{0}", ((ChoiceTag)tag).Decision.Id) : string.Empty;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="parent"></param>
        /// <param name="tag"></param>
        /// <param name="data"></param>
        public EmptyDocumentInfo(string name, IDocumentInfo parent, ITag tag, byte[] data)
            : base(new Security.Shared.AccessControlList(new List<Security.Shared.AccessControlEntry>()), true)
        {
            this.name = name;
            this.tag = tag;
            this.data = data;

            this.parent = parent;
            // The parent is walked up past any chain of empty infos, so Parent is always a real
            // document info or null.
            while (this.parent != null && this.parent is EmptyDocumentInfo)
            {
                this.parent = (this.parent as EmptyDocumentInfo).Parent;
            }
        }

        /// <summary>
        /// FSID
        /// </summary>
        public int FSID
        {
            get { return -1; }
            set { }
        }

        /// <summary>
        /// InfoID
        /// </summary>
        public int InfoID
        {
            get { return -1; }
            set { }
        }
                
        /// <summary>
        /// FolderID
        /// </summary>
        public int FolderID
        {
            get { return -1; }
            set { }   
        }
                
        /// <summary>
        /// Created
        /// </summary>
        public DateTime Created
        {
            // No stored timestamp exists, so each read returns the current time.
            get { return DateTime.Now; }
            set { }
        }
                
        /// <summary>
        /// Modified
        /// </summary>
        public DateTime Modified      
        {
            get { return DateTime.Now; }
            set { }
        }

        /// <summary>
        /// Size
        /// </summary>
        public long Size              
        {
            get { return -1; }
            set { }
        }
                
        /// <summary>
        /// Status
        /// </summary>
        public int Status
        {
            get { return -1; }
            set { }
        }

        /// <summary>
        /// VersionTag
        /// </summary>
        public string VersionTag
        {
            get { return string.Empty; }
            set { }
        }

        /// <summary>
        /// Version
        /// </summary>
        public int Version       
        {
            get { return -1; }
        }

        /// <summary>
        /// MasterSite
        /// </summary>
        public int MasterSite  
        {
            get { return -1; }
            set { }
        }

        /// <summary>
        /// OwnerSite
        /// </summary>
        public int OwnerSite
        {
            get { return -1; }
            set { }
        }
                
        /// <summary>
        /// Owner
        /// </summary>
        public int Owner       
        {
            get { return -1; }
            set { }
        }

        /// <summary>
        /// OwnerMachine
        /// </summary>
        public string OwnerMachine
        {
            get { return string.Empty; }
            set { }
        }

        /// <summary>
        /// CreatedBy
        /// </summary>
        public int CreatedBy           
        {
            get { return -1; }
            set { }
        }

        /// <summary>
        /// LastModifiedBy
        /// </summary>
        public int LastModifiedBy
        {
            get { return -1; }
            set { }
        }

        /// <summary>
        /// AccessControlList
        /// </summary>
        public Security.Shared.AccessControlList AccessControlList
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// ModelId
        /// </summary>
        public string ModelId
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Name of the Info object
        /// </summary>
        public override string Name
        {
            get
            {
                return name;
            }
            set
            {
                this.name = value;
            }
        }

        public System.Collections.ArrayList NamingAttributes
        {
            get
            {
                return new System.Collections.ArrayList();
            }
        }
    }
    #endregion EmptyDocumentInfo
}
