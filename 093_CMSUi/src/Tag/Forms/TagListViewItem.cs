/*
 * A list row that shows a tag's name and value as its two columns and carries the tag together
 * with its edit status.
 */
using System.Windows.Forms;

using CMS.Business.Diary;

namespace CMS.Ui.Tag.Forms
{
    public class TagListViewItem : ListViewItem
    {
        public enum TagItemStatus
        {
            Existing = 0,   // tag exists in CMS database
            New,            // tag is new
            Modified,       // tag has been modified
            Deleted         // tag will be deleted
        }

        private ITag _tag = null;
        /// <summary>
        /// New rows start as Existing unless a status is assigned.
        /// </summary>
        private TagItemStatus _status = TagItemStatus.Existing;

        public TagListViewItem(ITag tag)
            :
                base(new string[]{
                tag.Name,
                tag.Value})
        {
            // The tag is kept both in the ListViewItem Tag property and in _tag; TagEditorControl
            // reads through either.
            this.Tag = tag;
            _tag = tag;
        }

        public ITag TagItem
        {
            get { return _tag; }
        }

        public TagItemStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }
    }
}
