/*
 * Side panel whose radio buttons pick the task view and task status shown by the
 * TaskFeatureFormPanel behind FormPanel. Each button holds its enum value in Tag, and one
 * CheckedChanged handler reads that Tag. Choices are restored from preferences on load and saved
 * on closing. None and All Tasks disable each other.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Ui.Forms;
using CMS.Ui.Preference;
using CMS.Business.Util;
using CMS.Ui.Util;

namespace CMS.Ui.Diary.Beta.Features
{
	public class OldTaskFeatureOptionPanel : OutlookBarOptionPanel, IDiaryOptionsView
	{
		/// <summary>
		/// Preference key used by both OnLoad and OnClosing, so saved choices are read back under
		/// the same name.
		/// </summary>
		internal static string P_TASK_FEATURE_OPTION_PANEL = "taskOptionPanel";

		private ToolTip toolTip;

		private System.ComponentModel.IContainer components = null;

		public OldTaskFeatureOptionPanel()
		{
			InitializeComponent();

			CustomInitializeComponent();
		}

		/// <summary>
		/// Defaults are checked before the handlers are attached below, so these initial Checked
		/// settings don't reach FormPanel.
		/// </summary>
		private void CustomInitializeComponent()
		{
			// tool tip.
			toolTip.SetToolTip(allTimeRadioButton, "This will display Tasks with no specific time limit.");
			allTimeRadioButton.Tag = TaskViews.AllTime;
			toolTip.SetToolTip(byDayRadioButton, "This will display Tasks for the selected Day.");
			byDayRadioButton.Tag = TaskViews.ByDay;
			toolTip.SetToolTip(byWeekRadioButton, "This will display Tasks for the Week of the selected date.");
			byWeekRadioButton.Tag = TaskViews.ByWeek;
			toolTip.SetToolTip(byMonthRadioButton, "This will display Tasks for the Month of the selected date.");
			byMonthRadioButton.Tag = TaskViews.ByMonth;
			byMonthRadioButton.Checked = true;

			toolTip.SetToolTip(allRadioButton, "All tasks by the current filter.");
			allRadioButton.Tag = TaskStatus.AllTasks;
			toolTip.SetToolTip(allActiveRadioButton, "All unhandled tasks by the current filter.");
			allActiveRadioButton.Tag = TaskStatus.AllActive;
			allActiveRadioButton.Checked = true;
			toolTip.SetToolTip(allOverdueRadioButton, "All unhandled tasks before the current selected calendar date.");
			allOverdueRadioButton.Tag = TaskStatus.AllOverdue;
			toolTip.SetToolTip(allAssignedRadioButton, "This will display all tasks that you have assigned to other users.");
			allAssignedRadioButton.Tag = TaskStatus.Assigned;

			List<RadioButton> radioButtons = new List<RadioButton>() { allTimeRadioButton, byDayRadioButton, byWeekRadioButton, byMonthRadioButton, allRadioButton, allActiveRadioButton,
				allOverdueRadioButton, allAssignedRadioButton };
			foreach (RadioButton radioButton in radioButtons)
			{
				radioButton.CheckedChanged += new EventHandler(OnOptionClicked);
			}

			Padding = new Padding(3);
		}

		private void OnOptionClicked(object sender, EventArgs e)
		{
			Control control = sender as Control;
			if (control == null)
			{
				return;
			}

			RadioButton radioButton = sender as RadioButton;
			// CheckedChanged also fires on the button losing its check; only the newly checked
			// button goes on.
			if (radioButton != null && radioButton.Checked == false)
			{
				return;
			}

			if (control.Tag is TaskViews)
			{
				switch (((TaskViews)control.Tag))
				{
					// None has no time range, so All Tasks is disabled; the status branch mirrors
					// this by disabling None when All Tasks is picked.
					case TaskViews.AllTime:
						allRadioButton.Enabled = false;
						break;
					default:
						allRadioButton.Enabled = true;
						break;
				}
				((TaskFeatureFormPanel)FormPanel).CurrentView = (TaskViews)control.Tag;
			}
			else if (control.Tag is TaskStatus)
			{
				switch (((TaskStatus)control.Tag))
				{
					case TaskStatus.AllTasks:
						allTimeRadioButton.Enabled = false;
						break;
					default:
						allTimeRadioButton.Enabled = true;
						break;
				}

				((TaskFeatureFormPanel)FormPanel).CurrentStatus = (TaskStatus)control.Tag;
				// Client and case views reload with their CurrentViewInfo; every other view
				// reloads from the current view and status.
				if (((TaskFeatureFormPanel)FormPanel).CurrentView == TaskViews.ByCase || ((TaskFeatureFormPanel)FormPanel).CurrentView == TaskViews.ByClient)
				{
					((TaskFeatureFormPanel)FormPanel).LoadForClientCaseViewAndStatus(((TaskFeatureFormPanel)FormPanel).CurrentViewInfo);
				}
				else
				{
					((TaskFeatureFormPanel)FormPanel).ReloadForCurrentViewAndStatus();
				}
			}

		}

        public override void OnClosing()
        {
            base.OnClosing();

            SavePreferences(P_TASK_FEATURE_OPTION_PANEL);
        }

        protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			try
			{
				LoadPreferences(P_TASK_FEATURE_OPTION_PANEL);
				// Restored checks may hold both sides of the None/All Tasks pair; this swaps All
				// Tasks for Active Tasks, or None for By Month.
				SetAlternateAllTimeAllTaskEnabled();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		private void SetAlternateAllTimeAllTaskEnabled()
		{
			if (allTimeRadioButton.Enabled)
			{
				if (allRadioButton.Checked)
				{
					allActiveRadioButton.Checked = true;
				}
			}
			else if (allRadioButton.Enabled)
			{
				if (allTimeRadioButton.Checked)
				{
					byMonthRadioButton.Checked = true;
				}
				allTimeRadioButton.Enabled = false;
			}
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTip = new ToolTip(this.components);
			this.statusPanel = new CMS.Ui.Preference.PreferenceGroupControl();
			this.allOverdueRadioButton = new CMS.Ui.Preference.CMSPreferenceRadioButton();
			this.allAssignedRadioButton = new CMS.Ui.Preference.CMSPreferenceRadioButton();
			this.allActiveRadioButton = new CMS.Ui.Preference.CMSPreferenceRadioButton();
			this.allRadioButton = new CMS.Ui.Preference.CMSPreferenceRadioButton();
			this.viewPanel = new CMS.Ui.Preference.PreferenceGroupControl();
			this.byMonthRadioButton = new CMS.Ui.Preference.CMSPreferenceRadioButton();
			this.byWeekRadioButton = new CMS.Ui.Preference.CMSPreferenceRadioButton();
			this.byDayRadioButton = new CMS.Ui.Preference.CMSPreferenceRadioButton();
			this.allTimeRadioButton = new CMS.Ui.Preference.CMSPreferenceRadioButton();
			this.spacePanel = new System.Windows.Forms.Panel();
			this.statusPanel.SuspendLayout();
			this.viewPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolTip
			// 
			this.toolTip.AutomaticDelay = 1000;
			// 
			// statusPanel
			// 
			this.statusPanel.Controls.Add(this.allAssignedRadioButton);
			this.statusPanel.Controls.Add(this.allRadioButton);
			this.statusPanel.Controls.Add(this.allActiveRadioButton);
			this.statusPanel.Controls.Add(this.allOverdueRadioButton);
			this.statusPanel.Text = "Status";
			this.statusPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.statusPanel.Location = new System.Drawing.Point(0, 141);
			this.statusPanel.Name = "statusPanel";
			this.statusPanel.Size = new System.Drawing.Size(140, 115);
			this.statusPanel.TabIndex = 3;
			this.statusPanel.LookAndFeel.UseDefaultLookAndFeel = false;
			this.statusPanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			this.statusPanel.BackColor = System.Drawing.SystemColors.ControlLight;

			// 
			// allRadioButton
			// 
			this.allRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
			this.allRadioButton.Location = new System.Drawing.Point(12, 25);
			this.allRadioButton.Name = "allRadioButton";
			this.allRadioButton.Preferences = null;
			this.allRadioButton.Size = new System.Drawing.Size(68, 17);
			this.allRadioButton.TabIndex = 0;
			this.allRadioButton.TabStop = true;
			this.allRadioButton.Text = "All Tasks";
			this.allRadioButton.UseVisualStyleBackColor = true;
			// 
			// allAssignedRadioButton
			// 
			this.allAssignedRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
			this.allAssignedRadioButton.Location = new System.Drawing.Point(12, 85);
			this.allAssignedRadioButton.Name = "allAssignedRadioButton";
			this.allAssignedRadioButton.Preferences = null;
			this.allAssignedRadioButton.Size = new System.Drawing.Size(98, 17);
			this.allAssignedRadioButton.TabIndex = 2;
			this.allAssignedRadioButton.TabStop = true;
			this.allAssignedRadioButton.Text = "Assigned Tasks";
			this.allAssignedRadioButton.UseVisualStyleBackColor = true;
			// 
			// allActiveRadioButton
			// 
			this.allActiveRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
			this.allActiveRadioButton.Location = new System.Drawing.Point(12, 45);
			this.allActiveRadioButton.Name = "allActiveRadioButton";
			this.allActiveRadioButton.Preferences = null;
			this.allActiveRadioButton.Size = new System.Drawing.Size(87, 17);
			this.allActiveRadioButton.TabIndex = 1;
			this.allActiveRadioButton.TabStop = true;
			this.allActiveRadioButton.Text = "Active Tasks";
			this.allActiveRadioButton.UseVisualStyleBackColor = true;
			// 
			// allOverdueRadioButton
			// 
			this.allOverdueRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
			this.allOverdueRadioButton.Location = new System.Drawing.Point(12, 65);
			this.allOverdueRadioButton.Name = "allOverdueRadioButton";
			this.allOverdueRadioButton.Preferences = null;
			this.allOverdueRadioButton.Size = new System.Drawing.Size(98, 17);
			this.allOverdueRadioButton.TabIndex = 2;
			this.allOverdueRadioButton.TabStop = true;
			this.allOverdueRadioButton.Text = "Overdue Tasks";
			this.allOverdueRadioButton.UseVisualStyleBackColor = true;

			// 
			// viewPanel
			// 
			this.viewPanel.Controls.Add(this.allTimeRadioButton);
			this.viewPanel.Controls.Add(this.byDayRadioButton);
			this.viewPanel.Controls.Add(this.byWeekRadioButton);
			this.viewPanel.Controls.Add(this.byMonthRadioButton);
			this.viewPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.viewPanel.Location = new System.Drawing.Point(0, 0);
			this.viewPanel.Name = "viewPanel";
			this.viewPanel.Text = "Filters";
			this.viewPanel.Size = new System.Drawing.Size(140, 115);
			this.viewPanel.TabIndex = 2;
			this.viewPanel.LookAndFeel.UseDefaultLookAndFeel = false;
			this.viewPanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			this.viewPanel.BackColor = System.Drawing.SystemColors.ControlLight;
			// 
			// allTimeRadioButton
			// 
			this.allTimeRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
			this.allTimeRadioButton.Location = new System.Drawing.Point(12, 25);
			this.allTimeRadioButton.Name = "allTimeRadioButton";
			this.allTimeRadioButton.Preferences = null;
			this.allTimeRadioButton.Size = new System.Drawing.Size(70, 17);
			this.allTimeRadioButton.TabIndex = 0;
			this.allTimeRadioButton.TabStop = true;
			this.allTimeRadioButton.Text = "None";
			this.allTimeRadioButton.UseVisualStyleBackColor = true;
			// 
			// byDayRadioButton
			// 
			this.byDayRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
			this.byDayRadioButton.Location = new System.Drawing.Point(12, 45);
			this.byDayRadioButton.Name = "byDayRadioButton";
			this.byDayRadioButton.Preferences = null;
			this.byDayRadioButton.Size = new System.Drawing.Size(70, 17);
			this.byDayRadioButton.TabIndex = 0;
			this.byDayRadioButton.TabStop = true;
			this.byDayRadioButton.Text = "By Day";
			this.byDayRadioButton.UseVisualStyleBackColor = true;
			// 
			// byWeekRadioButton
			// 
			this.byWeekRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
			this.byWeekRadioButton.Location = new System.Drawing.Point(12, 65);
			this.byWeekRadioButton.Name = "byWeekRadioButton";
			this.byWeekRadioButton.Preferences = null;
			this.byWeekRadioButton.Size = new System.Drawing.Size(70, 17);
			this.byWeekRadioButton.TabIndex = 1;
			this.byWeekRadioButton.TabStop = true;
			this.byWeekRadioButton.Text = "By Week";
			this.byWeekRadioButton.UseVisualStyleBackColor = true;
			// 
			// byMonthRadioButton
			// 
			this.byMonthRadioButton.ForeColor = System.Drawing.SystemColors.InfoText;
			this.byMonthRadioButton.Location = new System.Drawing.Point(12, 85);
			this.byMonthRadioButton.Name = "byMonthRadioButton";
			this.byMonthRadioButton.Preferences = null;
			this.byMonthRadioButton.Size = new System.Drawing.Size(70, 17);
			this.byMonthRadioButton.TabIndex = 2;
			this.byMonthRadioButton.TabStop = true;
			this.byMonthRadioButton.Text = "By Month";
			this.byMonthRadioButton.UseVisualStyleBackColor = true;

			this.spacePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.spacePanel.Size = new System.Drawing.Size(100, 3);

			// 
			// OldTaskFeatureOptionPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.Controls.Add(this.statusPanel);
			this.Controls.Add(this.spacePanel);
			this.Controls.Add(this.viewPanel);
			this.Name = "OldTaskFeatureOptionPanel";
			this.Size = new System.Drawing.Size(140, 236);
			this.statusPanel.ResumeLayout(false);
			this.viewPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private CMS.Ui.Preference.PreferenceGroupControl statusPanel;
		private System.Windows.Forms.Panel spacePanel;
		private Ui.Preference.CMSPreferenceRadioButton allOverdueRadioButton;
		private Ui.Preference.CMSPreferenceRadioButton allAssignedRadioButton;
		private Ui.Preference.CMSPreferenceRadioButton allActiveRadioButton;
		private Ui.Preference.CMSPreferenceRadioButton allRadioButton;
		private CMS.Ui.Preference.PreferenceGroupControl viewPanel;
		private Ui.Preference.CMSPreferenceRadioButton byMonthRadioButton;
		private Ui.Preference.CMSPreferenceRadioButton byWeekRadioButton;
		private Ui.Preference.CMSPreferenceRadioButton byDayRadioButton;
		private Ui.Preference.CMSPreferenceRadioButton allTimeRadioButton;
	}
}
