namespace CMS.Ui.Client.MenuItems
{
	/// <summary>
	/// A plugin that provides the client for commands started outside a client node.
	/// </summary>
	public interface IGenericClientProvider : IClientProvider
	{
	}
}
