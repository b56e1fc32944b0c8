using CMS.Ui.Presentation.Patterns.Views;

namespace CMS.Ui.Presentation.Patterns.Controllers
{
    /// <summary>
    /// Feeds the event-log window's paged list from the log and search text of its view.
    /// </summary>
    public interface IDatabaseLogFormController : IPagedListViewController
    {
        IDatabaseLogView View { get; set; }
    }
}
