/*
 * Presents the sign-in form and remembers the choices made in it between sessions. OnViewReady
 * fills an AuthenticationEventArgs from the stored settings and pushes it to the view, and the
 * view hands back edited values through UpdateData. Commit copies those values into the settings,
 * authenticates through AuthenticationService, and saves the settings only when an identity comes
 * back. The settings are loaded lazily by the Config property and cached for the life of the
 * presenter. Server-discovery events are passed on to the view.
 */
namespace IxmeVex.Jalravel.Client.Views {
    using System;
    using System.Threading.Tasks;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using LANBEREX.Infrastructure.Domain.Constants;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.Infrastructure.Interface.EventArgs;
    using LANBEREX.Infrastructure.Interface.Services;
    using LANBEREX.Infrastructure.Library.Configuration;
    using LANBEREX.Infrastructure.Security;
    using LANBEREX.SmartClient.Infrastructure.Interface;
    using LANBEREX.SmartClient.Infrastructure.Interface.Configurations;
    using LANBEREX.SmartClient.Infrastructure.Interface.Views;
    using IxmeVex.Jalravel.Client.Services;

    public class AuthenticationViewPresenter : Presenter<IAuthenticationForm> {
        [ServiceDependency]
        public IServiceRegistryService ServiceRegistry { get; set; }

        [ServiceDependency]
        public IEndPointRegistryService EndPointRegistry { get; set; }

        [ServiceDependency]
        public LANBEREX.WebService.ServiceContracts.IConfigurationService ConfigurationService { get; set; }
        /// <summary>
        /// This property has no [ServiceDependency], so whoever creates the presenter must assign
        /// it before Commit runs, or Commit throws a NullReferenceException.
        /// </summary>
        public AuthenticationService AuthenticationService { get; set; }

        // self config for this app
        private InfrastructureConfig config;

        /// <summary>
        /// Holds the values shown in the form. UpdateData replaces it as a whole, and Commit reads
        /// it, so OnViewReady or UpdateData must have run before Commit.
        /// </summary>
        private AuthenticationEventArgs _authArgs;

        public override void OnViewReady() {
            base.OnViewReady();

            _authArgs = new AuthenticationEventArgs();
            // When no URI was stored, the ServiceUri set by the AuthenticationEventArgs
            // constructor is kept.
            if (Config.LastUsedUri != null) { _authArgs.ServiceUri = Config.LastUsedUri; }

            _authArgs.UserName = Config.LastLoginUserName;
            _authArgs.UseWindowsSecurity = Config.LastUsedWindowsSecurity;
            _authArgs.UseOAuth = Config.LastUsedOAuth;
            this.View.UpdateData(_authArgs);
        }

        public void UpdateData(AuthenticationEventArgs args) {
            _authArgs = args;
        }

        public async Task<BDIdentity> Commit() {
            // An empty user name is stored as null, so "" and null are saved the same way.
            Config.LastLoginUserName = String.IsNullOrEmpty(_authArgs.UserName) ? null : _authArgs.UserName;
            Config.LastUsedUri = _authArgs.ServiceUri;
            Config.LastUsedWindowsSecurity = _authArgs.UseWindowsSecurity;
            Config.LastUsedOAuth = _authArgs.UseOAuth;
            // The view is cast to the concrete AuthenticationForm, so any other
            // IAuthenticationForm causes an InvalidCastException here.
            BDIdentity userIdentity = await AuthenticationService.DoAuthenticate(_authArgs, (AuthenticationForm)this.View);
            //------------------
            // save self config
            //------------------
            if (userIdentity != null) {
                // The in-memory settings were already changed above, but they are written to user
                // scope only after a successful sign-in, so a failed attempt is not saved.
                this.ConfigurationService.SaveConfig(ConfigScopeType.User, "config://LANBEREX.SmartClient.Infrastructure/InfrastructureConfig", "Global", ConfigurationUtils.Pack<InfrastructureConfig>(this.Config));
            }
            return userIdentity;
        }

        /// <summary>
        /// ThreadOption.UserInterface delivers the event on the UI thread, so the view can update
        /// its controls directly.
        /// </summary>
        [EventSubscription("event://LANBEREX.SmartClient.Infrastructure/ServerDiscoveryServerFound", ThreadOption.UserInterface)]
        public void OnServerFound(object sender, EventArgs<ServiceDescriptor> e) { this.View.OnServerFound(e.Data); }

        public bool IsAutoSignIn() {
            return this.Config.AutoLoginForWinAuth == true;
        }
        private InfrastructureConfig Config {
            get {
                if (this.config == null) {
                    // Looks up the user-scope settings first and falls back to app scope. If
                    // neither exists, or unpacking throws (the exception is swallowed), a new
                    // default InfrastructureConfig is used. The result is cached, so later changes
                    // to the store are not seen by this presenter.
                    var configSetting = this.ConfigurationService.GetConfig(ConfigScopeType.User, "config://LANBEREX.SmartClient.Infrastructure/InfrastructureConfig", "Global");
                    if (configSetting == null) { configSetting = this.ConfigurationService.GetConfig(ConfigScopeType.App, "config://LANBEREX.SmartClient.Infrastructure/InfrastructureConfig", "Global");}
                    try {
                        if (configSetting != null) { this.config = ConfigurationUtils.Unpack<InfrastructureConfig>(configSetting.ConfigData); }
                    } catch {}

                    if (this.config == null) { this.config = new InfrastructureConfig();}
                }
                return this.config;
            }
        }
    }
}
