/*
 * Registers the updater web service proxy and ApplicationUpdaterClient in the root work item, adds
 * a "Check For Update" menu button, and keeps checking every licensed application for updates.
 * Load runs one synchronous check that installs directly, then starts a background thread that
 * checks asynchronously every 60 minutes. The menu command and the endpoint-change event trigger
 * further checks. The checkIsRunning flag prevents overlapping checks: synchronous checks clear it
 * in finally, and asynchronous ones clear it when a completion is handled. Completions are sent to
 * the UI thread captured in Load, where a dialog asks the user before an install starts.
 */
using System;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.ObjectBuilder;

using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.Utils;
using LANBEREX.Infrastructure.Library.WCF;
using SelbeRa.ApplicationUpdater.Interface;
using SelbeRa.ApplicationUpdater.Client.Views;
using System.Threading;

using Common.Logging;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface.Services;
using Spring.Context.Support;
using Spring.Context;

namespace SelbeRa.ApplicationUpdater.Client
{
    /// <summary>
    /// Defines the module class of the application updater client package.
    /// </summary>
    public class Module : ModuleInit, IDisposable
    {
        //Logger instance.
        private static ILog Log = LogManager.GetLogger(typeof(Module));

        /// <summary>
        /// The module works in its own child work item of the root, while AddServices registers on
        /// RootWorkItem so other modules can resolve the services.
        /// </summary>
        [InjectionConstructor]
        public Module([ServiceDependency] WorkItem rootWorkItem)
        {
            this.WorkItem = rootWorkItem.WorkItems.AddNew<WorkItem>();
        }

        private WorkItem WorkItem;
        private object updateLock = new object();

        /// <summary>
        /// Set after the first check in Load, even if that check failed. Until then,
        /// endpoint-change events do not start a check.
        /// </summary>
        private bool hasPerformedInitCheck;
        private const double CheckForUpdateIntervalInMins = 60;

        /// <summary>
        /// Captured in Load. If Load ran without a synchronization context it is null, and
        /// completions then only clear checkIsRunning and show nothing.
        /// </summary>
        private SynchronizationContext windowsSyncContext;
        private Thread monitorUpdateThread;

        /// <summary>
        /// Set by CheckForUpdate and cleared either in its finally block (synchronous) or by the
        /// completion handlers (asynchronous). While it is true, new checks return at once.
        /// </summary>
        private bool checkIsRunning;
        private bool stopRequested;
        /// <summary>
        /// True for user-started checks, so the dialog and error box appear even when nothing needs
        /// installing. The monitor loop resets it to false.
        /// </summary>
        private bool alwaysShowResult;
        private DateTime lastCheckedOn;

        private ApplicationUpdateForm updateForm;

        /// <summary>
        /// The proxy is registered under the relative address "application-updater" before the
        /// client, so the client's ServiceDependency on IApplicationUpdaterService can be resolved
        /// when AddNew builds it.
        /// </summary>
        public override void AddServices()
        {
            IConfigurableApplicationContext springContext
                        = (IConfigurableApplicationContext)ContextRegistry.GetContext();

            SpringServiceUtils.RegisterService<IApplicationUpdaterService>(
                                    new Uri("application-updater", UriKind.Relative),
                WorkItem.RootWorkItem, ServiceUtils.GetApplicationUpdaterBinding(), "applicationUpdaterServiceTemplate");

            WorkItem.RootWorkItem.Services.AddNew<ApplicationUpdaterClient, IApplicationUpdaterClient>();
        }

        /// <summary>
        /// The context is captured first because every asynchronous completion is sent through it.
        /// </summary>
        public override void Load()
        {
            //
            // Keep the current synchronization context for later use
            //
            windowsSyncContext = SynchronizationContext.Current;

            //
            // UI Extension
            //
            ExtendMenu();
            ExtendToolStrip();
            
            //
            // Add views
            //
            AddViews();

            //
            // Check the update initially
            //
            try
            {
                // This first check is synchronous and installs without a dialog; an install ends
                // the process. Errors are swallowed so the module still finishes loading.
                CheckForUpdate(false);
            }
            catch { }
            finally
            {
                hasPerformedInitCheck = true;
            }

            //
            // Background updater routine
            //
            monitorUpdateThread = new Thread(delegate()
            {
                // Runs the periodic loop on its own named foreground thread.
                MonitorForUpdates();
            });
            monitorUpdateThread.Name = "MonitorApplicationUpdateThread";
            monitorUpdateThread.Start();
        }

