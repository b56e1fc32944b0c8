namespace CMS.Business.Process
	{
	/// <summary>
	/// A component that the other components need: ProcessManagerUtil starts the core components
	/// before the rest.
	/// </summary>
	public interface ICoreComponent : IComponent
		{
		}
	}
