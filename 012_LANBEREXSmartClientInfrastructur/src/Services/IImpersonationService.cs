/*
 * Starts impersonation and returns a context that can be undone and that carries caller state.
 */
using System;

using Microsoft.Practices.CompositeUI.Services;


namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    /// <summary>
    /// Being IDisposable lets callers scope the context with a using block.
    /// </summary>
    public interface IImpersonationContext : IDisposable
    {
        object State { get; set; }

        void Undo();
    }

    public interface IImpersonationService
    {
        IAuthenticationService AuthenticationService { get; }

        IImpersonationContext Impersonate();
    }
}
