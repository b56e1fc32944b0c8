/*
 * Keeps a contact-details view in step with one entity. On view setup it fills the lookups for
 * association types and property values. Whenever the event broker reports an entity as selected
 * or updated, it wraps the entity's addresses, contacts and associations in tracking lists and
 * pushes them to the view. Address and contact edits stay in those lists until Commit copies them
 * back into the entity. The associations and associates lists are shared state changed by
 * CreateAssociation, DeleteUnusedAssociates and, through a callback, CreateEntity. LoadEntity must
 * run before Commit or the association methods, since they read the entity and lists it sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Services;
namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public class EntityContactDetailsViewPresenter : BaseBusinessCorePresenter<IEntityContactDetailsView>
    {
        /// <summary>
        /// Entity currently shown; its PropertyChanged handler is moved on each load, so only the
        /// latest entity triggers view refreshes.
        /// </summary>
        FormattedEntity entity;
        ItemTrackingList<FormattedAddress> addressList;
        ItemTrackingList<FormattedContact> contactList;
        ItemTrackingList<FormattedEntityAssociation> associations;
        LANBEREX.Infrastructure.Domain.AssociationType[] associationTypes;
        /// <summary>
        /// Entities other than the current one that appear on either side of an association; reset
        /// to empty on view setup and for an unsaved entity.
        /// </summary>
        IList<FormattedEntity> associates;

        [ServiceDependency]
        public IAccountingClientService AccountingClientService { get; set; }


        protected override void OnViewSet()
        {
            base.OnViewSet();
            associates = new List<FormattedEntity>();
            // associationTypes must be loaded before SetAssociationCategory reads it; a null
            // category lists every type.
            associationTypes = BusinessCoreService.FindAssociationTypes();
            this.SetAssociationCategory(null);
            // Three property value groups feed the lookups: groups 4 and 5 become string-typed
            // values, group 2 is translated into country objects.
            this.View.UpdateLookUp(BusinessCoreService.FindPropertyValues(4L).Select(pv => new TypedPropertyValue<string>(this.EntityTranslatorService.Translate<PropertyValue>(pv))).ToList(),
                BusinessCoreService.FindPropertyValues(5L).Select(pv => new TypedPropertyValue<string>(this.EntityTranslatorService.Translate<PropertyValue>(pv))).ToList(),
                BusinessCoreService.FindPropertyValues(2L).Select(pv => EntityTranslatorService.Translate<LANBEREX.BusinessCore.Interface.BusinessEntities.LocationCountry>(pv)).ToList());
        }

        [EventSubscription("BusinessCore.EntityEditEntitySelected")]
        [EventSubscription("BusinessCore.EntityEditEntityUpdated")]
        public void LoadEntity(object sender,EventArgs<FormattedEntity> e)
        {
            // Unhooking the previous entity first stops it from refreshing the view with the new
            // entity's lists after it is replaced.
            if (entity != null)
                entity.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Entity_PropertyChanged);
            entity = e.Data;
            entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Entity_PropertyChanged);
            addressList = new ItemTrackingList<FormattedAddress>((entity.Addresses.Select(a =>new FormattedAddress(a)).ToList()));
            // Rows added through the view's binding start with the current region's display name
            // as country and the type "Physical".
            addressList.AddingNew += (asender, ae) =>
                {
                    ae.NewObject = new LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedAddress()
                    {
                        Country = System.Globalization.RegionInfo.CurrentRegion.DisplayName,
                        AddressType = "Physical"
                    };
                };
            contactList = new ItemTrackingList<FormattedContact>((entity.Contacts.Select(c => new FormattedContact(c)).ToList()));
            // New contact rows default to the type "Work Phone".
            contactList.AddingNew += (csender, ce) =>
            {
                ce.NewObject = new FormattedContact()
                {
                    ContactType = "Work Phone"
                };
            };
            var paymentmethods = AccountingClientService.FindPaymentMethods().Select(pm => new SelbeRa.SmartClient.Accounting.Interface.BusinessEntities.UIPaymentMethod(pm)).ToList();
            this.View.UpdateView(addressList,contactList, paymentmethods);
            // An EntityID of 0 marks an entity not yet saved, so no associations are fetched and
            // both lists start empty.
            if (entity.EntityID == 0)
            {
                associations = new ItemTrackingList<FormattedEntityAssociation>();
                associates = new List<FormattedEntity>();
                associations.AddingNew += (s1, e1) =>
                    {
                        e1.NewObject = new FormattedEntityAssociation(
                            new EntityAssociation() { Entity = entity.Inner }, entity.EntityID);
                    };
            }
            else
            {
                // The fetched associations are translated once into a list, so the types set in
                // the loop are carried into the list built below.
                var ass = this.BusinessCoreService.FindEntityAssociations(entity.EntityID).Select(ea => EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.EntityAssociation>(ea)).ToList();
                foreach (var assoc in ass)
                {
                    // Single throws if an association refers to a type id that is missing from
                    // associationTypes or appears there more than once.
                    assoc.AssociationType = associationTypes.Single(at => at.AssociationTypeID == assoc.AssociationTypeID);
                }
                associations = new ItemTrackingList<FormattedEntityAssociation>(ass.Select(ea => new FormattedEntityAssociation(ea, entity.EntityID)).ToList());
                associations.AddingNew += (s1, e1) =>
                {
                    e1.NewObject = new FormattedEntityAssociation(
                        new EntityAssociation() { Entity = entity.Inner }, entity.EntityID);
                };
                // Both sides of every association are merged, then the current entity is filtered
                // out. For example, entity 7 with associations 7→3 and 9→7 yields associates 3 and
                // 9.
                associates = associations.Select(assoc => assoc.Entity).Union(associations.Select(assoc => assoc.AssociatedWith)).Where(ent => ent.EntityID!=entity.EntityID).Select(ent => new FormattedEntity(ent)).ToList();
                if (entity.PrimaryAssociateID.HasValue)
                {
                    // The primary associate is replaced with the matching instance from associates
                    // so the view refers to the same object held in that list. If there is no
                    // match, it is left unchanged.
                    var pr = associates.FirstOrDefault(ent => ent.EntityID == entity.PrimaryAssociateID.Value);
                    if (pr != null)
                        this.entity.PrimaryAssociate = pr;
                }
            }
            this.View.UpdateView(entity,associations,associates);
        }

        public void Commit()
        {
            // The entity's lists are cleared and refilled from the tracking lists' inner objects,
            // so rows removed in the view are dropped from the entity.
            entity.Addresses.Clear();
            entity.Addresses.AddRange(addressList.Select(ad => ad.Inner));
            entity.Contacts.Clear();
            entity.Contacts.AddRange(contactList.Select(ct => ct.Inner));
        }

        public void SetAssociationCategory(string category)
        {
            // Each type appears in its forward direction, and also reversed when it has a
            // ReverseName; the result is then filtered by category and sorted. For example, three
            // types, two with reverse names and a null category, give five entries.
            var displaylist = this.associationTypes.Select(at => new DirectedAssociationType(at, false))
                .Union(this.associationTypes.Where(at=>at.ReverseName!=null).Select(at=>new DirectedAssociationType(at,true)))
                .Where(at=>category==null || at.Category==category).OrderBy(at=>at.DirectedDisplayName).ToList();
            this.View.UpdateLookUp(displaylist);
        }

        public void OpenEntity(FormattedEntity selected)
        {
            ActionCatalog.Execute("O:BusinessCore.OpenEntity", WorkItem, this, selected.EntityID);
        }

        public void CreateAssociation(FormattedEntity otherEntity)
        {
            // An entity is never associated with itself.
            if (otherEntity.EntityID == this.entity.EntityID)
                return;
            // The new association goes to the top of the list, with the current entity as Entity
            // and the other one as AssociatedWith.
            this.associations.Insert(0, new FormattedEntityAssociation(new EntityAssociation() { Entity = entity.Inner, AssociatedWith = otherEntity.Inner },
                this.entity.EntityID));
            // add to associates if not already there
            if (this.associates.FirstOrDefault(assoc => assoc.EntityID == otherEntity.EntityID) == null)
            {
                this.associates.Add(otherEntity);
            }
        }

        public void DeleteUnusedAssociates()
        {
            // ToArray materialises the matches first, because removing from associates while the
            // lazy query still enumerates it would modify the list mid-enumeration.
            var deletables = this.associates.Where(ent =>
                !(associations.Any(assoc =>assoc.EntityID==ent.EntityID || assoc.AssociateEntityID==ent.EntityID))).ToArray();
            foreach (var d in deletables)
                associates.Remove(d);
        }

        public void CreateEntity()
        {
            var param = new BusinessCore.WorkItems.EntityEditWorkItemArgs();

            // Once the newly created entity is committed, it is associated with the current entity
            // and added to associates.
            param.EntityCommittedEventHandler = new EventHandler<EventArgs<FormattedEntity>>((sender,e)=>
                {
                    CreateAssociation(e.Data);
                });
            ActionCatalog.Execute("O:BusinessCore.CreateEntity", WorkItem, this, param);
        }


        private void Entity_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change on the current entity redraws the entity together with its
            // associations and associates.
            this.View.UpdateView(entity, associations, associates);
        }


    }
}
