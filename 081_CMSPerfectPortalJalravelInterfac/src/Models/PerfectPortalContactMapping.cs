/*
 * Links a local contact category and instance to a Perfect Portal case type and contact, holding
 * the portal's GUIDs and ids plus names, contact type and role.
 */
using System;

namespace CMS.PerfectPortal.Jalravel.Interface.Models
{
    [Serializable]
    public class PerfectPortalContactMapping
    {
        public int ContactMappingId { get; set; }
        public string Category { get; set; }
        public string Instance { get; set; }
        public string CategoryInstance { get; set; }
        public string PerfectPortalCaseTypeName { get; set; }
        /// <summary>
        /// The GUID fields are not nullable, so an unset entry holds Guid.Empty rather than null.
        /// </summary>
        public Guid PerfectPortalCaseTypeGuid { get; set; }
        public int PerfectPortalCaseTypeCategoryId { get; set; }
        public Guid PerfectPortalContactGuid { get; set; }
        public int PerfectPortalContactId { get; set; }
        public string PerfectPortalContactName { get; set; }
        public string ContactType { get; set; }
        public string ActingForOrRole { get; set; }
        public string CategoryType { get; set; }
    }

}
