using System.Collections.Generic;
using System.Linq;
using IxmeVex.Accounting.Ireland.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.UI;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;

namespace IxmeVex.Accounting.Ireland.Client.Views
{
    /// <summary>
    /// Adds the Irish supplier properties (business type and county code) to the supplier list: a column each,
    /// valued from the supplier's property values.
    /// </summary>
    public class SupplierListViewExtension
    {
        private readonly List<ExtensionColumnInfo> columns = new List<ExtensionColumnInfo>();

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        /// <summary>The columns, each tagged with the name of the supplier property it shows.</summary>
        public IList<ExtensionColumnInfo> GetExtensionColumns()
        {
            columns.Clear();
            columns.Add(new ExtensionColumnInfo { Caption = "Business Type", Name = "colSupplierBusinessType", DataType = typeof(string), Tag = PropertyNames.SupplierBusinessType });
            columns.Add(new ExtensionColumnInfo { Caption = "County Code", Name = "colSupplierCountyCode", DataType = typeof(string), Tag = PropertyNames.SupplierCountyCode });
            return columns;
        }

        /// <summary>The columns of this extension among those asked for.</summary>
        protected IList<ExtensionColumnInfo> Own(IList<ExtensionColumnInfo> asked)
        {
            return asked.Where(c => columns.Any(own => own.FieldID == c.FieldID)).ToList();
        }

        /// <summary>Each supplier's values of the asked columns' properties, by column.</summary>
        public IDictionary<FormattedSupplier, Dictionary<string, object>> GetExtensionValues(IList<FormattedSupplier> suppliers, IList<ExtensionColumnInfo> asked)
        {
            var propertyIds = Own(asked).ToDictionary(c => c.FieldID, c => BusinessCoreService.GetProperty((string)c.Tag)?.Property?.Property?.PropertyID);
            return suppliers.ToDictionary(s => s, s => propertyIds.ToDictionary(p => p.Key,
                p => p.Value == null ? null : s.GetSupplierProperty(p.Value.Value)?.PropertyValue?.Value));
        }
    }
}
