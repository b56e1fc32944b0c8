/*
 * One-time upgrade that fills in the model id of each existing follow up from the record its id
 * points to, then renames the followup id column from infoid to info_id. The rename also marks the
 * upgrade as done: Run returns at once when info_id already exists. Each id is looked up in turn
 * in call logs, reminders, diary entries, case history, client history, internal email and finally
 * documents, and the first descriptor found supplies the model id. Ids that cannot be resolved are
 * logged and left unchanged, and the rename still happens.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CMS.Business.CallLog;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Diary;
using CMS.Business.Doc;
using CMS.Business.InternalEmail;
using CMS.Business.Reminder;
using CMS.Business.Util;

namespace CMS.Data.FollowUp
{
    public class FollowUpModelIdUpgrade
    {
        private CallLogMgmtSession _callLogMgmtSession = null;
        private ReminderMgmtSession _taskMgmtSession = null;
        private DiaryEntryMgmtSession _appointmentMgmtSession = null;
        private ICaseHistoryMgmtSession _caseHistoryMgmtSession = null;
        private IClientHistoryMgmtSession _clientHistoryMgmtSession = null;
        private InternalEmailMgmtSession _internalEmailMgmtSession = null;

        public FollowUpModelIdUpgrade()
        {
            // Sessions are resolved by name at construction; Run and LookupInfo use these fields
            // without null checks.
            _callLogMgmtSession = SessionResolver.Resolve<CallLogMgmtSession>("CallLogMgmtSession");
            _taskMgmtSession = SessionResolver.Resolve<ReminderMgmtSession>("ReminderMgmtSession");
            _appointmentMgmtSession = SessionResolver.Resolve<DiaryEntryMgmtSession>("DiaryEntryMgmtSession");
            _caseHistoryMgmtSession = SessionResolver.Resolve<ICaseHistoryMgmtSession>("CaseHistoryMgmtSession");
            _clientHistoryMgmtSession = SessionResolver.Resolve<IClientHistoryMgmtSession>("ClientHistoryMgmtSession");
            _internalEmailMgmtSession = SessionResolver.Resolve<InternalEmailMgmtSession>("InternalEmailMgmtSession");
        }

        private void UpdateModelId(int id, string modelId)
        {
            try
            {
                // Uses the old infoid column name because Run calls this before the rename; every
                // row with that id is updated.
                string sql = "UPDATE [followup] SET [info_modelid] = @modelid WHERE [infoid] = @infoid";

                using (SqlConnection connection = CMS.Business.Util.ConnectionManager.GetInstance().MakeSqlConnection())
                {
                    using (SqlCommand cmd = new SqlCommand(sql, connection))
                    {
                        cmd.Parameters.Add("@modelid", SqlDbType.NVarChar).Value = modelId;
                        cmd.Parameters.Add("@infoid", SqlDbType.Int).Value = id;

                        connection.Open();
                        int res = cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception e)
            {
                // A failed update is only logged, so Run carries on and still renames the column.
                CMSLogger.Logger.Error(e);
            }
        }

        private IDDInfoDescriptor LookupInfo(int id)
        {
            // An id of -1 is treated as no record and is not looked up.
            if (id == -1)
            {
                return null;
            }

            IDDInfoDescriptor info = null;

            try
            {
                // The first source that returns a descriptor wins, so an id present in several
                // sources takes the model id of the earliest one in this order.
                info = _callLogMgmtSession.GetCallLogDescriptor(id);
                if (info != null)
                {
                    return info;
                }

                info = _taskMgmtSession.GetDescriotor(id);
                if (info != null)
                {
                    return info;
                }

                info = _appointmentMgmtSession.GetDescriptor(id);
                if (info != null)
                {
                    return info;
                }

                ICaseHistoryInfo chinfo = _caseHistoryMgmtSession.FindByHistoryId(id);
                if (chinfo != null)
                {
                    info = new CaseHistoryInfoDescriptor(chinfo.ID, chinfo.Name);
                }
                if (info != null)
                {
                    return info;
                }

                IClientHistoryInfo cchinfo = _clientHistoryMgmtSession.GetClientHistoryByHistoryId(id);
                if (cchinfo != null)
                {
                    info = new ClientHistoryInfoDescriptor(cchinfo.ID, cchinfo.Name);
                }
                if (info != null)
                {
                    return info;
                }

                InternalEmailInfo inrchinfo = _internalEmailMgmtSession.GetInternalEmailById(id);
                if (inrchinfo != null)
                {
                    info = new InternalEmailInfoDescriptor(inrchinfo.ID, inrchinfo.Name);
                }
                if (info != null)
                {
                    return info;
                }

                // lookup Document

                info = DocumentMgmtSessionSingleton.MasterSession.GetDocumentDescriptor(id);

                return info;
            }
            catch (Exception e)
            {
                // An exception from any source ends the search, so later sources are not tried and
                // null is returned.
                CMSLogger.Logger.Error(e);
            }

            return null;
        }

        /// <summary>
        /// upgrade follow ups to carry the model id of their associated info and rename the id column
        /// </summary>
        public void Run()
        {
            // info_id exists only after the rename at the end of Run, so finding it means the
            // upgrade has already run.
            if (SqlUtil.VerifyColumnExists("followup", "info_id"))
            {
                return;
            }

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.Debug("Starting Follow Up model id upgrade");
            }

            List<int> activityIds = GetExistingIds();

            foreach (int activityId in activityIds)
            {
                // The warning does not skip the id; LookupInfo returns null for -1, so the
                // not-found warning below also logs and the loop moves on.
                if (activityId == -1)
                {
                    CMSLogger.Logger.Warn("Follow Up model id upgrade: ignoring -1 id");
                }

                IDDInfoDescriptor info = LookupInfo(activityId);
                if (info == null)
                {
                    CMSLogger.Logger.Warn(string.Format("Follow Up model id upgrade: info could not be found for id {0}", activityId));
                    continue;
                }

                string modelId = info.ModelId;
                if (string.IsNullOrEmpty(modelId))
                {
                    CMSLogger.Logger.Warn(string.Format("Follow Up model id upgrade: model id is null or empty for attachment {0}", activityId));
                    continue;
                }

                UpdateModelId(activityId, modelId);

                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    CMSLogger.Logger.Debug(string.Format("Follow Up model id upgrade: updated call log {0} attachment {1}", activityId, modelId));
                }
            }

            // Runs after all updates, whether or not every id was resolved; once renamed, the
            // check at the top of Run skips later runs.
            SqlUtil.ExecuteAlterTable("sp_rename '[followup].[infoid]', 'info_id', 'COLUMN'");

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.Debug("Follow Up model id upgrade complete");
            }
        }

        /// <summary>
        /// Reads every infoid value, duplicates included, and each duplicate is looked up and
        /// updated again.
        /// </summary>
        private List<int> GetExistingIds()
        {
            List<int> followUpIds = new List<int>();

            using (SqlConnection connection = CMS.Business.Util.ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (SqlCommand scmd = new SqlCommand("SELECT [infoid] FROM [followup]", connection))
                {
                    connection.Open();
                    SqlDataReader reader = scmd.ExecuteReader();

                    while (reader.Read())
                    {
                        int followupId = (int)reader["infoid"];
                        followUpIds.Add(followupId);
                    }
                }
            }

            return followUpIds;
        }
    }
}
