/*
 * Holds a client's property values and associations while the client is being edited, then writes
 * them back into the client before it is saved. OnViewSet loads the client properties and their
 * allowed values into two dictionaries keyed by property name. OnViewReady loads the "CA"
 * association types, posts them to the view and sets the loaded flag. A client-changed event
 * stores the client and builds one editable value per known property. A committing event that
 * arrives after the view is ready merges those values and the associates back into that stored
 * client.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI.EventBroker;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public class ClientCoverViewPresenter : BaseBusinessCorePresenter<ClientCoverView>
    {
        private FormattedClient client;
        private IDictionary<string, ClientProperty> clientProperties;
        private IDictionary<string, IList<PropertyValue>> propertyValuesLookup;
        private IList<FormattedClientPropertyValue> clientPropertyValues;
        private List<DirectedAssociationType> directedAssociationTypes;
        private bool _loaded;

        protected override void OnViewSet()
        {
            base.OnViewSet();
            // -------------------------------------------------------------
            // Client Properties
            // -------------------------------------------------------------
            PropertyDataAggregate[] aggregates = ModuleService.FindProperties(3L);
            // ToDictionary throws if two properties share a name, so each name must be unique
            // here. Both dictionaries use the same name keys.
            clientProperties = aggregates.ToDictionary(pa => pa.Property.Property.PropertyName, pa => (ClientProperty)pa.Property.Property);
            // Each property's values are translated once here and kept as the cached source that
            // GetPropertyValues copies from.
            propertyValuesLookup = aggregates.ToDictionary(pa => pa.Property.Property.PropertyName, pa => (IList<PropertyValue>)pa.PropertyValues.Select(pva => EntityTranslatorService.Translate<PropertyValue>(pva)).ToList());
        }

        public void LoadLookUpData()
        {
            directedAssociationTypes = new List<DirectedAssociationType>();
            // -------------------------------------------------------------
            // Association Types
            // -------------------------------------------------------------
            AssociationType[] associationTypes = BusinessCoreService.FindAssociationTypes().Where(at => at.Category == "CA").ToArray();
            directedAssociationTypes.AddRange(associationTypes.Select(at => new DirectedAssociationType(at, false)));
            // The view update goes through Post to the captured synchronization context. Without a
            // context, the list is still built but the view never receives it.
            if (SynchronizationContext != null)
            {
                SynchronizationContext.Post(s =>
                {
                    View.OnUpdateLookUp(directedAssociationTypes);
                }, null);
            }
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
            LoadLookUpData();
            // The flag is set only after LoadLookUpData returns, so a commit before that is
            // ignored and never reads an empty association list.
            _loaded = true;
        }

        public override void OnCloseView()
        {
            CloseView();
        }

        [EventSubscription("BusinessCore.ClientEditClientChanged")]
        public void OnClientChanged(object sender, EventArgs<FormattedClient> e)
        {
            // The client is kept so the later commit handler can merge changes into the same
            // object.
            client = e.Data;
            // -------------------------------------------------------------
            // Business Entity Properties
            // -------------------------------------------------------------
            clientPropertyValues = new BindingList<FormattedClientPropertyValue>(clientProperties.Values.Select(mp => new FormattedClientPropertyValue(client.ClientPropertyValues.Any(mpv => mpv.PropertyID == mp.PropertyID) ? client.ClientPropertyValues.First(mpv => mpv.PropertyID == mp.PropertyID) : new ClientPropertyValue()) { Property = new UIProperty(mp) }).ToList());
            View.UpdateData(client, clientPropertyValues);
        }

        [EventSubscription("BusinessCore.ClientEditClientCommitting")]
        public void OnClientCommitting(object sender, EventArgs<FormattedClient> e)
        {
            if (!_loaded) { return; }
            if (clientPropertyValues != null)
            {
                // Only values whose PropertyID the client does not already hold are appended, so
                // existing entries are not duplicated.
                client.ClientPropertyValues.AddRange(clientPropertyValues.Where(ncpv => !client.ClientPropertyValues.Any(ecpv => ecpv.PropertyID == ncpv.PropertyID)).Select(pv => pv.Inner));
            }

            // Each associate's type ID is found by matching its association name to a type's
            // forward name. If no name matches, FirstOrDefault yields the default ID.
            BindingList<FormattedClientAssociate> clientAssociates = client.ClientAssociates;
            if (clientAssociates != null)
            {
                // Get the client associates
                var clientAssociate = clientAssociates.Select(ea => new ClientAssociate()
                {
                    ClientID = client.ClientID,
                    EntityID = ea.EntityID,
                    AssociationTypeID = directedAssociationTypes.Where(da => da.ForwardName == ea.AssociationName).Select(da => da.AssociationTypeID).FirstOrDefault(),
                    AssociationName = ea.AssociationName,
                    Description = ea.Description
                }).ToArray();
                // Clear all and reset
                client.Inner.ClientAssociates.Clear();
                // The inner list is cleared and then refilled, so it ends up holding exactly the
                // rebuilt associates.
                client.Inner.ClientAssociates.AddRange(clientAssociate);
            }
        }

        public IList<PropertyValue> GetPropertyValues(string propertyName)
        {
            // A copy is returned so callers can change it without altering the cached lookup. A
            // name that is not in the lookup throws KeyNotFoundException.
            return new List<PropertyValue>(propertyValuesLookup[propertyName]);
        }

        public FormattedEntity GetEntity(long entityId)
        {
            // The fetched service entity is translated and then wrapped for display.
            return new FormattedEntity(EntityTranslatorService.Translate<Entity>(BusinessCoreService.GetEntityByID(entityId, true)));
        }

        public void OpenEntity(FormattedEntity selected)
        {
            // Runs the catalog action under the current work item and passes only the entity ID.
            ActionCatalog.Execute("O:BusinessCore.OpenEntity", WorkItem, this, selected.EntityID);
        }
    }
}
