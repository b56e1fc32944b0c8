using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    // ReSharper disable once RedundantNameQualifier
    /// <summary>
    /// Represents the different types of general ledger transactions in the system.
    /// </summary>
    public enum AccountType
    {
        /// <summary>
        /// A Bank-type account used for cash, investment, checking systems of account
        /// </summary>        
        [EnumInfo("Cash Account")]
        Cash = 0,

        /// <summary>
        /// a Current receiving account that stores unbanked receipts temporarily
        /// </summary>
        [EnumInfo("Unbanked Funds", "Holds receipts until a deposit has been prepared for it")]
        UnbankedFunds = 1,

        /// <summary>
        /// A system account used to post Invoices that have been finalised. May not be tagged to any transaction other than finalising Invoices. 
        /// This account may not ever be posted to without having a invoice tagged
        /// </summary>
        [EnumInfo("Accounts Receivable", "Posted to when an invoice is finalised")]
        AccountsReceivable = 2,

        /// <summary>
        /// Numeric values are not sequential by group. Numbering follows the originally assigned
        /// codes, so existing values must never be renumbered.
        /// </summary>
        [EnumInfo("Debtors Adjustment")]
        DebtorsAdjustment = 3,

        /// <summary>
        /// Controlling Account for all Investments (Legal theory states the law firm has direct control over these funds)
        /// </summary>
        [EnumInfo("Statutory Deposit", "Regulatory account holding trust money")]
        StatutoryDeposit = 4,

        /// <summary>
        /// Group codes 100, 200, 300, 400 and so on sit alongside the low codes 0 to 21. A new
        /// member needs a value unused by any group.
        /// </summary>
        [EnumInfo("Other Asset")]
        GeneralAsset = 100,

        /// <summary>
        /// A system account used when you post a credit note and select the supplier who has issued you the credit note(surprisingly we owe him less)
        /// </summary>
        [EnumInfo("Supplier Credits","Credit notes issued by the supplier")]
        SupplierCredits = 101,

        /// <summary>
        /// A transaction account (expense) that is fundamental for Matter Costing. 
        /// This account must be costed to a Matter to record a disbursement posting.
        /// This account may not ever be posted to without having a matter tagged
        /// </summary>
        [EnumInfo("Disbursement", "Posted to when a disbursement is paid or recorded as an accounts payable")]
        Disbursements = 15,

        /// <summary>
        /// A transaction account (expense) that can be used for Matter Costing. 
        /// This account must be costed to a Matter to record a disbursement posting.
        /// This account may not ever be posted to without having a matter tagged
        /// </summary>
        [EnumInfo("Anticipated Disbursement")]
        AnticipatedDisbursement = 16,

        /// <summary>
        /// A system account that gets posted to when a bill is generated and a disbursement occurs. 
        /// This account may not be tagged to any other transaction other than a bill generation that contains a disbursement. 
        /// This account may not ever be posted to without having a invoice tagged
        /// </summary>
        [EnumInfo("Disbursements Recovery", "Posted to when a disbursement is billed, written-off, or directly paid by the client")]
        DisbursementsRecovered = 11,

        /// <summary>
        /// A system account that gets posted to when a bill is generated and a disbursement occurs. 
        /// This account may not be tagged to any other transaction other than a bill generation that contains a disbursement. 
        /// This account may not ever be posted to without having a invoice tagged
        /// </summary>
        [EnumInfo("Anticipated Disbursements Recovery")]
        AnticipatedDisbursementRecovered = 12,

        /// <summary>
        /// A system account used for recording credit orders in the system. 
        /// May not be tagged to any other transaction other than a payment to a bank account   
        /// but tax is to be recorded to this account.
        /// </summary>
        [EnumInfo("Accounts Payable", "Posted to when recording Purchases")]
        AccountsPayable = 5,

        /// <summary>
        /// Trust liability owed to clients, kept apart from the firm's own revenue accounts.
        /// </summary>
        [EnumInfo("Client Funds", "Funds the firm owes to clients")]
        ClientFunds = 6,

        /// <summary>
        /// Paired with TaxPaid below: collected on supplies, paid on acquisitions.
        /// </summary>
        [EnumInfo("Tax Collected", "Records tax when a taxable supply is made")]
        TaxCollected = 7,

        [EnumInfo("Tax Paid", "Records tax when a taxable acquisition is made")]
        TaxPaid = 8,

        //Liabilities
        [EnumInfo("General Liability")]
        GeneralLiability = 200,

        ///<summary>
        /// Records money held for a client directly in the Trust Accounting System
        /// Please note that this account is a control account only. Individual ledgers will be generated for each matter that has received 
        /// money against it.
        /// </summary>
        [EnumInfo("Controlled Monies","Control account for all investment and controlled monies")]
        ControlledMoniesControl = 201,

        /// <summary>
        /// System Account used when a disbursement is paid directly by the client, so that only the matter has the off set
        /// </summary>
        [EnumInfo("Third Party Funds Clearing", "Suspense account to record client direct payment of creditor disbursements")]
        ThirdPartyFundsClearing = 202,

        /// <summary>
        /// System Account used for all invoice items costed directly to client to accumulate the charge, while also hiding it from the Accounts Receivable
        /// </summary>
        [EnumInfo("Contingent Accounts Payable", "Creditors that under normal circumstances will be paid for by the client")]
        ContingentAccountsPayable = 203,

        /// <summary>
        /// Used only by the Backend mechanism for Salary Payments currently
        /// </summary>
        [EnumInfo("Inter-Journal Transfer")]
        InterJournalTransfer = 204,

        /// <summary>
        /// A transaction account (revenue) that can be used for Matter Costing. 
        /// This account must be costed to a Matter to record a disbursement posting.
        /// This account may not ever be posted to without having a matter tagged
        /// </summary>
        [EnumInfo("Supplier Prepayment", "Posted to when a Supplier Prepayment is paid or recorded as an accounts payable")]
        SupplierPrepayments = 21,

        //Equities
        [EnumInfo("Retained Earnings")]
        RetainedEarnings = 300,

        /// <summary>
        /// System account used to balance income and expenses. Used by the system only.
        /// </summary>
        [EnumInfo("Current Earnings")]
        CurrentEarnings = 301,

        /// <summary>
        /// System account used to reconshile the past database allocated to the new EvlaLin instance. Used only at the end of the data migration.
        /// </summary>
        [EnumInfo("Historical Balancing")]
        HistoricalBalancing = 302,

        /// <summary>
        /// The display name "General Equity" differs from the member name OtherEquity.
        /// </summary>
        [EnumInfo("General Equity")]
        OtherEquity = 303,

        //Revenues
        /// <summary>
        /// A system account that gets posted to when a bill is generated. 
        /// This account may not be tagged to any other transaction other than a bill generation. 
        /// This account may not ever be posted to without having a invoice tagged
        /// </summary>
        [EnumInfo("Fees Revenue", "Professional fees revenue recognised on invoices when finalised")]
        FeesRevenue = 9,

        /// <summary>
        /// A system account that gets posted to when a bill is generated. 
        /// This account may not be tagged to any other transaction other than a bill generation. 
        /// This account may not ever be posted to without having a invoice tagged
        /// </summary>
        [EnumInfo("Cost Recovery", "Cost recovery revenue recognised on invoices when finalised")]
        CostRecovered = 10,

        /// <summary>
        /// A transaction account (revenue) that can be used for Matter Costing. 
        /// This account must be costed to a Matter to record a disbursement posting.
        /// This account may not ever be posted to without having a matter tagged
        /// </summary>
        [EnumInfo("Discount Taken", "Discount taken from supplier when a discount is received")]
        DiscountTaken = 13,

        /// <summary>
        /// A system account that gets posted to when depositing cash to a bank account. 
        /// This account may not be tagged to any other transaction other than a Deposit. 
        /// This account may not be posted to without having a Bank tagged
        /// </summary>
        [EnumInfo("Other Revenue", "Other uncategorised revenue line item and rounding errors")]
        OtherRevenue = 14,

        /// <summary>
        /// A system account used when an interest refund has been made to be paid to a client against a future (presumably) bill.
        /// This account maybe tagged to any transaction and are to be used for the Controlled money Ledger
        /// </summary>
        [EnumInfo("Finance Charges", "Interest earned or credit card surcharge revenue")]
        FinanceCharges = 415,

        /// <summary>
        /// System account used when pre-billing a matter.
        /// This is not a transaction account
        /// </summary>
        [EnumInfo("General Revenue")]
        GeneralRevenue = 416,

        /// <summary>
        /// a transaction account that can be used in a billing transaction for discounting a disbursement.
        /// There is a negative option on this item that allows for posting a credit note. 
        /// This account is also a transaction account and may be costed to a matter
        /// </summary>
        [EnumInfo("Discounts Given", "Credit notes and discount line items on invoice")]
        DiscountGiven = 17,

        /// <summary>
        /// Cost of sales uses the 500 range while WriteOff and OtherExpense keep low codes 18 and
        /// 19.
        /// </summary>
        [EnumInfo("General Cost of Sales")]
        GeneralCostOfSales = 501,

        /// <summary>
        /// a transaction account that can be used in a billing transaction for discounting a disbursement.
        /// There is a negative option on this item that allows for posting a credit note. 
        /// This account is also a transaction account and may be costed to a matter
        /// </summary>
        [System.Obsolete("Not used any more")]
        [EnumInfo("Fees and Disbursements Written Off")]
        WriteOff = 18,

        /// <summary>
        /// Expense code 19 lives outside the 600 expense range but must keep its value.
        /// </summary>
        [EnumInfo("Other Expense")]
        OtherExpense = 19,

        //Expenses
        [EnumInfo("Office Expense")]
        GeneralExpense = 600,

        [EnumInfo("Wages and Salaries")]
        WagesSalaries = 601,

        /// <summary>
        /// A system account used when writing off an invoice that has been finalised. It is used for the fee item component of the invoice
        /// </summary>
        [EnumInfo("Fees Written Off", "Fees expense component when writing off a finalised invoice")]
        WriteOffFees = 602,

        /// <summary>
        /// A system account used when writing off an invoice that has been finalised. It is used for the disbursement item component of the invoice
        /// </summary>
        [EnumInfo("Disbursements Written Off", "Disbursement expense component when writing off a finalised invoice")]
        WriteOffDisbursements = 603,

        /// <summary>
        /// User-defined accounts share the single value 900, so they are not told apart by type.
        /// </summary>
        [EnumInfo("Standard", "A user-defined general ledger account")]
        Standard = 900,

        /// <summary>
        /// A control account; 104's outsource invoice issued report totals their journals over its period.
        /// </summary>
        [EnumInfo("Control Account")]
        Controller = 901,

        // the office journal's account that 107's trust payment of a firm's disbursement pays from
        [EnumInfo("Trust Balance")]
        TrustBalance = 902,

        // account roles of the general and credit control journals that 060's JournalUtils.GetAccountTypeMapping lists
        [EnumInfo("PMT Control")]
        PMTControlAccountID = 903,
        [EnumInfo("Finance CTR")]
        FinanceCTRAccountID = 904,
        [EnumInfo("Ledger Transfer")]
        LedgerTransferAccountID = 905,
        [EnumInfo("Intra Transfer")]
        IntraTransferAccountID = 906,
        [EnumInfo("Tax Inclusive Cash")]
        TaxInclusiveCashAccountID = 907,
        [EnumInfo("Petty Cash")]
        PettyCashAccountID = 908,
        [EnumInfo("Direct Credit")]
        DirectCreditAccountID = 909,
        [EnumInfo("Rounding")]
        RoundingAccountID = 910,
        [EnumInfo("Staff Claims")]
        StaffClaimsAccountID = 911,
        [EnumInfo("GST Control")]
        GSTControlAccountID = 912,
        [EnumInfo("Tax Only Cash")]
        TaxOnlyCashAccountID = 913,
        [EnumInfo("Purchase Clearing")]
        PurchaseClearingAccountID = 914,
        [EnumInfo("Sale Clearing")]
        SaleClearingAccountID = 915,
        [EnumInfo("Miscellaneous Receipt")]
        MiscellaneousReceiptAccountID = 916,
        [EnumInfo("Sale Bad Debt")]
        SaleBadDebtAccountID = 917,
        [EnumInfo("Purchase Bad Debt")]
        PurchaseBadDebtAccountID = 918,
        [EnumInfo("Real Creditor")]
        RealCreditorAccountID = 919,
        [EnumInfo("RCT Control")]
        RCTControlAccountID = 920,
        [EnumInfo("Online Payment Control")]
        OnlinePaymentControlAccountID = 921,
        [EnumInfo("Online Payment Clearing")]
        OnlinePaymentClearingAccountID = 922,
        [EnumInfo("Real Debtor")]
        RealDebtorAccountID = 923,
        [EnumInfo("Common Control")]
        CommonControlAccountID = 924,

        // the trust journal's unallocated receipts and payments accounts that 107's JournalConfigViewPresenter names
        [EnumInfo("Unallocated Receipts")]
        RevenueUnallocated = 925,
        [EnumInfo("Unallocated Payments")]
        ExpenseUnallocated = 926
    }
}
