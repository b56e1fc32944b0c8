namespace CMS.Ui.Forms
{
    /// <summary>
    /// The event-log window as its controller reads it: the chosen log and the search text.
    /// </summary>
    public interface IDatabaseLogView
    {
        string SelectedLogName { get; }

        string SearchText { get; }
    }
}
