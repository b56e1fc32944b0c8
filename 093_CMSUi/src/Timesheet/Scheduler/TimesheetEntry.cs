/*
 * Shows one stored timesheet as a calendar appointment and keeps the appointment's Start, End and
 * BackColor in step with it. Each time the timesheet is assigned, its dates are converted to local
 * time and the colour is chosen from its Confirmed flag. Consume widens the wrapped timesheet to
 * cover another one; merge code uses it.
 */
using System.Drawing;

using CMS.Business.DataDriven.Timesheet;
using CMS.Business.Util;
using ComponentGo.Calendars;

namespace CMS.Ui.Timesheet.Scheduler
{
    /// <summary>
    /// Case timesheet descriptor
    /// </summary>
    public class TimesheetEntry : Appointment
    {
        /// <summary>
        /// Public colours for the two confirmation states; RemoveAutoEntries in TimesheetResource
        /// compares against UNCONFIRMED_COLOR to find unconfirmed entries.
        /// </summary>
        public static Color UNCONFIRMED_COLOR = Color.LimeGreen;
        public static Color CONFIRMED_COLOR = Color.LightBlue;


        /// <summary>
        /// Color code of this appointment
        /// </summary>
        public Color ColorCode
        {
            get
            {
                // A missing timesheet counts as unconfirmed.
                Color c = (timesheetInfo != null && timesheetInfo.Confirmed) ? CONFIRMED_COLOR : UNCONFIRMED_COLOR;
                return c;
            }
        }

        private ITimesheetInfo timesheetInfo = null;

        public ITimesheetInfo Timesheet
        {
            get
            {
                return timesheetInfo;
            }
            set
            {
                timesheetInfo = value;
                // Stored dates are converted with ToLocalDt, so the appointment is shown in local
                // time.
                this.Start = DateTimeUtil.ToLocalDt(timesheetInfo.StartDate);
                this.End = DateTimeUtil.ToLocalDt(timesheetInfo.EndDate);
                this.BackColor = ColorCode;
                
            }
        }

        public TimesheetEntry(ITimesheetInfo timesheetInfo, int resource)
            : base(DateTimeUtil.ToLocalDt(timesheetInfo.StartDate), DateTimeUtil.ToLocalDt(timesheetInfo.EndDate),
                false, resource)
        {
            this.Timesheet = timesheetInfo;
            // Entries are drawn on their own and never linked to the following appointment.
            this.LinkWithNext = false;
        }

        /// <summary>
        /// Consumes the specified consumeInfo.
        /// </summary>
        /// <param name="consumeInfo">The consumeInfo.</param>
        public void Consume(ITimesheetInfo consumeInfo)
        {
            // Only widens: start 09:00–10:00 consuming 09:30–11:00 gives 09:00–11:00; a range
            // already inside changes nothing.
            if (consumeInfo.StartDate.Ticks < this.timesheetInfo.StartDate.Ticks)
            {
                this.timesheetInfo.StartDate = consumeInfo.StartDate;
            }
            if (consumeInfo.EndDate.Ticks > this.timesheetInfo.EndDate.Ticks)
            {
                this.timesheetInfo.EndDate = consumeInfo.EndDate;
            }

            // Reassigning the same timesheet reruns the setter, so the appointment's times and
            // colour reflect the widened range.
            this.Timesheet = timesheetInfo;
        }

        /// <summary>
        /// Consumes the specified timesheets.
        /// </summary>
        /// <param name="timesheets">The timesheets.</param>
        public void Consume(ITimesheetInfo[] timesheets)
        {
            foreach (ITimesheetInfo temp in timesheets)
            {
                Consume(temp);
            }
        }
    }

}
