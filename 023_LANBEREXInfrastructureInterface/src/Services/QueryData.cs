/*
 * Data contracts for service discovery queries, file transfer and per-operation call monitoring.
 * ServiceQuery names a wanted service together with the querier's endpoint. RemoteFileInfo carries
 * a file's name, location, bytes, timestamp, object type and EvlaLinID, while TransferRequest
 * names only a location and timestamp. ServiceCallReportData lists OperationSummary entries with
 * averages, rates, totals, recent callers and the last call and exception.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Constants;

namespace LANBEREX.Infrastructure.Interface.Services
{
    #region Service Disvovery

    [DataContract]
    public class ServiceQuery
    {
        [DataMember]
        public string ServiceName { get; set; }

        [DataMember]
        public EndPointInfo QuerierEndpoint { get; set; }
    }
    #endregion

    #region File Transfer

    /// <summary>
    /// IDisposable lets callers wrap it in a using block; because Dispose releases nothing, Data
    /// and the other members stay readable after disposal.
    /// </summary>
    [DataContract]
    public class RemoteFileInfo : IDisposable
    {
        [DataMember]
		public string FileName { get; set; }

        [DataMember]
		public System.Uri Location { get; set; }

        [DataMember]
		public byte[] Data { get; set; }

        [DataMember]
        public byte[] Timestamp { get; set; }

        [DataMember]
        public string ObjectType { get; set; }

        [DataMember]
        public long? EvlaLinID { get; set; }

        [DataMember]
        public bool MarksAsAccountingAttachment { get; set; }

        public void Dispose()
        {
            // No unmanaged resources to dispose, 
            // Nothing will happen here but we want to make sure the operation completes successfully
        }
    }

    [DataContract]
    public class TransferRequest
    {
        [DataMember]
		public System.Uri Location { get; set; }

        [DataMember]		
		public byte[] Timestamp { get; set; }
    }
    #endregion

    #region Monitoring Data

    /// <summary>
    /// Both monitoring contracts sit in the V329 namespace. That namespace is part of their
    /// serialized names, so both sides of a call must use the same value.
    /// </summary>
    [DataContract(Namespace = NamespaceUri.V329)]
    public class ServiceCallReportData
    {
        [DataMember]
        public IList<OperationSummary> Operations { get; set; }
    }

    [DataContract(Namespace = NamespaceUri.V329)]
    public class OperationSummary
    {
        [DataMember]
        public string OperationName { get; set; }

        [DataMember]
        public int AverageDurationLastMin { get; set; }

        [DataMember]
        public int AverageDuration { get; set; }

        [DataMember]
        public int RequestsPerMin { get; set; }

        [DataMember]
        public string RecentCallers { get; set; }

        [DataMember]
        public string RecentThrownCallers { get; set; }

        [DataMember]
        public int ExceptionsPerMin { get; set; }

        /// <summary>
        /// Running totals are long while per-minute counts are int, which gives the totals more
        /// range.
        /// </summary>
        [DataMember]
        public long TotalRequests { get; set; }

        [DataMember]
        public long TotalExceptionCount { get; set; }

        [DataMember]
        public DateTime? LastCalledOn { get; set; }

        [DataMember]
        public string LastException { get; set; }
    }
    #endregion
}
