/*
 * Holds one shared Form reference, set and read by callers, through a single eagerly created
 * instance.
 */
using System.Windows.Forms;

namespace CMS.Ui.Search
{
	public class SearchMdiParent
	{
		private static SearchMdiParent _instance = new SearchMdiParent();

		private Form _mdiParent = null;

		public static SearchMdiParent Instance
		{
			get{return _instance;}
		}

		public Form Parent
		{
			get{return _mdiParent;}
			set{_mdiParent = value;}
		}
	}
}
