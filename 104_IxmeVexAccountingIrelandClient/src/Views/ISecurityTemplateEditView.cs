namespace IxmeVex.Accounting.Ireland.Client.Views
{
    /// <summary>
    /// View contract for editing a security template. Its presenter keeps the attributes the template is
    /// built from and asks nothing of the view.
    /// </summary>
    public interface ISecurityTemplateEditView
    {
    }
}
