/*
 * A user control that pairs a drop-down editor with a tree in its popup, so the user can pick one
 * item from a hierarchy built from delimited path strings. Each path is split on the path
 * character and each segment becomes a node. A sibling with the same display text is reused, and
 * siblings that share text but differ in unique name get that name appended in brackets. A
 * dictionary links every appended node to its item. Clicks, the Enter key and the SelectedText
 * setter all select through SelectedValue, which expands ancestors, writes the item's text and
 * raises SelectionChanged, while typing clears the current selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CMS.Ui.Forms
{
    public class ComboBoxTreeViewEdit : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Invoked from the SelectedValue setter with the newly selected item as the sender rather
        /// than this control, and with EventArgs.Empty.
        /// </summary>
        public EventHandler SelectionChanged;

        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControl;
        private DevExpress.XtraTreeList.TreeList treeList;

        /// <summary>
        /// Maps each node appended by AddValue to the item it was created from; Values and Clear
        /// empty it together with the tree nodes so the two stay in step.
        /// </summary>
        private Dictionary<DevExpress.XtraTreeList.Nodes.TreeListNode, ComboBoxTreeViewEditItem> values = new Dictionary<DevExpress.XtraTreeList.Nodes.TreeListNode, ComboBoxTreeViewEditItem>();
        /// <summary>
        /// Separator used by AddValue and SelectedText; changing it does not rebuild nodes that
        /// were already added.
        /// </summary>
        private char pathChar = '.';
        /// <summary>
        /// Item last chosen through SelectedValue; reset to null by any editor text change made
        /// outside that setter.
        /// </summary>
        private ComboBoxTreeViewEditItem selected = null;
        /// <summary>
        /// Set only around the text write in SelectedValue so OnComboBoxEditTextChanged keeps the
        /// selection that was just made.
        /// </summary>
        private bool ignoreTextChange = false;

        /// <summary>
        /// Adds four columns in order: Value, the only visible one, with the shown text; Original,
        /// the raw display text used for duplicate matching; Unique Name, an optional key; and
        /// Updated, set to "1" once a bracketed suffix has been added.
        /// </summary>
        public ComboBoxTreeViewEdit()
        {
            InitializeComponent();
            treeList.OptionsMenu.EnableNodeMenu = false;
            treeList.OptionsSelection.MultiSelect = false;
            treeList.OptionsBehavior.Editable = false;
            treeList.OptionsMenu.EnableNodeMenu = false;
            popupContainerControl.PopupContainerProperties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;

            var valueColumn = treeList.Columns.Add();
            valueColumn.Visible = true;
            valueColumn.Name = valueColumn.FieldName = "Value";

            var realColumn = treeList.Columns.Add();
            realColumn.Visible = false;
            valueColumn.Name = realColumn.FieldName = "Original";

            var uniqueColumn = treeList.Columns.Add();
            uniqueColumn.Visible = false;
            uniqueColumn.Name = uniqueColumn.FieldName = "Unique Name";

            var updatedColumn = treeList.Columns.Add();
            updatedColumn.Visible = false;
            updatedColumn.Name = updatedColumn.FieldName = "Updated";
        }

        public char PathChar
        {
            get { return pathChar; }
            set { pathChar = value; }
        }
        public DevExpress.XtraEditors.Controls.TextEditStyles TextEditStyle
        {
            get { return popupContainerControl.PopupContainerProperties.TextEditStyle; }
            set { popupContainerControl.PopupContainerProperties.TextEditStyle = value; }
        }
        /// <summary>
        /// Write-only: clears tree and map, then adds each item at root level, with nested items
        /// added by AddValue's recursion.
        /// </summary>
        public List<ComboBoxTreeViewEditItem> Values
        {
            set
            {
                treeList.Nodes.Clear();
                values.Clear();
                foreach (var itemValue in value)
                {
                    this.AddValue(itemValue, null, null);
                }
            }
        }
        /// <summary>
        // This method is not thread safe and should only be called on 
        // the UI thread.
        /// </summary>
        public ComboBoxTreeViewEditItem SelectedValue {
            // Finding the node is a linear scan of the map comparing items with ==.
            get { return selected; }
            set {
                DevExpress.XtraTreeList.Nodes.TreeListNode node = null;
                foreach (var n in values.Keys)
                {
                    if (values[n] == value)
                    {
                        node = n;
                        break;
                    }
                }
                // An item that was never added leaves selection, text and the event untouched.
                if (node == null)
                {
                    // We should not hit this point but we can't assert it here.
                }
                else
                {
                    // Gathers the node and all its ancestors, then reverses the list so expansion
                    // runs from the root down and the node becomes visible.
                    List<DevExpress.XtraTreeList.Nodes.TreeListNode> parents = new List<DevExpress.XtraTreeList.Nodes.TreeListNode>();
                    parents.Add(node);
                    var parent = node.ParentNode;
                    while (parent != null)
                    {
                        parents.Add(parent);
                        parent = parent.ParentNode;
                    }
                    parents.Reverse();
                    foreach (var p in parents) {
                        p.Expanded = true;
                    }
                    // Clearing first keeps Selection[0] equal to the new node, which the key
                    // handler relies on.
                    treeList.Selection.Clear();
                    treeList.Selection.Add(node);
                    selected = value;
                    ignoreTextChange = true;
                    this.popupContainerEdit.Text = selected.Value;
                    ignoreTextChange = false;

                    if (SelectionChanged != null)
                    {
                        SelectionChanged(this.selected, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Sorts ascending on the first column, the visible Value column.
        /// </summary>
        public void Sort()
        {
            treeList.Columns[0].SortOrder = System.Windows.Forms.SortOrder.Ascending;
        }
        /// <summary>
        // This method is not thread safe and should only be called on 
        // the UI thread. Whilst you can pass anything you like as text
        // the behaviour on how the system resolves the text is undefined
        // if the top-level node in the path is not registered to a known
        // value.
        /// </summary>
        public string SelectedText
        {
            get { return this.popupContainerEdit.Text; }
            // Resolves the text one segment at a time, each looked up by GetValue among the
            // previous match's children; with '.' the text "A.B" finds root A, then B under A, and
            // selects B's item. Blank input is ignored.
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    return;
                }

                DevExpress.XtraTreeList.Nodes.TreeListNode parent = null;
                DevExpress.XtraTreeList.Nodes.TreeListNode node = null;
                // After a segment misses, node is null, so the next segment is searched among root
                // nodes again; only the final segment's result decides the outcome below.
                foreach (var p in value.Split(pathChar))
                {
                    parent = node;
                    node = GetValue(p, parent);
                    if (node == null)
                    {
                        // No match so set edit text directly.
                        this.popupContainerEdit.Text = value;
                    }
                }
                // A mapped final node is selected through SelectedValue, which rewrites the text
                // from the item; otherwise the given text is kept as it is.
                if (node != null && values.ContainsKey(node))
                {
                    SelectedValue = values[node];
                }
                else
                {
                    this.popupContainerEdit.Text = value;
                }
            }
        }

        public string Watermark
        {
            set
            {
                this.popupContainerEdit.Properties.NullValuePrompt = value;
                // The prompt shows for an empty editor only when a non-empty watermark is set.
                this.popupContainerEdit.Properties.NullValuePromptShowForEmptyValue = !string.IsNullOrEmpty(value);
            }
        }

        /// <summary>
        /// Places the tree inside the popup container, attaches that container as the editor's
        /// popup, and wires the handlers for popup opening, tree clicks, tree keys and editor text
        /// changes.
        /// </summary>
        private void InitializeComponent()
        {
            this.popupContainerEdit = new DevExpress.XtraEditors.PopupContainerEdit();
            this.popupContainerControl = new DevExpress.XtraEditors.PopupContainerControl();
            this.treeList = new DevExpress.XtraTreeList.TreeList();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            this.SuspendLayout();
            // 
            // popupContainerEdit
            // 
            this.popupContainerEdit.Location = new System.Drawing.Point(0, 0);
            this.popupContainerEdit.Name = "popupContainerEdit";
            this.popupContainerEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.popupContainerEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.popupContainerEdit.TabIndex = 0;
            this.popupContainerEdit.BeforePopup += new System.EventHandler(this.OnBeforePopup);
            // 
            // popupContainerControl
            // 
            this.popupContainerControl.Location = new System.Drawing.Point(0, 0);
            this.popupContainerControl.Name = "popupContainerControl";
            this.popupContainerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.popupContainerControl.TabIndex = 1;
            // 
            // treeList
            // 
            this.treeList.Location = new System.Drawing.Point(210, 26);
            this.treeList.Name = "treeList";
            this.treeList.Size = new System.Drawing.Size(400, 200);
            this.treeList.TabIndex = 0;
            this.treeList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnValueMouseDown);
            // 
            // ComboBoxTreeViewEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(622, 455);
            this.Controls.Add(this.treeList);
            this.Controls.Add(this.popupContainerControl);
            this.Controls.Add(this.popupContainerEdit);
            this.Name = "ComboBoxTreeViewEdit";
            this.Text = "ComboBoxTreeViewEdit";
            this.popupContainerControl.Controls.Add(this.treeList);
            this.popupContainerEdit.Properties.PopupControl = this.popupContainerControl;
            this.popupContainerEdit.TextChanged += new System.EventHandler(this.OnComboBoxEditTextChanged);
            this.treeList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnComboBoxEditKeyDown);
            this.treeList.Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Empties tree and map together but leaves selected and the editor text unchanged.
        /// </summary>
        public void Clear()
        {
            this.treeList.Nodes.Clear();
            this.values.Clear();
        }

        public DevExpress.XtraTreeList.Nodes.TreeListNode AddValue(string value)
        {
            return this.AddValue(value, null);
        }
        
        /// <summary>
        /// Creates one item per cumulative prefix ("A", "A.B", "A.B.C" for "A.B.C") and adds each
        /// under the node returned for the previous level; without an AttributeModelItem tag their
        /// display texts are "A", "B" and "C".
        /// </summary>
        public DevExpress.XtraTreeList.Nodes.TreeListNode AddValue(string value, object tag)
        {
            var valueParts = value.Split(pathChar);
            DevExpress.XtraTreeList.Nodes.TreeListNode lastNode = null;
            var valueBuilder = new System.Text.StringBuilder();
            for (int i = 0; i < valueParts.Length; i++)
            {
                if (valueBuilder.Length != 0)
                {
                    valueBuilder.Append(pathChar);
                }
                valueBuilder.Append(valueParts[i]);
                var newNode = new ComboBoxTreeViewEditItem(valueBuilder.ToString());
                // For an AttributeModelItem tag, the last segment takes its display text and
                // unique name from the tag's attribute. An intermediate prefix takes them from the
                // parent attribute whose AttributeUri equals that prefix, and otherwise keeps what
                // the item's constructor set.
                if (tag is CMS.Ui.Reports.Forms.AttributeModelItem)
                {
                    if (i == valueParts.Length - 1)
                    {
                        newNode.DisplayValue = CMS.Business.DataDriven.EntityUtil.GetNameOrTitle(((CMS.Ui.Reports.Forms.AttributeModelItem)tag).Attribute);
                        newNode.UniqueString = ((CMS.Ui.Reports.Forms.AttributeModelItem)tag).Attribute.Name;
                    }
                    else if (((CMS.Ui.Reports.Forms.AttributeModelItem)tag).ParentAttribute.Any(a => a.AttributeUri == valueBuilder.ToString()))
                    {
                        newNode.DisplayValue = CMS.Business.DataDriven.EntityUtil.GetNameOrTitle(((CMS.Ui.Reports.Forms.AttributeModelItem)tag).ParentAttribute.FirstOrDefault(a => a.AttributeUri == valueBuilder.ToString()).Attribute);
                        newNode.UniqueString = ((CMS.Ui.Reports.Forms.AttributeModelItem)tag).ParentAttribute.FirstOrDefault(a => a.AttributeUri == valueBuilder.ToString()).Attribute.Name;
                    }
                }
                else
                {
                    newNode.DisplayValue = valueParts[i];
                }
                // A segment with empty display text, as from "A..B" without a tag, is not added,
                // and the next segment attaches to the last added node; only the final level
                // receives the tag.
                if (newNode.DisplayValue != string.Empty)
                {
                    lastNode = this.AddValue(newNode, lastNode, i == valueParts.Length - 1 ? tag : null);
                }
            }
            // The deepest node added, or null when no segment was added.
            return lastNode;
        }

        /// <summary>
        /// Reuses a sibling whose Original text matches case-insensitively if its unique name also
        /// matches or the new item has none. Example: adding "Name" with key "a", then "Name" with
        /// key "b", gives Values "Name (a)" and "Name (b)", both keeping Original "Name".
        /// </summary>
        public DevExpress.XtraTreeList.Nodes.TreeListNode AddValue(ComboBoxTreeViewEditItem value, DevExpress.XtraTreeList.Nodes.TreeListNode parent, object tag)
        {
            var nodeCollection = parent == null ? treeList.Nodes : parent.Nodes;
            DevExpress.XtraTreeList.Nodes.TreeListNode child = null;
            bool clash = false;
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode n in nodeCollection)
            {
                if (string.Compare(n.GetValue("Original") as string, value.DisplayValue, true) == 0)
                {
                    if (value.UniqueString == null || string.Compare(n.GetValue("Unique Name") as string, value.UniqueString, true) == 0)
                    {
                        // This entry already exists.
                        child = n;
                        break;
                    }
                    else
                    {
                        // This is not an actual match but there is a matching display name so
                        // either create a new child or flag an existing child as having a clashing
                        // display name that needs to have the unique name attached.
                        if (n.GetValue("Updated") as string != "1")
                        {
                            n.SetValue("Value", (n.GetValue("Value") as string) + " (" + (n.GetValue("Unique Name") as string) + ")");
                            n.SetValue("Updated", "1");
                        }
                        clash = true;
                        continue;
                    }
                }
            }
            // Only a newly appended node gets the tag and a map entry; a reused node keeps its
            // existing item and tag.
            if (child == null)
            {
                child = treeList.AppendNode(value, parent);
                value.Tag = tag;
                this.values[child] = value;
                if (!clash)
                {
                    child.SetValue("Value", value.DisplayValue);
                    child.SetValue("Original", value.DisplayValue);
                    child.SetValue("Updated", "0");
                    if (value.UniqueString != null)
                    {
                        child.SetValue("Unique Name", value.UniqueString);
                    }
                }
                else
                {
                    if (value.UniqueString != null)
                    {
                        child.SetValue("Value", value.DisplayValue + " (" + value.UniqueString + ")");
                        child.SetValue("Unique Name", value.UniqueString);
                    }
                    else
                    {
                        child.SetValue("Value", value.DisplayValue);
                    }
                    child.SetValue("Updated", "1");
                    child.SetValue("Original", value.DisplayValue);
                }
            }
            // Nested items are added beneath the resulting node, whether it is new or reused.
            foreach (var v in value.Values) {
                this.AddValue(v, child, null);
            }
            return child;
        }

        /// <summary>
        /// An exact case-insensitive Unique Name match wins first; only nodes without a unique name
        /// are then compared against their Value text, so nodes with a unique name are never found
        /// by display text.
        /// </summary>
        public DevExpress.XtraTreeList.Nodes.TreeListNode GetValue(string value, DevExpress.XtraTreeList.Nodes.TreeListNode parent)
        {
            var nodeCollection = parent == null ? treeList.Nodes : parent.Nodes;
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode n in nodeCollection) 
            {
                if (string.Compare(n.GetValue("Unique Name") as string, value, true) == 0) {
                    return n;
                }
            }
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode n in nodeCollection.Where(n => n.GetValue("Unique Name") == null)) 
            {
                if (string.Compare(n.GetValue("Value") as string, value, true) == 0) {
                    return n;
                }
            }
            return null;
        }

        /// <summary>
        /// Resolves the current editor text again so the popup opens with the matching node
        /// expanded and selected.
        /// </summary>
        private void OnBeforePopup(object sender, EventArgs e)
        {
            // Reset text on popup.
            this.SelectedText = this.popupContainerEdit.Text;
        }

        private void OnComboBoxEditKeyDown(object sender, KeyEventArgs e)
        {
            // Attached to the tree's KeyDown. Enter selects the highlighted node, leaf or not, and
            // Right and Left expand or collapse it.
            if (treeList.Selection.Count == 0)
            {
                return;
            }
            switch (e.KeyCode)
            {
                case Keys.Return:
                    OnTreeViewSelect(this.treeList.Selection[0]);
                    break;
                case Keys.Right:
                    this.treeList.Selection[0].Expanded = true;
                    break;
                case Keys.Left:
                    this.treeList.Selection[0].Expanded = false;
                    break;
            }
        }

        private void OnValueMouseDown(object sender, MouseEventArgs e)
        {
            var hi = treeList.CalcHitInfo(e.Location);
            // Only a click on a cell of a leaf node selects; a click on a node with children does
            // not select it.
            if (hi.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell && hi.Node != null && hi.Node.Nodes.Count == 0)
            {
                this.OnTreeViewSelect(hi.Node);
            }
        }

        private void OnTreeViewSelect(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            // The popup closes even when the node has no map entry.
            this.popupContainerEdit.ClosePopup();

            if (!values.ContainsKey(node))
            {
                return;
            }
            this.SelectedValue = values[node];
        }

        private void OnComboBoxEditTextChanged(object sender, EventArgs e)
        {
            if (ignoreTextChange)
            {
                return;
            }
            // Typing or any other change not made by SelectedValue drops the stored item; the tree
            // selection stays as it is and SelectionChanged is not raised.
            this.selected = null;
        }
    }
}
