/*
 * Handles a document-inclusion tag during an Aspose.Words find-and-replace: it looks up the
 * archived document named by the tag, downloads it, copies it to a temporary file and prepares it
 * as a source, then inserts it at the matched node. Before insertion, the tag's format text is
 * scanned for numbering keywords and then formatting keywords; each keyword is stripped once
 * recognised, and whatever text remains is applied as formatting to the inserted runs. After
 * insertion, the inserted list paragraphs are either joined to the destination's governing list or
 * moved to a new list that restarts at a given number. The private helpers find that governing
 * list format, choose a default insert mode and gather the inserted list paragraphs. Once the
 * downloaded file is confirmed to exist, the temporary copy is deleted and the document is popped
 * from the assembly stack on every exit path.
 */
using System;
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Lists;
using Aspose.Words.Replacing;
using CMS.Business.Archive;
using CMS.Business.Doc;
using CMS.Business.Tag.Util;
using CMS.Business.Util;

namespace CMS.Business.Tag.Language.Interpreters
{
    public class TagDirectiveCompilerDocument
        : ITagDirectiveCompiler
    {
        /// <summary>
        /// Extensions that IsCompatible checks the included document against; a missing document or
        /// any other type makes the tag be skipped.
        /// </summary>
        static private readonly String[] DOC_EXTS = { ".dot", ".doc", ".docx", ".dotx", ".html", ".rtf" };
        /// <summary>
        /// Numbering keywords are matched against the lowercased directive text, so they are
        /// recognised whatever their case in the tag.
        /// </summary>
        static private readonly String CONTINUE_NUMBERING = "continuenumbering";
        static private readonly String RESTART_NUMBERING = "restartnumbering";
        /// <summary>
        /// This keyword is 19 characters long, which is the offset used below to read the number
        /// that follows it.
        /// </summary>
        static private readonly String RESTART_NUMBERING_AT = "restartnumberingat=";

        #region ITagDirectiveCompiler Members

        public TagProfile Profile { get { return TagProfile.Simple; } }
        public String Directive { get { return SpecialTagConstants.DOCUMENT; } }

        /// <summary>
        /// Formatting keywords are looked for only after any numbering keyword has been removed
        /// from the directive text.
        /// </summary>
        public static readonly String SOURCE_FORMATTING = "keepsourceformatting";
        public static readonly String DESTINATION_FORMATTING = "keepdestinationformatting";

        /// <summary>
        /// Returns false without touching the match or action when the tag is not a document tag,
        /// and returns false after logging when an exception is thrown during insertion. Every
        /// other path returns true, and every path that runs past the tag check sets
        /// ReplaceAction.Skip, so Aspose writes no replacement text and the content is inserted by
        /// direct node edits instead.
        /// </summary>
        public Boolean Compile(ITagProfileCompiler compiler,
            ReplacingArgs e, ref ReplaceAction action, ref List<Node> deletenodes)
        {

            if (!PrimitiveTagHelper.IsDocumentTag(compiler.Tag))
                return false;

            string downloadedCopy = string.Empty;
            // The replacement is cleared before any early return, so a skipped tag never has
            // replacement text.
            e.Replacement = string.Empty;

            IDocumentInfo document = PrimitiveTagHelper.GetDocument(compiler.Tag.Name);
            if (document == null || !PrimitiveTagHelper.IsCompatible(document, DOC_EXTS))
            {
                action = ReplaceAction.Skip;
                return true;
            }

            string archiveFile = AssembledDocumentFactory.DownloadDocument(document);
            if (!FileSystemLayer.FileExists(archiveFile))
            {
                action = ReplaceAction.Skip;
                return true;
            }

            try
            {
                // A refused push skips the tag without inserting anything.
                if (!AssembledDocumentFactory.SafePushDocumentToStack(document))
                {
                    action = ReplaceAction.Skip;
                    return true;
                }

                // we need a scratch copy, since Word manipulates files.
                downloadedCopy = AsposeSaveHelper.ToAsposeCompatibleFile(FileSystemLayer.GetTempFileName(), FileSystemLayer.GetExtension(document.Name), true);
                // String.Intern returns one shared instance for equal path strings, so concurrent
                // compiles that copy the same archive file serialise on that lock while compiles
                // of different files do not.
                lock (String.Intern(archiveFile))
                {
                    FileSystemLayer.FileCopy(archiveFile, downloadedCopy);
                    CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + downloadedCopy + "'");
                }

                ICompilerState state = compiler.State;
                Document workingSource = TaggedDocumentHelper.PrepareDocument(e.MatchNode.Document as Document, downloadedCopy, document, compiler.Tag, compiler.Tags, ref state);

                Node current = e.MatchNode;
                e.Replacement = string.Empty;

                NumberingFormat numberFormat = NumberingFormat.ContinueNumbering;
                int startNumber = 1;
                // Default reference list for MaintainNumbering: the nearest list-item paragraph
                // found by walking back from the match node. The restart and continue modes do not
                // use it.
                ListFormat existingListFormatReference = GetLastListFormat(current);
                //lets parse our input for the following terms; continueNumbering (default), restartnumbering and restartnumberingat=

                String directive = new System.Text.RegularExpressions.Regex(SpecialTagConstants.FORMAT_EXPRESSION, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline, CMS.Config.CMSConfigurationSettings.RegexTimeout)
                                                   .Match(compiler.Tag.Data).Value.Trim().ToLower();

                // Order matters: restartnumberingat= is tested before restartnumbering because the
                // shorter keyword is a prefix of the longer one and would match first. If several
                // keywords are present, only the first tested one is applied.
                if (directive.IndexOf(CONTINUE_NUMBERING) != -1)
                {
                    numberFormat = NumberingFormat.ContinueNumbering;
                    directive = directive.Replace(CONTINUE_NUMBERING, String.Empty);
                }
                else if (directive.IndexOf(RESTART_NUMBERING_AT) != -1)
                {
                    // Example: for directive "restartnumberingat=5 keepsourceformatting",
                    // keywordStart is 0 and keywordEnd is 20, so Substring(19, 1) yields "5".
                    // startNumber becomes 5, and the directive is left as " keepsourceformatting".
                    int keywordStart = directive.IndexOf(RESTART_NUMBERING_AT);
                    int keywordEnd = directive.IndexOf(" ", keywordStart);
                    if (keywordEnd == -1)
                        keywordEnd = directive.Length;
                    try
                    {
                        startNumber = System.Convert.ToInt32(directive.Substring(keywordStart + 19, keywordEnd - (keywordStart + 19)));
                        directive = directive.Replace(String.Format("{0}{1}", RESTART_NUMBERING_AT, startNumber), String.Empty);
                        numberFormat = NumberingFormat.RestartNumbering;
                    }
                    catch (Exception)
                    {
                        // A value that does not convert strips only the keyword. numberFormat then
                        // stays ContinueNumbering and startNumber stays 1.
                        directive = directive.Replace(RESTART_NUMBERING_AT, String.Empty);
                    }
                }
                else if (directive.IndexOf(RESTART_NUMBERING) != -1)
                {
                    startNumber = 1;
                    numberFormat = NumberingFormat.RestartNumbering;
                    directive = directive.Replace(RESTART_NUMBERING, String.Empty);
                }
                else
                {
                    // With no numbering keyword, numbering is maintained. When the tag's own
                    // paragraph is a list item from a real list, rather than a list style
                    // definition, its list format replaces the one found by the backward search.
                    Paragraph cp = current is Paragraph ? current as Paragraph : current.ParentNode as Paragraph;
                    if (cp != null && cp.IsListItem && !cp.ListFormat.List.IsListStyleDefinition)
                        existingListFormatReference = cp.ListFormat;
                    numberFormat = NumberingFormat.MaintainNumbering;
                }

                //lets parse our input for the following terms; UseDestinationFormatting, UseSourceFormatting
                InsertFormatting insertMode = DetectFormatting(current);
                if (directive.IndexOf(SOURCE_FORMATTING) != -1)
                {
                    insertMode = InsertFormatting.UseSourceFormatting;
                    directive = directive.Replace(SOURCE_FORMATTING, String.Empty);
                }
                else if (directive.IndexOf(DESTINATION_FORMATTING) != -1)
                {
                    insertMode = InsertFormatting.UseDestinationFormatting;
                    directive = directive.Replace(DESTINATION_FORMATTING, String.Empty);
                }

                List<Run> runs = new List<Run>();
                // The font is captured before InsertDocument because current is passed by
                // reference and may point to a different node afterwards.
                TagHelper.Font currentFont = (current is Inline) ? new TagHelper.Font((current as Inline).Font) : null;

                PrimitiveTagHelper.InsertDocument(workingSource, e.MatchNode.Document as Document, ref current, e.Match.Value, ref runs, insertMode, false, false);
                if (runs != null && runs.Count > 0)
                    PrimitiveTagHelper.ApplyFormatting(runs, directive);
                // With destination formatting, the tag's original font is copied onto every
                // inserted run.
                if (currentFont != null && insertMode == InsertFormatting.UseDestinationFormatting)
                {
                    foreach (Inline inline in runs)
                        TagHelper.SetFont(inline.Font, currentFont);
                }

                //Implement the list number restart code.
                if (numberFormat == NumberingFormat.MaintainNumbering && existingListFormatReference != null)
                {
                    // Each inserted list paragraph from the same source list joins the
                    // destination's list. Only the first paragraph is set to the destination's
                    // level; the others keep their own level numbers.
                    List<Aspose.Words.Paragraph> numberedParagraphs = ContiguousNumberedParagraphs(runs);
                    for (int i = 0; i < numberedParagraphs.Count; i++)
                    {
                        numberedParagraphs[i].ListFormat.List = existingListFormatReference.List;
                        if (i == 0)
                            numberedParagraphs[i].ListFormat.ListLevelNumber = existingListFormatReference.ListLevelNumber;
                    }
                }

                if (numberFormat == NumberingFormat.RestartNumbering)
                {
                    List<Aspose.Words.Paragraph> numberedParagraphs = ContiguousNumberedParagraphs(runs);
                    if (numberedParagraphs.Count > 0)
                    {
                        // A new list is created from the inserted list's style, or as a copy of
                        // the list when it has no style, so the restart does not renumber the
                        // source list. StartAt is set on the first paragraph's level.
                        Aspose.Words.Lists.List restart = numberedParagraphs[0].ListFormat.List.Style != null ? numberedParagraphs[0].Document.Lists.Add(numberedParagraphs[0].ListFormat.List.Style) : numberedParagraphs[0].Document.Lists.AddCopy(numberedParagraphs[0].ListFormat.List);
                        for (int i = 0; i < numberedParagraphs.Count; i++)
                        {
                            // List is reassigned before StartAt is set, so the level being changed
                            // belongs to the new list rather than to the inserted document's
                            // original list.
                            numberedParagraphs[i].ListFormat.List = restart;
                            if (i == 0)
                                numberedParagraphs[i].ListFormat.ListLevel.StartAt = startNumber;
                        }
                    }
                }

                action = ReplaceAction.Skip;
                return true;
            }
            catch (Exception err)
            {
                CMSLogger.Logger.Error(err);
                action = ReplaceAction.Skip;
                return false;
            }
            finally
            {
                FileSystemLayer.TryDeleteIfExists(downloadedCopy);
                AssembledDocumentFactory.PopDocumentFromStack(document);
            }
        }

