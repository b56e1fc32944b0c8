/*
 * Signs the user in by showing a modal form and, from that form's request, pointing the client's
 * service endpoints at the chosen server, signing in at the upstream authentication service and
 * then at the documents server. The dialog path (Authenticate, ReAuthenticate) owns the modal
 * loop, while the form's request comes back through DoAuthenticate, which runs
 * SignIn(AuthenticationEventArgs) on a pool thread. The principal field is the shared state:
 * SignIn fills it, a failed documents sign-in or ReAuthenticate clears it, and the dialog path
 * treats a null principal after the form closes as a failed sign-in. Logout only announces the
 * offline state.
 */
using System;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.SmartClient.Infrastructure.Library.Properties;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using IxmeVex.Jalravel.Client.Views;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Spring.Context;
using Spring.Context.Support;

namespace IxmeVex.Jalravel.Client.Services
{
    /// <summary>
    /// The shell's sign-in (014's module puts it in place of the infrastructure's): it shows this module's
    /// AuthenticationForm, whose presenter remembers the last server and user per user, and signs in at the
    /// application server the form names, through the endpoints that server's registry publishes.
    /// </summary>
    public class AuthenticationService : ISmartClientAuthenticationService
    {
        /// <summary>
        /// Supplies the services and event topics that every step reads and fires; it is injected,
        /// so this service works only inside a WorkItem.
        /// </summary>
        private readonly WorkItem workItem;
        /// <summary>
        /// Null until a sign-in at both servers succeeds; this is also what Principal returns.
        /// </summary>
        private BDPrincipal principal;

