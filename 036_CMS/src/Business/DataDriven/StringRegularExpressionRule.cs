/*
 * A validation rule that checks a string attribute against a case-insensitive regular expression
 * read from the "pattern" entry, adding the "errortext" message when the check fails. Initialise
 * must succeed before Run, because Run uses the compiled expression. After the first success,
 * later Initialise calls return true without reading their attributes. Run's result requires both
 * the base rule and the match to pass.
 */
namespace CMS.Business.DataDriven {
    using System;
    using System.Collections;
    using System.Text.RegularExpressions;
    using CMS.Config;
    using CMS.Business.Util;

    [Serializable]
    public class StringRegularExpressionRule : BasicRuleEngine 
    {
        public const        string      REGEX_PATTERN   = "pattern";
        public const        string      ERROR_TEXT      = "errortext";

        /// <summary>
        /// Used when "errortext" is missing or empty. {0} receives the model name of the checked
        /// attribute.
        /// </summary>
        private             string      errorText       = "{0} not of the correct format";
        private             Regex       regularExp      = null;
        private             bool        initialised     = false;
        
        /// <summary>
        /// Any failure leaves initialised false, so a later call with other attributes can try
        /// again. The base rule must initialise first.
        /// </summary>
        public override bool Initialise (Hashtable attributes) {
            if (initialised) return true;
            if (base.Initialise (attributes) == false)  return false;
            
            if (attributes == null || attributes.Contains (REGEX_PATTERN) == false)
            {
                CMSLogger.Logger.Error ("Regular expression pattern not set.");
                return false;
            }

            string pattern = attributes [REGEX_PATTERN] as string;
            if (string.IsNullOrEmpty (pattern))  return false;

            string tempErrorText = attributes [ERROR_TEXT] as string;

            if (string.IsNullOrEmpty (tempErrorText) == false) {
                errorText = tempErrorText;
            }

            try {
                // Compiled with the configured timeout. An invalid pattern is logged and reported
                // as failure.
                regularExp = new Regex (pattern, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
            } catch (Exception) {
				CMSLogger.Logger.Error ("Regular expression pattern is not valid - " + pattern);
				return false;
			}

            initialised = true;
            return true;
        }
        
        public override bool Run (IDataDrivenInfo info, IDataDrivenAttribute attribute, bool mandatory, ArrayList errorStrings) {
            bool  retValue = base.Run (info, attribute, mandatory, errorStrings);
            // A non-string value fails without an error text, after the base rule has already run.
            string strAttrValue = attribute.Value as string;
            if (strAttrValue == null) return false;

            // Match searches anywhere in the value. A pattern needs ^ and $ to require the whole
            // string to match. A match that runs past the timeout throws out of Run.
            Match      match = regularExp.Match (strAttrValue);

            if (match.Success == false && errorStrings != null) {
                errorStrings.Add (string.Format (errorText, attribute.Model.Name));
            }
            // For example, pattern ^\d+$ on abc, for a model named Amount, adds "Amount not of the
            // correct format" and returns false.
            return match.Success && retValue;
        }
	}
}
