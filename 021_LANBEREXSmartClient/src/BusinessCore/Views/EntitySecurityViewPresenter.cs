/*
 * Holds the entity being edited and the user linked to it: the entity comes from the
 * entity-selected event, and the user is written back onto the entity being committed. The view's
 * buttons call NewUser, EditUser, SelectUser and UnlinkUser. Each runs a named action through
 * ActionCatalog with a target object that the action fills in, then updates the held user and
 * refreshes the view. LoadData does nothing until an entity has been selected.
 */
using System;
using System.Collections.Generic;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.ActionTargets;
using LANBEREX.Infrastructure.Security.Constants;
using LANBEREX.SmartClient.Infrastructure.Module;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public class EntitySecurityViewPresenter : BaseBusinessCorePresenter<IEntitySecurityView>
    {
        #region Data Members
        /// <summary>
        /// user can differ from entity.User after UnlinkUser, until the commit handler copies it
        /// across.
        /// </summary>
        FormattedEntity entity;
        User user;

        IList<FormattedUserRole> allUserRoles;
        IList<Role> allRoles;
        #endregion

        #region Operations
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        /// <summary>
        /// This runs on the UI thread and starts from the user already linked to the selected
        /// entity.
        /// </summary>
        [EventSubscription("BusinessCore.EntityEditEntitySelected", ThreadOption = ThreadOption.UserInterface)]
		public void OnEntitySelected(object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<FormattedEntity> e)
		{
			entity = e.Data;
			user = entity.User;
		}

		[EventSubscription("BusinessCore.EntityEditEntityCommitting")]
		public void OnEntityCommitting(object sender, EntityCommittingEventArgs<FormattedEntity> e)
		{
			// EntitySecurityView.Commit returns true, so the held user, which is null after
			// UnlinkUser, replaces the committing entity's user.
			if (View.Commit())
			{
				e.Entity.User = user;
			}
			else
			{
				e.Cancel = true;
			}
		}

        public void LoadData()
		{
			// Before any selection event there is nothing to show, so the view keeps its initial
			// layout.
			if (entity == null)
				return;

			View.UpdateView(entity, entity.User);
		}

		public void NewUser()
		{
			EditSecurityEntityTarget target = new EditSecurityEntityTarget();
			ActionCatalog.Execute("O:Infrastructure.CreateUser", WorkItem, this, target);

			// The action may return a group, which is ignored; only a User result is cast below.
			if (target.Entity is Group)
				return;

			User newUser = (User)target.Entity;

			// A null result means the dialog was cancelled, which leaves the current user as it
			// was.
			if (newUser != null)
			{
				user = newUser;
				entity.User = user;
				View.UpdateView(entity, user);
			}
		}

		public void EditUser()
		{
			if (user == null)
				return;

			EditSecurityEntityTarget target = new EditSecurityEntityTarget()
			{
				Entity = user
			};
			ActionCatalog.Execute("O:Infrastructure.EditSecurityEntity", WorkItem, this, target);

			if (target.Entity is Group)
				return;

			// The held user takes the action's result, but the entity and view are updated only
			// when that result is non-null.
			user = (User)target.Entity;

			if (user != null)
			{
				entity.User = user;
				View.UpdateView(entity, user);
			}
		}

		public void SelectUser()
		{
			SelectSecurityEntityTarget target = new SelectSecurityEntityTarget()
			{
				EntityTypeFilter = SecurityEntityType.User
			};

			ActionCatalog.Execute("O:Infrastructure.SelectSecurityEntity", WorkItem, this, target);

			var selectedUser = target.SelectedEntity;
			// SelectedEntity wraps the chosen item, and its Inner is the User that gets linked.
			if (target.SelectedEntity != null)
			{
				user = (User)target.SelectedEntity.Inner;
				entity.User = user;
				View.UpdateView(entity, (User)selectedUser.Inner);
			}
		}

		public void UnlinkUser()
		{
			// Only the held user is cleared here; the entity keeps its user until
			// OnEntityCommitting writes the null across.
			user = null;
			View.UpdateView(entity, null);
        }
        #endregion
    }
}
