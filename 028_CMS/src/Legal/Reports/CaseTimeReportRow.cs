/*
 * Holds one report line with no logic: client, case, reference and fee earner as text, plus a
 * total time as a TimeSpan.
 */
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Data;
using CMS.Security;
using System;

namespace CMS.Legal.Reports
{
    [Serializable]
    public class CaseTimeReportRow
    {
        public string Client { get; set; }
        public string Case { get; set; }
        public string Referece { get; set; }
        public string FeeEarner { get; set; }
        public TimeSpan TotalTime { get; set; }
    }
}
