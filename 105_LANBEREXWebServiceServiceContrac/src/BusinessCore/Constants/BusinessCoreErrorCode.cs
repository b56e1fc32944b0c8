namespace LANBEREX.WebService.ServiceContracts.BusinessCore.Constants
{
	using LANBEREX.Infrastructure.Interface;

	/// <summary>
	/// Each member has an explicit numeric code spaced by 100, so new codes can go between without
	/// renumbering. The second EnumInfo argument is a format string whose placeholders must match
	/// the arguments supplied.
	/// </summary>
	public enum BusinessCoreErrorCode
	{
		/// <summary>
		/// Generic error code for an error.
		/// </summary>
		[EnumInfo("GenericBusinessCoreException", "{0}")]
		GenericBusinessCoreException = 0,

		/// <summary>
		/// Error code for when the supplied matter number is already in use by another matter.
		/// </summary>
		[EnumInfo("MatterNumberAlreadyInUse", "Matter number already in use")]
		MatterNumberAlreadyInUse = 100,

		/// <summary>
		/// The error code which is returned when a user is already linked to another entity.
		/// </summary>
		[EnumInfo("User already linked to another entity", "User already linked to another entity '{0}'")]
		UserAlreadyLinkedToAnotherEntity = 200,

		/// <summary>
		/// Error code for when we try to delete a packet with Documents
		/// </summary>
		[EnumInfo("Cannot delete non-empty document packet", "Document packet {0} contains {1} documents, so it cannot be deleted yet.")]
		DeletingNonEmptyDocumentPacket = 300,

		/// <summary>
		/// Error code for when we try to create a duplicate number sequence
		/// </summary>
		[EnumInfo("Cannot create duplicate number sequence", "Cannot create duplicate number sequence with name '{0}'.")]
		DuplicateNumberSequenceName = 400,

		/// <summary>
		/// The error code which is returned when the user does not have permission to view the matter.
		/// </summary>
		[EnumInfo("Insufficient permission to view matter", "You do no have sufficient permission to view the matter. Please contact your office admin")]
		CannotViewMatterByPermission = 500,

		/// <summary>
		/// The error code which will be returned when trying to delete a system object.
		/// </summary>
		[EnumInfo("Cannot delete system object", "System {0} cannot be deleted. It is required for the correct functioning of the system.")]
		CannotDeleteSystemObject = 600,

		/// <summary>
		/// The error code which is returned when the user does not have permission to view the client.
		/// </summary>
		[EnumInfo("Insufficient permission to view client", "You do no have sufficient permission to view the client. Please contact your office admin")]
		CannotViewClientByPermission = 700,

		/// <summary>
		/// The error code for data asked for that no longer exists (107's matter approaching estimate
		/// notifications skip a matter so).
		/// </summary>
		[EnumInfo("DataNotFound", "{0} not found")]
		DATA_NOT_FOUND = 800,
	}
}
