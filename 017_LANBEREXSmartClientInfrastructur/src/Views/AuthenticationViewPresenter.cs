/*
 * Presenter for the authentication form. It loads the infrastructure config and prefills the view
 * with the last-used server address, user name and security options. On Commit it writes the
 * user's choices back, runs authentication and saves the config. The config is read lazily through
 * the Config property, which tries the System scope before the OU scope and falls back to an empty
 * object when nothing usable is stored. OnViewReady must run before Commit, because Commit reads
 * the authArgs object that OnViewReady creates and hands to the view.
 */
using System;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Configurations;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using LANBEREX.Infrastructure.Library.Configuration;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Module.Services;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraBars;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using DevExpress.XtraGrid.Columns;
using LANBEREX.Infrastructure.Library;
using LANBEREX.WebService.ServiceContracts;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
	public class AuthenticationViewPresenter : Presenter<IAuthenticationForm>
	{
		#region View event handling

		private InfrastructureConfig config;
		/// <summary>
		/// Created in OnViewReady and passed to the view, then read again by Commit, so it stays
		/// null until OnViewReady has run.
		/// </summary>
		private AuthenticationEventArgs authArgs;

		public override void OnViewReady()
		{
			base.OnViewReady();
			authArgs = new AuthenticationEventArgs();
			// Only a non-null stored URI replaces the ServiceUri of the new args, while the other
			// three fields are copied even when null.
			if (Config.LastUsedUri != null)
			{
				authArgs.ServiceUri = Config.LastUsedUri;
			}
			authArgs.UserName = Config.LastLoginUserName;
			authArgs.UseWindowsSecurity = Config.LastUsedWindowsSecurity;
			authArgs.UseOAuth = Config.LastUsedOAuth;
			View.UpdateData(authArgs);
		}

		public void Commit()
		{
			// An empty user name is stored as null, so the saved config never keeps an empty
			// string.
			Config.LastLoginUserName = (string.IsNullOrEmpty(authArgs.UserName)) ? null : authArgs.UserName;
			Config.LastUsedUri = authArgs.ServiceUri;
			Config.LastUsedWindowsSecurity = authArgs.UseWindowsSecurity;
			Config.LastUsedOAuth = authArgs.UseOAuth;
			// The config fields are changed before authentication, but the save happens only after
			// DoAuthenticate returns, so if it throws nothing is persisted.
			AuthenticationService.DoAuthenticate(authArgs);

			// The save always goes to the System scope, even when the config was loaded from the
			// OU scope.
			ConfigurationService.SaveConfig(ConfigScopeType.System, "config://LANBEREX.SmartClient.Infrastructure/InfrastructureConfig", "Global",
						ConfigurationUtils.Pack(Config));
		}

		/// <summary>
		/// ThreadOption.UserInterface delivers the event on the UI thread, so the view can be
		/// updated directly.
		/// </summary>
		[EventSubscription("event://LANBEREX.SmartClient.Infrastructure/ServerDiscoveryServerFound", ThreadOption = ThreadOption.UserInterface)]
		public void OnServerFound(object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<ServiceDescriptor> e)
		{
			View.OnServerFound(e.Data);
		}
		#endregion

		#region Properties
		
		InfrastructureConfig Config
		{
			get
			{
				if (config == null) 
				{
					LANBEREX.Infrastructure.Domain.ConfigurationSetting cs = ConfigurationService.GetConfig(ConfigScopeType.System, "config://LANBEREX.SmartClient.Infrastructure/InfrastructureConfig", "Global");
					// The OU scope is read only when the System scope has no setting at all.
					if (cs == null) {
						cs = ConfigurationService.GetConfig(ConfigScopeType.OU, "config://LANBEREX.SmartClient.Infrastructure/InfrastructureConfig", "Global");
					}

					config = new InfrastructureConfig();
					try
					{
						// A missing setting or blank ConfigData keeps the empty config created
						// just above.
						if (cs != null && !string.IsNullOrWhiteSpace(cs.ConfigData)) 
							config = ConfigurationUtils.Unpack<InfrastructureConfig>(cs.ConfigData);
					}
					catch (Exception ex) 
					{
						Log.Error("Cannot deserialise InfrastructureConfig from local machine store. Using an empty one.", ex);
					}
					// Covers Unpack returning null instead of throwing.
					if (config == null) config = new InfrastructureConfig();
				}
				return config;
			}
		}

		[ServiceDependency]
		public IServiceRegistryService ServiceRegistry { get; set; }

		[ServiceDependency]
		public IEndPointRegistryService EndPointRegistry { get; set; }

		[ServiceDependency]
		public LANBEREX.WebService.ServiceContracts.IConfigurationService ConfigurationService { get; set; }

		/// <summary>
		/// Unlike the properties above, this one has no [ServiceDependency], so other code must
		/// assign it before Commit is called.
		/// </summary>
		public UIAuthenticationService AuthenticationService { get; set; }
		#endregion
	}
}
