/*
 * Hosts an embedded web browser as a maximized MDI child, keeping one form per info ID through a
 * private registry that ShowInstance goes through. Addresses passed to ShowInstance or entered in
 * the toolbar all go through Navigate, which adds a scheme where needed before handing a Uri to
 * the WebBrowser control. Browser events flow the other way: a finished navigation updates the
 * address box, history changes enable Back and Forward, and status and progress events drive the
 * status strip. Setting InfoID resolves a descriptor and builds the window title from the case or
 * client it names.
 */
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.Desktop;
using CMS.Ui.Util;
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using MDIHosting = CMS.Ui.Desktop.DesktopMdiParent;

namespace CMS.Ui.Forms
{
    public partial class WebBrowserForm : Form
    {
        #region WebBrowserSingleton Class ***********************************

        /// <summary>
        /// Lazily created registry that maps each info ID to its browser form, so repeated
        /// ShowInstance calls for the same ID reuse one window.
        /// </summary>
        private class WebBrowserSingleton
        {
            static WebBrowserSingleton _instance;

            public static WebBrowserSingleton Instance
            {
                get
                {
                    if (_instance == null)
                    {
                        _instance = new WebBrowserSingleton();
                    }

                    return _instance;
                }
            }

            Dictionary<int, WebBrowserForm> _forms = null;

            private WebBrowserSingleton()
            {
                //  Need to have one per infoId
                _forms = new Dictionary<int, WebBrowserForm>();
            }

            public static WebBrowserForm GetInstance(int infoId)
            {
                // A closed form is disposed but stays in the dictionary, so the IsDisposed check
                // replaces it with a fresh form under the same key instead of returning an
                // unusable one.
                if (!Instance._forms.ContainsKey(infoId) || (Instance._forms[infoId].IsDisposed))
                {
                    WebBrowserForm eDocForm = new WebBrowserForm(infoId);
                    Instance._forms[infoId] = eDocForm;
                }

                return Instance._forms[infoId];
            }
        }

        #endregion //  WebBrowserSingleton Class ********************************

        #region Fields ******************************************************

        IDDInfoDescriptor infoDes = null;

        #endregion Fields

        #region Constructors ************************************************

        public WebBrowserForm(int infoId)
        {
            // InitializeComponent runs first so the title written by the InfoID setter replaces
            // the designer's "Browser" title instead of being overwritten by it, and so webBrowser
            // exists before handlers are attached to it.
            InitializeComponent();

            InfoID = infoId;

            CustomInitializeComponent();
        }

        /// <summary>
        /// Each handler copies browser state (history availability, status text, progress, current
        /// address) into the toolbar or status strip.
        /// </summary>
        private void CustomInitializeComponent()
        {
            webBrowser.CanGoBackChanged += new System.EventHandler(this.webBrowser1_CanGoBackChanged);
            webBrowser.CanGoForwardChanged += new System.EventHandler(this.webBrowser1_CanGoForwardChanged);

            //  Change events for progress and status text
            webBrowser.StatusTextChanged += new EventHandler(webBrowser1_StatusTextChanged);
            webBrowser.ProgressChanged += new WebBrowserProgressChangedEventHandler(webBrowser1_ProgressChanged);

            webBrowser.Navigated += new WebBrowserNavigatedEventHandler(webBrowser1_Navigated);

        }

        #endregion Constructors

        #region Static Methods **********************************************

        /// <summary>
        /// Shows the shared form as a maximized MDI child and navigates it to url. The form is
        /// keyed by the info ID, so each case or client keeps one browser window across calls.
        /// </summary>
        public static WebBrowserForm ShowInstance(int infoId, string url)
        {
            WebBrowserForm frm = WebBrowserSingleton.GetInstance(infoId);

            frm.MdiParent = MDIHosting.Instance.MdiParent;
            frm.WindowState = FormWindowState.Maximized;

            // A non-null Url means the form already shows a page, so the user is asked before
            // leaving it; answering No keeps the current page, but the form is still shown below.
            if (frm.webBrowser.Url != null)
            {
                DialogResult result = MessageBox.Show("You are about to navigate from the current page. You may\nloose any unsaved changes. Are you sure?",
                    "Warning", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    frm.Navigate(url);
                }
            }
            else
            {
                frm.Navigate(url);
            }

            // The active child is already visible, so showing and reordering are skipped.
            if (MDIHosting.Instance.MdiParent.ActiveMdiChild == frm)
            {
                return frm;
            }

            frm.WindowState = FormWindowState.Maximized;
            frm.Show();
            frm.BringToFront();

            return frm;
        }

        #endregion Static Methods

        #region Toolstrip Methods *******************************************

        private void webBrowserToolStripBackButton_Click(object sender, EventArgs e)
        {
            this.webBrowser.GoBack();
        }

        private void webBrowserToolStripForwardButton_Click(object sender, EventArgs e)
        {
            this.webBrowser.GoForward();
        }

        private void webBrowserToolStripUrlTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Navigate(webBrowserToolStripUrlTextBox.Text);
            }
        }

        private void webBrowserToolStripGoButton_Click(object sender, EventArgs e)
        {
            Navigate(webBrowserToolStripUrlTextBox.Text);
        }

        private void Navigate(String address)
        {
            if (String.IsNullOrEmpty(address)) return;
            if (address.Equals("about:blank")) return;
            if (!address.StartsWith("http://") &&
                !address.StartsWith("https://"))
            {
                address = "http://" + address;
            }
            try
            {
                // The Uri constructor throws UriFormatException for text that is still not a valid
                // absolute address after prefixing; it is logged as a warning and the browser
                // stays where it was.
                webBrowser.Navigate(new Uri(address));
            }
            catch (System.UriFormatException uriFormatException)
            {
                CMSLogger.Logger.Warn("Could not navigate to \"" + address + "\":" + uriFormatException);
            }
        }

        void webBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            // Runs after link clicks and Back/Forward as well, so the address box shows the page
            // actually loaded rather than what was typed.
            webBrowserToolStripUrlTextBox.Text = webBrowser.Url.ToString();
        }

        void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventHandler e)
        {
            CMSLogger.Logger.Debug("Navigating to " + webBrowser.Url.ToString());
        }

        private void webBrowser1_CanGoBackChanged(object sender, EventArgs e)
        {
            // Raised when the control's history changes, so the button is enabled only while there
            // is an earlier page.
            this.webBrowserToolStripBackButton.Enabled = this.webBrowser.CanGoBack;
        }

        private void webBrowser1_CanGoForwardChanged(object sender, EventArgs e)
        {
            this.webBrowserToolStripForwardButton.Enabled = this.webBrowser.CanGoForward;
        }

        /// <summary>
        /// Opens the current address in the system's default browser through Process.Start. The
        /// loop makes at most three attempts: each failure, including a null Url, is logged and the
        /// user may choose Retry to try again or Cancel to stop, while a success ends the loop
        /// because retry stays false.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            bool retry = true;
            int attempts = 0;
            while (retry && attempts < 3)
            {
                retry = false;
                try
                {
                    if (webBrowser.Url != null)
                    {
                        Process.Start(webBrowser.Url.ToString());
                    }
                    else
                    {
                        throw new Exception("Could not launch external browser as browser url is null.");
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);

                    if (attempts < 3)
                    {
                        DialogResult result = MessageBox.Show("Failed to launch external browser", "Unable to Launch", MessageBoxButtons.RetryCancel);
                        if (result == DialogResult.Retry)
                        {
                            retry = true;
                        }
                    }
                    else
                    {
                        DialogResult result = MessageBox.Show("Failed to launch external browser", "Unable to Launch", MessageBoxButtons.OK);
                    }
                }
                attempts++;
            }
        }
        #endregion Toolstrip Methods

        #region WebBrowser Methods ******************************************

        void webBrowser1_StatusTextChanged(object sender, EventArgs e)
        {
            toolStripStatusWebpageStatusLabel.Text = webBrowser.StatusText;
        }

        void webBrowser1_ProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
        {
            if (e.CurrentProgress == e.MaximumProgress)
            {
                toolStripProgressBar.ProgressBar.Value = 0;
            }

            //  Scale progress to a percentage and clamp it to the progress bar's range
            if (e.MaximumProgress > 0)
            {
                // MaximumProgress is positive here, so the division is safe; for example 250 of
                // 1000 gives 250 * 100 / 1000 = 25. The clamp matters because ProgressBar.Value
                // throws when set outside its default 0 to 100 range, such as for a negative
                // current progress.
                long percent = e.CurrentProgress * 100 / e.MaximumProgress;
                toolStripProgressBar.ProgressBar.Value = (int)Math.Max(0, Math.Min(100, percent));
            }
        }

        private void webBrowserToolStripRefreshButton_Click(object sender, EventArgs e)
        {
            // With no Url nothing is refreshed; the document's own Url, or an empty string when
            // there is no document, goes into the warning.
            if (webBrowser.Url == null)
            {
                CMSLogger.Logger.Warn("Unable to refresh as URL is null. Url should be " + (webBrowser.Document == null ? "" : Convert.ToString(webBrowser.Document.Url)));
                return;
            }
            if (webBrowser.Url.Equals("about:blank")) return;

            webBrowser.Refresh();
        }

        private void webBrowserToolStripStopButton_Click(object sender, EventArgs e)
        {
            webBrowser.Stop();
        }

        private void webBrowser1_DocumentTitleChanged(object sender, EventArgs e)
        {
            this.Text = webBrowser.DocumentTitle;
        }

        #endregion WebBrowser Methods

        #region Properties **************************************************

        public IDDInfoDescriptor InfoDes
        {
            get
            {
                return infoDes;
            }
            set
            {
                infoDes = value;
            }
        }

        /// <summary>
        /// The getter reads through InfoDes, so it depends on the setter having run, as the
        /// constructor does.
        /// </summary>
        public int InfoID
        {
            get { return InfoDes.ID; }
            set
            {
                // Setting the same ID again skips the descriptor lookup and title rebuild.
                if (InfoDes != null && InfoDes.ID == value) return;

                // The runtime type of the returned descriptor picks the title format below.
                InfoDes = ConvertUtil.ToDescriptor(value);

                if (InfoDes is ICaseInfoDescriptor)
                {
                    ICaseInfoDescriptor theCaseDes = InfoDes as ICaseInfoDescriptor;
                    // A case title also names its owning client, fetched by the case's ClientId,
                    // giving "Web Browser - CaseName (ClientName)".
                    IClientInfoDescriptor theClientDes = BusinessAdapter.Instance.Client.GetClientDescriptor(theCaseDes.ClientId);

                    Text = String.Format("Web Browser - {0} ({1})", theCaseDes.Name, theClientDes.Name);
                }
                else if (InfoDes is IClientInfoDescriptor)
                {
                    IClientInfoDescriptor theClientDes = InfoDes as IClientInfoDescriptor;

                    if (theClientDes != null)
                    {
                        Text = String.Format("Web Browser - {0}", theClientDes.Name);
                    }
                }
                else
                {
                    Text = "Web Browser";
                }
            }
        }

        #endregion Properties
    }
}
