/*
 * Holds the string key used for the Perfect Portal management session entry.
 */
using CMS.PerfectPortal.Jalravel.Interface.Models;

namespace CMS.PerfectPortal.Jalravel.Interface
{
    public class PerfectPortalSessionNames
    {
        public const string PerfectPortalMgmtSessionName = "PefectPortalMgmtSession";
    }
}
