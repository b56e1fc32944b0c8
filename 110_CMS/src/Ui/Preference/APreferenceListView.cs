using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;

using CMS.Business.Util;

using CMS.Ui.Forms;

namespace CMS.Ui.Preference
{
    public abstract class APreferenceListView : ListView, IPreference
    {
        /// <summary>
        /// These are the column property names with a leading dot. Save strips the dot to find the
        /// property, and Load checks for the key suffix in this form.
        /// </summary>
        protected List<string> properties = new List<string> { ".Width", ".DisplayIndex" };
        private Dictionary<string, object> preferences = null;

        public static readonly string PREFERENCE_LIST = "oe.ui.list.";

        protected APreferenceListView()
        {

        }

        #region IPreference Members

        /// <summary>
        /// This function reads the preferences saved under the "instance" passed in from the DB.
        /// Then it loads the preferences back from the DB into the APreferenceListView
        /// </summary>
        /// <param name="instance">instance is the top level object in the list of properties stored in the DB.</param>
        /// <returns></returns>
        public virtual bool LoadPreferences(string instance)
        {
            long start = DateTime.Now.Ticks;
            string propertyName = string.Empty;
            string preferenceName = PREFERENCE_LIST + instance;

            Preferences = PreferenceController.Instance.ReadPreferences(preferenceName);

            foreach (KeyValuePair<string, object> kp in Preferences)
            {
                try
                {
                    //Columns are not part of the class, we need to preserve the values for columns separately 
                    string[] fields = kp.Key.Split('.');
                    if (kp.Key.Contains(".column."))
                    {
                        // Index 5 assumes the key layout
                        // oe.ui.list.<instance>.column.<name>.<property>. An instance name
                        // containing a dot shifts the fields, and that key is skipped or fails.
                        string colName = fields[5];
                        //we want to load the property set in the config file, which will always be the 7th one
                        propertyName = fields[6]; //(oe.ui.list.ListViewScannedFiles.column.lvcName.Width) should return "Width"

                        if (!Columns.ContainsKey(colName) || !properties.Contains(string.Format(".{0}", propertyName)))
                        {
                            continue;
                        }

                        ColumnHeader ch = Columns[colName];
                        PropertyInfo pi = ch.GetType().GetProperty(propertyName);
                        // A property name missing from ColumnHeader makes pi null. The exception
                        // that follows is caught, and only that key is skipped.
                        if (pi.PropertyType.Name == "Int32" && pi.GetSetMethod() != null)
                        {
                            int outNum = -1;
                            // When the value fails to parse, TryParse sets outNum to 0, and that 0
                            // is still applied, for example as a column Width.
                            int.TryParse(Convert.ToString(kp.Value), out outNum);

                            ch.GetType().GetProperty(propertyName).SetValue(ch, outNum, null);
                        }
                    }
                    else if (kp.Key.Contains(".Sort.Order") && ListViewItemSorter is IListViewItemSorter)
                    {
                        string sortOrder = kp.Value.ToString();
                        // Any stored value other than the Ascending name, including None, becomes
                        // Descending.
                        if (sortOrder == SortOrder.Ascending.ToString())
                        {
                            (ListViewItemSorter as IListViewItemSorter).Order = SortOrder.Ascending;
                        }
                        else
                        {
                            (ListViewItemSorter as IListViewItemSorter).Order = SortOrder.Descending;
                        }
                    }
                    else if (kp.Key.Contains(".Sort.Column") && ListViewItemSorter is IListViewItemSorter)
                    {
                        int sortColumn = int.Parse(kp.Value.ToString());
                        (ListViewItemSorter as IListViewItemSorter).Column = sortColumn;
                    }
                    else //List view itself can have sort order property and column
                    {
                        propertyName = fields[fields.Length - 1];
                        // Reflection on the runtime type means a subclass's public Int32
                        // properties can also be restored from saved keys.
                        PropertyInfo pi = this.GetType().GetProperty(propertyName);
                        if (pi == null)
                        {
                            continue;
                        }

                        if (pi.PropertyType.Name == "Int32" && pi.GetSetMethod() != null)
                        {
                            this.GetType().GetProperty(propertyName).SetValue(this, int.Parse((kp.Value).ToString()), null);
                        }
                    }
                }
                catch (Exception e)
                {
                    //Log and eat exceptions -- this shouldn't prevent startup/loading data
                    CMSLogger.Logger.Error("Failed to load list view user preferences for " + kp.Key, e);
                }
            }
            // The sort runs once after all keys, so the restored sort order and column take effect
            // together.
            this.Sort();

            CMSLogger.Logger.Debug("Loaded user preferences for " + instance + " in " + new TimeSpan(DateTime.Now.Ticks - start).ToString());
            return true;
        }

