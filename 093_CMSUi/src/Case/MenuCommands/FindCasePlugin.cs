/*
 * Find plugin that adds the Find Cases menu for a client. It keeps only the client descriptor and
 * builds a new FindCasesMenuCommand each time its menu is read.
 */
using System;

namespace CMS.Ui.Case.MenuCommands
{
	/// <summary>
	/// Summary description for FindCasePlugin.
	/// </summary>
	public class FindCasePlugin : CMS.Ui.Plugin.IFindPlugin, CMS.Business.Plugin.IPlugin
	{
		private CMS.Business.DataDriven.IClientInfoDescriptor clientInfoDes = null;

		public FindCasePlugin()
		{
		}

		#region IFindPlugin Members

		public CMS.Business.DataDriven.IClientInfoDescriptor Client
		{
			set
			{
				this.clientInfoDes = value;
			}
		}

		/// <summary>
		/// The case value is thrown away, in line with SupportsCase returning false.
		/// </summary>
		public CMS.Business.DataDriven.ICaseInfoDescriptor Case
		{
			set
			{
			}
		}

		public bool SupportsCase
		{
			get
			{
				return false;
			}
		}

		#endregion

		#region ICMSMenuPlugin Members

		/// <summary>
		/// Uses the client held at the time of the read, so Client must be set before the menu is
		/// requested.
		/// </summary>
		public CMS.Ui.MenuCommands.CMSMenuCommand Menu
		{
			get
			{
				return new FindCasesMenuCommand(this.clientInfoDes);
			}
		}

		public System.Windows.Forms.ToolStripItemCollection SubMenus
		{
			get
			{
				// Builds another new menu command and returns its child items.
				return this.Menu.MenuCommands;
			}
		}

		#endregion

		#region ICMSPlugin Members

		public Type PluginInstance
		{
			get { return typeof(FindCasePlugin); }
		}

		public string DisplayName => CMS.Business.Domain.DomainManager.Instance.CasePlural;

		#endregion
	}
}
