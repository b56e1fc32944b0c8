/*
 * The plugin for one log: its IOELog, its entries listed whole or paged by from and to, create,
 * update and text search, and the role names it supports.
 */
using System;
using CMS.Business;
using System.Collections.Generic;
using CMS.Business.User;

namespace CMS.Logging.DB
{
    public interface IDBLoggingPlugin
    {
        IOELog OeLog { get; }
        List<IOELogMessage> GetLogsEntries();
        IPagedCollection<IOELogMessage> GetLogsEntries(int from, int to);
        IOELogMessage Create(IOELogMessage message);
        IOELogMessage Update(IOELogMessage message);
        IPagedCollection<IOELogMessage> SearchLogMessages(int from, int to, String searchText);
        List<string> SupportedRoles { get; }
    }
}
