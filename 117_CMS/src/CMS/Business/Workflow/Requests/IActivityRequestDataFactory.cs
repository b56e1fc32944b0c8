/*
 * Turns a request's data object into a string and back again.
 */
namespace CMS.Business.Workflow.Requests
{
    public interface IActivityRequestDataFactory
    {
        object Deserialize(string data);
        string Serialize(object data);
    }
}
