using System;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// A plug-in page of the Integrations options tab: it loads and saves its settings and tells
    /// of changes while its dirty check is on.
    /// </summary>
    public interface IIntegrationOptionsTab
    {
        EventHandler ControlChanged { get; set; }

        string TabName { get; }

        bool IsEnabled { get; }

        void LoadSettings();

        void SaveSettings();

        void EnableDirtyCheck();

        void DisableDirtyCheck();
    }
}
