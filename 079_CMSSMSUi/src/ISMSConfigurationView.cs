/*
 * Declares a configuration screen that loads account settings, raises Dirty on edits, and saves.
 */
using System;

namespace CMS.SMS.Ui
{
    public interface ISMSConfigurationView
    {
        bool IsDirty {get; set;}

        event Action Dirty;

        void LoadConfiguration(string username, string password, string countryCodePrefix);
        void Save();
    }
}
