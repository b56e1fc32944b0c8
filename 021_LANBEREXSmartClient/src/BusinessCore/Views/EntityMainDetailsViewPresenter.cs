/*
 * Fills an entity details view: once the view is set, it loads the entity-type choices and the
 * salutation strings from property values as lookups. It then shows each entity published on the
 * edit presenter's "selected" or "updated" topics.
 */
using System;
using System.Linq;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public class EntityMainDetailsViewPresenter : BaseBusinessCorePresenter<IEntityMainDetailsView>
    {
        private FormattedEntity formattedEntity;

        protected override void OnViewSet()
        {
            base.OnViewSet();
            base.View.UpdateLookUpData(
            EnumUtils.ToBindingList<EntityType, EntityTypeInfo>(),
            BusinessCoreService.FindPropertyValues(PropertyID.Salutations).Select(pv=>pv.Value.StringValue).ToList());
            
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        /// <summary>
        /// One handler serves both topics; it keeps the entity and passes it to the view unchanged.
        /// </summary>
        [EventSubscription("BusinessCore.EntityEditEntitySelected")]
        [EventSubscription("BusinessCore.EntityEditEntityUpdated")]
        public void EntityChanged(object sender, EventArgs<FormattedEntity> args)
        {


            formattedEntity = args.Data;
            base.View.UpdateView(formattedEntity);

        }
    }
}
