using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Constants;
using LANBEREX.Infrastructure.Interface.EventArgs;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library.Threading;
using System.ComponentModel;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain.Exceptions;
using LANBEREX.SmartClient.Infrastructure.Interface;
using IxmeVex.Jalravel.Interface.Services;

namespace IxmeVex.BusinessCore.Client.Views
{
    public class IntegratedEntityEditViewPresenter : SmartClientPresenter<IIntegratedEntityEditView>
    {
        #region Private Fields

        private FormattedEntity entity;

        #endregion


        #region Event Handlers

        /// <summary>
        /// Used to close this view
        /// </summary>
        public void OnViewClose()
        {
            // The close query is fired with Cancel preset to true, but its result is never read;
            // the view closes regardless of what subscribers set.
            CancelEventArgs cancelArgs = new CancelEventArgs(true);//make sure the parent form hasn't changed
            WorkItem.EventTopics["BusinessCore.EmployeeEditQueryClose"].Fire(this, cancelArgs, WorkItem, PublicationScope.Descendants);
            CloseView();
        }

        #endregion


        #region Business Methods

        /// <summary>
        /// creates a new entity
        /// </summary>
        /// <returns>newly created entity</returns>
        public FormattedEntity CreateEntity()
        {
            if (entity == null)
            {
                LANBEREX.Infrastructure.Domain.Entity innerEntity = new LANBEREX.Infrastructure.Domain.Entity();
                innerEntity.EntityTypeID = EntityTypes.Employee;

                entity = new FormattedEntity(innerEntity);
                NotifyEntitySelected();//only notify event if the new argument, this other pass up original entity so we don't want to reflect that it was "selected" until the new entry is saved
            }
            else
            {
                // Copying an existing record clones its inner entity and zeroes the ID, so saving
                // the copy creates a new record rather than overwriting the one it came from.
                entity = new FormattedEntity(entity.Inner.Clone());
                entity.EntityID = 0;
                NotifyEntitySelected();//only notify event if the new argument, this other pass up original entity so we don't want to reflect that it was "selected" until the new entry is saved
            }

            View.UpdateData(entity);
            return entity;
        }

        /// <summary>
        /// used to load a specific entity into this view
        /// </summary>
        /// <param name="oeEntityId">id of the entity in the document system</param>
        public void LoadEntity(int oeEntityId)
        {
            ExecuteAsync(es =>
                {
                    // The document-system ID is mapped to this system's entity ID first; a null
                    // result means the record has not been linked yet.
                    long? entityId = IntegrationService.GetEvlaLinID("Entity", oeEntityId);

                    if (!entityId.HasValue)
                    {
                        // A missing mapping is raised as a MissingDataFault, so the completion
                        // callback below never runs and neither the event nor the view update
                        // happens.
                        throw FaultUtils.CreateFaultException<MissingDataFault>(
                            new MissingDataFault(String.Format("Jalravel entity {0} not setup in EvlaLin yet.", oeEntityId)));
                    }
                    entity = new FormattedEntity(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Entity>(BusinessCoreService.GetEntityByID(entityId.Value, true)));
                },
                es =>
                {
                    // This callback runs only after the lookup succeeds, so subscribers are told
                    // about the selection only once the entity field holds the loaded record.
                    NotifyEntitySelected();
                    View.UpdateData(entity);
                }, null);
        }

        /// <summary>
        /// uesd to load a specific entity into this view
        /// </summary>
        /// <param name="entity">entity</param>
        public void LoadEntity(FormattedEntity entity)
        {
            // The field is replaced before the user lookup, so a failed profile call leaves this
            // presenter holding the new entity without its user attached.
            this.entity = entity;
            if (entity.UserID.HasValue)
            {
                // Unlike the ID overload, this profile lookup runs synchronously on the caller's
                // thread.
                LANBEREX.Infrastructure.Domain.User user = EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.User>(ProfileService.GetUserByID(entity.UserID.Value));
                entity.User = user;
            }

            NotifyEntitySelected();
            View.UpdateData(this.entity);
        }

        /// <summary>
        /// Fires the EntityUpdated event
        /// </summary>
        private void NotifyEntityUpdated()
        {
            //update the work item
            UpdateWorkItemInstance();
            // Updated is published to descendant work items, while Selected, Committing and
            // Committed stay within this work item.
            WorkItem.EventTopics["BusinessCore.EntityEditEntityUpdated"].Fire(this, new EventArgs<FormattedEntity>(entity), WorkItem, PublicationScope.Descendants);
        }

        /// <summary>
        /// Fires the EntityCommitting event
        /// </summary>
        private void NotifyEntityCommitting(EntityCommittingEventArgs<FormattedEntity> args)
        {
            WorkItem.EventTopics["BusinessCore.EntityEditEntityCommitting"].Fire(this, args, WorkItem, PublicationScope.WorkItem);
        }

        /// <summary>
        /// Fires the EntitySelected event
        /// </summary>
        private void NotifyEntitySelected()
        {
            WorkItem.EventTopics["BusinessCore.EntityEditEntitySelected"].Fire(this, new EventArgs<FormattedEntity>(entity), WorkItem, PublicationScope.WorkItem);
        }

        /// <summary>
        /// Fires the EntityCommitted event
        /// </summary>
        private void NotifyEntityCommitted()
        {
            WorkItem.EventTopics["BusinessCore.EntityEditEntityCommitted"].Fire(this, new EventArgs<FormattedEntity>(entity), WorkItem, PublicationScope.WorkItem);
        }

        /// <summary>
        /// updates the work item instance of the the entity in the clientservice
        /// </summary>
        private void UpdateWorkItemInstance()
        {
            //remove old instance
            FormattedEntity tmpEntity = WorkItem.Items.Get<FormattedEntity>("EntityItemName");
            // Only one entity is kept in the work item items: any earlier one is removed before
            // the current entity is added.
            if (tmpEntity != null)
            {
                WorkItem.Items.Remove(tmpEntity);
            }

            //add it to items
            WorkItem.Items.Add(entity, "EntityItemName");
        }

        #endregion


        #region Service Properties

        /// <summary>
        /// we need a reference to a businesscore service
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService
        {
            get;
            set;
        }

        /// <summary>
        /// we need a reference to a profile service
        /// </summary>
        [ServiceDependency]
        public IProfileService ProfileService
        {
            get;
            set;
        }

        [ServiceDependency]
        public IIntegrationService IntegrationService
        {
            get;
            set;
        }
        #endregion
    }
}
