/*
 * Manages the list of links between one loaded entity and other entities for an edit view, and
 * writes that list back into the entity before it is saved. OnViewSet loads every association type
 * once and fills the type lookup. LoadEntity runs when the edit work item selects or updates an
 * entity. It fetches the stored associations, attaches their types and derives the list of partner
 * entities for the view. CreateAssociation and DeleteUnusedAssociates change those lists locally,
 * and OnEntityCommitting splits the rows into outward and inward links on the entity. LoadEntity
 * depends on associationTypes, so OnViewSet must run first.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.WorkItems;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.BusinessCore.Resources;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public class EntityAssociatesViewPresenter : BaseBusinessCorePresenter<IEntityAssociatesView>
    {
        #region attributes

        /// <summary>
        /// The entity being edited. Its PropertyChanged event is hooked so that any change redraws
        /// the view.
        /// </summary>
        private FormattedEntity entity;
        /// <summary>
        /// Association rows as the view shows them. The field stays null until LoadEntity runs, and
        /// OnEntityCommitting checks for that.
        /// </summary>
        private ItemTrackingList<FormattedEntityAssociation> associations;
        private AssociationType[] associationTypes;
        /// <summary>
        /// Entities on the far side of the rows, plus partners added through CreateAssociation.
        /// </summary>
        private IList<FormattedEntity> associates;

        #endregion

        #region View lifecycle

        protected override void OnViewSet()
        {
            base.OnViewSet();

            associates = new List<FormattedEntity>();
            // Fetched once per view. LoadEntity resolves each stored row's type ID against this
            // array.
            associationTypes = BusinessCoreService.FindAssociationTypes();
            SetAssociationCategory(null);
        }

        public void SetAssociationCategory(string category)
        {
            // Each type is listed in its forward direction, and also reversed when it has a
            // ReverseName. For example, three types with one reverse name give four entries. A
            // null category keeps all of them; otherwise only matching categories remain.
            List<DirectedAssociationType> assoctypes = associationTypes.Select(at => new DirectedAssociationType(at, false))
                .Union(associationTypes.Where(at => at.ReverseName != null).Select(at => new DirectedAssociationType(at, true)))
                .Where(at => category == null || at.Category == category)
                .OrderBy(at => at.DirectedDisplayName)
                .ToList();

            View.UpdateLookUp(assoctypes);
        }

        #endregion

        #region UI events

        public void OpenEntity(FormattedEntity selected)
        {
            ActionCatalog.Execute("O:BusinessCore.OpenEntity", WorkItem, this, selected.EntityID);
        }

        #endregion

        #region EventBroker events

        [EventSubscription("BusinessCore.EntityEditEntitySelected")]
        [EventSubscription("BusinessCore.EntityEditEntityUpdated")]
        public void LoadEntity(object sender, EventArgs<FormattedEntity> e)
        {
            // Detach from the entity shown before, so its later changes no longer redraw this
            // view.
            if (entity != null) entity.PropertyChanged -= Entity_PropertyChanged;

            entity = e.Data;

            entity.PropertyChanged += Entity_PropertyChanged;

            // A party with ID zero has no stored links yet, so no lookup is made and the
            // associates list starts empty.
            if (entity.EntityID == 0L)
            {
                associations = new ItemTrackingList<FormattedEntityAssociation>();
                associates = new List<FormattedEntity>();
            }
            else
            {
                // ToList materialises the translated rows once, so the loop below sets types on
                // the same objects that are wrapped afterwards.
                IEnumerable<EntityAssociation> a =
                    BusinessCoreService.FindEntityAssociations(entity.EntityID)
                    .Select(ea => EntityTranslatorService.Translate<EntityAssociation>(ea))
                    .ToList();

                {
                    foreach (EntityAssociation assoc in a)
                    {
                        // Single throws unless exactly one known type has this ID.
                        assoc.AssociationType = associationTypes.Single(at => at.AssociationTypeID == assoc.AssociationTypeID);
                    }
                }

                // The loaded entity's ID is passed with each row to give the point of view from
                // which the row is formatted.
                associations = new ItemTrackingList<FormattedEntityAssociation>(a.Select(ea => new FormattedEntityAssociation(ea, entity.EntityID)).ToList());

                // Takes the side of each row that is not the loaded entity. For entity 5 with rows
                // 5→7 and 9→5, this yields entities 7 and 9, each wrapped again as a
                // FormattedEntity.
                associates =
                    associations.Where(assoc => assoc.EntityID != entity.EntityID)
                    .Select(assoc => assoc.Entity)
                    .Union(associations
                           .Where(assoc => assoc.AssociateEntityID != entity.EntityID)
                           .Select(assoc => assoc.AssociatedWith))
                    .Select(ent => new FormattedEntity(ent))
                    .ToList();

                // Points PrimaryAssociate at the matching object in associates. It is left
                // unchanged when the ID is not among them.
                if (entity.PrimaryAssociateID.HasValue)
                {
                    FormattedEntity primAssoc = associates.FirstOrDefault(ent => ent.EntityID == entity.PrimaryAssociateID.Value);
                    if (primAssoc != null)
                        entity.PrimaryAssociate = primAssoc;
                }
            }

            View.UpdateView(entity, associations, associates);
        }

        #endregion

        public void CreateAssociation(FormattedEntity otherEntity)
        {
            // With no loaded entity there is nothing to link to. A link from the entity to itself
            // is ignored.
            if (entity == null) return;
            if (otherEntity != null && otherEntity.EntityID == entity.EntityID) return;

            // The new row goes to the top of the list. A null otherEntity produces a row with no
            // partner yet.
            associations.Insert(0, new FormattedEntityAssociation(
                                        new EntityAssociation
                                            {
                                                Entity = entity.Inner,
                                                AssociatedWith = otherEntity == null ? null : otherEntity.Inner
                                            },
                                        entity.EntityID));

            // Partners are added to associates only once per EntityID.
            if (otherEntity != null && associates.FirstOrDefault(assoc => assoc.EntityID == otherEntity.EntityID) == null)
                associates.Add(otherEntity);
        }

        public void DeleteUnusedAssociates()
        {
            // ToArray takes a snapshot first, so removing items does not alter the sequence being
            // enumerated. An associate is kept while any row names it on either side.
            foreach (FormattedEntity e in associates.Where(ent => !associations.Any(assoc => assoc.EntityID == ent.EntityID || assoc.AssociateEntityID == ent.EntityID)).ToArray())
            {
                associates.Remove(e);
            }
        }

        public void CreateEntity()
        {
            // When the newly created entity is committed, it is linked to the current entity
            // through CreateAssociation.
            ActionCatalog.Execute("O:BusinessCore.CreateEntity", WorkItem, this, new EntityEditWorkItemArgs
                                                                                     {
                                                                                         EntityCommittedEventHandler = (sender, e) 
                                                                                            => CreateAssociation(e.Data)
                                                                                     });
        }

        [EventSubscription("BusinessCore.EntityEditEntityCommitting")]
        public void OnEntityCommitting(object sender, EntityCommittingEventArgs<FormattedEntity> e)
        {
            // Nothing has been loaded, so there is nothing to write back, and the commit is left
            // uncancelled.
            if (associations == null) return;
            // Cancel is set to the inverse of validation. Failed validation cancels the commit and
            // skips the copy.
            if (!(e.Cancel = !View.ValidateChildren()))
            {
                // Outward rows, where the loaded entity is the owner, keep only the partner ID,
                // type and description. Inward rows below keep the owning entity's ID instead.
                EntityAssociation[] ea1 = associations.Where(ea => ea.EntityID == entity.EntityID).Select(ea => new EntityAssociation
                                                                                                 {
                                                                                                     AssociateEntityID =
                                                                                                         ea.AssociateEntityID ,
                                                                                                     AssociationTypeID =
                                                                                                         ea.
                                                                                                         AssociationTypeID,
                                                                                                     Description =
                                                                                                         ea.Description
                                                                                                 }).ToArray();
                EntityAssociation[] ea2 = associations.Where(ea => ea.AssociateEntityID == entity.EntityID).Select(ea => new EntityAssociation
                                                                                                 {
                                                                                                     EntityID =
                                                                                                         ea.EntityID,
                                                                                                     AssociationTypeID =
                                                                                                         ea.
                                                                                                         AssociationTypeID,
                                                                                                     Description =
                                                                                                         ea.Description
                                                                                                 }).ToArray();
                

                // Clearing before adding replaces the lists, so repeated commit attempts do not
                // pile up duplicate links.
                entity.EntityAssociations.Clear();
                entity.InwardAssociations.Clear();

                entity.EntityAssociations.AddRange(ea1);
                entity.InwardAssociations.AddRange(ea2);
            }
        }

        #region Event handlers

        /// <summary>
        /// Every property change on the loaded entity redraws the whole view with the current
        /// lists.
        /// </summary>
        private void Entity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            View.UpdateView(entity, associations, associates);
        }

        #endregion
    }
}
