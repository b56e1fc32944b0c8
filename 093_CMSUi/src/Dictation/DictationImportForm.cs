/*
 * Finds pending audio files, lets the user pick a user, priority, case reference and template for
 * them, and then either uploads the checked files as dictations or emails them. Call
 * InitializeData after construction and before showing the form; it fills the list and returns
 * false when no files were found. Assign and Email copy the checked items into an ImportHolder and
 * run ImportDictations or EmailDictations on a thread-pool thread while a modal progress window
 * blocks the form. Each file that is handled is moved into an Assigned folder under the work-area
 * root and removed from the list. Recent dictations can be moved back to the root of C: and listed
 * again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Dictation;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Util;

using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc;
using CMS.Business.Localisation;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Ui.Dictation.ListView;


using Button = System.Windows.Forms.Button;
using CMS.Business.Doc.Transfer;
using CMS.Ui.Desktop;
using KnownDataDrivenEntities = CMS.Business.DataDriven.KnownDataDrivenEntities;
using ToolTip = System.Windows.Forms.ToolTip;
using CMS.Config;
using System.Threading;

namespace CMS.Ui.Dictation
{
	/// <summary>
	/// The Dictation Import form.
	/// </summary>
    public class DictationImportForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox dictationGroupBox;
		private System.Windows.Forms.Label priorityLabel;
		private System.Windows.Forms.Label recipientLabel;
		/// <summary>
		/// Placeholder whose size and location are copied to priorityComboBox in
		/// CustomInitializeComponent; it stays hidden and disabled.
		/// </summary>
		private System.Windows.Forms.ComboBox hiddenPriorityComboBox;
		/// <summary>
		/// Placeholder that userComboBox takes its size and location from; it stays hidden and
		/// disabled.
		/// </summary>
		private System.Windows.Forms.ComboBox hiddenRecipientCombo;
		private System.Windows.Forms.Button assignBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.Button recentButton;
		private System.Windows.Forms.Button emailButton;
		private Label _lblReference;
		private Label _lblTemplate;
		private DictationRecentTemplatesComboBox _cboTemplate;
		private DDAutoSuggestTextBox _txtAutoReference;
		private Button _btnShowLibraries;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Created in CustomInitializeComponent, not by the designer, so these three are null until
		/// the constructor has run.
		/// </summary>
		private DictationListView innerListView = null;
		private UserComboBox userComboBox = null;
		private DictationPriorityComboBox priorityComboBox = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="DictationImportForm"/> class.
		/// </summary>
		public DictationImportForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//Additional construction code
			CustomInitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dictationGroupBox = new System.Windows.Forms.GroupBox();
			this.priorityLabel = new System.Windows.Forms.Label();
			this.recipientLabel = new System.Windows.Forms.Label();
			this.hiddenPriorityComboBox = new System.Windows.Forms.ComboBox();
			this.hiddenRecipientCombo = new System.Windows.Forms.ComboBox();
			this.assignBtn = new System.Windows.Forms.Button();
			this.emailButton = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.recentButton = new System.Windows.Forms.Button();
			this._lblReference = new System.Windows.Forms.Label();
			this._lblTemplate = new System.Windows.Forms.Label();
			this._cboTemplate = new CMS.Ui.Forms.DictationRecentTemplatesComboBox();
			this._txtAutoReference = new CMS.Ui.Forms.Doc.DDAutoSuggestTextBox();
			this._btnShowLibraries = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// dictationGroupBox
			// 
			this.dictationGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))); 
			this.dictationGroupBox.FlatStyle =  System.Windows.Forms.FlatStyle.System;
			this.dictationGroupBox.ForeColor = System.Drawing.SystemColors.Desktop;
			this.dictationGroupBox.Location =  new System.Drawing.Point(8, 67);
			this.dictationGroupBox.Name = "dictationGroupBox";
			this.dictationGroupBox.Size =  new System.Drawing.Size(769, 313);
			this.dictationGroupBox.TabIndex = 0;
			this.dictationGroupBox.TabStop = false;
			this.dictationGroupBox.Text =  "Pending Audio Files";
			// 
			// priorityLabel
			// 
			this.priorityLabel.Location =  new System.Drawing.Point(261, 9);
			this.priorityLabel.Name = "priorityLabel";
			this.priorityLabel.Size =  new System.Drawing.Size(50, 21);
			this.priorityLabel.TabIndex = 8;
			this.priorityLabel.Text =  "Priority";
			this.priorityLabel.TextAlign =  System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// recipientLabel
			// 
			this.recipientLabel.Location =  new System.Drawing.Point(33, 9);
			this.recipientLabel.Name = "recipientLabel";
			this.recipientLabel.Size =  new System.Drawing.Size(32, 21);
			this.recipientLabel.TabIndex = 7;
			this.recipientLabel.Text =  "User";
			this.recipientLabel.TextAlign =  System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// hiddenPriorityComboBox
			// 
			this.hiddenPriorityComboBox.Enabled =  false;
			this.hiddenPriorityComboBox.Location =  new System.Drawing.Point(314, 9);
			this.hiddenPriorityComboBox.Name = "hiddenPriorityComboBox";
			this.hiddenPriorityComboBox.Size =  new System.Drawing.Size(137, 21);
			this.hiddenPriorityComboBox.TabIndex = 6;
			this.hiddenPriorityComboBox.Text =  "MarkerCombo";
			this.hiddenPriorityComboBox.Visible =  false;
			// 
			// hiddenRecipientCombo
			// 
			this.hiddenRecipientCombo.Anchor =  ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.hiddenRecipientCombo.Enabled =  false;
			this.hiddenRecipientCombo.Location =  new System.Drawing.Point(71, 9);
			this.hiddenRecipientCombo.Name = "hiddenRecipientCombo";
			this.hiddenRecipientCombo.Size =  new System.Drawing.Size(184, 21);
			this.hiddenRecipientCombo.TabIndex = 5;
			this.hiddenRecipientCombo.Text =  "MarkerCombo";
			this.hiddenRecipientCombo.Visible =  false;
			// 
			// assignBtn
			// 
			this.assignBtn.FlatStyle =  System.Windows.Forms.FlatStyle.System;
			this.assignBtn.Location =  new System.Drawing.Point(619, 8);
			this.assignBtn.Name = "assignBtn";
			this.assignBtn.Size =  new System.Drawing.Size(75, 21);
			this.assignBtn.TabIndex = 9;
			this.assignBtn.Text =  "Assign";
			this.assignBtn.Click += new System.EventHandler(this.assignBtn_Click);
			// 
			// emailButton
			// 
			this.emailButton.FlatStyle =  System.Windows.Forms.FlatStyle.System;
			this.emailButton.Location =  new System.Drawing.Point(538, 8);
			this.emailButton.Name = "emailButton";
			this.emailButton.Size =  new System.Drawing.Size(75, 21);
			this.emailButton.TabIndex = 12;
			this.emailButton.Text =  "&Email";
			this.emailButton.Click += new System.EventHandler(this.emailButton_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.FlatStyle =  System.Windows.Forms.FlatStyle.System;
			this.cancelBtn.Location =  new System.Drawing.Point(702, 8);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size =  new System.Drawing.Size(75, 21);
			this.cancelBtn.TabIndex = 10;
			this.cancelBtn.Text =  "Cancel";
			this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
			// 
			// recentButton
			// 
			this.recentButton.FlatStyle =  System.Windows.Forms.FlatStyle.System;
			this.recentButton.Location =  new System.Drawing.Point(457, 8);
			this.recentButton.Name = "recentButton";
			this.recentButton.Size =  new System.Drawing.Size(75, 21);
			this.recentButton.TabIndex = 11;
			this.recentButton.Text =  "&Recent...";
			this.recentButton.Click += new System.EventHandler(this.recent_Click);
			// 
			// _lblReference
			// 
			this._lblReference.AutoSize = true;
			this._lblReference.Location = new System.Drawing.Point(9, 44);
			this._lblReference.Name = "_lblReference";
			this._lblReference.Size = new System.Drawing.Size(57, 13);
			this._lblReference.TabIndex = 13;
			this._lblReference.Text = "Reference";
			// 
			// _lblTemplate
			// 
			this._lblTemplate.AutoSize = true;
			this._lblTemplate.Location = new System.Drawing.Point(258, 44);
			this._lblTemplate.Name = "_lblTemplate";
			this._lblTemplate.Size = new System.Drawing.Size(51, 13);
			this._lblTemplate.TabIndex = 14;
			this._lblTemplate.Text = "Template";
			this._lblTemplate.Click += new System.EventHandler(this.lblTemplate_Click);
			// 
			// _cboTemplate
			// 
			this._cboTemplate.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this._cboTemplate.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this._cboTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cboTemplate.Location = new System.Drawing.Point(315, 40);
			this._cboTemplate.Name = "_cboTemplate";
			this._cboTemplate.PreferenceFile = "";
			this._cboTemplate.Size = new System.Drawing.Size(217, 21);
			this._cboTemplate.TabIndex = 15;
			// 
			// _txtAutoReference
			// 
			this._txtAutoReference.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._txtAutoReference.Location = new System.Drawing.Point(72, 41);
			this._txtAutoReference.Name = "_txtAutoReference";
			this._txtAutoReference.Size = new System.Drawing.Size(184, 20);
			this._txtAutoReference.TabIndex = 16;
			// 
			// _btnShowLibraries
			// 
			this._btnShowLibraries.Location = new System.Drawing.Point(538, 39);
			this._btnShowLibraries.Name = "_btnShowLibraries";
			this._btnShowLibraries.Size = new System.Drawing.Size(40, 21);
			this._btnShowLibraries.TabIndex = 17;
			this._btnShowLibraries.Text = "...";
			this._btnShowLibraries.UseVisualStyleBackColor = true;
			// 
			// DictationImportForm
			// 
			this.AutoScaleBaseSize =  new System.Drawing.Size(5, 13);
			this.ClientSize =  new System.Drawing.Size(785, 388);
			this.Controls.Add(this._btnShowLibraries);
			this.Controls.Add(this._txtAutoReference);
			this.Controls.Add(this._cboTemplate);
			this.Controls.Add(this._lblTemplate);
			this.Controls.Add(this._lblReference);
			this.Controls.Add(this.emailButton);
			this.Controls.Add(this.recentButton);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.assignBtn);
			this.Controls.Add(this.priorityLabel);
			this.Controls.Add(this.recipientLabel);
			this.Controls.Add(this.hiddenPriorityComboBox);
			this.Controls.Add(this.hiddenRecipientCombo);
			this.Controls.Add(this.dictationGroupBox);
			this.Icon = CMS.Ui.Forms.Properties.Resources.App;
			this.Name = "DictationImportForm";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Implementation

		/// <summary>
		/// Must run after InitializeComponent, because it copies the placeholder combos' geometry
		/// and adds the list view to dictationGroupBox. The Enter and Leave handlers clear
		/// AcceptButton while the user box or the reference box has focus. When
		/// cms.dictation.autopopulate is true (the default), the reference box suggests case
		/// references and the template combo keeps its recent list in an application-data file,
		/// which is created on first use. When it is false, the reference and template controls are
		/// hidden and the group box moves up to the reference row.
		/// </summary>
		void CustomInitializeComponent()
		{
			this.Text = DomainManager.Instance.Domain + " - Dictation Import";
			
			innerListView = new DictationListView();
			innerListView.Dock = DockStyle.Fill;
			innerListView.MouseUp += new MouseEventHandler(dictationList_MouseClick);
			dictationGroupBox.Controls.Add(innerListView);

			userComboBox = new UserComboBox(false);
			userComboBox.Size = hiddenRecipientCombo.Size;
			userComboBox.Location = hiddenRecipientCombo.Location;
			userComboBox.InitializeData("Transcriber");
			Controls.Add(userComboBox);
			
			priorityComboBox = new DictationPriorityComboBox();
			priorityComboBox.Size = hiddenPriorityComboBox.Size;
			priorityComboBox.Location = hiddenPriorityComboBox.Location;
			Controls.Add(priorityComboBox);

			AcceptButton = assignBtn;
			CancelButton = cancelBtn;
			innerListView.TabIndex = 0;
			userComboBox.TabIndex = 1;
			priorityComboBox.TabIndex = 2;

			userComboBox.Enter += OnUserComboEnter;
			userComboBox.Leave += OnUserComboLeave;
			_txtAutoReference.Enter += OnReferenceComboEnter;
			_txtAutoReference.Leave += OnReferenceComboLeave;

			if (CMSConfigurationSettings.GetConfigBoolean("cms.dictation.autopopulate", true))
			{
				_txtAutoReference.ModelId = KnownDataDrivenEntities.CASE;
				_txtAutoReference.AttributeId = "reference"; 

				var recentTemplatesFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Jalravel\\TalneVia\\Client\\DictationRecentTemplates.txt");
				_cboTemplate.PreferenceFile = recentTemplatesFile;

				if (!FileSystemLayer.FileExists(recentTemplatesFile))
					_cboTemplate.SaveCurrent();
					
				_btnShowLibraries.Click += OnShowLibrariesClick;
				var _toolTip = new ToolTip();
				_toolTip.SetToolTip(this._btnShowLibraries, "Select a template");
			}
			else
			{
				dictationGroupBox.Location = new Point(dictationGroupBox.Location.X, _txtAutoReference.Location.Y);
				_cboTemplate.Visible = false;
				_lblReference.Visible = false;
				_lblTemplate.Visible = false;
				_btnShowLibraries.Visible = false;
				_txtAutoReference.Visible = false;
			}
		}

		/// <summary>
		/// Opens a document picker on the library named by cms.dictation.autopopulate.library
		/// (default "Templates") and adds the chosen document to the recent-templates combo.
		/// </summary>
		private void OnShowLibrariesClick(object sender, EventArgs e)
		{
			try
			{
				var libraryName = CMSConfigurationSettings.GetConfigString("cms.dictation.autopopulate.library", "Templates");

				IDocumentLibraryInfoDescriptor infoDescriptor = null;
				var docLibraries = DocumentLibraryUtil.Instance.Session.FindByName(libraryName);
				// If several libraries share the name, only the first is used; if none match, the
				// descriptor stays null and the picker opens without one.
				if (docLibraries.Count > 0)
				{
					infoDescriptor = new DocumentLibraryInfoDescriptor(docLibraries[0]);
				}
				
				var docSelectionForm = new DocumentSelectionForm(null, true, true, false, false, infoDescriptor)
				                       	{StartPosition = FormStartPosition.CenterParent};

				// Cancelling, or confirming with nothing selected, leaves the template list
				// unchanged.
				if (docSelectionForm.ShowDialog(this) != DialogResult.OK) return;

				var doc = docSelectionForm.SelectedDocument;
				if (doc == null) return;

				_cboTemplate.AddDocument(doc);
				// Saving straight after adding keeps the preference file in step with the combo.
				_cboTemplate.SaveCurrent();
			}
			catch (Exception err)
			{
				// Failures here are only logged; the user gets no message.
				CMSLogger.Logger.Error(err);
			}
		}

		/// <summary>
		/// Clearing AcceptButton lets Enter be used inside the user box without firing Assign;
		/// OnUserComboLeave puts it back.
		/// </summary>
		void OnUserComboEnter(object sender, EventArgs e)
		{
			AcceptButton = null;
		}

		void OnUserComboLeave(object sender, EventArgs e)
		{
			AcceptButton = assignBtn;
		}

		/// <summary>
		/// Same reason as OnUserComboEnter, for the reference auto-suggest box.
		/// </summary>
		void OnReferenceComboEnter(object sender, EventArgs e)
		{
			AcceptButton = null;
		}

		void OnReferenceComboLeave(object sender, EventArgs e)
		{
			AcceptButton = assignBtn;
		}

		/// <summary>
		/// Initializes the form's data.
		/// </summary>
		/// <returns>Returns <c>true</c> if any dictations were found, else, <c>false</c>.</returns>
		public bool InitializeData()
		{
			priorityComboBox.SelectedPriority = CMSConfigurationSettings.AppSettings["cms.dictation.priority"];

			var dictationSources = new ArrayList();
			// A non-empty fixed list replaces both the configured source list and the drive scan;
			// for example "D:\\Dict;E:\\Dict" gives exactly two sources.
			if(!string.IsNullOrEmpty(CMSConfigurationSettings.GetConfigString("cms.dictation.sources.fixed", string.Empty)))
			{
				dictationSources.AddRange(CMSConfigurationSettings.GetConfigString("cms.dictation.sources.fixed", string.Empty).Split(';'));
			}
			else
			{
				// Without a fixed list, the configured sources are used and every logical drive
				// root not already in the list is added. For example, the source "C:\\Dict" with
				// drives "C:\\" and "D:\\" gives three sources. The Contains check compares
				// strings exactly.
				dictationSources.AddRange(CMSConfigurationSettings.AppSettings["cms.dictation.source"].Split(';'));
				var drives = Directory.GetLogicalDrives();
				foreach (var drive in drives)
				{
					if (!dictationSources.Contains(drive))
						dictationSources.Add(drive);
				}
			}
			
			var dictations = new ArrayList();
			foreach (string dictationSource in dictationSources)
			{
				// GetDictations returns an empty list for a missing or unreadable source, so one
				// bad source does not stop the scan.
				dictations.AddRange(GetDictations(dictationSource));
			}

			// Returning here leaves the recipient unset and the buttons in their designer state.
			if (dictations.Count == 0)
			{
				return false;
			}

			dictations.Sort(new ChronologicalComparer());
			innerListView.AddDictationRange(dictations);

			// The default recipient is looked up by the user name in cms.dictation.recipient.
			userComboBox.SelectedUser = BusinessAdapter.Instance.User.GetUserByName(CMSConfigurationSettings.AppSettings["cms.dictation.recipient"]);
			assignBtn.Enabled = (innerListView.Items.Count != 0);
			emailButton.Enabled = assignBtn.Enabled;
			// True exactly when the list view ended up with at least one item.
			return assignBtn.Enabled;
		}

		/// <summary>
		/// Searches only the top folder of the source, once per known dictation extension, so the
		/// files come back grouped by extension. Errors are logged and give an empty list.
		/// </summary>
		ArrayList GetDictations(string dictationSource)
		{
			if (!Directory.Exists(dictationSource)) return (new ArrayList(0));

			try
			{
				var localDictations = new ArrayList();
				foreach (string extension in DictationHelper.Instance.DictationExtensions)
				{
					localDictations.AddRange(Directory.GetFiles(dictationSource, "*" + extension));
				}
				return localDictations;
			}
			catch (Exception dictationDriveException)
			{
				var errMsg = string.Format("It was not possible to get dictations from source {0}", dictationSource);
				CMSLogger.Logger.Error(errMsg, dictationDriveException);
				return (new ArrayList(0));
			}
		}

		void cancelBtn_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Needs at least one checked item and a selected user. The checked items are copied into
		/// the holder so that the worker iterates a fixed snapshot.
		/// </summary>
		void assignBtn_Click(object sender, EventArgs e)
		{
			if (innerListView.CheckedItems.Count == 0)
			{
				MessageBox.Show
					(
						Local.Instance.GetText(400014),
						Local.Instance.GetText(400013, DomainManager.Instance.Domain),
						MessageBoxButtons.OK,
						MessageBoxIcon.Information
					);
			}
			else
			{
				if (userComboBox.SelectedUser == null)
				{
					MessageBox.Show(
						"Please select a user to assign the dictation(s) to before you continue.",
						DomainManager.Instance.Domain,
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					return;
				}

					var holder = new ImportHolder();
					holder.progressWindow = new ProgressWindow();
					holder.progressWindow.Text = Local.Instance.GetText(400006, DomainManager.Instance.Domain);

					holder.dictations = new ArrayList(innerListView.CheckedItems);

					ThreadPool.QueueUserWorkItem(ImportDictations, holder);

					// ShowDialog blocks this handler while ImportDictations runs on the pool
					// thread.
					holder.progressWindow.ShowDialog();

					// The form closes with OK only when every listed item has been imported and
					// removed.
					if (innerListView.Items.Count == 0)
					{
						DialogResult = DialogResult.OK;
						Close();
					}
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread; changes to the list view are marshalled back to the UI
		/// thread with Invoke.
		/// </summary>
		protected void ImportDictations(object threadState)
		{
            ImportHolder holder = threadState as ImportHolder;
			// declare variable to avoid multiple initialisation
			ProgressWindow currentProgress = holder.progressWindow;
			currentProgress.Begin(0, holder.dictations.Count);
		
			for (int iListViewItem = 0; iListViewItem < holder.dictations.Count; iListViewItem++)
			{
				DictationListItem item = holder.dictations[iListViewItem] as DictationListItem;

				currentProgress.SetText("Importing " + item.Text);
				// The progress bar moves to an item's index before that item is processed, so it
				// shows items started rather than items finished.
				currentProgress.StepTo(iListViewItem);
				
				// Abort is checked once per item, before any work on it; items after that point
				// are left in the list.
				if (currentProgress.IsAborting)
				{
					currentProgress.End();
					return;
				}

				try
				{
					string localDictation = item.DictationFilename;

					// A file that is still open is skipped with a warning and stays listed.
					if (FileSystemLayer.IsFileOpen(localDictation))
					{
						MessageBox.Show(
							Local.Instance.GetText(400015, Path.GetFileName(localDictation)),
							Local.Instance.GetText(400013, DomainManager.Instance.Domain),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);

						continue;
					}

					DictationInfo dictation = item.Dictation;

					dictation.AutoCompleteReference = _txtAutoReference.Text;

					// -1 means no template was chosen.
					var selectedDocId = -1;      
					if (_cboTemplate.SelectedDocument != null) 
						selectedDocId = _cboTemplate.SelectedDocument.ID;

					dictation.AutoCompleteDocumentId = selectedDocId; 

					dictation.User = userComboBox.SelectedUser;
					dictation.Length = DictationSize.GetDictationLength(new FileInfo(localDictation));
					dictation.Priority = (DictationPriority)priorityComboBox.SelectedItem;
					
					// A null result skips the item without any message, and it stays listed.
					var compressedAudioFile = DictationHelper.Instance.GetCompressedAudioFile(localDictation, dictation.Name);

					if (compressedAudioFile != null)
					{
						var clientFileTransferProxy = new FileTransferClient(false);
						IFileTransferContext context = clientFileTransferProxy.Upload(compressedAudioFile, holder.progressWindow);
						BusinessAdapter.Instance.Dictation.CreateDictation(ref dictation, Path.GetFileName(compressedAudioFile), context, Authentication.Instance.LoggedOnUser);

					
						// If the dictation is not found after creation, the local file is kept and
						// listed, and the loop goes on to the next item.
						if (!BusinessAdapter.Instance.Dictation.Contains(dictation))
						{
							MessageBox.Show(
								Local.Instance.GetText(400016, dictation.Name),
								Local.Instance.GetText(400013, DomainManager.Instance.Domain),
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);
							continue;
						}

						// The file is moved out before its row is removed, so a failed move lands
						// in the catch while the row is still listed.
						BackupDictation(localDictation);
						Invoke((MethodInvoker)delegate { innerListView.Items.Remove(item); });
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DICTATION, NotificationType.CREATE, dictation));
						currentProgress.StepTo(iListViewItem);
					}
				}
				catch (Exception err)
				{
					// Any exception ends the whole batch with break, so the remaining checked
					// items are not attempted.
					CMSLogger.Logger.Error(err);
					MessageBox.Show
						(
							"The dictation was not assigned at this point, please contact technical support for a resolution to this problem.",
							DomainManager.Instance.Domain,
							MessageBoxButtons.OK,
							MessageBoxIcon.Information
						);

					break;
				}
			}

			currentProgress.End();
			
			if (innerListView.Items.Count == 0)
			{
				assignBtn.Enabled = false;
			}
		}

		void BackupDictation(string dictation)
		{
			var root = new StringBuilder();
			root.Append(CMSConfigurationSettings.AppSettings["cms.workarea.root"]);
			root.Append("\\Dictations\\Assigned");
			Directory.CreateDirectory(root.ToString());
			root.Append("\\");
			root.Append(Path.GetFileName(dictation));
			string backupDictation = root.ToString();

			if (File.Exists(backupDictation))
			{
				File.SetAttributes(backupDictation, FileAttributes.Normal);
				File.Delete(backupDictation);
			}

			File.SetAttributes(dictation, FileAttributes.Normal);
			File.Move(dictation, backupDictation);
		}

		/// <summary>
		/// Shows the recent-dictation picker and moves each chosen file back to the root of C:
		/// under a unique name, adding it to the list. It stops early with a message if the store
		/// is empty, or silently if the picker is cancelled.
		/// </summary>
		void recent_Click(object sender, EventArgs e)
		{
			var recentDictations = new RecentDictationForm();

			if (!recentDictations.InitializeData())
			{
				MessageBox.Show("There are currently no recent dictations in your dictation store.",
					DomainManager.Instance.Domain,
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);

				return;
			}

			recentDictations.StartPosition = FormStartPosition.CenterParent;

			if (recentDictations.ShowDialog(DesktopMdiParent.Instance.MdiParent) == DialogResult.Cancel)
			{
				return;
			}

			var checkedItems = recentDictations.RestoreDictations;
			foreach (string dictation in checkedItems)
			{
				var localDictation = MakeRestoreFilename(dictation);
				File.SetAttributes(dictation, FileAttributes.Normal);
				File.Move(dictation, localDictation);
				innerListView.AddDictation(localDictation);
			}
		}

		/// <summary>
		/// Finds a free name at the root of C:. For "X:\\old\\memo.dss" it tries "C:\\memo.dss",
		/// then "C:\\memo1.dss", "C:\\memo2.dss" and so on, numbering from 1.
		/// </summary>
		string MakeRestoreFilename(string filename)
		{
			var local = new StringBuilder();
			local.Append("C:\\");
			local.Append(Path.GetFileName(filename));
			string restore = local.ToString();

			int i = 1;
			while (File.Exists(restore))
			{
				local = new StringBuilder();
				local.Append("C:\\");
				local.Append(Path.GetFileNameWithoutExtension(filename));
				local.Append(i.ToString());
				local.Append(Path.GetExtension(filename));
				restore = local.ToString();
				i++;
			}

			return restore;
		}

		/// <summary>
		/// Only a right-click on an item builds a fresh menu holding the rename entry; right-clicks
		/// on empty space are ignored.
		/// </summary>
		private void dictationList_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				var item = innerListView.GetItemAt(e.X, e.Y) as DictationListItem;

				if (item == null) return;

				var renameDictMenuItem = new RenameDictationMenuItem(item, "Rename Dictation");

				ContextMenuStrip = new ContextMenuStrip();
				ContextMenu =
					new ContextMenu(new MenuItem[] {renameDictMenuItem});
				ContextMenuStrip.Show(innerListView, e.Location);
			}
		}

		/// <summary>
		/// Works like Assign, but does not ask for a user.
		/// </summary>
		private void emailButton_Click(object sender, EventArgs e)
		{
			if (innerListView.CheckedItems.Count == 0)
			{
				MessageBox.Show
					(
						Local.Instance.GetText(400014),
						Local.Instance.GetText(400013, DomainManager.Instance.Domain),
						MessageBoxButtons.OK,
						MessageBoxIcon.Information
					);
			}
			else
			{
				var holder = new ImportHolder();
				holder.dictations = new ArrayList(innerListView.CheckedItems);

				holder.progressWindow = new ProgressWindow();
				holder.progressWindow.Text = Local.Instance.GetText(400006, DomainManager.Instance.Domain);
				ThreadPool.QueueUserWorkItem(EmailDictations, holder);

				holder.progressWindow.ShowDialog();

				if (innerListView.Items.Count == 0)
				{
					DialogResult = DialogResult.OK;
					Close();
				}
			}
		}

		/// <summary>
		/// Collects the checked files in a first pass and sends them all in one SendMail call. Only
		/// after that are they moved to the Assigned folder and removed from the list.
		/// </summary>
		protected void EmailDictations(object threadState)
		{
			var holder = threadState as ImportHolder;
			holder.progressWindow.Begin(0, holder.dictations.Count);

			var dictationLocations = new Dictionary<string, string>();
			var dictationItems = new Hashtable();
			for (int i = 0; i < holder.dictations.Count; i++)
			{
				try
				{
					var item = holder.dictations[i] as DictationListItem;

					var localDictation = string.Empty;
					var doc = (IDocumentInfo)new DocumentInfo(null, true);
					localDictation = item.DictationFilename;
					doc.Name = item.DictationName;

					var fileInformation = new FileInfo(item.DictationFilename);
                	// If the file name does not start with the dictation name, the file is renamed
                	// in its own folder to name plus extension. For example, "0001.dss" for the
                	// dictation "Smith" becomes "Smith.dss".
                	if (!fileInformation.Name.StartsWith(doc.Name))
					{
						fileInformation.MoveTo(fileInformation.DirectoryName + Path.AltDirectorySeparatorChar +
					                       doc.Name + fileInformation.Extension);
						doc.Name = fileInformation.Name;
						localDictation = fileInformation.FullName;
					}

					if (FileSystemLayer.IsFileOpen(localDictation))
					{
						MessageBox.Show(
							Local.Instance.GetText(400015, Path.GetFileName(localDictation)),
							Local.Instance.GetText(400013, DomainManager.Instance.Domain),
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);

						continue;
					}

					// The compressed file only decides whether the item goes into the mail; the
					// map holds the local path mapped to the dictation name.
					var compressedAudioFile = DictationHelper.Instance.GetCompressedAudioFile(localDictation, doc.Name);

					if (compressedAudioFile != null)
					{
						// Both maps are keyed by local path, so the same path twice throws in Add,
						// which the catch turns into the end of the loop.
						dictationLocations.Add(localDictation, doc.Name);
						dictationItems.Add(localDictation, item);
						holder.progressWindow.StepTo(i);
					}
				}
				catch (Exception err)
				{
					CMSLogger.Logger.Error(err);
					MessageBox.Show(
						"The dictation was not emailed at this point. Please contact technical support for a resolution to this problem.",
						DomainManager.Instance.Domain,
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);

					break;
				}
			}

			// Runs even if the loop broke early or collected nothing, and sends whatever was
			// gathered up to that point.
			OutlookCOMManager.Instance.SendMail(dictationLocations,null,null,null,String.Empty,String.Empty,Guid.Empty);

			foreach (string localDictation in dictationItems.Keys)
			{
				var item = dictationItems[localDictation] as DictationListItem;

				// Only files admitted to the mail are moved and removed; skipped ones stay listed.
				BackupDictation(localDictation);
				Invoke((MethodInvoker)delegate { innerListView.Items.Remove(item); });
			}

			holder.progressWindow.End();

			// Unlike ImportDictations, this also disables the Email button when the list is empty.
			if (innerListView.Items.Count == 0)
			{
				assignBtn.Enabled = false;
				emailButton.Enabled = false;
			}
		}

    
		#endregion

        /// <summary>
        /// Attached to the template label's Click event in InitializeComponent; clicking the label
        /// has no effect.
        /// </summary>
        private void lblTemplate_Click(object sender, EventArgs e)
        {

        }
    }
}
