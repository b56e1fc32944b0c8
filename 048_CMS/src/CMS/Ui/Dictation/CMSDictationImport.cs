using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.IO.IsolatedStorage;
using System.Runtime.Remoting;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Xml;

using log4net;
using Dolinay;

using CMS.Business.Domain;
using CMS.Business.Dictation;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Doc.Transfer;
using CMS.Business.Security.Shared;
using CMS.Config;
using CMS.Ui.Dictation.ListView;
using CMS.Business.Localisation;
using CMS.Ui.User;
using CMS.Ui.Util;
using CMS.Ui.Forms;
using CMSLogger = CMS.Business.Util.CMSLogger;

namespace CMS.Ui.Dictation
{
	/// <summary>
	/// The dictation import dialog - used to automatically import dictation audio files from the configured sources into the CMS.
	/// </summary>
    public class CMSDictationImport	: CMS.Ui.Forms.CMSForm
	{
		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public CMSDictationImport()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Put dynamic controls in here
			//
			this.CustomInitializeComponent();

			//
			// Initialize the data
			//
			this.InitializeData();
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Updates the remoting configuration.
		/// </summary>
		private static void UpdateRemotingConfiguration()
		{
			#region Local Variables Declaration

			// Each lookup below builds on the one before, so a missing remoting section or
			// channels node stops the method with an exception.
			System.Configuration.Configuration config = null;
			ConfigurationSection section = null;
			string xmlData = null;
			XmlDocument xmlDoc = null;
			XmlNodeList channelNodes = null;
			XmlNodeList clientProviders = null;
			XmlNode clientProviderNode = null;
			XmlAttribute attr = null;
			XmlNode formatterNode = null;
			XmlNode providerNode = null;

			#endregion

            // Rewrites the exe's own config file on disk so that the later
            // RemotingConfiguration.Configure call reads the client sink provider. This method has
            // to run before that call in Main.
            config = ConfigurationManager.OpenExeConfiguration(
              ConfigurationUserLevel.None);

            // The file is read as XML: Mono's configuration API neither returns nor saves the raw
            // XML of the remoting section.
            xmlDoc = new XmlDocument();
            xmlDoc.Load(config.FilePath);

            // Build the path
            channelNodes = xmlDoc.SelectNodes("//channels");
            // Without a channels element there is no channel to attach the client providers to.
            if (channelNodes.Count == 0)
            {
                throw new Exception("No channels node found");
            }

            // The presence of a clientProviders element marks the file as already rewritten.
            // Returning here makes the method safe to run on every start and keeps duplicate
            // provider chains out of the file.
            clientProviders = xmlDoc.SelectNodes("//clientProviders");
            if (clientProviders.Count != 0)
            {
                // We don't want to add this more than once therefore
                // this means it's already been initialized.
                return;
            }

            // Only the first child of the first channels element is rewritten. Any other channel
            // entries are left as they are.
            clientProviderNode = channelNodes[0].ChildNodes[0];
            // RemoveAll drops the old attributes and children, so the ref and port attributes
            // below are the only ones the channel keeps.
            clientProviderNode.RemoveAll();  // Get rid of attributes from earlier version.

            // <channel ref="tcp" port="0">
            attr = xmlDoc.CreateAttribute("ref");
            attr.Value = "tcp";
            clientProviderNode.Attributes.Append(attr);

            attr = xmlDoc.CreateAttribute("port");
            // Port zero lets the system pick a free port, so several clients on one machine do not
            // collide on a fixed port.
            attr.Value = "0"; // auto assign a port
            clientProviderNode.Attributes.Append(attr);

            // <clientProviders>
            XmlNode node = xmlDoc.CreateNode(XmlNodeType.Element,
              "clientProviders", null);
            // The formatter and provider are appended in this order. The order of a
            // clientProviders chain decides which sink sees a message first.
            clientProviderNode.AppendChild(node);


            //<formatter ref="binary" />
            formatterNode = xmlDoc.CreateNode(XmlNodeType.Element, "formatter", null);
            attr = xmlDoc.CreateAttribute("ref");
            attr.Value = "binary";
            formatterNode.Attributes.Append(attr);
            node.AppendChild(formatterNode);

            //<provider type="CMS.Remoting.Util.ClientSinkSerializerProvider, CMSRemotingSharedLibrary" />
            providerNode = xmlDoc.CreateNode(XmlNodeType.Element, "provider", null);
            attr = xmlDoc.CreateAttribute("type");
            attr.Value = "CMS.Remoting.Util.ClientSinkSerializerProvider, CMSRemotingSharedLibrary";
            providerNode.Attributes.Append(attr);
            node.AppendChild(providerNode);

            // Save the file
            // Saving alone is not enough, because ConfigurationManager keeps the old section
            // cached. RefreshSection makes the next read pick up the new XML.
            xmlDoc.Save(config.FilePath);
            ConfigurationManager.RefreshSection("system.runtime.remoting");
        }

