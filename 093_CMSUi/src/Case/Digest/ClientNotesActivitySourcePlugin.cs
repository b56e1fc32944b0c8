/*
 * Plugin entry for client notes in the activity digest; its one property hands back the
 * ClientNotesActivitySource type rather than an instance.
 */
using System;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.FollowUp;
using CMS.Business.Notification;
using CMS.Business.Plugin;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Case.MenuCommands;
using CMS.Ui.Desktop;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Util;

namespace CMS.Ui.Case.Digest
{
	/// <summary>
	/// Plugin
	/// </summary>
	public class ClientNotesActivitySourcePlugin : IActivitySourcePlugin
	{
		#region Properties

		/// <summary>
		/// Instance to plugin
		/// </summary>
		public Type PluginInstance
		{
			get
			{
				// A Type is returned, not an object, so no source is created here.
				return typeof( ClientNotesActivitySource );
			}
		}

		#endregion
	}
}
