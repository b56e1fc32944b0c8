/*
 * Parses and rewrites the tag language found in documents, and moves tag content between
 * Aspose.Words documents, byte arrays and temp files. Tag text is read through regexes built from
 * Quotations. GetVariables, GetVariable and GetCollections pull out quoted name/value pairs, and
 * LiterializeExpression turns a tag into an escaped pattern with start and end markers.
 * IsDuplicate is the equality rule behind the Add, Remove and merge helpers, and the
 * three-argument Add fills the shared DocumentReplacements list on its first call. InlineNodes and
 * ReplaceNodes both flatten nodes with FlattenInlineNodes, map each node to its span in the joined
 * text, and then cut or rewrite the runs that overlap a match.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Words;
using CMS.Business.Archive;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Tag.Language.Interpreters;
using CMS.Business.Util;
using CMS.Config;

namespace CMS.Business.Tag.Language
{
    /// <summary>
    /// Holds only static members plus the nested Font snapshot; the one piece of mutable shared
    /// state is DocumentReplacements.
    /// </summary>
    public class TagHelper
    {
        /// <summary>
        /// Extensions with leading dots, in lower case; readonly fixes the array reference only, so
        /// its elements can still be reassigned.
        /// </summary>
        public static readonly string[] DOC_EXTS = { ".dot", ".doc", ".docx", ".dotx", ".html", ".rtf" };
        /// <summary>
        /// Quote characters a value may be wrapped in. They are concatenated into a regex character
        /// class, so the opening and closing quote of one value may be different characters from
        /// this set, e.g. ‘Smith’ or 'Smith`.
        /// </summary>
        public static char[] Quotations = new[] { '\"', '\'', '`', '´', '‘', '’', '“', '”' };
        /// <summary>
        /// Format string whose {0} receives the quote characters. It matches at least one space, an
        /// alphanumeric name, an operator and a quoted value of at least one non-quote character,
        /// e.g. ` Name = 'Smith'`. The two-character operators come first in the alternation, so
        /// &gt;= is not read as &gt;. Because of the leading ' +', a name at the very start of the
        /// data, with no space before it, does not match.
        /// </summary>
        public static string VariableExpression = " +[a-zA-Z0-9]+ *(>=|<=|<>|=|<|>| contains ) *[{0}][^{0}]+?[{0}]";
        /// <summary>
        /// Format string that matches an equals sign with optional spaces around it, followed by a
        /// quoted value, e.g. ` = 'abc'`; {0} receives the quote characters.
        /// </summary>
        public static string QuoteValueExpression = " *= *[{0}][^{0}]+?[{0}]";
        /// <summary>
        /// Characters that LiterializeExpression prefixes with a backslash so they match literally
        /// in a regex.
        /// </summary>
        public static char[] Specials = new[] { '\\', '(', ')', '$', '^', '.', '*', '+', '?', '[', ']' };
        /// <summary>
        /// Null until the first call of the three-argument Add, which fills it with the names of
        /// the document model's replacement attributes, each carrying the "Document" prefix.
        /// </summary>
        private static List<string> DocumentReplacements = null;

        /// <summary>
        /// Reads the first quoted variable value in the tag name and splits it on ';'. For example,
        /// a name containing ` in = 'a;b'` gives ["a", "b"]. With no quoted variable the value is
        /// empty, and the result is a list holding one empty string.
        /// </summary>
        public static List<string> GetCollections(ITag tag)
        {
            return new List<string>(GetVariable(tag.Name).Split(new[] { ';' }));
        }

        /// <summary>
        /// The overload below walks the tree and drops repeated Ids; Distinct then removes any
        /// equal entries that remain.
        /// </summary>
        public static List<ITag> CollapseTags(List<ITag> tags)
        {
            var encountered = new List<ITag>();
            return CollapseTags(tags, ref encountered).Distinct().ToList();
        }

        /// <summary>
        /// Walks the tags depth first, listing each tag before its children. encountered is shared
        /// by every recursive call, so a tag reached along two paths is listed once. Tags already
        /// in encountered when the call starts are skipped together with their children.
        /// </summary>
        public static List<ITag> CollapseTags(List<ITag> tags, ref List<ITag> encountered)
        {
            var collapsed = new List<ITag>();

            foreach (var tag in tags)
            {
                if (encountered.Contains(tag))
                {
                }
                else
                {
                    encountered.Add(tag);
                    collapsed.Add(tag);
                    // IfTag children are visited in the order Tags, TrueTags, FalseTags.
                    if (tag is IfTag)
                    {
                        collapsed.AddRange(CollapseTags(tag.Tags, ref encountered));
                        collapsed.AddRange(CollapseTags((tag as IfTag).TrueTags, ref encountered));
                        collapsed.AddRange(CollapseTags((tag as IfTag).FalseTags, ref encountered));
                    }
                    else if (tag is ChoiceTag)
                    {
                        // For a ChoiceTag, a new PrimitiveTag is made from each variable value,
                        // with single-quote delimiters and the value wrapped in single quotes. The
                        // when tags themselves are not listed, only the tags inside them.
                        var choice = tag as ChoiceTag;
                        foreach (var key in choice.Variables.Keys)
                        {
                            var variable = choice.Variables[key];
                            collapsed.Add(new PrimitiveTag(variable, string.Format("'{0}'", variable), "'", "'"));
                        }
                        foreach (var whenTag in choice.Tags)
                        {
                            collapsed.AddRange(CollapseTags(whenTag.Tags, ref encountered));
                        }
                    }
                    else
                    {
                        collapsed.AddRange(CollapseTags(tag.Tags, ref encountered));
                    }
                }
            }

            // Keeps the first tag seen for each Id and drops later tags with the same Id. The
            // result is taken from the dictionary's values rather than from collapsed.
            var map = new Dictionary<TagId, ITag>();
            foreach (var tag in collapsed)
            {
                if (map.ContainsKey(tag.Id))
                {
                }
                else
                    map[tag.Id] = tag;
            }

            return map.Values.ToList();
        }

        /// <summary>
        /// Splits value around every case-insensitive occurrence of word and keeps each occurrence
        /// as its own element, in the casing found in value. No empty piece is added before an
        /// occurrence at the start or after one at the end. For example, Split("and", "a AND b")
        /// gives ["a ", "AND", " b"], and Split("and", "and b") gives ["and", " b"].
        /// </summary>
        public static List<string> Split(string word, string value)
        {
            var list = new List<string>();
            int occurance = value.IndexOf(word, StringComparison.CurrentCultureIgnoreCase);
            while (occurance != -1)
            {
                if (occurance != 0)
                {
                    list.Add(value.Substring(0, occurance));
                }
                list.Add(value.Substring(occurance, word.Length));
                // The search continues on the remainder after the occurrence, so overlapping
                // occurrences are not found.
                value = value.Substring(occurance + word.Length, value.Length - (occurance + word.Length));
                occurance = value.IndexOf(word, StringComparison.CurrentCultureIgnoreCase);
            }
            if (!string.IsNullOrEmpty(value)) 
            {
                list.Add(value);
            }
            return list;
        }

        /// <summary>
        /// Escapes each Specials character with a backslash, so "a.b(1)" becomes "a\.b\(1\)"; other
        /// characters pass through unchanged.
        /// </summary>
        public static string LiterializeExpression(string expression)
        {
            var edited = new StringBuilder();
            for (int count = 0; count < expression.Length; count++)
            {
                if (IsSpecialCharacter(expression[count]))
                {
                    edited.Append('\\');
                }
                edited.Append(expression[count]);
            }
            return edited.ToString();
        }

        public static bool IsSpecialCharacter(char c)
        {
            foreach (var special in Specials)
            {
                if (c == special)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a regex pattern that matches the tag's text and marks the name inside it with the
        /// start and end texts from SpecialTagConstants. Document and image tags use their escaped
        /// Data and get no markers around a name. Other tags are rebuilt from Opening, Name and
        /// Closing.
        /// </summary>
        public static string LiterializeExpression(ITag tag)
        {
            var expression = tag.Data;
            if (!PrimitiveTagHelper.IsDocumentTag(tag) && !PrimitiveTagHelper.IsImageTag(tag))
            {
                // When both delimiters are single characters from SINGLEQUOTESTRING, each becomes
                // a character class of all those characters. The tag then matches with any of them
                // on either side, not just the ones it was written with.
                if (tag.Opening.Length == 1 && tag.Closing.Length == 1
                    && SpecialTagConstants.SINGLEQUOTESTRING.IndexOf(tag.Opening[0]) != -1
                    && SpecialTagConstants.SINGLEQUOTESTRING.IndexOf(tag.Closing[0]) != -1)
                {
                    expression = string.Format("[{0}]{1}[{0}]", SpecialTagConstants.SINGLEQUOTESTRING, LiterializeExpression(tag.Name));
                }
                else
                {
                    // Other tags escape the whole written form, delimiters included.
                    expression = string.Format("{0}{1}{2}", tag.Opening, tag.Name, tag.Closing);
                    expression = LiterializeExpression(expression);
                }
            }
            else
            {
                expression = LiterializeExpression(expression);
            }

            // An empty pattern is returned as is, with no markers.
            if (string.IsNullOrEmpty(expression)) return string.Empty;

            // The raw name is searched for in the escaped pattern, so it is found only where
            // escaping left it unchanged. A name with a Specials character after its first
            // character, such as "a.b", is not found and gets no markers.
            var index = expression.IndexOf(tag.Name);

            if (index != -1 && !PrimitiveTagHelper.IsDocumentTag(tag) && !PrimitiveTagHelper.IsImageTag(tag))
            {
                // The end marker is inserted first, after the name, so index still points at the
                // start of the name for the start marker.
                expression = expression.Insert(index + tag.Name.Length, SpecialTagConstants.DEFAULT_LITERIALIZE_EXPRESSION_END_TEXT);
                // If the name starts with a special character, its escaping backslash sits just
                // before index. With name "$x" the pattern holds "\$x" and IndexOf finds the "$";
                // stepping back one puts the start marker before the "\" and keeps the escape
                // whole.
                if (index != 0 && IsSpecialCharacter(expression[index]))
                {
                    index -= 1;
                }
                expression = expression.Insert(index, SpecialTagConstants.DEFAULT_LITERIALIZE_EXPRESSION_START_TEXT);
            }
            else if (tag.Profile == TagProfile.Sum)
            {
                // A Sum tag whose name was not marked (a document or image tag, or a name not
                // found) gets only the end marker. It is placed before the closing delimiter,
                // counted by the raw Closing length.
                expression = expression.Insert(expression.Length - tag.Closing.Length, SpecialTagConstants.DEFAULT_LITERIALIZE_EXPRESSION_END_TEXT);
            }

            return expression;
        }

        #region Variables

        /// <summary>
        /// Returns the first comparison operator found anywhere in data, as written there, or "="
        /// when there is none. A match such as " CONTAINS " keeps its casing and surrounding
        /// spaces.
        /// </summary>
        public static string GetOperator(string data)
        {
            var quotations = new StringBuilder();
            foreach (var q in Quotations)
            {
                quotations.Append(q);
            }

            var expression = new Regex("(>=|<=|<>|=|<|>| contains )", RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
            var match = expression.Match(data);
            return !match.Success ? "=" : match.Value;
        }

        /// <summary>
        /// With no name, returns the first value the dictionary yields, or empty when it has none.
        /// With a name, looks it up without regard to case and returns empty when it is absent.
        /// </summary>
        public static string GetVariable(string name, string data)
        {
            var variables = GetVariables(data);

            if (string.IsNullOrEmpty(name))
            {
                foreach (var value in variables.Values)
                {
                    return value;
                }
                return string.Empty;
            }
            return variables.ContainsKey(name) ? variables[name] : string.Empty;
        }

        public static string GetVariable(string data)
        {
            return GetVariable(string.Empty, data);
        }

        /// <summary>
        /// Collects pairs written as ` name op 'value'` into a case-insensitive dictionary; a later
        /// pair with the same name overwrites the earlier one. For example, " Name = 'Smith'" gives
        /// name → Smith.
        /// </summary>
        public static Dictionary<string, string> GetVariables(string data)
        {
            var sb = new StringBuilder();
            foreach (var q in Quotations)
            {
                sb.Append(q);
            }

            var expression = new Regex(string.Format(VariableExpression, sb.ToString()), RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
            var variables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (Match match in expression.Matches(data))
            {
                // The operator comes from the whole data, not from this match, so each match is
                // split at the first operator found in the data. In " a = 'x' b > 'y'" the
                // operator is "=", the second match holds no "=" and is skipped, and only a is
                // returned.
                var comparisonExpression = GetOperator(data);
                var index = match.Value.IndexOf(comparisonExpression);
                if (index == -1)
                {
                    continue;
                }
                // The key is the text before the operator, trimmed and lower-cased; the value is
                // the rest, trimmed.
                var key = match.Value.Substring(0, index).Trim().ToLower();
                var value = match.Value.Substring(index + comparisonExpression.Length, match.Value.Length - (index + comparisonExpression.Length)).Trim();
                // The trimmed value still holds its quotes, and fewer than three characters cannot
                // hold a quote, a character and a quote.
                if (value.Length < 3)
                {
                    continue;
                }
                // Strips the first and last characters, which are the quotes.
                variables[key] = value.Substring(1, value.Length - 2);
            }
            return variables;
        }

        /// <summary>
        /// Returns the first value written as `= 'value'` in data, trimmed, or empty when there is
        /// none. Trace for "key = ' abc '": the match " = ' abc '" is trimmed to "= ' abc '".
        /// Dropping the '=' and trimming gives "' abc '", and removing the quotes and trimming
        /// gives "abc".
        /// </summary>
        public static string GetQuoteValue(string data)
        {
            var sb = new StringBuilder();
            foreach (var q in Quotations)
            {
                sb.Append(q);
            }

            var expression = new Regex(string.Format(QuoteValueExpression, sb.ToString()), RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
            var match = expression.Match(data);
            if (!match.Success)
            {
                return string.Empty;
            }
            var value = match.Value.Trim();
            value = value.Substring(1, value.Length - 1).Trim();
            return value.Substring(1, value.Length - 2).Trim();
        }

        #endregion

        #region Interpretation, translation, and assembly operations

        /// <summary>
        /// Builds the path of a document's preprocessed form under PreprocessedRoot, joined with a
        /// backslash, so ID 42 at version 3 gives "&lt;root&gt;\42.v3.preprocessed". A sub-document
        /// (an EmptyDocumentInfo with a parent and a non-empty tag Id) is named after its parent's
        /// ID and version plus the tag Id and Unique. This keeps sub-documents of one parent
        /// version apart.
        /// </summary>
        public static string PreprocessedFilename(IDocumentInfo documentInfo)
        {
            string preprocessed = string.Format("{0}\\{1}.v{2}.preprocessed", AssembledDocumentFactory.PreprocessedRoot, documentInfo.ID, documentInfo.Version);
            var subinfo = documentInfo as EmptyDocumentInfo;
            if (subinfo != null && subinfo.Parent != null && subinfo.Tag.Id != TagId.Empty)
            {
                preprocessed = string.Format("{0}\\{1}.v{2}.{3}{4}.preprocessed", AssembledDocumentFactory.PreprocessedRoot, subinfo.Parent.ID, subinfo.Parent.Version, subinfo.Tag.Id, subinfo.Unique);
            }
            return preprocessed;
        }

        /// <summary>
        /// filename is changed only when the file exists; otherwise the caller's value is left as
        /// it was.
        /// </summary>
        public static bool IsPreprocessed(IDocumentInfo documentInfo, ref string filename)
        {
            string preprocessed = PreprocessedFilename(documentInfo);
            var exists = FileSystemLayer.FileExists(preprocessed);
            if (exists)
            {
                filename = preprocessed;
            }
            return exists;
        }

        /// <summary>
        /// Renders the nodes held in an InterpretationDataEx payload as document bytes; any other
        /// payload gives an empty node list. The nodes are copied into a new list, so removing a
        /// WhenTag's FirstNodes leaves the payload's own list untouched.
        /// </summary>
        public static byte[] DataExToBytes(ITagEx tag, ITagDocument tagDocument)
        {
            var nodes = new List<IDocumentNode>();
            var interpretationDataEx = tag.DataEx as InterpretationDataEx;
            var subnodes = interpretationDataEx == null ? null : interpretationDataEx.nodes;
            if (subnodes != null)
            {
                nodes.AddRange(subnodes);
            }

            if (tag is WhenTag)
            {
                foreach (var first in (tag as WhenTag).FirstNodes)
                {
                    // List.Remove drops only the first equal entry for each first node.
                    nodes.Remove(first);
                }
            }

            return DataExToBytes(new InterpretationDataEx(nodes), tagDocument);
        }

        /// <summary>
        /// Builds a sub-document from the nodes, saves it to a temp .docm file and reads the file
        /// back into memory. The file is deleted in the finally block, so it is removed even when
        /// reading fails.
        /// </summary>
        public static byte[] DataExToBytes(InterpretationDataEx dataEx, ITagDocument tagDocument)
        {
            Document document = PrimitiveTagHelper.SubDocument(tagDocument, dataEx.nodes);
            string filename = FileSystemLayer.GetTempFileName(".docm");
            document.Save(filename);
            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + filename + "'");
            byte[] dataToReturn;
            var fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
            try
            {
                // Create a byte array of file stream length
                var length = (int) fs.Length;
                var buffer = new byte[length];

                // Read block of bytes from stream into the byte array
                int bytesRead;
                int sum = 0;
                // Read may return fewer bytes than asked for, so the loop advances by what was
                // read until Read returns 0, which also happens once the buffer is full.
                while ((bytesRead = fs.Read(buffer, sum, length - sum)) > 0)
                    sum += bytesRead;

                dataToReturn = buffer;
            }
            finally
            {
                fs.Close();
                FileSystemLayer.DeleteIfExists(filename);
            }

            return dataToReturn;
        }

        public static Document DataExToDocument(ITagEx tag)
        {
            // Only a byte[] payload is converted; any other payload, including null, gives null.
            return (tag.DataEx is byte[]) ? DataExToDocument(tag.DataEx as byte[]) : null;
        }

        /// <summary>
        /// OpenDocument takes the filename by ref, so the file deleted afterwards is whichever name
        /// it leaves in the variable.
        /// </summary>
        public static Document DataExToDocument(byte[] data)
        {
            var filename = DataExToFilename(data);
            var ret = TagDocument.OpenDocument(ref filename);
            FileSystemLayer.DeleteIfExists(filename);
            return ret;
        }

        /// <summary>
        /// Writes the bytes to a temp .docx file and returns its path, or returns null for null
        /// data. Deleting the file is left to the caller, as DataExToDocument does.
        /// </summary>
        public static string DataExToFilename(byte[] data)
        {
            if (data == null)
            {
                return null;
            }

            string filename = FileSystemLayer.GetTempFileName(".docx");
            var fs = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.Write);
            fs.Write(data, 0, data.Length);
            fs.Close();
            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + filename + "'");
            return filename;
        }

        /// <summary>
        /// Counts a document as empty when no paragraph placed directly in a section body has child
        /// nodes. Other body-level nodes, such as tables, are not looked at, so a body holding only
        /// a table counts as empty.
        /// </summary>
        public static bool IsEmpty(Document document)
        {
            foreach (Section section in document.Sections)
            {
                foreach (Node node in section.Body)
                {
                    if (node is Paragraph)
                    {
                        if ((node as Paragraph).HasChildNodes)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Copies paragraph layout and style from copy onto format; a null on either side does
        /// nothing.
        /// </summary>
        public static void SetFormat(ParagraphFormat format, ParagraphFormat copy)
        {
            if (copy == null || format == null) return;

            format.Alignment = copy.Alignment;
            format.Bidi = copy.Bidi;
            format.FirstLineIndent = copy.FirstLineIndent;
            format.KeepTogether = copy.KeepTogether;
            format.KeepWithNext = copy.KeepWithNext;
            format.LeftIndent = copy.LeftIndent;
            format.LineSpacing = copy.LineSpacing;
            format.LineSpacingRule = copy.LineSpacingRule;
            format.NoSpaceBetweenParagraphsOfSameStyle = copy.NoSpaceBetweenParagraphsOfSameStyle;
            format.OutlineLevel = copy.OutlineLevel;
            format.PageBreakBefore = copy.PageBreakBefore;
            format.RightIndent = copy.RightIndent;
            format.SpaceAfter = copy.SpaceAfter;
            format.SpaceAfterAuto = copy.SpaceAfterAuto;
            format.SpaceBefore = copy.SpaceBefore;
            format.SpaceBeforeAuto = copy.SpaceBeforeAuto;
            // Style errors are swallowed so the remaining properties are still copied. The
            // identifier check reads format after StyleName has been assigned, so it sees the
            // newly applied style.
            try
            {
                format.StyleName = copy.StyleName;
                if (format.StyleIdentifier != StyleIdentifier.User)
                {
                    format.StyleIdentifier = copy.StyleIdentifier;
                }
            }
            catch (Exception) { }
            format.SuppressAutoHyphens = copy.SuppressAutoHyphens;
            format.WidowControl = copy.WidowControl;
        }

        /// <summary>
        /// Copies the same layout properties as SetFormat but leaves the style, SuppressAutoHyphens
        /// and WidowControl of format as they were.
        /// </summary>
        public static void SetFormatSpacing(ParagraphFormat format, ParagraphFormat copy)
        {
            if (copy == null || format == null) return;

            format.Alignment = copy.Alignment;
            format.Bidi = copy.Bidi;
            format.FirstLineIndent = copy.FirstLineIndent;
            format.KeepTogether = copy.KeepTogether;
            format.KeepWithNext = copy.KeepWithNext;
            format.LeftIndent = copy.LeftIndent;
            format.LineSpacing = copy.LineSpacing;
            format.LineSpacingRule = copy.LineSpacingRule;
            format.NoSpaceBetweenParagraphsOfSameStyle = copy.NoSpaceBetweenParagraphsOfSameStyle;
            format.OutlineLevel = copy.OutlineLevel;
            format.PageBreakBefore = copy.PageBreakBefore;
            format.RightIndent = copy.RightIndent;
            format.SpaceAfter = copy.SpaceAfter;
            format.SpaceAfterAuto = copy.SpaceAfterAuto;
            format.SpaceBefore = copy.SpaceBefore;
            format.SpaceBeforeAuto = copy.SpaceBeforeAuto;
        }

        /// <summary>
        /// Walks two trees in step and copies each source inline's font onto the inline at the same
        /// position. Children are paired by index only when both composites have the same number of
        /// children. A subtree whose shape differs, or a pair that is not two inlines, is left
        /// unchanged.
        /// </summary>
        public static void SetFonts(Node source, Node destination)
        {
            // set corresponding fonts 
            if (source is CompositeNode && destination is CompositeNode && (source as CompositeNode).ChildNodes.Count == (destination as CompositeNode).ChildNodes.Count)
            {
                for (int i = 0; i < (source as CompositeNode).ChildNodes.Count; i++)
                {
                    SetFonts((source as CompositeNode).ChildNodes[i], (destination as CompositeNode).ChildNodes[i]);
                }
            }
            else if (source is Inline && destination is Inline)
            {
                SetFont((destination as Inline).Font, (source as Inline).Font);
            }
        }

        /// <summary>
        /// Creates a run with the given text in the same document and copies the font by reflection
        /// over Font's public properties. The indexer (Item) and Style are skipped, as is any
        /// property whose getter throws, whose value is null or which has no setter. A setter
        /// failure is logged and the copy continues.
        /// </summary>
        public static Run CreateNewRunAndCopyFont(Run run, string paragraph)
        {
            var result = new Run(run.Document, paragraph);
            var props = run.Font.GetType().GetProperties();
            foreach (var prop in props)
            {
                if (prop.Name == "Item" || prop.Name == "Style")
                    continue;
                object o;
                try
                {
                    o = prop.GetValue(run.Font, null);
                }
                catch (Exception)
                {
                    continue;
                }
                if (o != null && prop.CanWrite)
                {
                    try
                    {
                        prop.SetValue(result.Font, prop.GetValue(run.Font, null), null);
                    }
                    catch
                    {
                        CMSLogger.Logger.Error(string.Format("Failed to set value for {0}:{1}", prop.Name, prop.GetValue(run.Font, null)));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Snapshot of an Aspose.Words font in plain fields. SetFont uses it so that every source
        /// value is read before any destination property is written. When built from null, it keeps
        /// the defaults below.
        /// </summary>
        public class Font
        {
            public bool AllCaps = false;
            public bool Bidi = false;
            public bool Bold = false;
            public bool BoldBi = false;
            public Color Color = Color.White;
            public bool ComplexScript = false;
            public bool DoubleStrikeThrough = false;
            public bool Emboss = false;
            public bool Engrave = false;
            public bool Hidden = false;
            public Color HighlightColor = Color.White;
            public bool Italic = false;
            public bool ItalicBi = false;
            public double Kerning = 0.0;
            public int LocaleId = 0;
            public int LocaleIdBi = 0;
            public int LocaleIdFarEast = 0;
            public string Name = string.Empty;
            public string NameAscii = string.Empty;
            public string NameBi = string.Empty;
            public string NameFarEast = string.Empty;
            public string NameOther = string.Empty;
            public bool NoProofing = false;
            public bool Outline = false;
            public double Position = 0.0;
            public int Scaling = 0;
            public bool Shadow = false;
            public double Size = 0.0;
            public double SizeBi = 0.0;
            public bool SmallCaps = false;
            public double Spacing = 0.0;
            public bool StrikeThrough = false;
            public string StyleName = string.Empty;
            public bool Subscript = false;
            public bool Superscript = false;
            public StyleIdentifier StyleIdentifier = StyleIdentifier.User;
            public TextEffect TextEffect = TextEffect.None;
            public Underline Underline = Underline.None;
            public Color UnderlineColor = Color.White;

            public Font(Aspose.Words.Font font)
            {
                if (font == null) return;

                AllCaps = font.AllCaps;
                Bidi = font.Bidi;
                Bold = font.Bold;
                BoldBi = font.BoldBi;
                Color = font.Color;
                ComplexScript = font.ComplexScript;
                DoubleStrikeThrough = font.DoubleStrikeThrough;
                Emboss = font.Emboss;
                Engrave = font.Engrave;
                Hidden = font.Hidden;
                HighlightColor = font.HighlightColor;
                Italic = font.Italic;
                ItalicBi = font.ItalicBi;
                Kerning = font.Kerning;
                LocaleId = font.LocaleId;
                LocaleIdBi = font.LocaleIdBi;
                LocaleIdFarEast = font.LocaleIdFarEast;
                Name = font.Name;
                NameAscii = font.NameAscii;
                NameBi = font.NameBi;
                NameFarEast = font.NameFarEast;
                NameOther = font.NameOther;
                NoProofing = font.NoProofing;
                Outline = font.Outline;
                Position = font.Position;
                Scaling = font.Scaling;
                Shadow = font.Shadow;
                Size = font.Size;
                SizeBi = font.SizeBi;
                SmallCaps = font.SmallCaps;
                Spacing = font.Spacing;
                StrikeThrough = font.StrikeThrough;
                // StyleName and StyleIdentifier are read inside a try, so a failure there leaves
                // their defaults and the rest is still copied. The identifier is kept only when it
                // is not User.
                try
                {
                    StyleName = font.StyleName;
                    if (font.StyleIdentifier != StyleIdentifier.User)
                    {
                        StyleIdentifier = font.StyleIdentifier;
                    }
                }
                catch (Exception) { }

                Subscript = font.Subscript;
                Superscript = font.Superscript;
                TextEffect = font.TextEffect;
                Underline = font.Underline;
                UnderlineColor = font.UnderlineColor;
            }

            /// <summary>
            /// Gives name and size, so a font named "Body" of size 11 yields "Body:11".
            /// </summary>
            public override string ToString()
            {
                return string.Format("{0}:{1}", Name, Size);
            }
        }

        /// <summary>
        /// Takes a Font snapshot of source first and then copies it; a null on either side does
        /// nothing.
        /// </summary>
        public static void SetFont(Aspose.Words.Font destination, Aspose.Words.Font source)
        {
            if (destination == null || source == null) return;
            SetFont(destination, new Font(source));
        }
        /// <summary>
        /// Copies the snapshot fields onto destination in turn. An error outside the style block is
        /// logged and stops the copy there, leaving the properties set so far in place. Style
        /// errors are swallowed separately, so the properties after them are still set.
        /// StyleIdentifier is written only when the snapshot's identifier is not User.
        /// </summary>
        public static void SetFont(Aspose.Words.Font destination, Font source)
        {
            try
            {
                if (destination == null || source == null) return;

                destination.AllCaps = source.AllCaps;
                destination.Bidi = source.Bidi;
                destination.Bold = source.Bold;
                destination.BoldBi = source.BoldBi;
                destination.Color = source.Color;
                destination.ComplexScript = source.ComplexScript;
                destination.DoubleStrikeThrough = source.DoubleStrikeThrough;
                destination.Emboss = source.Emboss;
                destination.Engrave = source.Engrave;
                destination.Hidden = source.Hidden;
                destination.HighlightColor = source.HighlightColor;
                destination.Italic = source.Italic;
                destination.ItalicBi = source.ItalicBi;
                destination.Kerning = source.Kerning;
                destination.LocaleId = source.LocaleId;
                destination.LocaleIdBi = source.LocaleIdBi;
                destination.LocaleIdFarEast = source.LocaleIdFarEast;
                destination.Name = source.Name;
                destination.NameAscii = source.NameAscii;
                destination.NameBi = source.NameBi;
                destination.NameFarEast = source.NameFarEast;
                destination.NameOther = source.NameOther;
                destination.NoProofing = source.NoProofing;
                destination.Outline = source.Outline;
                destination.Position = source.Position;
                destination.Scaling = source.Scaling;
                destination.Shadow = source.Shadow;
                destination.Size = source.Size;
                destination.SizeBi = source.SizeBi;
                destination.SmallCaps = source.SmallCaps;
                destination.Spacing = source.Spacing;
                destination.StrikeThrough = source.StrikeThrough;
                try
                {
                    destination.StyleName = source.StyleName;
                    if (source.StyleIdentifier != StyleIdentifier.User)
                    {
                        destination.StyleIdentifier = source.StyleIdentifier;
                    }
                }
                catch (Exception){ }

                destination.Subscript = source.Subscript;
                destination.Superscript = source.Superscript;
                destination.TextEffect = source.TextEffect;
                destination.Underline = source.Underline;
                destination.UnderlineColor = source.UnderlineColor;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(string.Format("Failed to update font during document assembly: {0}", ex));
            }
        }

        /// <summary>
        /// Copies base style, font and paragraph format from copy; the next-paragraph style is
        /// copied only for paragraph styles. A null on either side does nothing.
        /// </summary>
        public static void SetStyle(Style style, Style copy)
        {
            if (style == null || copy == null) return;

            style.BaseStyleName = copy.BaseStyleName;
            SetFont(style.Font, copy.Font);
            if (style.Type == StyleType.Paragraph)
            {
                style.NextParagraphStyleName = copy.NextParagraphStyleName;
            }
            SetFormat(style.ParagraphFormat, copy.ParagraphFormat);
        }

        /// <summary>
        /// Collects the inline nodes under composite in document order, descending into nested
        /// composites. Nodes of other kinds are ignored, and null gives an empty list.
        /// </summary>
        public static List<Inline> GetInlines(CompositeNode composite)
        {
            var list = new List<Inline>();
            if (composite == null) return list;

            foreach (Node node in composite)
            {
                if(node is Inline)
                {
                    list.Add(node as Inline);
                }
                else if (node is CompositeNode)
                {
                    list.AddRange(GetInlines(node as CompositeNode));
                }
            }
            return list;
        }

        /// <summary>
        /// Clones through Aspose.Words and, for an inline, copies the font from the original onto
        /// the clone again through SetFont.
        /// </summary>
        public static Node CloneNode(Node node, bool cloneChildren)
        {
            var cloned = node.Clone(cloneChildren);
            if (cloned is Inline)
            {
                SetFont((cloned as Inline).Font, (node as Inline).Font);
            }
            return cloned;
        }

        /// <summary>
        /// Adds tag after removing the first entry that is a strict duplicate of it, so a replaced
        /// tag moves to the end. Adding B2, a duplicate of B, to [A, B, C] gives [A, C, B2]. A null
        /// tag or list does nothing.
        /// </summary>
        public static void Add(ITag tag, List<ITag> tags)
        {
            if (tag == null || tags == null) return;

            for (int count = 0; count < tags.Count; count++)
            {
                if (IsDuplicate(tag, tags[count], true))
                {
                    tags.RemoveAt(count);
                    break;
                }
            }
            tags.Add(tag);
        }
        /// <summary>
        /// Adds the tags one at a time, so a later source tag can replace an earlier one taken from
        /// the same source list.
        /// </summary>
        public static void Add(List<ITag> source, List<ITag> destination)
        {
            if (source == null || destination == null) return;

            foreach (var tag in source)
            {
                Add(tag, destination);
            }
        }

        /// <summary>
        /// Removes the first entry that is a duplicate of tag under the non-strict check, which
        /// does not compare Opening; nothing happens when none matches.
        /// </summary>
        public static void Remove(ITag tag, List<ITag> tags)
        {
            ITag match = null;
            foreach (var test in tags)
            {
                if (IsDuplicate(tag, test))
                {
                    match = test;
                    break;
                }
            }
            if (match != null)
            {
                tags.Remove(match);
            }
        }

        /// <summary>
        /// Merges source into a copy of destination and returns the copy; destination itself is not
        /// changed. A source tag with no strict duplicate in destination is appended. One with a
        /// duplicate replaces it when overwrite is set or the duplicate's name is in
        /// DocumentReplacements, and is dropped otherwise.
        /// </summary>
        public static List<ITag> Add(List<ITag> source, List<ITag> destination, bool overwrite)
        {
            if(DocumentReplacements == null)
            {
                // Filled before it is published, so another thread never sees a partial list.
                var replacements = new List<string>();
                // Attribute names come from a new instance of the DOCUMENT data-driven model.
                var attributes = EntityUtil.GetAttributesByProperty("replacement", DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT).MakeInstance(false), "");
                foreach (var attribute in attributes)
                {
                    foreach (var name in attribute.Model.Replacements.Keys)
                    {
                        // Names get the "Document" prefix unless they already start with it and
                        // are longer than eight characters. "Title" becomes "DocumentTitle",
                        // "DocumentTitle" stays as it is, and "Document" alone becomes
                        // "DocumentDocument".
                        var name2 = (name.StartsWith("Document") && name.Length > 8) ? name : string.Format("Document{0}", name);
                        if (!replacements.Contains(name2))
                        {
                            replacements.Add(name2);
                        }
                    }
                }
                DocumentReplacements = replacements;
            }

            // Matches are looked for only among destination tags, because new tags join combined
            // after the loop; two duplicates within source can therefore both be kept.
            var combined = new List<ITag>();
            combined.AddRange(destination);
            var tags = new List<ITag>();
            var overriden = new List<ITag>();
            // don't duplicate tags
            foreach (ITag tag in source)
            {
                ITag match = null;
                foreach (var test in combined)
                {
                    if (IsDuplicate(tag, test, true))
                    {
                        match = test;
                        break;
                    }
                }
                //  overwrite the destination with the source if indicated
                if (match != null && (overwrite || DocumentReplacements.Contains(match.Name)))
                {
                    // The replaced destination tag is removed after the loop; the
                    // DocumentReplacements lookup above is case-sensitive.
                    overriden.Add(match);
                    tags.Add(tag);
                }
                else if (match == null)
                {
                    tags.Add(tag);
                }
            }

            foreach(var remove in overriden)
            {
                combined.Remove(remove);
            }

            // Result: destination order minus the replaced tags, then the new and replacing tags
            // in source order. Take destination [X, Y] and source [Y2, Z], where Y2 duplicates Y
            // and Y is not in DocumentReplacements. Overwrite false gives [X, Y, Z], and overwrite
            // true gives [X, Y2, Z].
            combined.AddRange(tags);
            return combined;
        }

        /// <summary>
        /// Compares by the type of test, so the check is not symmetric. Choice, foreach, table, if
        /// and inline foreach tags match on equal Id and Profile, and two IfTags or two
        /// InlineForeachTags match on Id alone. Choice, foreach and table tags that fail the first
        /// test never match. Any other pair needs the same Profile; document and image tags then
        /// compare Data, and the rest compare Name, plus Opening when strict. All string
        /// comparisons ignore case.
        /// </summary>
        public static bool IsDuplicate(ITag test, ITag against, bool strict = false)
        {
            if ((test is ChoiceTag || test is ForeachTag || test is TableTag || test is IfTag || test is InlineForeachTag) && test.Id == against.Id && test.Profile == against.Profile)
            {
                return true;
            }
            else if (test is IfTag && against is IfTag || test is InlineForeachTag && against is InlineForeachTag)
            {
                return test.Id == against.Id;
            }
            else if (!(test is ChoiceTag || test is ForeachTag || test is TableTag) && test.Profile == against.Profile)
            {
                // special conditions for select types of tags
                if (PrimitiveTagHelper.IsDocumentTag(test) && PrimitiveTagHelper.IsDocumentTag(against) || (PrimitiveTagHelper.IsImageTag(test) && PrimitiveTagHelper.IsImageTag(against)))
                {
                    return (string.Compare(test.Data, against.Data, true) == 0);
                }
                else
                {
                    return (string.Compare(test.Name, against.Name, true) == 0
                            && (!strict || (string.Compare(test.Opening, against.Opening, true) == 0)));
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Selects attributes marked for replacement: a "replacement" model attribute equal to
        /// "True" in any case, or, with no such attribute, at least one entry in Replacements. An
        /// explicit "false" excludes an attribute even when it has replacements. Null attributes,
        /// models or model attribute maps are skipped.
        /// </summary>
        public static List<IDataDrivenAttribute> GetTaggedAttributes(IDataDrivenInfo info)
        {
            var attributes = new List<IDataDrivenAttribute>();
            foreach (var attr in info.Attributes)
            {
                if (attr == null || attr.Model == null || attr.Model.Attributes == null) { }

                else if ((attr.Model.Attributes.ContainsKey("replacement") && string.Compare(bool.TrueString, attr.Model.Attributes["replacement"], true) == 0)
                    || (!attr.Model.Attributes.ContainsKey("replacement") && attr.Model.Replacements.Count != 0))
                {
                    attributes.Add(attr);
                }
            }
            return attributes;
        }

        #region Document node operations
        /// <summary>
        /// Returns the run text in the case the font shows: upper case for AllCaps, otherwise lower
        /// case for SmallCaps, otherwise unchanged.
        /// </summary>
        public static string ToText(Inline inline)
        {
            return inline.Font.AllCaps
                ? inline.Range.Text.ToUpper()
                : (inline.Font.SmallCaps ? inline.Range.Text.ToLower() : inline.Range.Text);
        }

        /// <summary>
        /// Finds the first occurrence of value in the text of the inline nodes and returns clones
        /// of the runs covering it, each cut to its share of value. The original nodes are not
        /// changed.
        /// </summary>
        public static List<IDocumentNode> InlineNodes(string value, List<IDocumentNode> nodes)
        {
            var list = new List<IDocumentNode>();
            // <node index, <startIndex, endIndex>>
            var map = new Dictionary<int, List<int>>();
            var text = new StringBuilder();
            nodes = FlattenInlineNodes(nodes);

            //  don't duplicate nodes
            var encountered = new List<Node>();
            int count = 0;
            //  combine nodes in a temp stringbuilder instance and store where they start and end
            while (count < nodes.Count)
            {
                var node = nodes[count].Node as Inline;
                if (node == null || encountered.Contains(node))
                {
                }
                else
                {
                    encountered.Add(node);

                    var key = nodes[count];
                    // Each entry holds the node's inclusive start and end positions in text; a run
                    // "lo W" appended after "Hel" gets [3, 6].
                    map[count] = new List<int> { text.Length, text.Length + (node.Range.Text.Length - 1) };
                    text.Append(ToText(node));
                    if (text.ToString().IndexOf(value) != -1)
                    {
                        break;
                    }
                }
                count++;
            }

            var str = text.ToString();
            // If the value never appears, start is -1, and the runs holding the first
            // value.Length - 1 characters of the text are returned, cut to that length.
            var start = str.IndexOf(value);
            var end = start + (value.Length - 1);

            // from where we know the total string length and where each node starts and ends, start collapsing down the string result
            // during this collapse, clone and change the node and start to build up the list of nodes if they match
            var nodes2 = new List<IDocumentNode>();
            var collapsed = new StringBuilder();
            // Trace for runs "Hel" [0,2], "lo W" [3,6] and "orld" [7,10] with value "lo Wo": start
            // is 3 and end is 7. The first run overlaps nothing. The second starts at start and
            // ends before end, so it keeps "lo W". The third begins at end, so it keeps "o".
            // collapsed then equals value and the loop stops.
            foreach (var i in map.Keys)
            {
                try
                {
                    bool set = false;
                    // Only runs are cut; other inline nodes clone to null as Run and are passed
                    // over.
                    var run = CloneNode(nodes[i].Node, true) as Run;
                    if (run != null)
                    {
                        // start and end are in node
                        if (map[i][0] <= start && map[i][1] >= start && map[i][1] >= end)
                        {
                            run.Text = run.Text.Substring(start - map[i][0], (end + 1) - start);
                            set = true;
                        }
                        // start is in node
                        else if (map[i][0] <= start && map[i][1] >= start && map[i][1] <= end)
                        {
                            run.Text = run.Text.Substring(start - map[i][0], run.Text.Length - (start - map[i][0]));
                            set = true;
                        }
                        // node is inside the value
                        else if (map[i][0] >= start && map[i][0] <= end && end >= map[i][1])
                        {
                            set = true;
                        }
                        else if (map[i][0] == end)
                        {
                            run.Text = run.Text.Substring(0, 1);
                            set = true;
                        }
                        else if (map[i][0] >= start && map[i][0] < end && map[i][1] >= end)
                        {
                            run.Text = run.Text.Substring(0, (end + 1) - map[i][0]);
                            set = true;
                        }
                        if (set)
                        {
                            collapsed.Append(run.Text);
                            nodes2.Add(new DocumentNode(nodes[i].Key, run));
                        }
                    }
                }
                catch(Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
                // Stopping as soon as the pieces spell value keeps later runs out of the result.
                if (string.Compare(value, collapsed.ToString()) == 0)
                {
                    break;
                }
            }
            return nodes2;
        }

        /// <summary>
        /// Replaces every occurrence of oldText in the text spread over the flattened runs, editing
        /// the original runs in place. The new text goes into the first run of an occurrence, and
        /// the other runs keep only what lies outside it. Runs left with nothing drop out of the
        /// returned list with their text unchanged. Null or empty nodes, or both strings empty,
        /// give an empty list; empty oldText with non-empty newText returns the flattened nodes
        /// untouched.
        /// </summary>
        public static List<IDocumentNode> ReplaceNodes(string oldText, string newText, List<IDocumentNode> originalnodes, bool ignoreCase=false)
        {
            if (originalnodes == null || originalnodes.Count == 0 || string.IsNullOrEmpty(oldText) && string.IsNullOrEmpty(newText)) return new List<IDocumentNode>();

            var map = new Dictionary<int, List<int>>();
            var nodes = FlattenInlineNodes(originalnodes);
            //  don't duplicate nodes
            var encountered = new List<Node>();
            var text = new StringBuilder();
            int count = 0;
            //  store info about where this node occurs in the string
            while (count < nodes.Count)
            {
                var node = nodes[count].Node as Inline;
                if (node == null || encountered.Contains(node))
                {
                    // Skipped nodes still get a [0, 0] entry, so map has one entry per index of
                    // nodes, which the loop below reads by index up to map.Count.
                    map[count] = new List<int> { 0, 0 };
                }
                else
                {
                    encountered.Add(node);

                    var key = nodes[count];
                    map[count] = new List<int> { text.Length, text.Length + (node.Range.Text.Length - 1) };
                    text.Append(ToText(node));
                }
                count++;
            }

            var str = text.ToString();
            // The search uses the current culture and ignores case only when asked. Matching runs
            // on ToText, so AllCaps and SmallCaps runs match in the case they show.
            var start = str.IndexOf(oldText, ignoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture);
            var end = start + (oldText.Length - 1);
            
            while(start != -1 && !string.IsNullOrEmpty(oldText))
            {
                // cloned holds the run that received newText for this occurrence; once it is set,
                // later pieces get only their leftover text. toReplace collects the nodes that are
                // kept.
                Node cloned = null;
                var toReplace = new List<IDocumentNode>();
                // Trace for runs "Hel" [0,2], "lo W" [3,6] and "orld" [7,10], with oldText "lo Wo"
                // and newText "X": start is 3 and end is 7. "Hel" is kept as is. "lo W" starts at
                // start and ends before end, so it becomes "X". "orld" holds the end, so it keeps
                // "rld". The text becomes "HelXrld".
                for (int i = 0; i < map.Count; i++)
                {
                    // Non-run nodes are kept untouched.
                    if (!(nodes[i].Node is Run))
                    {
                        toReplace.Add(nodes[i]);
                        continue;
                    }
                    // start is on node and the node ends before the end of the text
                    if (map[i][0] <= start && map[i][1] >= start && map[i][1] <= end)
                    {
                        // leading edge of first node is where you start
                        // because the first node is not where the text to be replaced starts
                        var before = (start != map[i][0]) ? nodes[i].Node.Range.Text.Substring(0, start - map[i][0]) : string.Empty;

                        // trailing edge of last node is where you start
                        var last = (map[i][1] <= end) ? map[i][1] : end;
                        // because the last node is not where the text to be replaced ends
                        var after = (last != map[i][1]) ? nodes[i].Node.Range.Text.Substring(last, map[i][1] - last) : string.Empty;
                        // stick before string, newText, and after string together
                        var replace = string.Format("{0}{1}{2}", before, (cloned == null) ? newText : string.Empty, after);
                        // only process this node if there's new text to add
                        if (!string.IsNullOrEmpty(replace))
                        {
                            (nodes[i].Node as Run).Text = replace;
                            // This branch requires the node to end by end, so last equals
                            // map[i][1] and after is empty. The node keeps only its text before
                            // start, plus newText when it is the first piece.
                            toReplace.Add(nodes[i]);
                            // only add the node to the list to return once
                            if(cloned == null)
                            {
                                cloned = nodes[i].Node;
                            }
                        }
                    }
                    // node lies entirely within the text; just kill it
                    else if (map[i][0] >= start && map[i][1] <= end && map[i][1] >= start)
                    {
                        // Only the first such node takes newText, and only when newText is not
                        // empty. Every other node wholly inside the occurrence is left out of
                        // toReplace.
                        if (cloned == null && !string.IsNullOrEmpty(newText))
                        {
                            (nodes[i].Node as Run).Text = newText;
                            cloned = nodes[i].Node;
                            toReplace.Add(nodes[i]);
                        }
                    }
                    // end is on node and start is before node
                    else if (map[i][0] >= start && map[i][0] <= end && map[i][1] >= start && map[i][1] >= end)
                    {
                        // skip counts the characters of oldText before this node, endskip those
                        // inside it, and after is the rest of the node. In the trace, "orld" at
                        // [7,10] gives skip 4, endskip 1, length 3 and after "rld".
                        var skip = (map[i][0] - start);
                        var endskip = oldText.Length - skip;
                        var length = (map[i][1] + 1) - map[i][0] - endskip;
                        var after = nodes[i].Node.Range.Text.Substring(endskip, length);
                        var replace = string.Format("{0}{1}", (cloned == null) ? newText : string.Empty, after);

                        if (!string.IsNullOrEmpty(replace))                     
                        {                          
                            (nodes[i].Node as Run).Text = replace;
                            if (cloned == null)
                            {
                                cloned = nodes[i].Node;
                                toReplace.Add(nodes[i]);
                            }
                            else
                            {
                                // Later pieces after the first replacement keep only their
                                // trailing text, so the new text appears once and the trailing
                                // text is carried along.
                                toReplace.Add(nodes[i]);
                            }
                        }
                    }
                    // start and end are on this node
                    else if (map[i][0] <= start && map[i][1] >= end)
                    {
                        // Both ends lie in this node, and before and after are the text around the
                        // occurrence; "Hello" with oldText "ll" and newText "y" becomes "Heyo".
                        var before = nodes[i].Node.Range.Text.Substring(0, start - map[i][0]);
                        var after = nodes[i].Node.Range.Text.Substring(start - map[i][0] + oldText.Length, nodes[i].Node.Range.Text.Length - (start - map[i][0] + oldText.Length));
                        var replace = string.Format("{0}{1}{2}", before, (cloned == null) ? newText : string.Empty, after);
                        if (!string.IsNullOrEmpty(replace))
                        {
                            (nodes[i].Node as Run).Text = replace;
                            toReplace.Add(nodes[i]);
                            if (cloned == null)
                            {
                                cloned = nodes[i].Node;
                            }
                        }
                    }
                    else
                    {
                        // Nodes outside the occurrence are kept unchanged.
                        toReplace.Add(nodes[i]);
                    }
                }

                // The position map is rebuilt from the surviving runs after each replacement so
                // the next search sees the edited text; the search resumes after the inserted new
                // text, and the loop ends when the old text no longer occurs after it.
                var searchFrom = start + (newText ?? string.Empty).Length;
                // This rebuild reads Range.Text rather than ToText, so from the second search on,
                // AllCaps and SmallCaps runs are matched in their stored case.
                text = new StringBuilder();
                map = new Dictionary<int, List<int>>();
                nodes = FlattenInlineNodes(toReplace);
                //  don't duplicate nodes
                encountered = new List<Node>();
                count = 0;
                //  store info about where this node occurs in the string
                while (count < nodes.Count)
                {
                    if (nodes[count].Node is CompositeNode || encountered.Contains(nodes[count].Node))
                    {
                    }
                    else
                    {
                        encountered.Add(nodes[count].Node);

                        var key = nodes[count];
                        map[count] = new List<int> { text.Length, text.Length + (key.Node.Range.Text.Length - 1) };
                        text.Append(key.Node.Range.Text);
                    }
                    count++;
                }

                str = text.ToString();
                // Math.Min keeps the start index within the string when the new text reaches its
                // end. Because the search starts after the inserted text, that text is not matched
                // again, so replacing "a" with "aa" in "a" stops after one pass.
                start = str.IndexOf(oldText, Math.Min(searchFrom, str.Length), ignoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture);
                end = start + (oldText.Length - 1);

            }

            // Returns the flattened nodes from the last rebuild, or those from the start when
            // oldText never occurred.
            return nodes;
        }

        /// <summary>
        /// Expands each composite entry into its leaf descendants, each paired with that entry's
        /// Key, and keeps other entries as they are. Null entries and nodes already listed are
        /// dropped, and order is preserved.
        /// </summary>
        private static List<IDocumentNode> FlattenInlineNodes(List<IDocumentNode> nodes)
        {
            var list = new List<IDocumentNode>();
            if (nodes == null) return list;

            var temp = new List<Node>();
            foreach (IDocumentNode documentNode in nodes)
            {
                if (documentNode == null)
                {
                }
                else if (documentNode.Node is CompositeNode)
                {
                    foreach (Node node in FlattenNode(documentNode.Node as CompositeNode))
                    {
                        if (!temp.Contains(node))
                        {
                            list.Add(new DocumentNode(documentNode.Key, node));
                            temp.Add(node);
                        }
                    }
                }
                else if (!temp.Contains(documentNode.Node))
                {
                    list.Add(documentNode);
                    temp.Add(documentNode.Node);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the leaf descendants of node, depth first. The composites themselves are left
        /// out, so an empty paragraph adds nothing.
        /// </summary>
        private static List<Node> FlattenNode(CompositeNode node)
        {
            var composite = new List<Node>();
            if (node == null) return composite;

            foreach (Node node2 in node.ChildNodes)
            {
                if (node2 is CompositeNode)
                {
                    composite.AddRange(FlattenNode(node2 as CompositeNode));
                }
                else if (node2 != null)
                {
                    composite.Add(node2);
                }
            }
            return composite;
        }
        #endregion
    }
}
