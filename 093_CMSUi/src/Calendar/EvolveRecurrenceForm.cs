/*
 * Subclasses the DevExpress appointment recurrence dialog to expose its recurrence info and the
 * start and end times of its pattern.
 */
using System;
using DevExpress.XtraScheduler.UI;
using DevExpress.XtraScheduler;

namespace CMS.Ui.Calendar
{
    internal class EvolveRecurrenceForm : AppointmentRecurrenceForm
    {
        public EvolveRecurrenceForm(Appointment appointment, FirstDayOfWeek firstDayOfWeek)
            : base(appointment, FirstDayOfWeek.Sunday) 
        {
        }

        public IRecurrenceInfo GetRecurrenceInfo()
        {
            IRecurrenceInfo info = this.RecurrenceInfo;

            // The occurrence count is raised to at least 1, so 0 or a negative value becomes 1.
            // The change is made on the same info object that is returned.
            if (info.OccurrenceCount < 1)
            {
                info.OccurrenceCount = 1;
            }
            return this.RecurrenceInfo;
        }

        public DateTime GetStartTime()
        {
            return this.Pattern.Start;
        }

        public DateTime GetEndTime()
        {
            return this.Pattern.End;
        }
    }
}
