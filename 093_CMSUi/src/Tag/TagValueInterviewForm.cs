/*
 * Hosts a modal interview in which the user picks a replacement value for the focused tag node of
 * a tree list, and then carries that choice to the other tag nodes. On construction it reads the
 * focused node's data source, collects the names of other nodes in the same context, fills in the
 * window title and hosts the choice control. OK runs _OnUpdateTags, which updates the focused node
 * and records a TagOptionDecision on the tag value control. Unless the choice is DoNothing, it
 * then narrows the options of the other nodes in scope by context ancestry and dependency family
 * trees, asking the user to confirm nodes whose context differs. Afterwards it evaluates and
 * compiles the tag value control and sets tagsUpdated, which ends the _ShowProgress loop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Config;
using CMS.Ui.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using CMS.Business.Tag.Language;
using CMS.Business.Tag;
using CMS.Business.Util;

namespace CMS.Ui.Tag
{
    /// <summary>
    /// Tag interview for value replacement.
    /// </summary>
    public class TagValueInterviewForm : CMSForm
    {
        /// <summary>
        /// Designer-created controls: the bottom panel holds the OK and Cancel buttons, and the
        /// fill panel hosts the interview control added in CustomInitializeComponent.
        /// </summary>
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Panel fillPanel;

        #region Private fields

        // tag value control for choices
        private TagValueInterviewControl control = null;
        // original text replacement object
        private CMS.Business.Tag.TextReplacementObject textReplacementObject = null;
        // tree list
        private TreeList treeList = null;
        // current node
        private TreeListNode currentNode = null;
        // current data source reference
        private TagDataSource currentDS = null;
        // original options of the current data source
        private TagOptions originalOptions = null;
        // column for options
        private TreeListColumn optionsColumn = null;
        // column for value
        private TreeListColumn valueColumn = null;
        // formula control
        private TagValueControl tagValueControl = null;
        // terminator for _ShowProgress loop
        private bool tagsUpdated = false;
        #endregion

        /// <summary>
        /// Create the interview for the current value.
        /// </summary>
        /// <param name="tagValueControl">Tag value control</param>
        /// <param name="treeList">Tree list</param>
        /// <param name="optionsColumn">Column for options</param>
        /// <param name="valueColumn">Column for value</param>
        /// <param name="textReplacementObject">Text replacement object</param>
        public TagValueInterviewForm(TagValueControl tagValueControl, TreeList treeList, TreeListColumn optionsColumn, TreeListColumn valueColumn, CMS.Business.Tag.TextReplacementObject textReplacementObject)
        {
            this.tagValueControl = tagValueControl;
            this.treeList = treeList;
            this.optionsColumn = optionsColumn;
            this.valueColumn = valueColumn;
            this.textReplacementObject = textReplacementObject;
            // InitializeComponent must run first so the buttons, panels and the title format
            // string exist; CustomInitializeComponent then reads the focused node of the tree list
            // stored above.
            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// Custom initialize form.
        /// </summary>
        void CustomInitializeComponent()
        {
            // form actions
            acceptButton.Click += OnAcceptClicked;
            cancelButton.Click += OnCancelClicked;

            // construct choice control
            control = new TagValueInterviewControl(textReplacementObject);
            control.Text.TextChanged += OnTagValueChanged;

            // acquire tree list information
            currentNode = treeList.FocusedNode;
            currentDS = currentNode.Tag as TagDataSource;
            // parse also effected nodes
            List<string> alsoEffected = new List<string>();
            BuildAlsoEffected(treeList.Nodes, ref alsoEffected);
            control.AlsoEffected = alsoEffected;
            // default
            originalOptions = new TagOptions();
            originalOptions.Values.AddRange(currentDS.Options.Values);

            // fill in data
            control.DataSource = currentDS;
            control.Dock = DockStyle.Fill;

            // size form from control
            this.Size = new System.Drawing.Size(control.Width, control.Height + bottomPanel.Height);
           
            fillPanel.Controls.Add(control);
        }

        #region Helper methods

        /// <summary>
        /// Walks the tree depth first, collecting the first option name of every other node whose
        /// options share the current data source's context. When it reaches the current node, it
        /// fills the title format, e.g. option name "Client" and domain "X" turn "{0} - {1} Tag
        /// Interview" into "Client - X Tag Interview".
        /// </summary>
        void BuildAlsoEffected(TreeListNodes nodes, ref List<string> alsoEffected)
        {
            foreach (TreeListNode node in nodes)
            {
                TagDataSource ds = node.Tag as TagDataSource;
                // The Contains check keeps each name once, and nodes with no data source or no
                // options are never indexed at Values[0].
                if (node != currentNode && ds != null && ds.Options.Values.Count != 0 && !alsoEffected.Contains(ds.Options.Values[0].Name) && ds.Options.SameContext(currentDS.Options))
                    alsoEffected.Add(ds.Options.Values[0].Name);
                else if (node == currentNode && node.Tag is TagDataSource)
                    this.Text = string.Format(this.Text, (node.Tag as TagDataSource).Options.Values[0].Name, DomainManager.Instance.Domain);
                // Children are visited right after their parent, so the whole tree is covered
                // whatever its depth.
                if (node.Nodes.Count != 0)
                    BuildAlsoEffected(node.Nodes, ref alsoEffected);
            }
        }

        /// <summary>
        /// Writes a new value and options into one node, into its TextReplacementObject and into
        /// its visible cells; in DoNothing mode several or zero options collapse to one replacement
        /// built from an empty info, the tag name and the value.
        /// </summary>
        void UpdateNode(TreeListNode node, string value, List<TextReplacement> options)
        {
            TagDataSource ds = node.Tag as TagDataSource;
            if (ds == null)
                return;

            // && binds tighter than ||, so this reads (LinkedToTagInfo with a different info id)
            // or Independent; such nodes are left untouched.
            if (ds.NodeUpdate == NodeUpdate.LinkedToTagInfo && ds.Option.Info.infoId != currentDS.Option.Info.infoId ||
                ds.NodeUpdate == NodeUpdate.Independent)
                return;

            // Only a single chosen option with a non-empty attribute rebuilds the tag as a
            // DataDrivenTag, using the attribute looked up in that option's model.
            if (options.Count == 1)
            {
                if (options[0].Attribute != null && !string.IsNullOrEmpty(options[0].Attribute))
                {
                    ds.Tag = new DataDrivenTag(ds.Tag, options[0].Info, EntityUtil.GetAttribute(options[0].Attribute, DDMdlCache.Instance.GetModel(options[0].Info.modelId), false));
                    ds.Tag.Value = value;
                    ds.Tag.ValueType = options[0].ValueType;
                }
            }

            // update data from interview
            ds.Value = value;
            // choose
            if (control.ApplyChanges == ApplyChanges.DoNothing)
                ds.Options = options.Count == 1 ? new TagOptions(options) : new TagOptions(new TextReplacement(InfoLite.Empty, string.Empty, ds.Tag.Name, ds.Value));
            // apply
            else
                ds.Options = new TagOptions(options);

            // The TextReplacementObject is looked up per node, so each node's own choices are
            // updated; when the tag name is already a choice, its list is replaced by a fresh list
            // of the new options, and each option is also added to the object.
            TextReplacementObject current = tagValueControl.CurrentTextReplacementObject(node);
            Dictionary<string, List<TextReplacement>> choices = current.Choices;
            if (choices.ContainsKey(ds.Tag.Name))
            {
                List<TextReplacement> atom = new List<TextReplacement>();
                foreach (TextReplacement option in ds.Options.Values)
                {
                    atom.Add(option);
                    current.Add(option);
                }
                choices[ds.Tag.Name] = atom;
            }
            // update node value
            node.SetValue(valueColumn, ds.Value);
            // The options cell shows the TagOptions string form, so it always reflects the options
            // just assigned.
            node.SetValue(optionsColumn, ds.Options.ToString());
        }

        /// <summary>
        /// Recursively collects the nodes whose tag TagHelper.IsDuplicate reports as a duplicate of
        /// matchNode's tag; matchNode itself and nodes without a data source are skipped together
        /// with their whole subtrees.
        /// </summary>
        List<TreeListNode> DuplicateNodes(TreeListNode matchNode, TreeListNodes nodes)
        {
            ITag match = (matchNode.Tag as TagDataSource).Tag;
            List<TreeListNode> retval = new List<TreeListNode>();
            foreach (TreeListNode node in nodes)
            {
                TagDataSource ds = node.Tag as TagDataSource;
                if (node == matchNode || ds == null)
                    continue;

                // A foreach or table node is skipped with its subtree when the match name extends
                // one of its collection names, e.g. collection "Items" and match "ItemsName"; a
                // match of exactly "Items" is not skipped.
                if (ds.Tag is ForeachTag || ds.Tag is TableTag)
                {
                    bool skip = false;
                    foreach (string collection in TableTagHelper.GetCollections(ds.Tag))
                        if (match.Name.StartsWith(collection, StringComparison.CurrentCultureIgnoreCase) && match.Name.Length > collection.Length)
                        {
                            skip = true;
                            break;
                        }
                    if (skip)
                        continue;
                }

                // ignore tag names in the same table or foreach
                if (TagHelper.IsDuplicate(match, ds.Tag, false))
                    retval.Add(node);

                // Recursion runs for every node that was not skipped, whether or not the node
                // itself matched.
                retval.AddRange(DuplicateNodes(matchNode, node.Nodes));
            }
            return retval;
        }

        /// <summary>
        /// Flattens the whole tree in pre-order, so each parent precedes its children.
        /// </summary>
        List<TreeListNode> AllNodes()
        {
            return AllNodes(treeList.Nodes);
        }

        List<TreeListNode> AllNodes(TreeListNodes nodes)
        {
            List<TreeListNode> retval = new List<TreeListNode>();
            foreach (TreeListNode node in nodes)
            {
                retval.Add(node);
                retval.AddRange(AllNodes(node.Nodes));
            }
            return retval;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Event handler for the tag value text changing.
        /// </summary>
        /// <param name="sender">Owning object</param>
        /// <param name="e">Args</param>
        void OnTagValueChanged(object sender, EventArgs e)
        {
            // OK is enabled only while the value text is non-empty.
            acceptButton.Enabled = !string.IsNullOrEmpty(control.Text.Text);
        }

        /// <summary>
        /// Event handler for the cancel button click event.
        /// </summary>
        /// <param name="sender">Owning object</param>
        /// <param name="e">Args</param>
        void OnCancelClicked(object sender, EventArgs e)
        {
            // Cancel closes the form without changing any node or recording a decision.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Event handler for the accept.
        /// </summary>
        /// <param name="sender">Owning object</param>
        /// <param name="args">Args</param>
        void OnAcceptClicked(object sender, EventArgs args)
        {
            // The update runs synchronously on the UI thread; the argument is ignored by
            // _OnUpdateTags.
            _OnUpdateTags(string.Empty);
        }

        #endregion

        /// <summary>
        /// Show progress.
        /// </summary>
        /// <param name="data">Progress window and thread id</param>
        void _ShowProgress(object data)
        {
            // Expects an object array whose first element is the progress window, and returns at
            // once if it is missing, aborting or disposed.
            CMS.Ui.Util.ProgressWindow window = (data as object[])[0] as CMS.Ui.Util.ProgressWindow;
            if (window == null || window.IsAborting || window.IsDisposed)
                return;

            window.SetText("Updating Tags");
            int minimum = 0;
            int maximum = 100;
            window.Begin(minimum, maximum);
            while (true)
            {
                // minimum resets to 0 when it reaches 99, so StepTo sees 0 through 98 over and
                // over while the tags are updated.
                if (minimum == maximum - 1)
                    minimum = 0;
                
                if (tagsUpdated || window.DialogResult == DialogResult.OK || window.IsAborting || window.IsDisposed)
                {
                    // Cleared here so that a later progress run starts with the flag false; the
                    // loop leaves only through the End call below.
                    tagsUpdated = false;
                    if (!window.IsDisposed)
                    {
                        window.End();
                        break;
                    }
                }
                // The post-increment steps the bar to the current value and then advances it for
                // the next 600 ms tick.
                window.StepTo(minimum++);
                // the progress bar can get blocked under certain conditions.
                System.Threading.Thread.Sleep(600);
            }
        }

        // determines if a context is in the ancestry
        // ie contexta = "Case", contextb = "CaseListItem"
        // and contexts = {"Case"}, then return true 
        private bool SameContextAncestry(string contexta, string contextb, List<string> contexts)
        {
            // Returns false for a null context. A blank context matches only an identical string,
            // and when one context is a prefix of the other the shorter must appear in contexts,
            // compared case-insensitively. Otherwise the shared prefix is cut back to a whole
            // word, which must appear in contexts.
            bool retval = false;

            // contexta or contextb can be null to signify empty and mismatched scenarious
            if (contexta == null || contextb == null)
                return retval;

            // minimum is the shorter length, which bounds the character comparison below.
            int minimum = contexta.Length > contextb.Length ? contextb.Length : contexta.Length;

            // short cut if either context is empty.
            if (minimum == 0 || string.IsNullOrWhiteSpace(contexta) || string.IsNullOrWhiteSpace(contextb))
                return string.Compare(contexta, contextb) == 0;

            // a is the shorter context and b the longer; with equal lengths a is contexta.
            string a = contexta.Length > contextb.Length ? contextb : contexta;
            string b = contexta.Length > contextb.Length ? contexta : contextb;

            // StartsWith is case-sensitive here, while the Contains lookup that follows ignores
            // case.
            if (b.StartsWith(a))
                return contexts.Contains(a, StringComparer.CurrentCultureIgnoreCase);

            // Example: a "CaseNote", b "CaseListItem": the first mismatch is at 4, the scan backs
            // up to 3 ('e', lowercase), and b[3..5] is "eLi", so the result is whether contexts
            // holds "Case".
            int matchPoint = 0;
            for (; matchPoint < minimum; matchPoint++)
            {
                if (char.ToLower(a[matchPoint]) != char.ToLower(b[matchPoint]))
                {
                    // Step back from the mismatch to the last lowercase character of b, so the cut
                    // ends at a camel-case word boundary.
                    --matchPoint;
                    // If the strings match case-insensitively over the full minimum, matchPoint
                    // stays at minimum and the final check fails because matchPoint + 2 exceeds
                    // minimum.
                    while (matchPoint >= 0 && !char.IsLower(b[matchPoint]))
                        --matchPoint;
                    break;
                }
            }
            // only allow reduction to a whole class name.
            return matchPoint >= 0 && matchPoint + 2 <= minimum && matchPoint + 2 < b.Length &&
                char.IsLower(b[matchPoint]) && char.IsUpper(b[matchPoint + 1]) && char.IsLower(b[matchPoint + 2]) &&
                !char.IsDigit(b[matchPoint + 1]) && contexts.Contains(a.Substring(0, matchPoint + 1));
        }

        /// <summary>
        /// Update the tags with the new option values.
        /// </summary>
        /// <param name="data">Not used.</param>
        void _OnUpdateTags(object data)
        {
            // The whole update sits in try/finally, so evaluation, compilation, EndUpdate and
            // closing with OK run after success, an exception, a DoNothing return or a cancelled
            // confirmation.
            try
            {
                #region Initialization for TextReplacementObject

                // create a cursor of our own
                Cursor.Current = Cursors.WaitCursor;

                // Paired with EndUpdate in the finally block.
                tagValueControl.BeginUpdate();

                // update current node
                UpdateNode(currentNode, control.Text.Text, control.Chosen);

                // try to seek quick case or task node
                TreeListNode parent = currentNode.ParentNode;
                // The scope defaults to the whole tree; the nearest QuickCase or Task ancestor
                // narrows it to that ancestor's descendants, which excludes the ancestor itself.
                List<TreeListNode> nodes = AllNodes();
                while (parent != null)
                {
                    if (parent.Tag is TagDataSource && (((parent.Tag as TagDataSource).Tag.Profile == TagProfile.QuickCase) ||
                        ((parent.Tag as TagDataSource).Tag.Profile == TagProfile.Task)))
                    {
                        nodes = AllNodes(parent.Nodes);
                        break;
                    }
                    parent = parent.ParentNode;
                }

                // There is one family tree per distinct info id among the chosen replacements.
                // Descendants are excluded only when the context is non-blank, the model id does
                // not end with "Context" and the configuration flag, which defaults to true,
                // allows it.
                Dictionary<int, Dependency> familyTrees = new Dictionary<int, Dependency>();
                TextReplacementObject current = tagValueControl.CurrentTextReplacementObject(currentNode);
                foreach (TextReplacement tr in control.Chosen)
                    if (!familyTrees.ContainsKey(tr.Info.infoId))
                    {
                        // context can be empty if the separator of the replacement is empty.
                        bool excludeDescendants = !string.IsNullOrWhiteSpace(tr.Context) && 
                            !tr.Info.modelId.EndsWith("Context") && 
                            CMSConfigurationSettings.GetConfigBoolean("cms.tag.value.choice.exclude.decendants", true);
                        familyTrees[tr.Info.infoId] = current.FamilyTree(tr.Info, excludeDescendants);
                    }

                // The decision is recorded before the DoNothing check, so it is kept in both
                // modes, together with the family trees just built.
                tagValueControl.Decisions.Add(new TagOptionDecision(control.Chosen, control.Text.Text, currentDS, currentNode, familyTrees, control.Separators));
                
                // if we do nothing, then we are done, elsewise we allow the updating of all other tags
                if (control.ApplyChanges == ApplyChanges.DoNothing)
                {
                    // In DoNothing mode only the focused node has changed.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    return;
                }
#endregion

                #region set contexts commencement
                // Maps each updated data source name to its new options, starting with the focused
                // node's choices; the context used below is set only when exactly one replacement
                // was chosen.
                Dictionary<string, TagOptions> root = new Dictionary<string, TagOptions>();

                List<TextReplacement> choices = control.Chosen;
                root[currentDS.Name] = new TagOptions(choices);

                // get context information
                string context = choices != null && choices.Count == 1 ? choices[0].Context : null;
                bool isEntity = choices != null && choices.Count == 1 ? EntityUtil.IsKnownEntity(choices[0].Info.modelId) : false;
                isEntity = false;

                // contexts of each replacement info
                Dictionary<int, List<string>> separators = new Dictionary<int, List<string>>();

                // scalar contextual information stores only the valid contexts
                Dictionary<int, List<string>> entities = new Dictionary<int, List<string>>();

                // nodes whose replacements need to be confirmed
                Dictionary<TreeListNode, Dictionary<TextReplacement, TagOptions>> confirmations = new Dictionary<TreeListNode, Dictionary<TextReplacement, TagOptions>>();

                // debugging messages
                System.Diagnostics.Debug.WriteLine("*** Begin context information gathering.");
                // First pass: for every distinct info id among all options of the nodes in scope,
                // store its contexts; those of known entities also go into entities, sharing the
                // same list.
                foreach (TreeListNode node in nodes)
                {
                    TagDataSource ds = node.Tag as TagDataSource;
                    if (ds == null)
                        continue;
                    
                    foreach (TextReplacement tr in ds.Options.Values)
                        if (!separators.ContainsKey(tr.Info.infoId))
                        {
                            separators[tr.Info.infoId] = current.Contexts(tr.Info, true);
                            if (EntityUtil.IsKnownEntity(tr.Info.modelId))
                                entities[tr.Info.infoId] = separators[tr.Info.infoId];
                        }
                }
                #endregion

                System.Diagnostics.Debug.WriteLine("*** Begin contextual evaluation on tag options of nodes.");
                // Second pass: the focused node and nodes without a data source are skipped, and
                // only nodes with more than one option are narrowed.
                for (int nth = 0; nth < nodes.Count; ++nth)
                {
                    TreeListNode node = nodes[nth];
                    TagDataSource ds = node.Tag as TagDataSource;
                    if (ds == null || node == currentNode)
                        continue;
                    
                    if (ds.Options.Values.Count > 1)
                    {
                        bool forceEvaluation = ds.Options.Values.Count == 0;

                        // Collects the replacements this node keeps; the same object is stored
                        // with every confirmation queued for this node.
                        TagOptions options = new TagOptions();
                        foreach (TextReplacement tr in ds.Options.Values)
                        {
                            // The separators lookup cannot miss, because the first pass indexed
                            // every option of every node in this list.
                            bool sameContextAncestry = SameContextAncestry(tr.Context, context, separators[tr.Info.infoId]);

                            if (string.IsNullOrWhiteSpace(context) && !sameContextAncestry)
                                if (isEntity && separators[tr.Info.infoId].Contains(context))
                                {
                                    if (familyTrees.ContainsKey(choices[0].Info.infoId))
                                    {
                                        // I'm an entity
                                        if (choices[0].Info == tr.Info && string.Compare(tr.Context, context, true) == 0)
                                            sameContextAncestry = true;
                                        // my family tree contains you?
                                        else if (choices[0].Info != tr.Info && familyTrees[choices[0].Info.infoId].Contains(tr.Info))
                                            sameContextAncestry = true;
                                    }
                                }

                            // The first family tree containing the replacement's info decides its
                            // fate; the loop breaks there.
                            foreach (Dependency dependency in familyTrees.Values)
                            {
                                if (dependency.Contains(tr.Info))
                                {
                                    // contexts that differ are collected for confirmation
                                    if (!sameContextAncestry && !tr.Padded && separators[tr.Info.infoId].Contains(context))
                                    {
                                        // given a dependency structure, figure out what in the dependency structure is defining this instance
                                        List<string> reductions = separators[tr.Info.infoId];
                                        List<string> sameLevel = null;
                                        // Walks down the dependency along its first child until
                                        // reaching tr's info or a leaf, then pops from the deepest
                                        // level upward; the first known entity found in entities
                                        // supplies sameLevel.
                                        Stack<Dependency> stack = new Stack<Dependency>();
                                        Dependency frontier = dependency;
                                        while (frontier != null)
                                        {
                                            stack.Push(frontier);
                                            frontier = frontier.values.Count != 0 && !frontier.Is(tr.Info) ? frontier.values[0] : null;
                                        }

                                        while (stack.Count != 0)
                                        {
                                            frontier = stack.Pop();
                                            if (EntityUtil.IsKnownEntity(frontier.info.modelId) && entities.ContainsKey(frontier.info.infoId))
                                            {
                                                sameLevel = entities[frontier.info.infoId];
                                                break;
                                            }
                                        }

                                        // The contexts count as the same level only when sameLevel
                                        // has at least as many contexts and contains every
                                        // reduction, ignoring case.
                                        if (sameLevel != null && sameLevel.Count >= reductions.Count)
                                        {
                                            sameContextAncestry = true;
                                            foreach (string reduction in reductions)
                                            {
                                                if (!sameLevel.Contains(reduction, StringComparer.CurrentCultureIgnoreCase))
                                                {
                                                    sameContextAncestry = false;
                                                    break;
                                                }
                                            }
                                        }

                                        // The replacement is queued for confirmation with this
                                        // node's shared options object, and the loop moves on to
                                        // the next family tree.
                                        if (!confirmations.ContainsKey(node)) 
                                            confirmations[node] = new Dictionary<TextReplacement, TagOptions>();
                                        confirmations[node][tr] = options;
                                        continue;
                                    }

                                    // When tr is the node's first option, evaluation is forced,
                                    // but the &= keeps it only when a context exists and tr is
                                    // padded and in the same context ancestry.
                                    if (ds.Options.Values.IndexOf(tr) == 0)
                                        forceEvaluation = true;
                                    forceEvaluation &= context != null && tr.Padded && sameContextAncestry;

                                    // Only unpadded replacements in the same context ancestry are
                                    // kept.
                                    if (!tr.Padded && sameContextAncestry)
                                        options.Values.Add(tr);
                                    break;
                                }

                                // When this family tree does not contain tr but the contexts
                                // match, a first option forces evaluation and the search stops.
                                if (sameContextAncestry)
                                {
                                    if (ds.Options.Values.IndexOf(tr) == 0)
                                        forceEvaluation = true;
                                    break;
                                }
                            }
                        }

                        // A forced evaluation clears the options, so the node is updated with an
                        // empty option list.
                        if (options.Values.Count != 0 || forceEvaluation)
                        {
                            if (forceEvaluation)
                                options.Values.Clear();

                            ds.Options = options;
                            root[ds.Name] = options;

                            // A node with the same profile and tag name as the focused node,
                            // compared ignoring case, gets the typed value; any other node gets
                            // its current cell value reformatted with its new options.
                            if (ds.Tag.Profile == currentDS.Tag.Profile && string.Compare(ds.Tag.Name, currentDS.Tag.Name, true) == 0)
                                UpdateNode(node, control.Text.Text, options.Values);
                            else
                                UpdateNode(node, control.ApplyFormatting(ds.Options, node.GetValue(valueColumn).ToString()), options.Values);
                        }
                    }
                }

                // put confirmations together through gui
                if (confirmations.Count != 0)
                {
                    // Builds the list shown for confirmation, mapping display names to nodes.
                    StringBuilder message = new StringBuilder();
                    Dictionary<string, TreeListNode> totals = new Dictionary<string, TreeListNode>();
                    // Keyed by replacement name; a later node with the same name gets a numbered
                    // name so every node stays in the list.
                    foreach (TreeListNode conflicting in confirmations.Keys)
                        foreach (TextReplacement value in confirmations[conflicting].Keys)
                        {
                            string key = value.Name;
                            // Example: if two nodes each queue "Client", the first is keyed
                            // "Client" and the second "Client (2)"; a third becomes "Client (3)",
                            // and the same node reuses its key.
                            for (int n = 2; totals.ContainsKey(key) && totals[key] != conflicting; ++n)
                                key = string.Format("{0} ({1})", value.Name, n);
                            totals[key] = conflicting;
                        }

                    // The confirmation form lists the keys, and its Checked property yields the
                    // nodes the user accepted.
                    ConfirmListForm<TreeListNode> confirm = new ConfirmListForm<TreeListNode>();
                    confirm.StartPosition = FormStartPosition.CenterParent;
                    confirm.Values = totals;
                    confirm.Text = string.Format("{0} - Confirm Replacements", DomainManager.Instance.Domain);

                    // With the prompt disabled by configuration, the dialog is not shown and
                    // Checked is read without user input; cancelling returns, and the finally
                    // block still runs.
                    if (CMSConfigurationSettings.GetConfigBoolean("cms.prompt.for.different.contexts", true) &&
                        confirm.ShowDialog() == DialogResult.Cancel)
                        return;

                    // reconstitute confirmation points
                    foreach (TreeListNode node in confirm.Checked)
                    {
                        // For each accepted node, its queued replacements are appended to the
                        // options object saved when they were queued, so they join any
                        // replacements already kept for that node.
                        TagDataSource ds = node.Tag as TagDataSource;
                        bool forceEvaluation = ds.Options.Values.Count == 0;
                        TagOptions options = null;
                        foreach (TextReplacement tr in confirmations[node].Keys)
                        {
                            options = confirmations[node][tr];
                            if (ds.Options.Values.IndexOf(tr) == 0)
                                forceEvaluation = true;
                            forceEvaluation &= context != null && tr.Padded;

                            if (!tr.Padded)
                                options.Values.Add(tr);
                        }
                        // The same update rule as in the second pass applies here.
                        if (options.Values.Count != 0 || forceEvaluation)
                        {
                            if (forceEvaluation)
                                options.Values.Clear();

                            ds.Options = options;
                            root[ds.Name] = options;

                            if (ds.Tag.Profile == currentDS.Tag.Profile && string.Compare(ds.Tag.Name, currentDS.Tag.Name, true) == 0)
                                UpdateNode(node, control.Text.Text, options.Values);
                            else
                                UpdateNode(node, control.ApplyFormatting(ds.Options, node.GetValue(valueColumn).ToString()), options.Values);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged and swallowed.
                CMSLogger.Logger.Error(exception);
            }
            finally
            {
                // These always run last; the tagsUpdated flag set at the end tells a running
                // _ShowProgress loop to finish.
                tagValueControl.Evaluate();
                tagValueControl.Compile();
                tagValueControl.EndUpdate();

                this.DialogResult = DialogResult.OK;
                this.Close();

                // done, entering tag names are complete
                Cursor.Current = Cursors.Default;

                // terminate loop in _ShowProgess
                tagsUpdated = true;
            }
        }

        #region Windows Forms Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container, then the base form.
            if (disposing && null != components)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components = null;

        /// <summary>
        /// The title set here is a format string that BuildAlsoEffected fills in, and the designer
        /// size is replaced by the size computed in CustomInitializeComponent.
        /// </summary>
        private void InitializeComponent()
        {
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.acceptButton);
            this.bottomPanel.Controls.Add(this.cancelButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 364);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(458, 38);
            this.bottomPanel.TabIndex = 0;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.Location = new System.Drawing.Point(290, 3);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 1;
            this.acceptButton.Text = "OK";
            this.acceptButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(371, 3);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // fillPanel
            // 
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(458, 364);
            this.fillPanel.TabIndex = 1;
            // 
            // TagValueInterviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(458, 402);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.bottomPanel);
            this.Name = "TagValueInterviewForm";
            this.Text = "{0} - {1} Tag Interview";
            this.bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// Read-only record of one accepted interview, added to the tag value control's Decisions: the
    /// choices, the typed value, the source data source and node, the family trees, and the
    /// separators.
    /// </summary>
    public class TagOptionDecision
    {
        #region Properties
        // choices made by TagValueInterviewForm
        public List<TextReplacement> Chosen { get { return chosen; } }
        // value of new node prior to completion
        public string Value { get { return value; } }
        // current data source chosen from
        public TagDataSource DataSource { get { return dataSource; } }
        /// <summary>
        /// Node is the tree node that was focused when the interview opened.
        /// </summary>
        public TreeListNode Node { get { return node; } }
        // family tree reference for origin of this TagOptionDecision
        public Dictionary<int, Dependency> FamilyTrees { get { return familyTrees; } }
        // separators of the replacement context
        public List<string> Separators { get { return separators; } }
        #endregion

        #region Private fields
        /// <summary>
        /// Each field is set only in the constructor, and nothing in this class changes it
        /// afterwards.
        /// </summary>
        private List<TextReplacement> chosen = null;
        private string value = string.Empty;
        private TagDataSource dataSource = null;
        private TreeListNode node = null;
        private Dictionary<int, Dependency> familyTrees = null;
        private List<string> separators = null;
        #endregion

        /// <summary>
        /// Initialize a TagOptionDecision.
        /// </summary>
        /// <param name="chosen">Choices made by TagValueInterviewForm</param>
        /// <param name="value">Value of new node prior to completion</param>
        /// <param name="dataSource">Current context of TagValueInterviewForm</param>
        /// <param name="node">Node which initiated TagValueInterviewForm</param>
        /// <param name="familyTrees">Family trees of the chosen replacements</param>
        /// <param name="separators">Separators of the replacement context</param>
        public TagOptionDecision(List<TextReplacement> chosen, string value, TagDataSource dataSource, TreeListNode node, Dictionary<int, Dependency> familyTrees, List<string> separators)
        {
            // Stores the references that were passed in, so later changes to these lists or
            // dictionaries show through the properties.
            this.chosen = chosen;
            this.value = value;
            this.dataSource = dataSource;
            this.node = node;
            this.familyTrees = familyTrees;
            this.separators = separators;
        }
    }
}
