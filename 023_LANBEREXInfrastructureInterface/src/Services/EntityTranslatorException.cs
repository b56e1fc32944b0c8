/*
 * A serializable exception type with the standard constructor set: empty, message, message plus
 * inner exception, and the protected constructor that rebuilds it from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Interface.Services
{
    [Serializable]
    public class EntityTranslatorException : Exception
    {
        public EntityTranslatorException()
        {
        }

        public EntityTranslatorException(string message) : base(message)
        {
        }

        public EntityTranslatorException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected EntityTranslatorException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
