/*
 * Temporarily replaces Thread.CurrentPrincipal with a target principal and puts the earlier one
 * back on Dispose. Impersonate re-reads the current principal before switching, so Dispose
 * restores whatever was in place at that moment. Dispose acts only once, and if Impersonate was
 * never called it simply reassigns the principal captured at construction.
 */
using System;
using System.Security.Principal;
using System.Threading;

namespace LANBEREX.Infrastructure.Security
{
    public sealed class ImpersonationContext : IDisposable
    {
        private bool disposed;
        private bool isImpersonating;
        private IPrincipal existingPrincipal;
        private IPrincipal targetPrincipal;

        public ImpersonationContext( IPrincipal target )
        {
            targetPrincipal = target;
            existingPrincipal = Thread.CurrentPrincipal;
        }

        public void Impersonate( )
        {
            existingPrincipal = Thread.CurrentPrincipal;
            isImpersonating = true;
            Thread.CurrentPrincipal = targetPrincipal;
        }

        public IPrincipal Original
        {
            get { return existingPrincipal; }
        }

        ~ImpersonationContext( )
        {
            Dispose( );
            GC.SuppressFinalize( this );
        }

        public void Dispose( )
        {
            if (!disposed)
            {
                disposed = true;
                targetPrincipal = null;
                Thread.CurrentPrincipal = existingPrincipal;
            }
        }

    }
}