        #endregion

        #region Implementation

        /// <summary>
        /// A Run is resolved to its parent paragraph and a Paragraph is used as is; any other node
        /// gives null and so UseDestinationFormatting. Only a list-item paragraph in a multilevel
        /// list yields UseDestinationMultilevel.
        /// </summary>
        private InsertFormatting DetectFormatting(Node node)
        {
            Paragraph cp = (node is Run) ? ((node as Run).ParentParagraph) : node as Paragraph;
            return (cp != null && cp.IsListItem && cp.ListFormat.List.IsMultiLevel) ? InsertFormatting.UseDestinationMultilevel : InsertFormatting.UseDestinationFormatting;
        }

        /// <summary>
        /// Takes the list of the first run that sits in a list-item paragraph, then collects, in
        /// run order and without duplicates, every run's paragraph that is a list item of that same
        /// list. Paragraphs from other lists are ignored, and an empty list is returned when no run
        /// is in a list.
        /// </summary>
        private List<Paragraph> ContiguousNumberedParagraphs(List<Run> runs)
        {
            //lets determine if this paragraph is contained within the list we are applying.  We need to apply the same list and list level to all paragraphs of this list.
            List<Paragraph> applicable = new List<Paragraph>();
            Aspose.Words.Lists.List sourceList = null;
            foreach (Run r in runs)
            {
                if (sourceList == null && r.ParentParagraph != null && r.ParentParagraph.IsListItem)
                    sourceList = r.ParentParagraph.ListFormat.List;
                if (r.ParentParagraph != null && r.ParentParagraph.IsListItem && sourceList == r.ParentParagraph.ListFormat.List && !applicable.Contains(r.ParentParagraph))
                    applicable.Add(r.ParentParagraph);
            }
            return applicable;
        }

