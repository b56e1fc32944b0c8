using CMS.Business.Diary;
using CMS.Business.DataDriven;
using CMS.Ui.Tag.Forms;
using System.ComponentModel;

namespace CMS.Ui.Tag
{
    /// <summary>
    /// Implemented the controller of the Tag module.
    /// </summary>
    public interface ITagController
    {
        /// <summary>
        /// Opens the editor for the tags of the given data-driven item.
        /// </summary>
        void ShowTagEditor(IDataDrivenInfo info);
        void OkButtonClicked(ITagEditorForm form);
        /// <summary>
        /// Setting e.Cancel keeps the form open, for example while there are unsaved changes.
        /// </summary>
        void OnClosing(CancelEventArgs e, ITagEditorForm form);
        void AddTag(ITagEditorForm form, ITag tag);
    }
}
