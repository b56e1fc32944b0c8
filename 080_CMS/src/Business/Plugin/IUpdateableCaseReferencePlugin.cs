/*
 * Receives a reference and a prefix through a single UpdateReference method.
 */
namespace CMS.Business.Plugin
{
    public interface IUpdateableCaseReferencePlugin
    {
        void UpdateReference(string reference, string prefix);
    }
}
