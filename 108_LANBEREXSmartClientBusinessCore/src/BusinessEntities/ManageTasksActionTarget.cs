/*
 * Holds one settable flag, ShowOnlyThisWeeksTasks, which is false until it is set.
 */
namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
    public class ManageTasksActionTarget
    {
        public ManageTasksActionTarget()
        {
        }

        public bool ShowOnlyThisWeeksTasks { get; set; }
    }
}
