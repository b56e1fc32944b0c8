/*
 * Describes an Exchange mailbox that can connect, and can list, fetch, move and delete items by
 * URI. It exposes fixed URIs for the root, inbox, sent, deleted, tasks, contacts and calendar
 * folders. It also has a Cleanup operation, with a settable cleanup URI and an age in days.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.Exchange
{
    public interface IExchangeMailbox
    {
        String CleanupUri
        {
            get;
            set;
        }

        int CleanupOlderThanDays
        {
            get;
            set;
        }

        void Cleanup();

        bool Connect();

        List<IExchangeOid> GetOids(String uri);

        object Get(String uri);

        IExchangeOid GetOid(String uri);

        bool Move(String fromUri, String toUri);

        bool Delete(String uri);

        String RootUri { get; }

        String InboxUri { get; }

        String SentItemsUri { get; }

        String DeletedItemsUri { get; }

        String TasksUri { get; }

        String ContactsUri { get; }

        String CalendarUri { get; }
    }
}
