using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace CMS.Ui.Offline.MenuCommands
{
    /// <summary>
    /// RefreshOfflineClientsMenuCommand
    ///
    /// Provides the Refresh Offline Menu Command
    /// </summary>
    public class RefreshOfflineClientsMenuCommand : CMSMenuCommand
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RefreshOfflineClientsMenuCommand()
        {
            // The trailing ellipsis marks that clicking asks for confirmation before doing
            // anything.
            this.Text = "Refresh...";

            this.ImageIndex = CMSImageList.Instance.Refresh;
        }

        /// <summary>
        /// A menu item has been clicked
        /// Display a yes/no message asking if they really wish to Offline all clients
        ///     Yes - Offline all the clients in there my clients list
        ///         Progress bar displayed
        ///     No - do nothing
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // The refresh purges all offline files first, so the user must confirm before anything
            // is touched.
            DialogResult result = MessageBox.Show("Are you sure you wish to offline all of the clients in your My Clients list?", "CMS - Refresh Offline", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            // Any answer other than No continues, though only Yes and No are offered.
            if (result == DialogResult.No)
            {
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                ProgressWindow progress = new ProgressWindow();

                progress.Text = "Refreshing...";

                // This shape must match what Refresh checks: exactly two elements, the progress
                // callback first and a bool second. The true value asks for mail to be refreshed
                // with each client.
                object[] threadState = new object[] { progress, true };

                // The work is queued before the modal dialog opens. ShowDialog blocks this thread,
                // so the refresh has to run on a pool thread while the progress window is shown.
                ThreadPool.QueueUserWorkItem(OfflineRefreshController.Instance.Refresh, threadState);

                // This returns only once the progress window closes, so the wait cursor spans the
                // whole refresh.
                progress.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An unexpected exception occurred while attempting to Refresh you Offline Clients", "CMS - Refresh Offline Clients - Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                // The cursor is restored whether the refresh finished, was aborted or threw.
                Cursor.Current = Cursors.Default;
            }
        }
    }

    /// <summary>
    /// OfflineRefreshController
    ///
    /// Singleton Controller class which manages the refresh process of Offline
    /// </summary>
    public class OfflineRefreshController
    {
        /// <summary>
        /// Internal instance of this singleton
        /// </summary>
        static OfflineRefreshController instance;

        /// <summary>
        /// Instance property to allow access to the singleton
        /// </summary>
        public static OfflineRefreshController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new OfflineRefreshController();
                }

                return instance;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        OfflineRefreshController()
        {
        }

        /// <summary>
        /// Main method for refreshing the Offline data.  This is the thread method.
        /// </summary>
        /// <param name="threadState">An array containing two objects - an IProgressCallback and a boolean. The boolean is true is the mail should be refreshed also, or false is only the case files should be refreshed</param>
        public void Refresh(Object threadState)
        {
            // A wrong argument shape is logged and ignored, and no progress call is made. The
            // dialog is then left to the caller.
            Object[] threadStateArray = threadState as Object[];

            if (threadStateArray == null || threadStateArray.Length != 2)
            {
                CMSLogger.Logger.Warn("Invalid arguments passed to OfflineRefreshController.Refresh");
                return;
            }

            IProgressCallback progressCallback = threadStateArray[0] as IProgressCallback;

            // This cast throws if the second element is not a bool, before the try block, so such
            // a failure is not reported through the progress window.
            Boolean refreshMailFlag = (bool)threadStateArray[1];
            try
            {
                List<IClientInfoDescriptor> clientDesList = OfflineAdapter.Instance.OfflineMgmtSession.GetOfflineClients(Authentication.Instance.LoggedOnUser);

                // The step count is the number of clients plus 2, one for the purge and one for
                // internal mail. For example, 5 clients give a range of 0 to 7.
                progressCallback.Begin(0, clientDesList.Count + 2); //clientDescriptorList.Count +2 for purge files and refresh mail

                progressCallback.SetText("Refreshing...");
                progressCallback.SetText("Purging offline files...");

                // The purge happens before any client is fetched. An abort or failure after this
                // point leaves the offline store emptied or only partly rebuilt.
                OfflineAdapter.Instance.OfflineMgmtSession.PurgeAll();

                progressCallback.StepTo(1);

                // Abort is checked only between steps, after the purge and after each client. A
                // step already running always completes.
                if (progressCallback.IsAborting)
                {
                    progressCallback.End();
                    return;
                }

                foreach (IClientInfoDescriptor clientDes in clientDesList)
                {
                    // A null entry is skipped without advancing the bar, so the bar can stop short
                    // of its maximum.
                    if (clientDes == null)
                    {
                        CMSLogger.Logger.Warn("OfflineRefreshController - clientDes cannot be null");
                        continue;
                    }

                    progressCallback.SetText(string.Format("Refreshing client {0}", clientDes.Name));

                    OfflineAdapter.Instance.OfflineMgmtSession.Refresh(Authentication.Instance.LoggedOnUser, refreshMailFlag, clientDes);

                    progressCallback.Increment(1);

                    if (progressCallback.IsAborting)
                    {
                        progressCallback.End();
                        return;
                    }
                }

                progressCallback.SetText("Refreshing internal mail...");

                // Internal mail is refreshed even when refreshMailFlag is false. The flag is only
                // passed to each client refresh.
                OfflineAdapter.Instance.OfflineMgmtSession.RefreshInternalEmail(Authentication.Instance.LoggedOnUser);

                progressCallback.SetText("Refresh completed successfully");

                progressCallback.End();

                // This message box is shown from the pool thread after the progress has ended.
                MessageBox.Show("Offline completed successfully", "Offline Completed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
                progressCallback.SetText("Refresh did not complete correctly");
                // The progress is ended on failure as well, so the modal window opened by OnClick
                // does not stay open.
                progressCallback.End();

                MessageBox.Show("Offline did not complete successfully - please contact a member of technical support", "Offline Failure", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
