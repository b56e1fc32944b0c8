/*
 * Runs the send-SMS view. On construction it fills in the recipients, shows a placeholder credit
 * text and starts a background worker that asks the sender for the remaining credits. When the
 * lookup succeeds, the worker's result reaches the completion handler. When it fails, an error
 * code string is sent through ReportProgress so the progress handler can show a failure text
 * instead. The view's Send event then validates the selection and message, sends through the
 * sender, counts successes and failures from the per-message details and queues history logging on
 * the thread pool. It always ends by closing the view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Threading;
using CMS.Business.Client;
using CMS.SMS.Shared;
using CMS.Ui.Util;
using log4net;

namespace CMS.SMS.Ui.Neon
{
    public class NeonSendSMSController : ISendSMSController
    {
        /// <summary>
        /// Passed as the UserState of ReportProgress so the progress handler can tell a failed
        /// credit lookup apart from other progress.
        /// </summary>
        const string GetCreditsWorkerErrorCode = "GetCreditsWorkerFailed";
        const string NeonFailedToSendError = "ERR: An error has occurred (4)";
        
        private IClientHistoryMgmtSession _clientHistoryMgmtSession = null;
        private ISendSMSView _view = null;

        private ISMSMgmtSession _smsMgmtSession = null;
        private ISMSSender _smsSender = null;
        private ILog _logger = null;
        private BackgroundWorker _getCreditsWorker = null;

        public NeonSendSMSController( ISendSMSView view, ISMSMgmtSession session, ISMSSender senderService, 
                                      List<SMSRecipient> recipients, ILog logger,
                                      IClientHistoryMgmtSession clientHistoryMgmtSession)
        {
            _view = view;
            _smsMgmtSession = session;
            _smsSender = senderService;
            _logger = logger;
            _clientHistoryMgmtSession = clientHistoryMgmtSession;

            _view.AddRecipients( recipients );
            // Placeholder text, which either the completion handler or the error handler replaces.
            _view.DisplayRemainingCredits( "Calculating.." );

            _getCreditsWorker = new BackgroundWorker();
            // Required because AsynchSetCredits calls ReportProgress to signal failure; without it
            // ReportProgress throws InvalidOperationException.
            _getCreditsWorker.WorkerReportsProgress = true;
            _getCreditsWorker.DoWork += new DoWorkEventHandler( AsynchSetCredits );
            _getCreditsWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler( OnCreditWorkerCompleted );
            _getCreditsWorker.ProgressChanged += new ProgressChangedEventHandler( OnCreditsWorkerReportProgress );
            _getCreditsWorker.RunWorkerAsync();

            _view.Send += new Action( OnViewSend );
        }

        /// <summary>
        /// Only a string UserState equal to the error code changes the display; any other progress
        /// report is ignored.
        /// </summary>
        private void OnCreditsWorkerReportProgress( object sender, ProgressChangedEventArgs e )
        {
            if( e.UserState is string == false )
            {
                return;
            }

            string errorCode = e.UserState as string;

            if( string.Compare( errorCode, GetCreditsWorkerErrorCode ) == 0 )
            {
                _view.DisplayRemainingCredits( "It is not possible retrieve remaining credits at this time." );
            }
        }

        /// <summary>
        /// When the lookup failed, Result is left null and is not a double, so the text set by the
        /// progress handler stays. For example, a result of 12.5 shows "You have 12.50 credits
        /// remaining".
        /// </summary>
        private void OnCreditWorkerCompleted( object sender, RunWorkerCompletedEventArgs e )
        {
            if( e.Result is double == false )
            {
                return;
            }

            double credits = (double)e.Result;

            _view.DisplayRemainingCredits( string.Format("You have {0:0.00} credits remaining", credits ));
        }

        /// <summary>
        /// Runs on the worker thread. It catches every exception, so the completed event never
        /// carries an Error and failure is signalled only through the progress report.
        /// </summary>
        private void AsynchSetCredits(object sender, DoWorkEventArgs e )
        {
            try
            {
                double credits = _smsSender.GetRemainingCredits();
                e.Result = credits;
            }
            catch( Exception exception )
            {
                _getCreditsWorker.ReportProgress( 100, GetCreditsWorkerErrorCode );
                _logger.Error( exception );
            }
        }

        private void OnViewSend()
        {
            try
            {
                _view.SetCursorToWait();

                // Checks recipients before the message, so with neither the user only sees the
                // recipient prompt.
                if (_view.SelectedRecipients.Count == 0)
                {
                    _view.DisplayInformationMessage("Please select a recipient");
                    return;
                }

                if (string.IsNullOrEmpty(_view.Message))
                {
                    _view.DisplayInformationMessage("Please enter a message");
                    return;
                }

                List<SMSRecipient> recipients = _view.SelectedRecipients;

                // The whole selected list goes out in one call. It returns one SMSSendingResult
                // per entry, and each entry is handled on its own below.
                List <SMSSendingResult> results = _smsSender.SendSMS(recipients, _view.Message, Authentication.Instance.LoggedOnUser);
                
                // Declared outside the loop, so the counts add up across results. If two sent
                // results hold 3 and 2 successful details, the first popup reports 3 and the
                // second reports 5.
                int successfullySent = 0;
                int failedToSend = 0;


                foreach( SMSSendingResult result in results )
                {
                    //Create a helper object
                    if (result.Sent)
                    {
                        // Matches the result data back to the recipients to get one detail per
                        // message, each flagged as sent or not.
                        SMSSendResultsHelper helper = new SMSSendResultsHelper(_clientHistoryMgmtSession, _smsMgmtSession);
                        List<SMSSentMessageDetails> sentDetails = helper.GetSentMessageDetails(recipients, result.ResultData, Authentication.Instance.LoggedOnUser, _view.Message);

                        foreach (SMSSentMessageDetails sentDetail in sentDetails)
                        {
                            if (sentDetail.SentSuccessfully)
                            {
                                successfullySent++;
                            }
                            else
                            {
                                failedToSend++;
                            }

                            // Logging for each message runs on the thread pool, with its five
                            // values packed into an object array in a fixed order, so the view can
                            // close without waiting for it.
                            ThreadPool.QueueUserWorkItem(new WaitCallback(helper.AsynchLogSentAndActivity), new object[] {sentDetail.SMSMessage, sentDetail.RecipientInfo, sentDetail.RecipientNumber, Authentication.Instance.LoggedOnUser, sentDetail.RootInfo} );
                        }

                        StringBuilder messages = new StringBuilder();

                        // When both counts are zero the information popup is shown with an empty
                        // text.
                        if (successfullySent > 0)
                        {
                            messages.Append(string.Format("Successfully sent {0} messages.", successfullySent));
                        }
                        if (failedToSend > 0)
                        {
                            messages.Append(string.Format("Failed to send {0} messages.", failedToSend));
                        }

                        _view.DisplayInformationMessage(messages.ToString());
                    }
                    else
                    {
                        // send results are nonsense so alert user to send failure
                        _view.DisplayErrorMessage("The SMS failed to send. Please contact a member of Technical Support");
                    }
                }

                // The view is closed after every result has been handled, whether or not any
                // message was sent.
                _view.SetCursorToNormal();
                _view.CloseView();
            }
            catch (Exception ex)
            {
                // Any exception during sending is logged, reported to the user, and the cursor is
                // reset before the view is closed, just as on the normal path.
                _logger.Error(ex);
                _view.DisplayErrorMessage("An unexpected error occurred when sending the SMS. Please contact a member of Technical Support.");
                _view.SetCursorToNormal();
                _view.CloseView();
            }
        }

        /// <summary>
        /// Returns true only if every character satisfies Char.IsNumber, which accepts Unicode
        /// numeric characters beyond 0 to 9. An empty string returns true, and a null string throws
        /// when enumerated.
        /// </summary>
        private bool IsAValidNeonId(string id)
        {
            foreach (char c in id)
            {
                if (!Char.IsNumber(c))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
