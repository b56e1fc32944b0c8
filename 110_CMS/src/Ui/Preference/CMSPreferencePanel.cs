using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.Util;

using CMS.Ui.Util;
using System.Reflection;

namespace CMS.Ui.Preference
{
    public class CMSPreferencePanel : Panel, IPreference
    {

        // The top-level key for each preference setting
        private static string PREFERENCE_PANEL = "oe.ui.panel.";
        private Dictionary<string, object> preferences = null;

        #region IPreference Members

        /// <summary>
        /// This function reads the preferences for the CMSPreferencePanel that are under the "instance" passed in from the DB.  These
        /// preferences are stored as key value pairs with a Text key and its value.  Integer values are applied to the matching properties of the panel.
        /// </summary>
        /// <param name="instance">The instance is the name of the CMSPreferencePanel that should have its preferences read.</param>
        /// <returns></returns>
        public bool LoadPreferences(string instance)
        {
            long start = DateTime.Now.Ticks;
            string property = string.Empty;
            string preferenceName = PREFERENCE_PANEL + instance;

            Preferences = PreferenceController.Instance.ReadPreferences(preferenceName);

            foreach (KeyValuePair<string, object> kp in Preferences)
            {
                try
                {
                    string[] fields = kp.Key.Split('.');
                    // The last dot-separated field is taken as the property name, so only direct
                    // Int32 properties of the panel, such as Height and Width, can be restored.
                    property = fields[fields.Length - 1];
                    PropertyInfo pi = GetType().GetProperty(property);

                    if (pi != null && pi.PropertyType.Name == "Int32")
                    {
                        int val = int.Parse(kp.Value.ToString());

                        int? value = pi.GetValue(this, null) as int?;

                        // The value is set only when it differs, which avoids extra resize and
                        // layout work when nothing changed.
                        if (value.HasValue && value.Value != val)
                        {
                            pi.SetValue(this, int.Parse((kp.Value).ToString()), null);
                        }
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Warn("Failed to load panel preference setting: " + kp.Key, e);
                }
            }

            CMSLogger.Logger.Debug("Loaded user preferences for " + instance + " in " + new TimeSpan(DateTime.Now.Ticks - start).ToString());
            return true;
        }

        /// <summary>
        /// This function returns the preferences for the CMSPreferencePanel
        /// </summary>
        public Dictionary<string, object> Preferences
        {
            get { return this.preferences; }
            set { this.preferences = value; }
        }

        //These preferences are key value pairs wherein the key is the property name in the control, and value is the property's value.
        //The key is formatted with dots.  For example if the panel's instance name is "TopPanel" and the property's name is "Width" then the following would be the Key "oe.ui.panel.TopPanel.Width".  The actual value of Width might be 100. 
        /// <summary>
        /// This function takes the Height and Width of this instance of CMSPreferencePanel and puts them in the DB.
        /// </summary>
        /// <param name="instance">Each CMSPreferencePanel should have a unique name that it is uploaded to the DB under.</param>
        /// <returns>True or False if it succeeded</returns>
        public bool SavePreferences(string instance)
        {
            long start = DateTime.Now.Ticks;

            // Keys are case-insensitive here, unlike the list view's dictionary, so instance names
            // that differ only in case save under one key.
            Preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

            try
            {
                Preferences.Add(PREFERENCE_PANEL + instance + ".Height", this.Height);
                Preferences.Add(PREFERENCE_PANEL + instance + ".Width", this.Width);

                PreferenceController.Instance.SavePreferences(Preferences);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Warn("Failed to save Panel preferences", e);
            }

            CMSLogger.Logger.Debug("Saved user preferences for " + instance + " in " + new TimeSpan(DateTime.Now.Ticks - start).ToString());

            return true;
        }
        #endregion
    }
}
