/*
 * Exception that carries only a message and is marked serializable.
 */
using System;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    [Serializable]
    public class WizardException : Exception
    {
        public WizardException(string message)
            : base(message)
        {
        }
    }
}