        #region Application Methods

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            #region Check for multiple applications running (MUTEX)

            // Only one instance may run, so a second start exits before it touches the config file
            // or the server.
            if (CMS.Ui.Util.SingletonApplication.IsAlreadyRunning())
            {
                return;
            }

            #endregion

            #region Update remoting configuration if required

            // This must come before RemotingConfiguration.Configure, which reads the file written
            // here.
            UpdateRemotingConfiguration();

            #endregion

            #region Setup the principal policy - important to note not to use the Windows principal policy

            // With NoPrincipal the thread principal stays empty instead of the Windows identity.
            // The logon dialog below sets the identity.
            AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.NoPrincipal);

            #endregion

            #region Setup the logger

            CMSLogger.CreateInstance(LogManager.GetLogger("CMS"));

            #endregion

            #region setup the remoting configuration

            string config = "CMSDictationImport.exe.config";

            // The second argument turns off remoting's own security checks on the configured
            // channels.
            RemotingConfiguration.Configure(config, false);

            #endregion

            #region Check if the CMS is up and running

            // Checking the server before the logon dialog means the user is never asked for
            // credentials when the server cannot be reached.
            if (!BusinessAdapter.Instance.Ping)
            {
                MessageBox.Show("Unable to contact the " + DomainManager.Instance.Domain + " server.", DomainManager.Instance.Domain,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }

            #endregion

            #region Show login box - if it succeeds start the application

            UserLogonDialog uld = new UserLogonDialog();
            // Logon succeeds only for users who hold this role name.
            uld.RequiredRole = "Dictator";

            uld.BringToFront();
            uld.StartPosition = FormStartPosition.CenterParent;

            if (uld.ShowDialog() == DialogResult.OK)
            {
                CMSDictationImport cmsDictationImport = new CMSDictationImport();
                // The constructor may dispose the form while it loads data, and Application.Run
                // must not get a disposed form.
                if (!cmsDictationImport.IsDisposed)
                    Application.Run(cmsDictationImport);
            }

            #endregion
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Logoff runs whether disposing is true or false, so the session is ended even when
            // the form is finalized.
            if (disposing)
            {
                //
                // Dispose of references
                //
                if (components != null)
                {
                    components.Dispose();
                }
            }

            //
            // Logoff
            //
            try
            {
                // Any failure here is swallowed, because the server connection may already be gone
                // at shutdown and closing the form must not throw.
                BusinessAdapter.Instance.User.Logoff(null);
            }
            catch (Exception)
            {
                // Just in case the Business Adapter's BE client is closed (app closed while server went down etc)
            }

            //
            // Dispose of base resources
            //
            base.Dispose(disposing);
        }

