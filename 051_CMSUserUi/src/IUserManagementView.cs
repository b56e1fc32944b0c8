/*
 * Top-level view that exposes both sub-views. The controller switches sub-views on TabSelected and
 * toggles the dirty indicator.
 */
using System;

namespace CMS.User.Ui
{
	public interface IUserManagementView
	{
		void LoadView();
		void MarkDirty(bool isDirty);
        void LoadSubView(String subViewName);

        event Action<String> TabSelected;

        IUserToRoleView UserToRoleView { get; }
        IRoleToFeatureView RoleToFeatureView { get; }
	}
}
