/*
 * Queues every case row for a search-index update once, then marks the job done with a
 * configuration key.
 */
using CMS.Business.Configuration;
using CMS.Business.DataDriven;
using CMS.Business.Process;
using CMS.Business.Util;
using CMS.Data.Configuration;
using System;
using System.Data.SqlClient;

namespace CMS.Upgrade_Plugins
{
    public class CaseNameFieldIndexUpgrade : IUpgrade
    {
        private const string KEY = "cms.case.index.upgrade.completed";
        public string Name
        {
            get { return "Case Name Field Index Upgrade"; }
        }

        public void Upgrade()
        {
            try
            {
                IConfigKey ck = ConfigurationDataTier.Instance.ReadKey(KEY);
                // Any existing key stops the run, whatever its value.
                if (ck != null)
                {
                    return;
                }

                using (SqlConnection cn = ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    // Adds one queue row per case, carrying the case id and name, event UPDATE,
                    // zero attempts and priority 2.
                    using (SqlCommand cmd = new SqlCommand($@"insert into search_queue (model_id, [object_id], [name], [event_type], [attempts], [priority])
                    select @modelid, id, name, 'UPDATE', 0, 2 from [{"CASES"}]", cn))
                    {
                        cmd.Parameters.AddWithValue("@modelid", KnownDataDrivenEntities.CASE);
                        cmd.CommandTimeout = 300;
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                    }
                }

                // The key is created only after the insert succeeds. If an exception is caught, it
                // is logged and the key is not written, so the insert runs again on the next
                // start.
                ConfigurationDataTier.Instance.CreateKey(UidGenerater.Instance.Next, KEY, bool.TrueString, "server");
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }
    }
}