        /// <summary>
        /// Extends the menu items.
        /// </summary>
        private void ExtendMenu()
        {
            BarButtonItem checkForUpdateMenuItem = new BarButtonItem()
            {
                Alignment = BarItemLinkAlignment.Right,
                Caption = "Check For Update",
                Glyph = Resources.SoftwareUpdate_48,
                Name = "checkForUpdateBarButton",
                RibbonStyle = RibbonItemStyles.SmallWithText
            };

            //Add the item to the UI site
            this.WorkItem.UIExtensionSites["ApplicationMenu"].Add(checkForUpdateMenuItem);

            //Associate the command
            this.WorkItem.Commands["command://LANBEREX.SmartClient.Infrastructure/CheckForUpdates"].AddInvoker(checkForUpdateMenuItem, "ItemClick");
        }

        /// <summary>
        /// Extends the tool stripe items.
        /// </summary>
        private void ExtendToolStrip()
        {
        }

        /// <summary>
        /// Addses the views.
        /// </summary>
        private void AddViews()
        {
        }

        /// <summary>
        /// Re-checks synchronously on the thread that raised the event, but only once the initial
        /// check in Load has run.
        /// </summary>
        [EventSubscription("event://LANBEREX.SmartClient.Infrastructure/ServiceEndPointUpdated")]
        public void OnServiceEndPointChanged(
            object sender, ServiceEndPointEventArgs e)
        {
            if (hasPerformedInitCheck)
            {
                try
                {
                    CheckForUpdate(false);
                }
                catch { }
            }
        }

        [CommandHandler("command://LANBEREX.SmartClient.Infrastructure/CheckForUpdates")]
        public void OnCheckForUpdates(object sender, EventArgs e)
        {
            // A new thread keeps the click handler from blocking. alwaysShowResult is set before
            // the check so its completions show a result.
            Thread thread = new Thread(delegate()
            {
                alwaysShowResult = true;

                try
                {
                    CheckForUpdate(true);
                }
                catch { }
            });
            thread.Name = "CheckApplicationUpdateThread";
            thread.Start();
        }

        private void MonitorForUpdates()
        {
            // If a check is still pending the loop never starts.
            if (checkIsRunning)         //Already check for update
                return;

            // The first periodic check comes 60 minutes after the loop starts, because Load has
            // just checked.
            lastCheckedOn = DateTime.Now;

            while (!stopRequested)
            {
                try
                {
                    // Wakes every 100 ms to compare the clock. A check at 10:00 makes the next one
                    // due at 11:00.
                    if (DateTime.Now < lastCheckedOn.AddMinutes(
                        CheckForUpdateIntervalInMins))
                    {
                        Thread.Sleep(100);
                        continue;
                    }

                    lastCheckedOn = DateTime.Now;
                    // Periodic checks are quiet: a dialog appears only for DownloadAndInstall.
                    alwaysShowResult = false;
                    
                    CheckForUpdate(true);
                }
                catch (Exception e)
                {
                    Log.Error("Failed to check for client software update", e);
                }
            }
        }