        #endregion Application Methods

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CMSDictationImport));
            this.dictationGroupBox = new System.Windows.Forms.GroupBox();
            this.priorityLabel = new System.Windows.Forms.Label();
            this.recipientLabel = new System.Windows.Forms.Label();
            this.hiddenPriorityComboBox = new System.Windows.Forms.ComboBox();
            this.hiddenRecipientCombo = new System.Windows.Forms.ComboBox();
            this.assignBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.recentButton = new System.Windows.Forms.Button();
            this.emailButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // dictationGroupBox
            // 
            this.dictationGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dictationGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.dictationGroupBox.ForeColor = System.Drawing.SystemColors.Desktop;
            this.dictationGroupBox.Location = new System.Drawing.Point(8, 32);
            this.dictationGroupBox.Name = "dictationGroupBox";
            this.dictationGroupBox.Size = new System.Drawing.Size(769, 348);
            this.dictationGroupBox.TabIndex = 0;
            this.dictationGroupBox.TabStop = false;
            this.dictationGroupBox.Text = "Pending Audio Files";
            // 
            // priorityLabel
            // 
            this.priorityLabel.Location = new System.Drawing.Point(240, 8);
            this.priorityLabel.Name = "priorityLabel";
            this.priorityLabel.Size = new System.Drawing.Size(50, 21);
            this.priorityLabel.TabIndex = 8;
            this.priorityLabel.Text = "Priority";
            this.priorityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // recipientLabel
            // 
            this.recipientLabel.Location = new System.Drawing.Point(8, 8);
            this.recipientLabel.Name = "recipientLabel";
            this.recipientLabel.Size = new System.Drawing.Size(32, 21);
            this.recipientLabel.TabIndex = 7;
            this.recipientLabel.Text = "User";
            this.recipientLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // hiddenPriorityComboBox
            // 
            this.hiddenPriorityComboBox.Enabled = false;
            this.hiddenPriorityComboBox.Location = new System.Drawing.Point(298, 8);
            this.hiddenPriorityComboBox.Name = "hiddenPriorityComboBox";
            this.hiddenPriorityComboBox.Size = new System.Drawing.Size(120, 21);
            this.hiddenPriorityComboBox.TabIndex = 6;
            this.hiddenPriorityComboBox.Text = "MarkerCombo";
            this.hiddenPriorityComboBox.Visible = false;
            // 
            // hiddenRecipientCombo
            // 
            this.hiddenRecipientCombo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.hiddenRecipientCombo.Enabled = false;
            this.hiddenRecipientCombo.Location = new System.Drawing.Point(50, 8);
            this.hiddenRecipientCombo.Name = "hiddenRecipientCombo";
            this.hiddenRecipientCombo.Size = new System.Drawing.Size(184, 21);
            this.hiddenRecipientCombo.TabIndex = 5;
            this.hiddenRecipientCombo.Text = "MarkerCombo";
            this.hiddenRecipientCombo.Visible = false;
            // 
            // assignBtn
            // 
            this.assignBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.assignBtn.Location = new System.Drawing.Point(619, 8);
            this.assignBtn.Name = "assignBtn";
            this.assignBtn.Size = new System.Drawing.Size(75, 21);
            this.assignBtn.TabIndex = 9;
            this.assignBtn.Text = "Assign";
            this.assignBtn.Click += new System.EventHandler(this.assignBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelBtn.Location = new System.Drawing.Point(702, 8);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 21);
            this.cancelBtn.TabIndex = 10;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // recentButton
            // 
            this.recentButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.recentButton.Location = new System.Drawing.Point(457, 8);
            this.recentButton.Name = "recentButton";
            this.recentButton.Size = new System.Drawing.Size(75, 21);
            this.recentButton.TabIndex = 11;
            this.recentButton.Text = "&Recent...";
            this.recentButton.Click += new System.EventHandler(this.recent_Click);
            // 
            // emailButton
            // 
            this.emailButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.emailButton.Location = new System.Drawing.Point(538, 8);
            this.emailButton.Name = "emailButton";
            this.emailButton.Size = new System.Drawing.Size(75, 21);
            this.emailButton.TabIndex = 12;
            this.emailButton.Text = "&Email";
            this.emailButton.Click += new System.EventHandler(this.emailButton_Click);
            // 
            // CMSDictationImport
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(785, 388);
            this.Controls.Add(this.emailButton);
            this.Controls.Add(this.recentButton);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.assignBtn);
            this.Controls.Add(this.priorityLabel);
            this.Controls.Add(this.recipientLabel);
            this.Controls.Add(this.hiddenPriorityComboBox);
            this.Controls.Add(this.hiddenRecipientCombo);
            this.Controls.Add(this.dictationGroupBox);
            this.Name = "CMSDictationImport";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Initializes the components.
        /// </summary>
        private void CustomInitializeComponent()
        {
            // Set the form text
            this.Text = DomainManager.Instance.Domain + " - " + "Dictation Import";

            //
            // The inner list view (a container for the components below)
            //
            this.innerListView = new DictationListView();
            this.innerListView.MouseUp += new MouseEventHandler(this.dictationList_MouseClick);
            this.innerListView.Dock = DockStyle.Fill;
            this.dictationGroupBox.Controls.Add(this.innerListView);

            //
            // The user combo box (which includes the label)
            //
            this.userComboBox = new UserComboBox(false);
            this.userComboBox.Size = this.hiddenRecipientCombo.Size;
            this.userComboBox.Location = this.hiddenRecipientCombo.Location;
            this.userComboBox.InitializeData("Transcriber");
            this.Controls.Add(this.userComboBox);

            //
            // The dictation priority combo box (which includes the label)
            //
            this.priorityComboBox = new DictationPriorityComboBox();
            this.priorityComboBox.Size = this.hiddenPriorityComboBox.Size;
            this.priorityComboBox.Location = this.hiddenPriorityComboBox.Location;
            this.Controls.Add(this.priorityComboBox);

            //
            // Assign and cancel buttons
            //
            this.AcceptButton = this.assignBtn;
            this.CancelButton = this.cancelBtn;

            //
            // Sort out tab stops
            //
            this.innerListView.TabIndex = 0;
            this.userComboBox.TabIndex = 1;
            this.priorityComboBox.TabIndex = 2;
            this.userComboBox.Enter += new EventHandler(this.OnUserComboEnter);      // Get rid of the enter key processing
            this.userComboBox.Leave += new EventHandler(this.OnUserComboLeave);      // Restore the enter key processing
        }

        private void OnUserComboEnter(object sender, EventArgs e)
        {
            // With no AcceptButton, Enter stays inside the user combo box to confirm a choice
            // there instead of starting an assign.
            this.AcceptButton = null;
        }

        private void OnUserComboLeave(object sender, EventArgs e)
        {
            // Restores Enter as the shortcut for Assign once focus leaves the combo box.
            this.AcceptButton = this.assignBtn;
        }


		/// <summary>
		/// Initializes the data.
		/// </summary>
		private void InitializeData()
		{			
			//
			// Populate priority
			//
			this.priorityComboBox.SelectedPriority = CMSConfigurationSettings.AppSettings["cms.dictation.priority"];
			
			// Use the mixed data source list to decide which of the folders are removable devices
			// - because any of the "fixed" devices could be mixed media
			//
			// Note that the removable folder may be a subfolder of the mixed data source
			// and that we only create ONE notification for each removable drive

			// Get the list of dictation sources.
			ArrayList	dictationSources = new ArrayList();
            // A non-empty fixed source list replaces the default sources entirely, and no drive
            // letters are added to it.
            if (!string.IsNullOrEmpty(CMSConfigurationSettings.GetConfigString("cms.dictation.sources.fixed", string.Empty)))
            {
                dictationSources.AddRange(CMSConfigurationSettings.GetConfigString("cms.dictation.sources.fixed", string.Empty).Split(';'));
            }
            else
            {
                // Without a fixed list, the configured sources plus every logical drive root are
                // scanned. Contains keeps a drive root that is already configured from being added
                // twice.
                dictationSources.AddRange(CMSConfigurationSettings.AppSettings["cms.dictation.source"].Split(';'));

                // Append the logical drives
                string[] driveStrings = Directory.GetLogicalDrives();
                foreach (string drive in driveStrings)
                {
                    if (!dictationSources.Contains(drive))
                    {
                        dictationSources.Add(drive);
                    }
                }
            }

			// Get the set of dictations available for import from the store.
			ArrayList	dictations = new ArrayList();
			List<string> physicalLocations = new List<string>();
			removableLocations = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
			// Get drive information for each drive
			DriveInfo [] allDrives = DriveInfo.GetDrives();
			// Work out which of the physical locations are removable/fixed
			foreach (string dictationSource in dictationSources)
			{
				// Determine the drive
				string path = dictationSource;
				// Root file
				string rootFile = dictationSource;
				// Walks up to the root, because Path.GetDirectoryName returns null at a root. For
				// example "E:\Dict\In" goes to "E:\Dict", then "E:\", then null, which leaves
				// rootFile as "E:\".
				while (path != null)
				{
					rootFile = path;
					path = Path.GetDirectoryName(path);
				}

				// Look it up in our list of drive information (note that it's unlikely there will be any working or concurrency problems with this)
				DriveType driveType = DriveType.CDRom;	// The least liked
				foreach (DriveInfo drive in allDrives)
				{
					// The comparison ignores case, so "e:\" matches the drive name "E:\".
					if (String.Compare(drive.Name,rootFile,true) == 0)
					{
						driveType = drive.DriveType;
						break;
					}
				}
				// Sources on a drive that is not found keep the CDRom default. They are scanned
				// once but are neither watched nor re-read when a drive arrives.
				if ((driveType == DriveType.Fixed) || (driveType == DriveType.Network))
				{
					// Directly watch all the physical locations that actually exist
                    if (FileSystemLayer.DirectoryExists(dictationSource) && !physicalLocations.Contains(dictationSource))
					{
						// Only folders that exist can get a FileSystemWatcher, and each folder is
						// watched once.
						physicalLocations.Add(dictationSource);
					}
				}
				else if (driveType == DriveType.Removable)
				{
					// Build a list of all the physical locations for "notification" devices
					if (!removableLocations.ContainsKey(rootFile))
					{
						// Sources on one removable drive share a single key, so one drive arrival
						// re-reads all of its folders at once.
						removableLocations.Add(rootFile, new List<string>());
					}

					removableLocations[rootFile].Add(dictationSource);
				}
				// Every source is scanned now, whatever its drive type, so files already on the
				// drive show up at start.
				dictations.AddRange(GetDictations(dictationSource));
			}

			// Watch the physical locations
			foreach (string physicalLocation in physicalLocations)
			{
				// Watchers are kept in a field so they stay alive and keep raising Created events.
				FileSystemWatcher watcher = new FileSystemWatcher(physicalLocation);
				watcher.Created += new FileSystemEventHandler(OnPhysicalLocationChanged);
				watcher.EnableRaisingEvents = true;
                // Only Created is handled. Files renamed or moved into the folder by other means
                // are not added.
                watchers.Add(watcher);
			}

			// Watch for removable drive insertion
			if (removableLocations.Count > 0)
			{
				// The detector is only created when some source is on a removable drive, so
				// without one, drive insertions are never handled.
				this.driveDetector = new DriveDetector();
				this.driveDetector.DeviceArrived += new DriveDetectorEventHandler(OnDriveAdded);
			}

			// Sort the data chronologically
			dictations.Sort(new ChronologicalComparer());

			// Add the data to the inner (list view) control
			this.innerListView.AddDictationRange(dictations);

 			// Populate recipient
 			this.userComboBox.SelectedUser = BusinessAdapter.Instance.User.GetUserByName(CMSConfigurationSettings.AppSettings["cms.dictation.recipient"]);
			
			assignBtn.Enabled = innerListView.Items.Count > 0;			
			emailButton.Enabled = innerListView.Items.Count > 0;
		}

		/// <summary>
		/// Event handler to load files when a drive is connected
		/// </summary>
		/// <param name="sender">object reference of sender</param>
		/// <param name="e">event arguments</param>
		private void OnDriveAdded(object sender, DriveDetectorEventArgs e) 
		{
			// Get some data
			if (removableLocations.ContainsKey(e.Drive))
			{
				// Only drives that were registered as removable sources at start are scanned.
				// Other drives are ignored.
				ArrayList	dictations = new ArrayList();

				foreach (string location in removableLocations[e.Drive])
				{
					dictations.AddRange(GetDictations(location));
				}

				// Sort the data chronologically
				dictations.Sort(new ChronologicalComparer());

				// Add the data to the inner (list view) control
				this.innerListView.AddDictationRange(dictations);

				// The buttons follow the list contents, because items can be added from several
				// places.
				assignBtn.Enabled = innerListView.Items.Count > 0;			
				emailButton.Enabled = innerListView.Items.Count > 0;
			}
		}

		/// <summary>
		/// Handler for physical devices being changed
		/// </summary>
		/// <param name="sender">the sender</param>
		/// <param name="e">event arguments</param>
		private void OnPhysicalLocationChanged(object sender, FileSystemEventArgs e)
		{
			// Watcher events arrive on a pool thread, so the work is passed to the UI thread.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new FileSystemEventHandler(OnPhysicalLocationChanged), sender, e);
				return;
			}

			// If we're created - process
			if (e.ChangeType == WatcherChangeTypes.Created && IsDictationFile(e.FullPath))
			{
				// Add it
				this.innerListView.AddDictation(e.FullPath);

				// Enable assign button
				assignBtn.Enabled = innerListView.Items.Count > 0;			
				emailButton.Enabled = innerListView.Items.Count > 0;
			}
		}

		/// <summary>
		/// Checks whether the file has one of the supported dictation extensions.
		/// </summary>
		private bool IsDictationFile(string path)
		{
			foreach (string extension in DictationHelper.Instance.DictationExtensions)
			{
				if (path.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Gets the dictations.
		/// </summary>
		/// <param name="dictationSource">The dictation source.</param>
		/// <returns></returns>
		private ArrayList GetDictations(string dictationSource)
		{
			ArrayList	dictations;

			// A missing folder, such as a drive that is not present, gives an empty list instead
			// of an exception.
			if (!Directory.Exists(dictationSource))
			{
				return new ArrayList(0);
			}

			#region Construct File Filter

			dictations = new ArrayList();

			// Look for ALL supported extensions
			foreach (string extension in DictationHelper.Instance.DictationExtensions)
			{
				// One search is made per supported extension, and the results of all searches are
				// joined in one list.
				dictations.AddRange(Directory.GetFiles(dictationSource, "*" + extension));
			}

			#endregion
			return dictations;
		}

		/// <summary>
		/// Handles the cancel click.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void cancelBtn_Click(object sender, EventArgs e)
		{
			// We're done we didn't do anything...
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

        /// <summary>
        /// Handles the assign click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void assignBtn_Click(object sender, EventArgs e)
        {
            // Assign needs at least one checked item and a user. Priority is not checked.
            if (this.innerListView.CheckedItems.Count == 0)
            {
                MessageBox.Show(Local.Instance.GetText(400014), Local.Instance.GetText(400013, DomainManager.Instance.Domain),
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else if (this.userComboBox.SelectedUser == null)
            {
                MessageBox.Show("Please select a user to assign the dictation(s) to before you continue.",
                                DomainManager.Instance.Domain,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else
            {
                ImportHolder holder = new ImportHolder();

                holder.progressWindow = new ProgressWindow();
                holder.progressWindow.Text = Local.Instance.GetText(400006, DomainManager.Instance.Domain);

                // The checked items are copied, so the worker can remove items from the list view
                // while it walks its own snapshot.
                holder.dictations = new ArrayList(this.innerListView.CheckedItems);

                // The import runs on a pool thread while ShowDialog blocks here. The dialog closes
                // when the worker calls End, and only then is the list checked.
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.ImportDictations), holder);
                holder.progressWindow.ShowDialog();

                if (this.innerListView.Items.Count == 0)
                {
                    if (MessageBox.Show("There are no more dictations. Do you want to exit?", DomainManager.Instance.Domain,
                         MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;

                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }

		/// <summary>
		/// Imports the dictations.
		/// </summary>
		/// <param name="threadState">State of the thread.</param>
		protected void ImportDictations(object threadState)
		{			
			ImportHolder holder = threadState as ImportHolder;

			// Setup progress window
			holder.progressWindow.Begin(0, holder.dictations.Count);

			// Get the dictation manager session
			DictationMgmtSession dms = BusinessAdapter.Instance.Dictation;

			// Loop through the list and import them into the CMS
			for (int index = 0; index < holder.dictations.Count; index++)
			{
				// Get the dictation from the list
				DictationListItem dictation = (DictationListItem)holder.dictations[index];	

				// Update the progress window
				holder.progressWindow.SetText("Importing " + dictation.Text);
				// The step is set before the work on each item, so the bar shows how many items
				// were done before this one.
				holder.progressWindow.StepTo(index);

				// An abort is only checked between items. An upload that has started is not
				// interrupted.
				if (holder.progressWindow.IsAborting == true)
				{
					// Clean up and abort
					holder.progressWindow.End();
					return;
				}

				try
				{
					string	filename =  dictation.DictationFilename;

					// Check if the file is in use (inform the user it is open etc)
					if (FileSystemLayer.IsFileOpen(filename))
					{
						MessageBox.Show(Local.Instance.GetText(400015, Path.GetFileName(filename)), Local.Instance.GetText(400013, DomainManager.Instance.Domain), 
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						// Files still open are skipped and stay in the list for a later try.
						continue;
					}
					
					// Prepare the dictation
					DictationInfo di = dictation.Dictation;
					this.Invoke((MethodInvoker)delegate
					{
						di.User = this.userComboBox.SelectedUser;
						di.Priority = (DictationPriority)this.priorityComboBox.SelectedItem;
					});
					// The length is read from the original file, before conversion.
					di.Length = DictationSize.GetDictationLength(new FileInfo(filename));

					// Carry out the audio file conversion
					string convertedFilename = DictationHelper.Instance.GetCompressedAudioFile(filename, di.Name);

                    // When conversion gives null, the item is skipped and stays in the list.
                    if (convertedFilename == null)
                        continue;

					// Create the file
					FileTransferClient ftc = new FileTransferClient(false);
					// The upload runs first, and its transfer context is passed to CreateDictation
					// so the server can fetch the file.
					IFileTransferContext def = ftc.Upload(convertedFilename, null);
					
                    // Create dictation with the converted file name and the file transfer context for the CMS Server to upload
                    dms.CreateDictation(ref di, Path.GetFileName(convertedFilename), def, Authentication.Instance.LoggedOnUser);
                    
                    // Confirm the results of the dictation creation, otherwise notify the user
				    if (dms.Contains(di) == false)
				    {
					    // Notify the user
					    MessageBox.Show(Local.Instance.GetText(400016, di.Name),
						    Local.Instance.GetText(400013, DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					    // The original is moved to the archive only after the server has confirmed
					    // the dictation, so a failed create leaves the file in place.
					    continue;
				    }
                    				
					// Backup and delete the dictation
					this.BackupDictation(filename);

                    // Remove the item from the list view
                    this.Invoke((MethodInvoker)delegate { this.innerListView.Items.Remove(dictation); });
                    
                    // Update the progress dialog
                    holder.progressWindow.StepTo(index);
                }
                catch (Exception ex)
				{
                    // There was a problem with the import, log it and display a modal dialog advising the user that the import was unsuccessful
                    CMSLogger.Logger.Error(ex);
                    // Any error stops the remaining items. Items already imported stay removed,
                    // and the rest stay in the list.
                    MessageBox.Show("The dictation was not assigned at this point, please contact technical support for a resolution to this problem.",
                        DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Clean up and abort
                    break;
                }
			}

            // The buttons are only disabled here, when the list is empty. Items that were skipped
            // keep them enabled.
            this.Invoke((MethodInvoker)delegate
            {
                if (this.innerListView.Items.Count == 0)
                {
                    this.assignBtn.Enabled = false;
                    this.emailButton.Enabled = false;
                }
            });

			// Destroy the progress window
			holder.progressWindow.End();

		}
		
		/// <summary>
		/// Collects the checked files, renamed to their dictation names, and sends them in one
		/// mail. Afterwards it archives them.
		/// </summary>
		protected void EmailDictations(object threadState)
		{			
			ImportHolder holder = threadState as ImportHolder;

			// Setup progress window
			holder.progressWindow.Begin(0, holder.dictations.Count);

			Dictionary<string, string> files = new Dictionary<string, string>();
			Hashtable dictationListItems = new Hashtable();

			// Loop through the list and collect them for the email
			for (int index = 0; index < holder.dictations.Count; index++)
			{
				try
				{
					// Get the dictation from the list
					DictationListItem dictation = holder.dictations[index] as DictationListItem;
					string	filename = string.Empty;
					IDocumentInfo document = new DocumentInfo(null, true);
					filename = dictation.DictationFilename;
					document.Name = dictation.DictationName;
					FileInfo fileInfo = new FileInfo(dictation.DictationFilename);
					// The file on disk is renamed so that the attachment name starts with the
					// dictation name. For example, "0012.dss" named "Smith" becomes "Smith.dss" in
					// the same folder.
					if (!fileInfo.Name.StartsWith(document.Name))
					{
						fileInfo.MoveTo(fileInfo.DirectoryName + Path.AltDirectorySeparatorChar + document.Name + fileInfo.Extension);
						document.Name = fileInfo.Name;
						filename = fileInfo.FullName;
					}
					
					// Check if the file is in use (inform the user it is open etc)
					if (FileSystemLayer.IsFileOpen(filename))
					{
						MessageBox.Show(Local.Instance.GetText(400015, Path.GetFileName(filename)), Local.Instance.GetText(400013, DomainManager.Instance.Domain), 
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						continue;
					}
					
					// Carry out the audio file conversion
					string convertedFilename = DictationHelper.Instance.GetCompressedAudioFile(filename, document.Name);

					// Unlike the import, an empty string also counts as a failed conversion here.
					if (String.IsNullOrEmpty(convertedFilename))
						continue;

					// Both maps are keyed by file path. A duplicate path throws, which is caught
					// below and stops the loop.
					files.Add(convertedFilename, document.Name);
					dictationListItems.Add(filename, dictation);
					
                    // Update the progress dialog
                    holder.progressWindow.StepTo(index);
                }
                catch (Exception ex)
				{
                    // There was a problem with the email, log it and display a modal dialog advising the user that it was unsuccessful
                    CMSLogger.Logger.Error(ex);
                    MessageBox.Show("The dictation was not emailed at this point. Please contact technical support for a resolution to this problem.",
						DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Clean up and abort
                    break;
                }
			}

			// One mail goes out with every collected file, even when none were collected.
			OutlookCOMManager.Instance.SendMail(files, null, null, null, string.Empty, string.Empty, Guid.Empty);

			// Files are archived only after SendMail returns, and only those that were collected.
			// Skipped items stay in the list.
			foreach (string file in dictationListItems.Keys)
			{
				DictationListItem dictation = dictationListItems[file] as DictationListItem;
				// Backup and delete the dictation
				this.BackupDictation(file);
				// Remove the item from the list view
				this.Invoke((MethodInvoker)delegate { this.innerListView.Items.Remove(dictation); });
			}
			
            this.Invoke((MethodInvoker)delegate
            {
                if (this.innerListView.Items.Count == 0)
                {
                    this.assignBtn.Enabled = false;
                    this.emailButton.Enabled = false;
                }
            });

			// Destroy the progress window
			holder.progressWindow.End();
		}

		/// <summary>
		/// Backs up dictation.
		/// </summary>
		/// <param name="dictation">The dictation.</param>
		private void BackupDictation(string dictation)
		{
			// Work out where the file should go
			StringBuilder builder = new StringBuilder();
			// The target folder is "<cms.workarea.root>\Dictations\Assigned". CreateDirectory does
			// nothing if it already exists.
			builder.Append(CMSConfigurationSettings.AppSettings["cms.workarea.root"]);
			builder.Append(@"\Dictations\Assigned");
			Directory.CreateDirectory(builder.ToString());
			builder.Append(@"\");
			builder.Append(Path.GetFileName(dictation));
			string target = builder.ToString();

			// Check if the file already exists in the target - if so - delete it (overwrite)
			if (File.Exists(target))
			{
				// Read-only attributes are cleared first, because File.Delete and File.Move fail
				// on read-only files.
				File.SetAttributes(target, FileAttributes.Normal);
				File.Delete(target);
			}

			// Move the dictation to the new directory
			File.SetAttributes(dictation, FileAttributes.Normal);
			// The move removes the original from the source folder, so it drops out of the next
			// scan.
			File.Move(dictation, target);
		}

        /// <summary>
        /// Handle recent click.
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">arguments of the click</param>
        private void recent_Click(object sender, EventArgs e)
        {
            // Setup the recent dictation form
            RecentDictationForm form = new RecentDictationForm();

            // When there are no recent dictations, InitializeData returns false and the dialog is
            // not shown.
            if (!form.InitializeData())
            {
                MessageBox.Show("There are currently no recent dictations in your dictation store.",
                                DomainManager.Instance.Domain,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Show recent dictation dialog
            if (form.ShowDialog() == DialogResult.Cancel)
                return;

            // Restore selected dictations
            ArrayList dictations = form.RestoreDictations;
            foreach ( string dictationFilename in dictations)
            {
                // Build new filename
                try
                {
                    // Each restored file is moved to the root of C:, not back to its source
                    // folder.
                    string filename = MakeRestoreFilename(dictationFilename);
                    File.SetAttributes(dictationFilename, FileAttributes.Normal);
                    File.Move(dictationFilename, filename);
                    this.innerListView.AddDictation(filename);
                }
                catch (Exception ex)
                {
                    // Ignore immediate exceptions
                    CMSLogger.Logger.Error("Failed to retrieve dictation-" + dictationFilename, ex);
                    // A failure on one file is logged and reported, and the loop goes on with the
                    // next file.
                    MessageBox.Show("Failed to retrieve dictation '" + dictationFilename + "'", DomainManager.Instance.Domain,
                        MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }

            // Check if we have entries
            if (dictations != null && dictations.Count > 0)
            {
                this.assignBtn.Enabled = true;
                this.emailButton.Enabled = true;

                // Columns are sized first to their content, then to their headers.
                this.innerListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                this.innerListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
            }
        }

        /// <summary>
        /// Make the restore filename.
        /// Will create a unique restore name for the file in C:\.
        /// </summary>
        /// <param name="filename">restore filename</param>
        /// <returns></returns>
        private string MakeRestoreFilename(string filename)
        {
            // Restore to C:\filename, unless this already exists then use C:\filename1, C:\filename2 etc
            StringBuilder builder = new StringBuilder();
            // Gives a free name in C:\. For example, if "C:\a.wav" exists, it tries "C:\a1.wav",
            // then "C:\a2.wav", and so on.
            builder.Append(@"C:\");
            builder.Append(Path.GetFileName(filename));
            string result = builder.ToString();

            // If the C:\filename exists then we want to iterate through all possible alternatives (always unique)
            int filenameCount = 1;
            // The loop ends at the first name not in use, so an existing file is never
            // overwritten.
            while (File.Exists(result))
            {
                builder = new StringBuilder();
                builder.Append(@"C:\");
                builder.Append(Path.GetFileNameWithoutExtension(filename));
                builder.Append(filenameCount.ToString());
                builder.Append(Path.GetExtension(filename));
                result = builder.ToString();
                filenameCount++;
            }

            return result;
        }

        /// <summary>
        /// Mouse down event handler when right click over an item opens a context
        /// menu providing access to changing the item name.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">event arguments</param>
        private void dictationList_MouseClick(object sender, MouseEventArgs e)
        {
            // The rename menu is only shown for a right click on an item, not on empty space.
            if (e.Button == MouseButtons.Right)
            {
                // If the selected item exists(i.e. we have right clicked over one) then show the context menu
                DictationListItem item = this.innerListView.GetItemAt(e.X, e.Y) as DictationListItem;
                if (item != null)
                {
                    RenameDictationMenuItem rdmi = new RenameDictationMenuItem(item, "Rename Dictation");
                    this.ContextMenuStrip = new ContextMenuStrip();
                    this.ContextMenu = new ContextMenu(new MenuItem[] { rdmi });
                    this.ContextMenu.Show(this.innerListView, e.Location);
                }
            }
        }

		private void emailButton_Click(object sender, EventArgs e)
		{
			// Email needs only checked items. No user or priority is needed.
			if (this.innerListView.CheckedItems.Count == 0)
			{
				MessageBox.Show(Local.Instance.GetText(400014), Local.Instance.GetText(400013, DomainManager.Instance.Domain),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			} else 
			{				
				ImportHolder holder = new ImportHolder();
				holder.dictations = new ArrayList(this.innerListView.CheckedItems);

				holder.progressWindow = new ProgressWindow();
				holder.progressWindow.Text = Local.Instance.GetText(400006, DomainManager.Instance.Domain);

				// As with Assign, the worker runs on a pool thread while the progress dialog
				// blocks here until End is called.
				ThreadPool.QueueUserWorkItem(new WaitCallback(this.EmailDictations), holder);
				holder.progressWindow.ShowDialog();
				// When nothing is left, the form closes without asking, unlike the Assign path.
				if (this.innerListView.Items.Count == 0)
				{
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			}
		}

        #endregion Methods

		#region Attributes

		private System.Windows.Forms.GroupBox dictationGroupBox;
        /// <summary>
        /// Created in CustomInitializeComponent, not by the designer.
        /// </summary>
        private DictationListView innerListView = null;
		private System.Windows.Forms.Label priorityLabel;
		private System.Windows.Forms.Label recipientLabel;
		private System.Windows.Forms.ComboBox hiddenPriorityComboBox;
		private System.Windows.Forms.ComboBox hiddenRecipientCombo;
		/// <summary>
		/// Placed over hiddenRecipientCombo, whose size and location it takes.
		/// </summary>
		private UserComboBox userComboBox = null;
		/// <summary>
		/// Placed over hiddenPriorityComboBox, whose size and location it takes.
		/// </summary>
		private DictationPriorityComboBox priorityComboBox = null;
		private System.Windows.Forms.Button assignBtn;
		private System.Windows.Forms.Button cancelBtn;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// details of the file system watches
        /// </summary>
        private List<FileSystemWatcher> watchers = new List<FileSystemWatcher>();
		private Button recentButton;

		/// <summary>
		/// Driver detector - used to detect when a disk is plugged in etc.
		/// </summary>
		private Dolinay.DriveDetector driveDetector = null;

		/// <summary>
		/// Removable Locations - used to map incoming events to physical locations
		/// </summary>
		private Dictionary<string, List<string>> removableLocations = null;
		private Button emailButton;		

		#endregion Attributes
	}
}
