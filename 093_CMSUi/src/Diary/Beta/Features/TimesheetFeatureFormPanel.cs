/*
 * Hosts the timesheet control in the Outlook-style bar and keeps it in step with the bar's
 * selected user and date and with the option panel's view. Initialize, OnUserChanged and
 * OnDateChanged pass the new user or start date straight to the control, while the option panel
 * drives CurrentView and CurrentUser through their setters. After load and after each date change
 * it bolds on the bar's calendar every local date covered by the user's timesheets in the selected
 * month. OnLoad and Initialize log a NotAuthorizedException and show a warning instead of letting
 * it propagate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using CMS.Business.DataDriven.Timesheet;
using CMS.Business.Exceptions;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Diary.Beta.Forms;
using CMS.Ui.Forms;
using CMS.Ui.Util;
using CMS.Business.Domain;

namespace CMS.Ui.Diary.Beta.Features
{
    class TimesheetFeatureFormPanel : OutlookBarFormPanel
    {
        private TimesheetFeatureControl timesheetControl;
        /// <summary>
        /// The view default matches the option panel, which starts with Edit checked; OnLoad pushes
        /// both defaults to the control.
        /// </summary>
        private TimesheetViews currentView = TimesheetViews.Edit;
        private TimesheetUsers currentUser = TimesheetUsers.CurrentUser;
        private IContainer components = null;

        public TimesheetViews CurrentView
        {
            get
            {
                return currentView;
            }
            // Setting the same value does nothing; otherwise the control is told at once, which
            // relies on InitializeComponent in the constructor having created it.
            set
            {
                if (currentView == value)
                {
                    return;
                }

                currentView = value;
                timesheetControl.CurrentView = value;
            }
        }


        public TimesheetUsers CurrentUser
        {
            get
            {
                return currentUser;
            }
            set
            {
                if (currentUser == value)
                {
                    return;
                }

                currentUser = value;
                timesheetControl.CurrentUser = value;
            }
        }

        public TimesheetFeatureFormPanel()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The control's user comes from the bar here. If any step throws NotAuthorizedException,
        /// the steps after it are skipped, including the bolded dates.
        /// </summary>
        protected override void OnLoad(
            EventArgs e)
        {
            try
            {
                base.OnLoad(e);

                timesheetControl.User = OutlookBarPanel.User;
                timesheetControl.CurrentView = CurrentView;
                timesheetControl.CurrentUser = CurrentUser;

                OutlookBarPanel.BoldedDates = BoldedDates;
            }
            catch (NotAuthorizedException nex)
            {
                CMSLogger.Logger.Error(nex);
                MessageBox.Show(
                    "You do not have permission to view these Time Sheets",
                    DomainManager.Instance.Domain,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }

        public override void Initialize(
            IUserInfo userInfo, 
            DateTime start, 
            DateTime end)
        {
            try
            {
                base.Initialize(userInfo, start, end);

                timesheetControl.User = userInfo;
                timesheetControl.CurrentDate = start;
            }
            catch(NotAuthorizedException nex)
            {
                CMSLogger.Logger.Error(nex);
                MessageBox.Show(
                    "You do not have permission to view these Time Sheets", 
                    DomainManager.Instance.Domain,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// An empty list sets the control's user to null through FirstOrDefault; when several users
        /// are selected only the first is shown.
        /// </summary>
        public override void OnUserChanged(
            List<IUserInfo> userInfos)
        {
            base.OnUserChanged(userInfos);
            timesheetControl.User = userInfos.FirstOrDefault();
        }

        /// <summary>
        /// The bolded dates are recomputed because the new selection may fall in another month.
        /// </summary>
        public override void OnDateChanged(
            DateTime start, 
            DateTime end)
        {
            base.OnDateChanged(start, end);
            timesheetControl.CurrentDate = start;
            OutlookBarPanel.BoldedDates = BoldedDates;
        }

        protected override void Dispose(
            bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.timesheetControl = new TimesheetFeatureControl();
            this.SuspendLayout();
            // 
            // timesheetControl
            // 
            this.timesheetControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.timesheetControl.Location = new System.Drawing.Point(0, 0);
            this.timesheetControl.Name = "timesheetControl";
            this.timesheetControl.Size = new System.Drawing.Size(633, 540);
            this.timesheetControl.TabIndex = 0;
            // 
            // TimesheetFeatureFormPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.timesheetControl);
            this.Name = "TimesheetFeatureFormPanel";
            this.Size = new System.Drawing.Size(633, 540);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Loads every timesheet of the control's user between the start and end of the UTC month
        /// holding the calendar's selection, then adds each local date from a timesheet's start
        /// through range.Days whole days later, skipping duplicates. For example, a timesheet from
        /// the 3rd 22:00 to the 5th 10:00 with no time zone offset spans 1 day 12 hours, so Days is
        /// 1 and only the 3rd and 4th are bolded. No timesheets gives an empty list.
        /// </summary>
        private List<DateTime> BoldedDates
        {
            get
            {
                ArrayList timesheets = 
                    IteratorUtil.GetAllAndRelease(
                        BusinessAdapter.Instance.Timesheet.GetAll(
                            timesheetControl.User, 
                            OutlookBarPanel.Calendar.SelectionStart.StartOfUtcMonth(), 
                            OutlookBarPanel.Calendar.SelectionStart.EndOfUtcMonth()));

                List<DateTime> boldedDates = new List<DateTime>();
                foreach (ITimesheetInfo timesheetInfo in timesheets)
                {
                    TimeSpan range = timesheetInfo.EndDate.Subtract(timesheetInfo.StartDate);

                    // Inclusive bound, so a timesheet that starts and ends on the same day has
                    // Days 0 and still bolds its start date.
                    for (int i = 0; i <= range.Days; i++)
                    {
                        DateTime boldedDate = timesheetInfo.StartDate.ToLocalDt().AddDays(i).Date;

                        if (boldedDates.Contains(boldedDate) == false )
                        {
                            boldedDates.Add(boldedDate);
                        }
                    }
                }

                return boldedDates;
            }
        }
    }
}
