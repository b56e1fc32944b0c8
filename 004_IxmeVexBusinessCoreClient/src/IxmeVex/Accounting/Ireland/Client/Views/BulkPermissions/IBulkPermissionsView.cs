namespace IxmeVex.Accounting.Ireland.Client.Views.BulkPermissions
{
    /// <summary>
    /// The bulk permissions screen as its presenter (BulkPermissionsViewPresenter) knows it; the presenter calls
    /// nothing on it, the view reads the presenter.
    /// </summary>
    public interface IBulkPermissionsView
    {
    }
}
