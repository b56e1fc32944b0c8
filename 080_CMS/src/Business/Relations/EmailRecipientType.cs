using System;

namespace CMS.Business.Relations
{
	/// <summary>
	/// Enum of all email recipient types.
	/// </summary>
	public enum EmailRecipientType
	{
		/// <summary>
		/// Implicit values: Client 0, Contact 1, Other 2, SIGNER 3 (one asked to sign a document).
		/// </summary>
		Client,
		Contact,
		Other,
		SIGNER
	}
}
