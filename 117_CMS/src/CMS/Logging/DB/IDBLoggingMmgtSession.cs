/*
 * Server-side access to database logs chosen by log name. It lists the known logs, creates or
 * updates a message in a named log, and reads or searches entries, passing an IUserInfo along with
 * each read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CMS.Business;
using CMS.Business.Process;
using CMS.Business.User;

namespace CMS.Logging.DB
{
    public interface IDBLoggingMmgtSession:ICoreComponent
    {
        ReadOnlyCollection<IOELog> GetLogs();
        IOELogMessage Create(IOELogMessage message, String logName);
        IOELogMessage Update(IOELogMessage message, String logName);
        List<IOELogMessage> GetLogsEntries(String logName, IUserInfo userInfo);
        /// <summary>
        /// The paged overloads take from and to indexes and return an IPagedCollection.
        /// </summary>
        IPagedCollection<IOELogMessage> GetLogsEntries(String logName, int from, int to, IUserInfo userInfo);
        IPagedCollection<IOELogMessage> SearchLogMessages(string logName, int from, int to, String searchText, IUserInfo userInfo);
    }
}
