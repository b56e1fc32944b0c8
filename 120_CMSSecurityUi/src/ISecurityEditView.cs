/*
 * Contract for a view that lists roles, shows an access control list and raises Save with the
 * edited list.
 */
using System;
using System.Collections;

using CMS.Business.DataDriven;
using CMS.Business.Security.Shared;
using CMS.Ui.Shared;


namespace CMS.Security.Ui
{
	public interface ISecurityEditView
	{
		void Clear();
		void CloseView();
		void LoadRoles(ArrayList userRoles);
		void LoadAccessControlList(AccessControlList accessControlList);
		event Action<AccessControlList> Save;
	}
}