        [Microsoft.Practices.ObjectBuilder.InjectionConstructor]
        public AuthenticationService([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
        }

        public IPrincipal Principal
        {
            get { return this.principal; }
        }

        public void Authenticate()
        {
            this.Authenticate(false);
        }

        /// <summary>
        /// Signs in at the upstream service only: no endpoints are published, the documents server
        /// is not signed in and no events fire. With useSspi true the name and password are not
        /// used.
        /// </summary>
        public void Authenticate(string userName, string password, bool useSspi)
        {
            this.SignIn(userName, password, useSspi);
            Thread.CurrentPrincipal = this.principal;
        }

        public bool ReAuthenticate()
        {
            // Clearing first makes the private Authenticate show the form even though a principal
            // existed, and makes its later null check fail unless this new sign-in succeeds.
            this.principal = null;
            try
            {
                this.Authenticate(true);
                return true;
            }
            catch (System.ServiceModel.FaultException)
            {
                return false;
            }
        }

        public void Logout()
        {
            // The principal is not cleared here, so a later Authenticate() without
            // re-authentication finds it set and does not show the form.
            this.workItem.Services.Get<IProfileService>().Logout();
            this.workItem.EventTopics["event://LANBEREX.SmartClient.Infrastructure/ConnectionStatusChanged"].Fire(this, new ConnectionStatusChangedEventArgs(ConnectionStatus.Offline), null, PublicationScope.Global);
        }

        /// <summary>
        /// Signs in with what the form holds, away from the form's thread; a failure's reason is shown on the form
        /// and thrown on to the caller.
        /// </summary>
        public async Task<BDIdentity> DoAuthenticate(AuthenticationEventArgs e, AuthenticationForm form)
        {
            try
            {
                // The sign-in blocks on service calls, so it runs on a pool thread; the await
                // returns to the caller's context, as the form's click handler expects.
                BDIdentity identity = await System.Threading.Tasks.Task.Run(() => this.SignIn(e));
                e.Succeeded = true;
                return identity;
            }
            catch (Exception ex)
            {
                e.Succeeded = false;
                // The failure's message goes onto the shared arguments, which UpdateData hands to
                // the form to show; the rethrow keeps the caller from treating the attempt as a
                // success.
                e.Message = ex.Message;
                ((IAuthenticationForm)form).UpdateData(e);
                throw;
            }
        }

        /// <summary>
        /// The form until a sign-in succeeds; a cancel quits the application (when re-authenticating, after asking).
        /// </summary>
        private void Authenticate(bool reauthenticating)
        {
            // Without re-authentication and with a principal already set, the form is skipped and
            // only the thread principal is set again.
            if (reauthenticating || this.principal == null)
            {
                this.workItem.EventTopics["StatusUpdate"].Fire(this, new StatusEventArgs("Authenticating...", null, StatusMessageType.DisplayText), null, PublicationScope.Global);
                var form = new AuthenticationForm(this);
                // Adding the form to the WorkItem's SmartParts lets the builder inject its
                // presenter before ShowDialog loads it.
                this.workItem.SmartParts.Add(form);
                if (form.ShowDialog() == DialogResult.Cancel)
                {
                    // A first sign-in quits at once; a re-authentication asks first, with No as
                    // the default button.
                    if (!reauthenticating || DialogResult.Yes == MessageBox.Show(
                        "Cancelling authentication will immediately quit the application. You will lose all unsaved changes.\r\n\r\nAre you sure you want to cancel?",
                        form.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2))
                    {
                        if (!reauthenticating)
                        {
                            Application.Exit();
                        }
                        // Application.Exit only queues the shutdown, so the fault still reaches
                        // the caller and stops the sign-in path.
                        throw FaultUtils.CreateFaultException(new AuthenticationFault());
                    }
                }
            }
            // A form closed by any means other than a successful sign-in leaves the principal
            // null.
            if (this.principal == null)
            {
                throw FaultUtils.CreateFaultException(new AuthenticationFault());
            }
            // Set here for the dialog's own thread, since SignIn set it only on the pool thread
            // that ran it.
            Thread.CurrentPrincipal = this.principal;
        }

        private BDIdentity SignIn(AuthenticationEventArgs e)
        {
            // The server's registry publishes its services; they are called at the host and port the form names.
            Uri listenVia = new Uri(Settings.Default.ServiceEndPoint).ReplaceHostAndPort(e.ServiceUri.GetComponents(UriComponents.HostAndPort, UriFormat.Unescaped));
            // This first announcement publishes only the registry service ("SelbeRa") at its
            // configured address, listening via the form's host and port, so the registry query
            // that follows can reach it.
            this.workItem.EventTopics["event://LANBEREX.SmartClient.Infrastructure/ServiceEndPointUpdated"].Fire(this, new ServiceEndPointEventArgs(new[] {
                new ServiceEndPointInfo { ServiceInfo = new ServiceDescriptor { ServiceName = "SelbeRa" }, ServiceUri = new Uri(Settings.Default.ServiceEndPoint), ListenVia = listenVia, UseSspi = e.UseWindowsSecurity } }), null, PublicationScope.Global);
            var infos = this.workItem.Services.Get<IEndPointRegistryService>().GetServiceEndPoints();
            foreach (var info in infos)
            {
                // Each endpoint the registry returns is pointed at the form's host and given the
                // same listen address and security mode before all of them are announced together.
                info.ReplaceIPAnyWith(e.ServiceUri.Host);
                info.UseSspi = e.UseWindowsSecurity;
                info.ListenVia = listenVia;
            }
            this.workItem.EventTopics["event://LANBEREX.SmartClient.Infrastructure/ServiceEndPointUpdated"].Fire(this, new ServiceEndPointEventArgs(infos), null, PublicationScope.Global);

            // Announced before the upstream sign-in starts, so listeners see it even if the
            // sign-in then fails.
            this.workItem.EventTopics["E:Instructure.Interface.Authenticating"].Fire(this, EventArgs.Empty, null, PublicationScope.Global);
            BDIdentity identity = this.SignIn(e.UserName, e.Password, e.UseWindowsSecurity);
            try
            {
                // Runs only after the upstream sign-in has succeeded; its failures, including
                // NotAuthenticatedException, reach the form as the message.
                this.SignInToDocuments(e.UserName, e.Password);
            }
            catch
            {
                // Signed in at one server only is not signed in.
                this.principal = null;
                throw;
            }
            // The connection object comes from the Spring application context rather than the
            // WorkItem; leaving offline mode comes before the Online and Authenticated
            // announcements.
            var connection = (IClientConnectionService)((IConfigurableApplicationContext)ContextRegistry.GetContext()).GetObject("clientConnectionAdvice");
            connection.SetOfflineMode(false);
            Thread.CurrentPrincipal = this.principal;
            this.workItem.EventTopics["event://LANBEREX.SmartClient.Infrastructure/ConnectionStatusChanged"].Fire(this, new ConnectionStatusChangedEventArgs(ConnectionStatus.Online), null, PublicationScope.Global);
            // Fired last, after the thread principal and the online state are set, carrying the
            // same identity the caller gets back.
            this.workItem.EventTopics["E:Instructure.Interface.Authenticated"].Fire(this, new EventArgs<BDIdentity>(identity), null, PublicationScope.Global);
            return identity;
        }

        /// <summary>
        /// The same user signs in at the documents (CMS) server, whose logged-on user the module's menus, tabs and
        /// commands read; without it the sign-in does not go on.
        /// </summary>
        private void SignInToDocuments(string userName, string password)
        {
            try
            {
                // The machine name and the running product's name are sent along with the
                // credentials.
                CMS.Ui.Util.BusinessAdapter.Instance.User.Logon(userName, password, Environment.MachineName, Application.ProductName);
            }
            catch (CMS.Business.Exceptions.NotAuthenticatedException)
            {
                // A rejected user is rethrown as is, so its own message is shown; any other
                // failure becomes the generic server-unavailable message, with the cause kept as
                // the inner exception.
                throw;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(CMS.EvlaLin.UI.Properties.Resources.JalravelServerUnavailable, ex);
            }
            // A logon that returns without error but leaves no logged-on user is treated as the
            // server being unavailable.
            if (CMS.Ui.Util.Authentication.Instance.LoggedOnUser == null)
            {
                throw new ApplicationException(CMS.EvlaLin.UI.Properties.Resources.JalravelServerUnavailable);
            }
        }

        private BDIdentity SignIn(string userName, string password, bool useWindowsSecurity)
        {
            var upstream = this.workItem.Services.Get<LANBEREX.WebService.ServiceContracts.Infrastructure.IAuthenticationService>();
            // With Windows security the current Windows account is used and the name and password
            // are ignored.
            SecurityPrincipalAggregate aggregate = useWindowsSecurity ? upstream.AuthenticateSspi() : upstream.Authenticate(userName, password);
            var permissions = this.workItem.Services.Get<IPermissionsRegistryService>().ConstructPermissions(aggregate.User.Entitlements);
            var user = this.workItem.Services.Get<IEntityTranslatorService>().Translate<User>(aggregate.User);
            var identity = new BDIdentity(user, aggregate.User.Groups, aggregate.User.Entitlements);
            // The principal holds the server's token, the roles from the translated user's
            // UserRoles and the permissions built from the entitlements; identity and principal
            // come from the same aggregate, so they agree.
            this.principal = new BDPrincipal(identity, aggregate.Token, user.UserRoles.Select(ur => ur.Role).ToArray(), permissions);
            return identity;
        }
    }
}
