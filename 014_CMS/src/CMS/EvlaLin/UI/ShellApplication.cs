/*
 * Bootstraps the desktop shell on the smart-client application base. The constructor creates the
 * logger, starts a splash window on its own STA thread, loads the Spring context and hooks the
 * process-wide exception events, all before the shell exists. After the base class builds the
 * shell, AfterShellCreated captures the UI SynchronizationContext, registers the MDI and modal
 * workspaces, closes the splash on the shell's Load and subscribes to the error-message event
 * topic. WinForms thread exceptions, AppDomain unhandled exceptions and published error events all
 * reach HandleException, which builds a message and a details text and shows a MessageDialog
 * through the captured context. The static splasher is shared by these paths and is added to the
 * root WorkItem in AddServices, where its StatusUpdate subscription can be wired.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Exceptions;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Desktop;
using Common.Logging;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.ObjectBuilder;
using Spring.Context.Support;
using IxmeVex.Jalravel.Client.Views;
using System.ServiceModel;
using Velopack;
using IxmeVex.Jalravel.Interface.Services;
using NuGet.Versioning;

namespace CMS.EvlaLin.UI
{
    /// <summary>
    /// The generic arguments give the root WorkItem type and the ribbon form used as the shell; the
    /// protected overrides below hook into the base class's start-up.
    /// </summary>
    public class ShellApplication : SmartClientApplication<WorkItem, RibbonCMSDesktop>
    {
        #region Member Fields
        /// <summary>
        /// Kept static so the static HandleException can use the shell as the dialog owner; until
        /// AfterShellCreated sets it, ShowDialog receives null and the dialog has no owner.
        /// </summary>
        private static Form s_ShellForm;
        /// <summary>
        /// Captured in AfterShellCreated. While it is null, HandleException uses a plain
        /// SynchronizationContext instead, whose Send runs the dialog on the calling thread.
        /// </summary>
        private static SynchronizationContext _syncContext;
        #endregion

        #region Constructors
        public ShellApplication()
        {
            // Creates the shared logger instance that other classes reach through
            // CMSLogger.Logger, as the views in this document do.
            CMSLogger.CreateInstance(log4net.LogManager.GetLogger("CMS"));
            // WinForms cross-thread call checks are off unless the configuration key turns them
            // on.
            Control.CheckForIllegalCrossThreadCalls = CMSConfigurationSettings.GetConfigBoolean("ixmevex.IllegalCrossThreadExceptions.enabled", false);
            // The splash is started before the Spring context loads below, so it is visible during
            // that load.
            ShowSplash();
            // Publishes the executable's file version under a fixed AppDomain data key, where
            // other code in the process can read it.
            AppDomain.CurrentDomain.SetData("appdomain-data://bd.infrastructure.inferface/application-version", FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion);
            // Loads the Spring application context eagerly, inside the constructor.
            ContextRegistry.GetContext();
            Application.ThreadException -= new ThreadExceptionEventHandler(ApplicationThreadException);
            Application.ThreadException += new ThreadExceptionEventHandler(ApplicationThreadException);
            AppDomain.CurrentDomain.UnhandledException -= new UnhandledExceptionEventHandler(AppDomainUnhandledException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(AppDomainUnhandledException);
            WindowsFormsSettings.AllowRibbonFormGlass = DevExpress.Utils.DefaultBoolean.True;
        }

        #endregion

        #region Protected Overrides

        protected override void AddBuilderStrategies(Builder builder)
        {
            // The base strategies are added first, then ActionStrategy at the Initialization
            // stage, so objects built through the WorkItem get its processing in addition to the
            // defaults.
            base.AddBuilderStrategies(builder);
            builder.Strategies.AddNew<LANBEREX.SmartClient.Infrastructure.Library.BuilderStrategies.ActionStrategy>(BuilderStage.Initialization);
        }

        protected override void AfterShellCreated()
        {
            // Runs the base first; everything below relies on Shell and RootWorkItem already
            // existing.
            base.AfterShellCreated();

            //save sync context for displaying errors
            _syncContext = SynchronizationContext.Current;

            s_ShellForm = this.Shell;
            // add the MDI Children workspace after the shell is created.
            // The workspace is part of the shell and gets instantiated and displayed in the shell
            // automatically..
            RootWorkItem.Workspaces.Add(new RibbonMdiWorkspace(Shell.Ribbon, Shell), "MainWorkspace");
            // The same shell form becomes the MDI parent of DesktopMdiParent and is stored in
            // s_ShellForm again.
            DesktopMdiParent.Instance.MdiParent = s_ShellForm = Shell;
            // A second workspace on the same shell is registered as ModalWindows, next to
            // MainWorkspace.
            IWorkspace modalWindowsWorkspace = new RibbonWindowWorkspace(Shell);
            RootWorkItem.Workspaces.Add(modalWindowsWorkspace, "ModalWindows");

            // Make the sync context available on the item collection
            RootWorkItem.Items.Add(SynchronizationContext.Current,
                                   "item://LANBEREX.SmartClient.Infrastructure/SynchronizationContext");


            //Close the splash window when the shell is actually loaded
            Shell.Load += delegate {
                // Close posts the close to the splash thread. Removing the splasher from
                // RootWorkItem.Items undoes the add made in AddServices.
                if (splasher != null)
                {
                    splasher.Close();
                    RootWorkItem.Items.Remove(splasher);
                }
            };

            //subscribe to show up event messages
            RootWorkItem.EventTopics["E:Infrastructure.Interface.ShowErrorMessage"].AddSubscription(this, "OnShowErrorMessage", RootWorkItem, ThreadOption.UserInterface);
        }

        /// <summary>
        /// Called by name through the ShowErrorMessage subscription made in AfterShellCreated, on
        /// the UI thread, so renaming it breaks that subscription. It passes the published
        /// exception to the same HandleException used for unhandled exceptions, so null Data is
        /// ignored.
        /// </summary>
        public void OnShowErrorMessage(object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<Exception> e)
        {
            HandleException(e.Data);
        }

        /// <summary>
        /// Describes this client: product name, assembly version, file product version, network
        /// interfaces, the current Windows user and the machine name.
        /// </summary>
        protected override EndPointInfo GetClientInfo()
        {
            EndPointInfo info = new EndPointInfo();
            info.DisplayName = Application.ProductName;
            info.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            info.DisplayVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
            // A fixed literal, not derived from the assembly versions read above.
            info.MinAcceptedVersion = "3.1.0.0";
            info.NetworkInterfaces = NetUtils.GetInterfaces();
            info.InternalName = Application.ProductName;
            info.UserName = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            info.ComputerName = System.Environment.MachineName;
            return info;
        }
        #endregion

        protected override void AddServices()
        {
            // The splasher is added to the root WorkItem before the base services are registered.
            RootWorkItem.Items.Add(splasher);

            base.AddServices();
        }

        #region Private Static Methods
        /// <summary>
        /// Created during type initialisation, before any constructor runs. It is shared by
        /// ShowSplash, the shell Load handler and bt.
        /// </summary>
        private static Splasher splasher = new Splasher();

        /// <summary>
        /// Runs the splash on a dedicated STA thread, as WPF requires, because Splasher.Show runs a
        /// WPF Application loop that blocks its thread until the window closes. Any failure while
        /// starting it is swallowed, so the application still starts without a splash.
        /// </summary>
        private static void ShowSplash()
        {
            try
            {
                // The constructor removes and registers these same handlers again, so each
                // exception reaches HandleException once.
                Application.ThreadException += new ThreadExceptionEventHandler(ApplicationThreadException);
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(AppDomainUnhandledException);
                // Must run before any WinForms window is created, because it throws once one
                // exists; the surrounding catch would hide that.
                Application.SetCompatibleTextRenderingDefault(false);

                Thread splash = new Thread(delegate()
                {
                    try
                    {
                        // Exceptions on the splash thread are swallowed here, so they do not reach
                        // AppDomainUnhandledException.
                        splasher.Show();
                    }
                    catch {}
                });

                splash.SetApartmentState(ApartmentState.STA);
                splash.Name = "SplashUIThread";
                splash.Start();
            }
            catch {}
        }

        private static void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
        {
            HandleException(e.Exception);
        }

        /// <summary>
        /// Handles exceptions that escape any thread. The exception goes to HandleException first.
        /// When the runtime is terminating, its full text is also written to a temp file, and that
        /// path is shown before Application.Exit. The outer catch keeps a failure while reporting
        /// from raising another exception.
        /// </summary>
        private static void AppDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                HandleException(e.ExceptionObject as Exception);

                if (e.IsTerminating)
                {
                    // Appends .txt to the generated temp name; for example, a name ending
                    // tmpA1.tmp gives a log at tmpA1.tmp.txt.
                    string tempLogFile = Path.GetTempFileName() + ".txt";
                    if (e.ExceptionObject != null)
                    {
                        using (StreamWriter writer = new StreamWriter(tempLogFile, false))
                        {
                            writer.Write(e.ExceptionObject.ToString());
                        }
                    }
                    MessageBox.Show(string.Format("An unexpected error occurred and the application has to stop. For more information, see log file: '{0}'.", tempLogFile), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                }
            }
            catch { }
        }

        /// <summary>
        /// Shared sink for every error path. A null exception returns at once, and an
        /// ArgumentException whose stack trace mentions CreateBitmap is dropped silently. Otherwise
        /// one of four branches fills a message and a details text through GetErrorMessage, and the
        /// result is shown synchronously through the captured UI context.
        /// </summary>
        private static void HandleException(Exception ex)
        {
            if (ex == null)
            {
                return;
            }

            bool isSilentException = false;
            
            // Create bitmap with negative width
            if (ex is ArgumentException && ex.StackTrace.Contains("CreateBitmap"))
            {
                isSilentException = true;
            }

            if (isSilentException)
            {
                return;
            }

            bool defaultSendError = false;
            StringBuilder messageBuilder = new StringBuilder();
            StringBuilder detailsBuilder = new StringBuilder();

            // Use a collection of exceptions, instead of appending
            // to a string.
            if (ex is EventTopicException)
            {
                // EventTopicException collects the exceptions thrown by the subscribers of one
                // event. Each inner exception adds a starred message line and its details,
                // followed by a --- separator.
                foreach (Exception inner in ((EventTopicException)ex).Exceptions)
                {
                    string message;
                    string details;
                    GetErrorMessage(inner, ref defaultSendError, out message, out details);
                    messageBuilder.AppendLine("A number of errors have occurred:");
                    messageBuilder.AppendLine("* " + message);
                    detailsBuilder.AppendLine(details);
                    detailsBuilder.AppendLine();
                    detailsBuilder.AppendLine("---");
                    detailsBuilder.AppendLine();
                }
            }
            else if (ex is System.Reflection.TargetInvocationException)
            {
                string message;
                string details;
                // The exception is unwrapped one level, so the message and details come from the
                // exception the invoked method threw.
                GetErrorMessage(ex.InnerException, ref defaultSendError, out message, out details);
                messageBuilder.AppendLine(message);
                detailsBuilder.AppendLine(details);
            }
            else if (ex is ApplicationException
                || ex is FaultException
                || ex is EndpointNotFoundException)
            {
                // These types show their own message directly as the dialog text.
                string message;
                string details;
                GetErrorMessage(ex, ref defaultSendError, out message, out details);
                messageBuilder.AppendLine(message);
                detailsBuilder.AppendLine(details);
            }
            else
            {
                // Any other type shows a generic warning as the message and moves the exception's
                // own message into the details, above its ToString text.
                string message;
                string details;
                GetErrorMessage(ex, ref defaultSendError, out message, out details);
                messageBuilder.AppendLine(
                    "An unexpected error occurred.\r\n\r\nYou may be able to continue working with the application, but please save your work now.");
                detailsBuilder.AppendLine(message
                    + System.Environment.NewLine + System.Environment.NewLine
                    + details);
            }

            // Now, call the sync context on the form to display the exception
            SynchronizationContext context = _syncContext ?? new SynchronizationContext();
            // Send blocks until the delegate finishes. The exception policy therefore runs only
            // after the dialog closes, and it reads the SendError value the dialog holds at that
            // point.
            context.Send(delegate(object s) {
                MessageDialog dialog = new MessageDialog();
                // Starts with the flag computed by GetErrorMessage. After ShowDialog returns,
                // dialog.SendError is read again to choose between Reporting Policy and Default
                // Policy.
                dialog.SendError = defaultSendError;
                dialog.SetMessage(messageBuilder.ToString(), detailsBuilder.ToString(), "Message", IconResources.Information_32);
                dialog.ShowDialog(s_ShellForm);
                // publish the exception to handling policies - may set more flags
                // on dialog. Note: HandleException returns the same values, and
                // in some cases, the exception type is modified. But for our
                // purposes it's fine simply to ignore these.
                ExceptionPolicy.HandleException(ex, dialog.SendError ? "Reporting Policy" : "Default Policy");
            }
                ,null);
        }

        
        /// <summary>
        /// Sets message to ex.Message and details to ex.ToString(). It ORs defaultSendError to true
        /// for any exception that is not a FaultException&lt;ServiceFault&gt;, ApplicationException
        /// or EndpointNotFoundException. Because it only ORs, a single such inner exception of an
        /// EventTopicException turns sending on for the whole dialog. A FaultException that is not
        /// FaultException&lt;ServiceFault&gt; is shown directly by HandleException but still turns
        /// sending on here.
        /// </summary>
        private static void GetErrorMessage(Exception ex, ref bool defaultSendError, out string message, out string details)
        {
            bool sendByDefault = true;
            message = ex.Message;
            details = ex.ToString();

            if (ex is FaultException<ServiceFault>
                        || ex is ApplicationException
                || ex is EndpointNotFoundException)
            {
                // Just display the exception.
            }
            else
            {
                defaultSendError |= sendByDefault;
            }

            // It may be necessary to switch statements if some exceptions are not
            // instances of this exception class.
            if (ex is EndpointNotFoundException)
            {
                // EndpointNotFoundException replaces its own message with a fixed text telling the
                // user the server cannot be reached.
                message = "I cannot connect to the server - it may be currently busy or unavailable. Please try again later.";
                details = ex.ToString();
            }
        }

        #endregion

        #region Inner Class

        //Splasher inner class
        private class Splasher
        {
            /// <summary>
            /// Context captured on the splash thread and refreshed on each activation. Close and
            /// StatusUpdateHandler post to it from other threads, and they do nothing while it is
            /// null.
            /// </summary>
            private SynchronizationContext syncContext;
            private System.Windows.Application wpfApplication;
            private SplashWindow window;
            /// <summary>
            /// Runs on the splash thread and returns only when the WPF application's run loop ends,
            /// that is, after the window closes.
            /// </summary>
            public void Show()
            {
                window = new SplashWindow();
                window.ShowInTaskbar = false;
                syncContext = SynchronizationContext.Current;

                //Check sync context every activation in case the window previously activated is
                //on a different thread
                window.Activated += new EventHandler(delegate(object s, EventArgs e) {
                    syncContext = SynchronizationContext.Current;
                });
                wpfApplication = new System.Windows.Application();
                wpfApplication.Run(window);
                
            }
            /// <summary>
            /// Can be called from any thread, because the close is posted to the splash thread's
            /// context. It is skipped if Show has not yet set the window and the context.
            /// </summary>
            public void Close()
            {
                if (splasher != null && window != null && syncContext != null)
                {
                    syncContext.Post(delegate(Object d)
                    {
                        window.Close();
                    }
                        , null);
                }
            }


            /// <summary>
            /// Handles StatusUpdate events once the splasher is in the root WorkItem. Only Info
            /// messages are forwarded, and only after Show has created the window.
            /// </summary>
            [EventSubscription("StatusUpdate")]
            public void StatusUpdateHandler(object sender, LANBEREX.SmartClient.Infrastructure.Interface.StatusEventArgs e)
            {
                if (e.StatusMessageType != LANBEREX.SmartClient.Infrastructure.Interface.StatusMessageType.Info)
                {
                    return;
                }

                if (syncContext == null)
                {
                    return;
                }

                if (window == null)
                {
                    return;
                }

                // Posted rather than sent, so the publishing thread does not wait for the splash
                // thread.
                syncContext.Post(delegate(object s)
                {
                    window.StatusText = e.Message;
                }, null);
            }
        }

        #endregion

        #region Diagnostics

        private static ILog Log = LogManager.GetLogger(typeof(ShellApplication));
        #endregion

        private void bt(object s, EventArgs e)
        {
            if (splasher != null)
            {
                splasher.Close();
                RootWorkItem.Items.Remove(splasher);
            }
        }
    }
}
