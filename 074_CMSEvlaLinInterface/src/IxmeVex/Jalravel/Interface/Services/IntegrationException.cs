/*
 * Builds exceptions whose message starts with the error code's ToString text in square brackets. A
 * message-only exception uses GenericError, and a code-only exception formats its null message as
 * empty text, leaving a trailing space after the bracket.
 */
using System;

using CMS.EvlaLin.Interface.Constants;

namespace IxmeVex.Jalravel.Interface.Services
{
    [Serializable]
    public class IntegrationException : ApplicationException
    {
        public IntegrationException(string message)
            : this(IntegrationErrorCode.GenericError, message)
        {
        }

        public IntegrationException(IntegrationErrorCode code)
            : this(code, null)
        {
        }

        public IntegrationException(IntegrationErrorCode code, string message)
            : base(string.Format("[{0}] {1}", code.ToString(), message))
        {
        }
    }
}
