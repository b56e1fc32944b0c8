/*
 * Per-user accounting preferences kept as a data contract: auto-save and finalising switches,
 * notification switches, six row styles, a timer flag, a requisition type and named search
 * criteria. The KnownType attributes let the serializer read and write InvoiceSearchCriteria and
 * ApprovalSearchCriteria objects stored as values in the SearchCriteria dictionary.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Configurations
{
    [DataContract]
    [KnownType(typeof(InvoiceSearchCriteria)), KnownType(typeof(ApprovalSearchCriteria))]
    public class AccountingUserConfig
    {
        /// <summary>
        /// DataContractSerializer does not run this constructor when it deserializes, so the true
        /// default applies only to instances created with new. A stored config that lacks the
        /// member reads back as false.
        /// </summary>
        public AccountingUserConfig()
        {
            DisableBudgetThresholdNotifications = true;
        }

        [DataMember]
        public int? WorkItemEntriesAutoSaveInterval { get; set; }

        [DataMember]
        public bool AutoFinaliseEntries { get; set; }

        [DataMember]
        public bool NewItemRowAtBottom { get; set; }

        [DataMember]
        public bool DisableAllRequisitionNotifications { get; set; }

        [DataMember]
        public bool DisableRequisitionNotificationsForApproval { get; set; }

        [DataMember]
        public bool DisableBudgetThresholdNotifications { get; set; }

        [DataMember]
        public bool DisableAlternatingColourRows { get; set; }

        [DataMember]
        public RowStyleSet NormalRowStyle { get; set; }

        [DataMember]
        public RowStyleSet FinalisedRowStyle { get; set; }

        [DataMember]
        public RowStyleSet ModifiedRowStyle { get; set; }

        [DataMember]
        public RowStyleSet BilledRowStyle { get; set; }

        [DataMember]
        public RowStyleSet TimedRowStyle { get; set; }

        [DataMember]
        public RowStyleSet ErrorRowStyle { get; set; }

        [DataMember]
        public bool AutoStartTimer { get; set; }

        [DataMember]
        public short RequisitionType { get; set; }

        [DataMember]
        public Dictionary<string, SearchCriteria> SearchCriteria { get; set; }
    }
}
