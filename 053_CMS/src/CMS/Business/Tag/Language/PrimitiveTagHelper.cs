/*
 * Works out what kind of tag a piece of text is from the tag's data, and does the document work
 * those tags drive using Aspose.Words: splicing a source document into a destination at a tag,
 * cutting selected nodes into a stand-alone document, applying bracketed formatting codes to text
 * or runs, and finding referenced library documents. Most kind checks are case-insensitive
 * substring tests on Simple-profile tags, and the letterhead check combines several header and
 * footer checks. InsertDocument splits the content around a tag into before and after nodes,
 * imports the source body, then rebuilds the host around it, using marker runs as temporary
 * anchors that RemoveArtificalInsertPosition later deletes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Config;
using log4net;
using Aspose.Words;
using Aspose.Words.Tables;
using Aspose.Words.Replacing;
using Aspose.Words.Markup;

namespace CMS.Business.Tag.Language
{
    public class PrimitiveTagHelper
    {
        /// <summary>
        /// Formatting codes are found with these patterns under RegexOptions.IgnoreCase. "bc:name"
        /// sets the highlight colour and "fc:name" the font colour, with the name passed to
        /// Color.FromName. "c:spec" applies a custom .NET format string. The colour codes are
        /// stripped before CUSTOM is tried, because the "c:yellow" tail of "bc:yellow" or
        /// "fc:yellow" would also match CUSTOM.
        /// </summary>
        private static readonly string BACKCOLOR = @"bc\:[a-z]+";
        private static readonly string FORECOLOR = @"fc\:[a-z]+";
        private static readonly string CUSTOM = @"c\:[a-z \:0-9]+";
        /// <summary>
        /// These single-letter codes stand for underline, bold, strike-through and italic. Each
        /// regex matches that letter anywhere in the remaining string. For that reason the word
        /// codes (upper, lower, titlecase, titlecaseall) and the colon codes are stripped first;
        /// otherwise the "u" in "upper" or the "i" in "titlecase" would be read as underline or
        /// italic.
        /// </summary>
        private static readonly string UNDERLINE = "u";
        private static readonly string BOLD = "b";
        private static readonly string STRIKE = "s";
        private static readonly string ITALIC = "i";
        /// <summary>
        /// TITLECASE is a prefix of TITLECASEALL, so each method here tests and strips TITLECASEALL
        /// first. If "titlecase" were tested first, it would match inside "titlecaseall", leave
        /// "all" behind, and the all-words variant would never be seen.
        /// </summary>
        private static readonly string UPPER = "upper";
        private static readonly string LOWER = "lower";
        private static readonly string TITLECASE = "titlecase";
        private static readonly string TITLECASEALL = "titlecaseall";

        /// <summary>
        /// These are the checkbox form-field states that ToFormFieldCheckBoxString returns.
        /// ToFormFieldCheckBoxBoolean compares against the checked value.
        /// </summary>
        private const string FORMFIELD_CHECKBOX_CHECKED = "1";

        private const string FORMFIELD_CHECKBOX_UNCHECKED = "0";

        /// <summary>
        /// These are possible first characters of a custom c: format spec. ApplyFormatting switches
        /// on that first character: any of the date and time letters below makes it parse the value
        /// as a date. Every other character, CURRENCY included, sends the value down the numeric
        /// path. So "c:yyyy" parses a date, while "c:c" or "c:n" parses a number.
        /// </summary>
        private const char CURRENCY = 'c';
        private const char YEAR = 'y';
        private const char MONTH = 'M';
        private const char DAY = 'd';
        private const char LONGDAY = 'D';
        private const char HOUR = 'h';
        private const char HOUR24 = 'H';
        private const char MINUTE = 'm';
        private const char SECOND = 's';
        private const char SECONDFRACTION = 'f';
        private const char SECONDFRACTIONTRIMMED = 'F';
        private const char AMPM = 't';
        private const char LONGAMPM = 'T';
        private const char TIMEZONE = 'z';
        private const char SHORTDATESHORTTIME = 'g';
        private const char SHORTDATELONGTIME = 'G';
        private const char RFC1123 = 'r';
        private const char UNIVERSAL = 'u';

        /// <summary>
        /// GetDocument looks up a value containing a backslash as a library path. Any other value
        /// is treated as text holding numeric document ids.
        /// </summary>
        private static readonly string PATH_SEPARATOR = @"\";

        /// <summary>
        /// This is a semicolon-separated list of words that mean a checkbox is ticked. It is read
        /// from configuration once, when the type is initialised, falls back to the listed
        /// defaults, and is lowercased. A later change to the setting is not picked up while the
        /// type stays loaded.
        /// </summary>
        private static readonly string CHECK_POSITIVE = CMSConfigurationSettings.GetConfigString("cms.tag.directive.checkbox.positive", "yes;true;checked;check;positive;ok;tick;ticked;affirmative;y").ToLower();

        /// <summary>
        /// Returns true for tags whose content is replaced by a whole document or an image:
        /// document tags (which already include letterhead tags), letterhead tags and image tags.
        /// </summary>
        public static bool IsDocumentDirectiveTag(ITag tag)
        {
            return (IsDocumentTag(tag) || IsLetterheadTag(tag) || IsImageTag(tag));
        }

        /// <summary>
        /// Builds the fill-in pattern from SpecialTagConstants.FILLIN_EXPRESSION_FORMAT, passing
        /// the characters 0x13, 0x14 and 0x15, which Word uses for field start, separator and end
        /// in range text. The pattern is matched against tag.Data ignoring case. The regex is built
        /// on every call with the configured timeout, and a timeout surfaces to the caller as a
        /// RegexMatchTimeoutException.
        /// </summary>
        public static bool IsFillinTag(ITag tag)
        {
            string pattern = string.Format(SpecialTagConstants.FILLIN_EXPRESSION_FORMAT, (char)0x13, SpecialTagConstants.DEFAULT_EXPRESSION_TEXT, (char)0x14, (char)0x15);
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
            return regex.IsMatch(tag.Data);
        }

        /// <summary>
        /// Like the kind checks below, this requires the Simple profile and looks for its keyword
        /// anywhere in tag.Data, ignoring case under the current culture. As a result, one tag can
        /// pass several checks at once, and the keyword's position in the data does not matter.
        /// </summary>
        public static bool IsBarcodeTag(ITag tag)
        {
            return tag.Profile == TagProfile.Simple && tag.Data.IndexOf(SpecialTagConstants.BARCODE, StringComparison.CurrentCultureIgnoreCase) != -1;
        }

        public static bool IsImageTag(ITag tag)
        {
            return tag.Profile == TagProfile.Simple && tag.Data.IndexOf(SpecialTagConstants.IMAGE, StringComparison.CurrentCultureIgnoreCase) != -1;
        }

        /// <summary>
        /// Letterhead tags also count as document tags, so every tag that passes IsLetterheadTag
        /// passes this check too.
        /// </summary>
        public static bool IsDocumentTag(ITag tag)
        {
            return tag.Profile == TagProfile.Simple && (tag.Data.IndexOf(SpecialTagConstants.DOCUMENT, StringComparison.CurrentCultureIgnoreCase) != -1 || IsLetterheadTag(tag));
        }

        /// <summary>
        /// Returns the text after the last colon of the data, minus one trailing closing or quote
        /// character. Non-document tags give an empty string. When the data has no colon, Split
        /// returns a single piece, so the whole data becomes the title. Any exception is logged at
        /// debug level and treated as no title.
        /// </summary>
        public static string DocumentTagTitle(ITag tag)
        {
            try
            {
                if (IsDocumentTag(tag) == false) { return String.Empty; }
                string[] splits = tag.Data.Split(':');
                string title = splits[splits.Length - 1];
                if (String.IsNullOrEmpty(title)) { return String.Empty; }
                // Only the final character is dropped, whether it ended a CLOSING match or appears
                // in SINGLEQUOTESTRING. An empty last piece already returned above, so
                // title[title.Length - 1] is never read on an empty string.
                if (title.EndsWith(SpecialTagConstants.CLOSING) || SpecialTagConstants.SINGLEQUOTESTRING.IndexOf(title[title.Length - 1]) != -1)
                {
                    title = title.Substring(0, title.Length - 1);
                }
                return title;
            }
            catch (System.Exception ex)
            { // any exception simply treat as non-match
                CMSLogger.Logger.Debug(ex);
                return String.Empty;
            }
        }
        
        /// <summary>
        /// A tag is a letterhead tag when its data holds the letterhead keyword, or any of the
        /// header, footer, follow-on, odd-page or even-page keywords. It also counts when its Name
        /// is a Word file name, as GetLegacyLetterheadTag checks. The first-page checks and the
        /// combined header-footer checks are not part of this test.
        /// </summary>
        public static bool IsLetterheadTag(ITag tag)
        {
            return tag.Profile == TagProfile.Simple && (tag.Data.IndexOf(SpecialTagConstants.LETTERHEAD, StringComparison.CurrentCultureIgnoreCase) != -1 || IsHeaderTag(tag) || IsFooterTag(tag) || IsFollowOnHeaderTag(tag) || IsFollowOnFooterTag(tag) || IsOddPageHeaderTag(tag) || IsOddPageFooterTag(tag) || IsEvenPageHeaderTag(tag) || IsEvenPageFooterTag(tag) || !string.IsNullOrEmpty(PrimitiveTagHelper.GetLegacyLetterheadTag(tag)));
        }

        /// <summary>
        /// Returns the tag name lowercased when it is a valid file name ending in .dot, .doc, .docx
        /// or .dotx, with the extension compared in lowercase. For example, "Letter.DOCX" gives
        /// "letter.docx". Any other name gives an empty string, which IsLetterheadTag reads as not
        /// a legacy letterhead. Errors from the file-name checks are logged and also give the empty
        /// result.
        /// </summary>
        public static string GetLegacyLetterheadTag(ITag tag)
        {
            try
            {
                if (tag.Profile == TagProfile.Simple && FileSystemLayer.IsValidFileName(tag.Name) && (Path.GetExtension(tag.Name).ToLower() == ".dot" || Path.GetExtension(tag.Name).ToLower() == ".doc" || Path.GetExtension(tag.Name).ToLower() == ".docx" || Path.GetExtension(tag.Name).ToLower() == ".dotx")) { return tag.Name.ToLower(); }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            return string.Empty;
        }
        
        /// <summary>
        /// Because each check is a substring search, a tag passes every check whose keyword appears
        /// in its data. If one SpecialTagConstants keyword is contained in another, a tag with the
        /// longer keyword satisfies both checks.
        /// </summary>
        public static bool IsHeaderTag(ITag tag)
        {
            return tag.Profile == TagProfile.Simple && tag.Data.IndexOf(SpecialTagConstants.HEADER, StringComparison.CurrentCultureIgnoreCase) != -1;
        }

        public static bool IsFirstPageHeaderTag(ITag tag)
        {
            return tag.Profile == TagProfile.Simple && tag.Data.IndexOf(SpecialTagConstants.FIRSTPAGEHEADER, StringComparison.CurrentCultureIgnoreCase) != -1;
        }

        public static bool IsFirstPageHeaderFooterTag(ITag tag)
        {
            return tag.Profile == TagProfile.Simple && tag.Data.IndexOf(SpecialTagConstants.FIRSTPAGEHEADERFOOTER, StringComparison.CurrentCultureIgnoreCase) != -1;
        }

        public static bool IsFollowOnHeaderTag(ITag tag)
        {
            return tag.Profile == TagProfile.Simple && tag.Data.IndexOf(SpecialTagConstants.FOLLOWONHEADER, StringComparison.CurrentCultureIgnoreCase) != -1;
        }

        public static bool IsFollowOnHeaderFooterTag(ITag tag)
        {
            return tag.Profile == TagProfile.Simple && tag.Data.IndexOf(SpecialTagConstants.FOLLOWONHEADERFOOTER, StringComparison.CurrentCultureIgnoreCase) != -1;
        }

        public static bool IsOddPageHeaderTag(ITag tag)
        {
            return tag.Profile == TagProfile.Simple && tag.Data.IndexOf(SpecialTagConstants.ODDHEADER, StringComparison.CurrentCultureIgnoreCase) != -1;
        }

        public static bool IsOddPageHeaderFooterTag(ITag tag)
        {
            return tag.Profile == TagProfile.Simple && tag.Data.IndexOf(SpecialTagConstants.ODDHEADERFOOTER, StringComparison.CurrentCultureIgnoreCase) != -1;
        }

        public static bool IsEvenPageHeaderTag(ITag tag)
        {
            return tag.Profile == TagProfile.Simple && tag.Data.IndexOf(SpecialTagConstants.EVENHEADER, StringComparison.CurrentCultureIgnoreCase) != -1;
        }

        public static bool IsEvenPageHeaderFooterTag(ITag tag)
        {
            return tag.Profile == TagProfile.Simple && tag.Data.IndexOf(SpecialTagConstants.EVENHEADERFOOTER, StringComparison.CurrentCultureIgnoreCase) != -1;
        }

        public static bool IsFooterTag(ITag tag)
        {
            return tag.Profile == TagProfile.Simple && tag.Data.IndexOf(SpecialTagConstants.FOOTER, StringComparison.CurrentCultureIgnoreCase) != -1;
        }

        public static bool IsFirstPageFooterTag(ITag tag)
        {
            return tag.Profile == TagProfile.Simple && tag.Data.IndexOf(SpecialTagConstants.FIRSTPAGEFOOTER, StringComparison.CurrentCultureIgnoreCase) != -1;
        }

        public static bool IsFollowOnFooterTag(ITag tag)
        {
            return tag.Profile == TagProfile.Simple && tag.Data.IndexOf(SpecialTagConstants.FOLLOWONFOOTER, StringComparison.CurrentCultureIgnoreCase) != -1;
        }

        public static bool IsOddPageFooterTag(ITag tag)
        {
            return tag.Profile == TagProfile.Simple && tag.Data.IndexOf(SpecialTagConstants.ODDFOOTER, StringComparison.CurrentCultureIgnoreCase) != -1;
        }

        public static bool IsEvenPageFooterTag(ITag tag)
        {
            return tag.Profile == TagProfile.Simple && tag.Data.IndexOf(SpecialTagConstants.EVENFOOTER, StringComparison.CurrentCultureIgnoreCase) != -1;
        }

        public static bool IsCheckBoxTag(ITag tag)
        {
            return tag.Profile == TagProfile.Simple && tag.Data.IndexOf(SpecialTagConstants.CHECKBOX, StringComparison.CurrentCultureIgnoreCase) != -1;
        }

        /// <summary>
        /// Maps a value to "1" only when it equals one of the CHECK_POSITIVE words, ignoring case.
        /// Null, empty and any other value give "0". The whole string must match and nothing is
        /// trimmed: "Yes" gives "1", while " yes" and "yes please" give "0".
        /// </summary>
        public static string ToFormFieldCheckBoxString(string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return FORMFIELD_CHECKBOX_UNCHECKED;
            }

            // The list is split again on every call. An empty entry from a doubled semicolon could
            // only match an empty value, and that case has already returned above.
            string[] checkedStrings = CHECK_POSITIVE.Split(';');

            foreach (string checkedString in checkedStrings)
            {
                if (String.Compare(value, checkedString, true) == 0)
                {
                    return FORMFIELD_CHECKBOX_CHECKED;
                }
            }

            return FORMFIELD_CHECKBOX_UNCHECKED;
        }

        /// <summary>
        /// Lowercases the document's extension and looks for an exact match in extensions. The
        /// array therefore has to hold lowercase entries in the same form that
        /// FileSystemLayer.GetExtension returns. An empty array gives false.
        /// </summary>
        public static bool IsCompatible(IDocumentInfo documentInfo, string[] extensions)
        {
            string documentExtension = FileSystemLayer.GetExtension(documentInfo.Name).ToLower();
            foreach (string extension in extensions)
            {
                if (documentExtension == extension) { return true; }
            }
            return false;
        }

        #region Core Tagging

        /// <summary>
        /// This overload passes a throwaway list for the inserted nodes and otherwise behaves like
        /// the full overload below.
        /// </summary>
        public static bool InsertDocument(Document source, Document destination, ref Node insertAfterNode, string tagId, ref List<Run> insertedRuns, InsertFormatting formatting, bool retainParentFormatting, bool leaveArtificalInsertPosition)
        {
            List<Node> insertedNodes = new List<Node>();
            return InsertDocument(source, destination, ref insertAfterNode, tagId, ref insertedRuns, ref insertedNodes, formatting, retainParentFormatting, leaveArtificalInsertPosition);
        }

        /// <summary>
        /// Replaces the tag text found in or under insertAfterNode with the body of source. When
        /// the node is an inline, the host is split into nodes before the tag and nodes after it:
        /// Case 1 handles a tag inside one node, Case 2 a tag spanning runs of the parent. Pass 1
        /// imports each source body node after the host. Pass 3 then merges the first imported
        /// paragraph with the before nodes, and Pass 2 places the after nodes. On return,
        /// insertAfterNode is where the caller should continue and the lists hold what was added.
        /// The method always returns true.
        /// </summary>
        public static bool InsertDocument(Document source, Document destination, ref Node insertAfterNode, string tagId, ref List<Run> insertedRuns, ref List<Node> insertedNodes, InsertFormatting formatting, bool retainParentFormatting, bool leaveArtificalInsertPosition)
        {
            // insertAfter is the container whose text holds the tag; it moves up to the parent
            // when the tag sits in an inline. nextInsertAfterNode keeps the original node so the
            // non-paragraph branch at the end can return to it.
            CompositeNode insertAfter = insertAfterNode as CompositeNode;
            Node nextInsertAfterNode = insertAfterNode;
            // This flag is cleared when work moves up to the parent. Together with at least one
            // imported node, that selects the Pass 3 merge instead of the paragraph-rebuild
            // branch.
            bool removeInsertAfterNode = true;
            List<Node> beforeNodes = new List<Node>();
            List<Node> restNodes = new List<Node>();

            // Paragraphs and tables are used as they are; only inline nodes are split. runFont
            // snapshots the host run's font so that split-off text can keep it. For inlines that
            // are not runs, it stays null.
            if (!(insertAfterNode is Paragraph) && !(insertAfterNode is Aspose.Words.Tables.Table))
            {
                TagHelper.Font runFont = insertAfterNode is Run ? new TagHelper.Font((insertAfterNode as Run).Font) : null;
                bool beforeTag = true;

                // Case 1: the whole tag lies in this node's own text. Its siblings are walked in
                // order. Those before it go to beforeNodes and those after it go to restNodes. The
                // node itself is replaced by up to two new runs holding the text on either side of
                // the tag.
                if (insertAfterNode.Range.Text.IndexOf(tagId, StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    // the limitation here is that we are only splitting runs
                    foreach (Node node in insertAfterNode.ParentNode)
                    {
                        if (beforeTag)
                        {
                            // need to find the run and split it
                            if (node == insertAfterNode)
                            {
                                // When the node's text is exactly the tag, nothing of it survives.
                                // Example: run text "Dear [doc:X] Sir" (16 characters) with tagId
                                // "[doc:X]" (7 characters) gives index 5. The before text is "Dear
                                // ", and the after text is Substring(12, 4), which is " Sir".
                                if (insertAfterNode.Range.Text.Length != tagId.Length)
                                {
                                    // i need TWO run text parts before and after
                                    int index = insertAfterNode.Range.Text.IndexOf(tagId, StringComparison.CurrentCultureIgnoreCase);
                                    string runTextBefore = insertAfterNode.Range.Text.Substring(0, index);
                                    string runTextAfter = insertAfterNode.Range.Text.Substring(index + tagId.Length, (insertAfterNode.Range.Text.Length - (index + tagId.Length)));
                                    // set run text BEFORE tag
                                    DocumentBuilder builder = new DocumentBuilder();
                                    if (runFont != null)
                                    {
                                        TagHelper.SetFont(builder.Font, runFont);
                                    }
                                    Paragraph paragraph = builder.Document.FirstSection.Body.FirstParagraph;
                                    builder.MoveTo(paragraph);
                                    Inline firstRun = null;
                                    if (!String.IsNullOrEmpty(runTextBefore))
                                    {
                                        builder.Write(runTextBefore);
                                        if (paragraph.FirstChild is Run)
                                        {
                                            Run run = paragraph.FirstChild as Run;
                                            firstRun = run;
                                            beforeNodes.Add(run);
                                        }
                                    }
                                    // Clearing detaches the before run, so that after the next
                                    // Write the paragraph's FirstChild is the after run rather
                                    // than the before run.
                                    paragraph.ChildNodes.Clear();
                                    if (firstRun != null)
                                    {
                                        TagHelper.SetFont(firstRun.Font, runFont);
                                    }
                                    // set run text AFTER tag
                                    if (!String.IsNullOrEmpty(runTextAfter))
                                    {
                                        builder.Write(runTextAfter);
                                        Run run = paragraph.FirstChild as Run;
                                        if (run != null)
                                        {
                                            TagHelper.SetFont(run.Font, runFont);
                                        }
                                        restNodes.Add(run);
                                    }
                                }
                                // From here on, every remaining sibling, whatever its type, is
                                // collected into restNodes by the statement after this block.
                                beforeTag = false;
                            }
                            else
                            {
                                beforeNodes.Add(node);
                            }
                            continue;
                        }
                        restNodes.Add(node);
                    }
                }
                else if (insertAfterNode.ParentNode != null && (insertAfterNode.ParentNode.Range.Text.IndexOf(tagId, StringComparison.CurrentCultureIgnoreCase) != -1))
                {
                    // the limitation here is that we are only splitting runs
                    int tagStartAt = insertAfterNode.ParentNode.Range.Text.IndexOf(tagId, StringComparison.CurrentCultureIgnoreCase);
                    // Case 2: the tag spans several runs of the parent, and position tracks the
                    // end offset of each child's text. Example: runs "Hi [do" (6), "c:X]" (4) and
                    // " there" (6) hold a tag at offsets 3 to 10. The first run ends at 6, inside
                    // the tag, so "Hi " goes to beforeNodes. The second ends at 10 and is skipped
                    // as tag text. The third ends at 16, past the tag, so its last 6 characters, "
                    // there", go to restNodes.
                    int tagEndAt = tagStartAt + tagId.Length;
                    bool atTag = false;
                    int position = 0;
                    foreach (Node node in insertAfterNode.ParentNode.ChildNodes)
                    {
                        // Children that are not runs still advance position, which keeps later
                        // offsets in line with the parent's text, but they are never split.
                        position += node.Range.Text.Length;
                        if (!(node is Run))
                        {
                            if (beforeTag)
                            {
                                beforeNodes.Add(node);
                                continue;
                            }
                            restNodes.Add(node);
                            continue;
                        }
                        else if ((position > tagStartAt && position < tagEndAt) && atTag == false)
                        {
                            // The tag starts inside this run, so only the run's leading text is
                            // kept. node.Range.Text.Length - (position - tagStartAt) is the number
                            // of characters before the tag: 6 - (6 - 3) = 3 in the example above.
                            atTag = true;
                            // extend start tag into previous run.
                            string previousRunText = node.Range.Text.Substring(0, node.Range.Text.Length - (position - tagStartAt));
                            // set run text BEFORE tag
                            if (!String.IsNullOrEmpty(previousRunText))
                            {
                                DocumentBuilder builder = new DocumentBuilder();
                                Paragraph paragraph = builder.Document.FirstSection.Body.FirstParagraph;
                                builder.MoveTo(paragraph);
                                builder.Write(previousRunText);
                                if (paragraph.FirstChild is Inline)
                                {
                                    Inline run = paragraph.FirstChild as Inline;
                                    // When the kept text is the whole node, that node's own font
                                    // is copied. For part of a run, the host run's snapshot,
                                    // runFont, is used instead.
                                    TagHelper.SetFont(run.Font, (node is Inline && previousRunText.Length == (node as Inline).Range.Text.Length) ? new TagHelper.Font((node as Inline).Font) : runFont);
                                }
                                beforeNodes.Add(paragraph.FirstChild as Inline);
                            }
                        }
                        else if (position > tagEndAt && atTag == true)
                        {
                            // The tag ended before the end of this run, so the trailing position -
                            // tagEndAt characters are kept. beforeTag becomes false, so everything
                            // after this goes to restNodes.
                            atTag = false;
                            // extend end tag into next run.
                            string postRunText = node.Range.Text.Substring(node.Range.Text.Length - (position - tagEndAt), (position - tagEndAt));
                            // set run text AFTER tag
                            if (!String.IsNullOrEmpty(postRunText))
                            {
                                DocumentBuilder builder = new DocumentBuilder();
                                Paragraph paragraph = builder.Document.FirstSection.Body.FirstParagraph;
                                builder.MoveTo(paragraph);
                                builder.Write(postRunText);
                                if (paragraph.FirstChild is Inline)
                                {
                                    Inline run = paragraph.FirstChild as Inline;
                                    TagHelper.SetFont(run.Font, (node is Inline && postRunText.Length == (node as Inline).Range.Text.Length) ? new TagHelper.Font((node as Inline).Font) : runFont);
                                }
                                restNodes.Add(paragraph.FirstChild as Inline);
                            }
                            beforeTag = false;
                        }
                        else if (position > tagStartAt && position <= tagEndAt && atTag == true)
                        {
                            continue;
                        }
                        else
                        {
                            // A run lying wholly before or wholly after the tag is kept unchanged
                            // in whichever list is current.
                            atTag = false;

                            if (beforeTag)
                            {
                                beforeNodes.Add(node);
                            }
                            else
                            {
                                restNodes.Add(node);
                            }
                        }
                    }
                }

                // if not a paragraph we need to split parent into three groups
                // before
                // tag
                // after
                if (insertAfterNode.ParentNode != null)
                {
                    // Work continues at the parent. The paragraph becomes both the insert position
                    // and the container that is later rebuilt from beforeNodes, the imported
                    // content and restNodes.
                    insertAfterNode = insertAfter = insertAfterNode.ParentNode;
                    removeInsertAfterNode = false;
                }
            }

            // Imported body nodes become siblings of insertAfterNode inside this container, each
            // one placed after the previous one.
            CompositeNode insertAfterParent = insertAfterNode.ParentNode;

            // UseDestinationStyles makes the imported nodes follow the destination's styles.
            // Source fonts are copied back onto each imported node only when formatting is
            // UseSourceFormatting.
            NodeImporter importer = new NodeImporter(source, destination, ImportFormatMode.UseDestinationStyles);

            // Importing the styles can run into an exception System.ArgumentException: Style identifier is not unique in the document.
            // Instead go through the styles in the source document, and only import those that don't already exist in the destination.
            foreach (Style style in source.Styles)
            {
                // Only copy styles from the source that don't already exist in the destination.
                if (style.Type != StyleType.Paragraph || destination.Styles[style.Name] != null) { continue; }
                // Only paragraph styles are considered here; other style types are not copied by
                // this loop. A style that fails to copy is logged and skipped, so the insert still
                // goes ahead.
                try
                {
                    TagHelper.SetStyle(destination.Styles.Add(style.Type, style.Name), style);
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.ErrorFormat("Exception while trying to copy style {0}. {1}", style.Name, ex.Message);
                }
            }

            // insertFirstNode is the first child of the first imported node and anchors the later
            // merge. insertDummyNode points at a marker added to give a leading table an insert
            // position; it is removed at the very end.
            Node insertFirstNode = null;
            Node insertDummyNode = null;

            // Pass 1, import each section into last section of the destination     
            //         importing each node as a child of the import after node.
            bool retainParentFormat = retainParentFormatting;
            // sourceHasContentAfterTag stays true until a real node is imported, so the extra line
            // for an empty trailing source paragraph is written only after some content has gone
            // in. retainParentFormat is a local copy of the parameter, and setting it makes that
            // write happen at most once.
            bool sourceHasContentAfterTag = true;
            foreach (Section section in source.Sections)
            {
                foreach (Node node in section.Body)
                {
                    // Empty end-of-section paragraphs in the source are never imported.
                    if (node is Paragraph && (node as Paragraph).IsEndOfSection && node.HasChildNodes == false)
                    {
                        if (!retainParentFormat && !retainParentFormatting && insertAfterNode is Paragraph)
                        {
                            //widow/orphan fix
                            if (!sourceHasContentAfterTag)
                            {
                                DocumentBuilder builder = new DocumentBuilder(insertAfterNode.Document as Document);
                                builder.MoveTo(insertAfterNode);
                                builder.Writeln();
                            }
                            retainParentFormat = true;
                        }
                        continue;
                    }

                    sourceHasContentAfterTag = false;

                    // create a new clone node with destination format
                    Node node1 = importer.ImportNode(node, true);
                    
                    // The importer applied destination styles, so with UseSourceFormatting the
                    // source runs' fonts are written back onto the clone.
                    if (formatting == InsertFormatting.UseSourceFormatting)
                    {
                        // Store the source fonts on each run in the destination import node clone.
                        TagHelper.SetFonts(node, node1);
                    }

                    // Spacing is taken from the host paragraph only for the first imported node.
                    // The flag is cleared right after, so later nodes keep their own spacing.
                    if (retainParentFormatting && node1 is Paragraph && insertAfter is Paragraph)
                    {
                        // set the format of the imported node to be the same as the source node
                        TagHelper.SetFormatSpacing((node1 as Paragraph).ParagraphFormat, (insertAfter as Paragraph).ParagraphFormat);
                    }

                    retainParentFormatting = false;

                    // insert the node after the insertAfterNode
                    insertAfterParent.InsertAfter(node1, insertAfterNode);
                    // record the node as the node to insert in the next node import
                    insertAfterNode = node1;

                    if (insertFirstNode == null)
                    {
                        // A leading table gets a paragraph in front of it containing only the
                        // marker, recorded in insertDummyNode, so there is a paragraph position
                        // before the table. RemoveArtificalInsertPosition deletes it while the
                        // marker is still its only text.
                        if (node1 is Aspose.Words.Tables.Table)
                        {
                            // force a table into the table cell
                            DocumentBuilder builder = new DocumentBuilder(node1.Document as Document);
                            Paragraph paragraph = new Paragraph(node1.Document);
                            paragraph.ChildNodes.Add(new Run(node1.Document, SpecialTagConstants.TOBEREMOVEDMARKER));
                            insertDummyNode = insertAfterParent.InsertBefore(paragraph, node1);
                        }
                        else if (node1 is Paragraph && (node1 as Paragraph).FirstChild == null && node.NextSibling is Aspose.Words.Tables.Table)
                        {
                            // setup dummy node for following table
                            DocumentBuilder builder = new DocumentBuilder(node1.Document as Document);
                            // An empty first paragraph that precedes a table in the source gets a
                            // marker run so it has a child to anchor on. That run is the dummy
                            // removed at the end.
                            builder.MoveTo(node1);
                            builder.Write(SpecialTagConstants.TOBEREMOVEDMARKER);
                            insertDummyNode = (node1 as CompositeNode).FirstChild;
                        }
                        // record the first nodes
                        insertFirstNode = (node1 as CompositeNode).FirstChild;

                        // only want to copy formatting back to the replacing paragraph
                        if (node1 is Paragraph && insertAfter is Paragraph && (insertAfter as Paragraph).ListFormat.List != null)
                        {
                            // Assigning the host's list can throw; in that case the host's
                            // paragraph format is copied instead.
                            try
                            {
                                (node1 as Paragraph).ListFormat.List = (insertAfter as Paragraph).ListFormat.List;
                            }
                            catch (Exception)
                            {
                                TagHelper.SetFormat((node1 as Paragraph).ParagraphFormat, (insertAfter as Paragraph).ParagraphFormat);
                            }
                        }
                    }

                    // Runs are collected recursively, in document order, from each imported node.
                    if (insertedRuns != null) { AddRuns(node1, ref insertedRuns); }
                    if (insertedNodes != null) { insertedNodes.Add(node1); }
                }
            }

            // Pass 3, Copy nodes after the insert after node to the document added to via the import
            if (removeInsertAfterNode == false && insertAfter != null && insertFirstNode != null)
            {
                // Pass 3 runs only when the tag was in an inline, so the host paragraph was
                // adopted above, and at least one node was imported. It joins the host's before
                // nodes, the content of the first imported paragraph and the host's after nodes.
                Node deleteMe = null;

                // end of sentence or paragraph in table row
                if (insertFirstNode is Row)
                {
                    // Check if the inserted row is a row, if so need to look in row
                    if (insertFirstNode.ParentNode == null || !(insertFirstNode.ParentNode.PreviousSibling is CompositeNode))
                    {
                        // jump into cell
                        Paragraph jumpNode = ((insertFirstNode as Row).FirstChild as Cell).FirstParagraph;
                        //widow/orphan fix
                        if (jumpNode.ChildNodes.Count == 0)
                        {
                            // An empty first cell gets a marker run so the before nodes have
                            // something to be inserted in front of. deleteMe records this for
                            // removal once the nodes are in place.
                            DocumentBuilder jumpBuilder = new DocumentBuilder(jumpNode.Document as Document);
                            jumpBuilder.MoveTo(jumpNode);
                            jumpBuilder.Write(SpecialTagConstants.TOBEREMOVEDMARKER);
                            deleteMe = jumpNode.FirstChild;
                        }
                        // move to cell
                        insertFirstNode = jumpNode.FirstChild;
                    }
                    else
                    {
                        // move to next line
                        insertFirstNode = (insertFirstNode.ParentNode.PreviousSibling as CompositeNode).FirstChild;
                    }
                }

                // With source formatting requested and cms.library.keep.character.style off, the
                // host paragraph is removed and its before and after nodes are placed around the
                // imported content. Otherwise the host is kept: it is emptied and refilled with
                // clones of the first imported paragraph, and that imported paragraph is then
                // discarded.
                bool keepCharacterStyle = CMSConfigurationSettings.GetConfigBoolean("cms.library.keep.character.style", false);

                // not applying the formatting, remove the paragraph from the before nodes enumerator
                if (!keepCharacterStyle && formatting == InsertFormatting.UseSourceFormatting)
                {
                    // the tag node could not insert into an appropriate location
                    insertAfter.Remove();
                }
                else if (keepCharacterStyle || formatting == InsertFormatting.UseDestinationFormatting)
                {
                    // apply the editing styles of the start/end document tag
                    List<Node> allNodes = new List<Node>(beforeNodes);
                    // The fonts of the before and after nodes are snapshotted before the host is
                    // cleared and written back afterwards. That way the detached nodes keep the
                    // font values they showed while they were in the host.
                    allNodes.AddRange(restNodes);
                    Dictionary<Inline, TagHelper.Font> fonts = ExtractFonts(allNodes);
                    // replace the node with a new set of nodes
                    // this code is required to make sure the tag is never seen by the formatter
                    // first clear the paragraph of replacement content.
                    insertAfter.ChildNodes.Clear();
                    // From here on, the lists are refilled only with the clones added below, so
                    // they no longer include the nodes recorded during Pass 1.
                    if (insertedRuns != null) { insertedRuns.Clear(); }
                    if (insertedNodes != null) { insertedNodes.Clear(); }

                    ApplyFonts(fonts);

                    // repopulate the paragraph with clones of the remaining nodes
                    foreach (Node node1 in insertFirstNode.ParentNode.ChildNodes)
                    {
                        // Each child of the first imported paragraph is cloned into the host. If
                        // the dummy marker, or a node inside the dummy, is cloned, insertDummyNode
                        // follows the clone, so the final cleanup targets the copy that stays in
                        // the document.
                        Node clone = TagHelper.CloneNode(node1, true);
                        insertAfter.ChildNodes.Add(clone);
                        if (node1 == insertDummyNode)
                        {
                            insertDummyNode = clone;

                        }
                        else if (insertDummyNode is CompositeNode && (insertDummyNode as CompositeNode).ChildNodes.Contains(node1))
                        {
                            insertDummyNode = clone.ParentNode;
                        }
                        if (insertedRuns != null) { AddRuns(clone, ref insertedRuns); }
                        if (insertedNodes != null) { insertedNodes.Add(clone); }
                    }

                    // this had to be performed last, due to cloning above, if insert after is the parent paragraph need to change it to the clone
                    if (insertFirstNode.ParentNode == insertAfterNode)
                    {
                        // If the first imported paragraph was also the last imported node, the
                        // after nodes must now go into the host rather than the paragraph about to
                        // be removed.
                        insertAfterNode = insertAfter;
                    }
                    // remove the old paragraph
                    insertFirstNode.ParentNode.Remove();
                    // move next insert node to after the "before" nodes, in the (temp) paragraph.
                    insertFirstNode = insertAfter.FirstChild;
                }

                // if we have added a new row to a table that didn't already have a row.
                // remove the dummy paragraph added to prevent corruption.
                if (deleteMe != null) { deleteMe = insertFirstNode; }

                // insert remaining nodes, starting at inside paragraph after the insert after node.

                // remove character styles from the remaining nodes, so that the remainder match the insert after node
                int i = beforeNodes.Count - 1;
                // Before nodes are inserted from last to first, each one in front of the previous,
                // so they end up in their original order. For [A, B] ahead of X, B goes before X
                // and then A before B, giving A B X. Smart tags are unwrapped into their runs, and
                // comments are moved as they are. Everything else is imported and has its source
                // font forced back.
                while (i >= 0)
                {
                    Node node1 = beforeNodes[i] is SmartTag || beforeNodes[i] is Comment ? beforeNodes[i] : importer.ImportNode(beforeNodes[i], true);
                    if (node1 is SmartTag)
                    {
                        SmartTag smartTag = node1 as SmartTag;
                        NodeCollection runs = smartTag.GetChildNodes(NodeType.Run, true);
                        for (int j = runs.Count - 1; j >= 0; --j)
                        {
                            node1 = importer.ImportNode(runs[j], true);
                            insertFirstNode = insertFirstNode.ParentNode.InsertBefore(node1, insertFirstNode);
                            if (node1 is Inline && runs[j] is Inline)
                            {
                                TagHelper.SetFont((node1 as Inline).Font, (runs[j] as Inline).Font);
                            }
                        }
                    }
                    else
                    {
                        insertFirstNode.ParentNode.InsertBefore(node1, insertFirstNode);
                        if (node1 is Inline)
                        {
                            // force the character format to be equal
                            TagHelper.SetFont((node1 as Inline).Font, (beforeNodes[i] as Inline).Font);
                        }
                        else if (node1 is CompositeNode && !(node1 is SmartTag))
                        {
                            // For composite nodes, fonts are copied inline by inline by position.
                            // This happens only when the source and the clone have the same number
                            // of inlines; otherwise the imported formatting stands.
                            List<Inline> sourceInlines = beforeNodes[i] is Inline ? new List<Inline> { beforeNodes[i] as Inline } : TagHelper.GetInlines(beforeNodes[i] as CompositeNode);
                            List<Inline> destinationInlines = TagHelper.GetInlines(node1 as CompositeNode);
                            if (sourceInlines.Count == destinationInlines.Count)
                            {
                                for (int j = 0; j < sourceInlines.Count; j++)
                                {
                                    // force the character format to be equal
                                    TagHelper.SetFont(destinationInlines[j].Font, sourceInlines[j].Font);
                                }
                            }
                        }
                        insertFirstNode = node1;
                    }
                    i--;
                }

                // apply paragraph structure from the destination document.
                CompositeNode insertComposite = insertAfterNode as CompositeNode;
                Node returnToNode = null;

                // pass 2, substitute original text for destination text
                //         importing each node as a child of the insert after node,
                //         maintaining any character formatting applied against that original text.
                if (restNodes.Count > 0)
                {
                    // Pass 2 places the after nodes. GetNextInsertAfterNode turns insertComposite
                    // into a paragraph and, for a paragraph, returns its last child, so the after
                    // nodes follow the content already there. That content is the host when it was
                    // kept and held the only imported paragraph, otherwise the last imported
                    // paragraph.
                    insertAfterNode = GetNextInsertAfterNode(ref insertComposite);
                    importer = new NodeImporter(source, destination, ImportFormatMode.UseDestinationStyles);
                    for (int i1 = 0; i1 < restNodes.Count; i1++)
                    {

                        Node node1 = restNodes[i1] is SmartTag || restNodes[i1] is Comment ? restNodes[i1] : importer.ImportNode(restNodes[i1], true);

                        if (node1 is SmartTag)
                        {
                            SmartTag smartTag = node1 as SmartTag;
                            NodeCollection runs = smartTag.GetChildNodes(NodeType.Run, true);
                            for (int j = 0; j < runs.Count; j++)
                            {
                                node1 = importer.ImportNode(runs[j], true);
                                insertAfterNode = insertAfterNode == null ? insertComposite.AppendChild(node1) : insertComposite.InsertAfter(node1, insertAfterNode);
                                if (node1 is Inline && runs[j] is Inline)
                                {
                                    TagHelper.SetFont((node1 as Inline).Font, (runs[j] as Inline).Font);
                                }
                            }
                        }
                        else
                        {
                            // A null anchor means there is no child to follow, so the node is
                            // appended and the paragraph's last child becomes the anchor.
                            if (insertAfterNode == null)
                            {
                                Node node2 = insertComposite.AppendChild(node1);

                                insertAfterNode = insertComposite.LastChild;
                                if (insertAfterNode is Inline)
                                {
                                    // force the character format to be equal
                                    TagHelper.SetFont((insertAfterNode as Inline).Font, (restNodes[i1] as Inline).Font);
                                }
                                else if (insertAfterNode is CompositeNode && !(insertAfterNode is SmartTag))
                                {
                                    List<Inline> sourceInlines = restNodes[i1] is Inline ? new List<Inline> { restNodes[i1] as Inline } : TagHelper.GetInlines(restNodes[i1] as CompositeNode);
                                    List<Inline> destinationInlines = TagHelper.GetInlines(insertAfterNode as CompositeNode);
                                    if (sourceInlines.Count == destinationInlines.Count)
                                    {
                                        for (int j = 0; j < sourceInlines.Count; j++)
                                        {
                                            // force the character format to be equal
                                            TagHelper.SetFont(destinationInlines[j].Font, sourceInlines[j].Font);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                insertComposite.InsertAfter(node1, insertAfterNode);
                                if (node1 is Inline)
                                {
                                    // force the character format to be equal
                                    TagHelper.SetFont((node1 as Inline).Font, (restNodes[i1] as Inline).Font);
                                }
                                else if (node1 is CompositeNode && !(node1 is SmartTag))
                                {
                                    List<Inline> sourceInlines = restNodes[i1] is Inline ? new List<Inline> { restNodes[i1] as Inline } : TagHelper.GetInlines(restNodes[i1] as CompositeNode);
                                    List<Inline> destinationInlines = TagHelper.GetInlines(node1 as CompositeNode);
                                    if (sourceInlines.Count == destinationInlines.Count)
                                    {
                                        for (int j = 0; j < sourceInlines.Count; j++)
                                        {
                                            // force the character format to be equal
                                            TagHelper.SetFont(destinationInlines[j].Font, sourceInlines[j].Font);
                                        }
                                    }
                                }
                                insertAfterNode = node1;
                            }
                        }
                        // The caller's new position is the first after node placed (or the last
                        // run unwrapped from it), not the end of all the after nodes.
                        if (i1 == 0) { returnToNode = insertAfterNode; }
                    }
                }

                if (returnToNode != null) { insertAfterNode = returnToNode; }

                // if resulting in an empty paragraph
                if (deleteMe != null) { deleteMe.Remove(); }
            }
            else if (String.IsNullOrEmpty(tagId) == false)
            {
                // 1. Clear content in old cell to erase tag.
                // 2. re-order insert sequence to come before paragraph to insert after
                if (insertAfter is Paragraph)
                {
                    // formatting for bookmarks
                    DocumentBuilder builder1 = new DocumentBuilder((insertAfter.Document as Document));
                    builder1.MoveTo(insertAfter);

                    // We need to lock down the imported paragraph to prevent it from importing in the target nodes formatting.
                    // Setup a dummy dummyDocument with the same paragraph formatting as insertAfter.
                    Document dummyDocument = new Document();
                    DocumentBuilder dummyBuilder = new DocumentBuilder(dummyDocument);
                    dummyBuilder.MoveTo(dummyDocument.FirstSection.Body.FirstParagraph);
                    TagHelper.SetFont(dummyBuilder.Font, builder1.Font);
                    // Add a dummy marker and get the last child which is the marker.
                    dummyBuilder.Write(SpecialTagConstants.TOBEREMOVEDMARKER);
                    // The marker is the anchor in the scratch paragraph. Before nodes go in front
                    // of it in reverse order and after nodes follow it, giving before, marker,
                    // after.
                    insertAfterNode = insertFirstNode = dummyDocument.FirstSection.Body.FirstParagraph.LastChild;

                    {
                        // KeepSourceFormatting carries the host's formatting into the scratch
                        // document. The same mode is used for the copy back into the host below.
                        NodeImporter importer1 = new NodeImporter(insertAfter.Document, dummyDocument, ImportFormatMode.KeepSourceFormatting);
                        int i = beforeNodes.Count - 1;
                        while (i >= 0)
                        {
                            Node node1 = beforeNodes[i] is SmartTag || beforeNodes[i] is Comment ? beforeNodes[i] : importer1.ImportNode(beforeNodes[i], true);
                            if (node1 is SmartTag)
                            {
                                SmartTag smartTag = node1 as SmartTag;
                                NodeCollection runs = smartTag.GetChildNodes(NodeType.Run, true);
                                for (int j = runs.Count - 1; j >= 0; --j)
                                {
                                    node1 = importer1.ImportNode(runs[j], true);
                                    insertFirstNode = insertFirstNode.ParentNode.InsertBefore(node1, insertFirstNode);
                                    if (node1 is Inline && runs[j] is Inline)
                                    {
                                        TagHelper.SetFont((node1 as Inline).Font, (runs[j] as Inline).Font);
                                    }
                                }
                            }
                            else
                            {
                                insertFirstNode.ParentNode.InsertBefore(node1, insertFirstNode);
                                if (beforeNodes[i] is Inline && node1 is Inline)
                                {
                                    // force the character format to be equal
                                    TagHelper.SetFont((node1 as Inline).Font, (beforeNodes[i] as Inline).Font);
                                }
                                else if (node1 is CompositeNode & !(node1 is SmartTag))
                                {
                                    List<Inline> sourceInlines = beforeNodes[i] is Inline ? new List<Inline> { beforeNodes[i] as Inline } : TagHelper.GetInlines(beforeNodes[i] as CompositeNode);
                                    List<Inline> destinationInlines = TagHelper.GetInlines(node1 as CompositeNode);
                                    if (sourceInlines.Count == destinationInlines.Count)
                                    {
                                        for (int j = 0; j < sourceInlines.Count; j++)
                                        {
                                            // force the character format to be equal
                                            TagHelper.SetFont(destinationInlines[j].Font, sourceInlines[j].Font);
                                        }
                                    }
                                }
                                insertFirstNode = node1;
                            }
                            i--;
                        }

                        if (restNodes.Count != 0)
                        {
                            for (int i1 = 0; i1 < restNodes.Count; i1++)
                            {
                                Node node1 = restNodes[i1] is SmartTag || restNodes[i1] is Comment ? restNodes[i1] : importer1.ImportNode(restNodes[i1], true);
                                if (node1 is SmartTag)
                                {
                                    SmartTag smartTag = node1 as SmartTag;
                                    NodeCollection runs = smartTag.GetChildNodes(NodeType.Run, true);
                                    for (int j = 0; j < runs.Count; j++)
                                    {
                                        node1 = importer1.ImportNode(runs[j], true);
                                        insertAfterNode.ParentNode.InsertAfter(node1, insertAfterNode);
                                        if (node1 is Inline && runs[j] is Inline)
                                        {
                                            TagHelper.SetFont((node1 as Inline).Font, (runs[j] as Inline).Font);
                                        }
                                        insertAfterNode = node1;
                                    }
                                }
                                else
                                {
                                    insertAfterNode.ParentNode.InsertAfter(node1, insertAfterNode);
                                    if (node1 is Inline)
                                    {
                                        // force the character format to be equal
                                        TagHelper.SetFont((node1 as Inline).Font, (restNodes[i1] as Inline).Font);
                                    }
                                    else if (node1 is CompositeNode & !(node1 is SmartTag))
                                    {
                                        List<Inline> sourceInlines = restNodes[i1] is Inline ? new List<Inline> { restNodes[i1] as Inline } : TagHelper.GetInlines(restNodes[i1] as CompositeNode);
                                        List<Inline> destinationInlines = TagHelper.GetInlines(node1 as CompositeNode);
                                        if (sourceInlines.Count == destinationInlines.Count)
                                        {
                                            for (int j = 0; j < sourceInlines.Count; j++)
                                            {
                                                // force the character format to be equal
                                                TagHelper.SetFont(destinationInlines[j].Font, sourceInlines[j].Font);
                                            }
                                        }
                                    }
                                    insertAfterNode = node1;
                                }
                            }
                        }

                        insertAfter.ChildNodes.Clear();
                        // Need to add the to be removed marker to the text since replace after doesn't find anything if the old paragraph is empty.
                        builder1.Write(SpecialTagConstants.TOBEREMOVEDMARKER);
                        // This first marker (headNode) is where the staged content is re-inserted,
                        // and it is removed once that content is in.
                        insertAfterNode = insertAfter.FirstChild;
                    }

                    // Keep track of the head node so we can remove it later.
                    Node headNode = insertAfterNode;

                    // Copies the staged paragraph back in order after headNode, again unwrapping
                    // smart tags into runs. The staged marker comes back with it and marks the
                    // join between the before and after text.
                    importer = new NodeImporter(dummyDocument, insertAfter.Document, ImportFormatMode.KeepSourceFormatting);

                    foreach (Node node in dummyDocument.FirstSection.Body.FirstParagraph.ChildNodes)
                    {
                        // Smart tags are unwrapped and their runs are imported individually.
                        Node node1 = node is SmartTag || node is Comment ? node : importer.ImportNode(node, true);
                        if (node1 is SmartTag)
                        {
                            SmartTag smartTag = node1 as SmartTag;
                            NodeCollection runs = smartTag.GetChildNodes(NodeType.Run, true);
                            foreach (Node r in runs)
                            {
                                node1 = importer.ImportNode(r, true);
                                insertAfterNode = insertAfterNode.ParentNode.InsertAfter(node1, insertAfterNode);
                                if (node1 is Inline && r is Inline)
                                {
                                    TagHelper.SetFont((node1 as Inline).Font, (r as Inline).Font);
                                }
                            }
                        }
                        else
                        {
                            insertAfterNode = insertAfterNode.ParentNode.InsertAfter(node1, insertAfterNode);
                        }
                    }

                    if (headNode != null && headNode.ParentNode != null)
                    {
                        // remove the marker
                        headNode.Remove();
                    }

                    // place cursor after the first to-be-removed marker
                    foreach (Node node in insertAfter.ChildNodes)
                    {
                        // The first run whose text is exactly the marker becomes the caller's
                        // insert position.
                        if (String.Compare(node.Range.Text, SpecialTagConstants.TOBEREMOVEDMARKER) == 0)
                        {
                            insertAfterNode = node;
                            break;
                        }
                    }

                    // Unless the caller asked to keep it, that marker run is deleted through
                    // RemoveArtificalInsertPosition.
                    if (!leaveArtificalInsertPosition)
                    {
                        RemoveArtificalInsertPosition(insertAfterNode);
                    }
                }
                else
                {
                    // no paragraph to recover the document into, just remove the placeholder
                    insertAfter.Range.Replace(tagId, String.Empty, new FindReplaceOptions { MatchCase = false, FindWholeWordsOnly = false });
                    // For a host that is not a paragraph, the tag text is simply replaced with
                    // nothing, ignoring case. insertAfterNode goes back to the original node if
                    // that node is still attached.
                    if (nextInsertAfterNode != null && nextInsertAfterNode.ParentNode != null)
                    {
                        insertAfterNode = nextInsertAfterNode;
                    }
                }
            }


            // Whichever branch ran, the dummy added for a leading table or an empty paragraph is
            // cleaned up, as long as it holds nothing but the marker.
            RemoveArtificalInsertPosition(insertDummyNode);

            
            return true;
        }

        /// <summary>
        /// Removes marker text that was left as an insert anchor. A run is deleted only when its
        /// text is exactly the marker. For a composite, every run equal to the marker is deleted,
        /// and the composite itself is deleted only when its runs' text put together is exactly one
        /// marker. A paragraph holding just a marker run loses the run and itself; one holding
        /// "Hello" plus a marker keeps "Hello". Null and detached nodes are ignored.
        /// </summary>
        public static void RemoveArtificalInsertPosition(Node node)
        {
            if (node != null)
            {
                if (node.ParentNode != null)
                {
                    if (node is Run)
                    {
                        if (String.Compare(node.Range.Text, SpecialTagConstants.TOBEREMOVEDMARKER) == 0)
                        {
                            node.Remove();
                        }
                    }
                    else if (node is CompositeNode)
                    {
                        StringBuilder builder = new StringBuilder();
                        foreach (Run run in (node as CompositeNode).GetChildNodes(NodeType.Run, true))
                        {
                            builder.Append(run.Range.Text);
                            if (String.Compare(run.Range.Text, SpecialTagConstants.TOBEREMOVEDMARKER) == 0)
                            {
                                run.Remove();
                            }
                        }
                        if (String.Compare(builder.ToString(), SpecialTagConstants.TOBEREMOVEDMARKER) == 0)
                        {
                            node.Remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the paragraph in or near composite, updates composite to it by reference, and
        /// returns the node that following content should go after. For a paragraph this is its
        /// last child; when it has none, an empty Write is tried and LastChild is read again. For a
        /// table, a configuration flag picks the walk. Off: move to the next composite sibling (or
        /// the parent) and return that paragraph's first child. On: climb to the enclosing body and
        /// return the last child of its first paragraph. Any other node type gives null.
        /// </summary>
        private static Node GetNextInsertAfterNode(ref CompositeNode composite)
        {
            Node nextInsertAfterNode = null;
            bool afterFlag = true;
            if (composite is Aspose.Words.Tables.Table)
            {
                while (composite != null && !(composite is Paragraph))
                {
                    if (composite is Body) { composite = (composite as Body).FirstParagraph; continue; }
                    // should maintain insert order
                    if (!CMSConfigurationSettings.GetConfigBoolean("cms.cre2193.feature.locked", false))
                    {
                        composite = (composite.NextSibling is CompositeNode) ? (composite.NextSibling as CompositeNode) : composite.ParentNode;
                        afterFlag = false;
                    }
                    else
                    {
                        composite = composite.ParentNode;
                        afterFlag = true;
                    }
                }
            }
            if (composite is Paragraph)
            {
                nextInsertAfterNode = afterFlag ? composite.LastChild : composite.FirstChild;
                if (nextInsertAfterNode == null)
                {
                    DocumentBuilder builder = new DocumentBuilder(composite.Document as Document);
                    builder.MoveTo(composite);
                    builder.Write(String.Empty);
                    nextInsertAfterNode = composite.LastChild;
                }
            }
            return nextInsertAfterNode;
        }

        /// <summary>
        /// Snapshots the font of every inline in nodes, descending into composites, keyed by the
        /// inline object itself. ApplyFonts writes these snapshots back onto the same objects.
        /// </summary>
        private static Dictionary<Inline, TagHelper.Font> ExtractFonts(List<Node> nodes)
        {
            Dictionary<Inline, TagHelper.Font> fonts = new Dictionary<Inline, TagHelper.Font>();
            foreach (Node node in nodes)
            {
                if (node is Inline)
                {
                    fonts[node as Inline] = new TagHelper.Font((node as Inline).Font);
                }
                else if (node is CompositeNode)
                {
                    Dictionary<Inline, TagHelper.Font> inlineFonts = ExtractFonts(new List<Node>((node as CompositeNode).ChildNodes.ToArray()));
                    foreach (Inline inline in inlineFonts.Keys)
                    {
                        fonts[inline] = inlineFonts[inline];
                    }
                }
            }
            return fonts;
        }

        private static void ApplyFonts(Dictionary<Inline, TagHelper.Font> fonts)
        {
            foreach (Inline inline in fonts.Keys)
            {
                TagHelper.SetFont(inline.Font, fonts[inline]);
            }
        }

        /// <summary>
        /// Splices source into destination while keeping the source's formatting. The first body
        /// node that is not a table is unpacked, and its children go straight into the host
        /// container after insertNode. Each later node is inserted as a sibling after the previous
        /// one in the host's parent. For example, host paragraph P with run R and source paragraphs
        /// S1 and S2 gives R followed by S1's runs inside P, then a copy of S2 after P. insertNode
        /// ends on the last child of the last node placed, and the result is always true.
        /// </summary>
        public static bool InsertDocument(Document source, Document destination, ref Node insertNode)
        {
            // Resolve the parent node to either the node provided, or the parent node of the node provided
            CompositeNode insertNodeParent = insertNode is CompositeNode ? insertNode as CompositeNode : insertNode.ParentNode;
            // Setup the importer that will import nodes from the source document into the destination document            
            NodeImporter importer = new NodeImporter(source, destination, ImportFormatMode.KeepSourceFormatting);

            CompositeNode importNodeParent = insertNodeParent.ParentNode;

            // Go through each section in the source document and copy them into the destination document
            // at the insertNodeParent.
            bool firstNodeToInsert = true;
            foreach (Section section in source.Sections)
            {
                foreach (Node node in section.Body)
                {
                    if (node is Paragraph && (node as Paragraph).IsEndOfSection && node.HasChildNodes == false) { continue; }

                    if (firstNodeToInsert && !(node is Aspose.Words.Tables.Table))
                    {
                        // insert a run of text, this step ensures we don't rely on tagging a paragraph with character style of the last object.
                        firstNodeToInsert = false;
                        foreach (Node parentNode in node as CompositeNode)
                        {
                            Node node1 = importer.ImportNode(parentNode, true);
                            insertNode = insertNodeParent.InsertAfter(node1, insertNode);
                        }
                        insertNodeParent = insertNode.ParentNode;
                    }
                    else
                    {
                        Node node1 = importer.ImportNode(node, true);
                        insertNodeParent = importNodeParent.InsertAfter(node1, insertNodeParent) as CompositeNode;
                        insertNode = insertNodeParent.LastChild;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Appends every Run found in node, depth first and in document order. Nodes that are
        /// neither runs nor composites add nothing.
        /// </summary>
        public static void AddRuns(Node node, ref List<Run> runs)
        {
            if (node is Run)
            {
                runs.Add(node as Run);
            }
            else if (node is CompositeNode)
            {
                foreach (Node child in node as CompositeNode)
                {
                    AddRuns(child, ref runs);
                }
            }
        }

        #endregion

        #region Directives

        #region Document

        /// <summary>
        /// Builds a stand-alone document from selected nodes of source. Cloning the source keeps
        /// its styles and first-section setup, then all body content, headers and footers are
        /// cleared and only the first section is kept. The nodes left by DistinctNodes are imported
        /// in order: block nodes go into the body after the previous one, and inline nodes go into
        /// the first paragraph. Any failure is logged and gives null.
        /// </summary>
        public static Document SubDocument(ITagDocument source, List<IDocumentNode> nodes)
        {
            try
            {
                Document document = source.Document.Clone();

                foreach (Section section in document.Sections)
                {
                    section.Body.ChildNodes.Clear();
                    section.HeadersFooters.Clear();
                }

                // remove additional sections
                for (int i = document.Sections.Count - 1; i > 0; i--) { document.Sections[i].Remove(); }

                DocumentBuilder builder = new DocumentBuilder(document);
                List<Node> distinctNodes = DistinctNodes(nodes);

                NodeImporter normalImport = new NodeImporter(source.Document, document, ImportFormatMode.UseDestinationStyles);

                Paragraph lastSourceParagraph = document.FirstSection.Body.FirstParagraph;
                builder.MoveTo(lastSourceParagraph);

                // workaround to propagate format to the target paragraph from the document builder i.e after inserting a paragraph, the first child is not inheriting the correct formatting.
                if (distinctNodes.Count > 0 && distinctNodes[0] is Paragraph)
                {
                    TagHelper.SetFormatSpacing(lastSourceParagraph.ParagraphFormat, (distinctNodes[0] as Paragraph).ParagraphFormat);
                }

                // The marker gives the empty first paragraph a run. When the first node is a
                // block, the paragraph itself is the anchor and is removed afterwards along with
                // the marker. Otherwise the marker run is the anchor and only that run is removed,
                // leaving the imported inlines in the paragraph.
                builder.Write(SpecialTagConstants.TOBEREMOVEDMARKER);
                Node insertAfterNode = distinctNodes.Count > 0 && distinctNodes[0] is CompositeNode ? lastSourceParagraph : lastSourceParagraph.FirstChild;
                Node insertDummyNode = insertAfterNode;

                foreach (Node docNode in distinctNodes) insertAfterNode = (docNode is CompositeNode) ? lastSourceParagraph.ParentNode.InsertAfter(normalImport.ImportNode(docNode, true), insertAfterNode) : lastSourceParagraph.InsertAfter(normalImport.ImportNode(docNode, true), insertAfterNode);
                if (insertDummyNode.ParentNode != null) { insertDummyNode.Remove(); }

                return document;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Turns document nodes into the list of top-level nodes to copy, in first-seen order. Null
        /// wrappers and null nodes are skipped, repeated references are kept once, and any node
        /// lying inside another listed node is dropped, because copying its ancestor already
        /// includes it. For example, [P, R inside P, P] gives [P].
        /// </summary>
        private static List<Node> DistinctNodes(List<IDocumentNode> documentnodes)
        {
            List<Node> copiedNodes = new List<Node>();
            List<Node> nodeCollection = new List<Node>();
            foreach (IDocumentNode documentnode in documentnodes)
            {
                if (documentnode != null && documentnode.Node != null && !nodeCollection.Contains(documentnode.Node))
                {
                    nodeCollection.Add(documentnode.Node);
                }
            }

            foreach (Node aspiredCloneNode in nodeCollection)
            {
                // Each node is checked against all the other listed nodes, with itself excluded,
                // because IsChild also counts an identical node as a match.
                if (!IsChild(aspiredCloneNode, RemoveFromCollection(aspiredCloneNode, nodeCollection)))
                {
                    copiedNodes.Add(aspiredCloneNode);
                }
            }
            return copiedNodes;
        }

        private static List<Node> RemoveFromCollection(Node node, List<Node> nodes)
        {
            List<Node> resultCollection = new List<Node>();
            foreach (Node residentNode in nodes)
            {
                if (residentNode != node)
                {
                    resultCollection.Add(residentNode);
                }
            }
            return resultCollection;
        }

        /// <summary>
        /// Returns true when node is one of nodes, or a descendant of any composite among them,
        /// searching each tree depth first. Nodes are compared by reference.
        /// </summary>
        private static bool IsChild(Node node, List<Node> nodes)
        {
            foreach (Node checkNode in nodes)
            {
                if (checkNode == node)
                {
                    return true;
                }
                else if (checkNode is CompositeNode)
                {
                    if (IsChild(node, new List<Node>((checkNode as CompositeNode).ChildNodes.ToArray())))
                    {
                        return true;
                    }
                }
            }
            return false;
        }




        #endregion

        #region Text

        /// <summary>
        /// Returns whatever part of the tag's formatting string is not a recognised code, without
        /// changing anything. Codes are stripped in the same order ApplyFormatting uses, so when
        /// every code is recognised only whitespace remains. Tags without formatting give an empty
        /// string. For example, "[format upper b]" leaves just spaces.
        /// </summary>
        public static string ReplaceFormatting(ITag tag)
        {
            if (!(tag is IFormattedTag) || String.IsNullOrEmpty((tag as IFormattedTag).Formatting)) { return String.Empty; }

            string formatting = (tag as IFormattedTag).Formatting;
            // Drops the word "format" and the brackets, so "[format u b]" becomes " u b".
            formatting = formatting.Replace(new Regex("format", RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value, String.Empty);
            formatting = formatting.Replace("[", String.Empty);
            formatting = formatting.Replace("]", String.Empty);

            // upper & lower cases
            string upperCase = new Regex(UPPER, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            // Each code is found by its first case-insensitive match, and then every occurrence of
            // that exact matched text is removed with the case-sensitive String.Replace. So "b b"
            // loses both letters.
            if (!String.IsNullOrEmpty(upperCase)) { formatting = formatting.Replace(upperCase, String.Empty); }

            string lowerCase = new Regex(LOWER, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            if (!String.IsNullOrEmpty(lowerCase)) { formatting = formatting.Replace(lowerCase, String.Empty); }

            string titleCaseAll = new Regex(TITLECASEALL, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            if (!String.IsNullOrEmpty(titleCaseAll)) { formatting = formatting.Replace(titleCaseAll, String.Empty); }

            string titleCase = new Regex(TITLECASE, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            if (!String.IsNullOrEmpty(titleCase)) { formatting = formatting.Replace(titleCase, String.Empty); }

            // custom formatting
            string backColor = new Regex(BACKCOLOR, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            if (!String.IsNullOrEmpty(backColor)) { formatting = formatting.Replace(backColor, String.Empty); }

            string foreColor = new Regex(FORECOLOR, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            if (!String.IsNullOrEmpty(foreColor)) { formatting = formatting.Replace(foreColor, String.Empty); }

            // Here the custom code is only stripped; tag.Value is read but the code is not
            // applied.
            string custom = new Regex(CUSTOM, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            string original = tag.Value;
            if (!String.IsNullOrEmpty(custom)) { formatting = formatting.Replace(custom, String.Empty); }

            string underline = new Regex(UNDERLINE, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            if (!String.IsNullOrEmpty(underline)) { formatting = formatting.Replace(underline, String.Empty); }

            string bold = new Regex(BOLD, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            if (!String.IsNullOrEmpty(bold)) { formatting = formatting.Replace(bold, String.Empty); }

            string strike = new Regex(STRIKE, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            if (!String.IsNullOrEmpty(strike)) { formatting = formatting.Replace(strike, String.Empty); }

            string italic = new Regex(ITALIC, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            if (!String.IsNullOrEmpty(italic)) { formatting = formatting.Replace(italic, String.Empty); }

            return formatting;
        }

        /// <summary>
        /// Applies formatting codes. Colour, underline, bold, strike-through and italic go onto the
        /// run's font, while the custom c: format and the case codes change the returned text. Null
        /// or empty formatting or value returns value unchanged. For example, "[format upper b]"
        /// with "smith" makes the run bold and returns "SMITH".
        /// </summary>
        public static string ApplyFormatting(Inline run, string formatting, string value)
        {
            if (String.IsNullOrEmpty(formatting) || String.IsNullOrEmpty(value))
            {
                return value;
            }

            formatting = formatting.Replace(new Regex("format", RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value, String.Empty);
            formatting = formatting.Replace("[", String.Empty);
            formatting = formatting.Replace("]", String.Empty);

            // upper & lower cases
            string upperCase = new Regex(UPPER, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            if (!String.IsNullOrEmpty(upperCase)) { formatting = formatting.Replace(upperCase, String.Empty); }

            string lowerCase = new Regex(LOWER, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            if (!String.IsNullOrEmpty(lowerCase)) { formatting = formatting.Replace(lowerCase, String.Empty); }

            string titleCaseAll = new Regex(TITLECASEALL, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            if (!String.IsNullOrEmpty(titleCaseAll)) { formatting = formatting.Replace(titleCaseAll, String.Empty); }

            string titleCase = new Regex(TITLECASE, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            if (!String.IsNullOrEmpty(titleCase)) { formatting = formatting.Replace(titleCase, String.Empty); }

            // custom formatting
            string backColor = new Regex(BACKCOLOR, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            if (!String.IsNullOrEmpty(backColor))
            {
                // Any exception while setting the colour is logged as a warning. The code is still
                // stripped, so it is not reported as unrecognised.
                string[] components = backColor.Split(':');
                if (components.Length == 2)
                {
                    try
                    {
                        run.Font.HighlightColor = Color.FromName(components[1]);
                    }
                    catch (Exception)
                    {
                        CMSLogger.Logger.WarnFormat("Invalid Back Color '{0}'", components[1]);
                    }
                }
                formatting = formatting.Replace(backColor, String.Empty);
            }

            string foreColor = new Regex(FORECOLOR, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            if (!String.IsNullOrEmpty(foreColor))
            {
                string[] components = foreColor.Split(':');
                if (components.Length == 2)
                {
                    try
                    {
                        run.Font.Color = Color.FromName(components[1]);
                    }
                    catch (Exception)
                    {
                        CMSLogger.Logger.WarnFormat("Invalid Fore Color '{0}'", components[1]);
                    }
                }
                formatting = formatting.Replace(foreColor, String.Empty);
            }

            string custom = new Regex(CUSTOM, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            if (!String.IsNullOrEmpty(custom))
            {
                string[] components = custom.Split(':');
                if (components.Length == 2)
                {
                    try
                    {
                        // Wraps the spec as a composite-format item, so "yyyy" becomes "{0:yyyy}"
                        // and String.Format applies it to the parsed value. A date spec first
                        // passes value through DateTimeUtil.Parse.
                        string localFormatting = String.Format("{{0:{0}}}", components[1]);
                        object parsedValue = null;
                        switch (components[1][0])
                        {
                            case YEAR:
                            case MONTH:
                            case DAY:
                            case LONGDAY:
                            case HOUR:
                            case HOUR24:
                            case MINUTE:
                            case SECOND:
                            case SECONDFRACTION:
                            case SECONDFRACTIONTRIMMED:
                            case AMPM:
                            case LONGAMPM:
                            case TIMEZONE:
                            case SHORTDATESHORTTIME:
                            case SHORTDATELONGTIME:
                            case RFC1123:
                            case UNIVERSAL:
                                parsedValue = DateTimeUtil.Parse(value);
                                break;
                            default:
                                StringBuilder parsedNumbers = new StringBuilder();
                                foreach (char c in value) { if (Char.IsNumber(c) || c == '.' || c == '+' || c == '-') { parsedNumbers.Append(c); } }
                                parsedValue = Convert.ToDouble(parsedNumbers.ToString());
                                break;
                        }
                        value = string.Format(localFormatting, parsedValue);
                    }
                    catch (Exception)
                    {
                        // Any parse or format failure logs a warning and leaves value as it was.
                        // The code is stripped either way.
                        CMSLogger.Logger.WarnFormat("Failed to apply the custom formatting '{0}' to '{1}'", components[1], value);
                    }
                }
                formatting = formatting.Replace(custom, String.Empty);
            }

            string underline = new Regex(UNDERLINE, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            if (!String.IsNullOrEmpty(underline))
            {
                run.Font.Underline = Underline.Single;
                formatting = formatting.Replace(underline, String.Empty);
            }

            string bold = new Regex(BOLD, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            if (!String.IsNullOrEmpty(bold))
            {
                run.Font.Bold = true;
                formatting = formatting.Replace(bold, String.Empty);
            }

            string strike = new Regex(STRIKE, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            if (!String.IsNullOrEmpty(strike))
            {
                run.Font.StrikeThrough = true;
                formatting = formatting.Replace(strike, String.Empty);
            }

            string italic = new Regex(ITALIC, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            if (!String.IsNullOrEmpty(italic))
            {
                run.Font.Italic = true;
                formatting = formatting.Replace(italic, String.Empty);
            }

            // Whatever is left after all known codes is logged unless it is only whitespace;
            // processing still finishes.
            if (String.IsNullOrEmpty(formatting.Trim()) == false)
            {
                CMSLogger.Logger.WarnFormat("Unrecognised formatting characters '{0}'", formatting);
            }

            // Case changes run last, on text that may already be custom-formatted, and stack in
            // this order: upper, lower, capital first letter, then title case for all words. For
            // example, "hello world" gives "Hello world" with titlecase and "Hello World" with
            // titlecaseall.
            if (!String.IsNullOrEmpty(upperCase)) { value = value.ToUpper(); }

            if (!String.IsNullOrEmpty(lowerCase)) { value = value.ToLower(); }

            if (!String.IsNullOrEmpty(titleCase) && !String.IsNullOrEmpty(value))
            {
                value = string.Format("{0}{1}", Char.ToUpper(value[0]), (value.Length>1 ? value.Substring(1, value.Length - 1) : string.Empty));
            }

            // ToTitleCase follows the current culture and leaves words that are entirely in
            // capitals alone, which is why the text is lowercased first.
            if (!String.IsNullOrEmpty(titleCaseAll) && !String.IsNullOrEmpty(value))
            {
                value = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(value.ToLower());
            }
                
            return value;
        }

        /// <summary>
        /// Applies formatting codes across a list of runs, such as those collected by
        /// InsertDocument. The title-case codes are stripped once up front because they act on the
        /// run sequence as a whole. Every other code is parsed again for each run and applied to
        /// each non-null run. An empty list or empty formatting does nothing.
        /// </summary>
        public static void ApplyFormatting(List<Run> runs, string formatting)
        {
            if (String.IsNullOrEmpty(formatting) || runs.Count == 0) { return; }

            // content case operations - need to modify whole field of runs    
            string titleCaseAll = new Regex(TITLECASEALL, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            if (!String.IsNullOrEmpty(titleCaseAll)) { formatting = formatting.Replace(titleCaseAll, String.Empty); }

            string titleCase = new Regex(TITLECASE, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value;
            if (!String.IsNullOrEmpty(titleCase)) { formatting = formatting.Replace(titleCase, String.Empty); }

            foreach (Run defaultRun in runs)
            {
                if (defaultRun == null) { continue; }
                // The "format" keyword and the brackets are stripped from a fresh copy on each
                // pass, so every run starts from the same code string.
                string discardableFormatting = formatting.Replace(new Regex("format", RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(formatting).Value, String.Empty);
                discardableFormatting = discardableFormatting.Replace("[", String.Empty);
                discardableFormatting = discardableFormatting.Replace("]", String.Empty);

                // upper & lower cases
                string upperCase = new Regex(UPPER, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(discardableFormatting).Value;
                if (!String.IsNullOrEmpty(upperCase)) { discardableFormatting = discardableFormatting.Replace(upperCase, String.Empty); }

                string lowerCase = new Regex(LOWER, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(discardableFormatting).Value;
                if (!String.IsNullOrEmpty(lowerCase)) { discardableFormatting = discardableFormatting.Replace(lowerCase, String.Empty); }

                // custom formatting
                string backColor = new Regex(BACKCOLOR, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(discardableFormatting).Value;
                if (!String.IsNullOrEmpty(backColor))
                {
                    string[] components = backColor.Split(':');
                    if (components.Length == 2)
                    {
                        try
                        {
                            defaultRun.Font.HighlightColor = Color.FromName(components[1]);
                        }
                        catch (Exception)
                        {
                            CMSLogger.Logger.WarnFormat("Invalid Back Color '{0}'", components[1]);
                        }
                    }
                    discardableFormatting = discardableFormatting.Replace(backColor, String.Empty);
                }

                string foreColor = new Regex(FORECOLOR, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(discardableFormatting).Value;
                if (!String.IsNullOrEmpty(foreColor))
                {
                    string[] components = foreColor.Split(':');
                    if (components.Length == 2)
                    {
                        try
                        {
                            defaultRun.Font.Color = Color.FromName(components[1]);
                        }
                        catch (Exception)
                        {
                            CMSLogger.Logger.WarnFormat("Invalid Fore Color '{0}'", components[1]);
                        }
                    }
                    discardableFormatting = discardableFormatting.Replace(foreColor, String.Empty);
                }

                // character format operations, apply to all characters    
                string underline = new Regex(UNDERLINE, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(discardableFormatting).Value;
                if (!String.IsNullOrEmpty(underline))
                {
                    defaultRun.Font.Underline = Underline.Single;
                    discardableFormatting = discardableFormatting.Replace(underline, String.Empty);
                }

                string bold = new Regex(BOLD, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(discardableFormatting).Value;
                if (!String.IsNullOrEmpty(bold))
                {
                    defaultRun.Font.Bold = true;
                    discardableFormatting = discardableFormatting.Replace(bold, String.Empty);
                }

                string strike = new Regex(STRIKE, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(discardableFormatting).Value;
                if (!String.IsNullOrEmpty(strike))
                {
                    defaultRun.Font.StrikeThrough = true;
                    discardableFormatting = discardableFormatting.Replace(strike, String.Empty);
                }

                string italic = new Regex(ITALIC, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(discardableFormatting).Value;
                if (!String.IsNullOrEmpty(italic))
                {
                    defaultRun.Font.Italic = true;
                    discardableFormatting = discardableFormatting.Replace(italic, String.Empty);
                }

                if (String.IsNullOrEmpty(discardableFormatting.Trim()) == false)
                {
                    CMSLogger.Logger.WarnFormat("Unrecognised formatting characters '{0}'", discardableFormatting);
                }

                // Upper and lower case change each run's text separately. Because lower runs
                // second, it wins when both codes are given.
                if (!String.IsNullOrEmpty(upperCase)) { defaultRun.Text = defaultRun.Text.ToUpper(); }

                if (!String.IsNullOrEmpty(lowerCase)) { defaultRun.Text = defaultRun.Text.ToLower(); }
            }
            // execute a second time, this time targetting whole literal

            if (!String.IsNullOrEmpty(titleCaseAll))
            {
                // Title case is applied run by run, so a word split across two runs is treated as
                // two words. Runs holding only whitespace are left as they are.
                foreach (Run defaultRun in runs)
                {
                    if (!String.IsNullOrWhiteSpace(defaultRun.Text))
                    {
                        defaultRun.Text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(defaultRun.Text.ToLower());
                    }
                }
            }

            if (!String.IsNullOrEmpty(titleCase) && !String.IsNullOrEmpty(runs[0].Text))
            {
                // find the first run that has text in it
                foreach (Run defaultRun in runs)
                {
                    // use the first non blank
                    if (!String.IsNullOrEmpty(defaultRun.Text))
                    {
                        // Only the first run with text gets its first character capitalised, and
                        // later runs are left as they are. Runs "hello " and "world" become "Hello
                        // " and "world".
                        defaultRun.Text = string.Format("{0}{1}", Char.ToUpper(defaultRun.Text[0]), (defaultRun.Text.Length > 1 ? defaultRun.Text.Substring(1, defaultRun.Text.Length - 1) : string.Empty));
                        break;
                    }
                }
            }
        }

        #endregion

        #region Images

        /// <summary>
        /// Resolves a tag value to a library document. A value containing a backslash is looked up
        /// as a library path; any other value is scanned for numeric ids. When that finds nothing,
        /// the value is looked up as a Word file name in the Templates library. The finally block
        /// logs a warning when the first lookup found nothing; with cms.library.debug.download on,
        /// it logs the elapsed milliseconds at error level.
        /// </summary>
        public static IDocumentInfo GetDocument(string value)
        {
            long before = DateTime.Now.Ticks;
            IDocumentInfo original = null;

            try
            {
                original = value.Contains(PATH_SEPARATOR) ? GetDocumentRelativePath(value) : GetDocumentExplicit(value);
                return original == null ? GetDocumentUsingLegacyLetterheadFormat(value) : original;
            }
            finally
            {
                if (original == null)
                {
                    CMSLogger.Logger.WarnFormat("Could not resolve document for tag {0}", value);
                }
                else if (CMSConfigurationSettings.GetConfigBoolean("cms.library.debug.download", false))
                {
                    CMSLogger.Logger.ErrorFormat("{0} milliseconds to find {1}:{2}", new TimeSpan(DateTime.Now.Ticks - before).TotalMilliseconds, original.ID, original.Name);
                }
            }
        }

        /// <summary>
        /// Accepts only valid file names with a .doc, .docx, .dot or .dotx extension in any case.
        /// It finds the library descriptor named "Templates", ignoring case, and returns the first
        /// document in it whose name equals value, ignoring case. A missing library, no match, or
        /// any exception gives null, and exceptions are logged.
        /// </summary>
        private static IDocumentInfo GetDocumentUsingLegacyLetterheadFormat(string value)
        {
            try
            {
                if (!FileSystemLayer.IsValidFileName(value)) { return null; }
                string extension = FileSystemLayer.GetExtension(value);
                if (string.Compare(extension, ".doc", true) != 0 && string.Compare(extension, ".docx", true) != 0 && string.Compare(extension, ".dot", true) != 0 && String.Compare(extension, ".dotx", true) != 0) { return null; }
                List<IDocumentLibraryInfoDescriptor> descriptors = DocumentLibraryUtil.Instance.Session.FindAllDescriptors();
                // checking for builtin name, this is by design as the limitation of the function dictates it.
                IDocumentLibraryInfoDescriptor required = null;
                foreach (IDocumentLibraryInfoDescriptor descriptor in descriptors) { if (string.Compare(descriptor.Name, "Templates", true) == 0) { required = descriptor; break; } }
                if (required == null) { return null; }

                List<IDocumentInfo> documents = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(required);
                foreach (IDocumentInfo doc in documents)
                {
                    if (string.Compare(doc.Name, value, true) == 0)
                    {
                        return doc;
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            return null;
        }

        private static IDocumentInfo GetDocumentRelativePath(string value)
        {
            return DocumentLibraryUtil.Instance.Session.FindLibraryDocumentByPath(value);
        }

        /// <summary>
        /// Returns true when the two strings are equal after trimming, ignoring case. It also
        /// returns true when formatted equals the tag text that TextReplacementController produces
        /// for unformatted with the default expression text, compared the same way.
        /// </summary>
        public static bool Matches(string unformatted, string formatted)
        {
            return String.Compare(unformatted.Trim(), formatted.Trim(), true) == 0 || String.Compare(formatted.Trim(), TextReplacementController.Instance.FormatTagText(unformatted, SpecialTagConstants.DEFAULT_EXPRESSION_TEXT).Trim(), true) == 0;
        }

        /// <summary>
        /// Treats every run of digits in value as a candidate document id and returns the first one
        /// the master session finds. For example, "logo 12 v3" tries 12 and then 3. A failed lookup
        /// for one id is logged and the next id is tried. A digit run too large for Int32 makes
        /// Convert throw before any lookup; the outer catch logs it and returns null.
        /// </summary>
        private static IDocumentInfo GetDocumentExplicit(string value)
        {
            try
            {
                if (string.IsNullOrEmpty(value)) { return null; }
                List<int> ids = new List<int>();
                // "([0-9])+" matches whole digit runs. Match.Value is the entire run, even though
                // the group captures only its last digit.
                foreach (Match match in new Regex(@"([0-9])+", RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Matches(value))
                {
                    ids.Add(Convert.ToInt32(match.Value));
                }
                foreach (int id in ids)
                {
                    IDocumentInfo document = null;
                    try
                    {
                        document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(id, null);
                        if (document != null) { return document; }
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.Error(ex);
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return null;
            }
        }

        #endregion

        #region Form fields

        /// <summary>
        /// Returns true if the checkbox state is checked else unchecked.
        /// </summary>
        /// <param name="value"></param>
        public static bool ToFormFieldCheckBoxBoolean(string value)
        {
            // Only configured words count as checked, so with the default list "TRUE" gives true
            // but "1" gives false.
            return ToFormFieldCheckBoxString(value) == FORMFIELD_CHECKBOX_CHECKED;
        }

        #endregion
        #endregion

        #region Helper Functions

        public static string Unprotect(ITag tag)
        {
            return Unprotect(tag.Data);
        }

        /// <summary>
        /// Drops everything up to and including the first backslash, and removes the last
        /// backslash, keeping the text between them and after them. Any backslashes in between
        /// stay. For example, "ab\cd\ef" has its first backslash at index 2 and its last at 5, and
        /// gives "cdef". Null, empty, or data with fewer than two backslashes is returned
        /// unchanged.
        /// </summary>
        public static string Unprotect(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return data;
            }

            int first = data.IndexOf('\\');
            int last = data.LastIndexOf('\\');

            if (first == -1 || first == last)
            {
                return data;
            }

            StringBuilder builder = new StringBuilder();
            builder.Append(data.Substring(first + 1, last - (first + 1)));
            builder.Append(data.Substring(last + 1, data.Length - (last + 1)));
            return builder.ToString();
        }

        public static string Strip(ITag tag)
        {
            return Strip(tag.Data, tag.Opening, tag.Closing);
        }

        /// <summary>
        /// Returns the trimmed text between the first opening and the last closing. Exactly one
        /// character is skipped at the opening's position. A closing escaped with a backslash at
        /// the very end is cut before the backslash. A missing opening starts the text at 0, and a
        /// missing closing ends it at the data's end. For example, "{name}" gives "name" and "{a\}"
        /// gives "a". If the closing comes before the opening, Substring throws.
        /// </summary>
        public static string Strip(string data, string opening, string closing)
        {
            if (String.IsNullOrEmpty(data))
            {
                return String.Empty;
            }
			int startIndex = data.IndexOf(opening);
			startIndex = startIndex == -1 ? 0 : startIndex + 1;
			int endIndex = 0;
			// This is a backslash followed by closing, so "}" gives "\}".
			string rsolidusClosing = string.Format(@"\{0}", closing);
			if (data.EndsWith(rsolidusClosing))
			{
				endIndex = data.LastIndexOf(rsolidusClosing);
			}
			else
			{
				endIndex = data.LastIndexOf(closing);
			}
			endIndex = endIndex == -1 ? data.Length : endIndex;
			return data.Substring(startIndex, endIndex - startIndex).Trim();

        }

        #endregion
    }
}
