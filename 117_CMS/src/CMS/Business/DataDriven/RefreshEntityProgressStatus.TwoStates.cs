/*
 * Two progress states, InProgress then Complete, with implicit values 0 and 1.
 */
namespace CMS.Business.DataDriven
{
    public enum RefreshEntityProgressStatus
    {
        InProgress,
        Complete
    }
}
