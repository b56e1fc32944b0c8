/*
 * Builds a table-tag pattern from a configured type list and the quote characters. Interpret
 * returns a new empty list and never reads its input.
 */
using CMS.Config;
using System;
using System.Collections.Generic;
using System.Text;

namespace CMS.Business.Tag.Language.Interpreters
{
   public class TableTagProfileAngleBrackets
   {
      /// <summary>
      /// {0} is the configured type text and {1} is all the quote characters joined together. They
      /// form character classes, so any quote can open or close each comma-separated entry.
      /// </summary>
      public static readonly string EXPRESSION_FORMAT = "<:? *table *( *[{1}]{0}[{1}] *| *, *)+ *>";

      private string expression = String.Empty;
      public TableTagProfileAngleBrackets()
      {
         // Reads the configured setting, falling back to the default expression text.
         string types = CMSConfigurationSettings.GetConfigString("tag.anglebrackets.expression", SpecialTagConstants.DEFAULT_EXPRESSION_TEXT);
         StringBuilder sb = new StringBuilder();
         for (int i = 0; i < SpecialTagConstants.QUOTATIONS.Length; i++)
         {
            sb.Append(SpecialTagConstants.QUOTATIONS[i]);
         }
         expression = String.Format(EXPRESSION_FORMAT, types, sb.ToString());
      }
      public List<ITag> Interpret(string data)
      {
         List<ITag> tags = new List<ITag>();
         return tags;
      }
   }
}
