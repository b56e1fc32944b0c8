/*
 * Keeps one current entity for an edit view: it creates, loads or commits that entity, sends it to
 * the view through UpdateData, and announces each change on named WorkItem event topics. Both
 * create and both load paths fire the "selected" topic. Commit validates, then fires "committing"
 * so handlers can cancel. It saves the entity with its contacts, addresses and associations
 * through BusinessCoreService, reloads the saved copy, and fires "committed" and then "updated".
 * Commit needs an entity set first, because it calls Validate on the field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.Infrastructure.Library.Threading;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.UIElements;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Interface.EventArgs;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Infrastructure.Library;
using System.ServiceModel;
using LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public class EntityEditViewPresenter : BaseBusinessCorePresenter<IEntityEditView>
    {

        #region Events
        public void OnViewClose()
        {
            CloseView();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Refreshes the WorkItem item before firing, so subscribers reading "EntityItemName" get
        /// the same instance as the event data; unlike the other topics, this one reaches
        /// descendant WorkItems.
        /// </summary>
        private void NotifyEntityUpdated()
        {
            this.UpdateWorkItemInstance();
            WorkItem.EventTopics["BusinessCore.EntityEditEntityUpdated"].Fire(this, new EventArgs<FormattedEntity>(entity),
                WorkItem, PublicationScope.Descendants);
        }

       
        /// <summary>
        /// Handlers get the same args object that Commit checks for Cancel once this returns.
        /// </summary>
        private void NotifyEntityCommitting(EntityCommittingEventArgs<FormattedEntity> args)
        {
            WorkItem.EventTopics["BusinessCore.EntityEditEntityCommitting"].Fire(this, args, WorkItem,
                PublicationScope.WorkItem);
        }
       
        private void NotifyEntitySelected()
        {
            WorkItem.EventTopics["BusinessCore.EntityEditEntitySelected"].Fire(this, new EventArgs<FormattedEntity>(entity),
                WorkItem, PublicationScope.WorkItem);

        }
       
        
        private void NotifyEntityCommitted()
        {
            WorkItem.EventTopics["BusinessCore.EntityEditEntityCommitted"].Fire(this, new EventArgs<FormattedEntity>(entity),
                WorkItem, PublicationScope.WorkItem);

        }
        
        private void UpdateWorkItemInstance()
        {
            // This local shadows the field; the field is what gets stored below.
            FormattedEntity entity = WorkItem.Items.Get<FormattedEntity>("EntityItemName");

            if (entity != null)
            {
                // Removes the previously stored instance so the key ends up holding only the
                // current entity.
                WorkItem.Items.Remove(entity);
            }

            WorkItem.Items.Add(this.entity, "EntityItemName");
        }
        #endregion

        private FormattedEntity entity;

        #region Public Methods

        public FormattedEntity CreateEntity()
        {
            if (this.entity == null)
            {
                // With no current entity, starts a blank entity of the Individual type.
                this.entity = new FormattedEntity(new Entity { EntityTypeID = (Int16)EntityType.Individual });
                NotifyEntitySelected();
            }
            else
            {
                // Otherwise copies the current entity's inner data, type included, and zeroes its
                // EntityID to separate the copy from the record it came from.
                this.entity = new FormattedEntity(EntityUtils.Clone(this.entity.Inner));
                this.entity.EntityID = 0;
                NotifyEntitySelected();
                //Clone the existing entity irrespective of its type and turn off the entityid
            }

            base.View.UpdateData(this.entity);
            return this.entity;
        }


        public void LoadEntity(long entityId)
        {
            // The first callback fetches and translates the entity into the field; only after that
            // does the second fire "selected" and update the view, so neither sees a stale entity.
            base.ExecuteAsync(s1 =>
                                  {
                                      entity = new FormattedEntity(base.EntityTranslatorService.Translate<Entity>(BusinessCoreService.GetEntityByID(entityId, true)));
                                  }, s2 =>
                                         {
                                             NotifyEntitySelected();
                                             base.View.UpdateData(entity);
                                             
                                         }
                                , null);
        }

        /// <summary>
        /// Uses the given instance as is, with no fetch or copy.
        /// </summary>
        public void LoadEntity(FormattedEntity entity)
        {
            this.entity = entity;
            NotifyEntitySelected();
            base.View.UpdateData(this.entity);
        }

        public FormattedEntity Commit()
        {
            // An invalid entity returns null with no events and no save; a cancelled commit also
            // returns null, so callers cannot tell the two apart.
            if (!entity.Validate())
            {
                return null;
            }

            var args = new EntityCommittingEventArgs<FormattedEntity>(this.entity);
            NotifyEntityCommitting(args);

            if (args.Cancel)
            {
                return null;
            }

            // Merges outward and inward associations into one array; outward ones get IsReverse
            // false, inward ones true, and each maps EntityID to side A and AssociateEntityID to
            // side B.
            var updateblock = entity.EntityAssociations.Select(ea => new EntityAssociationUpdateAggregate { AssociationTypeID = ea.AssociationTypeID, EntityA_ID = ea.EntityID, EntityB_ID = ea.AssociateEntityID, IsReverse = false, Description = ea.Description }).Union(
                entity.InwardAssociations.Select(ea => new EntityAssociationUpdateAggregate { AssociationTypeID = ea.AssociationTypeID, EntityA_ID = ea.EntityID, EntityB_ID = ea.AssociateEntityID, IsReverse = true, Description = ea.Description })
                ).ToArray();

            var entityId = BusinessCoreService.SaveEntity(
                new EntityUpdateAggregate
                    {
                        Entity = entity.Inner,
                        Contacts = entity.Contacts.ToArray(),
                        Addresses = entity.Addresses.ToArray(),
                        Associates = updateblock
                    });

            // Reloads by the ID that SaveEntity returns, so the field holds the saved server state
            // rather than the edited copy.
            var savedEntityAggregate = BusinessCoreService.GetEntityByID(entityId, true);
            entity = new FormattedEntity(EntityTranslatorService.Translate<Entity>(savedEntityAggregate));



            // Fires "committed" first, within this WorkItem; "updated" then refreshes the WorkItem
            // item and reaches descendants.
            NotifyEntityCommitted();
            NotifyEntityUpdated();
            base.View.UpdateData(entity);
            return this.entity;
        }
        #endregion

      
    }
}
