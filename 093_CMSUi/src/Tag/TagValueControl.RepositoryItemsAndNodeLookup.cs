/*
 * Builds the popup editors shown in the value column of a tag tree list, and searches that tree
 * for tags, nodes and data sources. Each popup builder creates a RepositoryItemPopupContainerEdit
 * and stores its PopupContainerControl in the Tag of the inner text box, list or button, so the
 * key, combo and button handlers can find the popup and close or cancel it.
 * CreateDataDrivenRepositoryItem replaces the shared renderer field, unhooking the old
 * ValueChanged handler first, and records the tag's starting value in cleanAttributes. The lookup
 * methods walk treeList.Nodes recursively and match nodes whose Tag is a TagDataSource, by
 * profile, by name or by the tag itself. CurrentTags and CurrentTextReplacementObject walk up from
 * a node to find data for a single foreach or table row, and fall back to control-wide fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.Tag;
using CMS.Business.Tag.Language;
using CMS.Business.Util;
using CMS.Shared;
using CMS.Ui.DataDriven;
using CMS.Ui.DataDriven.Render;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace CMS.Ui.Tag
{
    public partial class TagValueControl : UserControl
    {
        /// <summary>
        /// Searches only the given level of nodes, not their children, and returns the first
        /// TagDataSource whose tag TagHelper.IsDuplicate reports as a duplicate of the given tag,
        /// or null if there is none. Nodes whose Tag is not a TagDataSource are skipped. A foreach
        /// or table node is passed over when the tag is scoped to any of its collections, so a tag
        /// used inside a loop is not reported as a duplicate of that loop.
        /// </summary>
        private TagDataSource GetDuplicate(ITag tag, TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                TagDataSource sourceForUnknown = node.Tag as TagDataSource;
                if (sourceForUnknown == null)
                    continue;

                if (sourceForUnknown.Tag is ForeachTag || sourceForUnknown.Tag is TableTag)
                {
                    bool isScoped = false;
                    // One matching collection is enough to mark the tag as scoped, so the loop
                    // stops at the first hit.
                    foreach(string scope in TableTagHelper.GetCollections(sourceForUnknown.Tag))
                    {
                        if (ForeachTagHelper.IsScopedTag(tag, scope))
                        {
                            isScoped = true;
                            break;
                        }
                    }
                    if(isScoped)
                    {
                        continue;
                    }
                }
                if (TagHelper.IsDuplicate(tag, sourceForUnknown.Tag, false))
                    return sourceForUnknown;
            }
            return null;
        }




        /// <summary>
        /// Falls back to the shared repositoryItemValueMemoEdit unless ds holds a DataDrivenTag
        /// that has both a UiControl type name and an attribute. Otherwise it builds a popup that
        /// hosts a renderer control, with OK and Cancel buttons underneath. It can return null when
        /// the renderer type cannot be resolved, so callers must handle a null item.
        /// </summary>
        private RepositoryItem CreateDataDrivenRepositoryItem(TagDataSource ds)
        {
            if (ds != null && ds.Tag is DataDrivenTag && !string.IsNullOrEmpty((ds.Tag as DataDrivenTag).UiControl)
                && (ds.Tag as IDataDrivenTag).Attribute != null)
            {
                currentRendererInfo = (ds.Tag as IDataDrivenTag).Info;
                currentRendererAttribute = (ds.Tag as DataDrivenTag).AggregateAttribute;

                // cleanAttributes is keyed first by Info and then by aggregate attribute. Only the
                // first call for a given pair stores a DataDrivenTagValueUpdate, so later rebuilds
                // keep the value captured the first time the editor was built.
                if (!cleanAttributes.ContainsKey(currentRendererInfo))
                    cleanAttributes.Add(currentRendererInfo, new Dictionary<object, DataDrivenTagValueUpdate>());
                Dictionary<object, DataDrivenTagValueUpdate> attributes = cleanAttributes[currentRendererInfo];
                if (!attributes.ContainsKey(currentRendererAttribute))
                    attributes.Add(currentRendererAttribute,
                        new DataDrivenTagValueUpdate(ds.Tag, (ds.Tag as DataDrivenTag).AttributeValue, ds.Value));

                string uiControl = (ds.Tag as DataDrivenTag).UiControl;
                // A type name with no comma has no assembly part, so CMSUiLibrary is appended for
                // Type.GetType to search that assembly; for example "A.B" becomes
                // "A.B,CMSUiLibrary".
                if (uiControl.IndexOf(',') == -1)
                    uiControl = string.Format("{0},CMSUiLibrary", uiControl);

                // This overload of Type.GetType returns null rather than throwing when the type
                // cannot be found, which leads to the logged error and a null result.
                Type type = Type.GetType(uiControl);
                if (type == null)
                {
                    CMSLogger.Logger.ErrorFormat("Cannot find datadriven renderer - {0}. Failed to create datadriven attribute :{1}",
                                                                        uiControl, ds.Tag.Name);
                    return null;
                }

                // renderer is a single field shared across builds, so the previous instance is
                // unhooked before it is replaced and stops raising value changes into this
                // control.
                if (renderer != null)
                    renderer.ValueChanged -= OnDataDrivenRendererValueChanged;

               

                // The as cast yields null for a type that does not implement IRenderer. The
                // DateTypeRenderer test comes first and is false for null, so the null check that
                // follows still applies.
                renderer = Activator.CreateInstance(type) as IRenderer;
                if (renderer is DateTypeRenderer )
                {
                    ////day Time editing doesn't work fully and crashes so this is a work around while we work out the inconsistencies
                    return repositoryItemValueMemoEdit;
                }
                if (renderer == null)
                {
                    CMSLogger.Logger.ErrorFormat("Cannot find datadriven renderer - {0}. Failed to create renderer type :{1}",
                                                                        uiControl, type);
                    return repositoryItemValueMemoEdit;
                }

                // Attributes are layered: the tag's own UiControlAttributes go in first, then the
                // common overrides overwrite them, then the fixed label and info entries overwrite
                // both.
                Hashtable hash = new Hashtable();

                foreach (object key in (ds.Tag as DataDrivenTag).UiControlAttributes.Keys)
                {
                    hash[key] = (ds.Tag as DataDrivenTag).UiControlAttributes[key];
                }

                foreach (string key in CMS.Ui.DataDriven.Render.ADefaultRenderer.COMMON_ATTRIBUTE_OVERRIDES.Keys)
                {
                    // string.Compare with true is case-insensitive. The read-only, edit-role and
                    // create-or-edit-role overrides are skipped, so the tag's own values for those
                    // keys, if any, stay in force.
                    if (string.Compare(key, CMS.Ui.DataDriven.Render.ADefaultRenderer.READONLY, true) == 0
                        || string.Compare(key, CMS.Ui.DataDriven.Render.ADefaultRenderer.EDIT_ROLE, true) == 0
                        || string.Compare(key, CMS.Ui.DataDriven.Render.ADefaultRenderer.CREATE_OR_EDIT_ROLE, true
                        ) == 0
                        )
                        continue;
                    hash[key] = CMS.Ui.DataDriven.Render.ADefaultRenderer.COMMON_ATTRIBUTE_OVERRIDES[key];
                }
                // The label title is a single space and the label width is the string "6", so the
                // renderer gets a near-empty caption.
                hash[CMS.Ui.DataDriven.Render.ADefaultRenderer.LABEL_TITLE] = " ";
                hash[CMS.Ui.DataDriven.Render.ADefaultRenderer.LABEL_WIDTH] = "6";
                hash[CMS.Ui.DataDriven.Render.ADefaultRenderer.INFO_OBJECT] = (ds.Tag as IDataDrivenTag).Info;
                hash[CMS.Ui.DataDriven.Render.ADefaultRenderer.INFO_ATTRIBUTE_MODEL] = (ds.Tag as DataDrivenTag).AttributeModel;
                renderer.Initialise(hash);

                renderer.Label =(ds.Tag as DataDrivenTag).AttributeModel.Name;
                renderer.MaxValue = (ds.Tag as DataDrivenTag).AttributeSqlSize;
                // dataDrivenEditValue keeps the starting attribute value alongside the renderer,
                // which is set to the same value.
                renderer.Value = dataDrivenEditValue = (ds.Tag as DataDrivenTag).AttributeValue;
                renderer.ValueChanged += OnDataDrivenRendererValueChanged;
                RepositoryItemPopupContainerEdit repository = new RepositoryItemPopupContainerEdit();
                repository.QueryResultValue += OnDataDrivenRepositoryEditQueryResultValue;
                repository.QueryPopUp += OnDataDrivenRepositoryEditQueryPopUp;
                // Clicking outside does not close this popup; Ctrl+T closes it, and the OK and
                // Cancel buttons below take the place of the popup's own close button.
                repository.CloseOnOuterMouseClick = false;
                repository.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Shortcut.CtrlT);
                PopupContainerControl popupControl = new PopupContainerControl();
                repository.PopupControl = popupControl;
                repository.ShowPopupCloseButton = false;
                popupControl.Controls.Add(renderer as Control);
                // The OK button is kept in a field and starts disabled. Its Tag, like the Cancel
                // button's, points to the popup so the click handlers can reach it.
                dataDrivenEditAcceptButton = new Button();
                dataDrivenEditAcceptButton.Text = "OK";
                dataDrivenEditAcceptButton.Size = new Size(50, 23);
                // Both buttons sit 4 pixels below the renderer, aligned to the right of the value
                // column. With VisibleWidth 300, OK is at x = 300 - 15 - 105 = 180 and ends at
                // 230, and Cancel is at x = 300 - 15 - 50 = 235, leaving a 5-pixel gap between
                // them.
                dataDrivenEditAcceptButton.Location = new Point(valueColumn.VisibleWidth - 15 - (dataDrivenEditAcceptButton.Width * 2 + 5), (renderer as Control).Height + 4);
                dataDrivenEditAcceptButton.AutoSize = false;
                dataDrivenEditAcceptButton.Enabled = false;
                dataDrivenEditAcceptButton.Tag = popupControl;
                Button dataDrivenEditCancelButton = new Button();
                dataDrivenEditCancelButton.Text = "Cancel";
                dataDrivenEditCancelButton.Size = new Size(50, 23);
                dataDrivenEditCancelButton.AutoSize = false;
                dataDrivenEditCancelButton.Location = new Point(valueColumn.VisibleWidth - 15 - dataDrivenEditCancelButton.Width, (renderer as Control).Height + 4);
                dataDrivenEditCancelButton.Tag = popupControl;
                popupControl.Controls.Add(dataDrivenEditCancelButton);
                popupControl.Controls.Add(dataDrivenEditAcceptButton);
                dataDrivenEditAcceptButton.Click += OnDataDrivenEditSaveClicked;
                dataDrivenEditCancelButton.Click += OnDataDrivenEditCancelClicked;
                (renderer as Control).Dock = DockStyle.None ;
                (renderer as Control).Size = new Size(valueColumn.VisibleWidth - 10, (renderer as Control).Height);
                // The renderer is undocked and resized to the column width minus 10, keeping its
                // own height, so the button layout above stays valid.
                return repository;
            }
            return repositoryItemValueMemoEdit;
        }

        /// <summary>
        /// Builds a popup with a multiline text box that starts with ds.Value. A drop-down of
        /// options, headed by an empty entry, is added only when options is non-null and non-empty.
        /// Options are added as given, duplicates included.
        /// </summary>
        private RepositoryItem CreateRedirectedRepositoryItem(TagDataSource ds, List<string> options)
        {
            RepositoryItemPopupContainerEdit repository = new RepositoryItemPopupContainerEdit();
            repository.QueryResultValue += OnRepositoryTextEditWithOptionsQueryResultValue;
            repository.QueryPopUp += OnPopupContainerEditQueryPopUp;
            PopupContainerControl popupControl = new PopupContainerControl();
            repository.CloseOnOuterMouseClick = false;
            repository.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Shortcut.CtrlT);
            Panel main = new Panel();
            main.Size = new Size(100, 83);
            main.Dock = DockStyle.Fill;

            Panel textPanel = new Panel();
            textPanel.Size = new Size(100, 50);
            textPanel.Dock = DockStyle.Fill;

            Panel comboPanel = new Panel();
            comboPanel.Dock = DockStyle.Top;
            comboPanel.Size = new Size(100, 31);

            // The fill panel is added before the top-docked combo panel. WinForms lays out docked
            // controls in reverse order of addition, so the text area takes only the space below
            // the combo row.
            main.Controls.Add(textPanel);
            main.Controls.Add(comboPanel);

            // choicewhenvalueTextbox is a field that each build replaces. AcceptsReturn lets Enter
            // insert a newline, and OnTextBoxKeyDown uses Ctrl+Enter to close the popup.
            choicewhenvalueTextbox = new TextBox();
            choicewhenvalueTextbox.Dock = DockStyle.Fill;
            choicewhenvalueTextbox.KeyDown += OnTextBoxKeyDown;
            choicewhenvalueTextbox.Multiline = true;
            choicewhenvalueTextbox.AcceptsReturn = true;
            choicewhenvalueTextbox.AcceptsTab = true;
            choicewhenvalueTextbox.Tag = popupControl;
            choicewhenvalueTextbox.Text = ds.Value;
            textPanel.Controls.Add(choicewhenvalueTextbox);
            popupControl.Controls.Add(main);

            if (options != null && options.Count != 0)
            {
                ComboBox comboBox = new ComboBox();
                comboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                comboBox.Location = new Point(4, 4);
                comboBox.Size = new Size(92, 23);
                comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                comboBox.SelectedIndexChanged += OnComboTextSelected;
                // The combo's Tag is the text box, so OnComboTextSelected can copy the chosen
                // option into it and reach the popup through the text box's Tag.
                comboBox.Tag = choicewhenvalueTextbox;
                comboPanel.Controls.Add(comboBox);

                // The leading empty entry lets the user choose to clear the text.
                comboBox.Items.Add(string.Empty);
                foreach (string option in options)
                {
                    comboBox.Items.Add(option);
                }
            }
            repository.PopupControl = popupControl;
            repository.ShowPopupCloseButton = false;
            return repository;
        }

        /// <summary>
        /// Same layout as CreateRedirectedRepositoryItem, but the options come from
        /// choicewhenvalues by tag name and the combo is always shown. The indexer throws
        /// KeyNotFoundException when the tag name has no entry.
        /// </summary>
        private RepositoryItem CreateRepositoryItemTextEditWithOptions(TagDataSource ds)
        {
            List<string> choicewhenvalue = choicewhenvalues[ds.Tag.Name];
            RepositoryItemPopupContainerEdit repository = new RepositoryItemPopupContainerEdit();
            repository.QueryResultValue += OnRepositoryTextEditWithOptionsQueryResultValue;
            repository.QueryPopUp += OnPopupContainerEditQueryPopUp;
            PopupContainerControl popupControl = new PopupContainerControl();
            repository.CloseOnOuterMouseClick = false;
            repository.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Shortcut.CtrlT);
            Panel main = new Panel();
            main.Size = new Size(100, 83);
            main.Dock = DockStyle.Fill;
              
            Panel textPanel = new Panel();
            textPanel.Size = new Size(100, 50);
            textPanel.Dock = DockStyle.Fill;

            Panel comboPanel = new Panel();
            comboPanel.Dock = DockStyle.Top;
            comboPanel.Size = new Size(100, 31);

            main.Controls.Add(textPanel);
            main.Controls.Add(comboPanel);

            choicewhenvalueTextbox = new TextBox();
            choicewhenvalueTextbox.Dock = DockStyle.Fill;
            choicewhenvalueTextbox.KeyDown += OnTextBoxKeyDown;
            choicewhenvalueTextbox.Multiline = true;
            choicewhenvalueTextbox.AcceptsReturn = true;
            choicewhenvalueTextbox.AcceptsTab = true;
            choicewhenvalueTextbox.Tag = popupControl;
            choicewhenvalueTextbox.Text = ds.Value;
            textPanel.Controls.Add(choicewhenvalueTextbox);

            ComboBox comboBox = new ComboBox();
            comboBox.Anchor = AnchorStyles.Top| AnchorStyles.Left| AnchorStyles.Right;
            comboBox.Location = new Point(4, 4);
            comboBox.Size = new Size(92, 23);
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.SelectedIndexChanged += OnComboTextSelected;
            comboBox.Tag = choicewhenvalueTextbox;
            comboPanel.Controls.Add(comboBox);

            comboBox.Items.Add(string.Empty);
            popupControl.Controls.Add(main);
            // Items.Contains skips repeated values, and also skips an empty value, since the empty
            // entry is already in the list.
            foreach (string value in choicewhenvalue)
            { if (!comboBox.Items.Contains(value))
                {
                    comboBox.Items.Add(value);
                }
            }
            repository.PopupControl = popupControl;
            repository.ShowPopupCloseButton = false;
            return repository;
        }

        /// <summary>
        /// Shows one checkbox row per key of datasource.TextReplacementObjects. Each row is
        /// labelled with the info's name, carries its TextReplacementObject in Tag, and starts
        /// checked when the info is in datasource.Selected. That selection is also stored in the
        /// infos field.
        /// </summary>
        private RepositoryItem CreateRepositoryItemCheckedListViewEdit(CollectionTagDataSource datasource)
        {
                infos = datasource.Selected;
                RepositoryItemPopupContainerEdit repository = new RepositoryItemPopupContainerEdit();
                repository.QueryResultValue += OnRepositoryCheckedListViewEditQueryResultValue;
                repository.QueryPopUp += OnPopupContainerEditQueryPopUp;
                PopupContainerControl popupControl = new PopupContainerControl();
                repository.CloseOnOuterMouseClick = false;
                repository.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Shortcut.CtrlT);
                Panel main = new Panel();
                main.Size = new Size(100, 83);
                main.Dock = DockStyle.Fill;

                Panel listPanel = new Panel();
                listPanel.Size = new Size(100, 50);
                listPanel.Dock = DockStyle.Fill;
                main.Controls.Add(listPanel);

                foreachCheckedlistView = new ListView();
                foreachCheckedlistView.View = View.Details;
                ColumnHeader header = new ColumnHeader();
                header.Text = "Name";
                // A width of -2 makes the WinForms column fit its header, and the last column
                // stretches to fill the remaining width.
                header.Width = -2;
                foreachCheckedlistView.Columns.Add(header);
                foreachCheckedlistView.Dock = DockStyle.Fill;
                foreachCheckedlistView.CheckBoxes = true;
                foreachCheckedlistView.Tag = popupControl;
                listPanel.Controls.Add(foreachCheckedlistView);
                popupControl.Controls.Add(main);
                foreach (InfoLite info in datasource.TextReplacementObjects.Keys)
                {
                    ListViewItem item = foreachCheckedlistView.Items.Add(new ListViewItem(info.name));
                    item.Tag = datasource.TextReplacementObjects[info];
                    item.Checked = datasource.Selected.Contains(info);
                }
                repository.PopupControl = popupControl;
                repository.ShowPopupCloseButton = false;
                return repository;
            }

        /// <summary>
        /// Copies the chosen entry into the linked text box, puts the caret at the end, and then
        /// closes the popup with ClosePopup, which keeps the edited value. Choosing the empty entry
        /// therefore clears the text and closes the popup.
        /// </summary>
        private void OnComboTextSelected(object sender, EventArgs e)
        {
            ComboBox box = sender as ComboBox;
            if (box == null)
                return;

            TextBox tag = box.Tag as TextBox;
            if (tag == null)
                return;

            tag.Text = box.Text;

            tag.Focus();
            tag.SelectionStart = tag.Text.Length;

            // The popup is reached through the text box's Tag. When that Tag is not a popup, the
            // text is still updated but the popup stays open.
            PopupContainerControl popupControl = (sender as ComboBox).Tag as TextBox == null ? null : ((sender as ComboBox).Tag as TextBox).Tag as PopupContainerControl;
            if (popupControl == null)
                return;

            popupControl.OwnerEdit.ClosePopup();
        }

        /// <summary>
        /// Escape cancels the popup and discards the edit, and Ctrl+Enter closes it and keeps the
        /// edit. A plain Enter is not handled here, so it reaches the multiline text box as a
        /// newline.
        /// </summary>
        private void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            PopupContainerControl popupControl = (sender as TextBox).Tag as PopupContainerControl;
            if (popupControl == null)
                return;
            if (e.KeyCode == Keys.Escape)
                popupControl.OwnerEdit.CancelPopup();
            else if (e.KeyCode == Keys.Return && e.Control)
                popupControl.OwnerEdit.ClosePopup();
        }

        /// <summary>
        /// Depth-first search that returns the first node whose TagDataSource holds this exact tag
        /// instance, compared by reference, or null.
        /// </summary>
        private TreeListNode GetNode(ITag tag, TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                if (node.Tag != null && node.Tag is TagDataSource && (node.Tag as TagDataSource).Tag == tag)
                    return node;
                if (node.HasChildren)
                {
                    TreeListNode child = GetNode(tag, node.Nodes);
                    if (child != null)
                        return child;
                }
            }
            return null;
        }

        /// <summary>
        /// Collects every node in the whole tree whose tag has the given profile.
        /// </summary>
        private List<TreeListNode> GetTreeListNodesByProfile(TagProfile profile)
        {
            return GetTreeListNodesByProfile(profile, treeList.Nodes);
        }

        /// <summary>
        /// Each matching node is added before its descendants, so parents come ahead of children in
        /// the result.
        /// </summary>
        private List<TreeListNode> GetTreeListNodesByProfile(TagProfile profile, TreeListNodes nodes)
        {
            List<TreeListNode> ret = new List<TreeListNode>();
            foreach (TreeListNode node in nodes)
            {
                if (node.Tag is TagDataSource && (node.Tag as TagDataSource).Tag.Profile == profile)
                    ret.Add(node);
                if (node.HasChildren)
                    ret.AddRange(GetTreeListNodesByProfile(profile, node.Nodes));
            }
            return ret;
        }

        /// <summary>
        /// Finds the first data source in the whole tree with the given profile and a
        /// case-insensitive name match, for example "Title" matches "TITLE".
        /// </summary>
        private TagDataSource GetFirstTagDataSourceByName(string name, TagProfile profile)
        {
            return GetFirstTagDataSourceByName(name, profile, treeList.Nodes);
        }

        /// <summary>
        /// Depth-first, so a match inside an earlier sibling's subtree wins over a later sibling.
        /// </summary>
        private TagDataSource GetFirstTagDataSourceByName(string name, TagProfile profile, TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                if (node.Tag is TagDataSource && (node.Tag as TagDataSource).Tag.Profile == profile && string.Compare((node.Tag as TagDataSource).Tag.Name, name, true) == 0)
                    return node.Tag as TagDataSource;
                if (node.HasChildren)
                {
                    TagDataSource child = GetFirstTagDataSourceByName(name, profile, node.Nodes);
                    if (child != null)
                        return child;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as GetFirstTagDataSourceByName, but returns the node instead of its data
        /// source.
        /// </summary>
        private TreeListNode GetFirstNodeByName(string name, TagProfile profile)
        {
            return GetFirstNodeByName(name, profile, treeList.Nodes);
        }

        private TreeListNode GetFirstNodeByName(string name, TagProfile profile, TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                if (node.Tag is TagDataSource && (node.Tag as TagDataSource).Tag.Profile == profile && string.Compare((node.Tag as TagDataSource).Tag.Name, name, true) == 0)
                    return node;
                if (node.HasChildren)
                {
                    TreeListNode child = GetFirstNodeByName(name, profile, node.Nodes);
                    if (child != null)
                        return child;
                }
            }
            return null;
        }

        /// <summary>
        /// Collects the data sources, rather than the nodes, of every node in the tree with the
        /// given profile, in the same order as GetTreeListNodesByProfile.
        /// </summary>
        private List<TagDataSource> GetTagDataSourcesByProfile(TagProfile profile)
        {
            return GetTagDataSourcesByProfile(profile, treeList.Nodes);
        }

        private List<TagDataSource> GetTagDataSourcesByProfile(TagProfile profile, TreeListNodes nodes)
        {
            List<TagDataSource> ret = new List<TagDataSource>();
            foreach (TreeListNode node in nodes)
            {
                if (node.Tag is TagDataSource && (node.Tag as TagDataSource).Tag.Profile == profile)
                    ret.Add(node.Tag as TagDataSource);
                if (node.HasChildren)
                    ret.AddRange(GetTagDataSourcesByProfile(profile, node.Nodes));
            }
            return ret;
        }


        /// <summary>
        /// Searches below parentNode with the recursive flag set to true.
        /// </summary>
        private List<TreeListNode> GetTreeListNodesByProfile(TagProfile profile, TreeListNode parentNode)
        {
            return GetTreeListNodesByProfile(profile, parentNode, true);
        }

        private List<TreeListNode> GetTreeListNodesByProfile(TagProfile profile, TreeListNode parentNode, bool recursive)
        {
            // A null parentNode means the search starts from the tree's root nodes.
            return GetTreeListNodesByProfile(profile, parentNode == null ? treeList.Nodes : parentNode.Nodes, recursive);
        }

        /// <summary>
        /// Unlike the two-argument overload, each node's descendants are added before the node
        /// itself, so children come ahead of their parent in the result.
        /// </summary>
        private List<TreeListNode> GetTreeListNodesByProfile(TagProfile profile, TreeListNodes nodes, bool recursive)
        {
            List<TreeListNode> ret = new List<TreeListNode>();
            foreach (TreeListNode node in nodes)
            {
                ret.AddRange(GetTreeListNodesByProfile(profile, node.Nodes, recursive));

                if (node.Tag is TagDataSource && (node.Tag as TagDataSource).Tag.Profile == profile)
                    ret.Add(node);
            }
            return ret;
        }

        /// <summary>
        /// Collects the tags of every node in the whole tree with the given profile, parents before
        /// children.
        /// </summary>
        private List<ITag> GetTagsByProfile(TagProfile profile)
        {
            return GetTagsByProfile(profile, treeList.Nodes);
        }

        private List<ITag> GetTagsByProfile(TagProfile profile, TreeListNodes nodes)
        {
            List<ITag> ret = new List<ITag>();
            foreach (TreeListNode node in nodes)
            {
                if (node.Tag is TagDataSource && (node.Tag as TagDataSource).Tag.Profile == profile)
                    ret.Add((node.Tag as TagDataSource).Tag);
                if (node.HasChildren)
                    ret.AddRange(GetTagsByProfile(profile, node.Nodes));
            }
            return ret;
        }

        /// <summary>
        /// Walks up from currentNode. When a node holding an InfoLite sits under a foreach or table
        /// TagDataSource whose DataEx is a TableDataEx, the tag list stored for that row's infoId
        /// is returned, and the nearest such ancestor wins. If nothing matches, including when
        /// currentNode is a root, the control-wide Tags list is returned. currentNode must not be
        /// null.
        /// </summary>
        public List<ITag> CurrentTags(TreeListNode currentNode)
        {
            for (; currentNode.ParentNode != null; currentNode = currentNode.ParentNode)
            {
                TagDataSource parent = currentNode.ParentNode.Tag as TagDataSource;
                if ((parent != null) && (currentNode.Tag is InfoLite) && (parent.Tag is ITagEx) && ((parent.Tag as ITagEx).DataEx is TableDataEx ) && ((parent.Tag.Profile == TagProfile.Foreach || parent.Tag.Profile == TagProfile.Table)))
                {
                    InfoLite infoLite = currentNode.Tag as InfoLite;
                    TableDataEx tableTag = ((parent.Tag as ITagEx).DataEx as TableDataEx);
                    if (tableTag.Tags.ContainsKey(infoLite.infoId))
                        return tableTag.Tags[infoLite.infoId];
                }
            }
            return Tags;
        }

        /// <summary>
        /// Like CurrentTags, but the parent must be a CollectionTagDataSource, its profile is not
        /// checked, and the lookup key is the InfoLite object itself rather than its id. Falls back
        /// to the textReplacementObject field.
        /// </summary>
        public TextReplacementObject CurrentTextReplacementObject(TreeListNode currentNode)
        {
            for (; currentNode.ParentNode != null; currentNode = currentNode.ParentNode)
            {
                TagDataSource parent = currentNode.ParentNode.Tag as TagDataSource;
                if ((parent != null) && (currentNode.Tag is InfoLite) && (parent.Tag is ITagEx) && ((parent.Tag as ITagEx).DataEx is TableDataEx) && parent is CollectionTagDataSource )
                {
                    InfoLite infoLite = currentNode.Tag as InfoLite;
                    CollectionTagDataSource thisSource = parent as CollectionTagDataSource;
                    if (thisSource.TextReplacementObjects.ContainsKey(infoLite))
                        return thisSource.TextReplacementObjects[infoLite];
                }
            }
            return textReplacementObject;
        }

        /// <summary>
        /// SavePreferences runs on every call, whether disposing is true or false, and before the
        /// base class disposes the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            SavePreferences();
            base.Dispose(disposing);
        }
    }
}
