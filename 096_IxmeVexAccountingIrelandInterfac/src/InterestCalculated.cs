/*
 * Records one interest calculation: the rate band applied, the balance, the day count, the annual
 * rate, the derived daily rate, the interest amount, the check date and a description. Serialized
 * state lives in private auto-properties, and public properties wrap them without extra logic.
 * Only the full constructor derives DailyRate, so setting Rate afterwards leaves DailyRate
 * unchanged.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using System;
using System.Runtime.Serialization;


namespace IxmeVex.Accounting.Ireland.Interface
{

    [DataContract]
    public class InterestCalculated
    {
        #region DataMemeber

        /// <summary>
        /// Leaves every value at its default, DailyRate included.
        /// </summary>
        public InterestCalculated()
        {
            ;
        }
        public InterestCalculated(
            InterestRateBand interestRateBandApplicable,
            decimal totalBalance,
            Int32 days, decimal rate,
            decimal interestAmount,
            DateTime checkDate,
            string description
            )
        {
            this.InterestRateBandApplicable = interestRateBandApplicable;
            this.totalBalance = totalBalance;
            this.Days = days;
            this.Rate = rate;
            // Rate is treated as a yearly percentage. Dividing by 100 and then by 365 gives a
            // daily fraction, so 7.3 gives 0.073 / 365 = 0.0002, with no special handling for leap
            // years.
            this.DailyRate = rate / 100 / 365;
            // The interest amount is stored as passed in and is not computed from the other
            // values.
            this.InterestAmount = interestAmount;
            this.CheckDate = checkDate;
            this.Description = description;
        }

        /// <summary>
        /// The DataMember attributes sit on these private members, so the serialized names are the
        /// lower-case ones, not the public property names.
        /// </summary>
        [DataMember]
        InterestRateBand interestRateBandApplicable { get; set; }

        [DataMember]
        decimal totalBalance { get; set; }

        [DataMember]
        int days { get; set; }

        [DataMember]
        decimal rate { get; set; }

        [DataMember]
        decimal dailyRate { get; set; }

        [DataMember]
        decimal interestAmount { get; set; }

        [DataMember]
        DateTime checkDate { get; set; }

        [DataMember]
        string description { get; set; }

        #endregion

        #region Public member for Datamember

        public InterestRateBand InterestRateBandApplicable
        {
            get { return interestRateBandApplicable; }
            set { interestRateBandApplicable = value; }
        }
        public decimal TotalBalance
        {
            get { return totalBalance; }
            set { totalBalance = value; }
        }
        public Int32 Days
        {
            get { return this.days; }
            set { days = value; }
        }

        public decimal Rate
        {
            get { return this.rate; }
            set { this.rate = value; }
        }

        public decimal DailyRate
        {
            get { return this.dailyRate; }
            set { this.dailyRate = value; }
        }

        public decimal InterestAmount
        {
            get { return this.interestAmount; }
            set { this.interestAmount = value; }
        }

        public DateTime CheckDate
        {
            get { return this.checkDate; }
            set { this.checkDate = value; }
        }
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        #endregion
    }
}
