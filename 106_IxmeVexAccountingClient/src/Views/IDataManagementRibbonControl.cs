namespace IxmeVex.Accounting.Client.Views
{
    /// <summary>
    /// The view contract of the Management page's "Data Management" group (DataManagementRibbonControl): its buttons
    /// open the logical or permanent matter deletion screen.
    /// </summary>
    public interface IDataManagementRibbonControl
    {
    }
}
