/*
 * Declares an internal, sealed attribute with no members and no usage limits, visible only inside
 * this assembly.
 */
namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// This class is used to mark internal classes as Embedded so they are not exposed and conflict with assemblies
    /// that are built with a different version of the framework
    /// </summary>
    internal sealed class EmbeddedAttribute : System.Attribute
    {
        public EmbeddedAttribute()
        {
        }
    }
}
