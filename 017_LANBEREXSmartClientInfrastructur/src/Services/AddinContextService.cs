/*
 * Holds one BDPrincipal per service instance: SetPrincipal replaces it, and GetPrincipal returns
 * it, which is null until the first SetPrincipal call.
 */
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Infrastructure.Module.Services
{
    internal class AddinContextService : IAddinContextService
    {
        BDPrincipal principal;

        public BDPrincipal GetPrincipal()
        {
            return principal;
        }

        public void SetPrincipal(BDPrincipal principal)
        {
            this.principal = principal;
        }
    }
}
