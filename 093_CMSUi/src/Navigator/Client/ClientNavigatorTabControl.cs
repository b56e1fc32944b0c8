/*
 * Builds the client explorer tab control from configuration. It adds an optional my-clients page,
 * an optional all-clients page and optional filtered tabs, then always adds the closed-clients
 * page last, before loading saved preferences. Filtered tabs come from data-driven attributes that
 * carry a filtered.attribute value. Each such attribute on the client model gets its own tab,
 * while case-model attributes are grouped so that one tab covers every case model sharing a filter
 * name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CMS.Ui.Preference;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Util;

namespace CMS.Ui.Navigator.Client
{
	/// <summary>
	/// Summary description for ClientNavigator.
	/// </summary>
	public class ClientNavigatorTabControl : PreferenceXtraTabControl
	{
		#region -- Constructor --

		/// <summary>
		/// Constructor 
		/// </summary>
		public ClientNavigatorTabControl()
		{
			Text = "Client Explorer";
			Name = "ClientNavigatorTabControl";
			Dock = System.Windows.Forms.DockStyle.Fill;
			LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
			LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
			LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;

			string s = Config.CMSConfigurationSettings.AppSettings["cms.use.myview"];
			// An empty value means on. Otherwise the value must parse as true or false.
			bool useMyView = s.Length == 0 || Convert.ToBoolean(s);

			// Need 'My clients' if enabled.
			if (useMyView)
			{
				TabPages.Add(MyClientCaseNavigator.GetInstance());
			}

			if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.view.allclients.on", true))
			{
				TabPages.Add(ClientCaseNavigator.GetInstance());
			}

			// Filtered tabs are off unless cms.filtered.tabs is set to true.
			if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.filtered.tabs", false))
			{
				IDataDrivenModel clientModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT);
				if (clientModel != null)
				{
					foreach (IDataDrivenAttributeModel attrModel in clientModel.AttributeModels)
					{
						string filter = attrModel.Attributes.GetString("filtered.attribute", String.Empty);

						// if we have a FilteredNavigator for this attribute, then create it
						if (!String.IsNullOrEmpty(filter))
						{
							try
							{
								// Each client-model attribute gets a one-entry dictionary, so this
								// tab filters the client model alone. A failure is logged with the
								// filter and attribute names, and the remaining tabs are still
								// built.
								Dictionary<IDataDrivenModel, IDataDrivenAttributeModel> attributes = new Dictionary<IDataDrivenModel, IDataDrivenAttributeModel>();
								attributes.Add(clientModel, attrModel);
								TabPages.Add(new CMS.Ui.Client.FilteredNavigator(attributes, filter));
							}
							catch (Exception)
							{
								CMSLogger.Logger.ErrorFormat("Failed to created filter '{0}' for '{1}", filter, attrModel.Name);
							}
						}
					}
				}

				// add any new fiters etc that tab have added
				List<IDataDrivenCaseModel> newCaseModelsForConfigChange = new List<IDataDrivenCaseModel>();
				// Filter names are matched ignoring case. Attributes naming "Region" on case model
				// A and "region" on case model B therefore share one dictionary and one tab.
				Dictionary<string, Dictionary<IDataDrivenModel, IDataDrivenAttributeModel>> groupedAttributes = new Dictionary<string, Dictionary<IDataDrivenModel, IDataDrivenAttributeModel>>(StringComparer.OrdinalIgnoreCase);
				foreach (IDataDrivenModel model in DDMdlCache.Instance.GetModels(true).Values)
				{
					if (model is IDataDrivenCaseModel)
					{
						foreach (IDataDrivenAttributeModel attrModel in model.AttributeModels)
						{
							string filter = attrModel.Attributes.GetString("filtered.attribute", String.Empty);
							if (!String.IsNullOrEmpty(filter))
							{
								if (!groupedAttributes.ContainsKey(filter))
								{
									groupedAttributes.Add(filter, new Dictionary<IDataDrivenModel, IDataDrivenAttributeModel>());
								}
								// A model with two attributes naming the same filter keeps only the first.
								if (!groupedAttributes[filter].ContainsKey(model))
								{
									groupedAttributes[filter].Add(model, attrModel);
								}
							}
						}
					}
				}

				foreach (string filter in groupedAttributes.Keys)
				{
					// One tab per distinct filter name, each given every case model that named
					// that filter.
					TabPages.Add(new CMS.Ui.Client.FilteredNavigator(groupedAttributes[filter], filter));
				}
			}

			// Need 'Closed clients'.
			TabPages.Add(ClosedCase.ClosedClientCaseNavigator.GetInstance());

            LoadPreferences("explorerClientCaseExplorer");
		}

		protected override void Dispose(bool disposing)
		{
			// Saves before base.Dispose, under the key LoadPreferences used in the constructor.
			SavePreferences("explorerClientCaseExplorer");
			base.Dispose (disposing);
		}

		#endregion -- Constructor --
	}
}
