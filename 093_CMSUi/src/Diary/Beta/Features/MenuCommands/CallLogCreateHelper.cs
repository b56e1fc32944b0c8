/*
 * Builds the default recipient list for a new call log: just the logged-on user when the
 * configuration flag is on (it defaults to false), otherwise an empty list.
 */
using System.Collections;

using CMS.Config;
using CMS.Ui.Util;
using CMS.Business.Util;

namespace CMS.Ui.Diary.Beta.Features.MenuCommands
{
	public class CallLogCreateHelper
	{
		public static ArrayList GetDefaultUsers()
		{
			if ( CMSConfigurationSettings.GetConfigBoolean( "cms.calllog.new.recipient.currentuser", false ) )
			{
				return new ArrayList { Authentication.Instance.LoggedOnUser };
			}

			return new ArrayList();
		}
	}
}
