/*
 * Keeps an editable list of tag name/value pairs and tracks, for each item, whether it is
 * Existing, New, Modified or Deleted, so a host can save only the changes. Adds come from the name
 * and value boxes through OnAddButtonClick and AddTag, which first tries UpdateTagIfExists so that
 * a repeated name (case ignored) overwrites the old entry instead of duplicating it. In-place cell
 * edits arrive through OnTagItemTextChanged, and removals go through RemoveTag. _tagList records
 * every item since the last ClearTags, including removed ones, while the list view shows only live
 * items. Most changes raise DirtyEvent, and most control events are re-raised to the host before
 * the control handles them itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Ui.Forms.List;

using CMS.Business;
using CMS.Business.Diary;
using CMS.Tag;

namespace CMS.Ui.Tag.Forms
{
    public partial class TagEditorControl : UserControl
    {
        /// <summary>
        /// Optional; when set, its selected template's ID is stamped on tags created by the Add
        /// button, otherwise -1 is used.
        /// </summary>
        private TagTemplateControl _templateControl = null;
        /// <summary>
        /// Holds every item added since the last ClearTags; removed items stay here with Deleted
        /// status so GetTags(Deleted) can still report them after they leave the list view.
        /// </summary>
        private List<TagListViewItem> _tagList = null;
        /// <summary>
        /// The field target keeps each event's backing delegate out of serialization; the same
        /// applies to every event below.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler DirtyEvent;
        [field: NonSerialized]
        public event EventHandler NameChanged;
        [field: NonSerialized]
        public event EventHandler ValueChanged;
        [field: NonSerialized]
        public event EventHandler AddClicked;
        [field: NonSerialized]
        public event EventHandler RemoveClicked;
        [field: NonSerialized]
        public event EventHandler SelectedTagChanged;
        [field: NonSerialized]
        public event EventHandler TagItemTextChanged;

        public TagEditorControl()
        {
            // InitializeComponent must run first, because CustomInitializeComponent subscribes to
            // the controls it creates.
            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// Creates the tracking list and wires the child controls to this control's handlers; all
        /// inputs start disabled, so a host must enable the name and value boxes before anything
        /// can be added.
        /// </summary>
        private void CustomInitializeComponent()
        {
            _tagList = new List<TagListViewItem>();

            _addButton.Click += new EventHandler(OnAddButtonClick);
            _removeButton.Click += new EventHandler(OnRemoveButtonClick);
            _nameTextBox.TextChanged += new EventHandler(OnNameTextChanged);
            _valueTextBox.TextChanged += new EventHandler(OnValueTextChanged);
            _nvListView.SelectedIndexChanged += new EventHandler(OnSelectedTagChanged);
            _nvListView.CellTextChanged += new EventHandler(OnTagItemTextChanged);
            _nvListView.Scrollable = true;

            EnableNameTextBox(false);
            EnableValueTextBox(false);
            EnableAddButton(false);
            EnableRemoveButton(false);
        }

        #region Public Methods
        /// <summary>
        /// Overwrites the status of every tracked item, removed ones included; setting Existing
        /// makes Dirty false afterwards.
        /// </summary>
        public void SetTagStatus(TagListViewItem.TagItemStatus status)
        {
            foreach (TagListViewItem tagItem in _tagList)
            {
                tagItem.Status = status;
            }
        }

        /// <summary>
        /// Only visits items still shown in the list view. An item whose name and value are both
        /// empty is marked Deleted only if it is Modified and has an ID other than -1; a blank New
        /// item, or one with ID -1, is left as it is.
        /// </summary>
        public void ValidateTags()
        {
            foreach (TagListViewItem tagItem in _nvListView.Items)
            {
                if (string.IsNullOrEmpty((tagItem.Tag as ITag).Name) 
                    && string.IsNullOrEmpty((tagItem.Tag as ITag).Value))
                {
                    if (tagItem.Status == TagListViewItem.TagItemStatus.Modified
                        && (tagItem.Tag as ITag).ID != -1)
                    {
                        tagItem.Status = TagListViewItem.TagItemStatus.Deleted;
                    }
                }
            }
        }

        /// <summary>
        /// Returns every tracked item that is not Deleted, whatever its other status, read from the
        /// ListViewItem Tag copy of the tag.
        /// </summary>
        public List<ITag> ActiveTags
        {
            get
            {
                List<ITag> tags = new List<ITag>();
                foreach (TagListViewItem tagItem in _tagList)
                {
                    if (tagItem.Status == TagListViewItem.TagItemStatus.Deleted)
                    {
                        continue;
                    }

                    tags.Add(tagItem.Tag as ITag);
                }

                return tags;
            }
        }

        /// <summary>
        /// Returns the list of Tags that have the specified status
        /// </summary>
        /// <param name="status"></param>
        /// <returns>List of Tags of the specified status</returns>
        public List<ITag> GetTags(TagListViewItem.TagItemStatus status)
        {
            // Unlike ActiveTags, this matches one exact status; for example, after two adds and
            // the removal of one of them, GetTags(New) returns one tag.
            List<ITag> tags = new List<ITag>();
            foreach (TagListViewItem tagItem in _tagList)
            {
                if (tagItem.Status == status)
                {
                    tags.Add(tagItem.TagItem);
                }
            }

            return tags;
        }

        /// <summary>
        /// A read-only property that indicates if any tags have been added, modified or deleted and need to be saved
        /// </summary>
        public bool Dirty
        {
            // Only Existing counts as clean, so any added, edited or removed item makes this true;
            // an empty list gives false.
            get
            {
                foreach (TagListViewItem tagItem in _tagList)
                {
                    if (tagItem.Status == TagListViewItem.TagItemStatus.New
                        || tagItem.Status == TagListViewItem.TagItemStatus.Modified
                        || tagItem.Status == TagListViewItem.TagItemStatus.Deleted)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Write-only with no getter; leaving it unset is allowed.
        /// </summary>
        public TagTemplateControl TemplateControl
        {
            set
            {
                _templateControl = value;
            }
        }

        public void EnableAddButton(bool enable)
        {
            _addButton.Enabled = enable;
        }

        public void EnableRemoveButton(bool enable)
        {
            _removeButton.Enabled = enable;
        }

        public void EnableNameTextBox(bool enable)
        {
            _nameTextBox.Enabled = enable;
        }

        public void EnableValueTextBox(bool enable)
        {
            _valueTextBox.Enabled = enable;
        }

        public void EnableTagList(bool enable)
        {
            _nvListView.Enabled = enable;
        }

        public string NameText
        {
            get { return _nameTextBox.Text; }
            set { _nameTextBox.Text = value; }
        }

        public string ValueText
        {
            get { return _valueTextBox.Text; }
            set { _valueTextBox.Text = value; }
        }

        /// <summary>
        /// If a live item has a matching name (case ignored), only that item's value and status
        /// change, and the status argument has no effect. Otherwise a new row is shown and tracked,
        /// and DirtyEvent is raised.
        /// </summary>
        public void AddTag(ITag tag, TagListViewItem.TagItemStatus status)
        {

            if (UpdateTagIfExists(tag, tag.Value) == true)
            {
                return;
            }

            TagListViewItem tagItem = new TagListViewItem(tag);
            tagItem.Status = status;

            _nvListView.Items.Add(tagItem);
            _nvListView.AddEditableCell(-1, -1);
            _tagList.Add(tagItem);

            if (DirtyEvent != null)
            {
                DirtyEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Compares names without regard to case, so "Color" updates "color". An Existing item
        /// whose value changes becomes Modified so it is saved; a New item stays New.
        /// </summary>
        public bool UpdateTagIfExists(ITag tag, string newValue)
        {
            foreach (TagListViewItem tagItem in _tagList)
            {
                if (tagItem.Status == TagListViewItem.TagItemStatus.Deleted)
                {
                    continue;
                }

                // Deleted items are skipped above, so a removed name can be added again as a fresh
                // item.
                if (string.Compare(tagItem.TagItem.Name, tag.Name, true) == 0)
                {
                    if (tagItem.Status == TagListViewItem.TagItemStatus.Existing
                        && string.Compare(tagItem.TagItem.Value, newValue, false) != 0)
                    {
                        tagItem.Status = TagListViewItem.TagItemStatus.Modified;
                    }

                    // Both the visible value cell and the tag object are updated, and DirtyEvent
                    // fires even when the value did not change.
                    tagItem.SubItems[1].Text = newValue;
                    tagItem.TagItem.Value = newValue;

                    if(DirtyEvent != null)
                    {
                        DirtyEvent(this, new EventArgs());
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Blanks both cells, marks the item Deleted and takes it out of the list view, but leaves
        /// it in _tagList so the deletion is still reported. A New item removed this way also ends
        /// up Deleted.
        /// </summary>
        private void RemoveTag(TagListViewItem tagItem)
        {
            tagItem.SubItems[0].Text = string.Empty;
            tagItem.SubItems[1].Text = string.Empty;
            tagItem.Status = TagListViewItem.TagItemStatus.Deleted;
            tagItem.Remove();
        }

        /// <summary>
        /// Drops tracking of every item, so removals made before this call are no longer reported
        /// by GetTags or Dirty.
        /// </summary>
        public void ClearTags()
        {
            _tagList.Clear();
            _nvListView.Items.Clear();
            _nvListView.AddEditableCell(-1, -1);
        }

        public TagListViewItem GetSelectedTagItem()
        {
            // The designer sets MultiSelect to false, so at most one item is selected and index 0
            // is that item.
            if (_nvListView.SelectedItems.Count == 0)
            {
                return null;
            }

            return _nvListView.SelectedItems[0] as TagListViewItem;
        }
        #endregion Public Methods


        #region Event Handlers
        private void OnSelectedTagChanged(object sender, EventArgs e)
        {
            // An empty selection returns early and leaves the Remove button in its current state.
            if (_nvListView.SelectedItems.Count == 0)
            {
                return;
            }

            TagListViewItem tagItem = _nvListView.SelectedItems[0] as TagListViewItem;

            bool enableRemove = tagItem != null;
            EnableRemoveButton(enableRemove);

            if (SelectedTagChanged != null)
            {
                SelectedTagChanged(sender, e);
            }
        }

        /// <summary>
        /// This is the callback method for the name text box of the TagEditor control.
        /// </summary>
        private void OnNameTextChanged(object sender, EventArgs e)
        {
            if (NameChanged != null)
            {
                NameChanged(sender, e);
            }

            _addButton.Enabled = (!string.IsNullOrEmpty(_nameTextBox.Text));
            if (!string.IsNullOrEmpty(_nameTextBox.Text))
            {
                _addButton.Enabled = true;

                // Chooses the button caption. A live item with the same name, case ignored, shows
                // "Update" because AddTag will overwrite that item; for example, typing "color"
                // while "Color" is listed gives "Update".
                foreach (TagListViewItem tagItem in _tagList)
                {
                    if (tagItem.Status == TagListViewItem.TagItemStatus.Deleted)
                    {
                        continue;
                    }

                    if (string.Compare(tagItem.TagItem.Name, _nameTextBox.Text, true) == 0)
                    {
                        _addButton.Text = "Update";
                        return;
                    }
                }

                _addButton.Text = "Add";
            }
            else
            {
                _addButton.Enabled = false;
                _addButton.Text = "Add";
            }
        }

        /// <summary>
        /// This is the callback method for the value text box of the TagEditor control.
        /// </summary>
        private void OnValueTextChanged(object sender, EventArgs e)
        {
            if (ValueChanged != null)
            {
                ValueChanged(sender, e);
            }

            // Add follows the name box, so it stays enabled only while a name is present.
            _addButton.Enabled = (!string.IsNullOrEmpty(_nameTextBox.Text));
        }

        /// <summary>
        /// This is the callback method for the remove button of the TagEditor control.
        /// </summary>
        private void OnRemoveButtonClick(object sender, EventArgs e)
        {
            if (RemoveClicked != null)
            {
                RemoveClicked(sender, e);
            }

            // Exceptions during removal are logged, not thrown to the UI; by then the
            // RemoveClicked event above has already been raised.
            try
            {
                TagListViewItem tagItem = GetSelectedTagItem();
                if (tagItem == null)
                {
                    return;
                }

                RemoveTag(tagItem);

                if (DirtyEvent != null)
                {
                    DirtyEvent(this, new EventArgs());
                }
            }
            catch (Exception exception)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(exception);
            }
        }

        /// <summary>
        /// This is the callback method for the add button of the TagEditor control.
        /// </summary>
        private void OnAddButtonClick(object sender, EventArgs e)
        {
            if (AddClicked != null)
            {
                AddClicked(sender, e);
            }

            // Defaults to -1 when no template control is attached or when it has no selected
            // template.
            Int32 templateID = -1;
            if (_templateControl != null && _templateControl.SelectedTemplate != null)
            {
                templateID = _templateControl.SelectedTemplate.ID;
            }

            ITag newTag = new CMS.Tag.Tag(
                string.Empty,
                _nameTextBox.Text,
                _valueTextBox.Text,
                templateID);

            AddTag(newTag, TagListViewItem.TagItemStatus.New);

            // Clearing the boxes fires their TextChanged handlers, which reset the caption to
            // "Add" and leave Add disabled because the name is now empty.
            NameText = string.Empty;
            ValueText = string.Empty;

            EnableAddButton(false);
            if (DirtyEvent != null)
            {
                DirtyEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// This is the callback method for the tag list of the TagEditor control.
        /// </summary>
        private void OnTagItemTextChanged(object sender, EventArgs e)
        {
            if (TagItemTextChanged != null)
            {
                TagItemTextChanged(sender, e);
            }

            // Any other sender returns right after the TagItemTextChanged re-raise, and no
            // DirtyEvent is raised.
            TagListViewItem tagItem = sender as TagListViewItem;
            if (tagItem == null)
            {
                return;
            }

            bool itemModified = false;
            // The comparisons are case-sensitive, so changing only letter case still counts as an
            // edit; the cell text is copied into the tag object.
            if (string.Compare(tagItem.SubItems[0].Text, (tagItem.Tag as ITag).Name, false) != 0)
            {
                itemModified = true;
                (tagItem.Tag as ITag).Name = tagItem.SubItems[0].Text;
            }

            if (string.Compare(tagItem.SubItems[1].Text, (tagItem.Tag as ITag).Value, false) != 0)
            {
                itemModified = true;
                (tagItem.Tag as ITag).Value = tagItem.SubItems[1].Text;
            }

            // A New item stays New, so GetTags(New) still reports it; any other status becomes
            // Modified when a cell really changed. DirtyEvent below is raised even when nothing
            // changed.
            if (itemModified == true && tagItem.Status != TagListViewItem.TagItemStatus.New)
            {
                tagItem.Status = TagListViewItem.TagItemStatus.Modified;
            }

            if (DirtyEvent != null)
            {
                DirtyEvent(this, new EventArgs());
            }
        }
        #endregion
    }
}
