using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Domain.DataTypes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using MatterAccountSummary = LANBEREX.WebService.ServiceContracts.DataTypes.MatterAccountSummary;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    /// <summary>
    /// decorator for the <see cref="MatterAccountSummary"/>  class
    /// </summary>
    public class UIMatterAccountSummary : Decorator<MatterAccountSummary>, IDistributableItem
    {
        /// <summary>
        /// constructor
        /// </summary>
        public UIMatterAccountSummary()
            : base(new MatterAccountSummary())
        {

        }

        /// <summary>
        /// constructor providing access to the inner matter account summary
        /// </summary>
        public UIMatterAccountSummary(MatterAccountSummary inner)
            : this(inner, null)
        {
            
        }

        /// <summary>
        /// constructor providing access to the inner matter account summary
        /// </summary>
        public UIMatterAccountSummary(MatterAccountSummary inner, FormattedMatter matter)
            : base(inner)
        {
            // The matter may be null. Every matter-derived property uses null propagation and
            // returns null, or 0 for DivisionID, in that case.
            this.formattedMatter = matter;

            // The distribution options receive this instance, so they are created after
            // formattedMatter is assigned.
            _distroOptions = new DistributionOptions(this);

            // temporarily need to set up the distributable args for the email address
            if (!string.IsNullOrWhiteSpace(this.BillingEmail))
                _distroArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.EmailAddress"] = this.BillingEmail;
        }

        #region members

        private FormattedMatter formattedMatter;
        private Decimal? amountAllocated;
        private bool isSelected;

        #endregion

        #region properties
        /// <summary>
        /// the matter id
        /// </summary>
        public long MatterID
        {
            get
            {
                return this.Inner.MatterID;
            }
        }

        /// <summary>
        /// the formatted matter
        /// </summary>
        public FormattedMatter FormattedMatter
        {
            get
            {
                return formattedMatter;
            }
            set
            {
                formattedMatter = value;
            }
        }

        /// <summary>
        /// The client ID of the matter
        /// </summary>
        public virtual long? ClientID
        {
            // Null when no FormattedMatter is attached.
            get { return this.formattedMatter?.ClientID; }
        }

        /// <summary>
        /// The name of the Client that owns this matter
        /// </summary>
        public virtual string ClientName
        {
            get { return this.formattedMatter?.ClientName; }
        }

        /// <summary>
        /// The matter detail
        /// </summary>
        public virtual string MatterDetail
        {
            get { return this.formattedMatter?.Details; }
        }

        /// <summary>
        /// The matter billing email addresses joiend together by ','
        /// </summary>
        public virtual string BillingEmail
        {
            get 
            {
                const string delimeter = ",";
                // The billing contact's primary email is listed first, followed by the primary
                // emails of associates whose association is AccountingStatementRecipient. Union
                // drops duplicate addresses, so an address held by both appears once. A missing
                // matter or contact contributes an empty string, which is filtered out below.
                var emailAddresses = new[] { this.formattedMatter?.BillingContact?.PrimaryEmail ?? string.Empty }
                    .Union(this.formattedMatter?.MatterAssociates
                        .Where(ma => ma.AssociationName == LANBEREX.Accounting.Interface.Constants.AssociationNames.AccountingStatementRecipient)
                        .Select(ma => ma.Entity.PrimaryEmail) ?? Enumerable.Empty<string>());
                // Blank addresses are removed before joining, so the result never has empty slots
                // between commas. For example, "a@x,b@y" is produced rather than ",b@y". With no
                // addresses at all the result is an empty string.
                return string.Join(delimeter, emailAddresses.Where(em => !string.IsNullOrWhiteSpace(em)).ToArray());
            }
        }

        /// <summary>
        /// the matter number
        /// </summary>
        public virtual string MatterNumber
        {
            get { return this.formattedMatter?.MatterNumber; }
        }

        /// <summary>
        /// the matter name as in the matter display name
        /// </summary>
        public virtual string MatterName
        {
            get { return this.formattedMatter?.DisplayName; }
        }

        /// <summary>
        /// Matter Comments
        /// </summary>
        public virtual string MatterComments
        {
            get { return this.formattedMatter?.Comments; }
        }

        public virtual long DivisionID
        {
            // A missing matter gives 0 instead of null, because this property is not nullable.
            get { return this.formattedMatter?.DivisionID ?? 0; }
        }

        public virtual DateTime? InstructionDate
        {
            get { return this.formattedMatter?.InstructionDate; }
        }

        public virtual string MatterCategory
        {
            get { return this.formattedMatter?.MatterCategory; }
        }

        public virtual string MatterStatusName
        {
            get { return this.formattedMatter?.StatusDisplayName; }
        }

        /// <summary>
        /// The date of the last activity in the matter
        /// </summary>
        public virtual DateTime? LastActivityOn
        {
            get 
            { 
                return this.Inner.LastActivityOn;
            }
        }

        /// <summary>
        /// The date the last office statement for the matter was sent
        /// </summary>
        public virtual DateTime? LastOfficeStatementSent
        {
            get 
            { 
                return this.Inner.LastOfficeStatementSent;
            }
        }
		
        /// <summary>
        /// The date the last trust statement for the matter was sent
        /// </summary>
        public virtual DateTime? LastTrustStatementSent
        {
            get
            {
                return this.Inner.LastTrustStatementSent;
            }
        }
		
        /// <summary>
        /// The date the last trust activity upon the matter occurred
        /// </summary>
        public virtual DateTime? LastTrustLedgerActivity { get {
            return this.Inner.LastTrustLedgerActivity;
            } }

        /// <summary>
        /// The date the last office activity upon the matter occurred
        /// </summary>
        public virtual DateTime? LastOfficeLedgerActivity { get {
                return Inner.LastOfficeLedgerActivity;
            } }

        /// <summary>
        /// the ID of the responsible person
        /// </summary>
        public virtual long? ResponsiblePersonID
        {
            get
            {
                return this.formattedMatter?.ResponsiblePersonID;
            }
        }

        /// <summary>
        /// the responsible person on the matter
        /// </summary>
        public virtual string ResponsiblePerson
        {
            get
            {
                return this.formattedMatter?.ResponsiblePersonName;
            }
        }

        /// <summary>
        /// the acting on person ID
        /// </summary>
        public virtual long? ActingPersonID
        {
            get
            {
                return this.formattedMatter?.ActingPersonID;
            }
        }

        /// <summary>
        /// the acting on person
        /// </summary>
        public virtual string ActingPerson
        {
            get 
            {
                return this.formattedMatter?.ActingPersonName;
            }
        }

        /// <summary>
        /// the assisting person on the matter
        /// </summary>
        public virtual string AssistingPerson
        {
            get
            {
                return this.formattedMatter?.AssistingPersonName;
            }
        }

        /// <summary>
        /// the billing contact on the matter
        /// </summary>
        public virtual string BillingContact
        {
            get
            {
                return this.formattedMatter?.BillingContactName;
            }
        }

        /// <summary>
        /// The matter balance held in Trust
        /// </summary>
        public virtual decimal? TrustBalance
        {
            get
            {
                // Missing summary entries return null so a grid can show blank instead of zero.
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.TrustBalance))
                    return null;

                return Inner.SummaryAmounts[SummaryAmountType.TrustBalance].Total; 
            }
        }

        public virtual decimal? ClearedTrustBalance
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.ClearedTrustBalance))
                    return null;

                return Inner.SummaryAmounts[SummaryAmountType.ClearedTrustBalance].Total;
            }
        }

        /// <summary>
        /// The amount in the unprotected trust account (I.H.T.A)
        /// </summary>
        public virtual decimal? UnprotectedTrustBalance
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.TrustBalance))
                    return null;

                // The BalanceHeldInTrust amount and the ProtectedTrustAmount amount are combined
                // with Amount's own addition before Total is taken. Amount.Zero replaces a missing
                // or null protected entry, so the result then equals the held-in-trust total.
                return (Inner.SummaryAmounts[SummaryAmountType.TrustBalance] + (Inner.SummaryAmounts.ContainsKey(SummaryAmountType.ProtectedTrustAmount) ? Inner.SummaryAmounts[SummaryAmountType.ProtectedTrustAmount] ?? Amount.Zero : Amount.Zero)).Total;
            }
        }

        /// <summary>
        /// The total amount in the Trust ledgers held for a given matter, with all actions against those funds suspended.
        /// </summary>
        public virtual decimal? ProtectedTrustAmount
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.ProtectedTrustAmount))
                    return null;
                return Inner.SummaryAmounts[SummaryAmountType.ProtectedTrustAmount].Total;
            }
        }

        /// <summary>
        /// the cleared balance of matter ledgers held in the Office Account
        /// </summary>
        public virtual decimal? ClearedOfficeBalance
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.ClearedOfficeBalance))
                    return null;
                return Inner.SummaryAmounts[SummaryAmountType.ClearedOfficeBalance].Total;
            }
        }

        /// <summary>
        /// the cleared balance of matter ledgers marked as Control Money for the matter
        /// </summary>
        public virtual decimal? ControlledMoniesBalance
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.ControlledMoniesBalance))
                    return null;
                return Inner.SummaryAmounts[SummaryAmountType.ControlledMoniesBalance].Total;
            }
        }

        /// <summary>
        /// The cleared balance of matter ledgers against the Office Account.
        /// This balance does not include funds marked as Control Money.
        /// </summary>
        public virtual decimal? OfficeBalance
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.OfficeBalance))
                    return null;
                return Inner.SummaryAmounts[SummaryAmountType.OfficeBalance].Total;
            }
        }

        /// <summary>
        /// total office credits
        /// </summary>
        public virtual decimal? OfficeCredits { get { return this.CreditNotes.GetValueOrDefault() + this.CreditFunds.GetValueOrDefault(); } }

        /// <summary>
        /// the total of Office Credit Notes
        /// </summary>
        public virtual decimal? CreditNotes
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.CreditNotes))
                    return null;
                return Inner.SummaryAmounts[SummaryAmountType.CreditNotes].Total;
            }
        }

        /// <summary>
        /// the total of Office Credit Funds
        /// </summary>
        public virtual decimal? CreditFunds
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.CreditFunds))
                    return null;
                return Inner.SummaryAmounts[SummaryAmountType.CreditFunds].Total;
            }
        }

        /// <summary>
        /// the total of cleared Office Credit Funds
        /// </summary>
        public virtual decimal? ClearedCreditFunds
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.ClearedCreditFunds))
                    return null;
                return Inner.SummaryAmounts[SummaryAmountType.ClearedCreditFunds].Total;
            }
        }

        /// <summary>
        /// Trust OD Balance
        /// </summary>
        public virtual decimal? TrustDepositRequested
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.TrustDepositRequested))
                    return null;
                return Inner.SummaryAmounts[SummaryAmountType.TrustDepositRequested].Total;
            }
        }


        public virtual decimal? TrustInterestPayable
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.TrustInterestPayable))
                    return null;
                return Inner.SummaryAmounts[SummaryAmountType.TrustInterestPayable].Total;
            }
        }

        public virtual decimal? TrustInterestAccrued
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.TrustInterestAccrued))
                    return null;
                return Inner.SummaryAmounts[SummaryAmountType.TrustInterestAccrued].Total;
            }
        }


        public virtual decimal? TrustInterestPaid
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.TrustInterestPaid))
                    return null;
                return Inner.SummaryAmounts[SummaryAmountType.TrustInterestPaid].Total;
            }
        }

        public virtual IDictionary<long, Amount> TrustAccountAmounts
        {
            get
            {
                return Inner.TrustAccountAmounts;
            }
        }

        public virtual IDictionary<long, Amount> ClearedTrustAccountAmounts
        {
            get
            {
                return Inner.ClearedTrustAccountAmounts;
            }
        }

        /// <summary>
        /// the total amount of unbilled fees
        /// </summary>
        public virtual decimal? UnbilledFees
        {
            // Fee, cost recovery and discount getters return 0 when their key is missing. Balance
            // and disbursement getters return null instead, so treat 0 and null differently when
            // displaying them.
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.UnbilledFees))
                    return 0m;
                // Value excludes tax, and the companion Tax property reads the same entry. The
                // trust and office balances above use Total instead.
                return Inner.SummaryAmounts[SummaryAmountType.UnbilledFees].Value;
            }
        }

        /// <summary>
        /// the tax portion of unbilled fees
        /// </summary>
        public virtual decimal? UnbilledFeesTax
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.UnbilledFees))
                    return 0m;
                return Inner.SummaryAmounts[SummaryAmountType.UnbilledFees].Tax;
            }
        }

        /// <summary>
        /// the total amount of billed fees
        /// </summary>
        public virtual decimal? BilledFees
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.BilledFees))
                    return 0m;
                return Inner.SummaryAmounts[SummaryAmountType.BilledFees].Value;
            }
        }

        /// <summary>
        /// the tax portion of billed fees
        /// </summary>
        public virtual decimal? BilledFeesTax
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.BilledFees))
                    return 0m;
                return Inner.SummaryAmounts[SummaryAmountType.BilledFees].Tax;
            }
        }

        /// <summary>
        /// the total amount of credited fees
        /// </summary>
        public virtual decimal? CreditedFees
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.CreditedFees))
                    return 0m;
                return Inner.SummaryAmounts[SummaryAmountType.CreditedFees].Value;
            }
        }

        /// <summary>
        /// the tax portion of credited fees
        /// </summary>
        public virtual decimal? CreditedFeesTax
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.CreditedFees))
                    return 0m;
                return Inner.SummaryAmounts[SummaryAmountType.CreditedFees].Tax;
            }
        }

        /// <summary>
        /// the total unbilled hours
        /// </summary>
        public virtual decimal? UnbilledHours
        {
            get
            {
                return Inner.UnbilledHours;
            }
        }

        /// <summary>
        /// the total amount of fees against this matter
        /// </summary>
        public virtual decimal? TotalFees
        {
            get
            {
                var i = this.UnbilledFees;
                var j = this.BilledFees;

                // UnbilledFees and BilledFees return 0 when their keys are missing and never
                // return null. So this check does not trigger in the shown code, and a matter with
                // no fee entries totals 0.
                if (i == null || j == null)
                {
                    return null;
                }

                return i + j;
            }
        }

        /// <summary>
        /// the total tax portion of fees against this matter
        /// </summary>
        public virtual decimal? TotalFeesTax
        {
            get
            {
                var i = this.UnbilledFeesTax;
                var j = this.BilledFeesTax;

                // The tax getters behave the same way, returning 0 when the key is absent.
                if (i == null || j == null)
                {
                    return null;
                }

                return i + j;
            }
        }

        /// <summary>
        /// the amount of cost recoveries that have been incorporated into a bill
        /// </summary>
        public virtual decimal? BilledCostRecoveries
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.BilledCostRecovery))
                    return 0m;
                return Inner.SummaryAmounts[SummaryAmountType.BilledCostRecovery].Value;
            }
        }

        /// <summary>
        /// the portion of cost recoveries that are specified as tax that have been incorporated into a bill
        /// </summary>
        public virtual decimal? BilledCostRecoveriesTax
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.BilledCostRecovery))
                    return 0m;
                return Inner.SummaryAmounts[SummaryAmountType.BilledCostRecovery].Tax;
            }
        }

        /// <summary>
        /// the total amount of cost recoveries that have not yet been incorporated into a bill
        /// </summary>
        public virtual decimal? UnbilledCostRecoveries
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.UnbilledCostRecovery))
                    return 0m;
                return Inner.SummaryAmounts[SummaryAmountType.UnbilledCostRecovery].Value;
            }
        }

        /// <summary>
        /// the amount of cost recoveries that are specified as a tax that have not yet been incorporated into a bill
        /// </summary>
        public virtual decimal? UnbilledCostRecoveriesTax
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.UnbilledCostRecovery))
                    return 0m;
                return Inner.SummaryAmounts[SummaryAmountType.UnbilledCostRecovery].Tax;
            }
        }

        /// <summary>
        /// the amount of disbursements that have been incorporated into a bill
        /// </summary>
        public virtual decimal? BilledDisbursements
        {
            get
            {
                // A missing key yields null rather than 0, which is what lets the expense totals
                // come out as null.
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.BilledDisbursement))
                    return null;
                return Inner.SummaryAmounts[SummaryAmountType.BilledDisbursement].Value;
            }
        }

        /// <summary>
        /// the total tax on disbursements that have been incorporated into a bill
        /// </summary>
        public virtual decimal? BilledDisbursementsTax
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.BilledDisbursement))
                    return null;
                return Inner.SummaryAmounts[SummaryAmountType.BilledDisbursement].Tax;
            }
        }

        /// <summary>
        /// the amount of disbursements that have not yet been incorporated into a bill
        /// </summary>
        public virtual decimal? UnbilledDisbursements
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.UnbilledDisbursementTotal))
                    return null;
                return Inner.SummaryAmounts[SummaryAmountType.UnbilledDisbursementTotal].Value;
            }
        }

        /// <summary>
        /// the balance of unbilled disbursements
        /// </summary>
        public virtual decimal? UnbilledDisbursementsBalance
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.UnbilledDisbursementBalance))
                    return null;
                return Inner.SummaryAmounts[SummaryAmountType.UnbilledDisbursementBalance].Value;
            }
        }

        /// <summary>
        /// the portion of unbilled disbursements that are specified as tax
        /// </summary>
        public virtual decimal? UnbilledDisbursementsTax
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.UnbilledDisbursementTotal))
                    return null;
                return Inner.SummaryAmounts[SummaryAmountType.UnbilledDisbursementTotal].Tax;
            }
        }

        public virtual decimal? BilledAnticipatedDisbursements
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.BilledAnticipatedDisbursement))
                    return null;
                return Inner.SummaryAmounts[SummaryAmountType.BilledAnticipatedDisbursement].Value;
            }
        }

        public virtual decimal? BilledAnticipatedDisbursementsTax
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.BilledAnticipatedDisbursement))
                    return null;
                return Inner.SummaryAmounts[SummaryAmountType.BilledAnticipatedDisbursement].Tax;
            }
        }

        public virtual decimal? UnbilledAnticipatedDisbursements
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.UnbilledAnticipatedDisbursement))
                    return null;
                return Inner.SummaryAmounts[SummaryAmountType.UnbilledAnticipatedDisbursement].Value;
            }
        }

        public virtual decimal? UnbilledAnticipatedDisbursementsTax
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.UnbilledAnticipatedDisbursement))
                    return null;
                return Inner.SummaryAmounts[SummaryAmountType.UnbilledAnticipatedDisbursement].Tax;
            }
        }

        public virtual decimal? UnbilledExpenses
        {
            get
            {
                var i = this.UnbilledDisbursements;
                var j = this.UnbilledAnticipatedDisbursements;

                // The two disbursement figures return null when their keys are missing, but the
                // cost recovery figure returns 0. So a missing disbursement entry makes the whole
                // result null, while a missing cost recovery entry just adds nothing.
                decimal? disb = (i == null || j == null) ? null : i + j;

                var k = this.UnbilledCostRecoveries;

                if (disb == null || k == null)
                {
                    return null;
                }

                return disb + k;
            }
        }

        public virtual decimal? UnbilledExpensesTax
        {
            get
            {
                var i = this.UnbilledDisbursementsTax;
                var j = this.UnbilledAnticipatedDisbursementsTax;

                // The null handling matches UnbilledExpenses: the disbursement tax figures can be
                // null, and the cost recovery tax defaults to 0.
                decimal? disb = (i == null || j == null) ? null : i + j;


                var k = this.UnbilledCostRecoveriesTax;

                if (disb == null || k == null)
                {
                    return null;
                }

                return disb + k;
            }
        }

        public virtual decimal? BilledExpenses
        {
            get
            {
                var i = this.BilledDisbursements;
                var j = this.BilledAnticipatedDisbursements;

                // Billed disbursements and billed anticipated disbursements must both be present.
                // Billed cost recoveries are treated as 0 when absent. For example, 40 + 10 +
                // (missing) gives 50.
                decimal? disb = (i == null || j == null) ? null : i + j;


                var k = this.BilledCostRecoveries;

                if (disb == null || k == null)
                {
                    return null;
                }

                return disb + k;
            }
        }

        public virtual decimal? BilledExpensesTax
        {
            get
            {
                var i = this.BilledDisbursementsTax;
                var j = this.BilledAnticipatedDisbursementsTax;

                // The null rules match BilledExpenses, applied to the tax parts.
                decimal? disb = (i == null || j == null) ? null : i + j;


                var k = this.BilledCostRecoveriesTax;

                if (disb == null || k == null)
                {
                    return null;
                }

                return disb + k;
            }
        }

        public virtual decimal? TotalExpenses
        {
            get
            {
                var i = this.UnbilledExpenses;
                var j = this.BilledExpenses;

                // The result is null whenever either half is null, which in practice means any
                // disbursement entry is missing.
                if (i == null || j == null)
                {
                    return null;
                }

                return i + j;
            }
        }

        /// <summary>
        /// the amount of total expsense using the tax component from each source
        /// </summary>
        public virtual decimal? TotalExpensesTax
        {
            get
            {
                var i = this.UnbilledExpensesTax;
                var j = this.BilledExpensesTax;

                if (i == null || j == null)
                {
                    return null;
                }

                return i + j;
            }
        }

        public virtual decimal DiscountsGiven
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.DiscountsGiven))
                    return 0m;
                return Inner.SummaryAmounts[SummaryAmountType.DiscountsGiven].Value;
            }
        }

        public virtual decimal DiscountsGivenTax
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.DiscountsGiven))
                    return 0m;
                return Inner.SummaryAmounts[SummaryAmountType.DiscountsGiven].Tax;
            }
        }

        /// <summary>
        /// The date that the last bill was issued
        /// </summary>
        public virtual DateTime? LastBilledOn
        {
            get
            {
                return Inner.LastBilledOn;
            }
        }

        /// <summary>
        /// The amount outstanding on issued bills
        /// </summary>
        public virtual decimal? DebtorBalance
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.DebtorBalance))
                    return null;
                // Value is used here, unlike TotalBilled, which reads Total.
                return Inner.SummaryAmounts[SummaryAmountType.DebtorBalance].Value;
            }
        }

        public virtual decimal? TotalBilled
        {
            get
            {
                if (!Inner.SummaryAmounts.ContainsKey(SummaryAmountType.TotalBilled))
                    return null;
                return Inner.SummaryAmounts[SummaryAmountType.TotalBilled].Total;
            }
        }

        /// <summary>
        /// The total exposure value for a matter.
        /// 
        /// This is the debtor balance + unbilled disbursements + unbilled anticipated disbursements + unbilled cost recoveries + unbilled fees.
        /// </summary>
        public virtual decimal? ExposureValue
        {
            // This reads the dictionary directly instead of going through UnbilledFees and
            // UnbilledCostRecoveries. Those properties return 0 for a missing key, whereas this
            // property returns null for the whole exposure.
            get
            {
                // Each component is read as null when its key is absent. Every running total then
                // stays null once any input is null, so the exposure is only returned when all
                // five amounts are present. For example, debtor 100, unbilled disbursements 20,
                // cost recoveries 5, anticipated 10 and fees 65 give 200. If the UnbilledFees
                // entry is missing, the result is null rather than 135.
                var assoc1 = this.Inner.SummaryAmounts.ContainsKey(SummaryAmountType.DebtorBalance) ? this.Inner.SummaryAmounts[SummaryAmountType.DebtorBalance].Value : (decimal?)null;
                var assoc2 = this.Inner.SummaryAmounts.ContainsKey(SummaryAmountType.UnbilledDisbursementTotal) ? this.Inner.SummaryAmounts[SummaryAmountType.UnbilledDisbursementTotal].Value : (decimal?)null;
                var assoc3 = (assoc1 != null && assoc2 != null) ? assoc1 + assoc2 : null;
                var assoc4 = this.Inner.SummaryAmounts.ContainsKey(SummaryAmountType.UnbilledCostRecovery) ? this.Inner.SummaryAmounts[SummaryAmountType.UnbilledCostRecovery].Value : (decimal?)null;
                var assoc5 = (assoc3 != null && assoc4 != null) ? assoc3 + assoc4 : null;
                var assoc6 = this.Inner.SummaryAmounts.ContainsKey(SummaryAmountType.UnbilledAnticipatedDisbursement) ? this.Inner.SummaryAmounts[SummaryAmountType.UnbilledAnticipatedDisbursement].Value : (decimal?)null;
                var assoc7 = (assoc5 != null && assoc6 != null) ? assoc5 + assoc6 : null;
                var assoc9 = this.Inner.SummaryAmounts.ContainsKey(SummaryAmountType.UnbilledFees) ? this.Inner.SummaryAmounts[SummaryAmountType.UnbilledFees].Value : (decimal?)null;
                var assoc10 = (assoc7 != null && assoc9 != null) ? assoc7 + assoc9 : null;

                return assoc10;
            }
        }

        public virtual decimal? EstimatedFee
        {
            get { return this.Inner.EstimatedFee; }
        }


        public virtual decimal? EstimatedDisbursement
        {
            get { return this.Inner.EstimatedDisbursement; }
        }


        public virtual decimal? PendingFees
        {
            get
            {
                return Inner.PendingFees;
            }
        }
		
        #endregion
       
        #region IDistributableItem
        public Decimal? AmountAllocated
        {
            get
            {
                return amountAllocated;
            }
            set
            {
                // Change notification only fires on a real change. Null and equal decimal values
                // do not raise it.
                if (amountAllocated != value)
                {
                    amountAllocated = value;
                    NotifyPropertyChanged("AmountAllocated");
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            // Notification is raised on every assignment, even when the value is unchanged. This
            // differs from AmountAllocated.
            set
            {
                isSelected = value;
                NotifyPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// This is stored only through the interface and is not used anywhere else in this class.
        /// </summary>
        object IDistributableItem.Distributable { set; get; }

        private DistributionProcessStatus _distroStatus;
        public DistributionProcessStatus DistributionProcessStatus
        {
            get { return _distroStatus; }
            set
            {
                // The status is only replaced, and notification only raised, when the value
                // actually differs.
                if (_distroStatus != value)
                {
                    _distroStatus = value;
                    NotifyPropertyChanged("DistributionProcessStatus");
                }
            }
        }

        private string _distroStatusMessage;
        public string StatusMessage
        {
            get { return _distroStatusMessage; }
            // The message notifies on every set, including repeats of the same text.
            set
            {
                _distroStatusMessage = value;
                NotifyPropertyChanged("StatusMessage");
            }
        }

        private DistributionOptions _distroOptions;
        DistributionOptions IDistributableItem.DistributionOptions
        {
            get { return _distroOptions; }
        }

        /// <summary>
        /// The dictionary is created per instance and exposed mutably, so distribution code can add
        /// its own arguments alongside the email address.
        /// </summary>
        private IDictionary<string, object> _distroArgs = new Dictionary<string, object>();
        IDictionary<string, object> IDistributableItem.DistributionArgs
        {
            get { return _distroArgs; }
        }

        /// <summary>
        /// Exceptions collected during distribution accumulate here for this item, and nothing in
        /// this class clears them.
        /// </summary>
        private IList<Exception> _exceptions = new List<Exception>();
        IList<Exception> IDistributableItem.Exceptions
        {
            get { return _exceptions; }
        }

        /// <summary>
        /// Test for object equality
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // An exact type check is used, so subclasses never compare equal to this type.
            if (obj.GetType() != typeof(UIMatterAccountSummary))
            {
                return false;
            }
            UIMatterAccountSummary toTest = (UIMatterAccountSummary)obj;
            object thisObj = this.FormattedMatter;
            // Two summaries are equal when they hold the same FormattedMatter reference or
            // FormattedMatter instances that compare equal. A null FormattedMatter on both sides
            // also counts as a match here, because the reference comparison succeeds first.
            if (toTest.FormattedMatter == thisObj || (toTest.FormattedMatter != null && thisObj != null && toTest.FormattedMatter.Equals(thisObj)))
            {
                return true;
            }
            // If the matters do not match, equality falls back to MatterID. A MatterID of zero
            // never makes two summaries equal, so default or blank summaries are not merged by ID
            // alone.
            if (toTest.MatterID == this.MatterID && this.MatterID != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Test for object hashcode equality
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash code follows the same priority as Equals: FormattedMatter first, then
            // MatterID.
            if (FormattedMatter != null)
            {
                return FormattedMatter.GetHashCode();
            }
            return MatterID.GetHashCode();
        }
        #endregion

        /// <summary>
        /// Static Placeholder for Empty Summary
        /// </summary>
        private static LANBEREX.SmartClient.Accounting.BusinessEntities.UIMatterAccountSummary empty;
        /// <summary>
        /// An empty matter summary (for creditor/credits)
        /// </summary>
        public static LANBEREX.SmartClient.Accounting.BusinessEntities.UIMatterAccountSummary Empty
        {
            get
            {
                // The empty summary is created lazily on first access and then shared by every
                // caller. Changes made to it, such as selection or allocation, are therefore
                // visible everywhere it is used. It has no FormattedMatter and MatterID comes from
                // a new inner summary.
                if (empty == null)
                {
                    // This uses the parameterless constructor, which wraps a new
                    // MatterAccountSummary and sets no matter details.
                    empty = new LANBEREX.SmartClient.Accounting.BusinessEntities.UIMatterAccountSummary();
                }
                return empty;
            }
        }
    }
}
