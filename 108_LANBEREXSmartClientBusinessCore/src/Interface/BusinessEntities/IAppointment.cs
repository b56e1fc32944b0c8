/*
 * Describes a scheduled appointment as plain read-write properties. These cover its time span and
 * all-day flag, its descriptive text, numeric type, status and label codes, recurrence and
 * reminder data kept as strings, and one linked IResource.
 */
using System;

namespace LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities
{
    public interface IAppointment
    {
        Int32 AppointmentType { get; set; }
        DateTime StartDate { get; set; }

        DateTime EndDate { get; set; }

        Boolean AllDay { get; set; }

        String Subject { get; set; }

        String Location { get; set; }

        String Description { get; set; }

        Int32 Status { get; set; }

        Int64 Label { get; set; }

        String RecurrenceInfo { get; set; }

        String ReminderInfo { get; set; }

        IResource Resource { get; set; }
    }
}
