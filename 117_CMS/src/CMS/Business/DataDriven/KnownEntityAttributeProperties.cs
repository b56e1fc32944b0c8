/*
 * Property name keys for entity attribute definitions: id, role and descriptor attributes.
 */
namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Class KnownEntityAttributeProperties Summary.
    /// </summary>
    public class KnownEntityAttributeProperties
    {
        public KnownEntityAttributeProperties() { }
        
        public static readonly string ID = "id";
        public static readonly string ROLE = "role";
        /// <summary>
        /// Dotted key, unlike the two single-word keys above.
        /// </summary>
        public static readonly string DESCRIPTOR_ATTRIBUTES = "descriptor.attributes";
    }
}
