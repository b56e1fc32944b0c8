using System;
using CMS.Business.Security.Shared;
using CMS.Security;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// An AttributeMonitorInfoDescriptor provides a named description for attribute monitors and 
    /// is responsible for encapsulating the required Ids for retrieval.
    /// </summary>
    [Serializable()]
    public class AttributeMonitorInfoDescriptor
        : DataDrivenInfoDescriptor, IAttributeMonitorInfoDescriptor
    {
        #region ctors
        /// <summary>
        /// Constructor for a AttributeMonitorDescriptor
        /// </summary>
        /// <param name="ddModelId"></param>
        /// <param name="id"></param>
        /// <param name="name"></param>
        public AttributeMonitorInfoDescriptor(String ddModelId, Int32 id, String name)
            : base(ddModelId, id, name, null)
        {
        }
        #endregion

        /// <summary>
        /// AttributeMonitor
        /// </summary>
        /// <param name="attributeMonitor"></param>
        public AttributeMonitorInfoDescriptor(IAttributeMonitorInfo attributeMonitor)
            : base(attributeMonitor, false)
        {
        }


        #region overriding methods
        /// <summary>
        /// Overridding default implementation
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Any IDDInfoDescriptor with the same ID counts as equal, whatever its model or name,
            // so descriptors from different models can compare equal.
            if (!(obj is IDDInfoDescriptor other))
            {
                return false;
            }
            return (other.ID == id);
        }

        /// <summary>
        /// Overridding default implementation
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Hashing on id alone keeps hashing consistent with Equals, which compares only the
            // ID.
            return id;
        }

        /// <summary>
        /// Readable representation of this descriptor
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // For example name "Open" with id 7 gives "Open (7)".
            return $"{name} ({id})";
        }
        #endregion
    }
}
