/*
 * Shows a progress panel with an image, a progress bar, a status label and a cancel button, and
 * receives progress reports through IProgressCallback. Reports are marshalled onto the view's
 * SynchronizationContext, where they update the percentage, message and cancel button, and close
 * the view once a report is cancelled or completed. Turning MarqueeMode on starts a background
 * thread that moves the bar every half second. That thread is aborted when the mode changes or the
 * view is disposed.
 */
using System;
using System.Threading;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    [SmartPart]
    public partial class ProgressInfoView : BaseView, IProgressInfoView, IProgressCallback
    {
        /// <summary>
        /// Marquee thread; a new one is created each time marquee mode turns on.
        /// </summary>
        private Thread updateThread;
        private bool marqueeMode;
        private bool allowCancel;
        private int percentage;
        private bool disposed;
        private System.Drawing.Image image;

        /// <summary>
        /// Creates a new instance of the ProgressInfoView class.
        /// </summary>
        public ProgressInfoView()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (updateThread != null)
                {
                    try
                    {
                        // Any exception from aborting is swallowed so that component disposal and
                        // base disposal still run.
                        updateThread.Abort();
                    }
                    catch
                    {
                    }
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        public System.Drawing.Image Image
        {
            get
            {
                return image;
            }

            set
            {
                if (image != value)
                {
                    image = value;
                    pictureEdit1.Image = image;
                }
            }
        }

        public bool MarqueeMode
        {
            get
            {
                return marqueeMode;
            }
            set
            {
                if (marqueeMode != value)
                {
                    marqueeMode = value;

                    // On every mode change any running marquee thread is stopped and the bar is
                    // reset to 0; a new thread starts only when switching marquee on.
                    if (updateThread != null)
                    {
                        try
                        {
                            updateThread.Abort();
                        }
                        catch
                        {
                        }
                    }

                    progressBarControl1.Position = 0;

                    if (marqueeMode)
                    {
                        updateThread = new Thread(RunMarquee);
                        updateThread.Start();
                    }
                }
            }
        }

        public int Percentage
        {
            get
            {
                return percentage;
            }

            set
            {
                if (percentage != value)
                {
                    percentage = value;
                    // No range check is done here; the value goes straight to the bar's Position.
                    progressBarControl1.Position = value;
                }
            }
        }

        public bool AllowCancel
        {
            get
            {
                return allowCancel;
            }
            set
            {
                if (allowCancel != value)
                {
                    allowCancel = value;
                    // ProgressUpdated can still disable the button for a cancelled report without
                    // changing this flag.
                    cancelButton.Enabled = allowCancel;
                }
            }
        }

        private void RunMarquee()
        {
            try
            {
                // The loop ends only when the thread is aborted; the abort exception lands in the
                // empty catch and the thread ends.
                while (true)
                {
                    // Send runs the update on the view's context so the bar is touched on its UI
                    // thread. Each tick sets Position to half of (Maximum minus Position): with
                    // Maximum 100, 0 becomes 50, then 25, 37, 31, 34, settling near 33.
                    SynchronizationContext.Send(sender =>
                    {
                        progressBarControl1.Position =
                            (progressBarControl1.Properties.Maximum - progressBarControl1.Position)/2;
                    }, null);
                    Thread.Sleep(500);
                }
            }
            catch
            {
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
        }

        #region IProgressCallback Members

        void IProgressCallback.ProgressUpdated(ProgressCallbackArgs args)
        {
            // Without a synchronization context the report is dropped; Send blocks the reporting
            // thread until the UI update has run.
            if (SynchronizationContext != null)
            {
                SynchronizationContext.Send(sender =>
                {
                    Percentage = args.Percentage;
                    textualInfoLabel.Text = args.Message;
                    // Sets the button directly rather than through AllowCancel, so the stored flag
                    // is kept while a cancelled report disables the button.
                    cancelButton.Enabled = allowCancel && !args.Cancelled;
                    if (args.Cancelled || args.Completed)
                    {
                        CloseView();
                    }
                }, null);
            }
        }

        #endregion

        /// <summary>
        /// Redeclared to carry ServiceDependency so the work item is injected when the view is
        /// built.
        /// </summary>
        [ServiceDependency]
        public override WorkItem WorkItem
        {
            get
            {
                return base.WorkItem;
            }
            set
            {
                base.WorkItem = value;
            }
        }

        private void CloseView()
        {
            //Look for the containing Window
            var workspaceLocator = WorkItem.Services.Get<IWorkspaceLocatorService>();
            // The first lookup lets the hosting workspace close the view through its own Close.
            IWorkspace workspace = workspaceLocator.FindContainingWorkspace(WorkItem, this);
            //Try to close the Workspace:
            if (workspace != null)
                workspace.Close(this);
            //If, after all this, we still have a Workspace, remove the View
            //and dispose it
            workspace = workspaceLocator.FindContainingWorkspace(WorkItem, this);
            // A null second lookup means the view is no longer in any workspace, either because
            // Close removed it or because it was never hosted; it is then removed from the work
            // item and disposed here.
            if (workspace == null)
            {
                WorkItem.SmartParts.Remove(this);
                Dispose();
            }
        }
    }
}
