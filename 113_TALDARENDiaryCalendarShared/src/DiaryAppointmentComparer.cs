namespace CMS.Diary.Calendar.Shared
{
    using System.Collections.Generic;

    /// <summary>
    /// Class that helpes sorting IDiaryAppointments on startdate, ascending order.
    /// </summary>
    public class DiaryAppointmentComparer : IComparer<IDiaryAppointment>
    {
        #region IComparer<IDiaryAppointment> Members

        /// <summary>
        /// Required method that sorts appointments based on StartDate. In ascending order.
        /// </summary>
        /// <param name="x">IDiaryAppointment to sort.</param>
        /// <param name="y">IDiaryAppointment to sort on.</param>
        /// <returns>-1, 0 or 1. Depending on if it should be above, below or kept in the same place.</returns>
        public int Compare(IDiaryAppointment x, IDiaryAppointment y)
        {
            // Nulls are allowed and sort before any appointment; two nulls compare equal.
            if (x == null && y == null)
            {
                return 0;
            }

            if(x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            // Only ticks are compared, not Kind. The setters store UTC, so ticks are comparable
            // for appointments of this class.
            if (x.StartDate.Ticks < y.StartDate.Ticks)
            {
                return -1;
            }

            if (x.StartDate.Ticks > y.StartDate.Ticks)
            {
                return 1;
            }

            // Equal start times give 0, so the order among appointments with the same start
            // depends on the sort used.
            return 0;
        }
        #endregion
    }
}
