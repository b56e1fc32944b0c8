namespace CMS.Diary.Calendar.Shared
{
    using CMS.Business.DataDriven;
    using CMS.Business.Security.Shared;

    /// <summary>
    /// Wrapper for a <see cref="IDDInfoDescriptor"/>, with <see cref="IDiaryUserCalendar#Color"/> added.
    /// This is the <see cref="IDiaryUserCalendar"/> information portion, whereas the wrapped information is the <see cref="IDDInfoDescriptor"/>.
    /// </summary>
    [System.Serializable]
    public class DiaryCalendarInfoDescriptor : ADDInfoDescriptor, IDiaryCalendarInfoDescriptor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiaryCalendarInfoDescriptor"/> class.
        /// </summary>
        /// <param name="modelId">
        /// The model id.
        /// </param>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="color">
        /// The color.
        /// </param>
        public DiaryCalendarInfoDescriptor(string modelId, int id, string name, int color)
            : base(modelId, id, name, null)
        {
            // Null is passed as the access list, so the descriptor carries no access control of
            // its own.
            Color = color;
        }

        /// <summary>
        /// Gets or sets Color.
        /// </summary>
        public int Color { get; set; }

        /// <summary>
        /// Returns the name of the diary calendar.
        /// </summary>
        /// <returns>
        /// The name of the DiaryCalendar.
        /// </returns>
        public override string ToString()
        {
            // The display text is the name alone, with no colour.
            return Name;
        }
    }
}
