using System;

namespace BribeDor.Errors
{
	/// <summary>
	/// A failure while processing an image or a result.
	/// </summary>
	public class OCR_Exception : Exception
	{
		public OCR_Exception(string pMessage) : base(pMessage)
		{
		}
	}

	/// <summary>
	/// A failure while building the component or verifying its host.
	/// </summary>
	public class OCR_LoadException : Exception
	{
		public OCR_LoadException(string pMessage) : base(pMessage)
		{
		}
	}

	/// <summary>
	/// A failure of the registration helper.
	/// </summary>
	public class OCR_RegistrationException : Exception
	{
		public OCR_RegistrationException(string pMessage) : base(pMessage)
		{
		}
	}

	/// <summary>
	/// A failure while converting or reading a bitmap.
	/// </summary>
	public class OCR_BitmapException : Exception
	{
		public OCR_BitmapException(string pMessage) : base(pMessage)
		{
		}
	}
}
