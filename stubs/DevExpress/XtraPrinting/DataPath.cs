// Stand-in for DevExpress (DevExpress.XtraPrinting): how reports and charts read their data. A data source
// (binding source, list source, list or single object) is a list of rows; a data member is a dotted path
// of properties (data columns and relations for data rows).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting
{
    internal static class DataPath
    {
        public static IList<object> ListOf(object source)
        {
            if (source == null) return new List<object>();
            if (source is BindingSource) return ((BindingSource)source).List.Cast<object>().ToList();
            if (source is IListSource) return ((IListSource)source).GetList().Cast<object>().ToList();
            if (source is IEnumerable && !(source is string)) return ((IEnumerable)source).Cast<object>().ToList();
            return new List<object> { source };
        }

        /// <summary>Follows the path from the item; through a list it follows the list's first row.</summary>
        public static bool ValueOf(object item, string path, out object value)
        {
            value = item;
            foreach (string name in path.Split('.'))
            {
                if (value == null) return false;
                if (value is IEnumerable && !(value is string) && !(value is DataRowView)) value = ListOf(value).FirstOrDefault();
                if (value == null) return false;
                var property = TypeDescriptor.GetProperties(value).Find(name, true);
                if (property == null) return false;
                value = property.GetValue(value);
                if (value == DBNull.Value) value = null;
            }
            return true;
        }
    }
}
