/*
 * Contract for a view that lists the IDataDrivenInfo items of a one-to-many relation. It raises
 * events for double-clicks, selection changes, key and mouse input on items, and reordering. It
 * exposes the full and selected item lists, with separate lists for read-only items. Callers add,
 * remove, update and mark items read-only through it, and can ask for sorting, drop support and
 * context menus. Initialize and both preference methods take the same parent model, attribute
 * model and model triple, which places a view within one relation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Ui.DataDriven.Render.MenuCommands;

namespace CMS.Ui.DataDriven.Render
{
    public interface IDataDrivenOneToManyView
    {
        event EventHandler SelectionDoubleClick;
        event EventHandler DoubleClick;
        event EventHandler SelectionChanged;
        event KeyEventHandler ItemKeyDown;
        event MouseEventHandler ItemMouseUp;
        event EventHandler ItemsOrderChanged;

        List<IDataDrivenInfo> Values { get; }

        /// <summary>
        /// Of the value lists, only the selection can also be set.
        /// </summary>
        List<IDataDrivenInfo> SelectedValues { get; set; }
        List<IDataDrivenInfo> ReadOnlyValues { get; }
        List<IDataDrivenInfo> ReadOnlySelectedValues { get; }

        int GetColumnIndex(string name);
        /// <summary>
        /// Maps a column index to the attribute name it shows, which is the reverse direction of
        /// GetColumnIndex.
        /// </summary>
        Dictionary<int, string> AttributeColumnNames { get; }

        IDataDrivenInfo Add(IDataDrivenInfo info);
        void Add(OneToManyCollection collection);
        IDataDrivenInfo Remove(IDataDrivenInfo info);
        void RemoveAll();
        /// <summary>
        /// Replaces currentInfo with newInfo in the view and returns an IDataDrivenInfo to the
        /// caller.
        /// </summary>
        IDataDrivenInfo Update(IDataDrivenInfo currentInfo, IDataDrivenInfo newInfo);

        bool Contains(IDataDrivenInfo info);
        bool IsReadOnly(IDataDrivenInfo info);
        /// <summary>
        /// The read-only state is set per item and queried again through IsReadOnly.
        /// </summary>
        void SetReadOnly(IDataDrivenInfo info, bool readonlyState);

        void ShowContextMenuCommands(List<OneToManyMenuCommandBase> commands, Point point);
        SortOrder Sorting { get; set; }

        bool AllowDrop { get; set; }

        void Initialize(IDataDrivenModel parentModel, IDataDrivenAttributeModel attributeModel, IDataDrivenModel model);
        void Sort();
        Point Location { get; }
        void SavePreferences(IDataDrivenModel parentModel, IDataDrivenAttributeModel attributeModel, IDataDrivenModel model);
        void LoadPreferences(IDataDrivenModel parentModel, IDataDrivenAttributeModel attributeModel, IDataDrivenModel model);
    }
}
