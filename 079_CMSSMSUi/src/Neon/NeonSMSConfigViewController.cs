/*
 * Connects a Neon SMS configuration view to the management window and a NeonSMSSender. The
 * constructor subscribes to the view's test-connection event and the management view's save and
 * page-selected events, and those three handlers drive all the work. Selecting the configuration
 * page loads the sender's current settings into the view and starts a BackgroundWorker that
 * fetches remaining credits. A failure comes back as a progress report carrying an error code, and
 * a success comes back as the worker result. Testing a connection uses the credentials on screen,
 * then writes the credentials read beforehand back onto the sender.
 */
using log4net;
using System;
using CMS.SMS.Shared;
using CMS.SMS.Shared.Neon;
using System.ComponentModel;

namespace CMS.SMS.Ui.Neon
{
    public class NeonSMSConfigViewController
    {
        /// <summary>
        /// Passed as the progress UserState when fetching credits throws; the progress handler
        /// compares against it to show the failure text.
        /// </summary>
        private const string GetCreditsWorkerErrorCode = "GetCreditsWorkerFailed";

        private INeonSMSConfigView _configView = null;
        private NeonSMSSender _smsSender = null;
        private ISMSManagementView _managementView = null;

        private ILog _logger = null;

        /// <summary>
        /// A new worker is created on every configuration-page selection, so this field refers only
        /// to the latest one.
        /// </summary>
        private BackgroundWorker _getCreditsWorker = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="view"></param>
        /// <param name="smsSender"></param>
        /// <param name="managementView"></param>
        /// <param name="logger"></param>
        public NeonSMSConfigViewController(INeonSMSConfigView view, NeonSMSSender smsSender, ISMSManagementView managementView, ILog logger)
        {
            _configView = view;
            _smsSender = smsSender;
            _managementView = managementView;
            
            _logger = logger;

            // Dereferenced immediately, so view and managementView must not be null.
            _configView.TestConnectionClicked +=new Action(OnViewTestConnectionClicked);

            _managementView.SaveConfigurationClicked += new Action(OnSaveConfigurationClicked);
            _managementView.ConfigurationPageSelected += new Action(OnManagementViewConfigPageSelected);
        }

        /// <summary>
        /// Event handler for the test connection. 
        /// Tests the credentials entered on the screen and restores the saved ones afterwards.
        /// </summary>
        private void OnViewTestConnectionClicked()
        {
            // Initialised so the finally block has values even if SetWaitCursor throws before the
            // sender's credentials are read; in that case the sender gets empty strings.
            string currentUsername = string.Empty;
            string currentPassword = string.Empty;

            try
            {
                _configView.SetWaitCursor();

                // save these credentials temporarily
                currentUsername = _smsSender.Username;
                currentPassword = _smsSender.Password;

                // test login using the credentials from the config screen
                _smsSender.TestConnection(_configView.Username, _configView.Password);

                _configView.DisplayInformationMessage("Successfully connected to SMS account");
            }
            catch (Exception ex)
            {
                // Any exception, including ones unrelated to credentials, produces this same
                // message, and the details go only to the log.
                _configView.DisplayErrorMessage("Failed to connect to the SMS account - please verify that user name and password are correct.");
                _logger.Error(ex);
            }
            finally
            {
                // Runs on success and failure, putting back the credentials read before the test
                // so testing does not leave the sender using the on-screen login.
                _smsSender.Username = currentUsername;
                _smsSender.Password = currentPassword;

                _configView.SetDefaultCursor();
            }              
                        
        }

        /// <summary>
        /// Event handler for the save configuration click
        /// </summary>
        private void OnSaveConfigurationClicked()
        {
            // Persists the values on screen, not those held by the sender, then clears the dirty
            // flag and disables Save.
            _smsSender.SaveConfiguration(_configView.Username, _configView.Password, _configView.CountryCodePrefix);
            _configView.IsDirty = false;
            _managementView.EnableSaveButton(false);
        }

        private void OnManagementViewConfigPageSelected()
        {
            _configView.LoadConfiguration(_smsSender.Username, _smsSender.Password, _smsSender.CountryCodePrefix);
            _configView.SetCredits("Calculating remaining credits..");

            _getCreditsWorker = new BackgroundWorker();
            // Required so AsynchSetCredits can call ReportProgress; without it ReportProgress
            // throws InvalidOperationException.
            _getCreditsWorker.WorkerReportsProgress = true;

            // start the asynchronous thread to fetch the credits
            _getCreditsWorker.DoWork += new DoWorkEventHandler(AsynchSetCredits);

            _getCreditsWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnCreditWorkerCompleted);
            _getCreditsWorker.ProgressChanged += new ProgressChangedEventHandler(OnCreditsWorkerReportProgress);
            _getCreditsWorker.RunWorkerAsync();
        }

        private void OnCreditsWorkerReportProgress(object sender, ProgressChangedEventArgs e)
        {
            // Only a string UserState is treated as a signal; any other report is ignored.
            if (!(e.UserState is string))
            {
                return;
            }

            var error = e.UserState as string;
            if (string.Compare(error, GetCreditsWorkerErrorCode) == 0)
            {
                _configView.SetCredits("It is not possible retrieve remaining credits at this time.");
            }
        }

        private void OnCreditWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On failure DoWork leaves Result null, so nothing is written here and the error text
            // set by the progress handler remains.
            if (!(e.Result is double))
            {
                return;
            }

            var credits = (double)e.Result;

            // Two decimal places: for example 12.5 becomes "You have 12.50 credits remaining".
            _configView.SetCredits(string.Format("You have {0:0.00} credits remaining", credits));
        }

        /// <summary>
        /// Runs on a worker thread, so it touches only the sender and logger, not the view. The
        /// result is boxed into e.Result, and OnCreditWorkerCompleted needs it to be a double for
        /// the text to update.
        /// </summary>
        private void AsynchSetCredits(object sender, DoWorkEventArgs e)
        {
            try
            {                
                var credits = _smsSender.GetRemainingCredits();
                e.Result = credits;
            }
            catch (Exception ex)
            {
                ((BackgroundWorker)sender).ReportProgress(100, GetCreditsWorkerErrorCode);
                // The exception is caught here, so RunWorkerCompleted sees no Error and the
                // missing Result is the only sign of failure.
                _logger.Error(ex);
            }
        }
    }
}
