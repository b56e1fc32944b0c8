using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.UI;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// Presenter for the entity list (people and organisations): searches by criteria, keeps the
    /// last criteria and page so a delete or a committed edit shows the same page again, and opens,
    /// creates and deletes entities through the module's actions and the business-core service.
    /// </summary>
    public class EntityListViewPresenter : BaseBusinessCorePresenter<IEntityListView>
    {
        private EntitySearchCriteria criteria;
        private PageInfo currentPage;

        public override void OnViewReady()
        {
            base.OnViewReady();
            View.UpdateLookUp(EnumUtils.ToBindingList<EntityType, EntityTypeInfo>());
        }

        public void OnViewClose()
        {
            CloseView();
        }

        public void Search(EntitySearchCriteria searchCriteria, PageInfo pageInfo)
        {
            criteria = searchCriteria;
            currentPage = pageInfo ?? new PageInfo(0, 200);
            var found = BusinessCoreService.FindEntity(criteria, currentPage);
            View.UpdateView(PagedListBuilder.Build(found, ea => new FormattedEntity(EntityTranslatorService.Translate<Entity>(ea))));
        }

        public void Reload()
        {
            if (criteria != null)
            {
                Search(criteria, currentPage);
            }
        }

        public void OpenEntity(FormattedEntity entity)
        {
            ActionCatalog.Execute("O:BusinessCore.OpenEntity", WorkItem, WorkItem, entity.EntityID);
            SmartClientService.RecordRecentlyUsed(EntityTranslatorService.Translate<EntitySimpleAggregate>(entity.Inner), fe => fe.Entity.EntityID);
        }

        public void CreateEntity()
        {
            ActionCatalog.Execute("O:BusinessCore.CreateEntity", WorkItem, WorkItem, null);
        }

        public void DeleteEntity(FormattedEntity entity)
        {
            BusinessCoreService.DeleteEntity(entity.EntityID);
            Reload();
        }

        [EventSubscription("BusinessCore.EntityEditEntityCommitted")]
        public void OnEntityCommitted(object sender, System.EventArgs e)
        {
            Reload();
        }

        /// <summary>
        /// Asks the other modules for the values of their columns on these entities, then hands
        /// them to the view, one dictionary of column values per entity.
        /// </summary>
        public void LoadExtensionColumnValues(IList<FormattedEntity> entities, IList<ExtensionColumnInfo> columns)
        {
            if (columns.Count == 0)
            {
                return;
            }

            var args = new ItemListExtensionValuesEventArgs("EntityList", entities.ToList(), columns);
            WorkItem.EventTopics["ItemListExtensionValuesRequested"].Fire(this, args, null, PublicationScope.Global);

            var values = new Dictionary<FormattedEntity, ConcurrentDictionary<string, object>>();
            foreach (var entity in entities)
            {
                var byColumn = new ConcurrentDictionary<string, object>();
                foreach (var column in columns)
                {
                    byColumn[column.FieldID] = args.GetValue(entity, column.FieldID);
                }
                values[entity] = byColumn;
            }
            View.OnUpdateExtensionColumnValues(values);
        }
    }
}
