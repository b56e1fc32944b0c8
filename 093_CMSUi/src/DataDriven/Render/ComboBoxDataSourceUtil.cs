/*
 * Keeps one shared, case-insensitive cache of data source element lists, backed by
 * ElementDataSourceMgmtSessionSingleton, and builds combo box item lists from configuration.
 * GetDistinctElements picks the configured items that match the model's category and instance,
 * appends the cached data source items, and returns them without duplicates. Get fills the cache
 * on first request for a key, and Set normalises a list and writes it to both the backing store
 * and the cache. The constructor registers an EventSink for "DataSourceElements" UPDATE
 * notifications, so pushed updates also go through Set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CMS.Business.Elements;

namespace CMS.Ui.DataDriven.Render {
    /// <summary>
    /// This is a utility class to handle data source (dynamically changing) elements for a combo box.
    /// It will write into or read data from ElementDataSourceMgmtSessionSingleton.Instance object.
    /// </summary>
    public class ComboBoxDataSourceUtil {
        #region Class EventSink

        /// <summary>
        /// Applies a notification only when its payload is a two-element string array of data
        /// source key and element list; any other payload is ignored.
        /// </summary>
        [Serializable]
        public class EventSink : CMS.Business.Notification.INotificationSink {
            public void OnEvent(CMS.Business.Notification.ObjectEventArgs newEvent) {
                string[] attrs = newEvent.EventObject as string[];
                if (attrs == null || attrs.Length != 2) {
                    return;
                }

                // Goes through Set rather than the cache, so the pushed list is normalised and
                // also written to the backing store.
                ComboBoxDataSourceUtil.Instance.Set(attrs[0], attrs[1]);
            }            
        }
        #endregion

        public static ComboBoxDataSourceUtil Instance {
            get { return instance; }
        }

        /// <summary>
        /// Keys ignore case, so "Colors" and "colors" share one entry; values are ';'-separated
        /// element lists.
        /// </summary>
        private Dictionary<string, string> datasources = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        private ComboBoxDataSourceUtil() {
            // Runs once, when the static instance field is initialised on first use of the class.
            Ui.Util.BusinessAdapter.Instance.Notification.Register(new EventSink(), "DataSourceElements", CMS.Business.Notification.NotificationType.UPDATE);
        }

        public List<string> GetDistinctElements(System.Collections.Hashtable configAttributes, CMS.Business.DataDriven.IDataDrivenInfo ddInfo, CMS.Business.DataDriven.IDataDrivenAttributeModel attributeModel, CMS.Business.DataDriven.IDataDrivenModel comboModel) {
            List<string> lstItems = new List<string>();

            // Get Elements
            string elements = string.Empty;
            string dataSourceElements = string.Empty;

            if (configAttributes.ContainsKey(ComboTypeRenderer.COMBO_ITEMS)) {
                elements = (string)configAttributes[ComboTypeRenderer.COMBO_ITEMS];

                // Category selection happens only when the items contain '~', INFO_OBJECT is
                // configured and ddInfo is non-null; otherwise the whole configured string is used
                // as it stands, brackets included.
                if (elements.IndexOf(ComboTypeRenderer.CATEGORY_SEPARATER) != -1) {
                    if (configAttributes.ContainsKey(ADefaultRenderer.INFO_OBJECT)) {
                        if (ddInfo != null) {
                            string category = ddInfo.Model.Attributes[ADefaultRenderer.CATEGORY];
                            string instance = ddInfo.Model.Attributes[ADefaultRenderer.INSTANCE];

                            if (category == null) {
                                category = string.Empty;
                            }

                            if (instance == null) {
                                instance = string.Empty;
                            }

                            // Joined with no separator: category "A" and instance "1" give "A1".
                            string idx = string.Format("{0}{1}", category, instance);

                            // values defined in config
                            Dictionary<string, string> arrItems = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                            // Each non-greedy [...] group becomes one entry: text before the first
                            // '~' is the key and the rest is the item list. A group without '~' is
                            // stored under the empty key, and a later group with the same key
                            // replaces an earlier one.
                            foreach (System.Text.RegularExpressions.Match match in new System.Text.RegularExpressions.Regex(@"\[.*?\]", System.Text.RegularExpressions.RegexOptions.IgnoreCase, CMS.Config.CMSConfigurationSettings.RegexTimeout).Matches(elements)) {
                                // eliminate the first char '[', and the last one ']'
                                string astr = match.Value.Substring(1, match.Value.Length - 2);

                                // Get category name
                                string cat = string.Empty;
                                int seperatorIdx = astr.IndexOf(ComboTypeRenderer.CATEGORY_SEPARATER);

                                if (seperatorIdx != -1) {
                                    cat = astr.Substring(0, seperatorIdx);
                                    astr = astr.Substring(seperatorIdx + 1, astr.Length - (seperatorIdx + 1));
                                }

                                arrItems[cat] = astr;
                            }

                            // Tries the most specific key first. For "[A~x;y][~z]" with category
                            // "A" and no instance, idx is "A" and the result is "x;y"; with
                            // category "B" nothing matches until the empty key, giving "z".
                            if (arrItems.ContainsKey(idx)) {
                                elements = arrItems[idx];
                            } else if (arrItems.ContainsKey(category)) {
                                elements = arrItems[category];
                            } else if (arrItems.ContainsKey(instance)) {
                                elements = arrItems[instance];
                            } else if (arrItems.ContainsKey(string.Empty)) {
                                elements = arrItems[string.Empty];
                            } else {
                                elements = string.Empty;
                            }
                        }
                    }
                }
            }
            
            // Get data source items
            string dataSourceKey = string.Empty;
            if (configAttributes.ContainsKey(ComboTypeRenderer.DATASOURCE)) {
                // Any value other than "true" or "false" (ignoring case) is itself the data source
                // key; "true" builds a key from the model; "false" leaves the key empty.
                if (String.Compare((string)configAttributes[ComboTypeRenderer.DATASOURCE], Boolean.TrueString, true) != 0 && String.Compare((string)configAttributes[ComboTypeRenderer.DATASOURCE], Boolean.FalseString, true) != 0) {
                    dataSourceKey = (string)configAttributes[ComboTypeRenderer.DATASOURCE];
                } else if (ddInfo != null && String.Compare((string)configAttributes[ComboTypeRenderer.DATASOURCE], Boolean.TrueString, true) == 0) {
                    string category = ddInfo.Model.Attributes[ADefaultRenderer.CATEGORY];
                    string instance = ddInfo.Model.Attributes[ADefaultRenderer.INSTANCE];

                    if (category == null) {
                        category = string.Empty;
                    }

                    if (instance == null) {
                        instance = string.Empty;
                    }

                    // With comboModel.ID 7, attribute "Color", category "A" and instance "1", the
                    // key is "7.Color.A.1".
                    dataSourceKey = string.Format("{0}.{1}.{2}.{3}", comboModel.ID, attributeModel != null ? attributeModel.Name : string.Empty, category, instance);
                }

                dataSourceElements = Instance.Get(dataSourceKey);
            }

            // Merge data source elements into the original list
            string theElements = elements ?? string.Empty;

            if (!String.IsNullOrEmpty(dataSourceElements)) {
                // The separator is added only when configured items exist, so the merged list
                // never starts with ';'.
                string sep = (!String.IsNullOrEmpty(theElements)) ? ComboTypeRenderer.ELEMENT_SEPARATER.ToString() : string.Empty;
                theElements = string.Format("{0}{1}{2}", theElements, sep, dataSourceElements).Trim();
            }

            // Add elements
            if (!string.IsNullOrEmpty(theElements)) {
                // Entries are not trimmed here, so "a" and " a" stay distinct; repeats are dropped
                // and first-occurrence order is kept.
                foreach (string str in theElements.Split(ComboTypeRenderer.ELEMENT_SEPARATER))
                {
                    if (!lstItems.Contains(str))
                    {
                        lstItems.Add(str);
                    }
                }
            }

            return lstItems;
        }

        /// <summary>
        /// Get elements for the given datasource key string.
        /// Note: If this is not a known data source, it will try to get elements from ElementDataSourceMgmtSessionSingleton.Instance object.
        /// </summary>
        /// <param name="datasource">the data source key.</param>
        public string Get(string datasource) {
            // The lock makes the check-and-fill a single step for concurrent callers.
            lock (datasources) {
                if (!datasources.ContainsKey(datasource)) {
                    // On a miss, whatever the backing store returns is cached, so later calls for
                    // that key do not query it again.
                    datasources[datasource] = ElementDataSourceMgmtSessionSingleton.Instance.Get(datasource);
                }

                // After the fill above the key is always present, so the cached value is returned.
                return datasources.ContainsKey(datasource) ? datasources[datasource] : string.Empty;
            }
        }

        /// <summary>
        /// Update the specified data source with the given elements (replace existing with given one).
        /// Note: This will write to ElementDataSourceMgmtSessionSingleton.Instance object.
        /// </summary>
        /// <param name="datasource">the data source key.</param>
        /// <param name="elements">elements.</param>
        /// <returns>the resulted updated elements.</returns>
        public string Set(string datasource, string elements) {
            // Splits on ';', trims each entry, drops repeats and rejoins: " a; b;a " becomes
            // "a;b".
            elements = string.Join(ComboTypeRenderer.ELEMENT_SEPARATER.ToString(), elements.Split(ComboTypeRenderer.ELEMENT_SEPARATER).Select(e => e.Trim()).Distinct());
            lock (datasources) {
                // The backing store is written before the cache, both under the lock, so Get never
                // sees the new list before the store holds it.
                ElementDataSourceMgmtSessionSingleton.Instance.Set(datasource, elements);
                datasources[datasource] = elements;
            }
            return elements;
        }

        private static ComboBoxDataSourceUtil instance = new ComboBoxDataSourceUtil();
    }
}
