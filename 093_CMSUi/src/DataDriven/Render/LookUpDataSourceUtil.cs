/*
 * Resolves the list of choices a lookup combo shows, and keeps a case-insensitive cache of named
 * element data sources. GetDistinctElements takes the literal combo items from the configuration
 * and, when they are grouped, narrows them to the group that matches the record's category and
 * instance. It then adds elements fetched from a named or derived data source, splits the result
 * and removes duplicates. Get fills the cache lazily from the session-level element store, and Set
 * writes through to both that store and the cache. The single instance registers an EventSink for
 * "DataSourceElements" update notifications, so pushed updates pass through Set and replace cached
 * entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using CMS.Business.DataDriven;
using CMS.Business.Notification;

namespace CMS.Ui.DataDriven.Render
{
    /// <summary>
    /// A utility class to handle the LookUp DataSources
    /// </summary>
    public class LookUpDataSourceUtil
    {
        #region Singleton

        /// <summary>
        /// Singleton
        /// </summary>
        private static LookUpDataSourceUtil instance = new LookUpDataSourceUtil();

        /// <summary>
        /// Gets unique instance
        /// </summary>
        public static LookUpDataSourceUtil Instance
        {
            get
            {
                return LookUpDataSourceUtil.instance;
            }
        }

        #endregion

        #region Member Fields

        /// <summary>
        /// Maps elements by DataSource (category, duration, desks, confrooms, etc)
        /// </summary>
        private Dictionary<string, string> datasources = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Private singleton constructor
        /// </summary>
        private LookUpDataSourceUtil()
        {
            // Registration runs once, in the private constructor called by the static field
            // initializer, so every "DataSourceElements" update reaches the one shared cache
            // through EventSink.OnEvent.
            CMS.Ui.Util.BusinessAdapter.Instance.Notification.Register(new EventSink(), "DataSourceElements", NotificationType.UPDATE);
        }

        #endregion

        #region Member Methods

        /// <summary>
        /// Retrieve the list of distinct Elements for a given config attributes
        /// </summary>
        /// <param name="configAttributes">configuration options</param>
        /// <param name="ddInfo">the model's element data</param>
        /// <param name="attributeModel">the attribute configuration</param>
        /// <param name="comboModel">the model owning the combo</param>
        /// <returns>list of distinct Elements</returns>
        public List<string> GetDistinctElements
        (
            Hashtable configAttributes,
            IDataDrivenInfo ddInfo,
            IDataDrivenAttributeModel attributeModel,
            IDataDrivenModel comboModel
        )
        {
            // comboitems
            List<string> elements = new List<string>();

            // Stays empty when there is no COMBO_ITEMS entry, so the result then comes only from
            // the data source.
            string comboItemStr = string.Empty;

            if (configAttributes.ContainsKey(ComboTypeRenderer.COMBO_ITEMS))
            {
                comboItemStr = (string)configAttributes[ComboTypeRenderer.COMBO_ITEMS];

                // Grouped mode applies only when the items text contains the category separator,
                // the configuration names an info object and a record is supplied; otherwise the
                // whole items text is used as is.
                if (comboItemStr.IndexOf(ComboTypeRenderer.CATEGORY_SEPARATER) != -1 &&
                     configAttributes.ContainsKey(ADefaultRenderer.INFO_OBJECT) &&
                     ddInfo != null)
                {
                    string categoryStr = ddInfo.Model.Attributes[ADefaultRenderer.CATEGORY];
                    string instanceStr = ddInfo.Model.Attributes[ADefaultRenderer.INSTANCE];

                    if (categoryStr == null)
                    {
                        categoryStr = string.Empty;
                    }

                    if (instanceStr == null)
                    {
                        instanceStr = string.Empty;
                    }

                    // Category and instance are joined with no separator, so category "Door" and
                    // instance "2" give the key "Door2".
                    string compareStr = string.Format("{0}{1}", categoryStr, instanceStr);

                    Dictionary<string, string> itemDic = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

                    // The lazy pattern takes each bracketed group separately, so "[a][b]" yields
                    // "[a]" and "[b]" rather than one match spanning both; text outside brackets
                    // is ignored.
                    foreach (Match match in Regex.Matches( comboItemStr, @"\[.*?\]", RegexOptions.IgnoreCase, Config.CMSConfigurationSettings.RegexTimeout ))
                    {
                        string elementsStr = match.Value.Substring( 1, match.Value.Length - 2 );

                        string settingStr = string.Empty;

                        int colonPos = elementsStr.IndexOf( ComboTypeRenderer.CATEGORY_SEPARATER );

                        // Only the first separator splits the group: the text before it is the key
                        // and the rest is the group's elements; a group with no separator gets the
                        // empty key and acts as the default.
                        if (colonPos != -1)
                        {
                            settingStr = elementsStr.Substring(0, colonPos);
                            elementsStr = elementsStr.Substring(colonPos + 1, elementsStr.Length - (colonPos + 1));
                        }

                        // A later group with the same key, compared case-insensitively, replaces
                        // an earlier one.
                        itemDic[settingStr] = elementsStr;
                    }

                    // Tries the most specific group first: category plus instance, then category,
                    // then instance, then the default group; if none match, no literal items
                    // remain. Example: category "Door" and instance "2" try "Door2", "Door", "2"
                    // and then "".
                    if (itemDic.ContainsKey(compareStr))
                    {
                        comboItemStr = itemDic[compareStr];
                    }
                    else if (itemDic.ContainsKey(categoryStr))
                    {
                        comboItemStr = itemDic[categoryStr];
                    }
                    else if (itemDic.ContainsKey(instanceStr))
                    {
                        comboItemStr =itemDic[instanceStr] ;
                    }
                    else if (itemDic.ContainsKey(string.Empty))
                    {
                        comboItemStr = itemDic[string.Empty];
                    }
                    else
                    {
                        comboItemStr = string.Empty;
                    }
                }
            }

            // datasource
            string datasourceStr = string.Empty;
            string dsElementsStr = string.Empty;

            if (configAttributes.ContainsKey(ComboTypeRenderer.DATASOURCE))
            {
                // A value other than "true" or "false", in any casing, is taken as the data source
                // name itself.
                if (String.Compare((string)configAttributes[ComboTypeRenderer.DATASOURCE], Boolean.TrueString, true) != 0 &&
                    String.Compare((string)configAttributes[ComboTypeRenderer.DATASOURCE], Boolean.FalseString, true) != 0)
                {
                    datasourceStr = (string)configAttributes[ComboTypeRenderer.DATASOURCE];
                }
                else if ( ddInfo != null && String.Compare((string)configAttributes[ComboTypeRenderer.DATASOURCE], Boolean.TrueString, true) == 0 )
                {
                    // With "true" and a record present, the name is built from the model ID,
                    // attribute name, category and instance joined by dots, e.g.
                    // "12.Status.Door.2"; a null attribute model leaves that part empty.
                    string categoryStr = ddInfo.Model.Attributes[ADefaultRenderer.CATEGORY];
                    string instanceStr = ddInfo.Model.Attributes[ADefaultRenderer.INSTANCE];

                    if (categoryStr == null)
                    {
                        categoryStr = string.Empty;
                    }

                    if (instanceStr == null)
                    {
                        instanceStr = string.Empty;
                    }

                    datasourceStr = string.Format("{0}.{1}.{2}.{3}"
                      , comboModel.ID
                      , attributeModel != null ? attributeModel.Name : string.Empty
                      , categoryStr
                      , instanceStr);
                }

                // These elements come from ComboBoxDataSourceUtil, not from this class's cache;
                // with "false", or "true" without a record, the name passed is empty.
                dsElementsStr = ComboBoxDataSourceUtil.Instance.Get(datasourceStr);
            }

            string allElementsStr = comboItemStr ?? string.Empty;

            if (!string.IsNullOrEmpty(dsElementsStr))
            {
                // The element separator is inserted only when literal items exist, so data-source
                // elements alone are not preceded by an empty entry; the joined text is trimmed at
                // both ends.
                string separaterStr = !string.IsNullOrEmpty(allElementsStr) ? ComboTypeRenderer.ELEMENT_SEPARATER.ToString() : string.Empty;

                allElementsStr = string.Format("{0}{1}{2}", allElementsStr, separaterStr, dsElementsStr).Trim();
            }

            if (!string.IsNullOrEmpty(allElementsStr))
            {
                // Keeps the first occurrence of each element, in order; the duplicate check is
                // case-sensitive, so "A" and "a" both stay.
                foreach (string element in allElementsStr.Split(ComboTypeRenderer.ELEMENT_SEPARATER))
                {
                    if (!elements.Contains(element))
                    {
                        elements.Add(element);
                    }
                }
            }

            return elements;
        }

        /// <summary>
        /// Gets the elements of the data source
        /// </summary>
        /// <param name="datasource">cms.component such as .category or .humanresource or .desks</param>
        /// <returns>CR separated elements</returns>
        public string Get(string datasource)
        {
            // On a miss the session-level store is queried once and its result is cached. Later
            // calls for the same name, in any letter case, are answered from the cache until Set
            // replaces the entry.
            if (!this.datasources.ContainsKey(datasource))
            {
                this.datasources[datasource] = Business.Elements.ElementDataSourceMgmtSessionSingleton.Instance.Get(datasource);
            }

            return this.datasources.ContainsKey(datasource) ? this.datasources[datasource] : string.Empty;
        }

        /// <summary>
        /// Sets the elements of the data source
        /// </summary>
        /// <param name="datasource">cms.component such as .category or .humanresource or .desks</param>
        /// <param name="elements">elements separated by CR, example "door closing time\r\ndoor opening time\r\npump time\r\none more"</param>
        /// <returns>saved elements</returns>
        public string Set(string datasource, string elements)
        {
            // The store is written before the cache, so if the store call throws, the cached value
            // stays unchanged.
            Business.Elements.ElementDataSourceMgmtSessionSingleton.Instance.Set(datasource, elements);

            this.datasources[datasource] = elements;

            return elements;
        }

        #endregion

        /// <summary>
        /// Event sink to handle LookUpDataSource updates
        /// </summary>
        [Serializable]
        public class EventSink : INotificationSink
        {
            /// <summary>
            /// Implementation of INotificationSink
            /// </summary>
            /// <param name="newEvent"></param>
            public void OnEvent(ObjectEventArgs newEvent)
            {
                // The event object must be a two-item string array holding the data source name
                // and then its elements; anything else is ignored. Going through Set also writes
                // the pushed value back to the session store.
                string[] updateItems = newEvent.EventObject as string[];

                if (updateItems == null || updateItems.Length != 2)
                {
                    return;
                }

                LookUpDataSourceUtil.Instance.Set(updateItems[0], updateItems[1]);
            }
        }
    }
}
