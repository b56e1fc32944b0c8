namespace CMS.Ui.Forms
{
    /// <summary>
    /// Pages the entries of the log that its view shows, filtered by the view's search text.
    /// </summary>
    public interface IDatabaseLogFormController : IPagedListViewController
    {
        IDatabaseLogView View { get; set; }
    }
}
