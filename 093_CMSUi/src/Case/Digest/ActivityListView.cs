/*
 * A list view set up with five columns (description, category, date, follow-up and user) whose
 * positions ActivityListViewItem relies on when it fills its cells. It sorts newest first on the
 * date column through a custom comparer and allows multi-select. ResizeColumns fits column widths
 * to the current rows, and Contains reports whether a follow-up already has a row.
 */
namespace CMS.Ui.Case.Digest
{
    using System.Windows.Forms;

    using CMS.Ui.Forms;
    using CMS.Ui.Images;
    using CMS.Ui.Util;

    using CMS.Business.Util;
    using CMS.Business.FollowUp;

	public class ActivityListView : BaseListView
    {
        #region Constructor

        public ActivityListView()
        {
            // Create item list column headers
            ColumnHeader description = new ColumnHeader();
            description.Text = "Description";
            description.Name = "description";

            ColumnHeader category = new ColumnHeader();
            category.Text = "Category";
            category.Name = "category";

            ColumnHeader date = new ColumnHeader();
            date.Text = "Date";
            date.Name = "date";

            ColumnHeader followUp = new ColumnHeader();
            followUp.Text = "Follow Up";
            followUp.Name = "followUp";

            ColumnHeader user = new ColumnHeader();
            user.Text = "User";
            user.Name = "user";

            // This order fixes the cell indexes used by ActivityListViewItem and the column
            // indexes used in ResizeColumns.
            Columns.AddRange(new ColumnHeader[] { description, category, date, followUp, user });

            // Sorting
            SortOrder = SortOrder.Descending;
            Dock = DockStyle.Fill;

            FullRowSelect = true;
            HideSelection = false;
            GridLines = true;

            // Multi-Select
            MultiSelect = true;

            // This is to use the icon index
            SmallImageList = CMSImageList.Instance.Icons;

            // Set sorting
            CustomListItemComparer = new CustomItemSorter();

            // Default sorting
            InitialSortedColumn = 2/*DATE*/;
        }

        #endregion

        #region Methods

        public void ResizeColumns()
        {
            // With no rows, sizing to content would shrink columns to nothing, so header widths
            // are used instead.
            if (Items.Count == 0)
            {
                AutoResizeColumn(1/*CATEGORY*/, ColumnHeaderAutoResizeStyle.HeaderSize);
                AutoResizeColumn(2/*DATE*/, ColumnHeaderAutoResizeStyle.HeaderSize);
                AutoResizeColumn(3/*FOLLOWUP*/, ColumnHeaderAutoResizeStyle.HeaderSize);
                AutoResizeColumn(4/*USER*/, ColumnHeaderAutoResizeStyle.HeaderSize);

                // A width of -2 asks WinForms to size the description column automatically rather
                // than to a fixed pixel count.
                Columns[0/*DESCRIPTION*/].Width = -2; 
            }
            else
            {
                // Covers columns 1 to 3 only, so the user column is not resized here; each gets
                // the wider of content and header, e.g. content 120 px and header 70 px leave 120
                // px.
                for (int i = 1; i < Columns.Count - 1; ++i)
                {
                    AutoResizeColumn(i, ColumnHeaderAutoResizeStyle.ColumnContent);
                    int colOneExpanded = Columns[i].Width;
                    AutoResizeColumn(i, ColumnHeaderAutoResizeStyle.HeaderSize);
                    if (colOneExpanded > Columns[i].Width)
                    {
                        Columns[i].Width = colOneExpanded;
                    }
                }

                Columns[0/*DESCRIPTION*/].Width = -2; 
            }

        }

        public bool Contains(IFollowUpInfo followUpInfo)
        {
            // Linear scan in which each row's own source decides the match; every item must be an
            // ActivityListViewItem or the foreach cast throws.
            foreach (ActivityListViewItem item in Items)
            {
                if (item.Activity.Source.Matches(item.Activity.Info, followUpInfo))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion  Methods        
    }
}
