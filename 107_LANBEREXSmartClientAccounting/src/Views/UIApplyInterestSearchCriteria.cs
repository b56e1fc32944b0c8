/*
 * Holds an editable UI copy of ApplyInterestTargetCriteria and converts it back again. The default
 * constructor sets every date to today and creates an empty matter search. The copy constructor
 * overlays the service values on those defaults. GetCriteria rebuilds the service object, joining
 * the two period dates back into one Range.
 */
using System;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.BusinessCore.Views.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class UIApplyInterestSearchCriteria : SearchCriteria
    {
        public UIApplyInterestSearchCriteria()
        {
            ApplyDate = DateTime.Today;
            InterestPeriodFrom = DateTime.Today;
            InterestPeriodTo = DateTime.Today;
            MatterCriteria = new UIMatterSearchCriteria();
        }

        /// <summary>
        /// Chaining to this() means the defaults stay whenever the service data leaves matter
        /// criteria or a period bound unset.
        /// </summary>
        public UIApplyInterestSearchCriteria(ApplyInterestTargetCriteria data) : this()
        {
            DivisionID = data.DivisionID;
            // With null matter criteria, the empty search created by the default constructor is
            // kept.
            if (data.MatterCriteria != null)
            {
                MatterCriteria = new UIMatterSearchCriteria(data.MatterCriteria);
            }
            ApplyDate = data.ApplyDate;
            ApplyToCostRecovery = data.ApplyToCostRecovery;
            ApplyToDisbursements = data.ApplyToDisbursements;
            ApplyToFees = data.ApplyToFees;
            ApplyToInvoiceBalance = data.ApplyToInvoiceBalance;
            ApplyToItemsOverAgeDays = data.ApplyToItemsOverAgeDays;
            ApplyToOfficeLedgerBalance = data.ApplyToOfficeLedgerBalance;
            Description = data.Description;
            InterestRate = data.InterestRate;
            // A bound equal to DateTime.MinValue counts as unset: with Min unset and Max set, From
            // stays today and To takes Max.
            if (data.InterestPeriod.Min != DateTime.MinValue)
            {
                InterestPeriodFrom = data.InterestPeriod.Min;
            }
            if (data.InterestPeriod.Max != DateTime.MinValue)
            {
                InterestPeriodTo = data.InterestPeriod.Max;
            }
        }

        public long DivisionID { get; set; }
        public UIMatterSearchCriteria MatterCriteria { get; set; }
        public DateTime ApplyDate { get; set; }
        public decimal InterestRate { get; set; }
        public bool ApplyToFees { get; set; }
        public bool ApplyToCostRecovery { get; set; }
        public bool ApplyToDisbursements { get; set; }
        public bool ApplyToInvoiceBalance { get; set; }
        public int ApplyToItemsOverAgeDays { get; set; }
        public bool ApplyToOfficeLedgerBalance { get; set; }
        public string Description { get; set; }
        public DateTime InterestPeriodFrom { get; set; }
        public DateTime InterestPeriodTo { get; set; }

        /// <summary>
        /// Returns a new object each call. InterestPeriod is built from From and To, so a bound
        /// left unset when read in comes back as today's date, not MinValue.
        /// </summary>
        public ApplyInterestTargetCriteria GetCriteria()
        {
            return new ApplyInterestTargetCriteria
            {
                ApplyDate = ApplyDate,
                ApplyToCostRecovery = ApplyToCostRecovery,
                ApplyToDisbursements = ApplyToDisbursements,
                ApplyToFees = ApplyToFees,
                ApplyToInvoiceBalance = ApplyToInvoiceBalance,
                ApplyToItemsOverAgeDays = ApplyToItemsOverAgeDays,
                ApplyToOfficeLedgerBalance = ApplyToOfficeLedgerBalance,
                Description = Description,
                DivisionID = DivisionID,
                InterestRate = InterestRate,
                InterestPeriod = new Range<DateTime>(InterestPeriodFrom, InterestPeriodTo),
                MatterCriteria = MatterCriteria.GetServiceCriteria()
            };
        }
    }
}
