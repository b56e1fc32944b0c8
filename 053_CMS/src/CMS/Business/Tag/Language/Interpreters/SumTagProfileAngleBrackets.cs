/*
 * Finds sum, text, sumdate, sumbool and sumtext tags written in angle brackets. It turns each one
 * into a SumTag with its formatting, alias and quote-bracket sub-tags. Comparison signs inside
 * if(...) would end the lazy tag pattern at the first '>', so FixIfs first swaps them for word
 * tokens. After matching, FixIfs swaps them back. Any exception is logged, and the tags collected
 * so far are returned.
 */
using CMS.Business.Util;
using CMS.Config;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace CMS.Business.Tag.Language.Interpreters
{
   public class SumTagProfileAngleBrackets : IPrimitiveTagInterpreterProfile
   {
      private static readonly string EXPRESSION = "<:? *(sum|text|sumdate|sumbool|sumtext) +.*?>";
      private static readonly string IF_EXPRESSION = @"if\(.*?,";


      private static readonly string LESS_THAN = "<";
      private static readonly string LESS_THAN_VERBOSE = "_lessthan";
      private static readonly string LESS_THAN_OR_EQUALS = "<=";
      private static readonly string LESS_THAN_OR_EQUALS_VERBOSE = "_lessthanorequals";
      private static readonly string GREATER_THAN = ">";
      private static readonly string GREATER_THAN_VERBOSE = "_greaterthan";
      private static readonly string GREATER_THAN_OR_EQUALS = ">=";
      private static readonly string GREATER_THAN_OR_EQUALS_VERBOSE = "_greaterthanorequals";
      private static readonly string EQUALS = "=";
      private static readonly string EQUALS_VERBOSE = "_equals";
      private static readonly string NOT_EQUALS = "<>";
      private static readonly string NOT_EQUALS_VERBOSE = "_notequals";



      /// <summary>
      /// The two-character operators are added before the single ones because the replace loop
      /// walks Keys in that order. This way '&lt;=' becomes '_lessthanorequals' and not
      /// '_lessthan='. The same order restores the longer words first.
      /// </summary>
      private Dictionary<string, string> ifFixes = new Dictionary<string, string>();

      public SumTagProfileAngleBrackets()
      {
         ifFixes.Add(NOT_EQUALS, NOT_EQUALS_VERBOSE);
         ifFixes.Add(LESS_THAN_OR_EQUALS, LESS_THAN_OR_EQUALS_VERBOSE);
         ifFixes.Add(GREATER_THAN_OR_EQUALS, GREATER_THAN_OR_EQUALS_VERBOSE);
         ifFixes.Add(LESS_THAN, LESS_THAN_VERBOSE);
         ifFixes.Add(GREATER_THAN, GREATER_THAN_VERBOSE);
         ifFixes.Add(EQUALS, EQUALS_VERBOSE);
      }
      public List<ITag> Interpret(string data)
      {
         List<ITag> tags = new List<ITag>();
         try
         {
            MatchCollection mc = null;


            Regex ex = new Regex(EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
            mc = ex.Matches(data);

            // A first match without protection acts as a cheap test. Input with no tag comes back
            // as an empty list, and nothing is rewritten.
            if (mc == null || mc.Count == 0)
            {
               return tags;
            }

            // Example: '<sum x=if(a>b,1,0)>' would match only as far as 'a>'. After protection,
            // 'if(a_greaterthanb,' lets the whole tag match.
            FixIfs(ref data, true);

            mc = ex.Matches(data);

            foreach (Match match in mc)
            {
               string ruleStatementBase = match.Value;

               //first get the format
               //============================
               string format = new Regex(SpecialTagConstants.FORMAT_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(ruleStatementBase).Value.Trim();
               if (!String.IsNullOrEmpty(format))
               {
                  ruleStatementBase = ruleStatementBase.Replace(format, String.Empty).Trim();
               }

               //maybe there is an alias
               //========================
               string alias = new Regex(SpecialTagConstants.ALIAS_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(ruleStatementBase).Value.Trim();
               if (!String.IsNullOrEmpty(alias))
               {
                  ruleStatementBase = ruleStatementBase.Replace(alias, String.Empty).Trim();
                  // Drops the first six characters and the last one, so only the inner value of
                  // the matched alias text is kept.
                  alias = alias.Substring(6, alias.Length - 7);
               }


               //all that is left is the rule statement
               //=========================================

               SumTag sumTag = new SumTag(ruleStatementBase, match.Value);

               // Tags whose rule statement gives a blank name are skipped, along with their
               // sub-tags.
               if (String.IsNullOrEmpty(sumTag.Name.Trim()))
               {
                  continue;
               }
               PrimitiveTagProfileQuoteBrackets quoteBracketProfile = new PrimitiveTagProfileQuoteBrackets();
               // The sub-tags are read from the equation while it is still in its protected form.
               List<ITag> subTags = quoteBracketProfile.Interpret(sumTag.Equation);

               // The operators are restored in both the statement and the raw text. The SumTag is
               // then rebuilt so that its stored text shows the original signs.
               FixIfs(ref ruleStatementBase, false);

               string rawTag = match.Value;
               FixIfs(ref rawTag, false);
               sumTag = new SumTag(ruleStatementBase, rawTag);
               sumTag.Formatting = format;
               sumTag.Alias = alias;
               sumTag.Tags.AddRange(subTags);
               tags.Add(sumTag);

               // Sub-tags appear twice: nested under the sum tag, and flat in the result list.
               tags.AddRange(subTags);
            }
         }
         catch (Exception ex)
         {
            CMSLogger.Logger.Error(string.Format("While Interpreting expression '{0}' on data ='{1}'", EXPRESSION, data), ex);
         }
         return tags;
      }

      /// <summary>
      /// Rewrites only the text from 'if(' up to the next comma. When protect is true, each sign
      /// becomes its word; when false, each word becomes its sign again.
      /// </summary>
      private void FixIfs(ref string data, bool protect)
      {
         Regex ifEx = new Regex(IF_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
         MatchCollection mcIf = ifEx.Matches(data);

         foreach (Match matchIf in mcIf)
         {
            string replacement = matchIf.Value;
            foreach (string sign in ifFixes.Keys)
            {
               if (protect)
               {
                  replacement = replacement.Replace(sign, ifFixes[sign]);
               }
               else
               {
                  replacement = replacement.Replace(ifFixes[sign], sign);
               }
            }
            // Replace changes every occurrence of the matched text, including copies outside the
            // current if.
            data = data.Replace(matchIf.Value, replacement);
         }
      }
   }
}
