using System;

namespace CMS.SMS.Ui.Neon
{
    /// <summary>
    /// Describes the functionality available for the user configuration screen.
    /// </summary>
    public interface INeonSMSConfigView : ISMSConfigurationView
    {
        /// <summary>
        /// Event notification for the test connection click
        /// </summary>
        event Action TestConnectionClicked;

        /// <summary>
        /// Values as currently entered on screen, which can differ from the saved settings until
        /// saved.
        /// </summary>
        string Username { get; set;}
        string Password { get; set;}
        string CountryCodePrefix { get; set; }

        /// <summary>
        /// Replaces the whole credits line, used for progress, result and error text alike.
        /// </summary>
        void SetCredits(string creditsMessage);

        #region Presentation Methods

        /// <summary>
        /// Delegator method for set informational message
        /// </summary>
        /// <param name="message"></param>
        void DisplayInformationMessage(string message);

        /// <summary>
        /// Delegator method for set error message
        /// </summary>
        /// <param name="errorMessage"></param>
        void DisplayErrorMessage(string errorMessage);

        /// <summary>
        /// Paired with SetDefaultCursor around blocking calls; callers reset it in a finally block.
        /// </summary>
        void SetWaitCursor();
        void SetDefaultCursor();

        #endregion
    }
}
