using System;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.BusinessCore.Interface.Security
{
	/// <summary>
	/// Defines web portal document access rights.
	/// </summary>
	[Flags] 
	public enum WebPortalDocOperations
	{
		/// <summary>
		/// View access to a document.
		/// </summary>
		[EnumInfo("View")]
		View = 0x01,
	}
}
