/*
 * Links a security edit view to the object whose access control list it edits. LoadView fills the
 * view with all user roles and the object's list. The view's Save event passes the edited list on
 * to SaveMethod.
 */
using System;
using System.Collections;

using CMS.Business.Security.Shared;
using CMS.Business.DataDriven;
using CMS.Business.Exceptions;
using CMS.Business.Util;

using CMS.Ui.Shared;
using CMS.Ui.User;


namespace CMS.Security.Ui
{
	public class SecurityEditFormController
	{
		public Action<IDDInfoDescriptor, AccessControlList> SaveMethod
		{
			private get;set;
		}
		private ISecurityEditView _view = null;
		private IDDInfoDescriptor _oid = null;
		public SecurityEditFormController(ISecurityEditView view, IDDInfoDescriptor oid  )
		{
			if ( view == null) throw new ArgumentNullException("view");
			if ( oid == null) throw new ArgumentNullException("oid");

			_view = view;
			_oid = oid;
			_view.Save += new Action<AccessControlList>(OnSave);
		}

		private void OnSave(AccessControlList accessControlList)
		{
			try
			{
				if (accessControlList == null)
					return ;

				// When SaveMethod is set, it takes over the save and the view stays open. The view
				// is closed only when no SaveMethod is set.
				if (this.SaveMethod != null)
				{
					SaveMethod(_oid, accessControlList);
					return ;
				}

				_view.CloseView();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		public void LoadView()
		{
			ArrayList roles = IteratorUtil.GetAllAndRelease(UserSessionProxy.Instance.GetAllUserRoles());
			if (roles == null)
				throw new CMSException("Cannot load Security Edit View as user roles are null");

			// Roles must be non-null. The view is cleared first so that contents from an earlier
			// load don't remain.
			_view.Clear();
			_view.LoadRoles(roles);
			_view.LoadAccessControlList(_oid.AccessControlList);
		}
	}
}
