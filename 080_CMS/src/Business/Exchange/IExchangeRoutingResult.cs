/*
 * Outcome of routing an item: a success flag, a message, and the descriptor of the routed item.
 */
using CMS.Business.DataDriven;
using System;

namespace CMS.Business.Exchange
{
    public interface IExchangeRoutingResult
    {
        String Message { get; }

        bool Success { get; }

        IDDInfoDescriptor RoutedOid { get; }
    }
}
