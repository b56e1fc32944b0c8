using System;


namespace iManage.Jalravel.Client.Views
{
    /// <summary>
    /// iManage Options Tab interface.
    /// </summary>
    public interface IiManageOptionsTab
    {
        /// <summary>
        /// Gets current tab enabled setting
        /// </summary>
        bool IsEnabled { get; }

        /// <summary>
        /// Gets the tab name.
        /// </summary>
        string TabName { get; }

        /// <summary>
        /// Loads the tab setting
        /// </summary>
        void LoadSettings();

        /// <summary>
        /// Saves the settings
        /// </summary>
        void SaveSettings();

        /// <summary>
        /// Enables the dirty check
        /// </summary>
        void EnableDirtyCheck();

        /// <summary>
        /// Disables the dirty check
        /// </summary>
        void DisableDirtyCheck();

        /// <summary>
        /// Gets or sets the event that is raised when a control changes.
        /// </summary>
        EventHandler ControlChanged { get; set; }
    }
}
