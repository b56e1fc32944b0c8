using System;
using CMS.Ui;
using CMS.SMS.Shared;

namespace CMS.SMS.Ui
{
    /// <summary>
    /// Pages that can be selected in the management view.
    /// </summary>
    public enum SMSManagementViewPages
    {
        SentMessages,
        Configuration
    }

    public interface ISMSManagementController
    {
        void LoadInitialView();
    }

    /// <summary>
    /// This interface defines the methods for SMS Management view.
    /// </summary>
    public interface ISMSManagementView
    {
        /// <summary>
        /// Raised with the page the user switched to.
        /// </summary>
        event Action<SMSManagementViewPages> PageSelected;
        event Action CloseClicked;
        event Action SaveConfigurationClicked;
        /// <summary>
        /// Raised when the configuration page is shown; the Neon controller reloads settings and
        /// fetches credits on it.
        /// </summary>
        event Action ConfigurationPageSelected;

        /// <summary>
        /// Paged list that shows sent messages.
        /// </summary>
        IPagedListView SentItemsView { get; }

        ISMSConfigurationView ConfigurationView { get; }

        /// <summary>
        /// Cleans up any open documents in AppMan and closes this dlg
        /// </summary>
        void CloseView();

        /// <summary>
        /// Set the title of the view
        /// </summary>
        /// <param name="title"></param>
        void SetTitle(string title);

        /// <summary>
        /// Set the description of this view used in the AppMan BreadCrumb
        /// </summary>
        /// <param name="description"></param>
        void SetDescription(string description);

        /// <summary>
        /// Shows or hides the save button
        /// </summary>
        void EnableSaveButton(bool enabled);
    }
}
