/*
 * Two states of a workflow instance, stored as 0 and 1.
 */
namespace CMS.Business.Workflow
{
    public enum WorkflowInstanceState
    {
        Running=0,
        Closed=1,
    }
}
