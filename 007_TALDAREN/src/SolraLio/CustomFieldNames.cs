/*
 * Shared string constants that name custom fields, each equal to its own constant name.
 */
namespace SolraLio
{
    public class CustomFieldNames
    {
        public const string EvolveRecurrenceId = "EvolveRecurrenceId";

        public const string AppointmentObject = "AppointmentObject";

        public const string TimeZoneId = "TimeZoneId";
    }
}
