namespace LANBEREX.WebService.ServiceContracts.Infrastructure
{
  using System.ServiceModel;

  using LANBEREX.WebService.ServiceContracts.DataTypes;
  using LANBEREX.WebService.ServiceContracts.Exceptions;
  using LANBEREX.Infrastructure.Security;

  /// <summary>
  /// Provides the public core services for bd-
  /// </summary>
  [ServiceContract(Name = "IAuthenticationService",
        Namespace = "http://schemas.ixmevex.example/services/3.2.0/")]
  public interface IAuthenticationService1
  {
    /// <summary>
    /// Authenticates a user with a username and password. The username and hashed password are stored directly in the database.
    /// Id an empty security principal is returned if the user is unable to authenticate.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(ProfileServiceFault))]
    [FaultContract(typeof(AuthenticationFault))]
    SecurityPrincipalAggregate Authenticate(string userName, string password);

    /// <summary>
    /// Authenticates a user with the operating system.  Uses the current user that the calling process is running as.
    /// </summary>
    [OperationContract]
    [FaultContract(typeof(ProfileServiceFault))]
    [FaultContract(typeof(AuthenticationFault))]
    SecurityPrincipalAggregate AuthenticateSspi();
  }
}
