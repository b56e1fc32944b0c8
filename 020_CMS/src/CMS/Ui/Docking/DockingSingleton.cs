using DevExpress.XtraBars.Docking;
using System.Windows.Forms;

namespace CMS.Ui.Docking
{
	/// <summary>
	/// Singleton thats used for holding common up the dockingManager amongst different
	/// forms that need to access it.
	/// </summary>
	public class DockingSingleton
	{
		public static DockingSingleton Instance
		{
			get
			{
				return instance;	
			}
		}

		/// <summary>
		/// Null until Initialise is called. Each call replaces it with a new DockManager bound to
		/// the given control.
		/// </summary>
		private DockManager dockingManager = null;
		public DockManager DockManagerInstance
		{
			get
			{
				return dockingManager;
			}
		}

		private DockingSingleton()
		{
		}
		
		public void Initialise(ContainerControl control)
		{
			dockingManager = new DockManager();
			dockingManager.Form = control;
		}

		private static DockingSingleton instance = new DockingSingleton();
	}
}
