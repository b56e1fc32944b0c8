/*
 * Outcome of processing an item: a success flag and a message.
 */
using System;

namespace CMS.Business.Exchange
{
    public interface IExchangeProcessingResult
    {
        String Message { get; }

        bool Success { get; }
    }
}
