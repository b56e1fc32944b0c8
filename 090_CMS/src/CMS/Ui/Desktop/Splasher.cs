/*
 * Exposes one shared SplashForm through static members that any thread can call. Form must be set
 * first; Visible, Status, Close and Verify call Invoke when the caller is not on the form's
 * thread. Verify works out the logon mode on the UI thread, then blocks on the form's
 * LogonCompleted event and returns its DialogResult.
 */
using System.Windows.Forms;

namespace CMS.Ui.Desktop
{
	#region Splasher Class

    /// <summary>
    /// Used to display the splash form.
    /// </summary>
	public class Splasher
	{
        #region Public Delegates

        /// <summary>
        /// Delegate used to initialise the objects in the class.
        /// </summary>
        public delegate void InitMethod();

        #endregion

        #region Private Fields

        /// <summary>
        /// Stores the reference to the splash form.
        /// </summary>
        private static SplashForm splashForm = null;

        private static System.Threading.AutoResetEvent splashStarted = null;

        #endregion

        #region Public Properties

        /// <summary>
        /// Sets the splash form object to the new value.
        /// </summary>
        public static SplashForm Form
        {
            set
            {
                splashForm = value;
            }
        }

        /// <summary>
        /// Gets/sets the visible status of the splash form.
        /// </summary>
        public static bool Visible
        {
            get
            {
                // Returns false when no form is registered instead of throwing.
                CMS.Events.TypedReturnMethod<bool> method = delegate { return splashForm != null ? splashForm.Visible : false; };
                if (splashForm != null && splashForm.InvokeRequired)
                    return (bool)splashForm.Invoke(method);
                else
                    return method();
            }
            set
            {
                MethodInvoker method = delegate
                {
                    if (splashForm != null)
                        splashForm.Visible = value;
                };
                // Invoke is used only when a form exists and the caller is on another thread;
                // otherwise the delegate runs directly.
                if (splashForm != null && splashForm.InvokeRequired)
                    splashForm.Invoke(method);
                else
                    method();
            }
        }

        /// <summary>
        /// Gets/sets the status displayed on the splash form.
        /// </summary>
        public static string Status
        {
            get
            {
                CMS.Events.TypedReturnMethod<string> method = delegate
                {
                    // Unlike the setter, which quietly does nothing, reading the status without a
                    // form throws.
                    if (splashForm == null)
                        throw new System.InvalidOperationException("Splash Form not on screen");
                    else
                        return splashForm.StatusInfo;
                };
                if (splashForm != null && splashForm.InvokeRequired)
                    return (string)splashForm.Invoke(method);
                else
                    return method();
            }
            set
            {
                MethodInvoker method = delegate
                {
                    if (splashForm != null)
                        splashForm.StatusInfo = value;
                };
                if (splashForm == null)
                    return;
                else if (splashForm.InvokeRequired)
                    splashForm.Invoke(method);
                else
                    method();
            }
        }

	    #endregion

        #region Constructors

        /// <summary>
        /// Default construtor, does nothing.
        /// </summary>
        private Splasher()
		{
		}

        #endregion

        #region Public Methods

        /// <summary>
        /// Closes the splash form.
        /// </summary>
        public static void Close()
        {
            if (splashForm == null)
                return;

            try
            {
                // Close runs on the form's thread; any exception is swallowed and the reference is
                // still cleared, so a later Close returns at once.
                splashForm.Invoke(new MethodInvoker(splashForm.Close));
            }
            catch (System.Exception)
            { }

            splashForm = null;
        }

        /// <summary>
        /// Called when logging on, waits for the logon to complete and returns the splash form's dialog result.
        /// </summary>
        /// <returns></returns>
        public static DialogResult Verify()
        {
            // Same rule as the form's own set-up: logon is skipped only when auto-logon is on,
            // stored details are non-empty and a valid user id is saved.
            MethodInvoker Init = delegate {
                bool logonRequired = true;
                if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.logon.auto.logon", false))
                {
                    string logonDetails = CMS.Config.CMSConfigurationSettings.GetConfigString("cms.logon.details", string.Empty);
                    int userId = CMS.Config.CMSConfigurationSettings.GetConfigInt("cms.logon.load.user", CMS.Business.Util.InfoBase.INVALID_ID);
                    if (!string.IsNullOrEmpty(logonDetails) && userId != CMS.Business.Util.InfoBase.INVALID_ID)
                        logonRequired = false;
                }
                // Setting the property resizes the form and shows or hides the logon controls.
                splashForm.LogonRequired = logonRequired;
            };
            if (splashForm.InvokeRequired)
                splashForm.Invoke(Init);
            else
                Init();
            CMS.Events.TypedReturnMethod<DialogResult> method = delegate
            {
                return splashForm.DialogResult;
            };
            // Blocks until the form signals success, abort or cancel; being an AutoResetEvent, it
            // releases one waiter and resets.
            splashForm.LogonCompleted.WaitOne();
            // DialogResult is read on the form's thread, through the same InvokeRequired check
            // used for the setup step.
            if (splashForm.InvokeRequired)
                return (DialogResult)splashForm.Invoke(method);
            else
                return method();
        }

        private static void InitThread()
		{
		}

        #endregion
    }

	#endregion
}
