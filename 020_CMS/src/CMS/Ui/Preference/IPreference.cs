using System;
using System.Collections.Generic;

namespace CMS.Ui.Preference
{
   /// <summary>
    /// An interface for system preferences.
    /// </summary>
    public interface IPreference
    {
        /// <summary>
        /// Both return whether the operation succeeded; instance selects which saved set of
        /// preferences is read or written.
        /// </summary>
        bool SavePreferences(String instance);
        bool LoadPreferences(String instance);
        Dictionary<String, Object> Preferences { get; set; }
    }
}
