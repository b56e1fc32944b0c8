/*
 * Hosts one shared diary window whose outlook-bar panel shows a feature button for each diary area
 * the logged-on user may read. The Instance property creates the form lazily and builds a new one
 * once the cached form is disposed. ShowInstance puts it in the desktop MDI parent, maximises it
 * and clears the panel's default info, unless it is already the active child. On construction the
 * designer code builds the panel, then InitializeData checks permissions and configuration, fills
 * buttonTable and passes each button to the panel. SetActiveForm and the configured default button
 * both look buttons up in buttonTable, so a type that was never added is ignored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Diary;
using CMS.Business.Security.Shared;
using CMS.Ui.Diary.Beta.Features;
using CMS.Ui.Diary.Forms;
using CMS.Ui.Forms.Calendar;
using CMS.Ui.Util;
using CMS.Ui.Desktop;
using CMS.Config;
using CMS.Ui.Forms;
using CMS.Business.Localisation;

namespace CMS.Ui.Diary.Beta
{
    public class DiaryForm : Form
    {
        /// <summary>
        /// Holds an entry only for the diary types the user was allowed, so a ContainsKey check
        /// here also acts as the permission check when selecting a button.
        /// </summary>
        private Dictionary<DiaryButtonTypes, OutlookBarButton> buttonTable = new Dictionary<DiaryButtonTypes, OutlookBarButton>();

        /// <summary>
        /// Member names are matched by Enum.Parse against the "cms.diaryform.button.default"
        /// setting, so renaming a member changes which setting values work. InitializeData never
        /// adds TASKNEW or CALLLOGNEW, so a setting naming either one parses but selects nothing.
        /// </summary>
        public enum DiaryButtonTypes
        {
            CALL_LOG,
            TASK,
            APPOINTMENT,
            TIMESHEET,
            TODO,
            TASKNEW,
            CALLLOGNEW,
            DDAPPOINTMENT
        }

        private OutlookBarPanel outlookBarPanel;

        private static DiaryForm instance;

        #region public methods

        public static DiaryForm ShowInstance()
        {
            DiaryForm ret = Instance;
            // When the form is already the active MDI child it is returned as is, so whatever
            // DefaultInfo the panel holds is kept.
            if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild == ret)
                return ret;
            ret.MdiParent = DesktopMdiParent.Instance.MdiParent;

            ret.WindowState = FormWindowState.Maximized;
            ret.DefaultInfo = null;
            ret.Show();
            ret.BringToFront();
            return ret;
        }

        public static DiaryForm Instance
        {
            get
            {
                // A closed form is disposed, so the next call builds a new form, and that new form
                // runs the permission and configuration checks again.
                if (instance == null || instance.IsDisposed)
                {
                    instance = new DiaryForm();
                }
                return instance;
            }
        }

        #endregion

        public OutlookBarPanel OutlookBarPanel
        {
            get { return this.outlookBarPanel; }
        }

        public IDDInfoDescriptor DefaultInfo
        {
            set
            {
                this.outlookBarPanel.DefaultInfo = value;
            }
        }

        private System.ComponentModel.IContainer components = null;

        public DiaryForm()
        {

            // InitializeComponent has to run first, because InitializeData uses outlookBarPanel
            // and that panel is created in the designer code.
            InitializeComponent();
            InitializeData();
        }

        private void InitializeData()
        {
            // Each check asks for READ on one named area for the logged-on user, and the result
            // decides whether the matching button is added below.
            bool hasFollowUpPerm = RoleController.Instance.HasPermission("Follow Up", 
                new string[] { "READ" }, Authentication.Instance.LoggedOnUser.ID);
            bool hasCallLogPerm = RoleController.Instance.HasPermission("CallLogs",
                new string[] { "READ" }, Authentication.Instance.LoggedOnUser.ID);
            bool hasTaskPerm = RoleController.Instance.HasPermission("Tasks",
                new string[] { "READ" }, Authentication.Instance.LoggedOnUser.ID);
            bool hasAppointmentPerm = RoleController.Instance.HasPermission("Appointments",
                new string[] { "READ" }, Authentication.Instance.LoggedOnUser.ID);
            bool hasTimesheetPerm = RoleController.Instance.HasPermission("Timesheets",
                new string[] { "READ" }, Authentication.Instance.LoggedOnUser.ID);

            this.Text = Local.Instance.GetText(200148);
            if (hasTaskPerm)
            {
                buttonTable.Add(DiaryButtonTypes.TASK, new OldTaskFeatureButton());
            }
            if (hasCallLogPerm)
            {
                buttonTable.Add(DiaryButtonTypes.CALL_LOG, new OldCallLogFeatureButton());
            }
            if (hasAppointmentPerm)
            {
                buttonTable.Add(DiaryButtonTypes.DDAPPOINTMENT, new CalendarFeatureButton());
            }
            //only added the timesheet button if the config for using timesheets has not been disabled
            if (hasTimesheetPerm && CMSConfigurationSettings.GetConfigBoolean("cms.use.timesheets", true))
            {
                // The timesheet button needs both the permission and "cms.use.timesheets" (default
                // true). When the accounts explorer factory reports a menu command, the button
                // also needs "cms.documents.timesheets.enabled", which defaults to false. For
                // example, with the permission, a menu command and no second setting, no timesheet
                // button is added.
                if (!AccountsExplorerMenuFactory.Instance.HasMenuCommand ||
                    CMSConfigurationSettings.GetConfigBoolean("cms.documents.timesheets.enabled", false))
                {
                    buttonTable.Add(DiaryButtonTypes.TIMESHEET, new TimesheetFeatureButton());
                }
            }
            if (hasFollowUpPerm)
            {
                buttonTable.Add(DiaryButtonTypes.TODO, new ToDoFeatureButton());
            }

            foreach (DiaryButtonTypes buttontype in buttonTable.Keys)
            {
                this.outlookBarPanel.AddButton(this.buttonTable[buttontype]);
            }

            // With no setting, the default is "TASK" if the user can read tasks and an empty
            // string otherwise. The empty string skips selection entirely.
            string diaryFormDefault = CMSConfigurationSettings.GetConfigString("cms.diaryform.button.default",
                hasTaskPerm ? DiaryButtonTypes.TASK.ToString() : String.Empty);

            if (!string.IsNullOrEmpty(diaryFormDefault))
            {
                // Enum.Parse throws for text that names no member.
                DiaryButtonTypes button = (DiaryButtonTypes)Enum.Parse(typeof(DiaryButtonTypes), diaryFormDefault);
                // A parsed type whose button was not added, such as "TIMESHEET" for a user without
                // timesheet permission, leaves no button selected, and the panel's User is not
                // set.
                if (this.buttonTable.ContainsKey(button))
                {
                    this.outlookBarPanel.User = Authentication.Instance.LoggedOnUser;
                    this.outlookBarPanel.SetActiveButton(buttonTable[button]);
                }
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Runs the panel's Closing step as soon as the form starts to close; e is not changed
            // here.
            outlookBarPanel.Closing();
        }


        /// <summary>
        /// Does nothing when diaryType has no button, for example when the user lacks the
        /// permission for that area.
        /// </summary>
        public void SetActiveForm(DiaryButtonTypes diaryType)
        {
            if (this.buttonTable.ContainsKey(diaryType))
            {
                this.outlookBarPanel.SetActiveButton(buttonTable[diaryType]);
            }
        }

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

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiaryForm));
            this.outlookBarPanel = new CMS.Ui.Forms.OutlookBarPanel(true);
            this.SuspendLayout();
            // 
            // outlookBarPanel
            // 
            this.outlookBarPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outlookBarPanel.Location = new System.Drawing.Point(0, 0);
            this.outlookBarPanel.Name = "outlookBarPanel";
            this.outlookBarPanel.Size = new System.Drawing.Size(701, 537);
            this.outlookBarPanel.TabIndex = 0;
            // 
            // DiaryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Controls.Add(this.outlookBarPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = global::CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "Diary";
            this.Text = "Diary";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
