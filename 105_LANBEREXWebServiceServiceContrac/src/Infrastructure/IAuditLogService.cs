namespace LANBEREX.WebService.ServiceContracts.Infrastructure {
  using System;
  using System.Collections.Generic;
  using System.ServiceModel;

  using LANBEREX.Infrastructure.Security;

  using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;

  /// <summary>
  /// Manages data for the Audit Log.  Includes methods to add entries, and find entries.
  /// </summary>
  [ServiceContract(SessionMode = SessionMode.Allowed)]
  public interface IAuditLogService {
    /// <summary>
    /// Logs a new event to the audit log.  beforeData and afterData are serialized to XML if they have been supplied, and then persisted along
    /// with other event details.  Security is handled on the basis of the eventName.
    /// </summary>
    [OperationContract]
    Guid LogEvent(string eventName, string operation, string statusCode, string beforeData, string afterData, long userId,
                               string origin, long? sourceId = null);

    /// <summary>
    /// Batch form of LogEvent; expect one Guid back for each entry.
    /// </summary>
    [OperationContract]
    Guid[] LogEvents(IList<AuditEntryDataRow> entries);

    /// <summary>
    /// Returns audit entries for a given client matter id.  If matterId is null then it retrieves for the
    /// whole firm.  If userId is not null, it returns those entries for that user also.  If eventName is specified
    /// then it is added as a filter.  This method also removes any entries that the current user doesn't have security
    /// clearance for. 
    /// </summary>
    [OperationContract]
    AuditEntryData FindEntries(AuditEntryCriteria criteria);
  }
}
