/*
 * Creates, deletes and fetches follow-ups; fetching needs both an id and a model id.
 */
namespace CMS.Business.FollowUp
{
    public interface IFollowUpDataMgmtSession
	{
        bool Create(IFollowUpInfo followUpInfo);
        bool Delete(IFollowUpInfo followUpInfo);
        IFollowUpInfo GetFollowUpByID(int id, string modelId);
    }
}
