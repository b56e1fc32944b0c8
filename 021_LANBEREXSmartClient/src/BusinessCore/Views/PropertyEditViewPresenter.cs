/*
 * Presents an editable list of properties for one property type. LoadProperties fetches the
 * matching properties, wraps each for the tree and gives the tracked list to the view. Commit
 * saves the added rows, deletes the removed ones and reloads. The stored type links the two calls,
 * so LoadProperties must run before Commit.
 */
#region System

using System;
using System.ServiceModel;
using System.Linq;

#endregion

#region Microsoft

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;

#endregion

#region DevExpress

#endregion

#region LANBEREX

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;
using LANBEREX.BusinessCore.Interface;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface;

#endregion

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public class PropertyEditViewPresenter : BaseBusinessCorePresenter<IPropertyEditView>
    {
        #region Fields
        /// <summary>
        /// Type from the last LoadProperties call. Commit reuses it when reloading.
        /// </summary>
        private PropertyType? propertyType;
        private ItemTrackingList<UIPropertyTreeData> _properties;
        public bool IsPropertyValueFiltered { get; set; }

        public bool IsPropertyFiltered { get; set; }
        #endregion

        #region Methods
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        protected override void OnViewSet()
        {
            base.OnViewSet();

            // Gives the view the PropertyDataType values as a bindable list for its lookup.
            View.OnUpdateLookUp(EnumUtils.ToBindingList<PropertyDataType, PropertyDataTypeInfo>());
        }


        public void LoadProperties(PropertyType? propertyType)
        {
            this.propertyType = propertyType;

            // A null type becomes a null filter for FindProperties. Each result is translated to a
            // Property and wrapped for the tree.
            _properties = new ItemTrackingList<UIPropertyTreeData>(BusinessCoreService.FindProperties(propertyType.HasValue ? (long?)propertyType.Value : null).Select(pa => new UIPropertyTreeData(EntityTranslatorService.Translate<Property>(pa))).ToList());
            // Rows added in the view get the Property subclass for the loaded type. For example,
            // PropertyType.ClientProperty gives a ClientProperty row, and a null or other type
            // gives a plain Property.
            _properties.AddingNew += (s, e) => { if (propertyType == PropertyType.MatterProperty) e.NewObject = new UIPropertyTreeData(new MatterProperty()); else if (propertyType == PropertyType.ClientProperty) e.NewObject = new UIPropertyTreeData(new ClientProperty()); else if (propertyType == PropertyType.SupplierProperty) e.NewObject = new UIPropertyTreeData(new SupplierProperty()); else e.NewObject = new UIPropertyTreeData(new Property()); };

            View.UpdateProperties(_properties);
        }

        public void Commit()
        {

            // Both change sets are read before _properties is replaced below, because the new list
            // holds none of the view's tracked changes.
            var props = _properties.GetChanges(EntityChangeType.Added);
            var removeIds = _properties.GetChanges(EntityChangeType.Deleted);
            _properties =
                new DecoratedItemTrackingList<Property, UIPropertyTreeData>(
                    BusinessCoreService.SaveProperties(props.Select(pa => EntityTranslatorService.Translate<PropertyDataAggregate>(pa.Inner)).ToArray()).Select(pa => EntityTranslatorService.Translate<Property>(pa)).ToList(
                ), p => new UIPropertyTreeData(p));

            BusinessCoreService.DeleteProperties(removeIds.Select(pt => pt.PropertyID).ToArray());

            // Publishes a global cache refresh request naming FindProperties before the reload.
            WorkItem.EventTopics["event://LANBEREX.Infrastructure/CacheRefreshRequested"].Fire(this,
                                                                                  new EventArgs<string>("FindProperties"), null, PublicationScope.Global);
            // Rebuilds the tracked list from the service with the same type, replacing the list
            // built from the save result.
            LoadProperties(propertyType);

        }
    #endregion
    }
}
