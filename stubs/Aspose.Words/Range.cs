// Stand-in for Aspose.Words (a paid library, not used here): a node's range, its text, and find and
// replace over the runs of its paragraphs, with the callbacks the parts hand in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Aspose.Words.Replacing;

namespace Aspose.Words
{
    public class Range
    {
        private readonly Node node;

        internal Range(Node node) { this.node = node; }

        public string Text { get { return node.GetText(); } }

        public void Delete()
        {
            if (node is CompositeNode composite)
                foreach (var run in composite.GetChildNodes(NodeType.Any, true).OfType<Inline>().ToList()) run.Remove();
            else node.Remove();
        }

        /// <summary>
        /// This stub's body is empty, so field results in the range keep their current text, unlike
        /// Aspose.Words, which updates the fields.
        /// </summary>
        public void UpdateFields() { }

        /// <summary>
        /// This stub's body is empty, so field types are left as they are, unlike Aspose.Words,
        /// which normalizes them within the range.
        /// </summary>
        public void NormalizeFieldTypes() { }

        public int Replace(string pattern, string replacement) { return Replace(pattern, replacement, new FindReplaceOptions()); }

        public int Replace(string pattern, string replacement, FindReplaceOptions options)
        {
            var escaped = Regex.Escape(pattern);
            if (options.FindWholeWordsOnly) escaped = "\\b" + escaped + "\\b";
            return Replace(new Regex(escaped, options.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase), replacement, options, true);
        }

        public int Replace(Regex pattern, string replacement) { return Replace(pattern, replacement, new FindReplaceOptions()); }

        public int Replace(Regex pattern, string replacement, FindReplaceOptions options) { return Replace(pattern, replacement, options, false); }

        /// <summary>
        /// Finds the pattern in each paragraph's text and replaces it in the runs that hold it. The
        /// callback, when there is one, sees each match with the run it starts in, and decides.
        /// </summary>
        private int Replace(Regex pattern, string replacement, FindReplaceOptions options, bool literal)
        {
            var paragraphs = node is Paragraph single ? new List<Paragraph> { single }
                : node is CompositeNode composite ? composite.GetChildNodes(NodeType.Paragraph, true).OfType<Paragraph>().ToList()
                : node.ParentNode is Paragraph parent ? new List<Paragraph> { parent } : new List<Paragraph>();
            // For Backward, this stub only reverses the order of the paragraphs and still takes
            // the matches inside each paragraph from first to last, unlike Aspose.Words, which
            // handles all matches from the end of the range toward its start.
            if (options.Direction == FindReplaceDirection.Backward) paragraphs.Reverse();
            int count = 0;
            foreach (var paragraph in paragraphs)
            {
                int start = 0;
                while (true)
                {
                    var runs = RunsOf(paragraph);
                    var text = string.Concat(runs.Select(r => r.Text ?? string.Empty));
                    if (start > text.Length) break;
                    var match = pattern.Match(text, start);
                    if (!match.Success) break;
                    int offset = 0;
                    Run matchRun = runs.LastOrDefault();
                    int before = 0;
                    foreach (var run in runs)
                    {
                        int length = (run.Text ?? string.Empty).Length;
                        if (match.Index < before + length || (match.Length == 0 && match.Index == before))
                        {
                            matchRun = run;
                            offset = match.Index - before;
                            break;
                        }
                        before += length;
                    }
                    if (matchRun == null) break;
                    var args = new ReplacingArgs(match, matchRun, offset,
                        literal ? replacement : match.Result(replacement ?? string.Empty));
                    var action = options.ReplacingCallback == null ? ReplaceAction.Replace : options.ReplacingCallback.Replacing(args);
                    if (action == ReplaceAction.Stop) return count;
                    if (action == ReplaceAction.Skip)
                    {
                        start = match.Index + Math.Max(1, match.Length);
                        continue;
                    }
                    SetText(RunsOf(paragraph), match.Index, match.Length, args.Replacement ?? string.Empty);
                    count++;
                    start = match.Index + (args.Replacement ?? string.Empty).Length + (match.Length == 0 ? 1 : 0);
                }
            }
            return count;
        }

        private static List<Run> RunsOf(Paragraph paragraph)
        {
            return paragraph.GetChildNodes(NodeType.Run, true).OfType<Run>().ToList();
        }

        /// <summary>Puts the replacement in the run where the match starts and takes the rest of the match out of the runs after it.</summary>
        private static void SetText(List<Run> runs, int index, int length, string replacement)
        {
            int before = 0;
            bool placed = false;
            foreach (var run in runs)
            {
                var text = run.Text ?? string.Empty;
                int runStart = before, runEnd = before + text.Length;
                before = runEnd;
                if (runEnd < index || (runEnd == index && (length > 0 || placed))) continue;
                if (runStart >= index + length && placed) break;
                int from = Math.Max(index, runStart) - runStart;
                int to = Math.Min(index + length, runEnd) - runStart;
                run.Text = text.Substring(0, from) + (placed ? string.Empty : replacement) + text.Substring(to);
                placed = true;
            }
        }
    }
}

namespace Aspose.Words.Replacing
{
    public enum ReplaceAction { Replace, Skip, Stop }

    public enum FindReplaceDirection { Forward, Backward }

    public interface IReplacingCallback
    {
        ReplaceAction Replacing(ReplacingArgs args);
    }

    public class FindReplaceOptions
    {
        public FindReplaceOptions() { }

        public FindReplaceOptions(IReplacingCallback replacingCallback) { ReplacingCallback = replacingCallback; }

        public FindReplaceOptions(FindReplaceDirection direction) { Direction = direction; }

        public FindReplaceOptions(FindReplaceDirection direction, IReplacingCallback replacingCallback)
        {
            Direction = direction;
            ReplacingCallback = replacingCallback;
        }

        public IReplacingCallback ReplacingCallback { get; set; }
        public FindReplaceDirection Direction { get; set; }
        public bool MatchCase { get; set; }
        public bool FindWholeWordsOnly { get; set; }
    }

    public class ReplacingArgs
    {
        internal ReplacingArgs(Match match, Node matchNode, int matchOffset, string replacement)
        {
            Match = match;
            MatchNode = matchNode;
            MatchOffset = matchOffset;
            Replacement = replacement;
        }

        public Match Match { get; }
        public Node MatchNode { get; }
        public int MatchOffset { get; }
        public string Replacement { get; set; }
    }
}
