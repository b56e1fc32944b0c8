/*
 * Kinds of diary entry; Diary is an alias that shares Appointment's value.
 */
using System;

namespace CMS.Business.Diary
{
    [Serializable]
    public enum DiaryEntryType
    {
        Appointment,

		Reminder,

        Contact,

        Diary = Appointment
    }
}
