using CMS.Business.Plugin;

namespace CMS.Data.Plugin
{
	/// <summary>
	/// Plugin that reports a category and an instance as strings.
	/// </summary>
	public interface ICaseDataSessionPlugin: IPlugin
	{
		string Category{get;}
		string Instance{get;}
	}//End of ICaseDataSessionPlugin
}//End of namespace