        /// <summary>
        /// Starts at the node itself if it is composite, otherwise at its parent, and walks
        /// previous siblings until one is a list-item paragraph whose list is not a style
        /// definition. A non-composite sibling ends the walk. It then repeats one level up, so for
        /// a run in a table cell the paragraphs before the table are checked on the way up. Returns
        /// null once the document level is reached.
        /// </summary>
        private ListFormat GetLastListFormat(Node insertNode)
        {
            CompositeNode sibling = insertNode is CompositeNode ? insertNode as CompositeNode : insertNode.ParentNode;
            while (sibling != null)
            {
                if (sibling is Paragraph && (sibling as Paragraph).IsListItem && !(sibling as Paragraph).ListFormat.List.IsListStyleDefinition)
                    return (sibling as Paragraph).ListFormat;
                sibling = sibling.PreviousSibling as CompositeNode;
            }

            CompositeNode parent = insertNode is CompositeNode ? insertNode as CompositeNode : insertNode.ParentNode;
            return (parent != null && parent.ParentNode != null) ? GetLastListFormat(parent.ParentNode) : null;
        }

        /// <summary>
        /// Returns the first run whose text is not blank after trimming, or null when the paragraph
        /// has no runs or only whitespace runs.
        /// </summary>
        private Node FirstNotEmpty(Paragraph paragraph)
        {
            for (int i = 0; i < paragraph.Runs.Count; i++)
            {
                if (!String.IsNullOrEmpty(paragraph.Runs[i].Range.Text.Trim()))
                    return paragraph.Runs[i];
            }
            return null;
        }

        /// <summary>
        /// Same test as FirstNotEmpty, scanning from the last run backwards.
        /// </summary>
        private Node LastNotEmpty(Paragraph paragraph)
        {
            for (int i = paragraph.Runs.Count - 1; i >= 0; i--)
            {
                if (!String.IsNullOrEmpty(paragraph.Runs[i].Range.Text.Trim()))
                    return paragraph.Runs[i];
            }
            return null;
        }

        #endregion
    }
}
