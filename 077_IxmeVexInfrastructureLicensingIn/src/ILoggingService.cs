using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace IxmeVex.Infrastructure.Licensing.Interface
{
    /// <summary>
    /// This service allows the posting of logs to the licensing server via HTTP.
    /// </summary>
    [ServiceContract]
    public interface ILoggingService
    {

        /// <summary>
        /// Post a log entry to the log.
        /// </summary>
        /// <param name="siteId">site id</param>
        /// <param name="status">the status log entry</param>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "/{siteId}")]
        void PostEntry(string siteId, IList<LogEventData> status);

        /// <summary>
        /// Finds log entries.
        /// </summary>
        /// <param name="siteId">site id</param>
        /// <param name="appName">application name</param>
        /// <param name="pageSize">page size</param>
        /// <param name="pageIndex">page index</param>
        [OperationContract]
        [WebInvoke(Method = "GET", 
            RequestFormat = WebMessageFormat.Json, 
            ResponseFormat = WebMessageFormat.Json, 
            UriTemplate="/{siteId}?appName={appName}&pageSize={pageSize}&pageIndex={pageIndex}")]
        LogEventResult FindEntries(string siteId, string appName, int pageSize, int pageIndex);
    }

}
