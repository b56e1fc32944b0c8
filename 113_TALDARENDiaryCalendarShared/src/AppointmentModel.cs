namespace CMS.Diary.Calendar.Shared
{
    /// <summary>
    /// Class containing constants belonging to the DDMdlDiaryAppointment model.
    /// </summary>
    public class AppointmentModel
    {
        /// <summary>
        /// Constant containing the ID of the model.
        /// </summary>
        public const string ModelID = "oe.diaryappointment";
    }
}
