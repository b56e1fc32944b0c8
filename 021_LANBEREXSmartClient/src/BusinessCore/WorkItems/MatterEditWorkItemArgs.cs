using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace LANBEREX.SmartClient.BusinessCore.WorkItems
{
    public class MatterEditWorkItemArgs
    {
        //The Matter ID is an optional parameter.
        public long? MatterID { get; set; }

        //The client that is associated with the newly created matter.
        public FormattedClient Client { get; set; }
    }
}
