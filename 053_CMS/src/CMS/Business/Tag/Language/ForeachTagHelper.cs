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
    /// This class consists of method for performing operation on foreach tags
    /// </summary>
    public class ForeachTagHelper
    {
        /// <summary>
        /// Gets the 'Where' formula of the tag
        /// </summary>
        /// <param name="tag">the tag to extract the where formula from </param>
        /// <returns>Returns the 'where' formula</returns>
        public static string GetWhereFormula(ITag tag)
        {
            // Returns the text between the first '[' and the next ']' in the where match, or an
            // empty string when there is no where clause.
            Regex reg = new Regex(SpecialTagConstants.WHERE_EXPRESSION, RegexOptions.Singleline | RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
            Match result = reg.Match(tag.Name);
            
            if(result.Success == false){
                return string.Empty;
            }

            int openingSB = result.Value.IndexOf("[");
            int closingSB = result.Value.IndexOf("]", openingSB);
            
            // Assumes the where match contains both brackets; without them Substring throws.
            return result.Value.Substring(openingSB + 1, closingSB - openingSB - 1);
        }


        /// <summary>
        /// This method extracts a list of all tags present within the specified tag text
        /// </summary>
        /// <param name="text">On which text the tags should be extracted</param>
        /// <param name="expression">The regular expression used to get tag chunks</param>
        /// <returns>Returns list of tags contained within a text</returns>
        /// <remarks>[desc]="This function can not handle nested tags"</remarks>
        public static List<string> CandidateTagText(string text, string expression)
        {
            Regex start = new Regex(expression, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
            List<int> startIndexes = new List<int>();
            foreach (Match match in start.Matches(text))
            {
                startIndexes.Add(match.Index);
            }

            List<int> endIndexes = new List<int>();
            // A closing sign right after an opening sign, or at position 0, is not counted as a
            // tag end.
            int endIndex = text.IndexOf(SpecialTagConstants.CLOSING);
            while (endIndex != -1)
            {
                if (endIndex != 0 && text[endIndex - 1] != SpecialTagConstants.OPENING[0])
                {
                    endIndexes.Add(endIndex);
                }
                endIndex = text.IndexOf(SpecialTagConstants.CLOSING, endIndex + 1);
            }

            List<string> result = new List<string>();

            // Each start is paired with the first end after it that has no other start before it.
            // Starts that are outer parts of nested tags get no pair, which is why nesting is not
            // supported.
            foreach (int start1 in startIndexes)
            {
                List<int> greaterIndexes = new List<int>();

                foreach (int start2 in startIndexes)
                {
                    if (start2 > start1)
                    {
                        greaterIndexes.Add(start2);
                    }
                }

                foreach (int end1 in endIndexes)
                {
                    if (start1 < end1)
                    {
                        bool greaterExists = false;

                        foreach (int greater in greaterIndexes)
                        {
                            if (greater < end1)
                            {
                                greaterExists = true;

                                break;
                            }
                        }

                        if (greaterExists)
                        {
                            continue;
                        }

                        result.Add(text.Substring(start1, end1 + 1 - start1));
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Determines if a tag is scoped within the specified collection
        /// </summary>
        /// <param name="tag">tag instance of the tag to determine upon</param>
        /// <param name="collection">which kind of collection to check</param>
        /// <returns>True if scoped else false</returns>
        public static bool IsScopedTag(ITag tag, string collection)
        {
            // True for names like "ItemName" (longer than "Item"), or names that begin with the
            // collection name and continue without a dot. For example, with collection "Person",
            // "PersonName" is scoped but "Person.Name" is not.
            return tag.Name.StartsWith(ITEM_TAG, StringComparison.CurrentCultureIgnoreCase) 
                && tag.Name.Length > ITEM_TAG.Length
                || 
                (
                    tag.Name.Length > collection.Length
                    && tag.Name.StartsWith(collection, StringComparison.CurrentCultureIgnoreCase)
                    && !tag.Name.StartsWith(string.Format("{0}.", collection), StringComparison.CurrentCultureIgnoreCase)
                );
        }

        /// <summary>
        /// Retrieve a collection within a specified range <br></br>
        /// <br></br>
        /// rangeText format: <br></br>
        /// - First 10 - [1;10] <br></br>
        /// - Everything after the first 7 - [7;end] <br></br>
        /// - The middle 10:  [15;25] <br></br>
        /// - The last 5:     [end - 4; end] <br></br>
        /// - The lot:        [] <br></br>
        /// <br></br>
        /// When a the end of the collection is included in the range, all collection objects
        /// that don't have an ordinal number will be visible in the final document as well
        /// </summary>
        /// <param name="rangeText">Range within the tag or an empty string</param>
        /// <param name="collectionNames">Names of the collection can be entity name or shortened version for scoped values</param>
        /// <param name="collection">Dictionary to fill with range of collection</param>
        /// <returns>Returns the collection within the specified range</returns>
        /// <remarks>End can be a numeric value as well. Start always start at 1.<remarks>
        public static Dictionary<InfoLite, TextReplacementObject> GetCollectionRange(string rangeText
            , List<string> collectionNames
            , Dictionary<InfoLite, TextReplacementObject> collection
            )
        {
            try
            {
                // A range with two comma parts is a start and an end; anything else is read as a
                // list of entries.
                string[] ranges = rangeText.Replace(" ", string.Empty).Split(',');

                List<int> rangesList = new List<int>();
                // Both ends may be formulas, with the start word replaced by 1 and the end word by
                // the collection count. For a count of 20, "end-4" becomes 16.
                if (ranges.Length == 2) // [x,y] range
                {
                    // Add the start of the range: default too the start of the range
                    rangesList.Add(Convert.ToInt32(
                        CalculationEngine.Instance.Calculate(ranges[0].
                            ToLower().Replace(SpecialTagConstants.RANGE_START, "1").Replace(SpecialTagConstants.RANGE_END, collection.Count.ToString()))));

                    // Add the end of the range
                    int i2 = Convert.ToInt32(
                        CalculationEngine.Instance.Calculate(ranges[1].
                            ToLower().Replace(SpecialTagConstants.RANGE_END, collection.Count.ToString()
                            )));
                    if (!rangesList.Contains(i2))
                    {
                        rangesList.Add(i2);
                    }
                }
                else // otherwise represented as list [a, b-c, ..., d-e, f, g-h] validation check must happen by other method
                {
                    foreach (string rangeEntry in ranges)
                    {
                        // Accepts both a hyphen and an em dash as the range separator.
                        string[] localRanges = rangeEntry.Split(new char[] { '-', '—' });

                        if (localRanges.Length == 1) // single element
                        {
                            int i3 = 1;
                            if (string.Compare(localRanges[0], SpecialTagConstants.RANGE_START, true) == 0)
                            {
                                i3 = 1;
                            }
                            else if (string.Compare(localRanges[0], SpecialTagConstants.RANGE_END, true) == 0)
                            {
                                i3 = collection.Count;
                            }
                            else
                            {
                                i3 = Convert.ToInt32(localRanges[0]);
                            }

                            if (!rangesList.Contains(i3))
                            {
                                rangesList.Add(i3);
                            }
                        }
                        else if (localRanges.Length == 2) // 2 element combined with a dash like 'a-a' | 'a-end' | 'end-a'
                        {
                            int localRangeFirstValue = string.Compare(localRanges[0], SpecialTagConstants.RANGE_START, true) == 0 ? 1 : Convert.ToInt32(localRanges[0]);
                            // The loop runs from the first value up to the second; a reversed pair
                            // adds nothing.
                            for (int i = (string.Compare(localRanges[1], SpecialTagConstants.RANGE_END, true) == 0 ? collection.Count : Convert.ToInt32(localRanges[1]));
                                localRangeFirstValue <= i;
                                localRangeFirstValue++)
                            {
                                if (!rangesList.Contains(localRangeFirstValue))
                                {
                                    rangesList.Add(localRangeFirstValue);
                                }
                            }
                        }
                    }
                }
                // Sorted so that a two-element list gives the lower and upper bounds.
                rangesList.Sort();

                // Complete the list between the two specified numbers
                List<int> subRangesList = new List<int>();
                // Any two-value list is filled in between its bounds. This also covers a dashed
                // pair such as "3-4" and a comma pair; [1,10] becomes 1 through 10.
                if (rangesList.Count == 2)
                {
                    for (int i = rangesList[0] + 1; i < rangesList[1]; i++)
                    {
                        subRangesList.Add(i);
                    }
                    rangesList.AddRange(subRangesList);
                    rangesList.Sort();
                }

                // Filter the range
                Dictionary<int, List<TextReplacementObject>> sort =
                    new Dictionary<int, List<TextReplacementObject>>();

                // Items take their position in the collection (counting from 1) as the ordinal
                // unless a "<name>OrdinalNumber" value is present.
                int localOrdinalNumber = 0;
                foreach (InfoLite info in collection.Keys)
                {
                    localOrdinalNumber++;

                    int ordinalNumber = -1;

                    foreach (string collectionAbr in collectionNames)
                    {
                        string sOrdinalNumber = string.Format("{0}OrdinalNumber", collectionAbr);
                        if (collection[info].Values.ContainsKey(sOrdinalNumber))
                        {
                            try
                            {
                                string ordinalNumberValue = collection[info].Values[sOrdinalNumber][0].Value;
                                // An empty ordinal value falls back to the position. A value that
                                // cannot be parsed is caught and leaves -1, which also falls back
                                // to the position.
                                ordinalNumber = string.IsNullOrEmpty(ordinalNumberValue) ? localOrdinalNumber : Convert.ToInt32(ordinalNumberValue);
                            }
                            catch (Exception)
                            {
                            }
                            break;
                        }
                    }

                    ordinalNumber = ordinalNumber == -1 ? localOrdinalNumber : ordinalNumber;

                    if (!sort.ContainsKey(ordinalNumber))
                    {
                        sort[ordinalNumber] = new List<TextReplacementObject>();
                    }

                    // Items that share an ordinal are grouped together and keep their original
                    // order.
                    sort[ordinalNumber].Add(collection[info]);
                }

                List<int> keys = new List<int>(sort.Keys);
                keys.Sort();

                List<InfoLite> ranged = new List<InfoLite>();
                // Rebuilds the collection in ordinal order; the output relies on the dictionary's
                // insertion order to index items by position.
                collection = new Dictionary<InfoLite, TextReplacementObject>();

                // Construct the collection again with a correct ordinal numbers
                foreach (int i in keys)
                {
                    foreach(TextReplacementObject textReplacementObject in sort[i]){
                        collection[textReplacementObject.Info] = textReplacementObject;
                    }
                }

                // Create ranged output
                Dictionary<InfoLite, TextReplacementObject> output = new Dictionary<InfoLite, TextReplacementObject>();
                List<InfoLite> keysVolgorde = new List<InfoLite>(collection.Keys);
                foreach (int i in rangesList)
                {
                    // Range numbers past the item count are skipped; a value of 0 or less makes
                    // the index negative, which throws and falls through to the catch.
                    if (i-1 < keysVolgorde.Count)
                    {
                        output.Add(keysVolgorde[i - 1], collection[keysVolgorde[i - 1]]);
                    }
                }

                // Inform all info elemens that they are finished
                foreach (InfoLite info in output.Keys)
                {
                    // Finished is called only on the items that make it into the range.
                    output[info].Finished(info);
                }

                return output;
            }
            catch (Exception)
            {
                // On any parse or calculation error, the whole collection is returned: the
                // reordered one if the failure happens after the rebuild, otherwise the original.
                return collection;
            }
        }

        /// <summary>
        /// Retrieves the collections of a foreach tag
        /// </summary>
        /// <param name="tag">foreach tag instance</param>
        /// <returns>Returns the collection of a foreach tag</returns>
        public static List<string> GetCollections(ITag tag)
        {
            // Several collections can be listed in the variable, separated by semicolons.
            return new List<string>(TagHelper.GetVariable(tag.Name).Split(';'));
        }

        /// <summary>
        /// Perform validation on foreach tags
        /// </summary>
        /// <param name="tag"></param>
        public static void Validate(ITagEx tag, ITagDocument tagDocument)
        {
            if (tag.DataEx == null)
            {
                // The InterpretationDataEx set here is replaced straight away; it only ensures
                // DataExToBytes sees a non-null value.
                tag.DataEx = new InterpretationDataEx();
            }

            tag.DataEx = new ForeachDataEx(
                TagHelper.DataExToBytes(tag, tagDocument)
                , new Dictionary<InfoLite, List<TextReplacement>>()
                );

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
        /// <returns>the scoped letterhead tag if present else null</returns>
        public static ITag LetterheadTag(ITag tag)
        {
            if (tag.Profile != TagProfile.Foreach)
            {
                return null;
            }

            ForeachTag foreachTag = tag as ForeachTag;

            // Returns the first scoped letterhead tag found among the foreach tag's own children.
            if (foreachTag == null || foreachTag.Tags.Count == 0)
            {
                return null;
            }

            foreach (ITag scopedTag in foreachTag.Tags)
            {
                if (PrimitiveTagHelper.IsLetterheadTag(scopedTag))
                {
                    return scopedTag;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the unique data of an InlineForeachTag object
        /// </summary>
        /// <param name="inlineTag"></param>
        /// <returns></returns>
        public static string GetUniqueData(InlineForeachTag inlineTag)
        {
            StringBuilder uniqueData = new StringBuilder();
            uniqueData.Append(inlineTag.Data);
            InterpretationDataEx ide = inlineTag.DataEx as InterpretationDataEx;
            // This block is empty, so font information is not included.
            if (ide != null && ide.fonts != null && ide.fonts.Count > 0)
            {
                // The only way to deal with false positives is to remove the font
                // information alltogether.
            }

            // Strip off weird unicode, control and symbol chars
            // from the unique data
            StringBuilder sb = new StringBuilder();
            string ud = uniqueData.ToString();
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

        /// <summary>
        /// Gets the unique data of a Foreach object
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public static string GetUniqueData(ITag tag, IDocumentInfo documentInfo)
        {
            // As with choices, an empty document info is keyed by its parent's ID. Child names and
            // data are added in child order.
            StringBuilder uniqueData = new StringBuilder(Convert.ToString(documentInfo is EmptyDocumentInfo ? ((EmptyDocumentInfo)documentInfo).Parent.ID : documentInfo.ID));
            uniqueData.Append(tag.Name);
            uniqueData.Append(tag.Data);

            foreach (ITag subTag in tag.Tags)
            {
                uniqueData.Append(subTag.Name);
                uniqueData.Append(subTag.Data);
            }

            ITagEx tagEx = tag as ITagEx;
            if (tagEx != null)
            {
                InterpretationDataEx ide = tagEx.DataEx as InterpretationDataEx;
                if (ide != null && ide.fonts != null && ide.fonts.Count > 0)
                {
                    // The only way to deal with false positives is to remove the font
                    // information alltogether.
                }
            }

            // Strip off weird unicode, control and symbol chars
            // from the unique data
            StringBuilder sb = new StringBuilder();
            string ud = uniqueData.ToString();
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

        public static string ITEM_TAG = "Item";

    }

}
