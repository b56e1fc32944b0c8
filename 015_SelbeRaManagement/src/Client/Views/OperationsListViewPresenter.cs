/*
 * Fetches service call reports from the system monitoring service and hands them to the view,
 * first when the view is ready and then every ten seconds on a background thread while monitoring
 * is on. The poll thread and StopMonitor share the stopRequested flag and an auto-reset event.
 * OnViewReady must run before StartMonitor or StopMonitor, since it creates that event.
 */
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using System.Threading;

namespace SelbeRa.Management.Client.Views {
    public class OperationsListViewPresenter: SmartClientPresenter<OperationsListView> {
        Thread pollThread;
        bool stopRequested = false;
        bool disposed = false;
        AutoResetEvent pollWaitHandle = null;

        [ServiceDependency]
        public ISystemMonitoringService SystemMonitor { get; set; }

        public override void OnViewReady() {
            base.OnViewReady();

            this.pollWaitHandle = new AutoResetEvent(false);

            this.LoadUserActivities();
        }

        public void StartMonitor() {
            this.stopRequested = false;
            this.pollThread = new Thread(() => {
                while (stopRequested == false) {
                    try {
                        this.LoadUserActivities();
                    } catch {
                        // prevent app from crashing
                    } finally {
                        // Waits up to 10000 ms between polls; StopMonitor sets the event so the
                        // wait ends at once.
                        this.pollWaitHandle.WaitOne(10000);
                    }
                }
            });
            this.pollThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            this.pollThread.Name = "OperationsListView";
            this.pollThread.Start();
        }

        protected override void Dispose(bool disposing) {
            // The flag makes repeated Dispose calls do nothing and stops UI updates already posted
            // by LoadUserActivities.
            if (this.disposed) {
                return;
            }

            this.disposed = true;

            this.StopMonitor();

            base.Dispose(disposing);
        }


        public void StopMonitor() {
            this.stopRequested = true;

            this.pollWaitHandle.Set();
            // Gives the thread 2000 ms to finish its current poll and exit; if it is still
            // running, for example inside the service call, it is aborted.
            if (this.pollThread != null && this.pollThread.Join(2000) == false) {
                this.pollThread.Abort();
            }

            this.pollThread = null;

        }

        public void LoadUserActivities() {
            // Runs on the UI thread from OnViewReady and on the poll thread afterwards; exceptions
            // reach the caller, where the poll loop swallows them.
            ServiceCallReportData report = this.SystemMonitor.GetServiceCallReport();

            // Post queues the grid update on the UI thread without blocking the polling thread.
            this.SynchronizationContext.Post((state) => { if (!this.disposed) this.View.UpdateData(report); }, null);
        }
    }
}
