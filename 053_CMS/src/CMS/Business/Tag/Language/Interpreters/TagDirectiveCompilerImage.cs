/*
 * Replaces an image tag matched during an Aspose.Words find-and-replace with the archived image
 * file it names. After finding and downloading the file, Compile picks one of three paths based on
 * where the tag text sits relative to the matched run: inside a longer run, split over several
 * sibling runs, or otherwise within the run itself. The first two paths rebuild the surrounding
 * text as new runs in a scratch document, import them after the matched run in its font, insert
 * the image at the run holding the tag text, then remove that run and queue the replaced originals
 * in deletenodes. The third path empties the run and writes text, image and text in place.
 * ShouldLoop decides how far the split-tag path gathers sibling runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Replacing;
using CMS.Business.Doc;
using CMS.Business.Tag.Util;
using CMS.Business.Archive;

namespace CMS.Business.Tag.Language.Interpreters
{
    public class TagDirectiveCompilerImage
        : ITagDirectiveCompiler
    {
        /// <summary>
        /// Extensions accepted by IsCompatible; a missing document or any other type skips the tag.
        /// </summary>
        static private readonly string[] IMAGE_EXTS = { ".emf", ".wmf",".jpg", ".jpeg", ".jfif", ".jpe", ".png", ".bmp",".dib", ".rle", ".bmz", ".gif", ".gfa", ".emz", ".wmz", ".pcz", ".tif", ".tiff", ".wpg." , "cgm", ".eps", ".pct", ".pict" };

        #region ITagDirectiveCompiler Members

        public TagProfile Profile { get { return TagProfile.Simple; } }

        public string Directive { get { return SpecialTagConstants.IMAGE; } }

        /// <summary>
        /// Returns false without changes when the tag is not an image tag. Handled paths return
        /// true with ReplaceAction.Skip, so Aspose writes no replacement and the image is added
        /// through node edits.
        /// </summary>
        public Boolean Compile(ITagProfileCompiler compiler,
            ReplacingArgs args, ref ReplaceAction action, ref List<Node> deletenodes)
        {
            Int32 count = 0;

            if (!PrimitiveTagHelper.IsImageTag(compiler.Tag))
                return false;

            args.Replacement = string.Empty;

            IDocumentInfo document = PrimitiveTagHelper.GetDocument(compiler.Tag.Name);
            if (document == null || !PrimitiveTagHelper.IsCompatible(document, IMAGE_EXTS))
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

            if (!File.Exists(archiveFile))
            {
                action = ReplaceAction.Skip;
                return true;
            }

            if (!File.Exists(archiveFile))
                return false;

            // First path: the run contains the exact tag text and also other text. Example: a run
            // of 13 characters holding a 9-character tag at index 2 gives count 13, startIndex 2,
            // a prepad of the first 2 characters and a postpad of Substring(11, 2).
            if (args.MatchNode.Range.Text.IndexOf(args.Match.Value) != -1 && args.MatchNode.Range.Text.Length > args.Match.Value.Length)
            {
                count = args.MatchNode.Range.Text.Length;
                int vCount = args.Match.Length;
                int startIndex = args.MatchNode.Range.Text.IndexOf(args.Match.Value);
                string prepad = startIndex != 0 ? args.MatchNode.Range.Text.Substring(0, startIndex) : string.Empty;
                string postpad = (startIndex + vCount) == count ? string.Empty : args.MatchNode.Range.Text.Substring(startIndex + vCount, count - (startIndex + vCount));

                // The scratch document gets the prepad, the tag text and the postpad as successive
                // writes in the match node's font. Later steps count on each write adding one
                // node, so the tag text has its own run.
                DocumentBuilder dbuilder = new DocumentBuilder();
                TagHelper.SetFont(dbuilder.Font, (args.MatchNode as Run).Font);
                dbuilder.MoveTo(dbuilder.Document.FirstSection.Body.FirstParagraph);
                if (!string.IsNullOrEmpty(prepad))
                    dbuilder.Write(prepad);
                dbuilder.Write(args.Match.Value);
                if (!string.IsNullOrEmpty(postpad))
                    dbuilder.Write(postpad);

                NodeImporter importer = new NodeImporter(dbuilder.Document, args.MatchNode.Document, ImportFormatMode.UseDestinationStyles);

                Node node = args.MatchNode;
                // Each imported node is inserted after the previous one, which keeps the original
                // order, and every run is given the match node's font.
                foreach (Node n in ((Paragraph)((Body)dbuilder.Document.FirstSection.Body).FirstParagraph).ChildNodes)
                {
                    node = args.MatchNode.ParentNode.InsertAfter(importer.ImportNode(n, true), node);
                    if (node is Run)
                        TagHelper.SetFont((node as Run).Font, (args.MatchNode as Run).Font);
                }

                // afterNode is the imported run that holds only the tag text: the first inserted
                // node, or the second when a prepad run precedes it.
                Node afterNode = string.IsNullOrEmpty(prepad) ? args.MatchNode.NextSibling : args.MatchNode.NextSibling.NextSibling;

                dbuilder = new DocumentBuilder((Document)args.MatchNode.Document);
                dbuilder.MoveTo(afterNode);
                // MoveTo places the cursor at that run, so the image lands where the tag text was.
                // The run itself is removed below.
                Shape imageShape = dbuilder.InsertImage(archiveFile);

                // Inside a text box, the internal left and top margins are cleared and the image
                // takes the box's size. Anywhere else, the image is made inline.
                Shape ancestorShape = (Shape)imageShape.GetAncestor(typeof(Shape));
                if (ancestorShape != null && ancestorShape.ShapeType == ShapeType.TextBox)
                {
                    ancestorShape.TextBox.InternalMarginLeft = 0;
                    ancestorShape.TextBox.InternalMarginTop = 0;
                    imageShape.Width = ancestorShape.Width;
                    imageShape.Height = ancestorShape.Height;
                }
                else imageShape.WrapType = WrapType.Inline;

                dbuilder = new DocumentBuilder(args.MatchNode.Document as Document);
                if (args.MatchNode.ParentNode != null)
                    deletenodes.Add(args.MatchNode);
                afterNode.Remove();
                action = ReplaceAction.Skip;

            }
            else if (args.MatchNode.Range.Text.IndexOf(args.Match.Value, StringComparison.CurrentCultureIgnoreCase) == -1)
            {
                Node node = args.MatchNode;
                // The current size of deletenodes is recorded so that nodes queued by this path
                // can be taken back if the tag is never found.
                int deleteStart = deletenodes.Count;
                StringBuilder collected = new StringBuilder();
                // Gathers text forwards from the match run until ShouldLoop stops. Every node
                // after the match run is queued for deletion, because its text is rewritten below.
                for (; node != null && ShouldLoop(collected.ToString(), args.Match.Value, compiler.Tag); node = node.NextSibling)
                {
                    collected.Append(node.Range.Text);
                    if (node != args.MatchNode)
                        deletenodes.Add(node);
                }

                if (collected.ToString().IndexOf(args.Match.Value) == -1)
                {
                    // If the tag is still missing, text is prepended from earlier siblings until
                    // either the tag's opening marker or the full tag appears, and those siblings
                    // are queued as well.
                    for (node = args.MatchNode.PreviousSibling; node != null && collected.ToString().IndexOf(compiler.Tag.Opening) == -1 && collected.ToString().IndexOf(args.Match.Value) == -1; node = node.PreviousSibling)
                    {
                        collected.Insert(0, node.Range.Text);
                        if (node != args.MatchNode)
                            deletenodes.Add(node);
                    }
                }

                string text = collected.ToString();
                count = text.Length;
                int vCount = args.Match.Length;
                // If the tag text is still missing, the collected runs are kept as they are and
                // this match is skipped.
                int startIndex = text.IndexOf(args.Match.Value);
                if (startIndex == -1)
                {
                    // Un-queues only the nodes added by this path, leaving earlier entries from
                    // other tags intact.
                    deletenodes.RemoveRange(deleteStart, deletenodes.Count - deleteStart);
                    action = ReplaceAction.Skip;
                    return true;
                }
                string prepad = startIndex != 0 ? text.Substring(0, startIndex) : string.Empty;
                string postpad = (startIndex + vCount) == count ? string.Empty : text.Substring(startIndex + vCount, count - (startIndex + vCount));

                DocumentBuilder dbuilder = new DocumentBuilder();
                TagHelper.SetFont(dbuilder.Font, (args.MatchNode as Run).Font);
                dbuilder.MoveTo(dbuilder.Document.FirstSection.Body.FirstParagraph);
                if (!string.IsNullOrEmpty(prepad))
                    dbuilder.Write(prepad);
                dbuilder.Write(args.Match.Value);
                if (!string.IsNullOrEmpty(postpad))
                    dbuilder.Write(postpad);

                NodeImporter importer = new NodeImporter(dbuilder.Document, args.MatchNode.Document, ImportFormatMode.UseDestinationStyles);

                node = args.MatchNode;
                foreach (Node n in ((Paragraph)((Body)dbuilder.Document.FirstSection.Body).FirstParagraph).ChildNodes)
                {
                    node = args.MatchNode.ParentNode.InsertAfter(importer.ImportNode(n, true), node);
                    if (node is Run)
                        TagHelper.SetFont((node as Run).Font, (args.MatchNode as Run).Font);
                }

                // As in the first path, afterNode is the run holding only the tag text. The
                // gathered text from all queued siblings now lives in the new prepad and postpad
                // runs.
                Node afterNode = string.IsNullOrEmpty(prepad) ? args.MatchNode.NextSibling : args.MatchNode.NextSibling.NextSibling;
                if (args.MatchNode.ParentNode != null)
                    deletenodes.Add(args.MatchNode);

                dbuilder = new DocumentBuilder((Document)args.MatchNode.Document);
                dbuilder.MoveTo(afterNode);
                Shape imageShape = dbuilder.InsertImage(archiveFile);

                Shape ancestorShape = (Shape)imageShape.GetAncestor(typeof(Shape));
                if (ancestorShape != null && ancestorShape.ShapeType == ShapeType.TextBox)
                {
                    ancestorShape.TextBox.InternalMarginLeft = 0;
                    ancestorShape.TextBox.InternalMarginTop = 0;
                    imageShape.Width = ancestorShape.Width;
                    imageShape.Height = ancestorShape.Height;
                }
                else imageShape.WrapType = WrapType.Inline;

                afterNode.Remove();
                action = ReplaceAction.Skip;
            }
            else
            {
                // Third path: the run equals the tag text, or contains it only in different letter
                // case. The run is emptied and refilled through a builder positioned on it.
                string runText = args.MatchNode.Range.Text;
                (args.MatchNode as Run).Text = string.Empty;

                // The text before and after the tag is taken from the run's original text before
                // it is cleared.
                string prePad = runText.StartsWith(args.Match.Value) ? string.Empty : runText.Substring(0, runText.IndexOf(args.Match.Value));
                string postPad = runText.EndsWith(args.Match.Value) ? string.Empty : runText.Substring(runText.IndexOf(args.Match.Value) + args.Match.Value.Length, runText.Length - (runText.IndexOf(args.Match.Value) + args.Match.Value.Length));

                DocumentBuilder builder = new DocumentBuilder(args.MatchNode.Document as Document);
                builder.MoveTo(args.MatchNode);

                // The builder writes the prepad, the image and the postpad in that order at the
                // emptied run's position.
                builder.Write(prePad);
                Shape imageShape = builder.InsertImage(archiveFile);
                Shape ancestorShape = (Shape)imageShape.GetAncestor(typeof(Shape));
                if (ancestorShape != null && ancestorShape.ShapeType == ShapeType.TextBox)
                {
                    ancestorShape.TextBox.InternalMarginLeft = 0;
                    ancestorShape.TextBox.InternalMarginTop = 0;
                    imageShape.Width = ancestorShape.Width;
                    imageShape.Height = ancestorShape.Height;
                }
                else imageShape.WrapType = WrapType.Inline;

                builder.Write(postPad);
                // Clears every occurrence of the removal marker in the match node's range,
                // ignoring case and word boundaries.
                args.MatchNode.Range.Replace(SpecialTagConstants.TOBEREMOVEDMARKER, string.Empty, new FindReplaceOptions { MatchCase = false, FindWholeWordsOnly = false });

                args.Replacement = string.Empty;
                action = ReplaceAction.Skip;
                return true;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Returns false as soon as the gathered text contains the tag value, ignoring case.
        /// Otherwise it keeps looping while either marker is missing, or while the first closing
        /// marker comes at or before the first opening one. Example: closing at 0 and opening at 7
        /// means the text so far ends an earlier tag, so gathering continues; opening at 0 and
        /// closing at 9 stops it.
        /// </summary>
        private bool ShouldLoop(string text, string value, ITag tag)
        {
            if (text.IndexOf(value, StringComparison.CurrentCultureIgnoreCase) != -1)
                return false;

            int openingIndex = text.IndexOf(tag.Opening);
            int closingIndex = text.IndexOf(tag.Closing);
            if (openingIndex == -1 || closingIndex == -1)
                return true;
            return closingIndex <= openingIndex;
        }
    }
}
