using System;
using System.Linq;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// A way to search for cheque requisitions.
    /// </summary>
    public class ChequeRequisitionSearchCriteria : SearchCriteria
    {
        /// <summary>
        /// Gets or sets the matter ID.
        /// </summary>
        /// <value>
        /// The matter ID.
        /// </value>
        public long? MatterID { get; set; }
        
        /// <summary>
        /// Gets or sets the journal ID.
        /// </summary>
        /// <value>
        /// The journal ID.
        /// </value>
        public long? JournalID { get; set; }

        /// <summary>
        /// Gets or sets the account id.
        /// </summary>
        /// <value>
        /// The account ID.
        /// </value>
		public long? AccountID { get; set; }

        /// <summary>
        /// Gets or sets the min approved date.
        /// </summary>
        /// <value>
        /// The approved on min date.
        /// </value>
        public DateTime? ApprovedMinDate { get; set; }

        /// <summary>
        /// Gets or sets the max approved date.
        /// </summary>
        /// <value>
        /// The approved on max date.
        /// </value>
        public DateTime? ApprovedMaxDate { get; set; }

        /// <summary>
        /// Gets or sets the min issued date.
        /// </summary>
        /// <value>
        /// The issued on min date.
        /// </value>
        public DateTime? IssuedMinDate { get; set; }

        /// <summary>
        /// Gets or sets the max issued date.
        /// </summary>
        /// <value>
        /// The issued on max date.
        /// </value>
        public DateTime? IssuedMaxDate { get; set; }

        /// <summary>
        /// Gets or sets the min requested date.
        /// </summary>
        /// <value>
        /// The requested on min date.
        /// </value>
        public DateTime? RequestedMinDate { get; set; }

        /// <summary>
        /// Gets or sets the max requested date.
        /// </summary>
        /// <value>
        /// The requested on max date.
        /// </value>
        public DateTime? RequestedMaxDate { get; set; }

        /// <summary>
        /// Gets or sets the required on (max) date.
        /// </summary>
        /// <value>
        /// The required on (max) date.
        /// </value>
        public DateTime? RequiredBefore { get; set; }
		 
        /// <summary>
        /// Gets or sets the requisition statuses.
        /// </summary>
        /// <value>
        /// The requisition statuses.
        /// </value>
        public ChequeRequisitionStatus[] RequisitionStatuses { get; set; }

        /// <summary>
        /// Gets or sets the requester employee ID.
        /// </summary>  
        public long? RequesterEmployeeID { get; set; }
		
        /// <summary>
        /// Gets or sets the approver employee ID.
        /// </summary>
        /// <value>
        /// The approver employee ID.
        /// </value> 
		public long? ApproverEmployeeID { get; set; }

        /// <summary>
        /// Gets or sets the issuer employee ID.
        /// </summary>
        /// <value>
        /// The issuer employee ID.
        /// </value> 
		public long? IssuerEmployeeID { get; set; } 
		
        /// <summary>
        /// Gets or sets the criteria pending action by for Search Criteria form.
        /// </summary>
        public long? PendingActionByID { get; set; }
		
       /// <summary>
        /// Gets or sets the requested by id (LoggedIn Employee ID)
        /// </summary>
        /// <value>
        /// The requested by id.
        /// </value> 
        public long? RequestedByID { get; set; }

        /// <summary>
        /// Builds the service criteria from these search criteria.
        /// </summary>
        /// <returns>The service criteria.</returns>
        public ChequeRequisitionCriteria GetServiceCriteria()
        {
            // Only the filters the search service supports are copied here, so a property on this
            // class has no effect on the search unless it is assigned in this initializer. Null
            // values pass through unchanged, leaving that filter unset in the service criteria.
            // The service's RequesterEmployeeID is filled from RequestedByID, not from this
            // class's RequesterEmployeeID, so setting RequesterEmployeeID here changes nothing in
            // the query. RequiredBefore becomes RequiredOnMaxDate, an upper bound on the
            // required-on date. The RequisitionStatuses array is assigned by reference rather than
            // copied, so changing its elements after this call also changes the returned criteria.
            ChequeRequisitionCriteria criteria = new ChequeRequisitionCriteria()
            {
                MatterID = MatterID,
                AccountID = AccountID,
                RequestedMinDate = RequestedMinDate,
                RequestedMaxDate = RequestedMaxDate,
                RequiredOnMaxDate = RequiredBefore,
                RequisitionStatuses = RequisitionStatuses,
                PendingActionByID = PendingActionByID,
                RequesterEmployeeID=RequestedByID
            };
            // A new criteria object is built on every call, so later changes to these search
            // criteria do not reach one already returned. The statuses array is the exception,
            // because it is shared.
            return criteria;
        } 
    }
}
