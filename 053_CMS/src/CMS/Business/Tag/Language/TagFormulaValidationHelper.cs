/*
 * Checks whether a tag formula string is well formed by reducing it step by step. Each recognized
 * comparison or tag list is replaced with a placeholder word, and spaces are dropped. Placeholder
 * arguments and function-style operations around placeholders are then stripped or collapsed. The
 * regex fields are composed once from smaller pattern pieces, and Process applies the tag list
 * first and the operation list afterwards. The formula counts as valid only when the reduction
 * leaves an empty string.
 */
using CMS.Config;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace CMS.Business.Tag.Language
{
   public class TagFormulaValidationHelper
    {
       /// <summary>
       /// Placeholder written in place of each reduced sub-expression; the operation patterns embed
       /// it literally, so a reduced comparison can then act as an operation argument or operand.
       /// </summary>
       private static string marker = "marker";
       private static string numericexpression = @"([0-9.]+)";
       /// <summary>
       /// Text literal: an opening and closing delimiter from SpecialTagConstants.DOUBLEQUOTESTRING
       /// with no delimiter inside; unlike a tag below, the content may be empty.
       /// </summary>
       private static string textexpression = string.Format(@"([{0}][^{0}]*[{0}])", SpecialTagConstants.DOUBLEQUOTESTRING);
       private static string boolexpression = @"(true|false)";
       private static string tagexpression = string.Format(@"([{0}][^{0}]+[{0}])", SpecialTagConstants.SINGLEQUOTESTRING);

       /// <summary>
       /// A word of letters, optional spaces and '(' wrapped around an already reduced argument,
       /// e.g. sum(marker).
       /// </summary>
       private static string operationexpression = string.Format(@"([a-z]+ *\(){0}\)", marker);
       private static string operationexpression2 = string.Format(@"{0},", operationexpression);
       /// <summary>
       /// A placeholder followed by a comma, i.e. a non-final argument; deleting these turns
       /// f(marker,marker) into f(marker).
       /// </summary>
       private static string nestedoperationexpression = string.Format(@"{0} *,", marker);

       private static string tagtotagexpression = string.Format(@"{0} *(>=|<=|<>|=|<|>|contains) *{0}", tagexpression);
       /// <summary>
       /// Two or more tags separated by commas, reduced to a single placeholder just like a
       /// comparison.
       /// </summary>
       private static string taglistexpression = string.Format(@"([{0}][^{0}]+[{0}] *, *)+([{0}][^{0}]+[{0}])+", SpecialTagConstants.SINGLEQUOTESTRING);
       private static string tagtonumericexpression = string.Format(@"{0} *(>=|<=|<>|=|<|>|contains) *{1}", tagexpression, numericexpression);
       private static string tagtotextexpression = string.Format(@"{0} *(>=|<=|<>|=|<|>|contains) *{1}", tagexpression, textexpression);
       private static string tagtoboolexpression = string.Format(@"{0} *(>=|<=|<>|=|<|>|contains) *{1}", tagexpression, boolexpression);

       private static string textotagexpression = string.Format(@"{0} *(>=|<=|<>|=|<|>|contains) *{1}", textexpression, tagexpression);
       private static string numerictotagexpression = string.Format(@"{0} *(>=|<=|<>|=|<|>|contains) *{1}", numericexpression, tagexpression);
       private static string booltotagexpression = string.Format(@"{0} *(>=|<=|<>|=|<|>|contains) *{1}", boolexpression, tagexpression);

       private static string operationtooperationexpression = string.Format(@"{0} *(>=|<=|<>|=|<|>|contains) *{0}", operationexpression);
       private static string operationtomarkerexpression = string.Format(@"{0} *(>=|<=|<>|=|<|>|contains) *{1}", operationexpression, marker);
       private static string markertooperationexpression = string.Format(@"{0} *(>=|<=|<>|=|<|>|contains) *{1}", marker, operationexpression);

       private static string operationtotextexpression = string.Format(@"{0} *(>=|<=|<>|=|<|>|contains) *{1}", operationexpression, textexpression);
       private static string operationtonumericexpression = string.Format(@"{0} *(>=|<=|<>|=|<|>|contains) *{1}", operationexpression, numericexpression);
       private static string operationtoboolexpression = string.Format(@"{0} *(>=|<=|<>|=|<|>|contains) *{1}", operationexpression, boolexpression);

       private static string texttooperationexpression = string.Format(@"{0} *(>=|<=|<>|=|<|>|contains) *{1}", textexpression, operationexpression);
       private static string numerictooperationexpression = string.Format(@"{0} *(>=|<=|<>|=|<|>|contains) *{1}", numericexpression, operationexpression);
       private static string booltooperationexpression = string.Format(@"{0} *(>=|<=|<>|=|<|>|contains) *{1}", boolexpression, operationexpression);

       /// <summary>
       /// Applied in this order, each on the output of the previous one, so a later pattern sees
       /// placeholders already inserted by earlier ones.
       /// </summary>
       private static List<string> tagexpressions = new List<string>()
       {
           tagtotagexpression,
           tagtonumericexpression,
           tagtotextexpression,
           textotagexpression,
           numerictotagexpression,
           tagtoboolexpression,
           booltotagexpression,
           taglistexpression,
       };

       /// <summary>
       /// Comparisons with a reduced operation on at least one side; the marker variants let an
       /// operation be compared with an already reduced comparison.
       /// </summary>
       private static List<string> operationexpressions = new List<string>()
       {
           operationtooperationexpression,
           operationtomarkerexpression,
           markertooperationexpression,
           operationtotextexpression,
           operationtonumericexpression,
           operationtoboolexpression,
           texttooperationexpression,
           numerictooperationexpression,
           booltooperationexpression,
       };


       public static bool Process(string value)
       {
           // Null is invalid, while an empty string passes the checks below and yields true.
           if (value == null)
           {
               return false;
           }
        
           foreach (string item in tagexpressions)
           {
               // A match that runs longer than CMSConfigurationSettings.RegexTimeout throws
               // RegexMatchTimeoutException, which Process does not catch.
               value = new Regex(item, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Replace(value, marker);
           }

           // Spaces are removed only after the tag stage, so the later patterns meet no spaces
           // even though they allow them.
           value = value.Replace(" ", string.Empty);
           // Formulas made only of comparisons stop here; e.g. 'a' = 1 becomes marker and leaves
           // nothing once marker is removed.
           if (string.IsNullOrEmpty(value.Replace(marker, string.Empty)))
           {
               return true;
           }

           // Example: sum('a' = 1, 'b' = 2) > 3 has become sum(marker,marker)>3 and now turns into
           // sum(marker)>3.
           value = new Regex(nestedoperationexpression, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Replace(value, string.Empty);
           foreach (string item in operationexpressions)
           {
               foreach (var itemValue in new Regex(item, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Matches(value))
               {
                   // Matches come from the value as it was before this loop, and Replace swaps
                   // every occurrence. A match equal to the whole remaining value is deleted;
                   // otherwise it shrinks to a placeholder for the outer expression. In the
                   // example, sum(marker)>3 matches operationtonumericexpression, equals the whole
                   // value and becomes empty.
                   value = value.Replace(itemValue.ToString(), string.Compare(itemValue.ToString(), value) == 0 ? string.Empty : marker);
               }
           }

           // Removes operations used as non-final arguments, then any remaining comparisons and
           // bare operations; what is left is text that no pattern explains.
           value = new Regex(operationexpression2, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Replace(value, string.Empty);
           foreach (string item in operationexpressions)
           {
               value = new Regex(item, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Replace(value, string.Empty);
           }
           value = new Regex(operationexpression, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Replace(value, string.Empty);

           // True only if every character was consumed by some reduction step.
           return string.IsNullOrEmpty(value);
       }
   }
}
