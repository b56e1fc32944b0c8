/*
 * View contract for the tag editor. A controller reads and sets the name and value text, lists or
 * adds tags by status, and asks the form to validate them. It also toggles the add and remove
 * buttons, reports errors, and checks Dirty for unsaved edits.
 */
using System.Collections.Generic;
using CMS.Business.Diary;

namespace CMS.Ui.Tag.Forms
{
    public interface ITagEditorForm
    {
        bool Dirty { get; }
        List<ITag> GetTags(TagListViewItem.TagItemStatus status);
        void ValidateTags();
        void SetTagStatus(TagListViewItem.TagItemStatus status);
        void EnableAddButton(bool enable);
        void EnableRemoveButton(bool enable);
        string NameText { get; set; }
        string ValueText { get; set; }
        void AddTag(ITag tag, TagListViewItem.TagItemStatus status);
        TagListViewItem GetSelectedTagItem();
        void DisplayError(string errorMessage);
    }
}
