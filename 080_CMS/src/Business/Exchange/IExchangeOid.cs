/*
 * Identifies an Exchange item by a settable URI string.
 */
using System;

namespace CMS.Business.Exchange
{
    public interface IExchangeOid
    {
        String Uri { get; set; }
    }
}
