using System;
using System.Collections.Generic;

using CMS.Business.Util;

namespace CMS.Ui.Preference
{
    /// <summary>
    /// Helper methods for dealing with preferences.
    /// </summary>
    public static class PreferenceHelper
    {
        /// <summary>
        /// Gets the int value for the specified key as returned from the preferences. 
        /// </summary>
        /// <param name="prefs">Preferences</param>
        /// <param name="key">Preference key to retrieve</param>
        /// <returns>The preferences value or -1 if not found.</returns>
        public static int GetIntPref(Dictionary<string, object> prefs, string key)
        {
            // Stored in the preferences as a string so we need to parse this back. 
            try
            {
                // Returns -1 both for a missing key and for an unparsable value, so a stored -1
                // cannot be told apart from either. A null dictionary also ends in -1 through the
                // catch.
                if (!prefs.ContainsKey(key))
                {
                    return -1;
                }
                string sWidth = prefs[key] as string;
                return Int32.Parse(sWidth);
            }
            catch (Exception f)
            {
                CMSLogger.Logger.Error("Failed to parse int pref for " + key, f);
                // Default to -1 so that the form can check for this
                return -1;
            }
        }
    }
}
