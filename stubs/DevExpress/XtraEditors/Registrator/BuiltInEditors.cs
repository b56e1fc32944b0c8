// Stand-in for DevExpress (DevExpress.XtraEditors.Registrator): the editor kinds known from the start.
using System;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Registrator
{
    internal static class BuiltInEditors
    {
        internal static void Register(EditorClassInfoCollection editors)
        {
            Add(editors, "BaseEdit", typeof(BaseEdit), typeof(RepositoryItem), typeof(BaseEditViewInfo));
            Add(editors, "TextEdit", typeof(TextEdit), typeof(RepositoryItemTextEdit), typeof(TextEditViewInfo));
            Add(editors, "MemoEdit", typeof(MemoEdit), typeof(RepositoryItemMemoEdit), typeof(TextEditViewInfo));
            Add(editors, "MemoExEdit", typeof(MemoExEdit), typeof(RepositoryItemMemoExEdit), typeof(PopupBaseEditViewInfo));
            Add(editors, "ButtonEdit", typeof(ButtonEdit), typeof(RepositoryItemButtonEdit), typeof(ButtonEditViewInfo));
            Add(editors, "PopupBaseEdit", typeof(PopupBaseEdit), typeof(RepositoryItemPopupBase), typeof(PopupBaseEditViewInfo));
            Add(editors, "PopupContainerEdit", typeof(PopupContainerEdit), typeof(RepositoryItemPopupContainerEdit), typeof(PopupContainerEditViewInfo));
            Add(editors, "ComboBoxEdit", typeof(ComboBoxEdit), typeof(RepositoryItemComboBox), typeof(PopupBaseEditViewInfo));
            Add(editors, "ImageComboBoxEdit", typeof(ImageComboBoxEdit), typeof(RepositoryItemImageComboBox), typeof(PopupBaseEditViewInfo));
            Add(editors, "LookUpEditBase", typeof(LookUpEditBase), typeof(RepositoryItemLookUpEditBase), typeof(PopupBaseEditViewInfo));
            Add(editors, "LookUpEdit", typeof(LookUpEdit), typeof(RepositoryItemLookUpEdit), typeof(PopupBaseEditViewInfo));
            Add(editors, "GridLookUpEditBase", typeof(GridLookUpEditBase), typeof(RepositoryItemGridLookUpEditBase), typeof(PopupBaseEditViewInfo));
            Add(editors, "GridLookUpEdit", typeof(GridLookUpEdit), typeof(RepositoryItemGridLookUpEdit), typeof(PopupBaseEditViewInfo));
            Add(editors, "SearchLookUpEdit", typeof(SearchLookUpEdit), typeof(RepositoryItemSearchLookUpEdit), typeof(PopupBaseEditViewInfo));
            Add(editors, "TreeListLookUpEdit", typeof(TreeListLookUpEdit), typeof(RepositoryItemTreeListLookUpEdit), typeof(PopupBaseEditViewInfo));
            Add(editors, "CheckedComboBoxEdit", typeof(CheckedComboBoxEdit), typeof(RepositoryItemCheckedComboBoxEdit), typeof(PopupContainerEditViewInfo));
            Add(editors, "DateEdit", typeof(DateEdit), typeof(RepositoryItemDateEdit), typeof(PopupBaseEditViewInfo));
            Add(editors, "TimeEdit", typeof(TimeEdit), typeof(RepositoryItemTimeEdit), typeof(ButtonEditViewInfo));
            Add(editors, "BaseSpinEdit", typeof(BaseSpinEdit), typeof(RepositoryItemBaseSpinEdit), typeof(ButtonEditViewInfo));
            Add(editors, "SpinEdit", typeof(SpinEdit), typeof(RepositoryItemSpinEdit), typeof(ButtonEditViewInfo));
            Add(editors, "CheckEdit", typeof(CheckEdit), typeof(RepositoryItemCheckEdit), typeof(BaseEditViewInfo));
            Add(editors, "RadioGroup", typeof(RadioGroup), typeof(RepositoryItemRadioGroup), typeof(BaseEditViewInfo));
            Add(editors, "PictureEdit", typeof(PictureEdit), typeof(RepositoryItemPictureEdit), typeof(BaseEditViewInfo));
            // ImageEdit is created as a plain PopupBaseEdit in this stub, unlike DevExpress, where
            // this editor name creates an ImageEdit control.
            Add(editors, "ImageEdit", typeof(PopupBaseEdit), typeof(RepositoryItemImageEdit), typeof(PopupBaseEditViewInfo));
            Add(editors, "HyperLinkEdit", typeof(HyperLinkEdit), typeof(RepositoryItemHyperLinkEdit), typeof(HyperLinkEditViewInfo));
            Add(editors, "ColorEdit", typeof(ColorEdit), typeof(RepositoryItemColorEdit), typeof(PopupBaseEditViewInfo));
            Add(editors, "ColorPickEdit", typeof(ColorPickEdit), typeof(RepositoryItemColorPickEdit), typeof(PopupBaseEditViewInfo));
            Add(editors, "TokenEdit", typeof(TokenEdit), typeof(RepositoryItemTokenEdit), typeof(TokenEditViewInfo));
            Add(editors, "ProgressBarControl", typeof(ProgressBarControl), typeof(RepositoryItemProgressBar), typeof(BaseEditViewInfo));
            // RichTextEdit is created as a MemoEdit in this stub, unlike DevExpress, where the
            // rich text in-place editor is its own control rather than a MemoEdit.
            Add(editors, "RichTextEdit", typeof(MemoEdit), typeof(RepositoryItemRichTextEdit), typeof(BaseEditViewInfo));
        }

        static void Add(EditorClassInfoCollection editors, string name, Type editor, Type properties, Type viewInfo)
        {
            // This stub registers every editor kind with a null painter, unlike DevExpress, which
            // registers each kind with a painter that draws the editor.
            editors.Add(new EditorClassInfo(name, editor, properties, viewInfo, null, true));
        }
    }
}
