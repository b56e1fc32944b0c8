#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using CMS.Business.Tag.Language.Interpreters;
using CMS.Business.Doc;
using CMS.Config;
using CMS.Business.Util;
using AsposeWords = Aspose.Words;

#endregion

namespace CMS.Business.Tag.Language
{
    /// <summary>
    /// This class consists of methods for performing operations on Choice tags
    /// </summary>
    public class ChoiceTagHelper
    {
        private static string VariableQuestion = "question";
        /// <summary>
        /// this method checks if the tag is associated with question
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public static bool IsQuestion(ChoiceTag tag)
        {
            if (tag == null) { return false; }

            // Matches a colon followed by the word question anywhere in the name, with any spaces
            // around the colon and in any case; a null tag counts as not a question.
            if (new Regex(string.Format(@" *: *{0}", VariableQuestion), RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Match(tag.Name).Success)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This function takes in tag as a parameter 
        /// </summary>
        /// <param name="tag">
        /// ChoiceTag
        /// </param>
        /// <returns>
        /// Variable
        /// </returns>
        public static string GetVariable(ChoiceTag tag)
        {
            return TagHelper.GetVariable(tag.Name);
        }

        /// <summary>
        /// This method performs validation on choice tags
        /// </summary>
        /// <param name="tag"></param>
        public static void Validate(ref ChoiceTag tag, ITagDocument tagDocument)
        {
            List<ITag
                > tags = new List<ITag>();
            ITag otherwise = null;
            // Every child of a choice is expected to be a WhenTag; any other kind would throw an
            // invalid cast here.
            foreach (WhenTag whenTag in tag.Tags)
            {
                // There shouldn't be more then 1 otherwise tags per choice group
                if (WhenTagHelper.IsOtherwise(whenTag))
                {
                    // Only the first otherwise tag is kept; any later otherwise tags are dropped
                    // from the rebuilt list.
                    if (otherwise == null)
                    {
                        otherwise = whenTag;
                    }
                }
                else
                {
                    tags.Add(whenTag);
                }

                if (whenTag.DataEx != null)
                {
                    // Only tags that already carry extra data get it converted to bytes; tags with
                    // null DataEx stay null.
                    whenTag.DataEx = TagHelper.DataExToBytes(whenTag, tagDocument);
                }
            }

            // Have every otherwise tag as last tag
            if (otherwise != null)
            {
                tags.Add(otherwise);
            }

            // Replaces the children so that plain when tags keep their order and the single
            // otherwise tag, if any, comes last.
            tag.Tags = tags;
        }

        /// <summary>
        /// Determines if tag is Letterhead tag
        /// </summary>
        /// <param name="tag">tag to check</param>
        /// <returns>true if the tag is a letter head else false</returns>
        public static bool IsLetterheadTag(ITag tag)
        {
            return LetterheadTag(tag) != null;
        }

        /// <summary>
        /// Returns the letterhead tag of the parent
        /// </summary>
        /// <param name="tag">tag to check</param>
        /// <returns>parent if the tag is a letter head else null</returns>
        public static ITag LetterheadTag(ITag tag)
        {
            // Only choice tags whose decision has been made can yield a letterhead; the first
            // letterhead tag under the decision wins.
            if (tag.Profile != TagProfile.Choice)
            {
                return null;
            }

            ChoiceTag choiceTag = tag as ChoiceTag;

            // No decision made yet
            if (choiceTag == null || choiceTag.Decision == null)
            {
                return null;
            }

            foreach (ITag decedingTag in choiceTag.Decision.Tags)
            {
                if (PrimitiveTagHelper.IsLetterheadTag(decedingTag))
                {
                    return decedingTag;
                }
            }
            return null;
        }

        /// <summary>
        /// Method to get the choice unique data
        /// </summary>
        /// <param name="choice">
        /// Choice tag whose unique data need to be gathered
        /// </param>
        /// <returns>
        /// string containing the unique data of the choice tag
        /// </returns>
        public static string GetUniqueData(ChoiceTag choice, IDocumentInfo documentInfo)
        {
            // An empty document info stands in for a part of its parent, so the parent's ID is
            // used to keep the key stable across those parts.
            StringBuilder uniqueData = new StringBuilder(Convert.ToString(documentInfo is EmptyDocumentInfo ? ((EmptyDocumentInfo)documentInfo).Parent.ID : documentInfo.ID));
            uniqueData.Append(choice.Data);
            foreach (WhenTag tag in choice.Tags)
            {
                uniqueData.Append(tag.Name);
                uniqueData.Append(tag.Data);
                ITagEx tagEx = tag;
                if (tagEx != null)
                {
                    InterpretationDataEx ide = tagEx.DataEx as InterpretationDataEx;
                    // This block is empty, so font information never reaches the unique data.
                    if (ide != null && ide.fonts != null && ide.fonts.Count > 0)
                    {
                        // The only way to deal with false positives is to remove the font
                        // information alltogether.
                    }
                }
            }

            // Strip off weird unicode, control and symbol chars
            // from the unique data
            StringBuilder sb = new StringBuilder();
            string ud = uniqueData.ToString();
            // Keeps only letters, digits and plain spaces; for example "a-b: 1" becomes "ab 1".
            // Different inputs can therefore give the same key.
            for (int i = 0; i < ud.Length; i++)
            {
                char c = ud[i];
                if (char.IsLetterOrDigit(c) || c == ' ')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

    }
}
