/*
 * Holds the application's MDI parent form as a replaceable singleton. The default instance, built
 * when the type is first used, creates its own MDI container form with a tabbed MDI manager.
 * CreateInstance swaps in an instance bound to a caller's form instead. Both record the form in
 * the shared MdiParent singleton, which the MdiParent property reads and writes, so the form is
 * kept there and not here. The options properties only store what callers assign.
 */
using System;
using System.Windows.Forms;
using System.Collections;

using CMS.Config;
using CMS.Ui.MenuCommands;
using CMS.Ui.Search;
using CMS.Ui.Docking;
using DevExpress.XtraBars;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraTab;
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
	public class DesktopMdiParent
	{
        static DesktopMdiParent instance = new DesktopMdiParent();

		public Form MdiParent
		{
			get
			{
                return CMS.Ui.Desktop.MdiParent.Instance.Parent;
			}
			set
			{
                CMS.Ui.Desktop.MdiParent.Instance.Parent = value;
			}
		}

		protected DesktopMdiParent()

		{
            // On the default path a new form is made an MDI container and given a tabbed manager
            // that shows a close button on every tab header.
            Form mdiForm = new Form();
            mdiForm.IsMdiContainer = true;

            XtraTabbedMdiManager mgr = new XtraTabbedMdiManager();
            mgr.ClosePageButtonShowMode = ClosePageButtonShowMode.InAllTabPageHeaders;
            mgr.MdiParent = mdiForm;

            CMS.Ui.Desktop.MdiParent.Instance.Parent = mdiForm;
            // Only this constructor creates the options bar item; an instance from CreateInstance
            // returns null from OptionsMenuItem until one is assigned.
            optionMenuItem = new BarSubItem();
		}

        protected DesktopMdiParent(Form mdiParent)
        {
            CMS.Ui.Desktop.MdiParent.Instance.Parent = mdiParent;

            XtraTabbedMdiManager mgr = new XtraTabbedMdiManager();
            mgr.ClosePageButtonShowMode = ClosePageButtonShowMode.InAllTabPageHeaders;
            mgr.MdiParent = mdiParent;
        }

		private string optionsMenuType = String.Empty;
		public String OptionsMenuType
		{
			get
			{
				return optionsMenuType;
			}
			set
			{
				optionsMenuType = value;
			}
		}

        private BarSubItem optionMenuItem = null;
		public BarSubItem OptionsMenuItem
		{
			get
			{
				return optionMenuItem;
			}
			set
			{
				optionMenuItem = value;
			}
        }

		public void ClearOptions()
		{
		}

		public void SetOptions(String type, CMSMenuCommand[] menuCommands)
		{
        }

        public void SetOptions(String type, System.Collections.ArrayList menuCommands)
        {
        }

		private IOptionsUserControl optionsUserControl = null;
		public IOptionsUserControl OptionsControl
		{
			get
			{
				return optionsUserControl;
			}
			set
			{
				optionsUserControl = value;
			}
        }

        /// <summary>Adds a menu command to the options control.</summary>
        private void OnMenuCommandAdd(int index, Object value)
        {
            // OptionsControl must be set first; the index argument is not passed on.
            optionsUserControl.Add(value);
        }

        /// <summary>Will clear all controls from the interface backing.</summary>
        private void OnMenuCommandsClear()
        {
            optionsUserControl.Clear();
        }

        /// <summary>Creates the singleton bound to the given MDI parent form.</summary>
        /// <returns>An instance of the singleton.</returns>
        public static DesktopMdiParent CreateInstance(Form mdiParent)
        {
            // Replaces the static instance; code holding the earlier instance keeps it, but the
            // shared MdiParent form now points at mdiParent.
            instance = new DesktopMdiParent(mdiParent);
            return instance;
        }

		public static DesktopMdiParent Instance
		{
			get 
			{
				return instance;
			}
		}
	}
}
