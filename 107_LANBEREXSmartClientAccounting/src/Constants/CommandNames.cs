/*
 * Declares the accounting module's ribbon command identifiers as string constants, and every value
 * starts with 'O:'. The class derives from the infrastructure CommandNames, so the base constants
 * can also be reached through this type. A field added here with the same name as a base field
 * would hide the base one. Commands are matched by their string value, and a field's name does not
 * always match its value: RunBankReconciliation holds 'O:RunTrustReconciliation'. When tracing a
 * handler, search by value. Because the members are const, each value is compiled into every
 * caller, so changing a value means rebuilding those callers.
 */
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace LANBEREX.SmartClient.Accounting.Constants
{
    public class CommandNames : LANBEREX.SmartClient.Infrastructure.Interface.Constants.CommandNames
    {
        #region ribbon command names

        public const string ManageWorkItemEntries = "O:ManageWorkItemEntries";

        //#journalmaintenance "#generaljournal" "#trustjournal" "#officejournal"
        public const string ManageJournals = "O:ManageJournals";

        //#dashboard
        public const string OpenDashboard = "O:OpenDashboard";

        //#office
        
        public const string PrintOfficeCheques = "O:PrintOfficeCheque";
        public const string PrepareOfficeBankDeposit = "O:PrepareOfficeBankDeposit";
        public const string RecordOfficePayment = "O:RecordOfficePayment";
        public const string RecordOfficeReceipt = "O:RecordOfficeReceipt";
        public const string IssueOfficeCheques = "O:IssueOfficeCheques";
        public const string PayPurchase = "O:PayPurchase";
        public const string RecordPurchase = "O:RecordPurchase";
        public const string AnticipateDisbursement = "O:AnticipateDisbursement";

        //#accounting office matter transfer
        public const string RecordOfficeMatterMatterTransfer = "O:RecordOfficeMatterMatterTransfer";

        //importtransactions
        public const string ImportOfficeBankTransactions = "O:ImportOfficeBankTransactions";

        //#bank recon
        public const string RunOfficeReconciliation = "O:RunOfficeReconciliation";

        //#managedisbs
        public const string ManageDisbursements = "O:ManageDisbursements";

        //#trust
        
        public const string PrintTrustCheques = "O:PrintTrustCheques";
        public const string PrepareTrustBankDeposit = "O:PrepareTrustBankDeposit";
        public const string RecordTrustPayment = "O:RecordTrustPayment";
        public const string RecordTrustReceipt = "O:RecordTrustReceipt";
        public const string RecordTrustOfficeTransfer = "O:RecordTrustOfficeTransfer";
        //#trustjournal
        public const string ViewTrustJournal = "O:ViewTrustJournal";
        /// <summary>
        /// The office journal command is declared here among the trust commands, beside the trust
        /// journal command.
        /// </summary>
        public const string ViewOfficeJournal = "O:ViewOfficeJournal";
        //#trustrecon
        public const string RunBankReconciliation = "O:RunTrustReconciliation"; 
        //importtransactions
        public const string ImportTrustBankTransactions = "O:ImportTrustBankTransactions";

        //#Matter-matter transfer
        public const string RecordTrustMatterMatterTransfer = "O:RecordTrustMatterMatterTransfer";

        //#statutory trnasfer
        public const string MakeStatutoryTransfer = "O:MakeStatutoryTransfer";

        /// <summary>
        /// The supplier credit command and the supplier commands below are not grouped under office
        /// or trust.
        /// </summary>
        public const string RecordSupplierCredit = "O:RecordSupplierCredit";

        public const string ManageSuppliers = "O:ManageSuppliers";
        public const string AddSuppliers = "O:AddSuppliers";

        /// <summary>
        /// Requisitions have two commands: one creates a requisition and the other opens the list
        /// of requisitions.
        /// </summary>
        public const string CreateChequeRequisition = "O:CreateChequeRequisition";
        public const string ChequeRequisitionList = "O:ChequeRequisitionList";

        //#exception test
        public const string ThrowException = "O:ThrowException";

        //#invoice
        public const string ManageInvoices = "O:ManageInvoices";

        /// <summary>
        /// Issuing invoices, client reports, opening balances and interest each have their own
        /// command, apart from ManageInvoices above.
        /// </summary>
        public const string IssueInvoice = "O:IssueInvoice";
        public const string IssueClientReport = "O:IssueClientReport";
        public const string SetOpeningBalances = "O:SetOpeningBalances";
        public const string ApplyInterest = "O:ApplyInterest";

        //lodgements
        public const string CreateLodgement = "O:CreateLodgement";
        public const string LodgementList = "O:LodgementList";

        //approvals
        public const string SetupApproval = "O:SetupApproval";
        /// <summary>
        /// Approvals are split into SetupApproval, for configuring, and ReviewApproval, for
        /// reviewing.
        /// </summary>
        public const string ReviewApproval = "O:ReviewApproval";
        #endregion
    }
}
