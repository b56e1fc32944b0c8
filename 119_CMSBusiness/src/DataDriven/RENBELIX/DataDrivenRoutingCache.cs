/*
 * A process-wide map from a foreign key id to the primary key ids linked to it. It is filled at
 * startup and updated by the one-to-many session's writes. Lists may hold duplicates, which FkId
 * removes on read.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace CMS.Business.DataDriven.RENBELIX
{
    public class DataDrivenRoutingCache
    {
        #region singleton

        private static DataDrivenRoutingCache instance = new DataDrivenRoutingCache();

        public static DataDrivenRoutingCache Instance
        {
            get { return instance; }
        }

        ConcurrentDictionary<int, SynchronizedCollection<int>> Fkid
        {
            get;
        } = new ConcurrentDictionary<int, SynchronizedCollection<int>>();

        #endregion

        private DataDrivenRoutingCache() { }

        #region

        /// <summary>
        /// Returns a new list on each call, empty for an unknown fkid. The SyncRoot lock keeps
        /// writers out while Distinct enumerates.
        /// </summary>
        public IList<int> FkId(int fkid)
        {
            SynchronizedCollection<int> items;
            if (!Fkid.TryGetValue(fkid, out items))
            {
                return new List<int>();
            }
            lock (items.SyncRoot)
            {
                return items.Distinct().ToList<int>();
            }
        }

        public void Add(int pkid, int fkid)
        {
            Fkid.AddOrUpdate(fkid, new SynchronizedCollection<int>() { pkid },
                (o, list) =>
                {
                    list.Add(pkid);
                    return list;
                });
        }

        /// <summary>
        /// Registers an empty list for an unknown fkid and removes only one occurrence. After
        /// Add(5, 10) twice, one Remove(5, 10) still leaves 5 in FkId(10).
        /// </summary>
        public void Remove(int pkid, int fkid)
        {
            Fkid.AddOrUpdate(fkid, new SynchronizedCollection<int>(),
                (o, list) =>
                {
                    list.Remove(pkid);
                    return list;
                });
        }
        #endregion
    }
}
