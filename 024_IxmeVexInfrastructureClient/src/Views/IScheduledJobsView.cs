using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace IxmeVex.Infrastructure.Client.Views
{
    /// <summary>The scheduled jobs list: shows a page of jobs found.</summary>
    public interface IScheduledJobsView
    {
        void OnUpdateData(IPagedList<UIScheduledJob> pagedResults);
    }
}
