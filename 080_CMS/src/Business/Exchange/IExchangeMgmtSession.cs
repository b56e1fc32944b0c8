/*
 * A configurable Exchange session that can reconnect to a mailbox URI and clean up mailboxes.
 */
using CMS.Business.Configuration;
using System;

namespace CMS.Business.Exchange
{
    public interface IExchangeMgmtSession : IConfigurableSession
    {
        void Reconnect(String mailboxUri);

        void CleanupMailboxes();
    }
}
