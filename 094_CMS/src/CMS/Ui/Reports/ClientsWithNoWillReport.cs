/*
 * Report snap-in that lists active clients with no open case of the configured will category and
 * instance, and shows them in the preview control as a generic report. Invoke first maps every
 * active client ID to false. It then marks a client true when any open case's data-driven model
 * matches the will category and instance. Finally it loads each still-unmarked client and turns it
 * into a report row using the configured attribute list. The category and instance fields are
 * reloaded from configuration on every call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.Doc;
using CMS.Business.DataDriven.Case;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Reports;
using CMS.Config;
using CMS.Business.Util;
using CMS.Business.Domain;

using CMS.Ui.Forms.Doc;
using CMS.Ui.Reports.SnapIn;
using CMS.Ui.Util;
using CMS.Ui.Reports.Forms;
using CMS.Business.User;
using CMS.Documents.Legacy.UI;

namespace CMS.Ui.Reports
{
	public class ClientsWithNoWillReport : AReportBase, IReportSnapIn
	{
		private string category = string.Empty;
		private string instance = string.Empty;

		/// <summary>
		/// Separates the attribute names in the will.report.attributes setting, so the default
		/// yields three attributes: First Name, Surname and Reference.
		/// </summary>
		private static readonly char SEPARATOR = ';'; 
		
		private static readonly string ATTRIBUTES = "will.report.attributes";
		private static readonly string ATTRIBUTES_DEFAULT = "First Name;Surname;Reference";

		private static readonly string WILL_CATEGORY = "will.category";
		private static readonly string WILL_INSTANCE = "will.instance";
		
		private static readonly string WILL_CATEGORY_DEFAULT = "Wills and Deeds";
		private static readonly string WILL_INSTANCE_DEFAULT = "Wills";

		public string Category { get { return "Client Reports";  } }

		public string Title { get { return "Clients without Wills";} }

		public int Group { get { return 0; } }

		public int Importance { get { return 1; } }

		public string IconName { get { return "Email.ico"; } }

		public bool IsSupported(IUserInfo userInfo)
		{
			// Both the legacy reports flag and the report-specific flag must be on, and the
			// report-specific flag defaults to true when it is not configured.
			return CMSConfigurationSettings.GetConfigBoolean(CMSDocumentsLegacyUiLibraryConfigKeys.LEGACY_REPORTS_ENABLED, CMSDocumentsLegacyUiLibraryConfigKeys.LEGACY_REPORTS_ENABLED_DEFAULT)
            && CMSConfigurationSettings.GetConfigBoolean("cms.legal.ireland.clientwithnowills.report.enabled", true);
		}

		public bool Invoke(IUserInfo userInfo, ReportPreviewControl previewControl)
		{			
			var activeClients = new List<IClientInfoDescriptor>(ClientMgmtSession.Session.GetActiveClientDescriptors());
			category = CMSConfigurationSettings.GetConfigString(WILL_CATEGORY, WILL_CATEGORY_DEFAULT);
			instance = CMSConfigurationSettings.GetConfigString(WILL_INSTANCE, WILL_INSTANCE_DEFAULT);

			var allCases = new List<ICaseInfoDescriptor>(DDCaseMgmtSession.Session.GetAllCaseDescriptors());
			
			var clientsWithWill = new Dictionary<int, bool>();

			foreach (var client in activeClients)
			{
				clientsWithWill[client.ID] = false;
			}

			foreach (var caseInfo in allCases)
			{
				// Exclude Closed Cases
				if (caseInfo.Closed)
					continue;

				// Lookup Case Model
				var caseModel = DDMdlCache.Instance.GetModel(caseInfo.ModelId) as IDataDrivenCaseModel;

				// A case is ignored if its model is missing from the cache or is not a data-driven
				// case model.
				if (caseModel == null)
					continue;

				// Category and instance are compared case-insensitively, so "wills" in
				// configuration matches a model instance of "Wills".
				if (string.Compare(caseModel.Category, category, true) == 0 
					&& string.Compare(caseModel.Instance, instance, true) == 0)
				{
					// The indexer also adds a key for a client outside the active list, but such
					// keys are only ever set to true, so the loop below never selects them.
					clientsWithWill[caseInfo.ClientId] = true;
				}
			}

			var selectedClients = new List<IClientInfo>();

			foreach (var clientId in clientsWithWill.Keys)
			{
				if (clientsWithWill[clientId])
					continue;

				// Client without Wills
				IClientInfo client = ClientMgmtSession.Session.GetClientByID(clientId);

				// A client that can no longer be loaded by ID is left out of the report.
				if (client == null)
					continue;

				selectedClients.Add(client); 
			}

			// When no client matches, the user is told so and the preview control is left
			// unchanged.
			if (selectedClients.Count == 0)
			{
                MessageBox.Show("There are 0 clients without wills.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return true;
			}

			try
			{
				Cursor.Current = Cursors.WaitCursor;

				GenericReport report = new GenericReport();
				report.Title = string.Format("{0} on '{1}'", Title, DateTimeUtil.ToString(DateTime.Now, false));
				report.Margins.Left = 50;
				report.Margins.Right = 50;

				List<IReportRow> rows = new List<IReportRow>();
				
				string attributesList = CMSConfigurationSettings.GetConfigString(ATTRIBUTES, ATTRIBUTES_DEFAULT);
				List<string> attributes = new List<string>(attributesList.Split(SEPARATOR));				

				foreach (var client in selectedClients)
				{
					rows.Add(ToReportRow(client, attributes));					
				}
				
				// Sets ROW Indexes
				SetRowIndexes(ref rows);

				// Assign Report Data
				report.Data = rows;

				// Set Preview Control
				previewControl.Report = report;
			}
			finally
			{
				// The default cursor is restored even if building the report throws.
				Cursor.Current = Cursors.Default;
			}

			return true;
		}
	}
}
