using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.UserSkins;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Common.Logging;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Security;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.Infrastructure;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.SmartClient.Infrastructure.Library.Properties;
using LANBEREX.SmartClient.Infrastructure.Module.Views;
using Spring.Context;
using Spring.Objects.Factory;
using Spring.Context.Support;

namespace LANBEREX.SmartClient.Infrastructure.Module.Services
{
	/// <summary>
	/// user interface authentication service.
	/// </summary>
	public sealed class UIAuthenticationService : ISmartClientAuthenticationService
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(UIAuthenticationService));
		/// <summary>
		/// Construct a new UIAuthenticationService instance using the given workitem for service location.
		/// </summary>
		/// <param name="workItem">The <see cref="WorkItem"/> in which to locate services.</param>
		[InjectionConstructor]
		public UIAuthenticationService([ServiceDependency] WorkItem workItem)
		{
			this.workItem = workItem;
		}

		/// <summary>
		/// <see cref="IAuthenticationService.Authenticate()"/>
		/// </summary>
		public void Authenticate()
		{
			Authenticate(false);
		}
		/// <summary>
		/// <see cref="ISmartClientAuthenticationService.Authenticate"/>
		/// </summary>
		public void Authenticate(string userName, string password, bool useSspi)
		{
			DoAuthentication(userName, password, useSspi);
		}

		/// <summary>
		/// <see cref="IAuthenticationService.ReAuthenticate()"/>
		/// </summary>
		public bool ReAuthenticate()
		{
			// Both are cleared first, so a cancelled or failed re-authentication leaves no
			// principal from the earlier session.
			this.principal = null;
			this.hasAuthenticated = false;
			try
			{
				this.Authenticate(true);
				return true;
			}
			catch (System.ServiceModel.FaultException)
			{
				//if the username/password are incorrect, we catch the authenticationfault here. 
				return false;
			}
		}

		/// <summary>
		/// <see cref="IAuthenticationService.Logout()"/>
		/// </summary>
		public void Logout()
		{
			ProfileService.Logout();
			// Listeners are told the client is offline after the profile service has logged out.
			this.workItem.EventTopics["event://LANBEREX.SmartClient.Infrastructure/ConnectionStatusChanged"].Fire(this, new ConnectionStatusChangedEventArgs(ConnectionStatus.Offline), null, PublicationScope.Global);
		}

		/// <summary>
		/// <see cref="IAuthenticationService.Principal"/>
		/// </summary>
		public IPrincipal Principal
		{
			get { return this.principal; }
		}

		/// <summary>
		/// Main authentication method uses a form to prompt for 
		/// user credentials. 
		/// </summary>
		/// <param name="reauthenticating">whether we are authenticating or re authenticating.</param>
		private void Authenticate(bool reauthenticating)
		{
			// After one successful sign-in, later calls skip the dialog and only put the stored
			// principal back on the thread. Only re-authentication shows the dialog again.
			if (reauthenticating || !this.hasAuthenticated)
			{
				this.hasAuthenticated = false;

				this.workItem.EventTopics["StatusUpdate"].Fire(this, new StatusEventArgs("Authenticating...", null, StatusMessageType.DisplayText), null, PublicationScope.Global);              

				AuthenticationForm form = new AuthenticationForm(this);
				this.workItem.SmartParts.Add(form);

                //after winform upgrade, the login window got stuck behind the app when a network drive mapping started 
                //just prior to login, probably because they both activated at the same time. force focus
                //for a second after so that the main screen still has focus afterwards
                form.Activated += (o1, e1) =>
                {
                    // Runs on every activation of the form and pushes the dialog to the front each
                    // time.
                    SetForegroundWindow(form.Handle);
                };

                // force user skin to same as program default.
                try
                {
                   // Skin setup errors are ignored, so a failed skin never blocks the sign-in
                   // dialog.
                   BonusSkins.Register();
                   DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = "Black";
                   DevExpress.LookAndFeel.UserLookAndFeel.Default.Style = LookAndFeelStyle.Skin;

                }
                catch
                {
                }

				if (form.ShowDialog() == DialogResult.Cancel)
				{
					// On the first sign-in a cancel quits without asking. During re-authentication
					// the user is asked first, with No as the default button, and answering No
					// leaves the method without throwing.
					if (!reauthenticating ||
						DialogResult.Yes == MessageBox.Show(
						   "Cancelling authentication will immediately quit the application. You will lose all unsaved changes.\r\n\r\n" +
						   "Are you sure you want to cancel?",
						   form.Text,
						   MessageBoxButtons.YesNo,
						   MessageBoxIcon.Exclamation,
						   MessageBoxDefaultButton.Button2))
					{
						if (!reauthenticating)
						{
							//we close this first since the client service will go down, but the ui will try to do some processing
							//subsequently if we don't.
							Application.Exit();
						}
						// ReAuthenticate catches this fault and returns false. On the first
						// sign-in it reaches the caller after the exit has been requested.
						throw FaultUtils.CreateFaultException(new AuthenticationFault());
					}
					return;
				}
			}

			// Reached also when the dialog closed with OK but no principal was set, and when an
			// earlier sign-in is being reused.
			if (principal == null)
				throw FaultUtils.CreateFaultException(new AuthenticationFault());

			//we have the permissions and ID information. we can cache this in the applications 
			//current thread's principal object.
			Thread.CurrentPrincipal = principal;
		}

		internal void DoAuthenticate(AuthenticationEventArgs e)
		{
			Log.Info("Using endpoint registry services at: " + e.ServiceUri);
			try
			{
				// This first update tells listeners about the configured endpoint before the
				// registry is asked. ListenVia keeps the configured address but takes its host and
				// port from the address the user entered.
				this.workItem.EventTopics["event://LANBEREX.SmartClient.Infrastructure/ServiceEndPointUpdated"].Fire(this, new ServiceEndPointEventArgs(new[] { 
                        new ServiceEndPointInfo
                    {
                        ServiceInfo = new ServiceDescriptor() { ServiceName = "SelbeRa" },
                        ServiceUri = new Uri(Settings.Default.ServiceEndPoint),
						ListenVia = new Uri(Settings.Default.ServiceEndPoint).ReplaceHostAndPort(e.ServiceUri.GetComponents(UriComponents.HostAndPort, UriFormat.Unescaped)),
                        UseSspi = e.UseWindowsSecurity,
                    }}), null, PublicationScope.Global);
			}
			catch { }//we haven't registered so it may fire and it may fail. it's ok.

			//fetch the end points exposed by the server
			var infos = EndPointRegistry.GetServiceEndPoints();
			// we now connect to the server listed in the auth form, rather that to services explicitly exposed by the server
			foreach (var info in infos)
			{
				// The server can list its services under an any-address host. That host is
				// replaced by the one the user typed, so calls go to that machine.
				info.ReplaceIPAnyWith(e.ServiceUri.Host);
				info.UseSspi = e.UseWindowsSecurity;
				// Every endpoint is routed through the same configured address, with the host and
				// port taken from the sign-in form.
				info.ListenVia = new Uri(Settings.Default.ServiceEndPoint).ReplaceHostAndPort(e.ServiceUri.GetComponents(UriComponents.HostAndPort, UriFormat.Unescaped));
			}

			// Fired before the sign-in attempt, so the upstream authentication service uses the
			// updated endpoints.
			this.workItem.EventTopics["event://LANBEREX.SmartClient.Infrastructure/ServiceEndPointUpdated"].Fire(this, new ServiceEndPointEventArgs(infos), null, PublicationScope.Global);

			try
			{
				this.workItem.EventTopics["E:Instructure.Interface.Authenticating"].Fire(this, EventArgs.Empty, null, PublicationScope.Global);

				BDIdentity identity;
				//offline auth
				//given that user wants an offline workmode, we let him/her switch to offline if and only if
				// a- he enters the right credentials
				// b- the smart client has offline working data.
				if (e.Offline)
				{
					identity = this.AuthenticateOffline(e);
				}
				else
				{
					// normal online authentication
					identity = this.AuthenticateOnline(e);
				}
				// Set only after an identity has been obtained. Any exception above leaves the
				// flag false.
				hasAuthenticated = true;

				this.workItem.EventTopics["E:Instructure.Interface.Authenticated"].Fire(this, new EventArgs<BDIdentity>(identity), null, PublicationScope.Global);
				e.Succeeded = true;
			}
			catch (Exception ex)
			{
				// The form reads Succeeded and Message. The exception is still thrown again so
				// callers also see the failure.
				e.Succeeded = false;
				e.Message = ex.Message;
				throw;
			}
		}

		private BDIdentity AuthenticateOnline(AuthenticationEventArgs e)
		{
			BDIdentity identity = DoAuthentication(e.UserName, e.Password, e.UseWindowsSecurity);
			// Online mode is set only after the server has accepted the credentials.
			ConnectionService.SetOfflineMode(false);
			//we have the permissions and ID information. we can cache this in the applications 
			//current thread's principal object.
			Thread.CurrentPrincipal = principal;

			workItem.EventTopics["event://LANBEREX.SmartClient.Infrastructure/ConnectionStatusChanged"].Fire(this, new ConnectionStatusChangedEventArgs(ConnectionStatus.Online), null, PublicationScope.Global);
			return identity;
		}

		private BDIdentity DoAuthentication(string userName, string password, bool useWindowsSecurity)
		{
			//authenticate during the start-up phase of the app, first connection to the server
			// after we do this, we store the principal information throughout application lifetime
			SecurityPrincipalAggregate principalAggregate;

			if (useWindowsSecurity)
			{
				// With Windows security the user name and password from the form are not used.
				principalAggregate = this.UpstreamAuthService.AuthenticateSspi();
			}
			else
			{
				principalAggregate = this.UpstreamAuthService.Authenticate(userName, password);
			}
			// Permissions come from the entitlements the server returned, not from anything cached
			// on the client.
			var permissions = this.PermissionsRegistry.ConstructPermissions(principalAggregate.User.Entitlements);
			var user = this.EntityTranslatorService.Translate<User>(principalAggregate.User);

			BDIdentity identity = new BDIdentity(user, principalAggregate.User.Groups, principalAggregate.User.Entitlements);
			// The principal carries the server token together with the user's role names and the
			// permissions built above.
			principal = new BDPrincipal(identity, principalAggregate.Token, user.UserRoles.Select(ur => ur.Role).ToArray(), permissions);
			return identity;
		}

		private BDIdentity AuthenticateOffline(AuthenticationEventArgs e)
		{
			var authContext = new AuthenticationContext(e.UserName, e.Password, e.Service);
			// The password hash is part of the key, so a wrong password shows up here as a missing
			// entry, the same as a user with no cached data.
			if (!AuthCache.Principals.ContainsKey(authContext))
			{
				//note that the auth could be locked out, but we don't record auth failures offline.
				throw FaultUtils.CreateFaultException(new AuthenticationFault(
				   "User name or password is incorrect. If you have updated it recently, turn work offline mode off and try again."));
			}

			// Offline mode is switched on only after a cached principal has been found. A failed
			// lookup leaves the connection mode unchanged.
			ConnectionService.SetOfflineMode(true);
			this.principal = AuthCache.Principals[authContext];
			workItem.EventTopics["event://LANBEREX.SmartClient.Infrastructure/ConnectionStatusChanged"].Fire(this, new ConnectionStatusChangedEventArgs(ConnectionStatus.OfflineManual), null, PublicationScope.Global);

			return (BDIdentity)this.principal.Identity;
		}

		/// <summary>
		/// Holds cached principals keyed by the user's authentication context, for offline work-mode.
		/// </summary>
		[DataContract]
		private class AuthenticationCache
		{
			/// <summary>
			/// Constructs an authnticationcache instance.
			/// </summary>
			public AuthenticationCache()
			{
				principals = new Dictionary<AuthenticationContext, BDPrincipal>();
			}
			/// <summary>
			/// Authentication contexts info
			/// </summary>
			[DataMember]
			private Dictionary<AuthenticationContext, BDPrincipal> principals;

			/// <summary>
			/// Gets the dictionary of principals. 
			/// </summary>
			public IDictionary<AuthenticationContext, BDPrincipal> Principals
			{
				[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "This is a tricky serialization case where a property confuses serialization engine in WCF")]
				get { return this.principals; }
			}
		}

		/// <summary>
		/// Wraps authentication info so it can be used as a dictionary key.
		/// </summary>
		[DataContract]
		private class AuthenticationContext
		{
			/// <summary>
			/// Constructs an instance of authcontext from the given structural data.
			/// the password is stored only as a salted, iterated hash so it can be compared without keeping it.
			/// </summary>
			public AuthenticationContext(string userName, string password, ServiceDescriptor server)
			{
				this.userName = userName;
				// The salt is built from the user name, so the same password under two user names
				// gives different hashes. 10000 iterations and 32 bytes of output give a
				// 44-character Base64 string, and only that string is kept, not the password.
				using (var deriveBytes = new Rfc2898DeriveBytes(password, Encoding.Unicode.GetBytes("offline-auth:" + userName), 10000))
				{
					this.passwordHash = Convert.ToBase64String(deriveBytes.GetBytes(32));
				}
				this.server = server;
			}

			/// <summary>
			/// user identifier
			/// </summary>
			[DataMember]
			string userName;
			/// <summary>
			/// hashed user pass
			/// </summary>
			[DataMember]
			string passwordHash;
			/// <summary>
			/// server id
			/// </summary>
			[DataMember]
			ServiceDescriptor server; //typically a domain

			/// <summary>
			/// indicates whether the given object is equal to this one.
			/// </summary>
			public override bool Equals(Object obj)
			{
				if (obj == null || this.GetType() != obj.GetType())
				{
					return false;
				}

				AuthenticationContext context = (AuthenticationContext)obj;
				// All three parts must match. A new password, another user name or another server
				// gives a different key, so a cached entry no longer applies.
				return this.userName == context.userName
					&& this.passwordHash == context.passwordHash &&
					this.server.Equals(context.server);

			}

			/// <summary>
			/// calculates the hash code
			/// </summary>
			public override int GetHashCode()
			{
				// Contexts that are equal have the same three values, so they build the same
				// string and the same hash code. This keeps the type usable as a dictionary key.
				return (this.userName + this.passwordHash + this.server).GetHashCode();
			}
		}

		public IConfigurationService ConfigurationService
		{
			get { return workItem.Services.Get<IConfigurationService>(); }
		}

		public IEndPointRegistryService EndPointRegistry
		{
			get { return workItem.Services.Get<IEndPointRegistryService>(); }
		}

		public IClientConnectionService ConnectionService
		{
			get
			{
				// Looked up from the Spring context on every access, not from the work item's
				// services.
				var ctx = (IConfigurableApplicationContext)ContextRegistry.GetContext();
				return (IClientConnectionService)ctx.GetObject("clientConnectionAdvice");
			}
		}

		public IProfileService ProfileService
		{
			get { return workItem.Services.Get<IProfileService>(); }
		}

		public IAuthenticationService UpstreamAuthService
		{
			get { return workItem.Services.Get<IAuthenticationService>(); }
		}

		public IEntityTranslatorService EntityTranslatorService
		{
			get { return workItem.Services.Get<IEntityTranslatorService>(); }
		}


		public IPermissionsRegistryService PermissionsRegistry
		{
			get { return workItem.Services.Get<IPermissionsRegistryService>(); }
		}
		/// <summary>
		/// lazy cache of local cached auth contexts info. this is a wrapper around the signon cache, for 
		/// convenience.
		/// </summary>
		private AuthenticationCache AuthCache
		{
			get
			{
				// Created empty on first use.
				if (authenticationCache == null && authenticationCache == null)
				{
					this.authenticationCache = new AuthenticationCache();
				}
				return this.authenticationCache;
			}
		}

		private BDPrincipal principal;
		private bool hasAuthenticated;
		private WorkItem workItem;
		private AuthenticationCache authenticationCache;
		private object authenticationLock = new object();

		/// <summary>
		///   Brings a window to the foreground.
		/// </summary>
		/// <param name="hWnd"> Handle of the window to bring to the foreground. </param>
		/// <returns> If the window was brought to the foreground, returns true. </returns>
		[DllImport("user32.dll")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);
	}
}
