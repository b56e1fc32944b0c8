/*
 * A login dialog that collects a user name, password, server host:port and the choice between
 * built-in and Windows login, validates them, and runs the presenter's Commit on a background
 * thread. The Presenter setter links the presenter to this form and to the UIAuthenticationService
 * given to the constructor, and it must run before OnLoad. UpdateData and OnServerFound, from
 * IAuthenticationForm, fill the controls and the server list. The login button writes the entered
 * values back into the same AuthenticationEventArgs object. DoAuthenticate then reports any
 * failure on the UI thread or closes the form with OK.
 */
namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    using System;
    using System.ComponentModel;
    using System.DirectoryServices.AccountManagement;
    using System.Linq;
    using System.Net;
    using System.Resources;
    using System.Security.Principal;
    using System.ServiceModel;
    using System.Threading;
    using System.Windows.Forms;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.Infrastructure.Resources;
    using LANBEREX.SmartClient.Infrastructure.Interface.Views;
    using LANBEREX.SmartClient.Infrastructure.Module.Properties;
    using LANBEREX.WebService.ServiceContracts.Exceptions;
    using DevExpress.XtraEditors;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.ObjectBuilder;

    [SmartPart]
    internal partial class AuthenticationForm : XtraForm, IAuthenticationForm
    {
        #region Fields

        /// <summary>
        /// Set only through the Presenter setter; OnLoad and DoAuthenticate use it without a null
        /// check.
        /// </summary>
        private AuthenticationViewPresenter _presenter;

        /// <summary>
        /// Assigned only in UpdateData, and loginButton_Click writes the entered values into it, so
        /// UpdateData must have run before the first login.
        /// </summary>
        private AuthenticationEventArgs authArgs;
        private Services.UIAuthenticationService authService;

        /// <summary>
        /// The thread running DoAuthenticate; while it is non-null, cancelButton_Click aborts it
        /// instead of closing the form.
        /// </summary>
        private Thread loginThread;

        /// <summary>
        /// True while the options panel is shown; only optionsSimpleButton_Click flips it, and that
        /// method also resizes the form to match.
        /// </summary>
        private bool advancedMode;

        #endregion

        internal AuthenticationForm(Services.UIAuthenticationService authService)
        {
            this.InitializeComponent();

            this.Icon = IconResources.ApplicationIcon;
            // Kept so the Presenter setter can pass the same service on to the presenter.
            this.authService = authService;
        }

        public override bool ValidateChildren()
        {
            // Clearing first removes markers left by an earlier attempt; base validation then runs
            // each control's Validating handler, including serverComboBoxEdit_Validating, before
            // the extra checks.
            this.ErrorProvider.ClearErrors();

            bool ok = base.ValidateChildren();

            if (string.IsNullOrEmpty(this.txtUserName.Text))
            {
                this.ErrorProvider.SetError(this.txtUserName, "A user name must be specified.");
                ok = false;
            }

            if (string.IsNullOrEmpty(this.serverComboBoxEdit.Text))
            {
                if (!advancedMode)
                {
                    // Opens the options panel so the error icon on the server box can be seen;
                    // clicking while already in advanced mode would collapse it, hence the guard.
                    this.optionsSimpleButton.PerformClick();
                }

                this.ErrorProvider.SetError(this.serverComboBoxEdit, "A valid server must be specified <Server name or IP address>:<Port>");
                ok = false;
            }

            return ok;
        }

        /// <summary>
        /// The CompositeUI ObjectBuilder creates a fresh presenter and injects it here, and the
        /// setter wires the view and the authentication service into it.
        /// </summary>
        [CreateNew]
        public AuthenticationViewPresenter Presenter
        {
            set
            {
                this._presenter = value;
                this._presenter.View = this;
                this._presenter.AuthenticationService = this.authService;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this._presenter.OnViewReady();

            // Fired only after the presenter has been told the view is ready.
            this._presenter.WorkItem.EventTopics["E:Infrastructure.Interface.AuthenticationViewOpened"].Fire(this, EventArgs.Empty, null, PublicationScope.Global);
        }

        public bool AllowServerSelection
        {
            get
            {
                return this.serverComboBoxEdit.Enabled;
            }

            set
            {
                this.serverComboBoxEdit.Enabled = value;
            }
        }

        void IAuthenticationForm.UpdateData(AuthenticationEventArgs authArgs)
        {
            this.authArgs = authArgs;

            this.txtUserName.Text = authArgs.UserName;
            this.txtPassword.Text = authArgs.Password;

            if (authArgs.ServiceUri != null)
            {
                this.serverComboBoxEdit.EditValue = authArgs.ServiceUri.GetComponents(UriComponents.HostAndPort, UriFormat.Unescaped);
            }

            this.windowsCheckEdit.Checked = authArgs.UseWindowsSecurity;

            if (authArgs.Succeeded)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            else
            {
                this.messageLabelControl.Text = authArgs.Message;
            }
        }

        /// <summary>
        /// Focuses the first empty field in the order user name, password, server, and does nothing
        /// if all three are filled.
        /// </summary>
        private void SetFocus()
        {
            if (string.IsNullOrEmpty(this.txtUserName.Text))
            {
                this.txtUserName.Focus();
            }
            else if (string.IsNullOrEmpty(this.txtPassword.Text))
            {
                this.txtPassword.Focus();
            }
            else if (string.IsNullOrEmpty(this.serverComboBoxEdit.Text))
            {
                this.serverComboBoxEdit.Focus();
            }
        }

        void IAuthenticationForm.OnServerFound(ServiceDescriptor service)
        {
            // May be called from a non-UI thread, so it re-enters itself through Invoke to touch
            // the combo box.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => ((IAuthenticationForm)this).OnServerFound(service)));
            }
            else
            {
                if (service.EndPoints != null)
                {
                    var services = service.EndPoints.ToArray();

                    foreach (var item in services)
                    {
                        // Skips endpoints already listed, so repeated discovery of the same server
                        // adds no duplicates.
                        if (!this.serverComboBoxEdit.Properties.Items.Contains(item))
                        {
                            this.serverComboBoxEdit.Properties.Items.Add(item);
                        }
                    }

                    if (string.IsNullOrEmpty(this.serverComboBoxEdit.Text) && services.Length > 0)
                    {
                        // Picks the first list entry only when the box is still empty, so a server
                        // the user typed is not replaced.
                        this.serverComboBoxEdit.SelectedIndex = 0;
                    }
                }
            }
        }

        private void loginButton_Click(object sender, EventArgs e)
        {
            if (this.ValidateChildren())
            {
                this.messageLabelControl.Text = "";

                // Get the parameters
                this.authArgs.UserName = this.txtUserName.Text;
                this.authArgs.Password = this.txtPassword.Text;

                var server = string.Format("net.tcp://{0}", this.serverComboBoxEdit.Text);
                this.authArgs.ServiceUri = new Uri(server, UriKind.Absolute);
                this.authArgs.UseWindowsSecurity = this.windowsCheckEdit.Checked;
                // Disable the button
                this.loginButton.Enabled = false;

                // If the thread is still around, kill it
                if (this.loginThread != null)
                {
                    this.loginThread.Abort();
                }

                // Display an hourglass
                Cursor.Current = Cursors.WaitCursor;
                // The button stays disabled until the UI callback at the end of DoAuthenticate
                // re-enables it.
                this.loginThread = new Thread(() => this.DoAuthenticate());

                loginThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                this.loginThread.Start();
            }
        }

        /// <summary>
        /// Runs on loginThread. Only Commit runs off the UI thread, while cursor changes and all
        /// reporting are marshalled back through Invoke. Any exception is captured and handled
        /// after the cursor is restored.
        /// </summary>
        private void DoAuthenticate()
        {
            Exception error = null;

            try
            {
                this.Invoke(new Action(() => Cursor.Current = Cursors.WaitCursor));

                this._presenter.Commit();
            }
            catch (Exception exception)
            {
                error = exception;
            }
            finally
            {
                this.Invoke(new Action(() => Cursor.Current = Cursors.Default));
            }

            this.Invoke(
                new Action(
                    () =>
                    {
                        try
                        {
                            if (error != null)
                            {
                                // FaultException<T> derives from CommunicationException, so this
                                // typed check must come before the server-unavailable branch or
                                // profile faults would be reported as an outage.
                                if (error is FaultException<ProfileServiceFault>)
                                {
                                    MessageBox.Show(string.Format("Server cannot verify your details: {0}", error.Message), "Authentication", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else if (error is CommunicationException || error is TypeInitializationException)
                                {
                                    MessageBox.Show("Server is unavailable, please try again later.", "Authentication", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    MessageBox.Show("Unexpected error while logging in, please contact your system administrator.", "Authentication", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }

                                // On failure the dialog stays open for another try; the finally
                                // still re-enables the login button.
                                return;
                            }

                            DialogResult = DialogResult.OK;
                            Close();
                        }
                        finally
                        {
                            this.loginButton.Enabled = true;
                        }
                    }));
        }

        /// <summary>
        /// Forces the conversion into string so it displays the host:port format becuase the
        /// validation will expect the host:port format.
        /// </summary>
        private void serverComboBoxEdit_FormatEditValue(
            object sender,
            DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            // Combo items that are EndPoint objects show their ToString text, such as address:port
            // for an IPEndPoint, rather than the type name.
            if (e.Value is EndPoint)
            {
                e.Value = ((EndPoint)e.Value).ToString();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Validates the format of a server entry and splits it into host:port.
        /// </summary>
        private void serverComboBoxEdit_Validating(object sender, CancelEventArgs e)
        {
            string serverText = this.serverComboBoxEdit.Text;

            if (string.IsNullOrEmpty(serverText))
            {
                this.ErrorProvider.SetError(this.serverComboBoxEdit, "Enter server in the format of <Host name or IP address>:<Port>.");
                e.Cancel = true;

                return;
            }

            Uri serviceUri;
            string hostname = "localhost";          // Default hostname
            string port = "8001";                   // Default port

            // "srv" gives host srv with default port 8001, and "srv:9000" gives port 9000;
            // anything after a second colon is ignored, so "a:1:2" becomes a:1.
            string[] parts = serverText.Split(':');

            if (parts.Length > 0)
            {
                hostname = parts[0];
            }

            if (parts.Length > 1)
            {
                port = parts[1];
            }

            bool result = Uri.TryCreate(string.Format("net.tcp://{0}:{1}", hostname, port), UriKind.Absolute, out serviceUri);

            // A failed parse cancels validation, which keeps focus on the box and makes
            // base.ValidateChildren report false.
            if (!result)
            {
                e.Cancel = true;
                this.ErrorProvider.SetError(this.serverComboBoxEdit, "Enter server in the format of <Host name or IP address>:<Port>.");
            }
            else
            {
                this.ErrorProvider.SetError(this.serverComboBoxEdit, null);
            }

            // Normalise the server:port format, in case it is being edited.
            if (result)
            {
                // Writes back the canonical host:port, so "srv" becomes "srv:8001" and the login
                // code always gets an explicit port.
                this.serverComboBoxEdit.Text = serviceUri.GetComponents(UriComponents.HostAndPort, UriFormat.Unescaped);
            }
        }

        private void optionsSimpleButton_Click(object sender, EventArgs e)
        {
            // About 4/3, and the cast truncates: expanding 160 gives 213.33, so the height becomes
            // 213.
            float expandAmount = 1.3333333333333335f;

            if (advancedMode)
            {
                this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, (int)(this.ClientSize.Height / expandAmount));
            }
            else
            {
                this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, (int)(this.ClientSize.Height * expandAmount));
            }

            advancedMode = !advancedMode;

            this.optionsPanelControl.Visible = advancedMode;
            this.optionsSimpleButton.Text = @"Options " + (advancedMode == true ? "«" : "»");
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // During a login, Cancel aborts the attempt and re-enables the login button without
            // closing the dialog.
            if (this.loginThread != null)
            {
                this.loginThread.Abort();
                this.loginThread = null;
                this.loginButton.Enabled = true;
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        private void builtInCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            var builtIn = this.builtInCheckEdit.Checked;
            // The two check edits share radio group 0, so toggling one raises both handlers.
            this.txtUserName.Enabled = this.txtPassword.Enabled = builtIn;
        }

        private void windowsCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            var windows = this.windowsCheckEdit.Checked;
            this.txtUserName.Enabled = this.txtPassword.Enabled = !windows;

            var windowsUser = string.Empty;
            try
            {
                // UserPrincipal.Current can throw, for example when no directory is reachable; the
                // failure is ignored and the fallback below is used.
                windowsUser = UserPrincipal.Current.UserPrincipalName;
            }
            catch
            {
                // ignored
            }

            if (string.IsNullOrWhiteSpace(windowsUser))
            {
                windowsUser = WindowsIdentity.GetCurrent().Name;
            }

            if (windows)
            {
                // Only filled when Windows login is chosen; switching back leaves the text in
                // place for the user to edit.
                this.txtUserName.Text = windowsUser;
            }
        }

        private void serverComboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears every error marker on the form, not just the server's, once a listed server
            // is picked.
            this.ErrorProvider.ClearErrors();
        }
    }
}
