/*
 * Extends the DevExpress grid view so each grid instance can save and restore its column layout
 * through PreferenceController. Keys take the form
 * "oe.ui.grid.<instance>.column.<FieldName>.<Property>", one for each of five column properties.
 * SavePreferences rebuilds the dictionary from every column and stores it. LoadPreferences reads
 * it back in two passes: it first applies VisibleIndex in ascending stored order, renumbering
 * visible columns consecutively, and then sets the remaining properties by reflection. A key that
 * fails is logged and skipped, and both methods return true.
 */
#region



using CMS.Business.Util;



using CMS.Ui.Preference;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion



namespace CMS.Ui.Forms.DataDriven 
{
    public class PreferenceGridView : global::DevExpress.XtraGrid.Views.Grid.GridView, IPreference 
    {

        /// <summary>
        /// Prefix for every key; the grid instance name is appended to it.
        /// </summary>
        private static readonly string PREFERENCE_LIST = "oe.ui.grid.";
        /// <summary>
        /// Column properties that are saved and restored; each carries a leading dot so it can be
        /// appended to a key, and the dot is stripped before reflection.
        /// </summary>
        List<string> properties = new List<string>() { ".VisibleIndex", ".Visible", ".Width", ".SortIndex", ".SortOrder" };
        private Dictionary<string, object> preferences = new Dictionary<string, object>();

        public Dictionary<string, object> Preferences 
        {
            get
            {
                return preferences;
            }
            set
            {
                preferences = value;
            }
        }
        public PreferenceGridView()
        {
        }
        /// <summary>
        /// Key parts are split on '.', so in "oe.ui.grid.Main.column.Name.Width" part 5 is "Name"
        /// and part 6 is "Width"; an instance or field name containing a dot shifts these
        /// positions.
        /// </summary>
        public bool LoadPreferences(string instance)
        { 
            var StartTime = System.DateTime.Now.Ticks;
            string preferenceListKey = string.Empty;
            string preferenceListColumnProperty = PREFERENCE_LIST + instance;
            Preferences = PreferenceController.Instance.ReadPreferences(preferenceListColumnProperty);
         
            // Pre process visiblity separately to set order. If we don't then order after load
            // may not match the grid
            var visbleIndex = 0;
            // Ordering by the stored index lets visible columns be renumbered without gaps: stored
            // values -1, 0, 3, 5 become -1, 0, 1, 2.
            foreach (var kvp in Preferences.Where(kvp => kvp.Key.Contains("VisibleIndex")).OrderBy(kvp => Convert.ToInt32(kvp.Value)))
            {
                try
                {
                    var keyParts = kvp.Key.Split('.'); 
                    if (kvp.Key.Contains(".column."))
                    {
                        var columnName = keyParts[5];
                        preferenceListKey = keyParts[6];
                        if (Columns[columnName] != null)
                        {
                            // payload only holds what we serialized along side the setter
                            if (properties.Contains(string.Format(".{0}", preferenceListKey)))
                            {
                                var currentColumn = Columns[columnName];
                                // only set preferences that are valid properties
                                var prop = currentColumn.GetType().GetProperty(preferenceListKey);
                                if (prop.PropertyType.Name == "Int32" && prop.GetSetMethod() != null)
                                {
                                    int val = -1;
                                    Int32.TryParse(Convert.ToString(kvp.Value), out val);
                                    // An unparsable value stays -1, which DevExpress treats as a
                                    // hidden column; any other value is replaced by the next
                                    // consecutive position.
                                    if (val > -1) val = visbleIndex++;
                                    currentColumn.VisibleIndex = val;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error("Failed to load list view user preferences for " + kvp.Key, ex);
                }
            }




            // The second pass skips VisibleIndex, which the first pass has already applied, and
            // handles Visible, Width, SortIndex and SortOrder.
            foreach (var kvp in Preferences.Where(kvp => !kvp.Key.Contains("VisibleIndex")))
            {
                try
                {
                    var keyParts = kvp.Key.Split('.');

                    if (kvp.Key.Contains(".column."))
                    {
                        var columnName = keyParts[5];
                        preferenceListKey = keyParts[6];
                        if (Columns[columnName] != null)
                        { 
                            // payload only holds what we serialized along side the setter
                            if (properties.Contains(string.Format(".{0}", preferenceListKey)))
                            {
                                var currentColumn = Columns[columnName];
                                var currentColumnProperties = currentColumn.GetType().GetProperty(preferenceListKey);

                                // only set preferences that are valid properties
                                if (currentColumnProperties.PropertyType.Name == "Int32" && currentColumnProperties.GetSetMethod() != null)
                                {
                                    // A failed parse writes -1 to the integer property.
                                    int val = -1; 
                                    Int32.TryParse(Convert.ToString(kvp.Value), out val);
                                    currentColumn.GetType().GetProperty(preferenceListKey).SetValue(currentColumn, val, null);
                                }
                                // Visible is the Boolean property in the list; an unparsable value
                                // sets it to false.
                                if (currentColumnProperties.PropertyType.Name == "Boolean" && currentColumnProperties.GetSetMethod() != null)
                                {
                                    bool val = false;
                                    bool.TryParse(Convert.ToString(kvp.Value), out val);
                                    currentColumn.GetType().GetProperty(preferenceListKey).SetValue(currentColumn, val, null);
                                }
                                else if (currentColumnProperties.PropertyType.Name == "ColumnSortOrder")
                                { 
                                    // The value was saved as the enum itself, so its name parses
                                    // back; an unknown value leaves the current sort order as it
                                    // is.
                                    var sortOrder = DevExpress.Data.ColumnSortOrder.None;
                                    if (Enum.TryParse(kvp.Value.ToString(), out sortOrder))
                                    {
                                        currentColumn.SortOrder = sortOrder;
                                    }
                                }
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error("Failed to load list view user preferences for " + kvp.Key, ex);
                }
            }

            return true;
        }

        /// <summary>
        /// Replaces the whole preference dictionary with the current state of every column, so
        /// entries for columns that no longer exist are dropped.
        /// </summary>
        public bool SavePreferences(string instance)
        {
            var StartTime = System.DateTime.Now.Ticks;
            var preferenceListColumnProperty = PREFERENCE_LIST + instance;
            Preferences = new Dictionary<string, object>();
            try
            {
                var columns = this.Columns.Cast<GridColumn>();

                foreach (var column in columns)
                {
                    foreach (var property in properties)
                    {
                        // Reads each property by reflection, for example column "Name" with
                        // ".Width" gives key "oe.ui.grid.<instance>.column.Name.Width".
                        Preferences[string.Format("{0}{1}{2}{3}",
                            preferenceListColumnProperty, ".column.", column.FieldName, property)] = column.GetType().GetProperty(property.Substring(1, property.Length - 1)).GetValue(column, null);
                    }
                }
                PreferenceController.Instance.SavePreferences(Preferences);
            }
            catch (Exception ex)
            {
                // If a property read or the save fails, a warning is logged and nothing from this
                // call is stored; the method still returns true.
                CMSLogger.Logger.Warn(string.Format("Failed to load list view user preferences for {0}", instance), ex);
            }

            return true;
        }

        
 

    }
}
