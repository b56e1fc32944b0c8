using LANBEREX.Infrastructure.Interface;

namespace SelbeRa.BusinessCore.Interface.Constants
	{
	/// <summary>
	/// Constants of the possible Document statuses
	/// </summary>
	public enum PaperDocumentStatus
	{
		/// <summary>
		/// The stored values are these numbers. Reordering the members would change the meaning of
		/// existing data.
		/// </summary>
		[EnumInfo("Checked In")]
		CheckedIn = 0,
		[EnumInfo("Checked Out")]
		CheckedOut = 1,
		[EnumInfo("Dispatched")]
		Dispatched = 2,
		[EnumInfo("New")]
		New = 3,
		[EnumInfo("Archived")]
		Archived = 4,
	}
}
