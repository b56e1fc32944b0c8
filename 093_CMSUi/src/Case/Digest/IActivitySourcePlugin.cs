using CMS.Business.Plugin;

namespace CMS.Ui.Case.Digest
{
	/// <summary>
	/// A plugin that names an activity source type; ActivityManager creates one source of each.
	/// </summary>
	public interface IActivitySourcePlugin : IPlugin
	{
	}
}
