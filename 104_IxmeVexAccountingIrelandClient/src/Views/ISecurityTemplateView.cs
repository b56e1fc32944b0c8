namespace IxmeVex.Accounting.Ireland.Client.Views
{
    /// <summary>
    /// View contract for the security templates list. Its presenter reads the templates from the profile
    /// service and asks nothing of the view.
    /// </summary>
    public interface ISecurityTemplateView
    {
    }
}
