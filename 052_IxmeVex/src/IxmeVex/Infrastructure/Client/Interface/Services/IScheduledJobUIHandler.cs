using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;

namespace IxmeVex.Infrastructure.Client.Interface.Services
{
    /// <summary>The client side of one kind of scheduled job: its name as shown, its editing, its run on the client.</summary>
    public interface IScheduledJobUIHandler
    {
        string GetDisplayName(UIScheduledJob job);

        void Modify(UIScheduledJob job);

        void Execute(UIJobExecutionContext context);
    }
}