        /// <summary>
        /// This function returns the datamember which contains the preferences of the APreferenceListView
        /// </summary>
        public Dictionary<string, object> Preferences
        {
            get { return this.preferences; }
            set { this.preferences = value; }
        }

        /// <summary>
        /// The column properties we want to save are:
        /// .Width - width of the column
        /// .DisplayIndex - order in which the columns are displayed in the ListView
        /// If you do add more column properties, then add them into the properties list of APreferenceListView as: ".PropertyName".
        /// 
        /// The list view's own Width and Height are saved as well, together with the sort order and sort column
        /// when the ListViewItemSorter is an IListViewItemSorter.
        /// 
        /// if you add new objects that you want to save you will have to tweek the LoadPreferences method to deal with the new types that you're loading in.
        /// </summary>
        /// <param name="instance">instance is the top level object of which to save the properties for, these object are what's loaded back into the ui with LoadPreferences and used to display and configure the ui.</param>
        /// <returns></returns>
        public virtual bool SavePreferences(string instance)
        {
            long start = DateTime.Now.Ticks;
            string preferenceName = PREFERENCE_LIST + instance;

            // Preferences is rebuilt on every save. A new column name or a removed property
            // changes the set of stored keys.
            Preferences = new Dictionary<string, object>();
            // save the width of each column and the display order of each column
            try
            {
                foreach (ColumnHeader ch in Columns)
                {
                    foreach (string property in properties)
                    {
                        string key = preferenceName + ".column." + ch.Name + property;

                        Preferences[key] = ch.GetType().GetProperty(property.Substring(1, property.Length - 1)).GetValue(ch, null);
                    }
                }

                //Dictionary doesn't allow the same key to be added, make sure that for each ListView that we call SavePreferences on, it has a unique instance name.
                Preferences.Add(PREFERENCE_LIST + instance + ".Width", this.Width);
                // Add throws if an earlier key matches. That happens when a column name makes a
                // column key equal to these keys, and the whole save is then skipped.
                Preferences.Add(PREFERENCE_LIST + instance + ".Height", this.Height);
                IListViewItemSorter listSorter = ListViewItemSorter as IListViewItemSorter;
                if (listSorter != null)
                {
                    // The order is stored as the SortOrder enum, and Load compares its ToString
                    // text against Ascending.
                    Preferences.Add(PREFERENCE_LIST + instance + ".Sort.Order", listSorter.Order);
                    Preferences.Add(PREFERENCE_LIST + instance + ".Sort.Column", listSorter.Column);
                }

                PreferenceController.Instance.SavePreferences(Preferences);
            }
            catch (Exception e)
            {
                //Log and eat exceptions -- this shouldn't prevent startup/loading data
                CMSLogger.Logger.Warn("Failed to load list view user preferences for " + instance, e);
            }

            CMSLogger.Logger.Debug("Saved user preferences for " + instance + " in " + new TimeSpan(DateTime.Now.Ticks - start).ToString());
            return true;
        }
        #endregion

    }
}
