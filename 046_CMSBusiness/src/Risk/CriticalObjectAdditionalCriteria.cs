using System.Collections.Generic;

namespace CMS.Business.Risk
{
    /// <summary>
    /// Addtional criteria that can be defined to use as filters on CriticalObjects.
    /// For example define critria to filter by <see cref="CriticalObject.Name"/>.
    /// </summary>
    [System.Serializable]
    public class CriticalObjectAdditionalCriteria
    {
        /// <summary>
        /// PartyRoles starts out as an empty list, not null, so callers can add roles straight
        /// away. An empty list adds no party-role filter.
        /// </summary>
        public CriticalObjectAdditionalCriteria()
        {
            this.PartyRoles = new List<string>();
        }

        /// <summary>
        /// Defines a list of additonal party roles that can be used as filters on 
        /// <see cref="CriticalObject.Name"/>
        /// </summary>
        public List<string> PartyRoles
        {
            get;
            set;
        }
    }
}
