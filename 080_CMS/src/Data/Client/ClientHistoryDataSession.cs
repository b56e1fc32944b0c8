/*
 * Wraps ClientHistorySqlDataSession and adds follow-up handling from FollowUpDataSession. Every
 * read passes its entries through WithFollowUps, which loads each entry's follow-up by the entry's
 * id and ModelId and copies it into the entry. The two Delete methods read the affected entries
 * before the SQL delete, so their ids are still known when their follow-ups are removed
 * afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.FollowUp;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Data.FollowUp;

namespace CMS.Data.Client
{
    /// <summary>
    /// Delegates to ClientHistorySqlDataSession. Entries are returned with their follow-ups, and
    /// the follow-ups of deleted entries are removed.
    /// </summary>
    public class ClientHistoryDataSession : IClientHistoryDataSession
    {
        /// <summary>
        /// Built once when the type is first used; the private constructor keeps it the only
        /// instance.
        /// </summary>
        private static ClientHistoryDataSession instance = new ClientHistoryDataSession();

        public static ClientHistoryDataSession Instance
        {
            get { return instance; }
        }

        private ClientHistorySqlDataSession innerSession = new ClientHistorySqlDataSession();

        private ClientHistoryDataSession()
        {
        }

        public void Create(IClientHistoryInfo clientHistory)
        {
            innerSession.Create(clientHistory);
        }

        public void Delete(IClientInfo clientInfo)
        {
            // Read before the delete, because once the rows are gone their ids could no longer be
            // found to clear the follow-ups.
            ArrayList entries = FindByClientID(clientInfo.ID);
            innerSession.Delete(clientInfo);
            DeleteFollowUps(entries);
        }

        public void Delete(IUserInfo userInfo)
        {
            ArrayList entries = FindByUserID(userInfo.ID);
            innerSession.Delete(userInfo);
            DeleteFollowUps(entries);
        }

        public ArrayList FindByClientID(int clientID)
        {
            return WithFollowUps(innerSession.FindByClientID(clientID));
        }

        public ArrayList FindByUserID(int userID)
        {
            return WithFollowUps(innerSession.FindByUserID(userID));
        }

        /// <summary>
        /// The range is widened to whole days, from the start of from to the end of to.
        /// </summary>
        public ArrayList FindByUserID(int userID, DateTime from, DateTime to)
        {
            // For example, a from of 14:00 on one day and a to of 09:00 two days later give a
            // query spanning those three whole days, as DateTimeUtil rounds them.
            return WithFollowUps(innerSession.FindByUserID(userID, DateTimeUtil.StartOfDay(from), DateTimeUtil.EndOfDay(to)));
        }

        public IClientHistoryInfo FindByHistoryId(int historyId)
        {
            IClientHistoryInfo entry = innerSession.FindByHistoryId(historyId);
            if (entry != null)
                WithFollowUps(new ArrayList { entry });
            return entry;
        }

        public List<IClientHistoryInfo> FindByHistoryIds(List<int> historyIds)
        {
            List<IClientHistoryInfo> entries = innerSession.FindByHistoryIds(historyIds);
            // The list wraps the same entry objects, so the follow-ups land in the returned
            // entries.
            WithFollowUps(new ArrayList(entries));
            return entries;
        }

        public Dictionary<int, DateTime> GetClientHistoryActivities(IDDInfoDescriptor infoDes)
        {
            return innerSession.GetClientHistoryActivities(infoDes);
        }

        public bool SetFollowUp(IFollowUpInfo followUpInfo)
        {
            return FollowUpDataSession.Instance.Create(followUpInfo);
        }

        private static ArrayList WithFollowUps(ArrayList entries)
        {
            foreach (object entry in entries)
            {
                // Entries that are not ClientHistoryInfo are returned as they are, without a
                // follow-up.
                ClientHistoryInfo historyInfo = entry as ClientHistoryInfo;
                if (historyInfo != null)
                    historyInfo.CopyFollowUp(FollowUpDataSession.Instance.GetFollowUpByID(historyInfo.ID, historyInfo.ModelId));
            }
            return entries;
        }

        private static void DeleteFollowUps(ArrayList entries)
        {
            foreach (object entry in entries)
            {
                IInfo info = entry as IInfo;
                if (info != null)
                    FollowUpDataSession.Instance.Delete(info.ID, "oe.clienthistory");
            }
        }
    }
}
