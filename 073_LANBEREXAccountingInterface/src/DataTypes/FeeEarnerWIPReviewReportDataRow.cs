/*
 * Carries one fee earner's month-to-date and year-to-date WIP figures against a budget and a
 * leave-adjusted budget. Each variance and percentage is recomputed from the WIP and budget
 * members on every read. Only the rate, WIP and budget members need to be set.
 */
using System;
using System.Runtime.Serialization;

using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.DataTypes
{
    [DataContract]
    public class FeeEarnerWIPReviewReportDataRow
    {
        /// <summary>
        /// These fields only cache the last computed value. Each getter overwrites its field before
        /// returning it, so a value stored through a setter is lost on the next read.
        /// </summary>
        private decimal mtdVariance;
        private decimal mtdPercent;
        private decimal ytdVariance;
        private decimal ytdPercent;
        private decimal mtdAdjustedVariance;
        private decimal mtdAdjustedPercent;
        private decimal ytdAdjustedVariance;
        private decimal ytdAdjustedPercent;

        [DataMember]
        public Int64 EmployeeID { get; set; }

        [DataMember]
        public String EmployeeName { get; set; }

        [DataMember]
        public Decimal Rate { get; set; }

        [DataMember]
        public Decimal MTDWip { get; set; }
        
        [DataMember]
        public Decimal MTDBudget { get; set; }

        [DataMember]
        public Decimal MTDAdjustedBudget { get; set; }

        [DataMember]
        public Decimal MTDVariance
            {
            // Positive when WIP is ahead of budget. For example, MTDWip 1500 and MTDBudget 2000
            // give -500.
            get
            {
                mtdVariance = this.MTDWip - this.MTDBudget;
                return mtdVariance;
            }
            // The setter lets DataContractSerializer write the member during deserialization. The
            // getter still recomputes from MTDWip and MTDBudget, so later reads ignore the
            // received value, and the same holds for every computed member below.
            set
            {
                mtdVariance = value;
            }
        }

        [DataMember]
        public Decimal MTDAdjustedVariance
        {
            get
            {
                mtdAdjustedVariance = this.MTDWip - this.MTDAdjustedBudget;
                return mtdAdjustedVariance;
            }
            set
            {
                mtdAdjustedVariance = value;
            }
        }

        [DataMember]
        public Decimal MTDPercent
        {
            get
            {
                // A zero budget would make decimal division throw DivideByZeroException, so that
                // case returns 0; zero WIP also returns 0, which matches the quotient anyway. The
                // result is a fraction, not a percentage: 1500 over 2000 gives 0.75.
                if (this.MTDBudget == 0 || MTDWip == 0)
                    mtdPercent = 0;
                else
                    mtdPercent = this.MTDWip / this.MTDBudget;

                return mtdPercent;
            }
            set
            {
                mtdPercent = value;
            }
        }

        [DataMember]
        public Decimal MTDAdjsutedPercent
        {
            get
            {
                // Same guard as MTDPercent, but divides by the leave-adjusted budget, so leave
                // lowers the divisor and raises the ratio: 1500 over an adjusted 1500 gives 1.
                if (MTDAdjustedBudget == 0 || MTDWip == 0)
                    mtdAdjustedPercent = 0;
                else
                    mtdAdjustedPercent = this.MTDWip / this.MTDAdjustedBudget;
                   
                return mtdAdjustedPercent;
            }
            set
            {
                mtdAdjustedPercent = value;
            }
        }

        [DataMember]
        public Decimal YTDWIP { get; set; }
        
        [DataMember]
        public Decimal YTDBudget { get; set; }

        [DataMember]
        public Decimal YTDAdjustedBudget { get; set; }

        [DataMember]
        public Decimal YTDVariance
        {
            get
            {
                ytdVariance = this.YTDWIP - this.YTDBudget;
                return ytdVariance;
            }
            set
            {
                ytdVariance = value;
            }
        }

        [DataMember]
        public Decimal YTDAdjustedVariance
        {
            get
            {
                ytdAdjustedVariance = this.YTDWIP - this.YTDAdjustedBudget;
                return ytdAdjustedVariance;
            }
            set
            {
                ytdAdjustedVariance = value;
            }
        }
        
        [DataMember]
        public Decimal YTDPercent
        {
            get
            {
                // Year-to-date counterpart of MTDPercent, with the same zero guard and fractional
                // result.
                if (YTDBudget == 0 || YTDWIP == 0)
                    ytdPercent = 0;
                else
                    ytdPercent = this.YTDWIP / this.YTDBudget;

                return ytdPercent;
            }
            set
            {
                ytdPercent = value;
            }
        }

        [DataMember]
        public Decimal YTDAdjustedPercent
        {
            get
            {
                if (YTDAdjustedBudget == 0 || YTDWIP == 0)
                    ytdAdjustedPercent = 0;
                else
                    ytdAdjustedPercent = this.YTDWIP / this.YTDAdjustedBudget;

                return ytdAdjustedPercent;
            }
            set
            {
                ytdAdjustedPercent = value;
            }
        }
    }
}
