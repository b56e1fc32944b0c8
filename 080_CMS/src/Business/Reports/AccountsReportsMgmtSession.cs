/*
 * Reads case reporting data directly from SQL, building one query across every data-driven case
 * model that carries the needed attributes. Both report methods walk the cached models and keep
 * case models whose attribute names match fixed labels, ignoring case. Each kept model's table is
 * joined to cases, with UNION between models. Rows are keyed by case reference, and the first row
 * per reference is kept. The billing report also turns the responsible partner's user ID into a
 * display name using the active users. Any exception is logged and an empty dictionary returned.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.User;
using System.Data.SqlClient;

namespace CMS.Business.Reports
{
    public class AccountsReportsMgmtSession : AMgmtSession
    {
        #region Public types

        /// <summary>
        /// A read-only row of the billing report, set once through the constructor. ExpectedEndDate
        /// holds the raw decimal from the expectedenddate column, whereas CreatedDate is converted
        /// to a DateTime.
        /// </summary>
        [Serializable]
        public class EVLAFENMatterBillingReportAccountDetails
        {
            #region Properties

            public string ClientName { get; private set; }
            public string MatterResponsibleParter { get; private set; }
            public decimal ExpectedEndDate { get; private set; }
            public string ActivityStatus { get; private set; }
            public string FeeStructureStatus { get; private set; }
            public decimal EstimatedFee { get; private set; }
            public string ClientSource { get; private set; }
            public DateTime CreatedDate { get; private set; }

            #endregion Properties

            #region Lifetime

            /// <summary>
            /// The parameter order differs from the property order: responsible partner comes first
            /// and client name last, so callers must pass arguments in this order.
            /// </summary>
            public EVLAFENMatterBillingReportAccountDetails(string respPartner, decimal expectedEndDate, string activityStatus,
                string feeStructureStatus, decimal estimatedFee, string clientSource, DateTime createdDate, string clientName)
            {
                this.MatterResponsibleParter = respPartner;
                this.ExpectedEndDate = expectedEndDate;
                this.ActivityStatus = activityStatus;
                this.FeeStructureStatus = feeStructureStatus;
                this.EstimatedFee = estimatedFee;
                this.ClientSource = clientSource;
                this.CreatedDate = createdDate;
                this.ClientName = clientName;
            }

            #endregion Lifetime
        }

        #endregion Public types

        #region Public methods

        /// <summary>
        /// Returns billing details keyed by case reference. Active users are fetched first so
        /// partner IDs can be turned into names without a query per row. ToDictionary throws if two
        /// users share an ID, which ends in the empty result from the catch block.
        /// </summary>
        public Dictionary<string, EVLAFENMatterBillingReportAccountDetails> GetEVLAFENBillingReportDetails()
        {
            try
            { 
                // Get all active users.
                ArrayList usersList = IteratorUtil.GetAllAndRelease(UserMgmtSingleton.Session.GetAllActiveUsers());

                // Create dictionary so we can relate user IDs to user display names.
                Dictionary<int, IUserInfo> userIdsDict = usersList.Cast<IUserInfo>().ToDictionary(x => (x).ID);

                // Hold results in a dictionary with key = case reference.
                Dictionary<string, EVLAFENMatterBillingReportAccountDetails> caseDetails = new Dictionary<string, EVLAFENMatterBillingReportAccountDetails>();

                // Build the SQL to programatically query relevant case types for the reporting data.
                StringBuilder builder = new StringBuilder();
                // Tracks whether a SELECT has been written yet, so UNION goes only between SELECTs
                // and never before the first one.
                bool firstDDModel = true;
                foreach (IDataDrivenModel ddModel in DDMdlCache.Instance.GetModels(true).Values)
                {
                    if (!(ddModel is IDataDrivenCaseModel))
                        continue;
                    IDataDrivenAttributeModel expEndDateAttrMdl = null, respPartnerAttrMdl = null,
                        activityStatusAttrMdl = null, feeStructStatusAttrMdl = null,
                        estimatedFeeAttrMdl = null, clientSourceAttrMdl = null;
                    // Names are compared ignoring case; if two attributes match the same label,
                    // the later one is kept because the scan does not stop.
                    foreach (IDataDrivenAttributeModel attrMdl in ddModel.AttributeModels)
                    {
                        if (String.Compare(attrMdl.Name, "Expected End Date", true) == 0)
                            expEndDateAttrMdl = attrMdl;
                        else if (String.Compare(attrMdl.Name, "Activity Status", true) == 0)
                            activityStatusAttrMdl = attrMdl;
                        else if (String.Compare(attrMdl.Name, "Fee Structure Status", true) == 0)
                            feeStructStatusAttrMdl = attrMdl;
                        else if (String.Compare(attrMdl.Name, "Responsible Partner", true) == 0)
                            respPartnerAttrMdl = attrMdl;
                        else if (String.Compare(attrMdl.Name, "Estimated Fee", true) == 0)
                            estimatedFeeAttrMdl = attrMdl;
                        else if (String.Compare(attrMdl.Name, "Source of Business", true) == 0)
                            clientSourceAttrMdl = attrMdl;
                    }

                    // A model missing any of the six attributes adds no SELECT. If no model
                    // qualifies, the command text stays empty, executing it throws, and the method
                    // returns an empty dictionary.
                    if (expEndDateAttrMdl == null || activityStatusAttrMdl == null ||
                        feeStructStatusAttrMdl == null || respPartnerAttrMdl == null || estimatedFeeAttrMdl == null ||
                        clientSourceAttrMdl == null)
                        continue;

                    if (!firstDDModel)
                        builder.Append(" UNION ");
                    // Column names are fixed, so every qualifying model's table must have columns
                    // with exactly these names; only the table name comes from SqlName. With
                    // models A and B the text reads "select ... from cases inner join A ... UNION
                    // select ... from cases inner join B ...".
                    builder.Append(String.Format("select cases.reference, dd_client.displayname, cases.created, {0}.expectedenddate, {0}.activitystatus, {0}.feestructurestatus, {0}.responsible_partner, {0}.estimatedfee, {0}.sourceofbusiness from cases ",ddModel.SqlName));
                    builder.Append(String.Format("inner join {0} on {0}.id = cases.id inner join dd_client on dd_client.id = cases.clientid ", ddModel.SqlName));
                    firstDDModel = false;
                }

                // The using blocks dispose the connection, command and reader; the connection is
                // opened through the command just before execution.
                using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    using (SqlCommand command = new SqlCommand(builder.ToString(), connection))
                    {
                        command.Connection.Open();
                        using (SqlDataReader dataReader = command.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                // The direct casts need each column to be non-null and of the
                                // matching SQL type; a null or differently typed value throws, and
                                // the whole report then comes back empty.
                                string caseRef = (string)dataReader["reference"];
                                decimal caseExpEndDate = (decimal)dataReader["expectedenddate"];
                                string caseActivityStatus = (string)dataReader["activitystatus"];
                                string caseFeeStructStatus = (string)dataReader["feestructurestatus"];
                                int caseRespPartnerId = (int)dataReader["responsible_partner"];
                                decimal caseEstimatedFee = (decimal)dataReader["estimatedfee"];
                                string caseClientSource = (string)dataReader["sourceofbusiness"];
                                // created is read as a decimal and converted through
                                // DateTimeUtil.ToDateTime when the details object is built.
                                decimal caseCreated = (decimal)dataReader["created"];
                                string caseClientName = (string)dataReader["displayname"];
                                string respDisplayName = String.Empty;
                                // -1 marks no partner; that value, or an ID not among the active
                                // users, leaves the name empty.
                                if (caseRespPartnerId != -1 && userIdsDict.ContainsKey(caseRespPartnerId))
                                    respDisplayName = userIdsDict[caseRespPartnerId].FriendlyName;
                                // UNION removes only identical rows, so one reference can still
                                // arrive twice from different models or with different values; the
                                // first row read is kept.
                                if (!caseDetails.ContainsKey(caseRef))
                                {
                                    EVLAFENMatterBillingReportAccountDetails details = new EVLAFENMatterBillingReportAccountDetails(
                                        respDisplayName,
                                        caseExpEndDate,
                                        caseActivityStatus,
                                        caseFeeStructStatus,
                                        caseEstimatedFee,
                                        caseClientSource,
                                        DateTimeUtil.ToDateTime(caseCreated),
                                        caseClientName);
                                    caseDetails[caseRef] = details;
                                }
                            }
                        }
                    }
                }
                return caseDetails;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return new Dictionary<string, EVLAFENMatterBillingReportAccountDetails>();
            }
        }

        #endregion Public methods

        #region AMgmtSession overrides

        /// <summary>
        /// Fixed session name reported to the AMgmtSession base.
        /// </summary>
        public override string Name
        {
            get { return "AccountsReportsMgmtSession"; }
        }

        #endregion AMgmtSession overrides

        #region Public Methods

        /// <summary>
        /// Same pattern as the billing report, but each case model needs only the expected end
        /// date; returns case reference mapped to the raw decimal end date.
        /// </summary>
        public Dictionary<string, decimal> GetExpectedEndDates()
        {
            try
            {
                Dictionary<string, decimal> dates = new Dictionary<string, decimal>();
                StringBuilder builder = new StringBuilder();
                bool firstDDModel = true;
                foreach (IDataDrivenModel ddModel in DDMdlCache.Instance.GetModels(true).Values)
                {
                    if (!(ddModel is IDataDrivenCaseModel))
                        continue;

                    IDataDrivenAttributeModel expEndDateAttrMdl = null;
                    foreach (IDataDrivenAttributeModel attrMdl in ddModel.AttributeModels)
                    {
                        if (String.Compare(attrMdl.Name, "Expected End Date", true) == 0)
                        {
                            expEndDateAttrMdl = attrMdl;
                            // Stops at the first case-insensitive match, unlike the billing
                            // report's scan, which keeps the last match.
                            break;
                        }
                    }
                    if (expEndDateAttrMdl == null)
                        continue;

                    if (!firstDDModel)
                        builder.Append(" UNION ");
                    // With qualifying models X and Y this yields "select cases.reference,
                    // X.expectedenddate from cases inner join X on X.id = cases.id  UNION select
                    // cases.reference, Y.expectedenddate ...".
                    builder.Append(String.Format("select cases.reference, {0}.expectedenddate from cases ",ddModel.SqlName));
                    builder.Append(String.Format("inner join {0} on {0}.id = cases.id ", ddModel.SqlName));
                    firstDDModel = false;
                }

                using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    using (SqlCommand command = new SqlCommand(builder.ToString(), connection))
                    {
                        command.Connection.Open();
                        using (SqlDataReader dataReader = command.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                string caseRef = (string)dataReader["reference"];
                                decimal caseExpEndDate = (decimal)dataReader["expectedenddate"];
                                // The first value read for a reference is kept; later duplicates
                                // are ignored.
                                if (!dates.ContainsKey(caseRef))
                                    dates[caseRef] = caseExpEndDate;
                            }
                        }
                    }
                }
                return dates;
            }
            catch (Exception e)
            {
                // Errors, including the empty query when no model qualifies, are logged and an
                // empty dictionary is returned.
                CMSLogger.Logger.Error(e);
                return new Dictionary<string, decimal>();
            }
        }

        #endregion Public Methods
    }
}
