/*
 * Holds a target attribute's name, its type name and a numeric id, set once through the
 * constructor into public fields.
 */
namespace CMS.Business.Tags
{
    public class SubstituteTargetAttribute
    {
        public string TargetAttribute;
        public string TargetAttributeType;
        public int   Id;

        public SubstituteTargetAttribute(string targetAttribute, string targetAttributetype, int id)
        {
            TargetAttribute = targetAttribute;
            TargetAttributeType = targetAttributetype;
            Id = id;
        }
    }

}
