// Stand-in for DevExpress (DevExpress.XtraGrid.Localization): the texts the grid shows (menu captions,
// the group panel's hint, the new-item row's text), looked up by id so that code can find menu items.
using System.Collections.Generic;

namespace DevExpress.XtraGrid.Localization
{
    /// <summary>
    /// Only a few of the DevExpress GridStringId values are declared here, so code that names any
    /// other id will not compile against this enum.
    /// </summary>
    public enum GridStringId
    {
        GridGroupPanelText, NewItemRowText, CustomizationCaption,
        MenuColumnSortAscending, MenuColumnSortDescending, MenuColumnClearSorting, MenuColumnGroup, MenuColumnUnGroup,
        MenuColumnGroupBox, MenuColumnShowGroupBox, MenuColumnGroupPanel, MenuColumnRemoveColumn, MenuColumnColumnCustomization,
        MenuColumnBestFit, MenuColumnBestFitAllColumns,
        MenuFooterSum, MenuFooterMin, MenuFooterMax, MenuFooterCount, MenuFooterAverage, MenuFooterNone,
        MenuGroupPanelFullExpand, MenuGroupPanelFullCollapse, MenuGroupPanelClearGrouping
    }

    public class GridLocalizer
    {
        static GridLocalizer active;
        readonly Dictionary<GridStringId, string> texts = new Dictionary<GridStringId, string>
        {
            { GridStringId.GridGroupPanelText, "Drag a column header here to group by that column" },
            { GridStringId.NewItemRowText, "Click here to add a new row" },
            { GridStringId.CustomizationCaption, "Customization" },
            { GridStringId.MenuColumnSortAscending, "Sort Ascending" },
            { GridStringId.MenuColumnSortDescending, "Sort Descending" },
            { GridStringId.MenuColumnClearSorting, "Clear Sorting" },
            { GridStringId.MenuColumnGroup, "Group By This Column" },
            { GridStringId.MenuColumnUnGroup, "UnGroup" },
            { GridStringId.MenuColumnGroupBox, "Hide Group By Box" },
            { GridStringId.MenuColumnShowGroupBox, "Show Group By Box" },
            { GridStringId.MenuColumnGroupPanel, "Group By Box" },
            { GridStringId.MenuColumnRemoveColumn, "Hide This Column" },
            { GridStringId.MenuColumnColumnCustomization, "Column Chooser" },
            { GridStringId.MenuColumnBestFit, "Best Fit" },
            { GridStringId.MenuColumnBestFitAllColumns, "Best Fit (all columns)" },
            { GridStringId.MenuFooterSum, "Sum" },
            { GridStringId.MenuFooterMin, "Min" },
            { GridStringId.MenuFooterMax, "Max" },
            { GridStringId.MenuFooterCount, "Count" },
            { GridStringId.MenuFooterAverage, "Average" },
            { GridStringId.MenuFooterNone, "None" },
            { GridStringId.MenuGroupPanelFullExpand, "Full Expand" },
            { GridStringId.MenuGroupPanelFullCollapse, "Full Collapse" },
            { GridStringId.MenuGroupPanelClearGrouping, "Clear Grouping" },
        };

        /// <summary>The localizer in use; code may replace it with one of its own.</summary>
        public static GridLocalizer Active { get { return active ?? (active = new GridLocalizer()); } set { active = value; } }

        public virtual string GetLocalizedString(GridStringId id)
        {
            string text;
            return texts.TryGetValue(id, out text) ? text : id.ToString();
        }
    }
}
