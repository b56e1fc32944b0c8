namespace LANBEREX.WebService.ServiceContracts.Constants
{
	/// <summary>
	/// Members have implicit values, so None is 0 and is the default of an unset result. Only Retry
	/// leaves the caller free to ask for another code; Expired, Failed and Error all end the
	/// attempt.
	/// </summary>
	public enum MFACodeVerificationResult
	{
		/// <summary>
		/// Indicates that the verification hasn't been attempted.
		/// </summary>
		None,
		/// <summary>
		/// Indicates that the verification has succeeded.
		/// </summary>
		Verified,
		/// <summary>
		/// Indicates that the verification has failed, but there are remaining retries.
		/// </summary>
		Retry,
		/// <summary>
		/// Indicates that the code has expired.
		/// </summary>
		Expired,
		/// <summary>
		/// Indicates that the verification has failed without any retries remaining.
		/// </summary>
		Failed,
		/// <summary>
		/// Indicates that the verification failed during attempt due to some errors.
		/// Example: during connecting to the security web services to verify the token.
		/// </summary>
		Error
	}
}
