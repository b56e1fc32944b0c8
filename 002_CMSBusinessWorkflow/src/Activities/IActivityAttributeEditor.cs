/*
 * Contract with a single method: Invoke takes an input array, can write the ref output, and
 * returns a bool.
 */
namespace CMS.Business.Workflow.Activities
{
    public interface IActivityAttributeEditor
    {
        bool Invoke(object[] inputs, ref object output);
    }
}
