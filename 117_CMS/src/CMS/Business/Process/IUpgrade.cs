/*
 * Named upgrade step that runs through a single call to Upgrade.
 */
namespace CMS.Business.Process
	{
	public interface IUpgrade
		{
		string		Name { get; }
		void		Upgrade();
		}
	}
