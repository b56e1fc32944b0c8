/*
 * Carries report filters with no logic: flags for closed cases and for confirmed or unconfirmed
 * time, a date range, fee earner IDs and a grouping flag.
 */
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Data;
using CMS.Security;
using System;
using System.Collections.Generic;

namespace CMS.Legal.Reports
{
    [Serializable]
    public class CaseTimeReportCriteria
    {
        public bool IncludeClosedCases { get; set; }
        public bool IncludeConfirmedTime { get; set; }
        public bool IncludeUnconfirmedTime { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Not initialised here, so it stays null until set.
        /// </summary>
        public List<int> FeeEarners { get; set; }
        public bool GroupByMatterFeeEarner { get; set; }
    }

}
