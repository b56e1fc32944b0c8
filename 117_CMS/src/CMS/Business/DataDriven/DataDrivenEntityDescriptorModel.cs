/*
 * Models a light summary of a data-driven entity: a descriptor with an id, a model id and a name,
 * plus a list of named attributes. Each attribute carries a role string, a value and a
 * summary-display flag. A descriptor can be built from a full info object; it then takes its
 * attributes from EntityUtil and appends an extra attribute holding the id of any aggregated
 * entity. Callers read the attributes as dictionaries or look one up by role or by name, while
 * equality and hashing use the numeric id only.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Security.Shared;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// One name, role and value triple; Role may hold several roles separated by semicolons, which
    /// GetAttribute splits.
    /// </summary>
    [Serializable]
    public class DataDrivenEntityDescriptorAttribute : IDataDrivenEntityDescriptorAttribute
    {
        #region Properties
        public string Name
        {
            get { return name;  }
            set { name = value; }
        }
        
        public string Role
        {
            get { return role; }
            set { role = value; }
        }
        
        public string Value
        {
            get { return value;  }
            set { this.value = value; }
        }
        
        public bool SummaryDisplay
        {
            get { return summaryDisplay; }
            set { summaryDisplay = value; }
        }
        #endregion

        #region Private Vars
        private string name = string.Empty;
        private string role = string.Empty;
        private string value = string.Empty;
        private bool summaryDisplay = false;
        #endregion

        public DataDrivenEntityDescriptorAttribute() { }

        public DataDrivenEntityDescriptorAttribute(string name, string role, string value, bool summaryDisplay)
        {
            this.name = name;
            this.role = role;
            this.value = value;
            this.summaryDisplay = summaryDisplay;
        }

        /// <summary>
        /// Returns only the name, so list displays show attribute names rather than values.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>
    /// A Named Lite Entity (a reduced version of a Data Driven Entity), which also contained a summary of details - for quick access to common data
    /// </summary>
    [Serializable]
    public class DataDrivenEntityInfoDescriptor : IDataDrivenEntityInfoDescriptor, IDDInfoDescriptor
    {
        #region Interface Details
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public string ModelId 
        {
            get { return ddModelId; }
            set { ddModelId = value; }
        }
        
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public AccessControlList AccessControlList
        {
            get;
            private set;
        }

        public List<IDataDrivenEntityDescriptorAttribute> Attributes
        {
            get { return attributes; }
            set { attributes = value; }
        }

        /// <summary>
        /// Builds a new dictionary on every read from all attributes, not only those flagged
        /// SummaryDisplay. If two attributes share a name, the later one's value wins.
        /// </summary>
        public Dictionary<string, object> SummaryAttributes
        {
            get 
            {
                Dictionary<string, object> rtn = new Dictionary<string, object>();
                foreach (IDataDrivenEntityDescriptorAttribute attribute in attributes)
                {
                    rtn[attribute.Name] = attribute.Value;
                }

                return rtn;
            }
        }

        public bool AllowedAccess
        {
            get { return allowedAccess; }
            set { allowedAccess = value; }
        }
        #endregion

        #region Private Vars
        private bool allowedAccess = false;
        private int id = -1;
        private string ddModelId = string.Empty;
        private string name = null;
        private List<IDataDrivenEntityDescriptorAttribute> attributes = null;
        #endregion

        /// <summary>
        /// Starts with an empty attribute list, so the dictionary builders and GetAttribute work
        /// before any attributes are added.
        /// </summary>
        public DataDrivenEntityInfoDescriptor(string ddModelId, int id, string name)
        {
            this.id = id;
            this.ddModelId = ddModelId;
            this.name = name;

            this.attributes = new List<IDataDrivenEntityDescriptorAttribute>();
        }

        /// <summary>
        /// Chains to the basic constructor first, then replaces the empty list with the one
        /// EntityUtil derives from the info.
        /// </summary>
        public DataDrivenEntityInfoDescriptor(IDataDrivenInfo info)
            : this(info.ModelId, info.ID, info.Name)
        {
            this.Attributes = EntityUtil.GetDescriptorAttributes(info);

            // Now determine if this entity aggregates another one, if so, include this information.
            IDataDrivenInfo aggregatedEntityInfo = EntityUtil.GetAggregatedEntity(info);
            // Only when an aggregated entity exists is its id appended, as text, under role
            // EntityId with summary display off.
            if (aggregatedEntityInfo != null)
            {
                Attributes.Add(new DataDrivenEntityDescriptorAttribute("EntiytId", "EntityId", aggregatedEntityInfo.ID.ToString(), false));
            }
        }

        #region Equality
        /// <summary>
        /// Any IDDInfoDescriptor with the same ID counts as equal, whatever its model id or name,
        /// so descriptors from two models that share an id compare equal. GetHashCode returns the
        /// id to match.
        /// </summary>
        public override bool Equals(object obj)
        {
            IDDInfoDescriptor info = obj as IDDInfoDescriptor;
            if (info == null)
            {
                return false;
            }

            return this.id == info.ID;
        }

        public override int GetHashCode()
        {
            return id;
        }

		/// <summary>
		/// Example: name Smith with id 42 gives "Smith (42)".
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0} ({1})", name, id);
		}
		#endregion

		#region Support Display 
		/// <summary>
		/// Builds a list of attributes formated for display
		/// </summary>
		public Dictionary<string, string> DisplayProperties
        {
            // Unlike SummaryAttributes, this skips attributes whose value is null or empty; a
            // later duplicate name still overwrites an earlier one.
            get
            {
                Dictionary<string, string> attributes = new Dictionary<string, string>();

                // See what attributes appear in the summary, include them.
                foreach(IDataDrivenEntityDescriptorAttribute attribute in this.attributes)
                {
                    if (!string.IsNullOrEmpty(attribute.Value))
                    {
                        attributes[attribute.Name] = attribute.Value;
                    }
                }
            
                return attributes;
            }
        }
        #endregion

        #region Support Role
        /// <summary>
        /// Gets a named attribute
        /// </summary>
        public IDataDrivenEntityDescriptorAttribute GetAttribute(string name)
        {
            // Walks the attributes in list order and returns the first match. For each attribute
            // its roles are tested before its name, both case-insensitively.
            foreach (IDataDrivenEntityDescriptorAttribute a in this.attributes)
            {
                if (!string.IsNullOrEmpty(a.Role))
                {
                    // Roles are not trimmed: a Role of "name;title" matches "TITLE", but "name;
                    // title" yields " title", which does not.
                    string[] roles = a.Role.Split(new char [] { ';' });
                    foreach (string role in roles)
                    {
                        if (string.Compare(role, name, true) == 0)
                        {
                            return a;
                        }
                    }
                }

                if (string.Compare(a.Name, name, true) == 0)
                {
                    return a;
                }
            }

            // Null when no attribute's role or name matches.
            return null;
        }
        #endregion
    }
}
