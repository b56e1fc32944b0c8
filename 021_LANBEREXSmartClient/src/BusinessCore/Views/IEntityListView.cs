/*
 * Entity list contract built on the shared item-list view. It takes a fixed criteria set plus
 * per-call search criteria and shows paged results. It also fills entity type lookups and receives
 * extension column values keyed by entity, then by column name.
 */
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public interface IEntityListView : IItemListView
    {
        void SetFixedCriteria(EntitySearchCriteria criteria);

        void Search(EntitySearchCriteria criteria);

        void UpdateView(IPagedList<FormattedEntity> results);

        void UpdateLookUp(IList<EntityTypeInfo> entityTypes);
        void OnUpdateExtensionColumnValues(IDictionary<FormattedEntity, ConcurrentDictionary<string, object>> extensionValues);

    }
}
