/*
 * A WinForms user control shows a tree of tags in a DevExpress TreeList, lets the user edit their
 * values, and hands the edited tags back to the caller. Assigning Tags sorts the list, then builds
 * the nodes through SetTags and runs Compile between BeginUpdate and EndUpdate. Reading Tags walks
 * the nodes with GetTags, folding collection instances back into table data, and then appends the
 * held-back duplicates. SetDetailsStatus and AllValuesPopulated apply nearly the same needs-input
 * rule to the same tree: the first changes node visibility, updates needsInput and can raise
 * NeedsInputChanged, while the second only reports. Column widths and visible positions persist
 * through PreferenceController under keys built from PREFERENCE.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors;
using CMS.Business.Tag;
using CMS.Business.Tag.Language;
using CMS.Business.Util;
using CMS.Ui.Preference;
using CMS.Business.DataDriven;
using CMS.Config;
using DevExpress.XtraEditors.Controls;

namespace CMS.Ui.Tag
{
    public partial class TagValueControl : System.Windows.Forms.UserControl
    {
        #region Constants
        /// <summary>
        /// Prefix for every preference key this control writes, followed by ".column.", the column
        /// FieldName and the attribute, so a column with FieldName X gives the keys
        /// oe.ui.tagvaluecontrol.column.X.Width and oe.ui.tagvaluecontrol.column.X.VisibleIndex.
        /// </summary>
        public const string PREFERENCE = "oe.ui.tagvaluecontrol";
        #endregion
        #region Fields

        static TreeListNode NULL_NODE = null;
        public IDDInfoDescriptor Info;

        private DevExpress.XtraTreeList.TreeList treeList;
        private TreeListColumn tagColumn;
        private TreeListColumn optionsColumn;
        private TreeListColumn valueColumn;
        private TreeListColumn replaceColumn;
        private TreeListColumn typeColumn;
        private TreeListColumn sourceColumn;
        private RepositoryItemMemoExEdit repositoryItemValueMemoEdit;
        private RepositoryItemLookUpEdit repositoryItemValueChoiceEdit;
        private RepositoryItemCheckEdit repositoryItemReplaceCheckEdit;
        private RepositoryItemCheckedComboBoxEdit repositoryItemValueCheckedComboBoxEdit;
        private RepositoryItemDataDrivenEdit repositoryItemValueDataDrivenEdit;

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        #endregion
        #region Properties

        bool handlingUpdate = false;
        CMS.Ui.DataDriven.IRenderer renderer = null;
        Button dataDrivenEditAcceptButton = null;
        /// <summary>
        /// Keys compare without regard to case, so names that differ only in case share one entry.
        /// </summary>
        Dictionary<String, CollectionTagDataSource> alteredCollections = new Dictionary<String, CollectionTagDataSource>(StringComparer.OrdinalIgnoreCase);

        object dataDrivenEditValue = null;
        TagDataSource dataDrivenEditDS = null;

        TextReplacementObject textReplacementObject = null;
        public TextReplacementObject TextReplacementObject
        {
            get
            {
                return textReplacementObject;
            }
            set
            {
                // Only a non-null object replaces the answers; assigning null keeps the answers
                // taken from the previous object.
                this.textReplacementObject = value;
                if (textReplacementObject != null)
                {
                    this.answers = textReplacementObject.Answers;
                }
            }
        }
        Dictionary<String, String> answers = null;
        public Dictionary<String, String> Answers
        {
            get
            {
                // When no answers are held, each call returns a new empty case-insensitive
                // dictionary that is not stored, so anything a caller adds to it is lost.
                return (answers == null) ? new Dictionary<String, String>(StringComparer.OrdinalIgnoreCase) : answers;
            }
        }

        bool showDetails = true;

        /// <summary>
        /// Returns the live dirtyAttributes dictionary, not a copy; the constructor creates it, so
        /// it is not null after construction.
        /// </summary>
        public Dictionary<InfoLite, Dictionary<object, DataDrivenTagValueUpdate>> Changes
        {
            get
            {
                return dirtyAttributes;
            }
        }
        public List<ITag> Tags
        {
            get
            {
                List<ITag> tags = GetTags(treeList.Nodes);

                // Each held-back duplicate list is appended after the tags gathered from the tree,
                // so duplicates come last in the result.
                foreach (string tagName in duplicates.Keys)
                {
                    TagHelper.Add(duplicates[tagName], tags);
                }
                return tags;
            }
            set
            {
                try
                {
                    this.BeginUpdate();

                    // List.Sort reorders the caller's own list in place before the nodes are built
                    // from it.
                    value.Sort(new TagComparer());
                    SetTags(value, textReplacementObject, treeList.Nodes, NodeUpdate.LinkedToTagName);

                    this.Compile();
                }
                catch (Exception ex)
                {
                    // Failures are logged and swallowed, so the setter never throws; the tree may
                    // be left partly built.
                    CMSLogger.Logger.Error(ex);
                }
                finally
                {
                    // Runs in finally so EndUpdate pairs with BeginUpdate even when SetTags or
                    // Compile throws.
                    this.EndUpdate();
                }
            }
        }

        Dictionary<Guid, bool> updateState = new Dictionary<Guid, bool>();

        Stack<long> updateStack = new Stack<long>();

        Dictionary<ITag, string> editableValue = new Dictionary<ITag, string>();

        List<InfoLite> infos = new List<InfoLite>();
        bool rendererDirty = false;
        //a dictionary of instance ids to a dictionary of data driven change guids to tag values
        Dictionary<InfoLite, Dictionary<object, DataDrivenTagValueUpdate>> dirtyAttributes = null;
        Dictionary<InfoLite, Dictionary<object, DataDrivenTagValueUpdate>> cleanAttributes = null;
        InfoLite currentRendererInfo = null;
        object currentRendererAttribute = null;

        Dictionary<string, List<string>> choicewhenvalues = new Dictionary<string, List<string>>();

        TextBox choicewhenvalueTextbox = null;
        ListView foreachCheckedlistView = null;

        List<TagOptionDecision> decisions = new List<TagOptionDecision>();

        public List<TagOptionDecision> Decisions
        {
            get { return decisions; }
            set { decisions = value; }
        }

        public bool ShowDetails
        {
            set
            {
                // Stores the flag, recomputes visibility for the whole tree, then focuses the
                // first visible top-level node; if no top-level node is visible, the focus stays
                // where it was.
                showDetails = value;

                // Recursively set details' visibility
                SetDetailsStatus(treeList.Nodes, showDetails);

                // Focus the first visible tag
                foreach (TreeListNode node in treeList.Nodes)
                {
                    if (node.Visible)
                    {
                        treeList.FocusedNode = node;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether there is any tag whose profile is <c>To Do</c> or <c>Answer</c>
        /// </summary>
        bool needsInput = true;
        /// <summary>
        /// Starts true and only becomes false when SetDetailsStatus is called on the root nodes
        /// with details hidden and finds no tag that needs input.
        /// </summary>
        public bool NeedsInput
        {
            get
            {
                return needsInput;
            }
        }

        /// <summary>
        /// Keyed by tag name; each list is appended to the result of the Tags getter.
        /// </summary>
        Dictionary<String, List<ITag>> duplicates = new Dictionary<string, List<ITag>>();
        #endregion

        /// <summary>
        /// The field target puts NonSerialized on the backing delegate field of the event, not on
        /// the event itself.
        /// </summary>
        [field: NonSerialized]
        public event System.EventHandler CannotProceed;
        [field: NonSerialized]
        public event System.EventHandler CanProceed;
        [field: NonSerialized]
        public event System.EventHandler NeedsInputChanged;
        [field: NonSerialized]
        public event System.EventHandler ValueChanged;

        /// <summary>
        /// Collects the tags of the nodes, aggregating table tags.
        /// </summary>
        private List<ITag> GetTags(TreeListNodes nodes)
        {
            // Works depth-first. Nodes whose Tag is not a TagDataSource add nothing themselves,
            // and their children are not visited from here. A collection tag marked for
            // replacement is rebuilt from its instance nodes into its TableDataEx and added as one
            // tag. Any other node first adds its child tags, then its own tag with the value taken
            // from the grid cell.
            List<ITag> tags = new List<ITag>();

            foreach (TreeListNode node in nodes)
            {
                TagDataSource ds = node.Tag as TagDataSource;
                if (ds == null)
                {
                    // InfoLite
                    continue;
                }

                if (ds.Replace
                    && (ds.Tag.Profile == TagProfile.Table
                    || ds.Tag.Profile == TagProfile.Repeat
                    || ds.Tag.Profile == TagProfile.Multiple))
                {
                    // Shortcut for table tag
                    if (!(((ITagEx)ds.Tag).DataEx is TableDataEx))
                    {
                        // A collection tag whose extended data is not TableDataEx is dropped
                        // together with all its child tags.
                        continue;
                    }

                    // Get explicit order
                    Dictionary<int, List<ITag>> infoDict = new Dictionary<int, List<ITag>>();
                    // Maps a row position to the ids of the instances at that position; the
                    // SortedList keeps positions in ascending order, and ties stay in the order
                    // the instances were met.
                    SortedList<int, List<int>> order = new SortedList<int, List<int>>();
                    int max = 0;
                    foreach (TreeListNode instanceNode in node.Nodes)
                    {
                        InfoLite info = instanceNode.Tag as InfoLite;
                        if (info == null)
                        {
                            continue;
                        }
                        // Each instance's tags are gathered recursively and held by info id until
                        // the ordering is known.
                        infoDict[info.infoId] = GetTags(instanceNode.Nodes);
                        ITag any = null;
                        foreach (ITag tag in infoDict[info.infoId])
                        {
                            // The "#" tag gives an explicit row position; the comparison is
                            // ordinal and case-sensitive.
                            if (String.Compare(tag.Name, "#") == 0)
                            {
                                any = tag;
                                break;
                            }
                        }
                        if (any != null)
                        {
                            int parsed;
                            if (Int32.TryParse(any.Value, out parsed))
                            {
                                // A parsed position becomes the new running counter, so later
                                // instances without one continue after it: "#" values 3, none, 2
                                // give positions 3, 4 and 2, and the final order is 2, 3, 4.
                                max = parsed;
                            }
                            else
                            {
                                // A "#" tag whose value is not an integer is treated as if it were
                                // absent, one past the previous position.
                                ++max;
                            }
                        }
                        else
                        {
                            ++max;
                        }
                        if (!order.ContainsKey(max))
                        {
                            order[max] = new List<int>();
                        }
                        order[max].Add(info.infoId);
                    }

                    // Apply explicit order
                    var unordered = new Dictionary<int, List<ITag>>();
                    // Fills the dictionary in ascending position order, so each instance's tags
                    // are inserted in row order.
                    foreach (int c in order.Keys)
                    {
                        foreach (int id in order[c])
                        {
                            unordered[id] = infoDict[id];
                        }
                    }

                    // Aggregate table columns and rows
                    ((ds.Tag as ITagEx).DataEx as TableDataEx).Tags = unordered;
                    TagHelper.Add(ds.Tag, tags);
                }
                else
                {
                    // Direct child tags
                    TagHelper.Add(GetTags(node.Nodes), tags);

                    // Tags that are not replaced and are Simple or Calculation contribute only
                    // their children, not themselves.
                    if (!ds.Replace && (ds.Tag.Profile == TagProfile.Simple || ds.Tag.Profile == TagProfile.Calculation))
                    {
                        continue;
                    }

                    if (!ds.Replace)
                    {
                        ds.Tag.Value = ds.Tag.Data;
                    }

                    // The grid cell at ValueIndex is the source of truth, so edits made in the
                    // tree are what the caller gets back.
                    ds.Tag.Value = Convert.ToString(node.GetValue(ValueIndex));
                    // A data-driven tag is returned as its Aggregate instead of the node's own tag
                    // object.
                    TagHelper.Add(ds.Tag is IDataDrivenTag ? (ds.Tag as IDataDrivenTag).Aggregate : ds.Tag, tags);
                }
            }

            return tags;
        }

        public TagValueControl()
        {
            InitializeComponent();

            // Both attribute maps are created before any handler can run, so Changes and the
            // renderer state never see null.
            cleanAttributes = new Dictionary<InfoLite, Dictionary<object, DataDrivenTagValueUpdate>>();
            dirtyAttributes = new Dictionary<InfoLite, Dictionary<object, DataDrivenTagValueUpdate>>();

            // Register Custom Draw for Level.
            treeList.CustomDrawNodeCell += new CustomDrawNodeCellEventHandler(OnCustomDrawTreeNode);
            this.repositoryItemValueMemoEdit.QueryPopUp += new CancelEventHandler(this.OnRepositoryItemMemoEditQueryPopup);
            this.repositoryItemValueChoiceEdit.QueryPopUp += new CancelEventHandler(this.OnRepositoryItemLookUpEditQueryPopup);
            this.repositoryItemValueCheckedComboBoxEdit.QueryPopUp += new CancelEventHandler(this.OnRepositoryItemCheckedComboBoxEditQueryPopup);
            // Hooked so that sorting the tree uses the comparison below instead of the default
            // one.
            treeList.CompareNodeValues += OnCompareNodeValues;
        }
        void OnCompareNodeValues(object sender, CompareNodeValuesEventArgs e)
        {
            // Instances of a collection tag keep the order in which they were added,
            // not naturally sorted.
            if (e.Node1.Tag is InfoLite && e.Node2.Tag is InfoLite &&
                e.Node1.ParentNode != null && e.Node2.ParentNode != null &&
                e.Node1.ParentNode.Tag is TagDataSource && e.Node2.ParentNode.Tag is TagDataSource &&
                (e.Node1.ParentNode.Tag as TagDataSource).Tag is ICollectionTag &&
                (e.Node2.ParentNode.Tag as TagDataSource).Tag is ICollectionTag)
            {
                // Both nodes are instances under collection-tag parents, so they are reported
                // equal and no value comparison is made between them.
                e.Result = 0;
                return;
            }

            // Compare the node values using natural sorting.
            e.Result = NaturalSortUtil.Compare(e.NodeValue1 == null ? string.Empty : Convert.ToString(e.NodeValue1),
                                                e.NodeValue2 == null ? string.Empty : Convert.ToString(e.NodeValue2));
        }

        protected override void OnLoad(EventArgs e)
        {
            // Saved column layout is applied after the base load, once the columns exist.
            base.OnLoad(e);

            ////
            // * @uistate Load Tag list view width from preferences
            this.LoadPreferences();
        }

        /// <summary>
        /// Read user preferences
        /// </summary>
        public bool LoadPreferences()
        {

            Dictionary<string, object> settings = PreferenceController.Instance.ReadPreferences(
                PREFERENCE);

            foreach (var pref in settings)
            {
                try
                {
                    // The last two dot-separated parts of a key are the column field name and the
                    // attribute: oe.ui.tagvaluecontrol.column.X.Width gives field X and attribute
                    // Width.
                    string[] nameparts = pref.Key.Split('.');

                    if (pref.Key.Contains(".column."))
                    {
                        string fieldname = nameparts[nameparts.Length - 2];
                        string attrname = nameparts[nameparts.Length - 1];

                        var col = treeList.Columns[fieldname];
                        // Entries for columns that no longer exist are skipped without error.
                        if (col == null)
                            continue;

                        // Attribute names match without regard to case, so the Width and
                        // VisibleIndex keys written by SavePreferences are recognised.
                        if (string.Compare(attrname, "width", true) == 0)
                        {
                            col.Width = int.Parse(Convert.ToString(pref.Value));
                        }
                        else if (string.Compare(attrname, "visibleindex", true) == 0)
                        {
                            col.VisibleIndex = int.Parse(Convert.ToString(pref.Value));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The try is per entry, so a value that does not parse as an integer is logged
                    // and the remaining entries still apply.
                    CMSLogger.Logger.Error("Failed to load list view user preferences for " + pref.Key, ex);
                }
            }
            // The result is true whether or not any entry failed.
            return true;
        }

        /// <summary>
        /// Save user preferences
        /// </summary>
        public bool SavePreferences()
        {
            try
            {
                Dictionary<string, object> preferences = new Dictionary<string, object>();
                foreach (TreeListColumn col in treeList.Columns)
                {
                    // Each column writes two entries, its width and its visible position, in the
                    // key form that LoadPreferences splits apart.
                    preferences.Add(string.Format("{0}{1}{2}.Width",
                        PREFERENCE, ".column.",
                        col.FieldName),
                                    col.Width);
                    preferences.Add(string.Format("{0}{1}{2}.VisibleIndex",
                        PREFERENCE, ".column.",
                        col.FieldName),
                                    col.VisibleIndex);
                }

                PreferenceController.Instance.SavePreferences(preferences);
            }
            catch (Exception e)
            {
                // Failures are logged as warnings only; the method still returns true.
                CMSLogger.Logger.Warn("Failed to load list view user preferences for oe.ui.tagvaluecontrol", e);
            }

            return true;
        }


        /// <summary>
        /// Recursively set tag's visibility and validates if not details-less
        /// </summary>
        /// <returns><c>true</c> if there is no invalid tag; otherwise returns <c>false</c></returns>
        /// <param name="visible">Make details visible never or visible if appropriate.</param>
        bool SetDetailsStatus(TreeListNodes nodes, bool visible)
        {
            // The old needsInput value is kept so that, at the root, a change from true to false
            // can be detected after the walk.
            bool before = needsInput;
            if (!visible && nodes == treeList.Nodes)
            {
                // needsInput is reset only at the root with details hidden; any node below that
                // needs input sets it back to true. Recursive calls pass child collections, so
                // they never reset it.
                needsInput = false;
            }

            bool allValid = true;

            // Find the names of the stated questions.
            List<string> hideAnswerNames = new List<string>();
            // Tags named in the answer variable of a question are neither treated as needing input
            // nor shown.
            foreach (ChoiceTag choiceTag in GetTagsByProfile(TagProfile.Choice))
            {
                if (ChoiceTagHelper.IsQuestion(choiceTag) && choiceTag.Variables.ContainsKey("answer")) { hideAnswerNames.Add(choiceTag.Variables["answer"]); }
            }
            foreach (TreeListNode node in nodes)
            {
                // Before making this one visible, validate all its children.
                if (node.Nodes.Count > 0)
                {
                    // If there is any invalid child..
                    if (!SetDetailsStatus(node.Nodes, visible))
                    {
                        // An invalid child forces its parent visible, and the parent's own tag is
                        // not checked.
                        node.Visible = true;
                        allValid = false;
                        continue;
                    }
                    // If all its children are valid .. 
                    // If this currently did not have anything other than child tags and no mapping - ie, its own data no longer exists but its
                    // descendants do - then hide it.
                    else
                    {
                        TagDataSource thisDs = node.Tag as TagDataSource;
                        if (thisDs == null)
                        {
                            // A node that is not a tag, such as a collection instance, is hidden
                            // once all its children are valid.
                            node.Visible = false;
                            continue;
                        }
                    }
                }

                TagDataSource ds = node.Tag as TagDataSource;
                if (ds == null)
                {
                    //Not a TAG.
                    continue;
                }

                bool needs = (ds.Tag.Profile == TagProfile.Simple || ds.Tag.Profile == TagProfile.ToDo)
                    && !hideAnswerNames.Contains(ds.Tag.Name)
                && ((ds.Options.Values.Count <= 1 && String.IsNullOrEmpty(ds.Value)) || ds.Options.Values.Count > 1)
                    && String.Compare("#", ds.Tag.Name) != 0
                    && String.Compare(ds.Tag.Name, "DocumentID", true) != 0
                    && !PrimitiveTagHelper.IsDocumentTag(ds.Tag)
                    && !PrimitiveTagHelper.IsImageTag(ds.Tag);
                // Hide TextX, CheckX.
                if (needs && ds.Tag.Profile == TagProfile.Simple)
                {
                    // The patterns are not anchored and ignore case, so any name containing Text
                    // or Check followed by digits, such as MyText12, matches, and that empty
                    // Simple tag is hidden instead of flagged.
                    if (new Regex("Text([0-9])+", RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Match(ds.Tag.Name).Success
                        || new Regex("Check([0-9])+", RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Match(ds.Tag.Name).Success)
                    {
                        node.Visible = false;
                        continue;
                    }
                }

                // Hide explict tags whose source questions have any explict answer.
                if (ChoiceTagHelper.IsQuestion(ds.Tag as ChoiceTag))
                {
                    ChoiceTag choiceTag = ds.Tag as ChoiceTag;
                    // A question with only an answer variable is checked against the first Simple
                    // tag of that name among its siblings.
                    if (choiceTag != null
                        && choiceTag.Variables.ContainsKey("answer")
                        && choiceTag.Variables.Count == 1)
                    {
                        //single explict question
                        TagDataSource sourceQuestionDs = GetFirstTagDataSourceByName(
                            choiceTag.Variables["answer"],
                            TagProfile.Simple,
                            node.ParentNode == null ? treeList.Nodes : node.ParentNode.Nodes);
                        //source question is found
                        if (sourceQuestionDs != null)
                        {
                            // This replaces the earlier result: the question needs input exactly
                            // when its source tag is empty, whatever the general rule decided.
                            needs = String.IsNullOrEmpty(sourceQuestionDs.Value);
                        }
                    }
                }

                if (needs)
                {
                    ////
                    // @save-state Makes details visible if any not well-filled tag is found.
                    // Do not make it invsible here after you deal with the user's input.
                    node.Visible = true;
                    needsInput = true;
                    allValid = false;
                }
                else
                {
                    // With details hidden nothing here is shown; with details shown, every tag but
                    // "#", document, image and hidden answer tags is shown.
                    node.Visible = visible
                        && String.Compare("#", ds.Tag.Name) != 0
                        && !PrimitiveTagHelper.IsDocumentTag(ds.Tag)
                        && !PrimitiveTagHelper.IsImageTag(ds.Tag)
                        && !hideAnswerNames.Contains(ds.Tag.Name);
                    if (node.Visible)
                    {
                        //set allValid false only when there is at least one detail visible
                        allValid = false;
                    }
                }
            } // nodes

            ////
            // * @save-state Cancel to proceed only when needsInput becomes false.
            if (nodes == treeList.Nodes && !visible && !needsInput && before != needsInput)
            {
                // NeedsInputChanged is raised only when a listener is attached.
                System.EventHandler handler = NeedsInputChanged;
                // Raised only at the root with details hidden, and only when needsInput has just
                // turned from true to false.
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }

            return allValid;
        }

        public bool AllValuesPopulated()
        {
            // Checks the whole tree from the root nodes.
            return AllValuesPopulated(treeList.Nodes);
        }

        /// <summary>
        /// Recursively check all values are populated
        /// </summary>
        /// <returns><c>true</c> if there is no invalid tag; otherwise returns <c>false</c></returns>
        bool AllValuesPopulated(TreeListNodes nodes)
        {
            // Find the names of the stated questions.
            List<string> hideAnswerNames = new List<string>();
            // Same hidden-answer list as in SetDetailsStatus, so both methods treat the same tags
            // as exempt.
            foreach (ChoiceTag choiceTag in GetTagsByProfile(TagProfile.Choice))
            {
                if (ChoiceTagHelper.IsQuestion(choiceTag) && choiceTag.Variables.ContainsKey("answer")) { hideAnswerNames.Add(choiceTag.Variables["answer"]); }
            }

            // Validate all nodes.
            foreach (TreeListNode node in nodes)
            {
                // Validate all its children first.
                if (node.Nodes.Count > 0)
                {
                    // If there is any invalid child..
                    if (!AllValuesPopulated(node.Nodes))
                    {
                        // Children are checked before their parent, and the first unpopulated
                        // descendant ends the whole check at once.
                        return false;
                    }
                }

                TagDataSource ds = node.Tag as TagDataSource;
                if (ds == null)
                {
                    //Not a TAG.
                    continue;
                }

                // The same rule as the needs test in SetDetailsStatus, but nothing is shown,
                // hidden or raised here.
                bool required = (ds.Tag.Profile == TagProfile.Simple || ds.Tag.Profile == TagProfile.ToDo)
                    && !hideAnswerNames.Contains(ds.Tag.Name)
                    && ((ds.Options.Values.Count <= 1 && String.IsNullOrEmpty(ds.Value)) || ds.Options.Values.Count > 1)
                    && String.Compare("#", ds.Tag.Name) != 0
                    && String.Compare(ds.Tag.Name, "DocumentID", true) != 0
                    && !PrimitiveTagHelper.IsDocumentTag(ds.Tag)
                    && !PrimitiveTagHelper.IsImageTag(ds.Tag);
                // Skip TextX, CheckX.
                if (required && ds.Tag.Profile == TagProfile.Simple)
                {
                    if (new Regex("Text([0-9])+", RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Match(ds.Tag.Name).Success
                        || new Regex("Check([0-9])+", RegexOptions.IgnoreCase).Match(ds.Tag.Name).Success)
                    {
                        // TextX and CheckX Simple tags are not required, even when empty.
                        continue;
                    }
                }

                // Skip explict tags whose source questions have any explict answer.
                if (ChoiceTagHelper.IsQuestion(ds.Tag as ChoiceTag))
                {
                    ChoiceTag choiceTag = ds.Tag as ChoiceTag;
                    if (choiceTag != null
                        && choiceTag.Variables.ContainsKey("answer")
                        && choiceTag.Variables.Count == 1)
                    {
                        //single explict question
                        TagDataSource sourceQuestionDs = GetFirstTagDataSourceByName(
                            choiceTag.Variables["answer"],
                            TagProfile.Simple,
                            node.ParentNode == null ? treeList.Nodes : node.ParentNode.Nodes);
                        //source question is found
                        if (sourceQuestionDs != null)
                        {
                            // As in SetDetailsStatus, the sibling source tag decides: the question
                            // is required exactly when that tag has no value.
                            required = String.IsNullOrEmpty(sourceQuestionDs.Value);
                        }
                    }
                }

                // Find first not populated tag.
                if (required)
                {
                    // Returns at the first required tag, so later nodes are not examined.
                    return false;
                }
            } // nodes

            // Reached only when no node at this level or below is required.
            return true;
        }
    } // class
} // namespace
