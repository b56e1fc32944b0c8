/*
 * Exposes a single Disposed event of type EventHandler for subscribers to attach to.
 */
using System;

namespace LANBEREX.Infrastructure.Domain
{
    public interface IDisposeObservable
    {
        event EventHandler Disposed;
    }
}
