/*
 * Maps types to IFormatProvider instances, with registration, removal by type and provider pair,
 * and lookup by type.
 */
using System;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    public interface IFormatProviderRegistry
    {
        void RegisterFormatProvider(Type typeToFormat, IFormatProvider provider);
        void UnregisterFormatProvider(Type typeToFormat, IFormatProvider provider);

        IFormatProvider GetFormatProvider(Type typeToFormat);
    }
}
