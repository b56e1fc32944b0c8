/*
 * Lists three highlight states with fixed values: selected 0, unselected 1, deactivated 2.
 */
using System.Windows.Forms;

using CMS.Business.FollowUp;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Config;
using CMS.Business.DataDriven;

namespace CMS.Ui.Case.Digest
{
	public enum HightlightTypes
	{
		Selected = 0,
		Unselected = 1,
		Deactivated = 2
	}
}
