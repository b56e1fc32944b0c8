using System;
using CMS.Business.Security.Shared;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Descriptor for one to many info
    /// </summary>
    [Serializable]
    public class GenericOneToManyInfoDescriptor : DataDrivenInfoDescriptor
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ddModelId"></param>
        /// <param name="id"></param>
        /// <param name="name"></param>
        public GenericOneToManyInfoDescriptor(string ddModelId, int id, string name)
            : base(ddModelId, id, name, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info"></param>
        public GenericOneToManyInfoDescriptor(IDataDrivenOneToManyInfo info)
            : base(info, false)
        {
        }

        /// <summary>
        /// see<see cref="Object.Equals"/>
        /// </summary>
        /// <param name="obj">object to compare</param>
        /// <returns>True if the IDs are the same</returns>
        public override bool Equals(object obj)
        {
            // Equality compares only the id, not the model id, so descriptors of different models
            // with equal ids are equal.
            if (!(obj is IDDInfoDescriptor))
                return false;
            else
                return ((IDDInfoDescriptor)obj).ID == id;
        }

        /// <summary>
        /// see <see cref="Object.GetHashCode"/>
        /// </summary>
        /// <returns>Hash using id</returns>
        public override int GetHashCode()
        {
            // Hashing on id alone keeps GetHashCode consistent with Equals.
            return id;
        }

        /// <summary>
        /// See <see cref="IDDInfoDescriptor.ToString"/>
        /// </summary>
        /// <returns>The name followed by the id</returns>
        public override string ToString()
        {
            // For example, name "Acme" with id 12 gives "Acme (12)".
            return string.Format("{0} ({1})", name, id);
        }
    }
}
