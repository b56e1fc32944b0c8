/*
 * An options tab for diary synchronisation. The first time the tab is entered, it loads the stored
 * settings from CMSConfigurationSettings into its checkboxes, folder boxes and "sync from" combo,
 * and it writes them back when saved. Outlook folders are picked through an OutlookConnector: each
 * folder text box shows the resolved folder path, while its Tag holds the entry id that is
 * actually saved. Saving also registers or unregisters the silent sync task with TaskScheduler,
 * keyed by the cookie on DiaryScheduler. "Synchronise Now" runs an OutlookSynchroniser at once and
 * shows its log in a dialog.
 */
namespace CMS.Ui.Diary.Sync
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using CMS.Business.DiarySync;
	using CMS.Config;
	using CMS.Business.Domain;
	using CMS.Business.Util;
	using CMS.Ui.Forms;
	using CMS.Business.Exceptions;
	using CMS.Ui.Options;
	using CMS.Ui.Desktop;
	using CMS.Task;
	using CMS.Util;
	using CMS.Ui.OutlookApi;
	using System.Collections.Generic;

	public class DiarySyncOptionsTab : AOptionTab
	{
		private System.Windows.Forms.GroupBox syncDirectionGroupBox;
		private System.Windows.Forms.CheckBox outToOEDirectionCheckBox;
		private System.Windows.Forms.CheckBox oeToOutDirectionCheckBox;
		private System.Windows.Forms.GroupBox syncInfoGroupBox;
		private System.Windows.Forms.Label appFolderLabel;
		private System.Windows.Forms.TextBox appFolderTextBox;
		private System.Windows.Forms.Button appFolderButton;
		private System.Windows.Forms.GroupBox appointmentsGroupBox;
		private System.Windows.Forms.GroupBox taskGroupBox;
		private System.Windows.Forms.TextBox taskFolderTextBox;
		private System.Windows.Forms.CheckBox syncTaskCheckBox;
		private System.Windows.Forms.Button taskButton;
		private System.Windows.Forms.Label taskFolderLabel;
		private System.Windows.Forms.CheckBox syncAppCheckBox;
		private System.Windows.Forms.ComboBox syncFromComboBox;
		private System.Windows.Forms.Label syncFromLabel;
		private System.Windows.Forms.GroupBox scheduleGroupBox;
		private System.Windows.Forms.CheckBox syncSilentlyCheckBox;
		/// <summary>
		/// Stays null until CustomInitializeComponent runs on first entry. Both folder buttons and
		/// LoadConfigurationSettings use it to pick folders and to turn stored entry ids into
		/// display paths.
		/// </summary>
		private OutlookConnector outConnector = null;
		/// <summary>
		/// Set after the first OnEnter whether or not initialisation threw, so loading runs at most
		/// once per tab instance.
		/// </summary>
		private bool _loaded = false;
		private System.Windows.Forms.Button syncNowButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public DiarySyncOptionsTab()
		{
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();
		}

		/// <summary>
		/// The tab's initialisation result is simply whether diary sync is enabled.
		/// </summary>
		public override bool Initialise()
		{
			return DiarySyncEnabled.Instance.Enabled;
		}
		public override string GetTabName()
		{
			return "Diary Synchronisation";
		}

		public override string GetTabTooltip()
		{
			return "This tab contains options to configure the behaviour of Diary Synchronisation";
		}

		public override string GetTabDescription()
		{
			return "This tab contains options to configure the behaviour of Diary Synchronisation";
		}

		public override OptionsTabType GetOptionsTabType()
		{
			return OptionsTabType.USER;
		}

		public override bool SaveOptions()
		{
			// When nothing has been flagged dirty, it writes no settings, leaves the silent
			// schedule untouched and reports success.
			if (!dirty) return true;
			CMSConfigurationSettings.AppSettings[OutlookDiarySync.DIARY_SYNC_OE_TO_OUTLOOK] = oeToOutDirectionCheckBox.Checked.ToString();
			CMSConfigurationSettings.AppSettings[OutlookDiarySync.DIARY_SYNC_OUTLOOK_TO_OE] = outToOEDirectionCheckBox.Checked.ToString();
			CMSConfigurationSettings.AppSettings[OutlookDiarySync.DIARY_SYNC_SILENTLY] = syncSilentlyCheckBox.Checked.ToString();

			CMSConfigurationSettings.AppSettings[OutlookDiarySync.DIARY_SYNC_APPOINTMENTS] = syncAppCheckBox.Checked.ToString();
			// Saves the entry id held in Tag, not the path shown in the text box.
			CMSConfigurationSettings.AppSettings[OutlookDiarySync.DIARY_SYNC_APPOINTMENTS_FOLDER] = appFolderTextBox.Tag as string;
			Enum syncFrom = null;
			try
			{
				// The combo shows enum descriptions, and EnumUtil.GetEnum maps the text back to a
				// DiarySyncFrom. If that throws a CMSException or yields null, Last5Days is used.
				// The "D" format below stores the underlying integer, which
				// LoadConfigurationSettings reads back with int.Parse.
				syncFrom = EnumUtil.GetEnum(syncFromComboBox.Text, typeof(DiarySyncFrom));
			}
			catch (CMSException) { }
			if (syncFrom == null)
			{
				syncFrom = DiarySyncFrom.Last5Days;
			}
			CMSConfigurationSettings.AppSettings[OutlookDiarySync.DIARY_SYNC_APPOINTMENTS_FROM] = syncFrom.ToString("D");

			CMSConfigurationSettings.AppSettings[OutlookDiarySync.DIARY_SYNC_TASKS] = syncTaskCheckBox.Checked.ToString();
			CMSConfigurationSettings.AppSettings[OutlookDiarySync.DIARY_SYNC_TASKS_FOLDER] = taskFolderTextBox.Tag as string;

			// Runs before SaveDirty, so the schedule follows the checkbox even when the save
			// result is false.
			RegisterSilentSchedule();

			return CMSConfigurationSettings.AppSettings.SaveDirty();
		}

		private void syncAppCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			UpdateEnableOfAppointmentsSection(syncAppCheckBox.Checked);
		}

		private void syncTaskCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			UpdateEnableOfTasksSection(syncTaskCheckBox.Checked);
		}

		/// <summary>
		/// A cookie of 0 means no task is registered. Unchecked with a cookie unregisters the task
		/// and resets the scheduler. Checked without a cookie registers it and keeps the returned
		/// cookie. The other two combinations do nothing, so repeated saves never register twice.
		/// </summary>
		private void RegisterSilentSchedule()
		{
			if(!syncSilentlyCheckBox.Checked && DiaryScheduler.Instance.cookie != 0) 
			{
				TaskScheduler.Instance.UnRegisterTask(DiaryScheduler.Instance.cookie);
				DiaryScheduler.Instance.Reset();
			}

			else if(syncSilentlyCheckBox.Checked && DiaryScheduler.Instance.cookie == 0)
			{
				DiaryScheduler.Instance.cookie = 
					TaskScheduler.Instance.RegisterTask(DiaryScheduler.Instance);
			}
		}

		/// <summary>
		/// The sync runs on the UI thread under a wait cursor, and its log is shown modally over
		/// the MDI parent. Any exception is logged and reported in a message box captioned with the
		/// domain name. The finally block restores the cursor on both paths.
		/// </summary>
		private void syncNowButton_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				OutlookSynchroniser atts = new OutlookSynchroniser();

				List<DiarySyncLogMessage> log = atts.Run();
				var diaryOutputForm = new DiarySyncOutputForm();
				diaryOutputForm.StartPosition = FormStartPosition.CenterScreen;
				diaryOutputForm.BringToFront();
				diaryOutputForm.Populate(log);
				diaryOutputForm.ShowDialog(DesktopMdiParent.Instance.MdiParent);

			}
			catch (Exception exc)
			{
				string message = "Failed to synchronise diary.";
				CMSLogger.Logger.Error(message, exc);
				DialogResult result = MessageBox.Show(message, DomainManager.Instance.Domain,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			
		}

		/// <summary>
		/// An empty or null entry id clears the box and sets Tag to null, so SaveOptions then
		/// stores null for the task folder. The appointment handler stores an empty string in the
		/// same case.
		/// </summary>
		private void taskButton_Click(object sender, EventArgs e)
		{
			string entryId = outConnector.GetEntryIdForSelectedFolder();
			if (string.IsNullOrEmpty(entryId))
			{
				taskFolderTextBox.Text = string.Empty;
				taskFolderTextBox.Tag = null;
				return;
			}

			// Text gets the readable path for display, and Tag keeps the entry id that SaveOptions
			// persists.
			string folderPath = outConnector.ResolveEntryIdToFolderPath(entryId);
			taskFolderTextBox.Text = folderPath;
			taskFolderTextBox.Tag = entryId;
		}

		private void appFolderButton_Click(object sender, EventArgs e)
		{
			string entryId = outConnector.GetEntryIdForSelectedFolder();
			if (string.IsNullOrEmpty(entryId))
			{
				appFolderTextBox.Text = string.Empty;
				appFolderTextBox.Tag = string.Empty;
				return;
			}

			string folderPath = outConnector.ResolveEntryIdToFolderPath(entryId);
			appFolderTextBox.Text = folderPath;
			appFolderTextBox.Tag = entryId;
		}

		/// <summary>
		/// The connector must exist before LoadConfigurationSettings resolves folder ids. Both
		/// sections start disabled and are re-enabled from the loaded checkbox values. Settings are
		/// loaded before dirty notifications are hooked up.
		/// </summary>
		private void CustomInitializeComponent()
		{
			outConnector = new OutlookConnector();
			PopulateCombos(syncFromComboBox, typeof(DiarySyncFrom));
			UpdateEnableOfAppointmentsSection(false);
			UpdateEnableOfTasksSection(false);

			LoadConfigurationSettings();

			RegisterForDirtyNotifications(oeToOutDirectionCheckBox);
			RegisterForDirtyNotifications(outToOEDirectionCheckBox);
			RegisterForDirtyNotifications(syncSilentlyCheckBox);

			RegisterForDirtyNotifications(syncAppCheckBox);
			RegisterForDirtyNotifications(syncFromComboBox);

			RegisterForDirtyNotifications(syncTaskCheckBox);
			RegisterForDirtyNotifications(appFolderTextBox);
			RegisterForDirtyNotifications(appointmentsGroupBox);
			RegisterForDirtyNotifications(syncAppCheckBox);
			RegisterForDirtyNotifications(appFolderButton);
			RegisterForDirtyNotifications(taskButton);

		}

		/// <summary>
		/// Reflects over the enum's fields and adds one item per field that carries a
		/// DescriptionAttribute, using its description text. Fields without the attribute are
		/// skipped.
		/// </summary>
		private void PopulateCombos(ComboBox comboBox, Type enumType)
		{
			System.Reflection.FieldInfo[] fields = enumType.GetFields();
			foreach (System.Reflection.FieldInfo fi in fields)
			{
				DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
				if (attributes.Length > 0)
				{
					comboBox.Items.Add(attributes[0].Description);
				}
			}
		}

		/// <summary>
		/// The section's checkbox is left out, so it can always switch the section back on.
		/// </summary>
		private void UpdateEnableOfAppointmentsSection(bool enable)
		{
			appFolderButton.Enabled = enable;
			appFolderLabel.Enabled = enable;
			appFolderTextBox.Enabled = enable;
			syncFromComboBox.Enabled = enable;
			syncFromLabel.Enabled = enable;
		}

		private void UpdateEnableOfTasksSection(bool enable)
		{
			taskButton.Enabled = enable;
			taskFolderLabel.Enabled = enable;
			taskFolderTextBox.Enabled = enable;
		}
		private void LoadConfigurationSettings()
		{
			UpdateCheckBox(oeToOutDirectionCheckBox,
				CMSConfigurationSettings.GetConfigBoolean(OutlookDiarySync.DIARY_SYNC_OE_TO_OUTLOOK, false));
			UpdateCheckBox(outToOEDirectionCheckBox,
				CMSConfigurationSettings.GetConfigBoolean(OutlookDiarySync.DIARY_SYNC_OUTLOOK_TO_OE, false));
			UpdateCheckBox(syncSilentlyCheckBox,
				CMSConfigurationSettings.GetConfigBoolean(OutlookDiarySync.DIARY_SYNC_SILENTLY, false));
			
			// UpdateCheckBox returns the value it set, so the loaded flag can also drive the
			// section's enabled state.
			bool syncAppointments = UpdateCheckBox(syncAppCheckBox,
				CMSConfigurationSettings.GetConfigBoolean(OutlookDiarySync.DIARY_SYNC_APPOINTMENTS, false));
			appFolderTextBox.Tag = CMSConfigurationSettings.GetConfigString(OutlookDiarySync.DIARY_SYNC_APPOINTMENTS_FOLDER, string.Empty);
			// The stored entry id is kept in Tag, and only its resolved path is displayed.
			string appFolder = outConnector.ResolveEntryIdToFolderPath(appFolderTextBox.Tag as string);
			UpdateTextBox(appFolderTextBox, appFolder);
			string syncFrom = CMSConfigurationSettings.GetConfigString(OutlookDiarySync.DIARY_SYNC_APPOINTMENTS_FROM,
				DiarySyncFrom.Last5Days.ToString("D"));
			// Last5Days is the fallback. A stored string that is not an integer makes int.Parse
			// throw, the exception is swallowed and the default stays.
			DiarySyncFrom diarySyncFrom = DiarySyncFrom.Last5Days;
			try
			{
				diarySyncFrom = (DiarySyncFrom)int.Parse(syncFrom);
			}
			catch (Exception) { }
			// The combo is a DropDownList, so setting Text to a description selects the matching
			// item.
			UpdateComboBox(syncFromComboBox, EnumUtil.GetDescription(diarySyncFrom));
			UpdateEnableOfAppointmentsSection(syncAppointments);

			bool syncTasks = UpdateCheckBox(syncTaskCheckBox,
				CMSConfigurationSettings.GetConfigBoolean(OutlookDiarySync.DIARY_SYNC_TASKS, false));
			taskFolderTextBox.Tag = CMSConfigurationSettings.GetConfigString(OutlookDiarySync.DIARY_SYNC_TASKS_FOLDER, string.Empty);
			string taskFolder = outConnector.ResolveEntryIdToFolderPath(taskFolderTextBox.Tag as string);
			UpdateTextBox(taskFolderTextBox, taskFolder);
			UpdateEnableOfTasksSection(syncTasks);
			
		}

		private bool UpdateCheckBox(CheckBox checkBox, bool value)
		{
			checkBox.Checked = value;
			return value;
		}

		private void UpdateTextBox(TextBox textBox, string value)
		{
			textBox.Text = value;
		}

		private void UpdateComboBox(ComboBox comboBox, string value)
		{
			comboBox.Text = value;
		}
		
		/// <summary>
		/// The base handler runs first. Loading is deferred to the first entry into the tab, and a
		/// failure during it is logged rather than thrown.
		/// </summary>
		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);

			if (_loaded) return;
			try
			{
				CustomInitializeComponent();
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(
					"Failed to initialise DiarySyncOptionsTab. Ensure outlook is installed.",
					exception);
			}
			
			_loaded = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.syncDirectionGroupBox = new System.Windows.Forms.GroupBox();
			this.outToOEDirectionCheckBox = new System.Windows.Forms.CheckBox();
			this.oeToOutDirectionCheckBox = new System.Windows.Forms.CheckBox();
			this.syncInfoGroupBox = new System.Windows.Forms.GroupBox();
			this.taskGroupBox = new System.Windows.Forms.GroupBox();
			this.taskFolderTextBox = new System.Windows.Forms.TextBox();
			this.syncTaskCheckBox = new System.Windows.Forms.CheckBox();
			this.taskButton = new System.Windows.Forms.Button();
			this.taskFolderLabel = new System.Windows.Forms.Label();
			this.appointmentsGroupBox = new System.Windows.Forms.GroupBox();
			this.syncFromComboBox = new System.Windows.Forms.ComboBox();
			this.syncFromLabel = new System.Windows.Forms.Label();
			this.appFolderTextBox = new System.Windows.Forms.TextBox();
			this.syncAppCheckBox = new System.Windows.Forms.CheckBox();
			this.appFolderButton = new System.Windows.Forms.Button();
			this.appFolderLabel = new System.Windows.Forms.Label();
			this.scheduleGroupBox = new System.Windows.Forms.GroupBox();
			this.syncNowButton = new System.Windows.Forms.Button();
			this.syncSilentlyCheckBox = new System.Windows.Forms.CheckBox();
			this.syncDirectionGroupBox.SuspendLayout();
			this.syncInfoGroupBox.SuspendLayout();
			this.taskGroupBox.SuspendLayout();
			this.appointmentsGroupBox.SuspendLayout();
			this.scheduleGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// syncDirectionGroupBox
			// 
			this.syncDirectionGroupBox.Controls.Add(this.outToOEDirectionCheckBox);
			this.syncDirectionGroupBox.Controls.Add(this.oeToOutDirectionCheckBox);
			this.syncDirectionGroupBox.Location = new System.Drawing.Point(3, 3);
			this.syncDirectionGroupBox.Name = "syncDirectionGroupBox";
			this.syncDirectionGroupBox.Size = new System.Drawing.Size(302, 71);
			this.syncDirectionGroupBox.TabIndex = 1;
			this.syncDirectionGroupBox.TabStop = false;
			this.syncDirectionGroupBox.Text = "Synchronisation direction";
			// 
			// outToOEDirectionCheckBox
			// 
			this.outToOEDirectionCheckBox.AutoSize = true;
			this.outToOEDirectionCheckBox.Location = new System.Drawing.Point(10, 44);
			this.outToOEDirectionCheckBox.Name = "outToOEDirectionCheckBox";
			this.outToOEDirectionCheckBox.Size = new System.Drawing.Size(182, 17);
			this.outToOEDirectionCheckBox.TabIndex = 1;
			this.outToOEDirectionCheckBox.Text = "Sync Outlook changes to Evolve";
			this.outToOEDirectionCheckBox.UseVisualStyleBackColor = true;
			// 
			// oeToOutDirectionCheckBox
			// 
			this.oeToOutDirectionCheckBox.AutoSize = true;
			this.oeToOutDirectionCheckBox.Location = new System.Drawing.Point(10, 20);
			this.oeToOutDirectionCheckBox.Name = "oeToOutDirectionCheckBox";
			this.oeToOutDirectionCheckBox.Size = new System.Drawing.Size(182, 17);
			this.oeToOutDirectionCheckBox.TabIndex = 0;
			this.oeToOutDirectionCheckBox.Text = "Sync Evolve changes to Outlook";
			this.oeToOutDirectionCheckBox.UseVisualStyleBackColor = true;
			// 
			// syncInfoGroupBox
			// 
			this.syncInfoGroupBox.Controls.Add(this.taskGroupBox);
			this.syncInfoGroupBox.Controls.Add(this.appointmentsGroupBox);
			this.syncInfoGroupBox.Location = new System.Drawing.Point(311, 3);
			this.syncInfoGroupBox.Name = "syncInfoGroupBox";
			this.syncInfoGroupBox.Size = new System.Drawing.Size(325, 207);
			this.syncInfoGroupBox.TabIndex = 2;
			this.syncInfoGroupBox.TabStop = false;
			this.syncInfoGroupBox.Text = "Synchronise Information";
			// 
			// taskGroupBox
			// 
			this.taskGroupBox.Controls.Add(this.taskFolderTextBox);
			this.taskGroupBox.Controls.Add(this.syncTaskCheckBox);
			this.taskGroupBox.Controls.Add(this.taskButton);
			this.taskGroupBox.Controls.Add(this.taskFolderLabel);
			this.taskGroupBox.Location = new System.Drawing.Point(9, 125);
			this.taskGroupBox.Name = "taskGroupBox";
			this.taskGroupBox.Size = new System.Drawing.Size(308, 73);
			this.taskGroupBox.TabIndex = 4;
			this.taskGroupBox.TabStop = false;
			this.taskGroupBox.Text = "Tasks";
			// 
			// taskFolderTextBox
			// 
			this.taskFolderTextBox.Enabled = false;
			this.taskFolderTextBox.Location = new System.Drawing.Point(113, 42);
			this.taskFolderTextBox.Name = "taskFolderTextBox";
			this.taskFolderTextBox.ReadOnly = true;
			this.taskFolderTextBox.Size = new System.Drawing.Size(147, 20);
			this.taskFolderTextBox.TabIndex = 1;
			// 
			// syncTaskCheckBox
			// 
			this.syncTaskCheckBox.AutoSize = true;
			this.syncTaskCheckBox.Location = new System.Drawing.Point(12, 19);
			this.syncTaskCheckBox.Name = "syncTaskCheckBox";
			this.syncTaskCheckBox.Size = new System.Drawing.Size(116, 17);
			this.syncTaskCheckBox.TabIndex = 5;
			this.syncTaskCheckBox.Text = "Synchronise Tasks";
			this.syncTaskCheckBox.UseVisualStyleBackColor = true;
			this.syncTaskCheckBox.CheckedChanged += new System.EventHandler(this.syncTaskCheckBox_CheckedChanged);
			// 
			// taskButton
			// 
			this.taskButton.Enabled = false;
			this.taskButton.Location = new System.Drawing.Point(267, 42);
			this.taskButton.Name = "taskButton";
			this.taskButton.Size = new System.Drawing.Size(30, 20);
			this.taskButton.TabIndex = 2;
			this.taskButton.Text = "...";
			this.taskButton.UseVisualStyleBackColor = true;
			this.taskButton.Click += new System.EventHandler(this.taskButton_Click);
			// 
			// taskFolderLabel
			// 
			this.taskFolderLabel.AutoSize = true;
			this.taskFolderLabel.Enabled = false;
			this.taskFolderLabel.Location = new System.Drawing.Point(9, 45);
			this.taskFolderLabel.Name = "taskFolderLabel";
			this.taskFolderLabel.Size = new System.Drawing.Size(63, 13);
			this.taskFolderLabel.TabIndex = 0;
			this.taskFolderLabel.Text = "Task Folder";
			// 
			// appointmentsGroupBox
			// 
			this.appointmentsGroupBox.Controls.Add(this.syncFromComboBox);
			this.appointmentsGroupBox.Controls.Add(this.syncFromLabel);
			this.appointmentsGroupBox.Controls.Add(this.appFolderTextBox);
			this.appointmentsGroupBox.Controls.Add(this.syncAppCheckBox);
			this.appointmentsGroupBox.Controls.Add(this.appFolderButton);
			this.appointmentsGroupBox.Controls.Add(this.appFolderLabel);
			this.appointmentsGroupBox.Location = new System.Drawing.Point(9, 19);
			this.appointmentsGroupBox.Name = "appointmentsGroupBox";
			this.appointmentsGroupBox.Size = new System.Drawing.Size(308, 100);
			this.appointmentsGroupBox.TabIndex = 3;
			this.appointmentsGroupBox.TabStop = false;
			this.appointmentsGroupBox.Text = "Appointments";
			// 
			// syncFromComboBox
			// 
			this.syncFromComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.syncFromComboBox.Enabled = false;
			this.syncFromComboBox.FormattingEnabled = true;
			this.syncFromComboBox.Location = new System.Drawing.Point(113, 69);
			this.syncFromComboBox.Name = "syncFromComboBox";
			this.syncFromComboBox.Size = new System.Drawing.Size(147, 21);
			this.syncFromComboBox.TabIndex = 6;
			// 
			// syncFromLabel
			// 
			this.syncFromLabel.AutoSize = true;
			this.syncFromLabel.Enabled = false;
			this.syncFromLabel.Location = new System.Drawing.Point(9, 72);
			this.syncFromLabel.Name = "syncFromLabel";
			this.syncFromLabel.Size = new System.Drawing.Size(88, 13);
			this.syncFromLabel.TabIndex = 5;
			this.syncFromLabel.Text = "Synchronise from";
			// 
			// appFolderTextBox
			// 
			this.appFolderTextBox.Enabled = false;
			this.appFolderTextBox.Location = new System.Drawing.Point(113, 42);
			this.appFolderTextBox.Name = "appFolderTextBox";
			this.appFolderTextBox.ReadOnly = true;
			this.appFolderTextBox.Size = new System.Drawing.Size(147, 20);
			this.appFolderTextBox.TabIndex = 1;
			// 
			// syncAppCheckBox
			// 
			this.syncAppCheckBox.AutoSize = true;
			this.syncAppCheckBox.Location = new System.Drawing.Point(12, 19);
			this.syncAppCheckBox.Name = "syncAppCheckBox";
			this.syncAppCheckBox.Size = new System.Drawing.Size(151, 17);
			this.syncAppCheckBox.TabIndex = 4;
			this.syncAppCheckBox.Text = "Synchronise Appointments";
			this.syncAppCheckBox.UseVisualStyleBackColor = true;
			this.syncAppCheckBox.CheckedChanged += new System.EventHandler(this.syncAppCheckBox_CheckedChanged);
			// 
			// appFolderButton
			// 
			this.appFolderButton.Enabled = false;
			this.appFolderButton.Location = new System.Drawing.Point(267, 42);
			this.appFolderButton.Name = "appFolderButton";
			this.appFolderButton.Size = new System.Drawing.Size(30, 20);
			this.appFolderButton.TabIndex = 2;
			this.appFolderButton.Text = "...";
			this.appFolderButton.UseVisualStyleBackColor = true;
			this.appFolderButton.Click += new System.EventHandler(this.appFolderButton_Click);
			// 
			// appFolderLabel
			// 
			this.appFolderLabel.AutoSize = true;
			this.appFolderLabel.Enabled = false;
			this.appFolderLabel.Location = new System.Drawing.Point(9, 45);
			this.appFolderLabel.Name = "appFolderLabel";
			this.appFolderLabel.Size = new System.Drawing.Size(98, 13);
			this.appFolderLabel.TabIndex = 0;
			this.appFolderLabel.Text = "Appointment Folder";
			// 
			// scheduleGroupBox
			// 
			this.scheduleGroupBox.Controls.Add(this.syncNowButton);
			this.scheduleGroupBox.Controls.Add(this.syncSilentlyCheckBox);
			this.scheduleGroupBox.Location = new System.Drawing.Point(3, 80);
			this.scheduleGroupBox.Name = "scheduleGroupBox";
			this.scheduleGroupBox.Size = new System.Drawing.Size(302, 72);
			this.scheduleGroupBox.TabIndex = 3;
			this.scheduleGroupBox.TabStop = false;
			this.scheduleGroupBox.Text = "Schedule";
			// 
			// syncNowButton
			// 
			this.syncNowButton.Location = new System.Drawing.Point(7, 42);
			this.syncNowButton.Name = "syncNowButton";
			this.syncNowButton.Size = new System.Drawing.Size(103, 23);
			this.syncNowButton.TabIndex = 5;
			this.syncNowButton.Text = "Synchronise Now";
			this.syncNowButton.UseVisualStyleBackColor = true;
			this.syncNowButton.Click += new System.EventHandler(this.syncNowButton_Click);
			// 
			// syncSilentlyCheckBox
			// 
			this.syncSilentlyCheckBox.AutoSize = true;
			this.syncSilentlyCheckBox.Location = new System.Drawing.Point(7, 19);
			this.syncSilentlyCheckBox.Name = "syncSilentlyCheckBox";
			this.syncSilentlyCheckBox.Size = new System.Drawing.Size(118, 17);
			this.syncSilentlyCheckBox.TabIndex = 2;
			this.syncSilentlyCheckBox.Text = "Synchronise silently";
			this.syncSilentlyCheckBox.UseVisualStyleBackColor = true;
			// 
			// DiarySyncOptionsTab
			// 
			this.Controls.Add(this.scheduleGroupBox);
			this.Controls.Add(this.syncInfoGroupBox);
			this.Controls.Add(this.syncDirectionGroupBox);
			this.Name = "DiarySyncOptionsTab";
			this.Size = new System.Drawing.Size(660, 309);
			this.syncDirectionGroupBox.ResumeLayout(false);
			this.syncDirectionGroupBox.PerformLayout();
			this.syncInfoGroupBox.ResumeLayout(false);
			this.taskGroupBox.ResumeLayout(false);
			this.taskGroupBox.PerformLayout();
			this.appointmentsGroupBox.ResumeLayout(false);
			this.appointmentsGroupBox.PerformLayout();
			this.scheduleGroupBox.ResumeLayout(false);
			this.scheduleGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
