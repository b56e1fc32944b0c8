/*
 * Singleton holding the application's MDI parent form. Setting Parent also hands the same form to
 * the search singleton, so the two refer to one form as long as both are set through here.
 */
using System.Windows.Forms;

using CMS.Config;
using CMS.Ui.MenuCommands;
using CMS.Ui.Search;
using CMS.Ui.Docking;
using DevExpress.XtraBars;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraTabbedMdi;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Ui.DataDriven;
using DevExpress.XtraNavBar;
using DevExpress.Utils;

namespace CMS.Ui.Desktop
{
	public class MdiParent
	{
        static MdiParent _instance = new MdiParent();

		public static MdiParent Instance
		{
			get
			{
				return _instance;
			}
		}

        private Form _mdiParent = null;
        public Form Parent
        {
            get
            {
                return _mdiParent;
            }
            set
            {
                // Chained assignment: the search singleton's Parent is set to value first, then
                // the local field gets the same value.
                _mdiParent = SearchMdiParent.Instance.Parent = value;
            }
        }

        public MdiParent()
        {
        }
	}
}
