namespace IxmeVex.BusinessCore.Client.Views
{
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.CompositeUI.Utility;
    using LANBEREX.WebService.ServiceContracts;
    using LANBEREX.SmartClient.BusinessCore.Views;
    using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
    using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;

    [SmartPart]
    public class IntegratedEntitySecurityView : EntitySecurityView
    {
        #region Protected Methods

        /// <summary>
        /// event fired when the user link is clicked
        /// </summary>
        protected override void OnSelectUser()
        {
            // The user is captured before the base link runs so it can be restored if either the
            // link or the save throws.
            LANBEREX.Infrastructure.Domain.User originalUser = Entity.User;
            try
            {
                // The base class changes Entity.User, and the change is saved at once rather than
                // waiting for the whole record to be saved.
                base.OnSelectUser();

                // Save new security info
                BusinessCoreService.SaveEntity(new EntityUpdateAggregate
                    {
                        Entity = Entity.Inner,
                    });
            }
            catch
            {
                // Revert the entity.
                Entity.User = originalUser;
                ((IEntitySecurityView)this).UpdateView(Entity, Entity.User);

                // The exception is rethrown after the revert so the caller still sees the failure.
                throw;
            }
        }

        /// <summary>
        /// event fired when the user unlink is clicked
        /// </summary>
        protected override void OnUnlinkUser()
        {
            // The linked user is kept so an unlink can be undone if the immediate save fails.
            LANBEREX.Infrastructure.Domain.User originalUser = Entity.User;
            try
            {
                base.OnUnlinkUser();

                // Save new security info
                BusinessCoreService.SaveEntity(new EntityUpdateAggregate
                    {
                        Entity = Entity.Inner,
                    });
            }
            catch
            {
                // Revert the entity.
                Entity.User = originalUser;
                ((IEntitySecurityView)this).UpdateView(Entity, Entity.User);

                // After reverting the view to the original user, the error is passed on unchanged.
                throw;
            }
        }

        #endregion


        #region Service Properties

        /// <summary>
        /// we also need a reference to a businesscore service
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService
        {
            get;
            set;
        }

        #endregion
    }
}
