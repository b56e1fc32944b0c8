using System.Collections.Generic;
using CMS.Ui.Forms;

namespace CMS.Ui
{
    /// <summary>
    /// Supplies a paged list with its columns, its page size, the records of a range and the
    /// commands for selected records.
    /// </summary>
    public interface IPagedListViewController
    {
        int PageSize { get; }

        Dictionary<string, string> GetColumnHeaders();

        PagedListViewCollection GetItems(int from, int to);

        List<ICommand> GetMenuCommands(List<object> selectedItems);
    }
}
