namespace CMS.Ui.Scanning.TWAIN
{
	#region TWAIN and WIA enums
	/// <summary>
	/// This enumeration is for Capability types.
	/// </summary>
	internal enum TwCap : short
	{
		/// <summary>
		/// TWAIN capability codes; the values are defined by the TWAIN standard and have to stay
		/// unchanged.
		/// </summary>
		XferCount = 0x0001,
		ICompression = 0x0100,
		IPixelType = 0x0101,
		IUnits = 0x0102,
		IXferMech = 0x0103,
	}

	/// <summary>
	/// TWAIN condition codes; the values are fixed by the standard, and Success is 0.
	/// </summary>
	internal enum TwCC : short //returnCode - TWRC structure. Success is defined as 0
	{
		Success = 0x0,
		Bummer = 0x1, //generic failure
		LowMemory = 0x2,
		NoDS = 0x3, //no data source
		MaxConnections = 0x4, //DS cannot support another connection
		OperationError = 0x5,
		BadCap = 0x6, //unknown capability
		BadProtocol = 0x9, //unrecognized MSG DAT combination
		BadValue = 0xa, //data parameter out of range
		SeqError = 0xb, //DG DAT MSG out of expected sequence

		BadDest = 0xc, //unknown destination application. when (DSM must fail on DAT_IDENTITY & MSG_USERSELECT)
		CapUnsupported = 0xd, //Capability not supported by source
		CapBadOperation = 0xe, //Operation not supported on capability
		CapSeqError = 0xf, //Capability has dependancy on other capability

		Denied = 0x10, //File System Operation Denied
		FileExists = 0x11, //Target file already exists
		FileNotFound = 0x12, //Target file not found
		NotEmpty = 0x13, //Folder is not empty
		PaperJam = 0x14, //The device indicated a paper jam
		PaperDoubleFeed = 0x15, //Scanner perceived a double-feed
		FileWriteError = 0x16, //Error writing the file (meant for things like disk full conditions)
		CheckDeviceOnline = 0x17, //Device went offline prior to or during this operation
	}
	#endregion
}
