using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;

namespace IxmeVex.Accounting.Ireland.Client.Views
{
    /// <summary>
    /// Adds the Irish supplier properties (business type and county code) to the entity list: for an entity that
    /// is a supplier, its supplier's values.
    /// </summary>
    public class EntityListViewExtension : SupplierListViewExtension
    {
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        /// <summary>Each entity's supplier's values of the asked columns' properties, by column (none where it is no supplier).</summary>
        public IDictionary<FormattedEntity, Dictionary<string, object>> GetExtensionValues(IList<FormattedEntity> entities, IList<ExtensionColumnInfo> asked)
        {
            var own = Own(asked);
            var suppliers = AccountingService.FindSuppliersByCriteria(new SupplierSearchCriteria { EntityIds = entities.Select(e => e.EntityID).ToArray() }, new PageInfo(0, int.MaxValue))
                .GroupBy(s => s.Supplier.EntityID).ToDictionary(g => g.Key, g => g.First());
            return entities.ToDictionary(e => e, e => own.ToDictionary(c => c.FieldID, c =>
            {
                SupplierAggregate supplier;
                return suppliers.TryGetValue(e.EntityID, out supplier) && supplier.PropertyValues != null
                    ? supplier.PropertyValues.FirstOrDefault(p => p.PropertyName == (string)c.Tag)?.PropertyValue?.Value
                    : null;
            }));
        }
    }
}
