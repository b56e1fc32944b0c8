/*
 * Declares the operations that the Outlook and Word bridge interfaces both inherit by extending
 * it: preferences, users, configuration values, recently used cases and new time entries.
 */
using System.Collections.Generic;
using System.ServiceModel;
using ValvaTor;

namespace CMS.Ui.Office.AddIns
{
    public interface IOfficeBridgeBase
    {
        bool SavePreferences(Dictionary<string, string> preferences);

        Dictionary<string,string> ReadPreferences();

        Dictionary<int, string> GetUsers();

        string GetConfigValue(string key);

        Dictionary<int, string> GetRecentlyUsedCases();

        void NewTimeEntry(AddinCostObject properties);
    }
}
