/*
 * Extends an Exchange item identifier with message ID, subject, sender and recipient strings.
 */
using System;

namespace CMS.Business.Exchange
{
    public interface IExchangeEmailOid : IExchangeOid
    {
        String MessageId { get; set; }

        String Subject { get; set; }

        String From { get; set; }

        String To { get; set; }
    }
}
