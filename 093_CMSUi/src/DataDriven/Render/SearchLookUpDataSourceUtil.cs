/*
 * Builds the distinct option list for a search lookup combo and caches named lookup datasources as
 * element strings. GetDistinctElements takes combo items from configuration, narrowing them to the
 * bracketed category block that best fits the edited entity's category and instance. It then
 * appends the elements of a named datasource fetched from ComboBoxDataSourceUtil, splits the
 * result and removes duplicates. Get and Set read and write a case-insensitive name-to-elements
 * cache held by the single shared instance, loading misses from
 * ElementDataSourceMgmtSessionSingleton and writing Set values through to it. The nested
 * EventSink, registered when the instance is created, refreshes this cache and the combo
 * datasource cache, and every shown access to the cache is locked.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Collections;

using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Notification;
using CMS.Business.Elements;
using CMS.Config;
using CMS.Ui.Util;

namespace CMS.Ui.DataDriven.Render
{
    /// <summary>
    /// Only one instance exists, made through the private constructor by the static field; callers
    /// reach it through Instance.
    /// </summary>
    public class SearchLookUpDataSourceUtil
    {
        /// <summary>
        /// Created when the type is first initialised, so the notification registration in the
        /// constructor happens once per application domain.
        /// </summary>
        static SearchLookUpDataSourceUtil instance = new SearchLookUpDataSourceUtil();

        public static SearchLookUpDataSourceUtil Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// A Dictionary<name, elements>
        /// </summary>
        Dictionary<string, string> datasources = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        private SearchLookUpDataSourceUtil()
        {
            // Subscribes a new EventSink to "DataSourceElements" UPDATE notifications, so pushed
            // changes reach the cache without a reload.
            BusinessAdapter.Instance.Notification.Register(new EventSink(), "DataSourceElements", NotificationType.UPDATE);
        }

        /// <summary>
        /// Loads the comboitems, based on configuration options
        /// </summary>
        /// <param name="configAttributes">Hashtable with config attributes</param>
        /// <param name="ddInfo">the datadriven info object that contains the attribute the panel relates to</param>
        /// <param name="attributeModel">the attributemodel that defined the attribute that the panel relates to</param>
        /// <param name="comboModel">the attributemodel that defined the combotype panel</param>
        public List<string> GetDistinctElements(Hashtable configAttributes, IDataDrivenInfo ddInfo, IDataDrivenAttributeModel attributeModel, IDataDrivenModel comboModel)
        {
            // Filled last from the combined item string, and stays empty when neither configured
            // items nor datasource elements are found.
            List<string> result = new List<string>();

            string comboitems = string.Empty;
            string datasourceElements = string.Empty;

            // get combo items from XML
            if (configAttributes.ContainsKey(ComboTypeRenderer.COMBO_ITEMS) == true)
            {
                // The raw string may hold bracketed category blocks. It is narrowed to one block
                // only when it contains a category separator, an info object is configured and
                // ddInfo is present; otherwise it is used as it is, brackets included.
                comboitems = (string)configAttributes[ComboTypeRenderer.COMBO_ITEMS];
                // get items for this combo type
                if (comboitems.IndexOf(ComboTypeRenderer.CATEGORY_SEPARATER) != -1)
                {
                    if (configAttributes.ContainsKey(ADefaultRenderer.INFO_OBJECT) == true)
                    {
                        if (ddInfo != null)
                        {
                            // Category and instance come from the edited entity's model
                            // attributes, and missing ones become empty so the lookups below never
                            // see null.
                            string category = ddInfo.Model.Attributes[ADefaultRenderer.CATEGORY];
                            string instance = ddInfo.Model.Attributes[ADefaultRenderer.INSTANCE];

                            if (category == null) { category = string.Empty; }
                            if (instance == null) { instance = string.Empty; }
                            // Joined with no separator, so category "Sales" and instance "EU" give
                            // the key "SalesEU".
                            string combocategory = String.Format("{0}{1}", category, instance);

                            Dictionary<string, string> categoryitems = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                            // The lazy pattern takes each shortest bracketed segment in turn, so
                            // "[a][b]" yields two matches rather than one spanning both; the
                            // configured timeout bounds matching time.
                            foreach (Match m in new Regex(@"\[.*?\]", RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Matches(comboitems))
                            {
                                // Drops the enclosing brackets: a 6-character match "[abcd]"
                                // becomes Substring(1, 4), which is "abcd".
                                string completeMatchValue = m.Value.Substring(1, m.Value.Length - 2);
                                string categoryMatch = string.Empty;

                                // Only the first separator splits. The text before it is the
                                // category key, and everything after it, including any later
                                // separators, is the item list. A segment without a separator
                                // keeps the empty key and becomes the default block.
                                int splitIndex = completeMatchValue.IndexOf(ComboTypeRenderer.CATEGORY_SEPARATER);
                                if (splitIndex != -1)
                                {
                                    categoryMatch = completeMatchValue.Substring(0, splitIndex);
                                    completeMatchValue = completeMatchValue.Substring(splitIndex + 1, completeMatchValue.Length - (splitIndex + 1));
                                }

                                // Indexer assignment, so a later segment with the same key
                                // (compared ignoring case) replaces an earlier one instead of
                                // throwing.
                                categoryitems[categoryMatch] = completeMatchValue;
                            }

                            // The most specific block wins: category plus instance, then category
                            // alone, then instance alone, then the default block; if none is
                            // found, no configured items are offered. With both values empty,
                            // combocategory is the empty key and selects the default block at
                            // once.
                            if (categoryitems.ContainsKey(combocategory) == true)
                            {
                                comboitems = categoryitems[combocategory];
                            }
                            else if (categoryitems.ContainsKey(category) == true)
                            {
                                comboitems = categoryitems[category];
                            }
                            else if (categoryitems.ContainsKey(instance) == true)
                            {
                                comboitems = categoryitems[instance];
                            }
                            else if (categoryitems.ContainsKey(string.Empty) == true)
                            {
                                comboitems = categoryitems[string.Empty];
                            }
                            else { comboitems = string.Empty; }
                        }
                    }
                }
            }


            string datasource = string.Empty;

            // get the datasource from XML configuration
            if (configAttributes.ContainsKey(ComboTypeRenderer.DATASOURCE) == true)
            {
                // custom datasource
                if (String.Compare((string)configAttributes[ComboTypeRenderer.DATASOURCE], bool.TrueString, true) != 0 &&
                    String.Compare((string)configAttributes[ComboTypeRenderer.DATASOURCE], bool.FalseString, true) != 0)
                {
                    // Any value other than True or False, compared ignoring case, is taken as the
                    // datasource name itself.
                    datasource = (string)configAttributes[ComboTypeRenderer.DATASOURCE];
                }
                // default datasource
                else if (ddInfo != null && String.Compare((string)configAttributes[ComboTypeRenderer.DATASOURCE], bool.TrueString, true) == 0)
                {
                    // Reached only for True with a ddInfo; False, or True without ddInfo, leaves
                    // the name empty. The default name joins four dotted parts: model ID "Order",
                    // attribute "Status", category "Sales" and an empty instance give
                    // "Order.Status.Sales.".
                    string category = ddInfo.Model.Attributes[ADefaultRenderer.CATEGORY];
                    string instance = ddInfo.Model.Attributes[ADefaultRenderer.INSTANCE];

                    if (category == null) { category = string.Empty; }
                    if (instance == null) { instance = string.Empty; }

                    //category, instance
                    datasource = string.Format("{0}.{1}.{2}.{3}", comboModel.ID, attributeModel != null ? attributeModel.Name : string.Empty, category, instance);
                }

                // Runs whenever a DATASOURCE key exists, with whatever name was chosen above, even
                // an empty one. The elements come from ComboBoxDataSourceUtil, not from this
                // class's own cache.
                datasourceElements = ComboBoxDataSourceUtil.Instance.Get(datasource);

            }

            // comboitems is null when the configured value was null, and that case is treated as
            // no items.
            string completeitemlist = comboitems ?? string.Empty;

            // see if we have a datasource specified
            if (string.IsNullOrEmpty(datasourceElements) == false)
            {
                // The element separator goes in only between two non-empty parts, so a datasource
                // alone gets no leading separator; Trim then strips outer whitespace from the
                // joined string.
                string separater = string.IsNullOrEmpty(completeitemlist) == false ? ComboTypeRenderer.ELEMENT_SEPARATER.ToString() : string.Empty;
                completeitemlist = string.Format("{0}{1}{2}", completeitemlist, separater, datasourceElements).Trim();
            }


            if (string.IsNullOrEmpty(completeitemlist) == false)
            {
                // Each piece, including empty pieces from adjacent separators, is added once in
                // first-seen order. List.Contains compares exactly, so items differing only in
                // case are both kept.
                foreach (string item in completeitemlist.Split(ComboTypeRenderer.ELEMENT_SEPARATER))
                {
                    if (result.Contains(item) == false)
                    {
                        result.Add(item);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gets a lookup combo datasource.
        /// </summary>
        /// <param name="datasource">The lookup combo datasource name.</param>
        /// <returns>A string of elements for the lookup combo datasource.</returns>
        public string Get(string datasource)
        {
            // Locked on the same dictionary as Set and EventSink, so a load and a notification
            // update cannot interleave on the cache.
            lock (datasources)
            {
                // Lazy load: a miss fetches from ElementDataSourceMgmtSessionSingleton while
                // holding the lock and caches the result, even null or empty. The store is
                // therefore asked at most once per name, and later changes arrive only through Set
                // or a notification.
                if (datasources.ContainsKey(datasource) == false)
                {
                    datasources[datasource] = ElementDataSourceMgmtSessionSingleton.Instance.Get(datasource);
                }

                return datasources.ContainsKey(datasource) ? datasources[datasource] : string.Empty;
            }
        }

        /// <summary>
        /// Gets or creates a lookup combo datasource.
        /// </summary>
        /// <param name="datasource">The lookup combo datasource name.</param>
        /// <param name="elements">The elements for the lookup combo datasource.</param>
        /// <returns>The elements for the lookup combo datasource.</returns>
        public string Set(string datasource, string elements)
        {
            // The session store is written before the cache, outside the lock; if it throws, the
            // cache keeps its old value.
            ElementDataSourceMgmtSessionSingleton.Instance.Set(datasource, elements);

            lock (datasources)
            {
                datasources[datasource] = elements;
            }

            // Returns the argument unchanged, so a caller can store and use the value in one
            // expression.
            return elements;
        }

        /// <summary>
        /// Event sink to receive updates to the datasource
        /// </summary>
        [Serializable]
        public class EventSink : INotificationSink
        {
            /// <summary>
            /// Event recieves the new event
            /// </summary>
            /// <param name="newEvent">The event arguments</param>
            public void OnEvent(ObjectEventArgs newEvent)
            {
                // Events whose payload is not a two-element string array are ignored.
                string[] datasourceinfo = newEvent.EventObject as string[];

                if (datasourceinfo == null || datasourceinfo.Length != 2)
                {
                    return;
                }

                // Payload order is fixed: index 0 is the datasource name and index 1 is its
                // element string.
                string name = datasourceinfo[0];
                string datasource = datasourceinfo[1];

                // Updates this class's own cache and forwards to the combo datasource cache.
                lock (Instance.datasources)
                {
                    // Only the two in-memory caches change here, under the same lock as Get and
                    // Set; ElementDataSourceMgmtSessionSingleton is not written.
                    Instance.datasources[name] = datasource;
                }
                ComboBoxDataSourceUtil.Instance.Set(name, datasource);
            }
        }
    }
}
