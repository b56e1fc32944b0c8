/*
 * Case profile plugin, keyed by category and instance, giving profile tags and a booklet title.
 */
namespace CMS.Business.Plugin
{
	public interface ICaseProfilePlugin : IPlugin
	{
		string[] Profile{ get; }
		string Category { get; }
		string Instance { get; }
		string BookletTitle { get; }
		string PrecedentRepository { get; }
	}
}
