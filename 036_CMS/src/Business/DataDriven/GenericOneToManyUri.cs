using System;
using System.Text;
using CMS.Security;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Uri for generic one to many uri
    /// </summary>
    [Serializable]
    public class GenericOneToManyUri : IDDUri
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="infoDes">Info descriptor</param>
        public GenericOneToManyUri(IDDInfoDescriptor infoDes)
            : base(string.Empty)
        {
            StringBuilder uriBuilder = new StringBuilder();
            // The uri is the model id, then ID_MARKER, then the numeric id, so two descriptors of
            // one model differ only by id.
            uriBuilder.Append(infoDes.ModelId);
            uriBuilder.Append(ID_MARKER);
            uriBuilder.Append(infoDes.ID);
            uri = uriBuilder.ToString();

        }
    }
}
