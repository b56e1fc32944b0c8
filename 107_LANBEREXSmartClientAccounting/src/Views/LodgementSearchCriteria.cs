using System;
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The lodgement search bar's filters; a filter left null is not applied.
    /// </summary>
    public class LodgementSearchCriteria : SearchCriteria
    {
        public Range<DateTime>? LodgedOn { get; set; }

        public Range<DateTime>? ReceivedOn { get; set; }

        public Range<DateTime>? CreatedOn { get; set; }

        public List<short> AllocationType { get; set; }

        public List<short> Status { get; set; }

        /// <summary>
        /// The service's criteria with these filters.
        /// </summary>
        public LodgementCriteria GetServiceCriteria()
        {
            return new LodgementCriteria
            {
                LodgedPeriod = LodgedOn,
                ReceivedPeriod = ReceivedOn,
                CreatedPeriod = CreatedOn,
                AllocationType = AllocationType,
                Status = Status
            };
        }
    }
}
