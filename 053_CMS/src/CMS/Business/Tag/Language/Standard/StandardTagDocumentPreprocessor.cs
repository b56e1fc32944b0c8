/*
 * Rewrites block tags in an Aspose.Words document into short placeholders, one sentence at a time,
 * using the text and the nodes it came from. PreprocessSentence asks the interpreter whether the
 * text opens a block, closes one, or holds inline tags. A start pushes onto stateStack and
 * tokenStack and writes a placeholder run. The end that closes the outermost block rewrites that
 * run with the closing id and folds the enclosed text into it. Inline if and foreach tags are
 * replaced where they occur by ReplaceInline, which maps text offsets back to nodes through
 * BuildMatrix. contextNodeCache lets a closed outer block be preprocessed again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;

using CMS.Config;
using CMS.Data;
using CMS.Business.Util;
using CMS.Business.Word;
using CMS.Business.Doc;
using CMS.Business.Security;
using CMS.Business.Tag;
using CMS.Business.Tag.Language.Interpreters;

namespace CMS.Business.Tag.Language.Standard
{
    /// <summary>
    /// Relies on the base class's interpreter, tokenStack, tokenRun, CurrentToken, SetRuns and
    /// SetRunValue. The two stacks here and there must stay the same depth.
    /// </summary>
    public class StandardTagDocumentPreprocessor : AAsposeWordsTagDocumentPreprocessor
    {
        /// <summary>
        /// These patterns each match a tag up to its first '&gt;': a start tag beginning '&lt;:c'
        /// or '&lt;:q', and one beginning '&lt;:f'. The table and foreach end cases reuse their
        /// start pattern to find a placeholder, because '&lt;:table' and '&lt;:foreach' begin with
        /// the same letters.
        /// </summary>
        private string choiceStartExpression = "<:(c|q).*?>";
        private string foreachStartExpression = "<:f.*?>";
        /// <summary>
        /// Greedy: runs to the last '&gt;' in the text, so several tags on one line form a single
        /// match. The constructor makes it lazy unless the configuration flag is set.
        /// </summary>
        private string tableStartExpression = "<:t.*>";
        private string choiceEndExpression = "</(c|q).*?>";
        private string foreachEndExpression = "</f.*?>";
        private string tableEndExpression = "</t.*?>";
        private string ifExpression = string.Empty;
        private string inlineForeachExpression = string.Empty;
        /// <summary>
        /// Matches any '&lt;:' tag up to its first '&gt;'. The choice end case uses it to locate
        /// and rewrite the placeholder in the token run.
        /// </summary>
        private string mangledExpression = "<:.*?>";
        /// <summary>
        /// Placeholder formats whose {0} takes a TagId. For inline tags with no id, the value comes
        /// from UniqueTagIdFactory.
        /// </summary>
        private string choiceMangled = "<:choice{0}>";
        private string foreachMangled = "<:foreach{0}>";
        private string tableMangled = "<:table{0}>";
        private string ifMangled = "<:if{0}>";
        private string inlineForeachMangled = "<:inlineforeach{0}>";
        /// <summary>
        /// Holds the state of each open start tag. Every push here is paired with a tokenStack
        /// push, and every pop with a tokenStack pop.
        /// </summary>
        private Stack<InterpretState> stateStack = new Stack<InterpretState>();
        /// <summary>
        /// Keyed by the full placeholder text a start tag wrote, and holds the context nodes of
        /// that moment. An outermost end looks the entry up, reprocesses it and removes it.
        /// </summary>
        private Dictionary<string, List<IDocumentNode>> contextNodeCache = new Dictionary<string, List<IDocumentNode>>();

        public StandardTagDocumentPreprocessor()
        {
            string quotationMarks = CMSConfigurationSettings.GetConfigString("tag.anglebrackets.expression", SpecialTagConstants.DEFAULT_EXPRESSION_TEXT);
            StringBuilder quotePattern = new StringBuilder();
            // Every configured quotation character is joined into one string, which is placed into
            // both the formula and the if pattern.
            for (int i = 0; i < SpecialTagConstants.QUOTATIONS.Length; i++) quotePattern.Append(SpecialTagConstants.QUOTATIONS[i]);
            string quotations = quotePattern.ToString();
            string formula = string.Format(SpecialTagConstants.FORMULA_FORMAT, quotations);
            ifExpression = string.Format(IfTagProfileAngleBrackets.EXPRESSION_FORMAT, formula, quotations);
            inlineForeachExpression = InlineForeachTagProfileAngleBrackets.EXPRESSION;
            // CRE Feature Lock below.
            if (!CMSConfigurationSettings.GetConfigBoolean("cms.cre2193.feature.locked", false))
            {
                tableStartExpression = "<:t.*?>";
            }
        }

        protected override void Prepare()
        {
            // The interpreter built here supplies the state, the tag list and CurrentTagId that
            // PreprocessSentence works from.
            this.interpreter = new StandardTagInterpreter(this.documentInfo);
        }

        /// <summary>
        /// Logically a sentence is all text collapsed within tag start {and end} and others.
        /// That sentence does not necessarily reach the full depth of the stack.
        /// </summary>
        /// <param name="text">The text that determined the rule being processed.</param>
        /// <param name="textNodes">The nodes being operated upon.</param>
        protected override void PreprocessSentence(string text, List<IDocumentNode> textNodes, List<IDocumentNode> contextNodes)
        {
            List<ITag> tags = new List<ITag>();
            // tags receives every tag found in text. state tells the switch below whether the text
            // opens a block, closes one, holds inline tags or none of these.
            InterpretState state = interpreter.Interpret(text, textNodes, tagDocument, ref tags);
            foreach (ITag tag in tags)
            {
                if (tag.Profile == TagProfile.If || tag.Profile == TagProfile.InlineForeach)
                {
                    string expression = tag.Profile == TagProfile.If ? ifExpression : inlineForeachExpression;
                    string mangle = tag.Profile == TagProfile.If ? ifMangled : inlineForeachMangled;
                    // ReplaceInline rewrites the tag's data in the context nodes and refreshes
                    // text through its ref parameter, so later tags in the loop see placeholders
                    // already written. The loop ends once nothing more is replaced or text becomes
                    // empty.
                    bool replaced = !string.IsNullOrEmpty(text);
                    while (replaced)
                    {
                        replaced = ReplaceInline(ref text, mangle, tag.Id, tag.Data, ref contextNodes);
                        replaced &= !string.IsNullOrEmpty(text);
                    }
                }
            }

            // Start states open a block, end states close one, and every other state only clears
            // runs while a block is open.
            switch (state)
            {
                case InterpretState.If:
                case InterpretState.InlineForeach:
                    {
                        if (CurrentToken == TagId.Empty) tokenRun = null; // if was a one-off mangle, then treat exactly like a primitive.
                        else SetRuns(string.Empty, contextNodes); // The atomic tags are attaching to the stack left open by what may be above them.
                        break;
                    }
                case InterpretState.ChoiceStart:
                case InterpretState.ForeachStart:
                case InterpretState.TableStart:
                    {
                        // Both stacks grow here together. The end cases return early without
                        // popping when stateStack is empty, so a stray end tag cannot unbalance
                        // them.
                        stateStack.Push(state);
                        tokenStack.Push(interpreter.CurrentTagId);
                        string mangled = string.Empty;
                        Regex regex = null;
                        if (state == InterpretState.ChoiceStart)
                        {
                            mangled = string.Format(choiceMangled, CurrentToken);
                            regex = new Regex(choiceStartExpression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
                        }
                        else if (state == InterpretState.ForeachStart)
                        {
                            mangled = string.Format(foreachMangled, CurrentToken);
                            regex = new Regex(foreachStartExpression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
                        }
                        else if (state == InterpretState.TableStart)
                        {
                            mangled = string.Format(tableMangled, CurrentToken);
                            regex = new Regex(tableStartExpression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
                        }
                        // The tag text runs from the start match to the last '>' of the sentence.
                        // Example: in 'Dear <:c x>Sir', start is 5 and end is 10, so tagText is
                        // '<:c x>'.
                        string value = regex.Match(text).Value;
                        int start = text.IndexOf(value);
                        if (start == -1) break;
                        int end = text.LastIndexOf(">");
                        if (end == -1) break;
                        // Normalize to see if the context changed by ...
                        string tagText = text.Substring(start, end + 1 - start);
                        // ReplaceNodes is given the tag text, an empty replacement and the context
                        // nodes. Comparing its returned list with the original decides whether
                        // surrounding text is put in front of the placeholder.
                        List<IDocumentNode> newContextNodes = TagHelper.ReplaceNodes(tagText, string.Empty, contextNodes, true);
                        if (newContextNodes.Count == 1 && contextNodes.Count == 1 && newContextNodes[0].Node is Aspose.Words.Inline && newContextNodes[0].Node == contextNodes[0].Node)
                        {	// Merge fields including rules
                            // Here the one node returned is the very Inline that was passed in, so
                            // its text is prefixed to the placeholder.
                            mangled = string.Format("{0}{1}", (newContextNodes[0].Node as Aspose.Words.Inline).GetText(), mangled);
                        }
                        else if (newContextNodes.Count != 0 && newContextNodes.Count == contextNodes.Count) // Note we couldn't do the Any trick because contextNodes could contain only older tags such that the count does not increase.
                        {	// Normal:  minimally updating the unchanged mtnm to <:mtnmst> !IMPORTANT: the nodes were obtained from the old doc though! So use sentence as xor.
                            // Element-by-element reference equality is required. When it holds,
                            // the last node's text is prefixed; otherwise the placeholder stands
                            // alone.
                            bool equal = true;
                            for (int j = 0; j < newContextNodes.Count; j++)
                            {
                                if (newContextNodes[j] != contextNodes[j])
                                {
                                    equal = false;
                                    break;
                                }
                            }
                            if (equal) mangled = string.Format("{0}{1}", newContextNodes[newContextNodes.Count - 1].Node.GetText(), mangled);
                        }
                        // SetRuns writes the placeholder over the context nodes and returns the
                        // run holding it. Every other node from ReplaceNodes is imported into that
                        // run's document and inserted before it, which keeps their list order.
                        Aspose.Words.Run run = SetRuns(mangled, contextNodes);
                        if (newContextNodes.Count != 0)
                        {
                            Aspose.Words.NodeImporter importer = new Aspose.Words.NodeImporter(newContextNodes[0].Node.Document, run.Document, Aspose.Words.ImportFormatMode.UseDestinationStyles);
                            Aspose.Words.Node node = run;
                            foreach (IDocumentNode documentNode in newContextNodes)
                            {
                                if (documentNode.Node == run) continue;
                                Aspose.Words.Node importedNode = importer.ImportNode(documentNode.Node, true);
                                run.ParentNode.InsertBefore(importedNode, run);
                            }
                        }
                        // The key is the whole placeholder text, including any prefix added above.
                        contextNodeCache[mangled] = contextNodes;
                        // Only the outermost open block's run becomes tokenRun. Nested starts
                        // still write placeholders, but the end cases rewrite only this run.
                        if (tokenStack.Count == 1) tokenRun = run;
                        break;
                    }
                case InterpretState.ChoiceEnd:
                    // An end tag with no open block is ignored, and neither stack is popped.
                    if (stateStack.Count == 0) break;
                    InterpretState stack = stateStack.Pop();

                    // The run is rewritten only by the end that closes the outermost block, when
                    // that block was a choice and a token run exists. Any other end only pops its
                    // token.
                    if (stateStack.Count == 0 && stack == InterpretState.ChoiceStart && CurrentToken != TagId.Empty && tokenRun != null)
                    {
                        string mangled = tokenRun.Range.Text;
                        Regex regex = new Regex(mangledExpression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
                        // priorID is the first '<:...>' in the run, without any prefixed text. It
                        // is the key used for contextNodeCache below.
                        string priorID = regex.Match(mangled).Value;
                        TagId closingId = TagId.Empty;
                        foreach (ITag tag in tags)
                            if (tag.Profile == TagProfile.Choice) { closingId = tag.Id; break; }
                        // The closing id comes from the first choice tag reported for this
                        // sentence, or else from the interpreter's current choice id.
                        if (closingId == TagId.Empty) closingId = (interpreter as StandardTagInterpreter).GetCurrentTagId(TagProfile.Choice);
                        // Replace rewrites every '<:...>' in the run text, not just the first, to
                        // the placeholder carrying the closing id.
                        mangled = regex.Replace(mangled, string.Format(choiceMangled, closingId));
                        SetRunValue(tokenRun, mangled);
                        Regex closingTag = new Regex(choiceEndExpression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
                        // The closing tag text is removed from the sentence's own nodes. The nodes
                        // that come back are imported and chained after tokenRun, each after the
                        // one inserted before it, so their order is kept.
                        List<IDocumentNode> newTextNodes = TagHelper.ReplaceNodes(closingTag.Match(text).Value, string.Empty, textNodes, true);
                        if (newTextNodes.Count != 0)
                        {
                            Aspose.Words.NodeImporter importer = new Aspose.Words.NodeImporter(newTextNodes[0].Node.Document, tokenRun.Document, Aspose.Words.ImportFormatMode.UseDestinationStyles);
                            Aspose.Words.Node node = tokenRun;
                            foreach (IDocumentNode documentNode in newTextNodes)
                            {
                                if (documentNode.Node == tokenRun) continue;
                                Aspose.Words.Node importedNode = importer.ImportNode(documentNode.Node, true);
                                node = tokenRun.ParentNode.InsertAfter(importedNode, node);
                            }
                        }
                        // Follow a chain of mangles
                        tokenStack.Pop();
                        // Once no block is open and the start placeholder was cached, its
                        // still-attached context nodes are preprocessed again with the run's new
                        // text. This can recurse into this method.
                        if (CurrentToken == TagId.Empty && contextNodeCache.ContainsKey(priorID))
                        {
                            List<IDocumentNode> nodes = new List<IDocumentNode>();
                            foreach (IDocumentNode node in contextNodeCache[priorID])
                            {
                                if (node.Node.ParentNode == null) continue;
                                nodes.Add(node);
                            }
                            PreprocessSentence(tokenRun.Range.Text, textNodes, nodes);
                            contextNodeCache.Remove(priorID);
                            tokenRun = null;
                        }
                        // Reset after once through, so adjacent tags can be mangled separately.
                        if (CurrentToken == TagId.Empty) tokenRun = null;
                    }
                    else tokenStack.Pop();
                    break;
                case InterpretState.TableEnd:
                    if (stateStack.Count == 0) break;
                    stack = stateStack.Pop();

                    if (stateStack.Count == 0 && stack == InterpretState.TableStart && CurrentToken != TagId.Empty && tokenRun != null)
                    {
                        Regex closingTag = new Regex(tableEndExpression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
                        // The run text is joined with the sentence text minus its closing tag, so
                        // the table body ends up in tokenRun. The start pattern then finds the
                        // placeholder, since '<:table' begins with '<:t'. With the greedy pattern,
                        // that match reaches the last '>' of the joined text.
                        string mangled = string.Format("{0}{1}", tokenRun.Range.Text, closingTag.Replace(text, string.Empty));
                        Regex regex = new Regex(tableStartExpression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
                        string priorID = regex.Match(mangled).Value;
                        TagId closingId = TagId.Empty;
                        foreach (ITag tag in tags)
                            if (tag.Profile == TagProfile.Table) { closingId = tag.Id; break; }
                        if (closingId == TagId.Empty) closingId = (interpreter as StandardTagInterpreter).GetCurrentTagId(TagProfile.Table);
                        mangled = regex.Replace(mangled, string.Format(tableMangled, closingId));
                        SetRunValue(tokenRun, mangled);
                        // The sentence's runs are emptied because their text now lives in
                        // tokenRun.
                        SetRuns(string.Empty, contextNodes);
                        // Follow a chain of mangles
                        tokenStack.Pop();
                        // This is the same chain as for choices: when no block remains open, the
                        // cached context of the start placeholder is reprocessed and dropped.
                        if (CurrentToken == TagId.Empty && contextNodeCache.ContainsKey(priorID))
                        {
                            List<IDocumentNode> nodes = new List<IDocumentNode>();
                            foreach (IDocumentNode node in contextNodeCache[priorID])
                            {
                                if (node.Node.ParentNode == null) continue;
                                nodes.Add(node);
                            }
                            PreprocessSentence(tokenRun.Range.Text, textNodes, nodes);
                            contextNodeCache.Remove(priorID);
                            tokenRun = null;
                        }
                        // Reset after once through, so adjacent tags can be mangled separately.
                        else if (CurrentToken == TagId.Empty) tokenRun = null;
                    }
                    else tokenStack.Pop();
                    break;
                case InterpretState.ForeachEnd:
                    if (stateStack.Count == 0) break;
                    stack = stateStack.Pop();

                    // This mirrors the table case with the foreach patterns. '<:foreach' begins
                    // with '<:f', so the start pattern finds the placeholder in the run.
                    if (stateStack.Count == 0 && stack == InterpretState.ForeachStart && CurrentToken != TagId.Empty && tokenRun != null)
                    {
                        Regex closingTag = new Regex(foreachEndExpression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
                        string mangled = string.Format("{0}{1}", tokenRun.Range.Text, closingTag.Replace(text, string.Empty));
                        Regex regex = new Regex(foreachStartExpression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
                        string priorID = regex.Match(mangled).Value;
                        TagId closingId = TagId.Empty;
                        foreach (ITag tag in tags)
                            if (tag.Profile == TagProfile.Foreach) { closingId = tag.Id; break; }
                        if (closingId == TagId.Empty) closingId = (interpreter as StandardTagInterpreter).GetCurrentTagId(TagProfile.Foreach);
                        mangled = regex.Replace(mangled, string.Format(foreachMangled, closingId));
                        SetRunValue(tokenRun, mangled);
                        SetRuns(string.Empty, contextNodes);
                        // Follow a chain of mangles
                        tokenStack.Pop();
                        if (CurrentToken == TagId.Empty && contextNodeCache.ContainsKey(priorID))
                        {
                            List<IDocumentNode> nodes = new List<IDocumentNode>();
                            foreach (IDocumentNode node in contextNodeCache[priorID])
                            {
                                if (node.Node.ParentNode == null) continue;
                                nodes.Add(node);
                            }
                            PreprocessSentence(tokenRun.Range.Text, textNodes, nodes);
                            contextNodeCache.Remove(priorID);
                            tokenRun = null;
                        }
                        // Reset after once through, so adjacent tags can be mangled separately.
                        else if (CurrentToken == TagId.Empty) tokenRun = null;
                    }
                    else tokenStack.Pop();
                    break;
                default:
                    {
                        if (CurrentToken != TagId.Empty) // So if we've already SetRunValue for an open tag, skip this step so we don't overwrite it with text before it.
                        {
                            // Catch-all for non tag text within an open tag.
                            // But we have to make sure we don't set it empty when its already set in a valid state higher up.
                            SetRuns(string.Empty, contextNodes);
                        }
                        break;
                    }
            }
        }

		/// <summary>
		/// Concatenates each attached node's text and records, under the node's index in the list,
		/// the inclusive start and end offsets of that text. Example: nodes 'ab' and 'cde' give {0:
		/// [0,1], 1: [2,4]} and 'abcde'. Detached nodes get no entry, so keys can skip indices. The
		/// method always returns true.
		/// </summary>
		private bool BuildMatrix(List<IDocumentNode> nodes, out Dictionary<int, List<int>> matrix, out string text)
        {
            StringBuilder concatenatedText = new StringBuilder();
            matrix = new Dictionary<int, List<int>>();

            for (int j = 0; j < nodes.Count; j++)
            {
                IDocumentNode documentNode = nodes[j];
                if (documentNode.Node.ParentNode == null) continue; // We're being passed old nodes that when were orphaned.
                matrix[j] = new List<int>() { concatenatedText.Length, concatenatedText.Length + (documentNode.Node.Range.Text.Length - 1) };
                // If the node is an Inline, then we need to roll up of it's children as well, such as FORMTEXTs, etc.
                concatenatedText.Append((documentNode.Node is Aspose.Words.Inline) ? TagHelper.ToText(documentNode.Node as Aspose.Words.Inline) : documentNode.Node.Range.Text);
            }

            text = concatenatedText.ToString();
            return true;
        }
		
        /// <summary>
        /// Replaces occurrences of oldValue in the context nodes with the placeholder, one
        /// occurrence per pass. Each pass finds the nodes covering an occurrence, rewrites them
        /// through SetRuns, removes all but the last of them from contextNodes and rebuilds the
        /// offset map. It returns false, leaving text as it was, if a pass changes nothing.
        /// Otherwise it returns true when anything was replaced.
        /// </summary>
        private bool ReplaceInline(ref string text, string mangle, TagId mangledId, string oldValue, ref List<IDocumentNode> contextNodes)
        {
            // When the tag has no id, UniqueTagIdFactory supplies one derived from oldValue.
            string newValue = string.Format(mangle, mangledId == TagId.Empty ? UniqueTagIdFactory.Instance.Get(oldValue) : mangledId);
            Dictionary<int, List<int>> matrix = null;
            string concatenatedText = string.Empty;

            BuildMatrix(contextNodes, out matrix, out concatenatedText);

            bool gotOne = false;
            while (concatenatedText.IndexOf(oldValue) != -1) // There might be other instances within or
            {
                Dictionary<int, int> offsets = new Dictionary<int, int>();
                int offset = concatenatedText.IndexOf(oldValue, 0);
                while (offset != -1)
                {
                    // Each entry maps an occurrence's first offset to its inclusive last offset,
                    // and the next search starts at that last offset. Example: 'ab' in 'xabyab'
                    // gives {1: 2, 4: 5}.
                    offsets[offset] = offset + (oldValue.Length - 1);
                    offset = concatenatedText.IndexOf(oldValue, offsets[offset]);
                }

                foreach (int offset1 in offsets.Keys)
                {
                    int offset2 = offsets[offset1];

                    List<IDocumentNode> inlines = new List<IDocumentNode>();
                    // Takes nodes that contain the first offset, lie inside the occurrence, or
                    // start after it, and stops at the first node reaching the last offset.
                    // Example: nodes 'x<:i' [0,3] and 'f y>' [4,7], with '<:if y>' at 1..7, yield
                    // both nodes.
                    foreach (int key in matrix.Keys)
                    {
                        int start = matrix[key][0];
                        int end = matrix[key][1];
                        if (end < offset1) continue; // Haven't got here yet.
                        if (start <= offset1 && end >= offset1)
                            inlines.Add(contextNodes[key]);
                        else if (start >= offset1 && end <= offset2 )
                            inlines.Add(contextNodes[key]);
                        else if (start >= offset1 && end >= offset2  )
                            inlines.Add(contextNodes[key]);

                        if (end >= offset2) break; // Done.
                    }

                    Dictionary<int, List<int>> interim = null;
                    string inlineText = string.Empty;
                    BuildMatrix(inlines, out interim, out inlineText);

                    // The covering nodes' joined text receives the placeholder and is written back
                    // over those nodes. All but the last of them then leave contextNodes, so the
                    // next map is built from the rewritten text.
                    inlineText = inlineText.Replace(oldValue, newValue);
                    SetRuns(inlineText, inlines);
                    for (int j = 0; j < inlines.Count - 1; j++)
                    {
                        contextNodes.Remove(inlines[j]);
                    }

                    gotOne = true;
                    break; // We must take one pass per found occurrence, because our offsets are useless after the first pass.
                }
                
                string newConcatenatedText = string.Empty;
                // If the rebuilt text equals the previous text, the method logs and stops, so the
                // while loop cannot spin forever.
                BuildMatrix(contextNodes, out matrix, out newConcatenatedText);
                if (string.Compare(newConcatenatedText, concatenatedText) == 0)
                {
                    CMS.Business.Util.CMSLogger.Logger.DebugFormat("We're having trouble substituting {0} within {1}", oldValue, concatenatedText);
                    return false;
                }
                else concatenatedText = newConcatenatedText;
            }

            if (gotOne) text = ToText(contextNodes); // Run through the used ones to finish mangling text in the context of Interpret.
            return gotOne;
        }

        /// <summary>
        /// Builds the same string BuildMatrix produces, without the offset map, and skips detached
        /// nodes the same way.
        /// </summary>
        private string ToText(List<IDocumentNode> nodes)
        {
            StringBuilder concatenatedText = new StringBuilder();

            for (int j = 0; j < nodes.Count; j++)
            {
                IDocumentNode documentNode = nodes[j];
                if (documentNode.Node.ParentNode == null) continue; // We're being passed old nodes that when were orphaned.
                concatenatedText.Append((documentNode.Node is Aspose.Words.Inline) ? TagHelper.ToText(documentNode.Node as Aspose.Words.Inline) : documentNode.Node.Range.Text);
            }

            return concatenatedText.ToString();
        }
    }
}
