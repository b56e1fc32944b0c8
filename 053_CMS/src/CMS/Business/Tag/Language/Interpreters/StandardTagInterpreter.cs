/*
 * Turns the text of a document, fed in one node at a time, into a tree of tags, using a finite
 * state machine whose state and stack of open tags persist between calls to Interpret. Each call
 * dispatches on the state left by the previous call and tries the block-tag matchers
 * (Choice/When/Otherwise, Foreach, Table) before the inline ones (If, inline Foreach, fill-in,
 * primitive), falling back to plain data. An opening pushes a tag, and a closing pops it and
 * attaches it to the enclosing open tag or, at top level, to Tags and to the list returned for
 * that call. Text read while a block is open is appended to the open tags together with the nodes
 * it came from. Primitive tags that reference another document cause that document to be
 * interpreted too, with results cached by document ID in AlreadyInterpreted.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;
using System.Collections.Generic;

using CMS.Config;

using CMS.Business.Archive;
using CMS.Business.Doc;
namespace CMS.Business.Tag.Language.Interpreters
{
    /// <summary>
    /// Class interprets Standard tags.
    /// <para>
    /// Standard tags are the core tags.
    /// Profiles can add to Standard tags or inprove on Standard tag definitions.
    /// </para>
    /// </summary>
    public class StandardTagInterpreter : ITagDocumentInterpreter, ITagInterpreter
    {
        /// <summary>
        /// The document to interpret.
        /// </summary>
        protected IDocumentInfo documentInfo = null;

        /// <summary>
        /// Regular expressions patterns of Choice openings.
        /// <para>
        /// The expression look for the following conditions:-
        /// </para>
        /// <para>
        /// 1. Opening expressions start with a ':' within the opening angle bracket (i.e. &lt; and &gt;).
        /// 2. There can be space after the ':'.
        /// 3. Choice starts with the the word 'choice' or 'c'. 
        /// 4. There are a list of key value pairs that must be specified.
        /// 5. Optional alias expression.
        ///   - Alias expression is 'alias=' follow by a separator and a name.
        ///   - Separator can be a quote ' or a double quote ' or back quote `.
        /// </para>
        /// </summary>
        protected List<string> startChoiceExpressions = new List<string>();

        /// <summary>
        /// Regular expression patterns of Choice closings.
        /// </summary>
        protected List<string> endChoiceExpressions = new List<string>();

        /// <summary>
        /// Regular expression patterns of When openings.
        /// <para>
        /// The expression look for the following conditions:-
        /// </para>
        /// <para>
        /// 1. Opening expressions start with a ':' within the opening angle bracket (i.e. &lt; and &gt;).
        /// 2. There can be space after the ':'.
        /// 3. Opening expression starts with the the word 'when' or 'w'. 
        /// 4. There must be a valid condition to determine if the contents of the Choice match it.
        /// 5. Condition event can have AND's and OR's
        /// </para>
        /// </summary>
        protected List<string> startWhenExpressions = new List<string>();

        /// <summary>
        /// Regular expression patterns of When closings.
        /// </summary>
        protected List<string> endWhenExpressions = new List<string>();

        /// <summary>
        /// Regular expression patterns of Foreach openings.
        /// </summary>
        protected List<string> startForeachExpressions = new List<string>();

        /// <summary>
        /// Regular expression patterns of Foreach closings.
        /// </summary>
        protected List<string> endForeachExpressions = new List<string>();

        /// <summary>
        /// Patterns that pull the range, sort-by and unticked directives out of the text of a
        /// Foreach or Table opening; each is a SpecialTagConstants template with SINGLEQUOTESTRING
        /// substituted in, and each is applied with IgnoreCase and Singleline.
        /// </summary>
        protected string rangeExpression = String.Format(SpecialTagConstants.RANGE_EXPRESSION, SpecialTagConstants.SINGLEQUOTESTRING);
        protected string sortByExpression = String.Format(SpecialTagConstants.SORTBY_EXPRESSION, SpecialTagConstants.SINGLEQUOTESTRING);
        protected string untickedExpression = String.Format(SpecialTagConstants.UNTICKED_EXPRESSION, SpecialTagConstants.SINGLEQUOTESTRING);

        /// <summary>
        /// Regular expression patterns of Sum openings.
        /// </summary>
        protected List<string> startSumExpressions = new List<string>();

        /// <summary>
        /// Regular expression patterns of Table openings.
        /// </summary>
        protected List<string> startTableExpressions = new List<string>();

        /// <summary>
        /// Regular expression patterns of Table closings.
        /// </summary>
        protected List<string> endTableExpressions = new List<string>();

        private string ifExpression = String.Empty;

        /// <summary>
        /// Simplified 'when' expression to avoid recomputation.
        /// </summary>
        private string simplifiedWhenExpression = @"< *: *when .*>";

        /// <summary>
        /// State of the finite state machine
        /// </summary>
        private InterpretState fsmState = InterpretState.Data;

        /// <summary>
        /// Stack of tags used by the finite state machine.
        /// </summary>
        private Stack<ITag> fsmStack = null;

        /// <summary>
        /// List of tags passed to the constructor of the interpreter.
        /// </summary>
        private List<ITag> tags = null;

        /// <summary>
        /// The tag ID which increases over as more tags are found and processed.
        /// </summary>
        private int NextTagId { get { return this.tagId++; } }

        /// <summary>
        /// Counter behind NextTagId: the getter returns the current value and then increments it,
        /// so successive reads give 0, 1, 2 and so on.
        /// </summary>
        private int tagId = 0;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="documentInfo">Specifies the document to interpret.</param>
        public StandardTagInterpreter(IDocumentInfo documentInfo)
        {
            // Every QUOTATIONS entry is concatenated into one string, q, which the patterns below
            // place inside a character class "[{0}]", so any one of those characters is accepted
            // as a quote around a value.
            this.documentInfo = documentInfo;
            StringBuilder quotations = new StringBuilder();

            for (int i = 0; i < SpecialTagConstants.QUOTATIONS.Length; i++)
                quotations.Append(SpecialTagConstants.QUOTATIONS[i]);

            string q = quotations.ToString();
            // Choice openings are tried in list order and the first that matches wins: a bare
            // ":choice", keyed ":choice", keyed "choice" with no colon, the short ":c" form, and
            // the ":question=" form.
            startChoiceExpressions.Add(@"< *: *choice *>");
            // Each key=value pair has an alphanumeric key, a value of DEFAULT_EXPRESSION_TEXT
            // characters between quote characters, and an optional comma; one or more pairs are
            // required, and an ALIAS_EXPRESSION may come before the closing bracket.
            startChoiceExpressions.Add(String.Format(@"< *: *choice *(([a-z0-9])+ *= *[{0}]{1}+[{0}] *,? *)+ *({2})?>", q, SpecialTagConstants.DEFAULT_EXPRESSION_TEXT, SpecialTagConstants.ALIAS_EXPRESSION));
            startChoiceExpressions.Add(String.Format(@"< *choice *(([a-z0-9])+ *= *[{0}]{1}+[{0}] *,? *)+ *({2})?>", q, SpecialTagConstants.DEFAULT_EXPRESSION_TEXT, SpecialTagConstants.ALIAS_EXPRESSION));
            startChoiceExpressions.Add(String.Format(@"< *: *c *(([a-z0-9])+ *= *[{0}]{1}+[{0}] *,? *)+ *({2})?>", q, SpecialTagConstants.DEFAULT_EXPRESSION_TEXT, SpecialTagConstants.ALIAS_EXPRESSION));
            // The question form carries a quoted text instead of key=value pairs; MatchChoiceStart
            // turns that text into a single ANSWER variable when no pairs are found in the
            // opening.
            startChoiceExpressions.Add(String.Format(@"< *: *question *= *([{0}].+[{0}] *)+ *?>", q));

            // Closings allow spaces around the slash and name; every pattern is later compiled
            // with IgnoreCase, so "</CHOICE>" and "</c>" both close a Choice.
            endChoiceExpressions.Add(@"< */ *choice *>");
            endChoiceExpressions.Add(@"< */ *c *>");
            endChoiceExpressions.Add(@"< */ *question *>");

            // A condition is an optional "AND (" or "OR (" prefix, an optionally quoted
            // alphanumeric name, an operator, and a quoted value or a run of alphanumerics and the
            // characters ". , $ -"; conditions repeat with optional commas. The two-character
            // operators come first in the alternation, so "a >= 1" is read with ">=" rather than
            // ">".
            startWhenExpressions.Add(String.Format(@"< *: *when *(((AND|OR)? *\()? *[{0}]?[a-z0-9]*[{0}]? *(>=|<=|<>|=|<|>| contains ) *([{0}].*[{0}]|([{0}]?[0-9a-z][{0}]?|[\.,$-])+) *,? *)+ *([ \)])* *?>", q));
            startWhenExpressions.Add(String.Format(@"< *when *(((AND|OR)? *\()? *[{0}]?[a-z0-9]*[{0}]? *(>=|<=|<>|=|<|>| contains ) *([{0}].*[{0}]|([{0}]?[0-9a-z][{0}]?|[\.,$-])+) *,? *)+ *([ \)])* *?>", q));
            startWhenExpressions.Add(String.Format(@"< *: *w *(((AND|OR)? *\()? *[{0}]?[a-z0-9]*[{0}]? *(>=|<=|<>|=|<|>| contains ) *([{0}].*[{0}]|([{0}]?[0-9a-z][{0}]?|[\.,$-])+) *,? *)+ *([ \)])* *?>", q));
            // Otherwise openings are kept in the When list, so an Otherwise pushes a WhenTag under
            // its Choice exactly like a When; both the colon and no-colon forms and the short "o"
            // forms are accepted.
            startWhenExpressions.Add(@"< *: *otherwise *>");
            startWhenExpressions.Add(@"< *otherwise *>");
            startWhenExpressions.Add(@"< *: *o *>");
            startWhenExpressions.Add(@"< *o *>");

            // Each When or Otherwise closing, in long or short form, ends whichever WhenTag is on
            // top of the stack.
            endWhenExpressions.Add(@"< */ *when *>");
            endWhenExpressions.Add(@"< */ *w *>");
            endWhenExpressions.Add(@"< */ *otherwise *>");
            endWhenExpressions.Add(@"< */ *o *>");

            // The colon form ends in a greedy ".*>", so it runs to the last '>' in the text; the
            // no-colon form uses ".*?>" and stops at the first '>'. MatchTableStart accepts a
            // match only after checking it again with CandidateTagText.
            startTableExpressions.Add(String.Format(@"< *: *table .*>", q));
            startTableExpressions.Add(String.Format(@"< *table .*?>", q));
            endTableExpressions.Add(@"< */ *table *>");

            // Same greedy/lazy split as the Table openings; the short "f" forms use ".*?" and stop
            // at the first '>'.
            startForeachExpressions.Add(@"< *: *foreach .*>");
            startForeachExpressions.Add(@"< *foreach .*?>");
            startForeachExpressions.Add(@"< *: *f .*?>");
            startForeachExpressions.Add(@"< *f .*?>");
            endForeachExpressions.Add(@"< */ *foreach *>");
            endForeachExpressions.Add(@"< */ *f>");

            // The stack and the top-level tag list exist for the life of the instance and carry
            // state from one Interpret call to the next.
            fsmStack = new Stack<ITag>();
            tags = new List<ITag>();
        }

        /// <summary>
        /// Constructor without a document.
        /// </summary>
        public StandardTagInterpreter()
            : this(null)
        {

        }

        #region ITagDocumentInterpreter Members

        /// <summary>
        /// Interpreter name.
        /// </summary>
        public string Name
        {
            // Fixed name by which this interpreter is identified.
            get { return "Standard"; }
        }

        /// <summary>
        /// List of tags interpreted.
        /// </summary>
        public List<ITag> Tags
        {
            // Top-level tags collected over all Interpret calls; tags found inside an open block
            // are stored in that block's own Tags instead.
            get { return this.tags; }
        }

        /// <summary>
        /// Set the document to interpret.
        /// </summary>
        public IDocumentInfo Document
        {
            // Write-only; the value is used when Choice, Foreach and Table tags compute their
            // final IDs at closing time and when the fill-in, If and inline Foreach profiles are
            // constructed.
            set { this.documentInfo = value; }
        }
        /// <summary>
        /// Errors and warnings gathered over every call; nothing in this class clears the list.
        /// </summary>
        List<ICompilerOutput> output = new List<ICompilerOutput>();
        /// <summary>
        /// Maps a referenced document's ID to the tags interpreted from it. The map is handed to
        /// each nested TagDocumentInterpreterManager, so every interpreter in a chain of embedded
        /// documents shares one cache; the setter lets a caller supply a map to share.
        /// </summary>
        private Dictionary<int, List<ITag>> alreadyInterpreted = new Dictionary<int, List<ITag>>();
        public Dictionary<int, List<ITag>> AlreadyInterpreted { get { return alreadyInterpreted; } set { alreadyInterpreted = value; } }
        /// <summary>
        /// List of errors and warnings found when interpreting the block of text.
        /// </summary>
        public List<ICompilerOutput> CompilerOutput
        {
            get
            {
                // If any tag is still open, an error naming the innermost one is added;
                // Stack.ToArray returns items top first, so element 0 is the most recently pushed
                // tag. The check runs on every read, so each read while the stack is not empty
                // adds another entry.
                if (this.fsmStack.Count != 0)
                    output.Add(new CompilerOutput(CompilerOutputType.Error, fsmStack.ToArray()[0].Name, String.Format("The {0} tag is incomplete.", fsmStack.ToArray()[0].Profile)));

                return output;
            }
        }

        /// <summary>
        /// Interprets a block of text.
        /// <para>
        /// The block Of text comes from an individual linear node.
        /// A node can be a paragraph or table row or a header or footer section.
        /// </para>
        /// </summary>
        /// <param name="data">The block to text to interpret.</param>
        /// <param name="nodes">The document node containing the text to interpret. In order for later on.</param>
        /// <param name="tagDocument">The tag template instance.</param>
        /// <param name="interpretedTags">Tags that have been interpreted from a block of text already.</param>
        public InterpretState Interpret(string data, List<IDocumentNode> nodes, ITagDocument tagDocument, ref List<ITag> interpretedTags)
        {
            // All matching is done in _Interpret; this wrapper only handles regex timeouts, which
            // can occur because each Regex is built with CMSConfigurationSettings.RegexTimeout.
            try
            {
                return _Interpret(data, nodes, tagDocument, ref interpretedTags);
            }
            catch(System.Text.RegularExpressions.RegexMatchTimeoutException ex)
            {
                // The error is recorded before the exception is rethrown, so a caller that catches
                // it still finds the offending text in CompilerOutput.
                output.Add(new CompilerOutput(CompilerOutputType.Error, data,
                    "Cannot interpreted the Tag as its either incompleted or too complex."));

                throw ex;
            }
        }
        /// <summary>
        /// Tags completed at top level during the current call only; it is replaced at the start of
        /// each _Interpret and handed back through interpretedTags.
        /// </summary>
        List<ITag> currenttags = null;
        private InterpretState _Interpret(string data, List<IDocumentNode> nodes, ITagDocument tagDocument, ref List<ITag> interpretedTags)
        {
            // Debug trace of each block before interpretation.
            TextReplacementLogUtil.Debug(String.Format("Interpreting '{0}'", data));

            // A fresh list per call, so interpretedTags never carries tags from earlier calls.
            currenttags = new List<ITag>();
           

            // The state left by the previous call decides which constructs are legal now.
            switch (this.fsmState)
            {
                // In these states nothing forces a particular next tag, so the full chain runs:
                // the defensive screen, then openings (Choice, Foreach, Table), then closings
                // (When, Choice, Foreach, Table), then inline primitives, and finally plain data.
                // The first matcher returning true stops the chain.
                case InterpretState.ChoiceEnd:
                case InterpretState.WhenStart:
                case InterpretState.ForeachStart:
                case InterpretState.ForeachEnd:
                case InterpretState.Data:
                case InterpretState.If:
                case InterpretState.TableStart:
                case InterpretState.TableEnd:
                case InterpretState.InlineForeach:

                    // Because openings are tried before closings, a block such as "</f> <:foreach
                    // ...>" is first offered to MatchForeachStart; a block holding both a Choice
                    // opening and a Choice closing is consumed by MatchDefensive and yields no
                    // tag.
                    if (!this.MatchDefensive(data, nodes, tagDocument))
                        if (!this.MatchChoiceStart(data, nodes, tagDocument))
                            if (!this.MatchForeachStart(data, nodes, tagDocument))
                                if (!this.MatchTableStart(data, nodes, tagDocument))
                                    if (!this.MatchWhenEnd(data, nodes, tagDocument))
                                        if (!this.MatchChoiceEnd(data, nodes, tagDocument))
                                            if (!this.MatchForeachEnd(data, nodes, tagDocument))
                                                if (!this.MatchTableEnd(data, nodes, tagDocument))
                                                    if (!this.MatchPrimitive(data, nodes, tagDocument))
                                                        this.MatchData(data, nodes, tagDocument);
                    // Leaves the state as set by whichever matcher succeeded.
                    break;

                // Directly after a Choice opening, only its closing or a When/Otherwise opening
                // may follow. Any other non-empty text is reported as an error and is not appended
                // to the Choice, while empty text passes silently.
                case InterpretState.ChoiceStart:

                    if (!this.MatchChoiceEnd(data, nodes, tagDocument))
                        if (!this.MatchWhenStart(data, nodes, tagDocument))
                            if (!String.IsNullOrEmpty(data))
                                output.Add(new CompilerOutput(CompilerOutputType.Error, data,
                                "Expecting an end for 'Choice', or a beginning for a 'When'."));
                    // The state stays ChoiceStart after an error, so the next block is held to the
                    // same rule.
                    break;

                // After a When closes, another When/Otherwise or the Choice closing must follow;
                // the When opening is tried first here, the reverse of the ChoiceStart order.
                case InterpretState.WhenEnd:

                    if (!this.MatchWhenStart(data, nodes, tagDocument))
                        if (!this.MatchChoiceEnd(data, nodes, tagDocument))
                            if (!String.IsNullOrEmpty(data))
                                output.Add(new CompilerOutput(CompilerOutputType.Error, data,
                                "Expecting a beginning for a 'When', or an end for 'Choice'."));
                    // Same error handling as the ChoiceStart case.
                    break;
            }

            // The caller's list is replaced with the top-level tags completed in this call; tags
            // completed inside a still-open block appear later, as children of that block.
            interpretedTags = currenttags;

            // Debug trace after interpretation.
            TextReplacementLogUtil.Debug(String.Format("Finished Interpreting '{0}'", data));
            // The returned state lets the caller know whether a block is still open after this
            // text.
            return this.fsmState;
        }

        /// <summary>
        /// The innermost open tag when the stack is not empty, otherwise the most recently added
        /// top-level tag, otherwise null.
        /// </summary>
        public ITag CurrentTag
        {
            get
            {
                // With the stack empty the last entry of Tags is taken, which can be a tag
                // completed in an earlier call.
                if (this.fsmStack.Count == 0 && this.tags.Count != 0)
                    return this.tags[this.tags.Count - 1];
                else if (this.fsmStack.Count != 0)
                    return this.fsmStack.Peek();
                else
                    return null;
            }
        }

        /// <summary>
        /// With no open tags, Tags is searched from the end for the newest tag of the given
        /// profile. With exactly one open tag, that tag is returned only if its profile matches.
        /// With two or more open tags, the result is null.
        /// </summary>
        public ITag GetCurrentTag(TagProfile profile)
        {
            if (fsmStack.Count == 0 && this.tags.Count != 0)
            {
                for (int i = (this.tags.Count - 1); i >= 0; i--)
                    if (this.tags[i].Profile == profile)
                        return this.tags[i];
            }
            else if (fsmStack.Count == 1)
            {
                if (fsmStack.Peek().Profile == profile)
                    return this.fsmStack.Peek();
            }

            return null;
        }

        /// <summary>
        /// TagId.Empty stands for "no tag" when GetCurrentTag finds nothing.
        /// </summary>
        public TagId GetCurrentTagId(TagProfile profile)
        {
            ITag currTag = GetCurrentTag(profile);
            return (currTag != null) ? currTag.Id : TagId.Empty;
        }

        /// <summary>
        /// Same as CurrentTag, reduced to its ID, with TagId.Empty when there is no current tag.
        /// </summary>
        public TagId CurrentTagId
        {
            get
            {
                ITag currTag = this.CurrentTag;
                return (currTag != null) ? currTag.Id : TagId.Empty;
            }
        }

        #endregion

        /// <summary>
        /// Patterns are tried in list order and the first success is processed; if none matches,
        /// false lets the dispatch chain move on.
        /// </summary>
        private bool MatchChoiceStart(string data, List<IDocumentNode> nodes, ITagDocument tagDocument)
        {
            foreach (string exp in this.startChoiceExpressions)
            {
                // Each pattern is compiled on every call, with IgnoreCase and the configured
                // timeout.
                Regex rexp = new Regex(exp, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);

                // Only the first match in the text is used.
                Match m = rexp.Match(data);
                if (m.Success)
                {
                    // A block that also holds a Choice closing is not taken as an opening here.
                    if (this.TryMatchChoiceEnd(data))
                        return false;

                    string match = m.Value;
                    // Every occurrence of the opening text is removed and the remainder, before
                    // and after it, is scanned for primitive tags; this happens before the push,
                    // so they land in the enclosing scope.
                    this.MatchPrimitive(data.Replace(match, String.Empty), nodes, tagDocument);
                    // The alias is found inside the opening text; when present, its first six
                    // characters and its last character are dropped, and the rest becomes the
                    // Choice's Alias.
                    string alias = new Regex(SpecialTagConstants.ALIAS_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(match).Value.Trim();
                    if (!string.IsNullOrEmpty(alias))
                    {
                        match = match.Replace(alias, string.Empty).Trim();
                        alias = alias.Substring(6, (alias.Length - 7));
                    }

                    // The first ID is derived from the full opening text; MatchChoiceEnd replaces
                    // it with one derived from the Choice's complete content.
                    ChoiceTag t = new ChoiceTag(UniqueTagIdFactory.Instance.Get(m.Value), m.Value);
                    t.Alias = alias;
                    // Variables are parsed from the tag's Name, which is the whole matched
                    // opening.
                    t.Variables = TagHelper.GetVariables(t.Name);

                    // The question form has no key=value pairs, so its quoted text becomes one
                    // variable under ANSWER.
                    if (t.Variables.Count == 0 && t.Name.IndexOf(SpecialTagConstants.QUESTION, StringComparison.CurrentCultureIgnoreCase) != -1)
                        t.Variables = new Dictionary<string, string> { { SpecialTagConstants.ANSWER, TagHelper.GetQuoteValue(t.Name) } };

                    // Each variable value is wrapped in OPENING/CLOSING and run through the
                    // angle-bracket primitive profile. When exactly one tag results it is used;
                    // otherwise a plain PrimitiveTag is built from the value. The tag is
                    // registered in the enclosing scope, and also in this call's result when at
                    // top level.
                    IPrimitiveTagInterpreterProfile i = new PrimitiveTagProfileAngleBrackets();
                    Dictionary<string, ITag> tD = new Dictionary<string, ITag>();
                    foreach (string k in t.Variables.Keys)
                    {
                        // Pairs with an empty key or value produce no tag and keep their value
                        // unchanged.
                        if (String.IsNullOrEmpty(k) || String.IsNullOrEmpty(t.Variables[k]))
                            continue;

                        // This local list hides the tags field inside the loop; the field is named
                        // explicitly with "this." just below.
                        List<ITag> tags = i.Interpret(String.Format("{0}{1}{2}", SpecialTagConstants.OPENING, t.Variables[k], SpecialTagConstants.CLOSING));
                        ITag tag = (tags.Count == 1) ? tags[0] : new PrimitiveTag(t.Variables[k], SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING);
                        tD[k] = tag;

                        TagHelper.Add(tag, fsmStack.Count == 0 ? this.tags : fsmStack.Peek().Tags);
                        if (fsmStack.Count == 0)
                            TagHelper.Add(tag, currenttags);
                    }

                    // The values are written back only after the first loop ends, so Variables is
                    // not changed while its keys are being enumerated; each value becomes the name
                    // of the tag built from it.
                    foreach (string k in tD.Keys)
                    {
                        t.Variables[k] = tD[k].Name;
                    }

                    // When the Choice is nested, the opening text and nodes are appended to the
                    // enclosing open tags before the Choice is pushed, so the outer block keeps
                    // the full text.
                    if (this.fsmStack.Count != 0)
                        this.AppendData(data, nodes);

                    // Every later block is now held to the ChoiceStart rules until a When or the
                    // closing arrives.
                    this.fsmStack.Push(t);
                    this.fsmState = InterpretState.ChoiceStart;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only reports whether any Choice opening pattern matches; it changes no state.
        /// </summary>
        private bool TryMatchChoiceStart(string data)
        {
            foreach (string exp in this.startChoiceExpressions)
            {
                Match m = new Regex(exp, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Match(data);
                if (m.Success)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only reports whether any Choice closing pattern matches; it changes no state.
        /// </summary>
        private bool TryMatchChoiceEnd(string data)
        {
            foreach (string exp in this.endChoiceExpressions)
            {
                Match m = new Regex(exp, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Match(data);
                if (m.Success)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Closes the innermost Choice: a closing with no open tag, or with a non-Choice on top,
        /// returns false so later matchers can try the text.
        /// </summary>
        private bool MatchChoiceEnd(string data, List<IDocumentNode> nodes, ITagDocument tagDocument)
        {
            foreach (string exp in this.endChoiceExpressions)
            {
                Match m = new Regex(exp, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Match(data);
                if (m.Success)
                {
                    // A stray closing at top level is not consumed here; it falls through to later
                    // matchers and, failing those, to plain data.
                    if (this.fsmStack.Count == 0)
                        return false;

                    ChoiceTag t = this.fsmStack.Pop() as ChoiceTag;

                    if (null == t)
                        return false;

                    // The final ID comes from ChoiceTagHelper.GetUniqueData over the complete
                    // Choice and documentInfo. Validate takes the tag by ref and may replace it,
                    // so the validated instance is the one attached below.
                    t.Id = UniqueTagIdFactory.Instance.Get(ChoiceTagHelper.GetUniqueData(t, documentInfo));
                    ChoiceTagHelper.Validate(ref t, tagDocument);

                    // The Choice becomes a child of the next open tag, or a top-level tag (and
                    // part of this call's result) when none remains.
                    List<ITag> currentTags = this.fsmStack.Count == 0 ? this.tags : this.fsmStack.Peek().Tags;
                    TagHelper.Add(t, currentTags);
                    if (fsmStack.Count == 0)
                        TagHelper.Add(t, currenttags);

                    // Text around the closing is scanned for primitives after the pop, so its tags
                    // belong to the enclosing scope.
                    this.MatchPrimitive(data.Replace(m.Value, String.Empty), nodes, tagDocument);

                    // The whole block, closing included, becomes data of the enclosing block when
                    // one is still open.
                    if (this.fsmStack.Count != 0)
                        this.AppendData(data, nodes);

                    // ChoiceEnd is a neutral state, so any construct may follow.
                    this.fsmState = InterpretState.ChoiceEnd;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Collects function-call-like pieces "name(args)" whose arguments contain no parentheses.
        /// A leading "&lt;:when AND (" or "&lt;:when OR (" is first cut off, so in "&lt;:when AND
        /// (x = 1)&gt;" the grouping parenthesis is not read as a call named "AND"; in "&lt;:when
        /// sum(a) &gt; 3&gt;" the result is ["sum(a)"].
        /// </summary>
        private List<string> GetFunctions(string data)
        {
            // while <:when (AND|OR)
            Regex r = new System.Text.RegularExpressions.Regex(@"< *: *when (AND|OR) *\(", System.Text.RegularExpressions.RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
            // The prefix is removed by its length from the start of the text.
            var oper = r.Match(data);
            int start = 0;
            if (oper.Success)
            {
                start = oper.Value.Length;
                data = data.Substring(start, data.Length - start);
            }

            // Matches one or more letters, optional spaces, then a parenthesised run of
            // non-parenthesis characters.
            Regex rexp = new Regex(@"([a-z]+ *\([^\)\(]+\))", RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
            List<string> output = new List<string>();
            foreach (Match m in rexp.Matches(data))
            {
                output.Add(m.Value);
            }

            return output;
        }

        /// <summary>
        /// When the condition holds function calls, the detailed When grammar is replaced by the
        /// simplified pattern, which accepts any text after "when"; otherwise every When/Otherwise
        /// pattern is tried in order.
        /// </summary>
        private bool MatchWhenStart(string data, List<IDocumentNode> nodes, ITagDocument tagDocument)
        {
            List<string> functions = GetFunctions(data);
            List<string> exprs = functions.Count == 0 ? this.startWhenExpressions : new List<string> { this.simplifiedWhenExpression };

            foreach (string exp in exprs)
            {
                Regex rexp = new Regex(exp, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
                MatchCollection mc = rexp.Matches(data);
                // Only the first match is handled, since every path through the loop body returns.
                foreach (Match m in mc)
                {
                    // A When needs an open Choice; with nothing open the text is left to other
                    // matchers.
                    if (this.fsmStack.Count == 0)
                        return false;

                    // The Choice is popped only so the When can be added to its Tags, then pushed
                    // back with the When above it, giving a stack of [When, Choice, ...outer].
                    ChoiceTag tChoice = this.fsmStack.Pop() as ChoiceTag;

                    if (null == tChoice)
                        return false;

                    // The WhenTag keeps a reference to its Choice and the matched opening as its
                    // text, with empty data.
                    WhenTag tWhen = new WhenTag(tChoice, m.Value, String.Empty);
                    TagHelper.Add(tWhen, tChoice.Tags);

                    this.fsmStack.Push(tChoice);
                    this.fsmStack.Push(tWhen);
                    this.fsmState = InterpretState.WhenStart;

                    // Each variable in the condition is added to the Choice's Variables, keyed and
                    // valued by its own name, unless a key equal to it ignoring case is already
                    // present; for example, with existing key "Colour", a condition on "colour"
                    // adds nothing.
                    Dictionary<string, string> vars = IfTagHelper.GetVariables(m.Value);
                    foreach (string varVal in vars.Values)
                    {
                        bool contains = false;
                        foreach (string s in tChoice.Variables.Keys)
                        {
                            if (string.Compare(s, varVal, true) == 0)
                            {
                                contains = true;
                                break;
                            }
                        }

                        if (!contains)
                            tChoice.Variables.Add(varVal, varVal);
                    }

                    // Empty data registers this block's nodes with every open tag. The WhenTag has
                    // no DataEx yet, so the nodes also become its FirstNodes.
                    AppendData(string.Empty, nodes);

                    // A block that is only the opening needs nothing more.
                    if (m.Value.Length == data.Length)
                        return true;

                    // The remainder after the opening is located case-insensitively; for "<:when a
                    // = 1>Yes</when>" it is "Yes</when>".
                    int start = data.IndexOf(m.Value, StringComparison.CurrentCultureIgnoreCase);
                    string rest = data.Substring(start + m.Value.Length, data.Length - (start + m.Value.Length));
                    if (string.IsNullOrEmpty(rest))
                        return true;

                    // When the remainder closes this When, MatchWhenEnd pops it and sets WhenEnd.
                    // The text before the first "</" (the greedy, Singleline pattern runs from
                    // there to the last '>') is the When body, "Yes" in the example above.
                    if (this.MatchWhenEnd(rest, nodes, tagDocument))
                    {
                        var reopen = System.Text.RegularExpressions.Regex.Match(rest, "</.*>", System.Text.RegularExpressions.RegexOptions.Singleline);
                        if (reopen.Success)
                        {
                            var reopenindex = rest.IndexOf(reopen.Value);
                            var p1 = rest.Substring(0, reopenindex);

                            // The When is pushed back for a moment so that primitives in its body
                            // land in its own Tags; it is popped again afterwards, and the body is
                            // appended as its data.
                            fsmStack.Push(tWhen);
                            this.MatchPrimitive(p1, nodes, tagDocument);
                            if (this.fsmStack.Count == 0)
                                return false;
                            this.fsmStack.Pop();
                            tWhen.AppendData(p1);
                        }
                    }
                    else
                    {
                        // With no closing, the whole remainder is the start of the When body.
                        tWhen.AppendData(rest);
                    }

                    // If anything besides the top tag is open, the full block is appended to every
                    // open tag below the top (stack element 0), so enclosing Choice, Foreach or
                    // Table blocks keep the text.
                    if (this.fsmStack.Count != 1)
                    {
                        List<ITag> foreachTags = new List<ITag>();
                        ITag[] stack = this.fsmStack.ToArray();
                        for (int i = 1; i < stack.Length; i++)
                            foreachTags.Add(stack[i]);

                        AppendData(data, nodes, foreachTags.ToArray());
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Closes the innermost When/Otherwise: the top must be a WhenTag, and the state becomes
        /// WhenEnd so only another When or the Choice closing may follow.
        /// </summary>
        private bool MatchWhenEnd(string data, List<IDocumentNode> nodes, ITagDocument tagDocument)
        {
            foreach (string exp in this.endWhenExpressions)
            {
                bool match = new Regex(exp, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Match(data).Success;
                if (match)
                {
                    if (this.fsmStack.Count == 0)
                        return false;

                    WhenTag t = this.fsmStack.Pop() as WhenTag;
                    if (null == t)
                        return false;

                    this.fsmState = InterpretState.WhenEnd;

                    // Empty data registers this block's nodes with every remaining open tag; text
                    // around the closing is not scanned here.
                    this.AppendData(String.Empty, nodes);
                    return match;
                }
            }

            return false;
        }

        /// <summary>
        /// Only detects a When/Otherwise opening for MatchDefensive; it neither pushes nor changes
        /// state.
        /// </summary>
        private bool MatchWhenStartDefensive(string data, List<IDocumentNode> nodes, ITagDocument tagDocument)
        {
            foreach (string exp in this.startWhenExpressions)
            {
                Regex rexp = new Regex(exp, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
                if (rexp.Matches(data).Count != 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The text is first split into candidate pieces by CandidateTagText for the ":foreach"
        /// prefix. For each piece, every opening pattern is tried, and a match is accepted only if
        /// its own text again yields at least one candidate for that prefix.
        /// </summary>
        private bool MatchForeachStart(string text, List<IDocumentNode> nodes, ITagDocument tagDocument)
        {
            List<string> candidateTags = ForeachTagHelper.CandidateTagText(text, "< *: *foreach");
            foreach (string data in candidateTags)
            {
                foreach (string exp in this.startForeachExpressions)
                {
                    Regex rexp = new Regex(exp, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
                    Match foundMatch = null;
                    foreach(Match tm in rexp.Matches(data))
                    {
                        if(tm.Success)
                            if(ForeachTagHelper.CandidateTagText(tm.Value, "< *: *foreach").Count != 0)
                            {
                                foundMatch = tm;
                                break;
                            }
                    }

                    if (foundMatch != null)
                    {
                        // The position of the accepted opening is found case-insensitively; text
                        // before it is scanned for primitives before the push, so those tags
                        // belong to the enclosing scope.
                        int index = data.IndexOf(foundMatch.Value, StringComparison.CurrentCultureIgnoreCase);
                        if (index > 0)
                            this.MatchPrimitive(data.Substring(0, index), nodes, tagDocument);


                        // The first ID is derived from the opening text; MatchForeachEnd replaces
                        // it with one built from the complete Foreach.
                        ForeachTag t = new ForeachTag(UniqueTagIdFactory.Instance.Get(foundMatch.Value), foundMatch.Value);
                        // The alias drops the first six and the last character of the trimmed
                        // alias match, as in MatchChoiceStart.
                        string alias = new Regex(SpecialTagConstants.ALIAS_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(foundMatch.Value).Value.Trim();
                        if (!string.IsNullOrEmpty(alias))
                            t.Alias = alias.Substring(6, (alias.Length - 7));


                        // Each directive's value is read from its matched text by
                        // TagHelper.GetVariable.
                        string range = new Regex(rangeExpression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(foundMatch.Value).Value;
                        if (!string.IsNullOrEmpty(range))
                            t.Range = TagHelper.GetVariable(SpecialTagConstants.RANGE, range);

                        // The sort-by field is also registered as a primitive tag inside the
                        // Foreach, so it is counted among the fields the block uses.
                        string sortBy = new Regex(sortByExpression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(foundMatch.Value).Value;
                        if (!string.IsNullOrEmpty(sortBy))
                        {
                            t.SortBy = TagHelper.GetVariable(SpecialTagConstants.SORTBY, sortBy);
                            TagHelper.Add(new PrimitiveTag(t.SortBy, SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING), t.Tags);
                        }

                        // Unticked is true only when its value equals "True" ignoring case; any
                        // other value gives false.
                        string unticked = new Regex(untickedExpression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(foundMatch.Value).Value;
                        if (!string.IsNullOrEmpty(unticked))
                            t.Unticked = string.Compare(TagHelper.GetVariable(SpecialTagConstants.UNTICKED, unticked), bool.TrueString, true) == 0;

                        // Formatting of the parent is kept unless the opening contains the
                        // SOURCE_FORMATTING directive; the Table form tests DESTINATION_FORMATTING
                        // the other way round.
                        t.RetainParentFormatting = foundMatch.Value.IndexOf(TagDirectiveCompilerDocument.SOURCE_FORMATTING, StringComparison.CurrentCultureIgnoreCase) == -1;
                        this.fsmStack.Push(t);

                        // Each variable in the where-formula becomes a primitive tag inside the
                        // Foreach, just like the sort-by field.
                        string where = ForeachTagHelper.GetWhereFormula(t);
                        if (!string.IsNullOrEmpty(where))
                        {
                            foreach (string variable in IfTagHelper.GetVariables(where).Values)
                            {
                                TagHelper.Add(new PrimitiveTag(variable, SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING), t.Tags);
                            }
                        }

                        this.fsmState = InterpretState.ForeachStart;

                        // The remainder after the opening may hold the loop body and its closing
                        // in the same block.
                        string rest = data.Substring(index + foundMatch.Value.Length, data.Length - (index + foundMatch.Value.Length));

                        // When the remainder holds a Foreach closing, the whole loop lies in one
                        // block; otherwise the remainder is appended as the start of the loop
                        // body.
                        if (!String.IsNullOrEmpty(rest))
                        {
                            if (this.TryMatchForeachEnd(rest))
                            {
                                var reopen = System.Text.RegularExpressions.Regex.Match(rest, "</.*>", System.Text.RegularExpressions.RegexOptions.Singleline);

                                // With a single node, the opening pattern and the "</...>" text
                                // are removed from the document range itself, so the single-block
                                // loop leaves no tag text in the output.
                                if (reopen.Success)
                                {
                                    // hacked table fix
                                    // delete content
                                    if (nodes.Count == 1)
                                    {
                                        // < *: *foreach 
                                        nodes[0].Node.Range.Replace(new System.Text.RegularExpressions.Regex(exp, System.Text.RegularExpressions.RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout), "");
                                        // </.*>
                                        nodes[0].Node.Range.Replace(new System.Text.RegularExpressions.Regex(@"</.*>", System.Text.RegularExpressions.RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout), "");
                                    }

                                    // The body is the text between the opening and the first "</",
                                    // found by the greedy Singleline pattern.
                                    var reopenindex = rest.IndexOf(reopen.Value);
                                    var p1 = rest.Substring(0, reopenindex);

                                    // The Foreach is already on the stack; a second copy is pushed
                                    // so body primitives go into its Tags, and only that copy is
                                    // popped again, leaving one Foreach for MatchForeachEnd to
                                    // close.
                                    fsmStack.Push(t);
                                    this.MatchPrimitive(p1, nodes, tagDocument);
                                    if (this.fsmStack.Count == 0)
                                        return false;
                                    this.fsmStack.Pop();
                                    t.AppendData(p1);
                                }
                                // Closes the loop that was opened in this same block.
                                this.MatchForeachEnd(rest, nodes, tagDocument);
                            }
                            else
                                t.AppendData(rest);
                        }

                        // As in MatchWhenStart, the full block is appended to every open tag below
                        // the top.
                        if (this.fsmStack.Count != 1)
                        {
                            List<ITag> foreachTags = new List<ITag>();
                            ITag[] stack = this.fsmStack.ToArray();
                            for (int i = 1; i < stack.Length; i++)
                                foreachTags.Add(stack[i]);

                            AppendData(data, nodes, foreachTags.ToArray());
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Only reports whether any Foreach closing pattern matches; it changes no state.
        /// </summary>
        private bool TryMatchForeachEnd(string data)
        {
            foreach (string exp in this.endForeachExpressions)
            {
                Match m = new Regex(exp, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Match(data);
                if (m.Success)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Closes the innermost Foreach; a closing with nothing open, or with a non-Foreach on top,
        /// returns false.
        /// </summary>
        private bool MatchForeachEnd(string data, List<IDocumentNode> nodes, ITagDocument tagDocument)
        {
            foreach (string exp in this.endForeachExpressions)
            {
                Match m = new Regex(exp, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Match(data);
                if (m.Success)
                {
                    if (this.fsmStack.Count == 0)
                        return false;

                    // Text before the closing is scanned while the Foreach is still on top, so its
                    // primitives go into the loop.
                    if (m.Index != 0)
                        this.MatchPrimitive(data.Substring(0, m.Index), nodes, tagDocument);

                    ForeachTag t = this.fsmStack.Pop() as ForeachTag;

                    if (null == t)
                        return false;

                    // The final ID comes from the complete Foreach and documentInfo, and the tag
                    // is then validated against the tag document.
                    t.Id = UniqueTagIdFactory.Instance.Get(ForeachTagHelper.GetUniqueData(t, documentInfo));
                    ForeachTagHelper.Validate(t, tagDocument);
                    // The Foreach is attached to the next open tag, or at top level to Tags and to
                    // this call's result.
                    List<ITag> parentTags = this.fsmStack.Count == 0 ? this.tags : this.fsmStack.Peek().Tags;
                    TagHelper.Add(t, parentTags);
                    if (fsmStack.Count == 0)
                        TagHelper.Add(t, currenttags);

                    // Simple tags inside the loop for which IsScopedTag is false for every
                    // collection the loop iterates are also copied to the enclosing scope, so
                    // fields not tied to the iterated collection are known outside the loop as
                    // well.
                    List<string> collections = ForeachTagHelper.GetCollections(t);

                    foreach (ITag tag in t.Tags)
                    {
                        bool adding = false;
                        foreach (string collection in collections)
                            if (ForeachTagHelper.IsScopedTag(tag, collection))
                            {
                                adding = true;
                                break;
                            }

                        if (tag.Profile == TagProfile.Simple && !adding)
                        {
                            TagHelper.Add(tag, parentTags);
                            if (fsmStack.Count == 0)
                                TagHelper.Add(tag, currenttags);
                        }
                    }

                    // The text after the closing is scanned once the Foreach has been popped, so
                    // its primitives belong to the enclosing scope.
                    int index = data.IndexOf(m.Value);
                    string next = data.Substring(index + m.Value.Length, data.Length - (index + m.Value.Length));

                    this.MatchPrimitive(next, nodes, tagDocument);

                    // ForeachEnd is neutral; a still-open outer block also receives the whole text
                    // and nodes.
                    this.fsmState = InterpretState.ForeachEnd;
                    if (this.fsmStack.Count != 0)
                        this.AppendData(data, nodes);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Mirrors MatchForeachStart for Table openings, using the ":table" prefix, TableTag and
        /// TableStart state.
        /// </summary>
        private bool MatchTableStart(string text, List<IDocumentNode> nodes, ITagDocument tagDocument)
        {
            List<string> candidateTags = ForeachTagHelper.CandidateTagText(text, "< *: *table");
            foreach (string data in candidateTags)
            {
                foreach (string exp in this.startTableExpressions)
                {
                    Regex rexp = new Regex(exp, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
                    Match foundMatch = null;
                    foreach (Match tm in rexp.Matches(data))
                    {
                        if (tm.Success)
                            if (ForeachTagHelper.CandidateTagText(tm.Value, "< *: *table").Count != 0)
                            {
                                foundMatch = tm;
                                break;
                            }
                    }

                    if (foundMatch != null)
                    {
                        // Text before the opening is scanned for primitives before the Table is
                        // pushed, so they stay in the enclosing scope.
                        int index = data.IndexOf(foundMatch.Value, StringComparison.CurrentCultureIgnoreCase);
                        if (index > 0)
                            this.MatchPrimitive(data.Substring(0, index), nodes, tagDocument);

                        // The first ID is derived from the opening text and is replaced in
                        // MatchTableEnd.
                        TableTag t = new TableTag(UniqueTagIdFactory.Instance.Get(foundMatch.Value), foundMatch.Value);
                        // The alias drops the first six and the last character of the trimmed
                        // alias match.
                        string alias = new Regex(SpecialTagConstants.ALIAS_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(foundMatch.Value).Value.Trim();
                        if (!string.IsNullOrEmpty(alias))
                            t.Alias = alias.Substring(6, (alias.Length - 7));

                        // Range, sort-by and unticked are read exactly as for Foreach.
                        string range = new Regex(rangeExpression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(foundMatch.Value).Value;
                        if (!string.IsNullOrEmpty(range))
                            t.Range = TagHelper.GetVariable(SpecialTagConstants.RANGE, range);

                        // The sort-by field is also registered as a primitive tag inside the
                        // Table.
                        string sortBy = new Regex(sortByExpression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(foundMatch.Value).Value;
                        if (!string.IsNullOrEmpty(sortBy))
                        {
                            t.SortBy = TagHelper.GetVariable(SpecialTagConstants.SORTBY, sortBy);
                            TagHelper.Add(new PrimitiveTag(t.SortBy, SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING), t.Tags);
                        }

                        // Unticked is true only for "True", compared ignoring case.
                        string unticked = new Regex(untickedExpression, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(foundMatch.Value).Value;
                        if (!string.IsNullOrEmpty(unticked))
                            t.Unticked = string.Compare(TagHelper.GetVariable(SpecialTagConstants.UNTICKED, unticked), bool.TrueString, true) == 0;

                        // Here parent formatting is kept only when the DESTINATION_FORMATTING
                        // directive is present in the opening.
                        t.RetainParentFormatting = foundMatch.Value.IndexOf(TagDirectiveCompilerDocument.DESTINATION_FORMATTING, StringComparison.CurrentCultureIgnoreCase) != -1;
                        this.fsmStack.Push(t);

                        // Variables of the where-formula become primitive tags inside the Table.
                        string where = ForeachTagHelper.GetWhereFormula(t);
                        if (!string.IsNullOrEmpty(where))
                        {
                            foreach (string variable in IfTagHelper.GetVariables(where).Values)
                            {
                                TagHelper.Add(new PrimitiveTag(variable, SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING), t.Tags);
                            }
                        }

                        // Later blocks are read as Table content until its closing.
                        this.fsmState = InterpretState.TableStart;

                        // The remainder after the opening may hold the whole table body and its
                        // closing.
                        string rest = data.Substring(index + foundMatch.Value.Length, data.Length - (index + foundMatch.Value.Length));

                        if (!String.IsNullOrEmpty(rest))
                        {
                            // A closing in the remainder means a single-block Table; otherwise the
                            // remainder starts the Table data.
                            if (this.TryMatchTableEnd(rest))
                            {
                                var reopen = System.Text.RegularExpressions.Regex.Match(rest, "</.*>", System.Text.RegularExpressions.RegexOptions.Singleline);

                                if (reopen.Success)
                                {
                                    // With one node, the opening pattern and the "</...>" text are
                                    // removed from the document range, as in the single-block
                                    // Foreach.
                                    if (nodes.Count == 1)
                                    {
                                        // < *: *table 
                                        nodes[0].Node.Range.Replace(new System.Text.RegularExpressions.Regex(exp, System.Text.RegularExpressions.RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout), "");
                                        // </.*>
                                        nodes[0].Node.Range.Replace(new System.Text.RegularExpressions.Regex(@"</.*>", System.Text.RegularExpressions.RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout), "");
                                    }

                                    // The body is the text before the first "</".
                                    var reopenindex = rest.IndexOf(reopen.Value);
                                    var p1 = rest.Substring(0, reopenindex);

                                    // A second push of the Table lets body primitives land in its
                                    // Tags; the extra copy is popped so MatchTableEnd closes the
                                    // remaining one.
                                    fsmStack.Push(t);
                                    this.MatchPrimitive(p1, nodes, tagDocument);
                                    if (this.fsmStack.Count == 0)
                                        return false;
                                    this.fsmStack.Pop();
                                    t.AppendData(p1);
                                }
                                this.MatchTableEnd(rest, nodes, tagDocument);
                            }
                            else
                                t.AppendData(rest);
                        }

                        // The full block is appended to every open tag below the top.
                        if (this.fsmStack.Count != 1)
                        {
                            List<ITag> tableTags = new List<ITag>();
                            ITag[] stack = this.fsmStack.ToArray();
                            for (int i = 1; i < stack.Length; i++)
                                tableTags.Add(stack[i]);

                            AppendData(data, nodes, tableTags.ToArray());
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Only reports whether a Table closing pattern matches; it changes no state.
        /// </summary>
        private bool TryMatchTableEnd(string data)
        {
            foreach (string exp in this.endTableExpressions)
            {
                Match m = new Regex(exp, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Match(data);
                if (m.Success)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Closes the innermost Table; a closing with nothing open, or with a non-Table on top,
        /// returns false.
        /// </summary>
        private bool MatchTableEnd(string data, List<IDocumentNode> nodes, ITagDocument tagDocument)
        {
            foreach (string exp in this.endTableExpressions)
            {
                Match m = new Regex(exp, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Match(data);
                if (m.Success)
                {
                    if (this.fsmStack.Count == 0)
                        return false;

                    // Text before the closing is scanned while the Table is still on top.
                    if (m.Index != 0)
                        this.MatchPrimitive(data.Substring(0, m.Index), nodes, tagDocument);

                    TableTag t = this.fsmStack.Pop() as TableTag;

                    if (null == t)
                        return false;

                    // The final ID is built with ForeachTagHelper.GetUniqueData; validation goes
                    // through TableTagHelper by ref and may replace the tag.
                    t.Id = UniqueTagIdFactory.Instance.Get(ForeachTagHelper.GetUniqueData(t, documentInfo));
                    TableTagHelper.Validate(ref t, tagDocument);
                    List<ITag> parentTags = this.fsmStack.Count == 0 ? this.tags : this.fsmStack.Peek().Tags;
                    TagHelper.Add(t, parentTags);
                    if (fsmStack.Count == 0)
                        TagHelper.Add(t, currenttags);

                    // As with Foreach, simple tags not scoped to one of the Table's collections
                    // are also copied to the enclosing scope.
                    List<string> collections = TableTagHelper.GetCollections(t);

                    foreach (ITag tag in t.Tags)
                    {
                        bool adding = false;
                        foreach (string collection in collections)
                            if (ForeachTagHelper.IsScopedTag(tag, collection))
                            {
                                adding = true;
                                break;
                            }

                        if (tag.Profile == TagProfile.Simple && !adding)
                        {
                            TagHelper.Add(tag, parentTags);
                            if (fsmStack.Count == 0)
                                TagHelper.Add(tag, currenttags);
                        }
                    }

                    // Text after the closing is scanned once the Table is popped, so its tags
                    // belong to the enclosing scope.
                    int index = data.IndexOf(m.Value);
                    string next = data.Substring(index + m.Value.Length, data.Length - (index + m.Value.Length));

                    this.MatchPrimitive(next, nodes, tagDocument);

                    // TableEnd is neutral; an outer open block also receives the whole text and
                    // nodes.
                    this.fsmState = InterpretState.TableEnd;
                    if (this.fsmStack.Count != 0)
                        this.AppendData(data, nodes);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Inline If/Foreach and fill-in tags take priority, and ordinary primitives are searched
        /// only when neither matched. False means no tag of any kind was found, so the dispatch
        /// chain falls back to MatchData.
        /// </summary>
        private bool MatchPrimitive(string data, List<IDocumentNode> nodes, ITagDocument tagDocument)
        {
            if (this.MatchInline(data, nodes, tagDocument))
                return true;
            if (this.MatchFillin(data, nodes, tagDocument))
                return true;

            // A new PrimitiveTagInterpreter is used for each block.
            PrimitiveTagInterpreter pti = new PrimitiveTagInterpreter();
            pti.Interpret(data);
            List<ITag> primtags = pti.Tags;
            if (primtags.Count == 0)
                return false;

            List<ITag> subtags = new List<ITag>();
            foreach (ITag tag in primtags)
            {
                // A tag that refers to another document has that document's tags pulled in;
                // unresolved or incompatible documents are skipped.
                if (PrimitiveTagHelper.IsDocumentTag(tag))
                {
                    IDocumentInfo d = PrimitiveTagHelper.GetDocument(tag.Name);
                    if (null == d || !PrimitiveTagHelper.IsCompatible(d, TagHelper.DOC_EXTS))
                        continue;

                    // A document already interpreted in this chain reuses its cached tags, both as
                    // children of the referring tag and in the current scope.
                    if (alreadyInterpreted.ContainsKey(d.ID))
                    {
                        TagHelper.Add(alreadyInterpreted[d.ID], subtags);
                        TagHelper.Add(alreadyInterpreted[d.ID], tag.Tags);
                        continue;
                    }

                    // An empty list is cached before any work is done, so if the referenced
                    // document refers back here, directly or through others, the nested
                    // interpreter finds the ID in the shared map instead of starting again.
                    List<ITag> processed = new List<ITag>();
                    alreadyInterpreted[d.ID] = processed;

                    // A session cache is checked by ID; on a hit, Find fills processed and no
                    // download happens.
                    if (!DocumentTagUtil.Instance.Session.Find(d.ID, ref processed))
                    {
                        string file = string.Empty;
                        try
                        {
                            // Download failures are logged and leave file empty, which skips the
                            // document while its empty list remains in the cache.
                            file = AssembledDocumentFactory.DownloadDocument(d);
                        }
                        catch(Exception ex)
                        {
                            Business.Util.CMSLogger.Logger.Error(ex);
                        }
                        if (String.IsNullOrEmpty(file) || !FileSystemLayer.FileExists(file))
                            continue;

                        // The download is copied to a temp file whose name is made compatible with
                        // its extension, so the downloaded file itself is not touched by
                        // interpretation.
                        string tmpTddFile = AsposeSaveHelper.ToAsposeCompatibleFile(FileSystemLayer.GetTempFileName(), FileSystemLayer.GetExtension(d.Name));
                        FileSystemLayer.FileCopy(file, tmpTddFile);

                        Business.Util.CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tmpTddFile + "'");

                        // The nested manager shares alreadyInterpreted, extending the cache across
                        // every level of embedded documents.
                        TagDocumentInterpreterManager managerNew = new TagDocumentInterpreterManager(this.alreadyInterpreted, d);
                        try
                        {
                            try
                            {
                                // Interpretation errors are logged, not rethrown, so one bad
                                // embedded document does not stop the outer one.
                                processed = managerNew.Interpret(tmpTddFile);
                            }
                            catch (Exception ex)
                            {
                                Business.Util.CMSLogger.Logger.Error(ex);
                            }
                        }
                        finally
                        {
                            // The temp file is deleted whether interpretation succeeded or threw.
                            FileSystemLayer.TryDeleteIfExists(tmpTddFile);
                        }

                        // The result and the documents visited are stored in the session under the
                        // document's ID.
                        DocumentTagUtil.Instance.Session.Save(d.ID, processed, managerNew.Visited);
                    }

                    // The placeholder is replaced by the real result.
                    alreadyInterpreted[d.ID] = processed;

                    // The embedded tags become children of the referring tag and are also gathered
                    // into subtags for the current scope.
                    TagHelper.Add(processed, tag.Tags);
                    TagHelper.Add(processed, subtags);
                }
            }

            // Embedded-document tags join the block's own primitives before the scope decision.
            TagHelper.Add(subtags, primtags);

            // At top level the tags go to Tags and this call's result; inside a block they go to
            // the innermost open tag, and the text is appended to the open tags.
            if (this.fsmStack.Count == 0)
            {
                TagHelper.Add(primtags, this.tags);
                TagHelper.Add(primtags, currenttags);
            }
            else
            {
                TagHelper.Add(primtags, this.fsmStack.Peek().Tags);
                this.AppendData(data, nodes);
            }

            // Primitive text does not end a block, so the state returns to Data.
            this.fsmState = InterpretState.Data;
            return true;
        }

        /// <summary>
        /// Uses "|=", not "||", so both the If and the inline Foreach matchers always run; a block
        /// holding both registers both, and the state ends as set by the last matcher that
        /// succeeded.
        /// </summary>
        private bool MatchInline(string data, List<IDocumentNode> nodes, ITagDocument tagDocument)
        {
            bool bMatch = false;
            // if-else structures and foreach structures are 
            // now are supported inline.
            bMatch |= this.MatchIf(data, nodes, tagDocument);
            bMatch |= this.MatchInlineForeach(data, nodes, tagDocument);
            return bMatch;
        }

        /// <summary>
        /// Fill-in tags are found by the angle-bracket fill-in profile for the current document and
        /// placed in the same scope as primitives.
        /// </summary>
        private bool MatchFillin(string data, List<IDocumentNode> nodes, ITagDocument tagDocument)
        {
            // A new profile is built for each block, using the document in documentInfo at that
            // moment.
            FillInTagProfileAngleBrackets fti = new FillInTagProfileAngleBrackets(documentInfo);
            List<ITag> tags = fti.Interpret(data, nodes, tagDocument, null);

            if (tags.Count == 0)
                return false;

            if (this.fsmStack.Count == 0)
            {
                TagHelper.Add(tags, this.tags);
                TagHelper.Add(tags, currenttags);
            }
            else
            {
                TagHelper.Add(tags, this.fsmStack.Peek().Tags);
                this.AppendData(data, nodes);
            }

            // A fill-in does not open a block, so the state returns to Data.
            this.fsmState = InterpretState.Data;
            return true;
        }

        /// <summary>
        /// Errors from the If profile are added to the output even when no tag results.
        /// </summary>
        private bool MatchIf(string data, List<IDocumentNode> nodes, ITagDocument tagDocument)
        {
            IfTagProfileAngleBrackets iti = new IfTagProfileAngleBrackets(documentInfo);
            List<ITag> tags = iti.Interpret(data, nodes, tagDocument, null);
            output.AddRange(iti.Errors);

            if (tags.Count == 0)
                return false;

            // Primitive tags found in the same text are added to the If tags so they are
            // registered together with them.
            PrimitiveTagInterpreter pti = new PrimitiveTagInterpreter();
            pti.Interpret(data);

            if (pti.Tags.Count != 0)
                TagHelper.Add(pti.Tags, tags);

            // The If tags join the current scope, as with primitives.
            if (this.fsmStack.Count == 0)
            {
                TagHelper.Add(tags, this.tags);
                TagHelper.Add(tags, currenttags);
            }
            else
            {
                TagHelper.Add(tags, this.fsmStack.Peek().Tags);
                this.AppendData(data, nodes);
            }

            // The If state is neutral in the dispatch, like Data.
            this.fsmState = InterpretState.If;
            return true;
        }

        /// <summary>
        /// Inline Foreach tags are found by their own profile and placed in the current scope; no
        /// stack entry is pushed.
        /// </summary>
        private bool MatchInlineForeach(string data, List<IDocumentNode> nodes, ITagDocument tagDocument)
        {
            InlineForeachTagProfileAngleBrackets iti = new InlineForeachTagProfileAngleBrackets(documentInfo);
            List<ITag> tags = iti.Interpret(data, nodes, tagDocument, null);

            if (tags.Count == 0)
                return false;

            if (this.fsmStack.Count == 0)
            {
                TagHelper.Add(tags, this.tags);
                TagHelper.Add(tags, currenttags);
            }
            else
            {
                TagHelper.Add(tags, this.fsmStack.Peek().Tags);
                this.AppendData(data, nodes);
            }

            // InlineForeach is a neutral state in the dispatch.
            this.fsmState = InterpretState.InlineForeach;
            return true;
        }

        /// <summary>
        /// Plain text always sets the state to Data. Outside any block it is not kept and false is
        /// returned; inside a block it is appended to the open tags.
        /// </summary>
        private bool MatchData(string data, List<IDocumentNode> nodes, ITagDocument tagDocument)
        {
            this.fsmState = InterpretState.Data;
            if (this.fsmStack.Count == 0)
                return false;

            this.AppendData(data, nodes);
            return true;
        }

        // This function screens out chunk of text that does not have complete tag profile
        // or text that simply has to be treated as data.
        // And as the last case, say that when we ask to match Foreach Start with some text, and its 
        // failed to find that specific patter we simply do nothing as no response means its failed.
        private bool MatchDefensive(string data, List<IDocumentNode> nodes, ITagDocument tagDocument)
        {
            // A block holding both a Choice opening and a Choice closing is consumed here, so no
            // Choice tag is produced from it and the state is unchanged.
            if(TryMatchChoiceStart(data) && TryMatchChoiceEnd(data) == true)
            {
                return true;
            }
            // A When or Otherwise opening while a When is still open is reported and consumed, so
            // no second WhenTag is pushed.
            switch (this.fsmState)
            { 
                case InterpretState.WhenStart:
                    if (this.MatchWhenStartDefensive(data, nodes, tagDocument))
                    {
                        this.output.Add(new CompilerOutput(CompilerOutputType.Error, data,
                            "A 'When' or 'Otherwise' cannot start before a previous one has ended."));
                        return true;
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Appends a block to the open blocks. The text goes directly to the innermost tag when it
        /// is a Foreach, Table or Choice, and the overload then passes text and nodes to every open
        /// tag.
        /// </summary>
        private void AppendData(string data, List<IDocumentNode> nodes)
        {
            if (this.fsmStack.Count == 0)
                return;

            // Data is appended for Foreach, Table and Choice.
            if (fsmStack.Peek() is ForeachTag
                || fsmStack.Peek() is TableTag
                || fsmStack.Peek() is ChoiceTag)
                fsmStack.Peek().AppendData(data);


            // Nodes will always need to be appended.
            AppendData(data, nodes, fsmStack.ToArray());
        }

        /// <summary>
        /// For each tag given that implements ITagEx: the text is appended, a DataEx is created on
        /// first use (a WhenTag also records these nodes as its FirstNodes only then), and each
        /// node not already held is added with its fonts. Null nodes are skipped; tags that are not
        /// ITagEx are ignored.
        /// </summary>
        private void AppendData(string data, List<IDocumentNode> nodes, ITag[] tags)
        {
            for (int i = 0; i < tags.Length; i++)
            {
                if (tags[i] is ITagEx)
                {
                    tags[i].AppendData(data);

                    ITagEx tag = tags[i] as ITagEx;
                    InterpretationDataEx tagData = tag.DataEx as InterpretationDataEx;

                    if (null == tagData)
                    {
                        if (tags[i] is WhenTag)
                            (tags[i] as WhenTag).FirstNodes.AddRange(nodes);

                        tagData = new InterpretationDataEx();
                        tag.DataEx = tagData;
                    }

                    foreach (IDocumentNode node in nodes)
                    {
                        if (null == node || tagData.nodes.Contains(node))
                            continue;

                        tagData.nodes.Add(node);
                        tagData.Add(node.NodeFonts);
                    }
                }
            }
        }
    }
}
