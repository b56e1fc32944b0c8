namespace CMS.Business.Undertaking.Shared
{

	/// <summary>
	/// Enum for the status of the undertaking
	/// </summary>
	public enum UndertakingStatus
	{
		/// <summary>
		/// The Description text must match the stored status text that FilterOnStatus filters on.
		/// </summary>
		[System.ComponentModel.Description("Complied With")]
		CompliedWith,
		[System.ComponentModel.Description("Outstanding")]
		OutStanding
	};


	/// <summary>
	/// Enum for the given/received status of the undertaking
	/// </summary>
	public enum UndertakingGivenRecievedStatus
	{
		[System.ComponentModel.Description("Given")]
		Given,
		[System.ComponentModel.Description("Received")]
		Received,
	};
}
