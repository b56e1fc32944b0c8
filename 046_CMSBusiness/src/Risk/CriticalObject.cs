/*
 * Holds one record for critical-attribute searches: case ID, client ID, client name and address, a
 * name, a matter and a list of name and value attributes. Both classes are serializable, and
 * CriticalObjectComparer sorts these records by Matter and then ClientName.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.Risk
{
	[Serializable]
    public class CriticalObject
    {
        /// <summary>
        /// Starts at -1 until a case ID is given.
        /// </summary>
        private int caseId = -1;
        private String clientName = string.Empty;
        private String clientAddress = string.Empty;
        private String name = string.Empty;
        private String matter = string.Empty;
        /// <summary>
        /// The default constructor replaces this null with an empty list. The other constructor
        /// stores whatever list it is passed, so the caller's list and this object share the same
        /// entries, and a null argument leaves Attributes null.
        /// </summary>
        private List<CriticalAttribute> attributes = null;

        public CriticalObject()
        {
            this.attributes = new List<CriticalAttribute>();
        }

        /// <summary>
        /// ClientAddress is not a parameter here and stays empty, and ClientID stays 0 until it is
        /// set.
        /// </summary>
        public CriticalObject(int caseId, string clientName, string name, String matter, List<CriticalAttribute> attributes)
        {
            this.caseId = caseId;
            this.clientName = clientName;
            this.name = name;
            this.matter = matter;
            this.attributes = attributes;
        }

        public int CaseId
        {
            get
            {
                return caseId;
            }
            set
            {
                this.caseId = value;
            }
        }

        public int ClientID { get; set; }

        public string ClientName
        {
            get
            {
                return clientName;
            }
            set
            {
                this.clientName = value;
            }
        }

        public string ClientAddress
        {
            get
            {
                return clientAddress;
            }
            set
            {
                this.clientAddress = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                this.name = value;
            }
        }

        public string Matter
        {
            get
            {
                return matter;
            }
            set
            {
                this.matter = value;
            }
        }

        public List<CriticalAttribute> Attributes
        {
            get
            {
                return attributes;
            }
            set
            {
                this.attributes = value;
            }
        }
    }
}

namespace CMS.Business.Risk
{

    [Serializable]
    public class CriticalAttribute
    {
        public CriticalAttribute()
        {

        }
        /// <summary>
        /// These are public fields rather than properties; value starts as null and may hold any
        /// object.
        /// </summary>
        public string name = string.Empty;
        public object value = null;
    }
}
