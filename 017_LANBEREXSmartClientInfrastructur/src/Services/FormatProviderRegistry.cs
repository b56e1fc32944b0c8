/*
 * Maps types to format providers under a lock; a lookup walks from the type up through its base
 * classes and returns the first provider found, or null.
 */
using System;
using System.Collections.Generic;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;

namespace LANBEREX.SmartClient.Infrastructure.Module.Services
{
    /// <summary>The format providers of the client's types: a type without its own takes its base type's.</summary>
    public class FormatProviderRegistry : IFormatProviderRegistry
    {
        private readonly Dictionary<Type, IFormatProvider> providers = new Dictionary<Type, IFormatProvider>();

        public void RegisterFormatProvider(Type typeToFormat, IFormatProvider provider)
        {
            lock (providers)
            {
                // Registering a type again replaces its provider.
                providers[typeToFormat] = provider;
            }
        }

        public void UnregisterFormatProvider(Type typeToFormat, IFormatProvider provider)
        {
            lock (providers)
            {
                IFormatProvider registered;
                // Removed only if the same provider is still registered, so an older owner cannot
                // remove a newer registration.
                if (providers.TryGetValue(typeToFormat, out registered) && registered == provider)
                {
                    providers.Remove(typeToFormat);
                }
            }
        }

        public IFormatProvider GetFormatProvider(Type typeToFormat)
        {
            lock (providers)
            {
                // For example, with a provider registered for Object only, any class type finds
                // it; interfaces have no base type, so only their own entry counts.
                for (Type type = typeToFormat; type != null; type = type.BaseType)
                {
                    IFormatProvider provider;
                    if (providers.TryGetValue(type, out provider))
                    {
                        return provider;
                    }
                }
                return null;
            }
        }
    }
}
