/*
 * Adds client history records, looks one up by history ID, and removes records for a whole client
 * or a whole user.
 */
using CMS.Business.User;

namespace CMS.Business.Client
{
    public interface IClientHistoryMgmtSession
    {
        void AddClientHistory(IClientHistoryInfo clientHistoryInfo);

        void RemoveClientHistory(IClientInfo clientInfo);

        void RemoveClientHistory(IUserInfo userInfo);

        IClientHistoryInfo GetClientHistoryByHistoryId(int historyId);
    }
}