        /// <summary>
        /// Checks for update.
        /// </summary>
        private void CheckForUpdate(bool asynchronously)
        {
            // Returns silently while another check holds the flag.
            if (checkIsRunning)         //Already check for update
                return;

            checkIsRunning = true;

            try
            {
                IApplicationUpdaterClient updater 
                    = WorkItem.Services.Get<IApplicationUpdaterClient>();

                ILicenseRegistryService licenseRegistryService
                    = WorkItem.Services.Get<ILicenseRegistryService>();

                // Runs one check per license. In asynchronous mode each license gets its own
                // thread and completion, and the first completion handled clears checkIsRunning.
                foreach (ApplicationLicense license in 
                    licenseRegistryService.GetLicenses())
                {
                    if (asynchronously)
                    {
                        updater.CheckForUpdatesAsync(
                            license.ApplicationID, CheckForUpdateCompleted);
                    }
                    else
                    {
                        // The synchronous path installs without asking the user.
                        UpdateInstruction instruction = updater.CheckForUpdates(license.ApplicationID);
                        if (instruction.Action == UpdateActions.DownloadAndInstall)
                        {
                            updater.ProcessUpdate(instruction);
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                Log.Error(string.Format("Error while checking for application update: {0}.", ex.Message), ex);
                throw;
            }
            finally
            {
                // Asynchronous checks leave the flag set until a completion is handled, so no new
                // check starts while results are outstanding.
                if (!asynchronously)
                {
                    checkIsRunning = false;
                }
            }
        }

        /// <summary>
        /// Checks for update completed.
        /// </summary>
        /// <param name="e">The e.</param>
        private void CheckForUpdateCompleted(object sender, UpdateProgressEventArgs e)
        {
            // With no UI context the result is dropped and only the flag is cleared.
            if (windowsSyncContext == null)
            {
                checkIsRunning = false;
                return;
            }

            // Send blocks the worker thread until the handler finishes on the UI thread, including
            // while a modal dialog is open.
            windowsSyncContext.Send(new SendOrPostCallback(DoCheckForUpdateCompleted), e);
        }


        /// <summary>
        /// Checks for update completed.
        /// </summary>
        /// <param name="state">The state.</param>
        private void DoCheckForUpdateCompleted(object state)
        {
            UpdateProgressEventArgs e = (UpdateProgressEventArgs)state;

            try
            {
                UpdateInstruction instruction = e.Instruction;

                // Errors are always logged, but the message box appears only for user-started
                // checks.
                if (e.Error != null)  //Failed
                {
                    Log.Error(string.Format("Error while checking for application update: {0}.", e.Error.Message), e.Error);

                    if (alwaysShowResult)
                    {
                        MessageBox.Show("Error while checking for application update.", "Check For Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    
                    return;
                }

                //we got the latest update
                IApplicationUpdaterClient updater = WorkItem.Services.Get<IApplicationUpdaterClient>();
                
                //Close the update form if it is already open
                if (updateForm != null)
                {
                    // ShowDialog pumps messages, so a completion for another license can arrive
                    // while an earlier dialog is open. That dialog is cancelled and disposed
                    // first.
                    updateForm.DialogResult = DialogResult.Cancel;
                    updateForm.Close();
                    updateForm.Dispose();
                }

                if (alwaysShowResult || instruction.Action == UpdateActions.DownloadAndInstall)
                {
                    try
                    {
                        updateForm = new ApplicationUpdateForm(instruction);

                        // When the form loads it is brought to the front, focused and made topmost
                        // so it is not hidden behind other windows.
                        updateForm.Load+= new EventHandler((s1, e1) => 
                                                               {
                                                                   updateForm.BringToFront();
                                                                   updateForm.Focus();
                                                                   updateForm.TopMost = true;

                                                               });
                        // Only an OK answer starts the install, which then runs on a background
                        // thread.
                        if (updateForm.ShowDialog() == DialogResult.OK)
                        {
                            updater.ProcessUpdateAsync(instruction);
                        }
                    }
                    finally
                    {
                        updateForm.Dispose();
                        updateForm = null;
                    }
                }
                else
                {
                    // Reached only for quiet checks without DownloadAndInstall; ProcessUpdate then
                    // just saves the manifest.
                    updater.ProcessUpdateAsync(instruction);
                }
            }
            finally
            {
                // The flag is cleared whatever the outcome, so the next check can run.
                checkIsRunning = false;
            }
        }

        /// <summary>
        /// The monitor loop ends only when stopRequested is set, so disposal stops it by aborting
        /// its thread.
        /// </summary>
        public void Dispose()
        {
            if (monitorUpdateThread != null)
            {
                monitorUpdateThread.Abort();
            }
        }
    }
}
