/*
 * Plain data holder for one party, with shared fields plus groups marked for organisations,
 * persons and trusts; it has no JSON attributes or logic of its own.
 */
using System;

namespace CMS.PerfectPortal.Jalravel.Interface.Models
{
    public class EntityDetail
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }

        //Organisation
        public string OrgName { get; set; }

        //Persons
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }

        //Trust
        public string TradingName { get; set; }

        /// <summary>
        /// DateTime is not nullable, so an unset birth date stays DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime DateOfBirth { get; set; }
        public Guid ThirdPartyReference { get; set; }
        public string Email { get; set; }

        public int JointPartyId { get; set; }
    }
}
