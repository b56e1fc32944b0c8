/*
 * Serializable ApplicationException subtype whose only constructor takes the message.
 */
using System;

namespace LANBEREX.SmartClient.Accounting.Exceptions
{
    [Serializable]
    public class AccountingException : ApplicationException
    {
        public AccountingException(string message) : base(message)
        {
        }
    }
}
