/*
 * Extends the CAB authentication service with login by credentials or SSPI, re-authentication that
 * returns a bool, the current principal, and logout.
 */
using System.Security.Principal;
using Microsoft.Practices.CompositeUI.Services;


namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    public interface ISmartClientAuthenticationService : IAuthenticationService
    {
        void Authenticate(string userName, string password, bool useSspi);

        bool ReAuthenticate();

        IPrincipal Principal { get; }

        void Logout();
    }
}
