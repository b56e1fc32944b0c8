using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using System.ComponentModel;
using System.Data;

using Newtonsoft.Json;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    /// <summary>
    /// Wraps the audit result so each entry can be bound with its before and after states.
    /// </summary>
    public class UIWIPAuditReportData
    {
        private BindingList<UIWorkItemEntryAuditEntryDataRow> rows;

        public UIWIPAuditReportData(AuditEntryData data)
        {
			Report = data;
            // Rows follow the order of AuditEntries one to one, with no filtering or merging of
            // duplicates.
            rows = new BindingList<UIWorkItemEntryAuditEntryDataRow>();
			foreach (AuditEntryDataRow auditEntry in data.AuditEntries)
			{
                UIWorkItemEntryAuditEntryDataRow uiWorkItemEntryAudit = new UIWorkItemEntryAuditEntryDataRow(auditEntry);
                rows.Add(uiWorkItemEntryAudit);
            }
        }

        public AuditEntryData Report
        {
            get;
            private set;
        }

        public BindingList<UIWorkItemEntryAuditEntryDataRow> Rows
        {
            get { return this.rows; }
        }
    }

    public class UIWorkItemEntryAuditEntryDataRow
    {
        public AuditEntryDataRow DataRow
        {
            get;
            set;
        }
        
        public UIWorkItemEntryAuditEntryDataRow(AuditEntryDataRow dataRow)
        {
            DataRow = dataRow;

            // Both snapshots are parsed once here, so a malformed JSON string throws from the
            // constructor and stops the whole report build. A null JSON string is not parsed and
            // yields null, so BeforeData or AfterData can be null when a record has no snapshot on
            // one side.
            this.BeforeData = dataRow.BeforeData == null ? null : JsonConvert.DeserializeObject<WorkItemEntryAuditData>(dataRow.BeforeData);
            this.AfterData = dataRow.AfterData == null ? null : JsonConvert.DeserializeObject<WorkItemEntryAuditData>(dataRow.AfterData);
        }

        public WorkItemEntryAuditData BeforeData
        {
            get;
            set;
        }
        public WorkItemEntryAuditData AfterData
        {
            get;
            set;
        }
    }
}
