/*
 * Abstract base whose subclasses supply, through GetReaders, the available bank transaction
 * readers.
 */
using LANBEREX.Accounting.Interface.Services;
using System.Collections.Generic;

namespace LANBEREX.Accounting.Library.Services
{
    public abstract class BankTransactionReaderServiceBase
    {
        public abstract IList<IBankTransactionReader> GetReaders();
    }
}
