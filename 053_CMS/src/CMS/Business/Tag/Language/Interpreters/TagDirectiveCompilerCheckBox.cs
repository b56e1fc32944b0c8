/*
 * Turns a checkbox tag found during an Aspose.Words find-and-replace into a checkbox form field
 * named after the tag and checked according to its value. Compile handles three layouts of the
 * match: inside a longer run, spread over several sibling runs, or within one run that holds
 * nothing else or differs only in case. In the first two, the text is split into prefix, match and
 * suffix runs inserted after the matched node with its font. The match run is then replaced by the
 * checkbox, and old nodes go into deletenodes. ShouldLoop decides how far sibling text is
 * gathered.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Aspose.Words;
using Aspose.Words.Replacing;

namespace CMS.Business.Tag.Language.Interpreters
{
    public class TagDirectiveCompilerCheckBox : ITagDirectiveCompiler
    {
        #region ITagDirectius Members

        public TagProfile Profile
        {
            get { return TagProfile.Simple; }
        }

        public string Directive
        {
            get { return SpecialTagConstants.CHECKBOX; }
        }

        /// <summary>
        /// Returns false and changes nothing when the tag is not a checkbox tag. Every other path
        /// returns true with the action set to Skip.
        /// </summary>
        public bool Compile(ITagProfileCompiler compiler, ReplacingArgs args, ref ReplaceAction action, ref List<Node> deletenodes)
        {
            if (!PrimitiveTagHelper.IsCheckBoxTag(compiler.Tag))
            {
                return false;
            }

            // First case: the exact-case match sits inside a run that also holds other text.
            if (args.MatchNode.Range.Text.IndexOf(args.Match.Value) != -1
                && args.MatchNode.Range.Text.Length > args.Match.Value.Length)
            {
                // Example: run text "Yes XXXX no" and a four-character match give rl1 = 11 and f1
                // = 4. That makes s1 "Yes " and s3 " no", since f1 + rl2 = 8 leaves 3 characters.
                int rl1 = args.MatchNode.Range.Text.Length;
                int rl2 = args.Match.Length;
                int f1 = args.MatchNode.Range.Text.IndexOf(args.Match.Value);
                string s1 = f1 != 0 ? args.MatchNode.Range.Text.Substring(0, f1) : string.Empty;
                string s3 = f1 + rl2 == rl1 ? string.Empty : args.MatchNode.Range.Text.Substring(f1 + rl2, rl1 - (f1 + rl2));

                // A builder created without a document writes into a fresh blank document, used
                // here only as scratch space for the split pieces.
                DocumentBuilder builder = new DocumentBuilder();
                TagHelper.SetFont(builder.Font, (args.MatchNode as Run).Font);
                builder.MoveTo(builder.Document.FirstSection.Body.FirstParagraph);
                if (!string.IsNullOrEmpty(s1))
                {
                    builder.Write(s1);
                }
                builder.Write(args.Match.Value);
                if (!string.IsNullOrEmpty(s3))
                {
                    builder.Write(s3);
                }

                // Imported nodes take the destination document's styles, so the matched run's font
                // is applied again to each imported run.
                NodeImporter importer = new NodeImporter(builder.Document, args.MatchNode.Document, ImportFormatMode.UseDestinationStyles);
                Node current = args.MatchNode;
                foreach (Node n in builder.Document.FirstSection.Body.FirstParagraph.ChildNodes)
                {
                    // InsertAfter returns the inserted node, so current advances and the pieces
                    // keep their order after the matched run.
                    current = args.MatchNode.ParentNode.InsertAfter(importer.ImportNode(n, true), current);                    
                    Run runCurrent = current as Run;
                    if (runCurrent != null)
                    {
                        TagHelper.SetFont(runCurrent.Font, (args.MatchNode as Run).Font);
                    }
                }

                // The piece holding the match is the first inserted node, or the second when a
                // prefix piece was inserted before it.
                Node toBeReplaced = string.IsNullOrEmpty(s1) ? args.MatchNode.NextSibling : args.MatchNode.NextSibling.NextSibling;
                builder = new DocumentBuilder((Document)args.MatchNode.Document);
                builder.MoveTo(toBeReplaced);

                // The checkbox is placed at the match piece, which is removed right after, leaving
                // prefix, checkbox and suffix.
                builder.InsertCheckBox(compiler.Tag.Name, PrimitiveTagHelper.ToFormFieldCheckBoxBoolean(compiler.Tag.Value), 0);

                builder = new DocumentBuilder(args.MatchNode.Document as Document);
                if (args.MatchNode.ParentNode != null)
                {
                    // The original run is only queued here; a detached node is not queued.
                    deletenodes.Add(args.MatchNode);
                }
                toBeReplaced.Remove();
                action = ReplaceAction.Skip;
            }
            else if (args.MatchNode.Range.Text.IndexOf(args.Match.Value, StringComparison.CurrentCultureIgnoreCase) == -1) // Sometimes, cannot find the opening and closing parenthesis in search due to the Field Code.
            {
                // Second case: the match is not in this run even ignoring case, so its text is
                // spread over siblings. deleteStart marks where this call's additions to
                // deletenodes begin.
                Node n = args.MatchNode;
                int deleteStart = deletenodes.Count;
                StringBuilder sb = new StringBuilder();
                // Gathers text from this run and the following siblings until ShouldLoop says the
                // match or a complete opening-closing pair has been seen. Every sibling after the
                // match run is queued for deletion.
                while (n != null && ShouldLoop(sb.ToString(), args.Match.Value, compiler.Tag))
                {
                    sb.Append(n.Range.Text);
                    if (n != args.MatchNode)
                    {
                        deletenodes.Add(n);
                    }
                    n = n.NextSibling;
                }

                // If the exact-case match is still missing, the search extends backwards. Earlier
                // siblings are prepended until the tag opening or the match appears.
                if (sb.ToString().IndexOf(args.Match.Value) == -1)
                {
                    n = args.MatchNode.PreviousSibling;
                    while (n != null && sb.ToString().IndexOf(compiler.Tag.Opening) == -1 && sb.ToString().IndexOf(args.Match.Value) == -1)
                    {
                        sb.Insert(0, n.Range.Text);
                        if (n != args.MatchNode)
                        {
                            deletenodes.Add(n);
                        }
                        n = n.PreviousSibling;
                    }
                }

                string text = sb.ToString();
                
                int rl1 = text.Length;
                int rl2 = args.Match.Length;
                // If the match is still not found here, the collected runs are kept as they are
                // and this match is skipped.
                int f1 = text.IndexOf(args.Match.Value);
                if (f1 == -1)
                {
                    // Undoes only this call's queued deletions, so the gathered runs stay in the
                    // document untouched.
                    deletenodes.RemoveRange(deleteStart, deletenodes.Count - deleteStart);
                    action = ReplaceAction.Skip;
                    return true;
                }
                string s1 = f1 != 0 ? text.Substring(0, f1) : string.Empty;
                string s3 = f1 + rl2 == rl1 ? string.Empty : text.Substring(f1 + rl2, rl1 - (f1 + rl2));

                DocumentBuilder builder = new DocumentBuilder();
                TagHelper.SetFont(builder.Font, (args.MatchNode as Run).Font);
                builder.MoveTo(builder.Document.FirstSection.Body.FirstParagraph); 
                if (!string.IsNullOrEmpty(s1))
                {
                    builder.Write(s1);
                }
                builder.Write(args.Match.Value);
                if (!string.IsNullOrEmpty(s3))
                {
                    builder.Write(s3);
                }

                NodeImporter importer = new NodeImporter(builder.Document, args.MatchNode.Document, ImportFormatMode.UseDestinationStyles);
                Node current = args.MatchNode;
                foreach (Node node in builder.Document.FirstSection.Body.FirstParagraph.ChildNodes)
                {
                    current = args.MatchNode.ParentNode.InsertAfter(importer.ImportNode(node, true), current);                    
                    Run runCurrent = current as Run;
                    if (runCurrent != null)
                    {
                        TagHelper.SetFont(runCurrent.Font, (args.MatchNode as Run).Font);
                    }
                }                
                                                
                // Same layout as the first case, but the matched run is queued before the checkbox
                // is inserted.
                Node toBeReplaced = string.IsNullOrEmpty(s1) ? args.MatchNode.NextSibling : args.MatchNode.NextSibling.NextSibling;
                if (args.MatchNode.ParentNode != null)
                {
                    deletenodes.Add(args.MatchNode);
                }
                builder = new DocumentBuilder((Document)args.MatchNode.Document);
                builder.MoveTo(toBeReplaced);

                builder.InsertCheckBox(compiler.Tag.Name, PrimitiveTagHelper.ToFormFieldCheckBoxBoolean(compiler.Tag.Value), 0);                

                toBeReplaced.Remove();
                action = ReplaceAction.Skip;
            }
            else
            {
                // Third case: the run holds the match, either as its whole text or differing only
                // in case. The run text is swapped for the removal marker so the builder can write
                // around it.
                string text = args.MatchNode.Range.Text;
                (args.MatchNode as Run).Text = SpecialTagConstants.TOBEREMOVEDMARKER;
                // With text equal to the match, both s1 and s3 are empty and only the checkbox is
                // written.
                string s1 = text.StartsWith(args.Match.Value) ? string.Empty : text.Substring(0, text.IndexOf(args.Match.Value));
                string s3 = text.EndsWith(args.Match.Value)
                          ? string.Empty
                          : text.Substring(text.IndexOf(args.Match.Value) + args.Match.Value.Length,
                                           text.Length - (text.IndexOf(args.Match.Value) + args.Match.Value.Length));

                DocumentBuilder builder = new DocumentBuilder((Document)args.MatchNode.Document);
                builder.MoveTo(args.MatchNode);
                builder.Write(s1);
                builder.InsertCheckBox(compiler.Tag.Name, PrimitiveTagHelper.ToFormFieldCheckBoxBoolean(compiler.Tag.Value), 0);
                builder.Write(s3);
                // Removes the marker, ignoring case, from the matched run's range, leaving the
                // written prefix, checkbox and suffix.
                args.MatchNode.Range.Replace(SpecialTagConstants.TOBEREMOVEDMARKER, string.Empty, new FindReplaceOptions { MatchCase = false, FindWholeWordsOnly = false });
            }

            args.Replacement = string.Empty; // The original matched text is removed in args and presents in NodeCollection.
            action = ReplaceAction.Skip; // Go to the next node
            return true;
        }

        /// <summary>
        /// Returns true while more sibling text should be gathered. It stops once the match appears
        /// ignoring case. Until both the opening and closing appear, gathering continues.
        /// </summary>
        private bool ShouldLoop(string text, string value, ITag tag)
        {
            if (text.IndexOf(value, StringComparison.CurrentCultureIgnoreCase) != -1)
            {
                return false;
            }

            int o = text.IndexOf(tag.Opening);
            int c = text.IndexOf(tag.Closing);

            if (o == -1 || c == -1)
            {
                return true;
            }

            // Uses only the first occurrence of each. A closing at index 1 and opening at index 3
            // gives true, so gathering continues. An opening before the closing stops it.
            return c <= o;
        }
        #endregion
    }
}
