namespace LANBEREX.WebService.ServiceContracts.Infrastructure
{
  using System.ServiceModel;

	using LANBEREX.Infrastructure.Domain;
	using LANBEREX.Infrastructure.Interface;
	using LANBEREX.Infrastructure.Security;

	using LANBEREX.WebService.ServiceContracts.Constants;
	using LANBEREX.WebService.ServiceContracts.DataTypes;
	using LANBEREX.WebService.ServiceContracts.Exceptions;
	using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;

	/// <summary>
	/// Namespace carries the 3.2.9 version, and IAuthenticationService1 exposes the 3.2.0 namespace
	/// under the same Name, so both contracts can be hosted side by side. Changing either namespace
	/// breaks clients generated against it.
	/// </summary>
	[ServiceContract(Name = "IAuthenticationService",
		Namespace = "http://schemas.ixmevex.example/services/3.2.9/")]
	public interface IAuthenticationService
	{
		/// <summary>
		/// Authenticates a user with a username and password. The username and hashed password are stored directly in the database.
		/// Id an empty security principal is returned if the user is unable to authenticate.
		/// </summary>
		[OperationContract]
		[DataContractSerializerBehavior]
		[FaultContract(typeof(ProfileServiceFault))]
		[FaultContract(typeof(AuthenticationFault))]
		SecurityPrincipalAggregate Authenticate(string userName, string password);

		/// <summary>
		/// Token-based sign-in alongside password and Windows sign-in; it declares the same faults
		/// as Authenticate.
		/// </summary>
		[OperationContract]
		[DataContractSerializerBehavior]
		[FaultContract(typeof(ProfileServiceFault))]
		[FaultContract(typeof(AuthenticationFault))]
		SecurityPrincipalAggregate AuthenticateByJWTToken(string JWTToken, string userType, string AppClientId);

		/// <summary>
		/// Authenticates a user with the operating system.  Uses the current user that the calling process is running as.
		/// </summary>
		[OperationContract]
		[DataContractSerializerBehavior]
		[FaultContract(typeof(ProfileServiceFault))]
		[FaultContract(typeof(AuthenticationFault))]
		SecurityPrincipalAggregate AuthenticateSspi();

		/// <summary>
		/// Sends the MFA code to the user via email.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(MissingDataFault))]
		[FaultContract(typeof(ProfileServiceFault))]
		bool SendMFACodeViaEmail(UserAggregate userAggregate);

		/// <summary>
		/// Verifies the code using MFA engine.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(MissingDataFault))]
		[FaultContract(typeof(ProfileServiceFault))]
		MFACodeVerificationResult VerifyMFACode(UserAggregate userAggregate, string code);

		/// <summary>
		/// Gets whether or not Global Multi Factor Authorisation is turned on.
		/// </summary>
		/// <seealso cref="SettingKeys.UsingGlobalMultiFactorAuth"/>
		[OperationContract]
		[FaultContract(typeof(MissingDataFault))]
		[FaultContract(typeof(ProfileServiceFault))]
		bool UsingGlobalMFA();

		/// <summary>
		/// Gets whether the current user can use MFA. 
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(MissingDataFault))]
		[FaultContract(typeof(ProfileServiceFault))]
		bool CanUseMFA(User user);

		/// <summary>
		/// Gets the email for the purpose of MFA.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(MissingDataFault))]
		[FaultContract(typeof(ProfileServiceFault))]
		string GetMFAEmail(User user);

		/// <summary>
		/// Returns the Auth0 settings; the caller needs them before it can obtain the token passed
		/// to AuthenticateByJWTToken.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(MissingDataFault))]
		[FaultContract(typeof(ProfileServiceFault))]
		Auth0Config GetAuth0Config();
	}
}
