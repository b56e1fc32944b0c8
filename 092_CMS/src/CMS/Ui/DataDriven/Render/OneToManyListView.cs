/*
 * Wraps a drag-and-drop reorderable list view in a user control that shows one side of a
 * one-to-many relationship. Initialize builds columns from a model's summary attributes, recursing
 * into contact and joined models, then applies a saved column layout; Add then fills rows with
 * OneToManyListViewItem entries. Update, Remove, Contains and the read-only helpers all scan the
 * items and match each Tag with Equals. Column width and reorder changes set a dirty flag that
 * SavePreferences checks before it writes the layout under a key built from parent, group,
 * attribute and model names. A nested list class watches window messages to pop up a menu of
 * per-column visibility toggles that AddColumn creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using log4net;

using CMS.Business.DataDriven;
using CMS.Ui.Controls;
using CMS.Ui.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.DataDriven.Render.MenuCommands;
using CMS.Business.Util;
using CMS.Ui.Preference;

namespace CMS.Ui.DataDriven.Render
{
    /// <summary>
    /// Outer control that the data-driven forms talk to through IDataDrivenOneToManyView; it owns
    /// the inner list and re-raises its events with itself as sender.
    /// </summary>
    public class OneToManyListView : UserControl, IDataDrivenOneToManyView
    {
        /// <summary>
        /// Inner list that adds a right-click menu of column visibility commands, shown only when
        /// the window message sequence leaves contextMenuSet at 2 and the cursor lies within the
        /// total width of the columns.
        /// </summary>
        private class MyListView : DragAndDropRowReorderListView
        {
            /// <summary>
            /// Small message counter: WM_PARENTNOTIFY sets it to 1 and each WM_MOUSEACTIVATE adds
            /// one, so the column menu appears when exactly one activation follows a parent notify.
            /// It starts at -1, so no column menu can show before one of those messages arrives.
            /// </summary>
            public int contextMenuSet = -1;
            /// <summary>
            /// One visibility command per column, filled by AddColumn; each command's Tag is its
            /// ColumnHeader, which OnColumnWidthChanged and OnColumnVisibleClicked use to find the
            /// pairing.
            /// </summary>
            public List<CMSMenuCommand> columnMenuCommands = new List<CMSMenuCommand>();
            protected override void WndProc(ref Message m)
            {
                // The base handler runs first, so the counter and the popup react after the list
                // has processed the message itself.
                base.WndProc(ref m);

                switch (m.Msg)
                {
                    case 0x0210: //from WM_PARENTNOTIFY
                    {
                        contextMenuSet = 1;
                        break;
                    }
                    case 0x0021: //from WM_MOUSEACTIVATE
                    {
                        ++contextMenuSet;

                        break;
                    }
                    case 0x007B: // from WM_CONTEXTMENU
                    {
                        // Any other counter value lets WM_CONTEXTMENU pass with no column menu.
                        if (contextMenuSet == 2)
                        {
                            int x = 0;
                            int columnCount = 0;
                            // Converts the screen cursor to list client coordinates so the result
                            // can be compared with summed column widths.
                            Point point = this.PointToClient(Cursor.Position);
                            // Adds widths in Columns collection order until the next column would
                            // pass the cursor. With widths 100 and 80, x=150 stops at columnCount
                            // 1 and shows the menu; x=200 runs to columnCount 2, which equals
                            // Count, so nothing is shown.
                            for (columnCount = 0; (columnCount < Columns.Count)
                                                    && ((Columns[columnCount].Width + x) < point.X);
                                columnCount++)
                                x = x + this.Columns[columnCount].Width;
 
                            if (columnCount < this.Columns.Count)
                            {
                                OnPopup(Cursor.Position);
                            } 
                            break;
                        }
                        break;
                    }
                    default:
                        break;
                }
            }
            /// <summary>
            /// Builds a fresh PopupMenu on each call and shows it at the given screen point, owned
            /// by this list.
            /// </summary>
            public void OnPopup(Point trackPoint)
            {
                PopupMenu popupContextMenu = new PopupMenu();

                popupContextMenu.MenuCommands.AddRange(columnMenuCommands.ToArray());

                popupContextMenu.TrackPopup(this, trackPoint);
            }
        }
        /// <summary>
        /// Created in InitializeComponents and used by every member below, so the constructor must
        /// run before any of them.
        /// </summary>
        MyListView listView2 = null;
        /// <summary>
        /// Set when a column is resized or reordered and cleared after a save, so SavePreferences
        /// writes only when the layout has changed since the last save.
        /// </summary>
        bool preferencesChanged = false;

        #region IDataDrivenOneToManyView Implementation
        /// <summary>
        /// Exposes the inner list's message counter so callers can reset it, as
        /// ShowContextMenuCommands does.
        /// </summary>
        public int ContextMenuSet
        {
            get { return listView2.contextMenuSet; }
            set { listView2.contextMenuSet = value; }
        }

        /// <summary>
        /// Explicit interface member that reports this control's own Location, not the inner
        /// list's.
        /// </summary>
        Point IDataDrivenOneToManyView.Location
        {
            get { return this.Location; }
        }
        #endregion IDataDrivenOneToManyView Implementation

        /// <summary>
        /// On Selection double click event
        /// </summary>
        [field: NonSerialized]
        public event EventHandler SelectionDoubleClick;
        /// <summary>
        /// On Selection changed event
        /// </summary>
        [field: NonSerialized]
        public event EventHandler SelectionChanged;
        /// <summary>
        /// On Items order changed event
        /// </summary>
        [field: NonSerialized]
        public event EventHandler ItemsOrderChanged;
        /// <summary>
        /// On double click on empty space event
        /// </summary>
        [field: NonSerialized]
        public new event EventHandler DoubleClick;
        /// <summary>
        /// On Item mouse up event
        /// </summary>
        [field: NonSerialized]
        public event MouseEventHandler ItemMouseUp;
        /// <summary>
        /// On Item key down event
        /// </summary>
        [field: NonSerialized]
        public event KeyEventHandler ItemKeyDown;
        
        /// <summary>
        /// Returns the currently selected items
        /// </summary>
        public List<IDataDrivenInfo> SelectedValues
        {
            get
            {
                // Builds a new list on each read; items whose Tag is not an IDataDrivenInfo are
                // skipped, and an empty selection gives an empty list.
                List<IDataDrivenInfo> data = new List<IDataDrivenInfo>();
                foreach (ListViewItem item in listView2.SelectedItems)
                {
                    if (item.Tag is IDataDrivenInfo)
                    {
                        data.Add(item.Tag as IDataDrivenInfo);
                    }
                }
                return data;
            }
            set
            {
                // Clears first, so passing an empty list deselects everything.
                listView2.SelectedItems.Clear();

                foreach (IDataDrivenInfo val in value)
                {
                    // For each wanted value only the first item whose Tag is equal is selected;
                    // values with no matching item are ignored.
                    foreach (ListViewItem item in listView2.Items)
                    {
                        if (item.Tag is IDataDrivenInfo && item.Tag.Equals(val))
                        {
                            item.Selected = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns all items
        /// </summary>
        public List<IDataDrivenInfo> Values
        {
            get
            {
                // Returns the tags in the list's current row order, which reflects any sort or
                // drag reorder.
                List<IDataDrivenInfo> data = new List<IDataDrivenInfo>();
                foreach(ListViewItem item in listView2.Items)
                {
                    if (item.Tag is IDataDrivenInfo)
                    {
                        data.Add(item.Tag as IDataDrivenInfo);
                    }
                }
                return data;
            }
        }

        
        /// <summary>
        /// Returns the currently selected items which are readonly
        /// </summary>
        public List<IDataDrivenInfo> ReadOnlySelectedValues
        {
            get
            {
                List<IDataDrivenInfo> data = new List<IDataDrivenInfo>();
                // Same filter as SelectedValues with the item's ReadOnly flag added.
                foreach (OneToManyListViewItem item in listView2.SelectedItems)
                {
                    if (item.Tag is IDataDrivenInfo && item.ReadOnly)
                    {
                        data.Add(item.Tag as IDataDrivenInfo);
                    }
                }
                return data;
            }
        }

        /// <summary>
        /// Returns the items that are setup as readonly
        /// </summary>
        public List<IDataDrivenInfo> ReadOnlyValues
        {
            get
            {
                List<IDataDrivenInfo> data = new List<IDataDrivenInfo>();
                // Scans every row, not just the selection, and keeps tags whose item is flagged
                // read only through SetReadOnly or the item itself.
                foreach (OneToManyListViewItem item in listView2.Items)
                {
                    if (item.Tag is IDataDrivenInfo && item.ReadOnly)
                    {
                        data.Add(item.Tag as IDataDrivenInfo);
                    }
                }
                return data;
            }
        }

        /// <summary>
        /// Returns the display position of a column matching by either the attribute name or 
        /// the title attribute specified in the control attributes
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public int GetColumnIndex(string name)
        {
            // Columns are checked in collection order, and each one is tested first on its
            // attribute Name and then on its label.title, ignoring case; the first header matching
            // either one wins.
            foreach (ColumnHeader header in listView2.Columns)
            {
                if (header.Tag is IDataDrivenAttributeModel)
                {
                    IDataDrivenAttributeModel model = header.Tag as IDataDrivenAttributeModel;
                    // Stays empty when the control has no label.title, so that comparison only
                    // matches an empty name.
                    string title = string.Empty;
                    if(model.UiControl != null &&
                        model.UiControl.Attributes.ContainsKey("label.title"))
                    {
                        title = model.UiControl.Attributes["label.title"] as string;
                    }
                    if (string.Compare(model.Name, name, true) == 0)
                    {
                        // DisplayIndex is returned, so after the user drags columns the result is
                        // the on-screen position, not the collection index.
                        return header.DisplayIndex;
                    }
                    else if (string.Compare(title, name, true) == 0)
                    {
                        return header.DisplayIndex;
                    }
                }
            }
            // -1 means no column came from an attribute with that name or title.
            return -1;
        }

        /// <summary>
        /// Returns the columns and names which are exposed.
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, string> AttributeColumnNames
        {
            get
            {
                Dictionary<int, string> attributes = new Dictionary<int, string>();
                foreach (ColumnHeader header in listView2.Columns)
                {
                    if (header.Tag is IDataDrivenAttributeModel)
                    {
                        // Keyed by on-screen position; only headers built by AddColumn carry an
                        // attribute model in their Tag.
                        attributes[header.DisplayIndex] = (header.Tag as IDataDrivenAttributeModel).Name;
                    }
                }
                return attributes;
            }
        }

        /// <summary>
        /// Items sorting fashion
        /// </summary>
        public SortOrder Sorting
        {
            get { return listView2.Sorting; }
            set { listView2.Sorting = value; }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public OneToManyListView()
        {
            InitializeComponents();
        }

        #region Initialize
        private void InitializeComponents()
        { 
            // Layout is suspended while the inner list is configured and resumed once at the end.
            this.SuspendLayout();
            listView2 = new MyListView();
            listView2.Dock = DockStyle.Fill;
            listView2.View = View.Details;
            this.Controls.Add(listView2);

            // Width and reorder handlers feed preferencesChanged; the others forward selection,
            // order and double click events to this control's subscribers.
            listView2.ColumnWidthChanged += new ColumnWidthChangedEventHandler(OnColumnWidthChanged);
            listView2.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
            listView2.OrderChanged += new System.EventHandler(OnOrderChanged);
            listView2.DoubleClick += new EventHandler(OnDoubleClick);

            this.listView2.FullRowSelect = true;
            this.listView2.HideSelection = false;
            this.listView2.Location = new System.Drawing.Point(0, 0);
            this.listView2.MultiSelect = true;
            this.listView2.Name = "listView2";
            // Allowing column reorder is what makes OnColumnReordered fire and mark the layout as
            // changed.
            this.listView2.AllowColumnReorder = true;
            this.listView2.SmallImageList = null;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.ColumnReordered += new ColumnReorderedEventHandler(OnColumnReordered);
            this.listView2.ColumnWidthChanged += new ColumnWidthChangedEventHandler(OnColumnWidthChanged);
            // MouseDown is hooked separately to detect double clicks over empty space, handled by
            // OnMouseDown below.
            this.listView2.MouseDown += new MouseEventHandler(OnMouseDown);

            this.listView2.MouseUp += new MouseEventHandler(OnItemMouseUp);
            this.listView2.KeyDown += new KeyEventHandler(OnItemKeyDown);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void OnItemMouseUp(object sender, MouseEventArgs e)
        {
             // Re-raises with this control as sender, so subscribers never see the inner list.
             if (ItemMouseUp != null) ItemMouseUp(this, e);
        }

        private void OnItemKeyDown(object sender, KeyEventArgs e)
        {
            if (ItemKeyDown != null) ItemKeyDown(this, e);
        }

        // DOUBLE CLICK FIX:
        // Raise double click when empty space double clicked
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Raised only when nothing is selected at the second press, and passes the inner list
            // as sender, unlike the other forwarders which pass this.
            if ((DoubleClick != null) && (e.Clicks == 2) && (SelectedValues.Count == 0))
                DoubleClick(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Load preferences for this list
        /// </summary>
        /// <param name="parentModel"></param>
        /// <param name="attributeModel"></param>
        /// <param name="model"></param>
        public void LoadPreferences(IDataDrivenModel parentModel,
                IDataDrivenAttributeModel attributeModel, IDataDrivenModel model)
        {
            // Any missing model contributes the literal "empty" to the key, so a null parent still
            // yields a usable four-part key.
            string attributeGroup = attributeModel == null ? "empty" : attributeModel.AttributeGroup;
            string parentModelName = parentModel == null ? "empty" : parentModel.ModelName;
            string attributeModelName = attributeModel == null ? "empty" : attributeModel.Name;
            string modelModelName = model == null ? "empty" : model.ModelName;
            // The group name from the parent's first group containing this attribute overrides the
            // attribute's own AttributeGroup.
            if(parentModel != null)
            {
                foreach (DataDrivenAttributeGroup g in parentModel.Groups)
                {
                    if (g.DDAttributes.Contains(attributeModel))
                    {
                        attributeGroup = g.Name;
                        break;
                    }
                }
            }

            // For example, parent Company, group Main, attribute Employees and model Person give
            // "Company_Main_Employees_Person".
            string specificPrefix = string.Format("{0}_{1}_{2}_{3}", parentModelName, 
                                                attributeGroup, attributeModelName, modelModelName);
            string specificKeyValue = APreferenceListView.PREFERENCE_LIST + specificPrefix;
            // Reads under the list preference prefix only to check whether this specific layout
            // was ever stored.
            Dictionary<string, object> specificDictionary = PreferenceController.Instance.ReadPreferences(specificKeyValue);
            // With nothing stored for the specific key, the layout falls back to the one saved
            // under the bare model name, e.g. "Person", shared by every list of that model.
            listView2.LoadPreferences(specificDictionary.Count == 0 ? modelModelName : specificPrefix);
        }

        /// <summary>
        /// Save preferences for this list
        /// </summary>
        /// <param name="parentModel"></param>
        /// <param name="attributeModel"></param>
        /// <param name="model"></param>
        public void SavePreferences(IDataDrivenModel parentModel,
                IDataDrivenAttributeModel attributeModel, IDataDrivenModel model)
        {
            // Does nothing when no column was resized or reordered since the last save.
            if (preferencesChanged)
            {
                // The key is built the same way as in LoadPreferences, so a saved layout is found
                // again on the next load.
                string attributeGroup = attributeModel == null ? "empty" : attributeModel.AttributeGroup;
                string parentModelName = parentModel == null ? "empty" : parentModel.ModelName;
                string attributeModelName = attributeModel == null ? "empty" : attributeModel.Name;
                string modelModelName = model == null ? "empty" : model.ModelName;
                if (parentModel != null)
                {
                    foreach (DataDrivenAttributeGroup g in parentModel.Groups)
                    {
                        if (g.DDAttributes.Contains(attributeModel))
                        {
                            attributeGroup = g.Name;
                            break;
                        }
                    }
                }

                string prefix = string.Format("{0}_{1}_{2}_{3}", parentModelName, 
                                                    attributeGroup, attributeModelName, modelModelName);
                // Always writes under the specific four-part key, never the bare model name, so
                // the shared fallback layout is not written from here.
                listView2.SavePreferences(prefix);
                preferencesChanged = false;
            }
        }

        /// <summary>
        /// Initializes and sets up the view with the specified info
        /// </summary>
        /// <param name="parentModel"></param>
        /// <param name="attributeModel"></param>
        /// <param name="model"></param>
        public void Initialize(IDataDrivenModel parentModel,
                IDataDrivenAttributeModel attributeModel, IDataDrivenModel model)
        {
            // Columns are rebuilt from the model, then preferences are applied so saved widths and
            // order land on the new headers.
            listView2.Columns.Clear();
            InitializeColumns(model);
            LoadPreferences(parentModel, attributeModel, model);
            // A lone column is stretched to the control width after preferences load, overriding
            // any saved width for it.
            if (listView2.Columns.Count == 1)
            {
                listView2.Columns[0].Width = this.Width;
            }
        }

        /// <summary>
        /// Adds a new item to the list view with the provided info as the tag
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public IDataDrivenInfo Add(IDataDrivenInfo info)
        {
            // The item is added to the list before its Info is assigned.
            OneToManyListViewItem item = new OneToManyListViewItem(this);
            listView2.Items.Add(item);
            item.Info = info as IDataDrivenOneToManyInfo;
            // Returns the argument unchanged, even when it is not an IDataDrivenOneToManyInfo and
            // the item receives null.
            return info;
        }

        /// <summary>
        /// Adds a new list of info to the list view
        /// </summary>
        /// <param name="collection"></param>
        public void Add(OneToManyCollection collection)
        {
            try
            {
                // Redraw stays suspended while the list is cleared and refilled; the finally block
                // resumes it even if an Add throws.
                listView2.BeginUpdate();
                listView2.Items.Clear();
                // Replaces the whole contents; the collection is cast to
                // List<IDataDrivenOneToManyInfo> before iterating.
                foreach (IDataDrivenInfo info in (List<IDataDrivenOneToManyInfo>)collection)
                {
                    Add(info);
                }
            }
            finally
            {
                listView2.EndUpdate();
            }
        }

        /// <summary>
        /// Updates the list view with the new info
        /// </summary>
        /// <param name="currentInfo"></param>
        /// <param name="newInfo"></param>
        /// <returns></returns>
        public IDataDrivenInfo Update(IDataDrivenInfo currentInfo, IDataDrivenInfo newInfo)
        {
            // Only the first item equal to currentInfo is updated; returning null tells the caller
            // no row matched.
            foreach (OneToManyListViewItem item in listView2.Items)
            {
                if (item != null &&
                    (item.Tag is IDataDrivenInfo) &&
                    item.Tag.Equals(currentInfo))
                {
                    item.Info = newInfo as IDataDrivenOneToManyInfo;
                    return newInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// Removes the specified info from the list view
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public IDataDrivenInfo Remove(IDataDrivenInfo info)
        {
            // Stops at the first equal item, so duplicates beyond it stay in the list.
            OneToManyListViewItem found = null;
            foreach (OneToManyListViewItem item in listView2.Items)
            {
                if (item != null &&
                    (item.Tag is IDataDrivenInfo) &&
                    (item.Tag as IDataDrivenInfo).Equals(info))
                {
                    found = item;
                    break;
                }
            }
            if (found != null)
            {
                found.Remove();
            }
            // Returns the removed item's own tag, which is equal to the argument but may be a
            // different instance.
            return found == null ? null : (found.Tag as IDataDrivenInfo);
        }

        /// <summary>
        /// Clears all info from the list view
        /// </summary>
        public void RemoveAll()
        {
            listView2.Items.Clear();
        }

        /// <summary>
        /// Sorts the list according to the sorting order specified
        /// </summary>
        public void Sort()
        {
            // Sorting uses the list's Sorting order; BeginUpdate and EndUpdate keep it to a single
            // repaint.
            try
            {
                listView2.BeginUpdate();
                listView2.Sort();
            }
            finally
            {
                listView2.EndUpdate();
            }
        }

        /// <summary>
        /// Returns if the list contains an instance of this type
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool Contains(IDataDrivenInfo info)
        {
            // Equality comes from the tag's Equals, not reference identity.
            foreach (OneToManyListViewItem item in listView2.Items)
            {
                if (item != null &&
                    (item.Tag is IDataDrivenInfo) &&
                    (item.Tag as IDataDrivenInfo).Equals(info))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Returns if the item is in readonly mode
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool IsReadOnly(IDataDrivenInfo info)
        {
            // A value that is not in the list also reports false, the same as a writable item.
            foreach (OneToManyListViewItem item in listView2.Items)
            {
                if (item != null &&
                    (item.Tag is IDataDrivenInfo) &&
                    (item.Tag as IDataDrivenInfo).Equals(info))
                {
                    return item.ReadOnly;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the state of the list item
        /// </summary>
        /// <param name="info"></param>
        /// <param name="readonlyState"></param>
        public void SetReadOnly(IDataDrivenInfo info, bool readonlyState)
        {
            // Flags only the first equal item; a value not in the list is silently ignored.
            foreach (OneToManyListViewItem item in listView2.Items)
            {
                if (item != null &&
                    (item.Tag is IDataDrivenInfo) &&
                    (item.Tag as IDataDrivenInfo).Equals(info))
                {
                    item.ReadOnly = readonlyState;
                    break;
                }
            }
        }

        /// <summary>
        /// Shows the context menu
        /// </summary>
        /// <param name="commands"></param>
        /// <param name="point"></param>
        public void ShowContextMenuCommands(List<OneToManyMenuCommandBase> commands, System.Drawing.Point point)
        {
            //  Create a menu system.
            PopupMenu popup = new PopupMenu();
            //  Add all of our menu commands to the popup menu.
            popup.MenuCommands.AddRange(commands.ToArray());

            // Puts the counter in the same state as WM_PARENTNOTIFY, so the column menu can appear
            // again only after one more WM_MOUSEACTIVATE.
            ContextMenuSet = 1;
            //  Track the popup menu (there are many overloads of this function, that let you
            //  choose the owner, the x/y or the control and the alignment).
            popup.TrackPopup(this, PointToScreen(point));
        }
        #endregion Initialize

        #region Event Handling
        //Selection Double Click

        private void OnDoubleClick(object sender, EventArgs e)
        {
            // Forwards the inner list's DoubleClick as a selection double click, with this control
            // as sender.
            if (SelectionDoubleClick != null)
            {
                SelectionDoubleClick(this, e);
            }
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Fires for each change of the inner list's selected index, with this control as
            // sender.
            if(SelectionChanged != null)
            {
                SelectionChanged(this, e);
            }
        }

        private void OnOrderChanged(object sender, EventArgs e)
        {
            // Relays the inner list's OrderChanged so callers learn when rows were dragged into a
            // new order.
            if(ItemsOrderChanged != null)
            {
                ItemsOrderChanged(this, e);
            }
        }

        private void OnColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            // Width 0 means the column is hidden, so the visibility command's check mark follows
            // the new width.
            ColumnHeader header = listView2.Columns[e.ColumnIndex];

            foreach (CMSMenuCommand menuItem in listView2.columnMenuCommands)
            {
                if (menuItem.Tag == header)
                {
                    menuItem.Checked = (header.Width != 0);
                }
            }
            // Any width change, including one from the visibility toggle, marks the layout for
            // saving.
            preferencesChanged = true;
        }

        private void OnColumnReordered(object sender, ColumnReorderedEventArgs e)
        {
            preferencesChanged = true;
        }
        #endregion//Event Handling

        #region Columns
        /// <summary>
        /// Walks the model's attributes in order and may recurse into other models, so columns from
        /// contact or joined models appear at the position of the attribute that refers to them.
        /// </summary>
        private void InitializeColumns(IDataDrivenModel model)
        {
            // With no model, the error is logged and no columns are added.
            if (model == null)
            {
                CMSLogger.Logger.Error("One To Many relationships not set up with a value model");
            }
            else
            {
                foreach (IDataDrivenAttributeModel attributeInfo in model.AttributeModels)
                {
                    //Custom handling for contacts
                    string showContacts = attributeInfo.Attributes.GetString(
                                OneToManyConstants.SUMMARY_DISPLAY_CONTACT);
                    // A contact flag compared to "True" ignoring case expands into the contact
                    // model's columns, and the flagging attribute gets no column of its own.
                    if (string.Compare(showContacts, Boolean.TrueString, true) == 0)
                    {
                        IDataDrivenModel contactModel = DDMdlCache.Instance.GetModel(
                                                    KnownDataDrivenEntities.CONTACT);
                        if (contactModel != null)
                        {
                            InitializeColumns(contactModel);
                        }
                        continue;
                    }
                    
                    string followJoin = attributeInfo.Attributes.GetString(
                                OneToManyConstants.SUMMARY_DISPLAY_ENTITY);
                    // The entity flag needs both a true value and a model name in the control
                    // attributes; when the model cannot be found, the attribute is skipped and no
                    // column is added.
                    if (string.Compare(followJoin, Boolean.TrueString, true) == 0 &&
                        attributeInfo.UiControl != null &&
                        attributeInfo.UiControl.Attributes.ContainsKey(OneToManyConstants.MODEL))
                    {
                        IDataDrivenModel joinModel = 
                            DDMdlCache.Instance.GetModel(Convert.ToString(
                                attributeInfo.UiControl.Attributes[OneToManyConstants.MODEL]));
                        if (joinModel != null)
                        {
                            InitializeColumns(joinModel);
                        }
                        continue;
                    }

                    // Only attributes marked for summary display become columns; a failing
                    // AddColumn is logged and the remaining attributes still load.
                    if (EntityUtil.IsSummaryDisplay(attributeInfo))
                    {
                        try
                        {
                            AddColumn(attributeInfo);
                        }
                        catch (Exception e)
                        {
                            CMSLogger.Logger.Error(e);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Adds a new column to the list view
        /// </summary>
        /// <param name="attributeModel"></param>
        public void AddColumn(IDataDrivenAttributeModel attributeModel)
        {
            // Attributes without a UI control class name get no column.
            if (attributeModel == null ||
                attributeModel.UiControl == null ||
                string.IsNullOrEmpty(attributeModel.UiControl.ClassName))
            {
                return;
            }

            string title = EntityUtil.GetNameOrTitle(attributeModel);

            // Titles are compared ignoring case, so when joined models share a title only the
            // first column is kept.
            foreach (ColumnHeader column in listView2.Columns)
            {
                if (string.Compare(column.Text, title, true) == 0)
                {
                    return;
                }
            }
 
            ColumnHeader header = new ColumnHeader();
            header.Name = attributeModel.Name;
            header.Text = title;

            // "left", "right" and "middle" map to Left, Right and Center; any other value falls
            // back to Left, and with no alignment attribute the header default is kept.
            if (attributeModel.UiControl != null && attributeModel.UiControl.Attributes.ContainsKey(ADefaultRenderer.ALIGNMENT))
            {
                string align = attributeModel.UiControl.Attributes[ADefaultRenderer.ALIGNMENT].ToString();
                if (string.Compare(align, "left", true) == 0)
                {
                    header.TextAlign = HorizontalAlignment.Left;
                }
                else if (string.Compare(align, "right", true) == 0)
                {
                    header.TextAlign = HorizontalAlignment.Right;
                }
                else if (string.Compare(align, "middle", true) == 0)
                {
                    header.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
                }
                else
                {
                    header.TextAlign = HorizontalAlignment.Left;
                }
            }

            // Without a columnwidth attribute the width is -2, which the ListView treats as
            // auto-size to fit the header text.
            header.Width = attributeModel.UiControl.Attributes.ContainsKey("columnwidth") ?
                header.Width = Convert.ToInt32(attributeModel.UiControl.Attributes["columnwidth"])
                : (-2);

            // The Tag links the header back to its attribute so GetColumnIndex and
            // AttributeColumnNames can resolve it.
            header.Tag = attributeModel;

            // The menu text is the attribute name, not the displayed title, and every new column
            // starts checked as visible.
            CMSMenuCommand columnVisibilityMenu = new CMSMenuCommand(header.Name);
            columnVisibilityMenu.Click += new EventHandler(OnColumnVisibleClicked);
            columnVisibilityMenu.Tag = header;
            columnVisibilityMenu.Checked = true;
            listView2.columnMenuCommands.Add(columnVisibilityMenu);

            listView2.Columns.Add(header);
        }

        private void OnColumnVisibleClicked(object sender, EventArgs e)
        {
            // With a single column only a hidden one is restored, so the last column can never be
            // hidden.
            if (listView2.Columns.Count == 1)
            {
                if (listView2.Columns[0].Width == 0)
                {
                    listView2.Columns[0].Width = -1;
                }
                return;
            }

            //Default Behavior
            CMSMenuCommand menuItem = sender as CMSMenuCommand;
            if (menuItem == null)
            {
                return;
            }

            ColumnHeader header = menuItem.Tag as ColumnHeader;

            if (header == null)
            {
                return;
            }

            // Toggles between hidden (0) and -1, which the ListView treats as auto-size to the
            // longest item, then updates the check mark to match.
            header.Width = header.Width == 0 ? -1 : 0;
            menuItem.Checked = header.Width != 0;
        }
        #endregion Columns
    }
}
