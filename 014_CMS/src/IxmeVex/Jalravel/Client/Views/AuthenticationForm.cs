/*
 * Collects the sign-in choices, checks the server entry and hands them to the presenter, which
 * signs in through AuthenticationService; the form closes with OK only when that returns an
 * identity. A single AuthenticationEventArgs instance travels both ways: the form fills it before
 * each attempt, and UpdateData replaces and shows it when the presenter fills the form or the
 * service reports a failure. Servers offered by OnServerFound fill the drop-down without
 * overwriting what is already there. The presenter must be injected before OnLoad, which is why
 * the service adds the form to a WorkItem before showing it.
 */
using System;
using System.Net;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IxmeVex.Jalravel.Client.Services;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace IxmeVex.Jalravel.Client.Views
{
    /// <summary>
    /// The shell's sign-in form: user name, password, the server as host:port (port 8001 when left out) and Windows
    /// security. Its presenter (AuthenticationViewPresenter) fills it from the remembered choices, signs in and
    /// remembers them; the form closes with OK once the sign-in has succeeded, and shows the reason when it fails.
    /// </summary>
    [SmartPart]
    public class AuthenticationForm : XtraForm, IAuthenticationForm
    {
        private readonly AuthenticationService authService;
        private AuthenticationViewPresenter presenter;
        /// <summary>
        /// Replaced by UpdateData, so a later click writes into whichever instance the presenter or
        /// the service last passed in.
        /// </summary>
        private AuthenticationEventArgs authArgs = new AuthenticationEventArgs();

        private readonly TextEdit txtUserName = new TextEdit { Dock = DockStyle.Fill };
        private readonly TextEdit txtPassword = new TextEdit { Dock = DockStyle.Fill };
        private readonly ComboBoxEdit serverComboBoxEdit = new ComboBoxEdit { Dock = DockStyle.Fill };
        private readonly CheckEdit windowsCheckEdit = new CheckEdit { Text = "Use Windows security", Dock = DockStyle.Fill };
        private readonly LabelControl messageLabelControl = new LabelControl { Dock = DockStyle.Fill, AutoSize = false, Height = 40 };
        private readonly SimpleButton loginButton = new SimpleButton { Text = "Login" };
        private readonly SimpleButton cancelButton = new SimpleButton { Text = "Cancel" };

        public AuthenticationForm(AuthenticationService authService)
        {
            this.authService = authService;
            this.Text = CMS.EvlaLin.UI.Properties.Resources.LoginScreenTitle;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new System.Drawing.Size(400, 190);
            this.txtPassword.Properties.PasswordChar = '*';
            // With Windows security the name and password are not sent upstream, so their boxes
            // are disabled.
            this.windowsCheckEdit.CheckedChanged += (s, e) => this.txtUserName.Enabled = this.txtPassword.Enabled = !this.windowsCheckEdit.Checked;
            this.loginButton.Click += this.LoginButtonClick;
            // The Cancel result is what the dialog's caller reads to quit or to give up the
            // re-authentication.
            this.cancelButton.Click += (s, e) => { this.DialogResult = DialogResult.Cancel; this.Close(); };

            // Right-to-left flow puts Cancel, added first, at the right edge, with Login to its
            // left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(this.cancelButton);
            buttons.Controls.Add(this.loginButton);
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            // A fixed 90-pixel label column; the control column takes the rest of the width.
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(layout, "User name:", this.txtUserName);
            AddRow(layout, "Password:", this.txtPassword);
            AddRow(layout, "Server:", this.serverComboBoxEdit);
            AddRow(layout, string.Empty, this.windowsCheckEdit);
            AddRow(layout, string.Empty, this.messageLabelControl);
            AddRow(layout, string.Empty, buttons);
            this.Controls.Add(layout);
            // Enter presses Login.
            this.AcceptButton = this.loginButton;
        }

        private static void AddRow(TableLayoutPanel layout, string label, Control control)
        {
            // The table fills its cells in order, so a label and its control make one row; an
            // empty label leaves the first cell blank.
            layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(control);
        }

        /// <summary>
        /// Set by the builder when the form joins a WorkItem; the setter wires the presenter both
        /// to this view and to the service the form was made with.
        /// </summary>
        [CreateNew]
        public AuthenticationViewPresenter Presenter
        {
            set
            {
                this.presenter = value;
                this.presenter.View = this;
                this.presenter.AuthenticationService = this.authService;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Depends on the presenter having been injected; the presenter fills the form from
            // here.
            this.presenter.OnViewReady();
        }

        public bool AllowServerSelection
        {
            get { return this.serverComboBoxEdit.Enabled; }
            set { this.serverComboBoxEdit.Enabled = value; }
        }

        void IAuthenticationForm.UpdateData(AuthenticationEventArgs authArgs)
        {
            this.authArgs = authArgs;
            // The service calls this after an awaited sign-in fails, and callers may be off the UI
            // thread; Invoke runs ShowData on the UI thread and waits for it.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.ShowData(authArgs)));
            }
            else
            {
                this.ShowData(authArgs);
            }
        }

        private void ShowData(AuthenticationEventArgs authArgs)
        {
            this.txtUserName.Text = authArgs.UserName;
            this.txtPassword.Text = authArgs.Password;
            if (authArgs.ServiceUri != null)
            {
                this.serverComboBoxEdit.Text = authArgs.ServiceUri.GetComponents(UriComponents.HostAndPort, UriFormat.Unescaped);
            }
            this.windowsCheckEdit.Checked = authArgs.UseWindowsSecurity;
            // This also clears the message when the arguments' message is empty.
            this.messageLabelControl.Text = authArgs.Message;
        }

        void IAuthenticationForm.OnServerFound(ServiceDescriptor service)
        {
            if (this.InvokeRequired)
            {
                // Re-enters this method on the UI thread, which then runs the body below.
                this.Invoke(new Action(() => ((IAuthenticationForm)this).OnServerFound(service)));
                return;
            }
            if (service.EndPoints == null)
            {
                return;
            }
            foreach (EndPoint endPoint in service.EndPoints)
            {
                // Compared by the endpoint's text, so a server found twice is listed once.
                if (!this.serverComboBoxEdit.Properties.Items.Contains(endPoint.ToString()))
                {
                    this.serverComboBoxEdit.Properties.Items.Add(endPoint.ToString());
                }
            }
            // The first offered server is chosen only when nothing was typed or remembered.
            if (string.IsNullOrEmpty(this.serverComboBoxEdit.Text) && this.serverComboBoxEdit.Properties.Items.Count > 0)
            {
                this.serverComboBoxEdit.SelectedIndex = 0;
            }
        }

        private async void LoginButtonClick(object sender, EventArgs e)
        {
            // Split on ':' into a host and an optional port.
            string[] server = this.serverComboBoxEdit.Text.Trim().Split(':');
            Uri serviceUri;
            // Only a password-based sign-in needs a user name; an empty password is allowed.
            if (!this.windowsCheckEdit.Checked && string.IsNullOrEmpty(this.txtUserName.Text))
            {
                this.messageLabelControl.Text = "A user name must be specified.";
                return;
            }
            if (server[0].Length == 0 || !Uri.TryCreate(string.Format("net.tcp://{0}:{1}", server[0], server.Length > 1 ? server[1] : "8001"), UriKind.Absolute, out serviceUri))
            {
                this.messageLabelControl.Text = "Enter the server in the format of <Host name or IP address>:<Port>.";
                return;
            }
            this.authArgs.UserName = this.txtUserName.Text;
            this.authArgs.Password = this.txtPassword.Text;
            this.authArgs.ServiceUri = serviceUri;
            this.authArgs.UseWindowsSecurity = this.windowsCheckEdit.Checked;
            this.authArgs.Message = string.Empty;
            // The presenter receives the filled arguments before Commit, which signs in with them.
            this.presenter.UpdateData(this.authArgs);
            this.messageLabelControl.Text = string.Empty;
            // Disabled while the sign-in is awaited, so Enter or a second click cannot start
            // another attempt.
            this.loginButton.Enabled = false;
            try
            {
                // A null identity leaves the form open for another try.
                if (await this.presenter.Commit() != null)
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // The service has put the reason on the form already; a failure before it is shown here.
                this.messageLabelControl.Text = ex.Message;
            }
            finally
            {
                // Runs even after Close; after a failure it leaves the button ready for another
                // try.
                this.loginButton.Enabled = true;
            }
        }
    }
}
