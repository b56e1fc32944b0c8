using System;

namespace LANBEREX.Infrastructure.Library.Attributes
{
    /// <summary>
    /// Marks a service operation whose result a client may keep and reuse while offline.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = true)]
    public sealed class OfflineCacheableAttribute : Attribute
    {
    }
}
