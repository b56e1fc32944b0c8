namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// The matters tab of the client editor: the matter list of the client being edited.
    /// </summary>
    public interface IClientMatterView : IMatterListView
    {
    }
}
