using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Domain.Constants.BusinessCore {
    /// <summary>
    /// Defines the type of calendar event currently recorded
    /// </summary>
    public enum EventTypes {
		/// <summary>
		/// Numbering starts at one, so zero is never a defined event type.
		/// </summary>
		[EnumInfo("AccountingEvent")] AccountingEvent = 1,
		[EnumInfo("Reminder")]	ReminderEvent = 2,
		[EnumInfo("BroadcastEvent")] BroadcastEvent = 3,
		/// <summary>
		/// The events the client's event pump passes on as its topics: a background job has
		/// finished, a message was sent to the user.
		/// </summary>
		[EnumInfo("JobCompleted")] JobCompleted = 4,
		[EnumInfo("UserMessage")] UserMessage = 5
	}
}
