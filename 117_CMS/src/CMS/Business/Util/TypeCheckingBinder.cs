/*
 * Serialization binder that passes each assembly and type name to TypeFilters.BindToType to choose
 * the type.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.Serialization;

namespace CMS.Business.Util
{
    public sealed class TypeCheckingBinder : SerializationBinder
    {
        public override System.Type BindToType(string assemblyName, string typeName) => TypeFilters.BindToType(assemblyName, typeName);
    }
}
