/*
 * Builds an administrator options tab for scanning, with a PDF checkbox, a default import location
 * and two file listener directories. Initialise fills the listener boxes from the configuration;
 * the root directory takes a local app setting first and the remote key as a fallback. SaveOptions
 * writes both listener values back through CreateOrUpdateKey, each key twice, first with the final
 * flag false and then with it true.
 */
using System.Windows.Forms;
using System.IO;

using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Security;
using CMS.Business.Domain;
using CMS.Business.Configuration;

using CMS.Ui.Notification;
using CMS.Ui.User;
using CMS.Ui.Util;
using CMS.Ui.Doc;
using CMS.Ui.Archive;
using CMS.Ui.Archive.Util;
using CMS.Ui.Archive.Version;
using CMS.Ui.Options.Tab;
using CMS.Ui.Options;
using DevExpress.XtraLayout;
using CMS.Ui.Forms;
using CMS.Ui.DataDriven;
using DevExpress.XtraLayout.Utils;
using CMS.Ui.Client;
using CMS.Ui.Case;
using DevExpress.XtraLayout.Customization;
using CMS.Business.Notification;
using CMS.Business.Template;
using CMS.Ui.Diary;
using CMS.Config;

namespace CMS.Ui.Forms.Doc
{
	public class ScanOptionsTabPage : ACheckBoxOptionsTabPage
	{
		public override bool Initialise()
		{
			RegisterForDirtyNotifications(
				RegisterCheckBox("cms.tiff2pdf.filename", "Scan as PDF and split scans to PDF", true, 41));

			RegisterForDirtyNotifications(
				RegisterTextBox("cms.scan.import.location", "Default Import location for Scans", string.Empty));

			fileListenerDirectoryTextBox = RegisterTextBox("cms.file.listener.directory", "File Listener Directory", string.Empty);
			fileListenerRootTextBox = RegisterTextBox("cms.file.listener.root.directory", "Default User Scan Location", string.Empty);

			// A non-empty string from GetConfigString is shown as it is and directoryConfig stays
			// null; only an empty result leads to a ReadKey for the key object.
			string tmp = BusinessAdapter.Instance.RemoteConfiguration.GetConfigString("cms.file.listener.directory", string.Empty);
			if (string.IsNullOrEmpty(tmp))
			{
				directoryConfig = BusinessAdapter.Instance.RemoteConfiguration.ReadKey("cms.file.listener.directory");
			}
			// A non-empty local app setting wins even if the remote key holds something else; a
			// null or empty local value falls through to the remote key.
			rootConfig = new ConfigurationKey("cms.file.listener.root.directory",
				CMSConfigurationSettings.AppSettings["cms.file.listener.root.directory"], string.Empty);
			if (string.IsNullOrEmpty(rootConfig.Value))
			{
				rootConfig = BusinessAdapter.Instance.RemoteConfiguration.ReadKey("cms.file.listener.root.directory");
			}

			fileListenerDirectoryTextBox.Text = directoryConfig == null ? tmp : directoryConfig.Value;
			// A missing remote key shows an empty box rather than null.
			fileListenerRootTextBox.Text = rootConfig == null ? string.Empty : rootConfig.Value;

			RegisterForDirtyNotifications(fileListenerDirectoryTextBox);
			RegisterForDirtyNotifications(fileListenerRootTextBox);

			return true;
		}

		public override string GetTabName()
		{
			return "Scanning";
		}

		public override string GetTabTooltip()
		{
			return "This Tab contains Scanning options";
		}

		public override string GetTabDescription()
		{
			return "This Tab contains Scanning options";
		}

		public override OptionsTabType GetOptionsTabType()
		{
			return OptionsTabType.Admin;
		}

		public override bool SaveOptions()
		{
			BusinessAdapter.Instance.RemoteConfiguration.CreateOrUpdateKey("cms.file.listener.directory", fileListenerDirectoryTextBox.Text, string.Empty, false);
			BusinessAdapter.Instance.RemoteConfiguration.CreateOrUpdateKey("cms.file.listener.root.directory", fileListenerRootTextBox.Text, string.Empty, false);
			
			BusinessAdapter.Instance.RemoteConfiguration.CreateOrUpdateKey("cms.file.listener.directory", fileListenerDirectoryTextBox.Text, string.Empty, true);
			BusinessAdapter.Instance.RemoteConfiguration.CreateOrUpdateKey("cms.file.listener.root.directory", fileListenerRootTextBox.Text, string.Empty, true);

			return true;
		}

		private TextBox fileListenerDirectoryTextBox;
		private TextBox fileListenerRootTextBox;
		/// <summary>
		/// These fields stay null when a key was not read or not found; SaveOptions writes the text
		/// box contents, not these fields.
		/// </summary>
		private IConfigKey directoryConfig;
		private IConfigKey rootConfig;
	}
}
