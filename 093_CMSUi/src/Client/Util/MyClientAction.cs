namespace CMS.Ui.Client.Util
{
	/// <summary>
	/// Adds a client to, or removes one from, the user's own client list; None picks clients for
	/// neither.
	/// </summary>
	public enum MyClientAction
	{
		Add,
		Remove,
		None
	}
}
