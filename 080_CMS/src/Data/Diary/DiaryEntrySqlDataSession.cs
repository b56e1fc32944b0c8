/*
 * Stores diary entries as rows of the diaryentry table, turning each DateTime into a decimal
 * through DateTimeUtil on the way in and back on the way out. Entries that share recipients are
 * grouped through diary_info rows, each pairing a link id with an entry id. Each data-access
 * method opens its own connection for its command and closes it, and no SqlTransaction is used, so
 * the several statements issued by CreateForNewRecipient and DeleteForRecipient run as separate
 * commands. Reads go through MakeDiaryEntries or MakeDiaryDates, which turn a reader into
 * DiaryEntryInfo objects or a list of calendar days. The link helpers log and swallow their
 * errors, while Create, Update, Delete and most finders wrap failures in the business exception
 * types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

using CMS.Business.Diary;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Data.FollowUp;
using CMS.Business.User;
using CMS.Data.Relations;
using CMS.Business.Notification;
using CMS.Data.User;

namespace CMS.Data.Diary
{

    /// <summary>
    /// Supplies its table layout to the ASqlDataTier base through GetTableDescriptors and
    /// implements IDiaryEntryDataSession over plain ADO.NET commands and readers.
    /// </summary>
    public class DiaryEntrySqlDataSession : ASqlDataTier, IDiaryEntryDataSession
    {
        /// <summary>
        /// The base constructor runs first, then the subject column is resized on every
        /// construction of this session, which keeps the column in step with the NVarChar 100
        /// parameters that Create and Update bind.
        /// </summary>
        public DiaryEntrySqlDataSession()
            : base()
        {
            //change the size of the subject column to 100
            AlterColumnSize("diaryentry", "subject", 100);
        }

        protected override List<TableDescriptor> GetTableDescriptors()
        {
            List<TableDescriptor.ColumnDescriptor> columnContainer = new List<TableDescriptor.ColumnDescriptor>();
            // Columns added later are NOT NULL with defaults, so older rows read back as an empty
            // subject or a zero decimal instead of DBNull, which the direct casts in
            // MakeDiaryEntries could not convert.
            columnContainer.Add(new TableDescriptor.ColumnDescriptor("subject", "ALTER TABLE diaryentry ADD subject [NVarChar](100) NOT NULL DEFAULT('')", "Unknown"));
            columnContainer.Add(new TableDescriptor.ColumnDescriptor("createdate", "ALTER TABLE diaryentry ADD createdate decimal(18, 0) not null DEFAULT(0)", "2007.6"));
            columnContainer.Add(new TableDescriptor.ColumnDescriptor("modifydate", "ALTER TABLE diaryentry ADD modifydate decimal(18, 0) not null DEFAULT(0)", "2007.6"));

            List<TableDescriptor> tableContainer = new List<TableDescriptor>();
            // One descriptor covers the diaryentry table and carries the three column descriptors
            // built above.
            var oTableDescriptor = new TableDescriptor("DIARYENTRY", getCreateSqlText(), columnContainer);
            tableContainer.Add(oTableDescriptor);
            return tableContainer;
        }

        private string getCreateSqlText()
        {
            StringBuilder oStringBuilder = new StringBuilder();
            return oStringBuilder.ToString();
        }

        /// <summary>
        /// Writes the statement text at Info level behind a fixed prefix.
        /// </summary>
        private void logSql(string sql)
        {
            CMSLogger.Logger.Info("About to execute SQL - " + sql);
        }

        #region IDiaryEntryDataSession Members

        /// <summary>
        /// Assigns a fresh id from UidGenerater and stamps LastModifiedDate with the current time
        /// before inserting, so the caller's object holds the new id and time even if the insert
        /// then fails. The same timestamp is written to both createdate and modifydate, so a new
        /// row starts with equal dates. User and From are read for their ID, so a null in either
        /// fails inside the try and is rethrown as CreateException like any other error, after
        /// logging the name and type.
        /// </summary>
        public void Create(ref DiaryEntryInfo diaryEntryInfo)
        {
            try
            {
                using (SqlConnection sqlConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, sqlConnection))
                    {
                        diaryEntryInfo.ID = UidGenerater.Instance.Next;
                        diaryEntryInfo.LastModifiedDate = DateTime.Now;
                        cmd.CommandText = "INSERT INTO [diaryentry] ([id], [subject], [name], [startdate], [enddate], [type], [userid], [fromid], [createdate], [modifydate]) VALUES (@id, @subject, @name, @startdate, @enddate, @type, @userid, @fromid, @createdate, @modifydate)";
                        cmd.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = diaryEntryInfo.ID;
                        cmd.Parameters.Add("@subject", System.Data.SqlDbType.NVarChar, 100).Value = diaryEntryInfo.Subject;
                        // The name column receives Name here, while MakeDiaryEntries reads the
                        // same column back into Text.
                        cmd.Parameters.Add("@name", System.Data.SqlDbType.NText, 1000).Value = diaryEntryInfo.Name;
                        cmd.Parameters.Add("@startdate", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(diaryEntryInfo.StartDate);
                        cmd.Parameters.Add("@enddate", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(diaryEntryInfo.EndDate);
                        cmd.Parameters.Add("@type", System.Data.SqlDbType.Int).Value = (int)diaryEntryInfo.Type;
                        cmd.Parameters.Add("@userid", System.Data.SqlDbType.Int).Value = diaryEntryInfo.User.ID;
                        cmd.Parameters.Add("@fromid", System.Data.SqlDbType.Int).Value = diaryEntryInfo.From.ID;
                        cmd.Parameters.Add("@createdate", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(diaryEntryInfo.LastModifiedDate);
                        cmd.Parameters.Add("@modifydate", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(diaryEntryInfo.LastModifiedDate);
                        // SqlCommand does not open its connection, so it is opened here; if
                        // ExecuteNonQuery throws before the explicit Close, the using blocks still
                        // close and dispose the connection.
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
                CMSLogger.Logger.Debug("Diary Entry created");
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Creating the Diary Entry " + diaryEntryInfo.Name + " of type " + diaryEntryInfo.Type.ToString(), e);
                throw new CreateException("Failed to create the Diary Entry due to: " + e.ToString());
            }
        }

        /// <summary>
        /// Create a new diary entry for an already linked diary, this includes adding recipients 
        /// </summary>
        /// <param name="diaryEntryInfo">the entry we are adding</param>
        /// <param name="linkID">we may be sending a new email, so this may be -1</param>
        /// <param name="originalRecipients">the list of original recipients to our diary entries, may be empty</param>
        public void CreateForNewRecipient(ref DiaryEntryInfo diaryEntryInfo, int linkID, ArrayList originalRecipients, int recipientConunt)
        {
            //this link id will have to change in this process for a new recipient
            this.Create(ref diaryEntryInfo);

            //if we are adding the inicial diary recipients in a condition of multiple recipients, we need to add the others inside our transaction
            //if linkID is -1 we are using the first diary entry, that is no longer going to be here so we need to connect the infoID's 
            //together for the one diary entry since we won't be using the originals diary id
            if (linkID == -1 && recipientConunt > 1)
            {
                // Link with -1 creates a fresh link id for the first recipient, and reading it
                // back with GetDiaryEntryLinkID makes every later recipient, and finally the new
                // entry, join that same link. For recipients 11 and 12 and a new entry 20, the
                // first pass inserts (X, 11) with a generated X, then (X, 12) and (X, 20) follow,
                // provided entry 11 had no earlier diary_info row. If a Link call fails it only
                // logs, the read-back yields -1, and the next Link starts another new group.
                foreach (int id in originalRecipients)
                {
                    Link(id, linkID);
                    linkID = GetDiaryEntryLinkID(id);
                }
                // The new entry already has its id from Create, which throws before any linking if
                // the insert fails; with an empty originalRecipients list the link is still -1
                // here and Link makes a new group holding this entry alone.
                Link(diaryEntryInfo.ID, linkID);
            }
            else
            {
                // A known link id is joined as it stands; -1 with a single recipient makes Link
                // generate a new group containing only this entry.
                Link(diaryEntryInfo.ID, linkID);
            }
        }

        //delete a specific diary by ID from the database, this is direct deletion, and has no effect on other diary entries
        public void Delete(int diaryID)
        {
            // Removes only the diaryentry row; its diary_info row, relation rows and follow-up are
            // not touched here, which is why DeleteForRecipient clears them alongside this call.
            // An id that matches no row deletes nothing and raises no error.
            try
            {
                using (SqlConnection sqlConnection = ConnectionManager.NewConnection)
                {
                    var sql = string.Format("DELETE FROM [diaryentry] WHERE [id]={0}", diaryID);
                    using (SqlCommand cmd = new SqlCommand(sql, sqlConnection))
                    {
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
                CMSLogger.Logger.Debug("Diary Entry Deleted");
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Deleting the Diary Entry " + diaryID.ToString(), e);
                throw new DeleteException("Failed to delete the Diary Entry " + diaryID.ToString() + " due to: " + e.ToString());
            }
        }

        //delete a the requested recipient info, since this has no effect on other recipients within the same diary entry
        public void DeleteForRecipient(int infoID, int userID, int linkID, List<ICaseInfoDescriptor> attachedCases, List<IClientInfoDescriptor> attachedClients,
            List<IDDInfoDescriptor> attachedContacts, List<IDocumentInfoDescriptor> attachedDocuments, int loggedOnUserID)
        {
            try
            {
                // Resolves which entry to delete: among the entries linked under linkID, the first
                // one whose owner is userID wins. For link 7 holding entries 11 owned by user 3
                // and 12 owned by user 5, userID 5 selects 12. Since GetInfoIDsByLinkID swallows
                // errors, a failed lookup looks the same as an empty link.
                var infoIDs = GetInfoIDsByLinkID(linkID);
                var diaryEntryId = -1;
                //find the correct info associated with this specific link id
                foreach (var id in infoIDs)
                {
                    diaryEntryId = FindIDByUserID(id, userID);
                    if (diaryEntryId != -1)
                    {
                        break;
                    }
                }

                //we may be passing a diaryEntryId as the linkID, so just delete that as we haven't attached any recpients defined by infoIDs yet
                if (diaryEntryId == -1)
                {
                    diaryEntryId = linkID;
                }

                // The row is deleted first, then its diary_info row; DeleteLink logs rather than
                // throws, so a failed link removal does not stop the relation cleanup below.
                Delete(diaryEntryId);
                DeleteLink(diaryEntryId);

                // Relation rows are removed pair by pair only for the descriptors the caller
                // passes in, so any attachment missing from these lists stays in its table.
                foreach (IClientInfoDescriptor descriptor in attachedClients)
                {
                    DiaryEntryClientDataSession.Instance.Delete(diaryEntryId, descriptor.ID);
                }
                foreach (ICaseInfoDescriptor descriptor in attachedCases)
                {
                    DiaryEntryCaseDataSession.Instance.Delete(diaryEntryId, descriptor.ID);
                }
                foreach (IDocumentInfoDescriptor descriptor in attachedDocuments)
                {
                    DiaryEntryDocumentDataSession.Instance.Delete(diaryEntryId, descriptor.ID);
                }
                foreach (IDDInfoDescriptor descriptor in attachedContacts)
                {
                    DiaryEntryContactDataSession.Instance.Delete(diaryEntryId, descriptor.ID);
                }
                //delete any follow up attached to this diary
                FollowUpDataSession.Instance.Delete(diaryEntryId, "oe.appointment");
                //fire off an object event so any interested party can pick up on the change
                NotificationMgmtSession notificationMgmtSession = (NotificationMgmtSession)SessionResolver.Resolve(typeof(NotificationMgmtSession), "NotificationMgmtSession");
                // Only the id is set on the event payload because the row is already gone;
                // listeners receive the deleted id together with the acting user.
                var diaryEntryInfo = new DiaryEntryInfo();
                diaryEntryInfo.ID = diaryEntryId;
                notificationMgmtSession.Fire(new ObjectEventArgs(NotificationClass.DIARY, NotificationType.DELETE, diaryEntryInfo, loggedOnUserID));

            }
            catch (Exception e)
            {
                // Errors are logged and rethrown as DeleteException. A failure partway through
                // leaves the earlier deletions in place.
                CMSLogger.Logger.Error(e);
                throw new DeleteException("Failed to delete the Diary Entry for link " + linkID.ToString() + " due to: " + e.ToString());
            }
        }

        public void Update(ref DiaryEntryInfo diaryEntryInfo)
        {
            // The null check sits outside the try so that the catch block can safely read ID for
            // its message.
            if (diaryEntryInfo == null)
            {
                throw new UpdateException("A valid Diary Entry must be supplied.");
            }
            try
            {
                // The new modification time is written onto the caller's object before the command
                // runs, so it stays changed even when the update fails.
                diaryEntryInfo.LastModifiedDate = DateTime.Now;
                using (SqlConnection sqlConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, sqlConnection))
                    {
                        // userid, fromid and createdate are not in the SET list, so owner, sender
                        // and creation time stay as Create wrote them. An id matching no row
                        // updates nothing and raises no error.
                        cmd.CommandText = "UPDATE [diaryentry] SET [subject]=@subject, [name]=@name, [startdate]=@startdate, [enddate]=@enddate, [type]=@type, [modifydate]=@modifydate WHERE [id]=@id";
                        cmd.Parameters.Add("@subject", System.Data.SqlDbType.NVarChar, 100).Value = diaryEntryInfo.Subject;
                        cmd.Parameters.Add("@name", System.Data.SqlDbType.NText, 1000).Value = diaryEntryInfo.Name;
                        cmd.Parameters.Add("@startdate", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(diaryEntryInfo.StartDate);
                        cmd.Parameters.Add("@enddate", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(diaryEntryInfo.EndDate);
                        cmd.Parameters.Add("@type", System.Data.SqlDbType.Int).Value = (int)diaryEntryInfo.Type;
                        cmd.Parameters.Add("@modifydate", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(diaryEntryInfo.LastModifiedDate);
                        cmd.Parameters.Add("@id", System.Data.SqlDbType.Int).Value = diaryEntryInfo.ID;
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
                CMSLogger.Logger.Debug("Diary Entry Updated");
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Updating the Diary Entry " + diaryEntryInfo.ID.ToString(), e);
                throw new UpdateException("Failed to update the Diary Entry " + diaryEntryInfo.ID.ToString() + " due to: " + e.ToString());
            }
        }

        /// <summary>
        /// Returns every entry id in ascending order. There is no catch here, so SQL errors reach
        /// the caller unwrapped, and the connection comes from MakeSqlConnection instead of the
        /// NewConnection property the other methods use.
        /// </summary>
        public List<int> GetAllAppointmentIds()
        {
            var retValue = new List<int>();
            using (var conn = ConnectionManager.GetInstance().MakeSqlConnection())
            using (var cmd = new SqlCommand(@"SELECT [id] FROM [dbo].[diaryentry] ORDER BY [id] ASC", conn))
            {
                cmd.Connection.Open();
                var objReader = cmd.ExecuteReader();
                while (objReader.Read())
                {
                    retValue.Add((int)objReader[0]);
                }
            }
            return retValue;
        }

        /// <summary>
        /// Builds a light descriptor holding only id and subject, or returns null when no row
        /// matches; errors are not caught.
        /// </summary>
        public IAppointmentInfoDescriptor GetDescriptor(int id)
        {
            using (SqlConnection sqlConnection = ConnectionManager.NewConnection)
            {
                using (SqlCommand cmd = new SqlCommand(string.Format("SELECT * FROM [diaryentry] WHERE [id]={0}", id), sqlConnection))
                {
                    cmd.Connection.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    IAppointmentInfoDescriptor descriptor = reader.Read() ? new AppointmentInfoDescriptor((int)reader["id"], (string)reader["subject"]) : null;
                    reader.Close();
                    cmd.Connection.Close();
                    return descriptor;
                }
            }
        }

        /// <summary>
        /// Reads through MakeDiaryEntries and returns the entry only when exactly one row came
        /// back, otherwise null, so a missing id gives null rather than an exception.
        /// </summary>
        public DiaryEntryInfo FindByPrimaryKey(int diaryEntryID)
        {
            try
            {
                using (SqlConnection sqlConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Format("SELECT * FROM [diaryentry] WHERE [id]={0}", diaryEntryID), sqlConnection))
                    {
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        ArrayList diaryEntryCollection = MakeDiaryEntries(reader);
                        reader.Close();
                        cmd.Connection.Close();
                        return diaryEntryCollection.Count == 1 ? (DiaryEntryInfo)diaryEntryCollection[0] : null;
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Querying for information on Diary Entries for " + diaryEntryID.ToString(), e);
                throw new FindException("Failed to find the Diary EntrY due to: " + e.ToString());
            }
        }

        /// <summary>
        /// A null user gives an empty list instead of an error. The WHERE clause keeps every entry
        /// that overlaps the window, not only those inside it: for a window of 1 Mar 00:00 to
        /// 23:59, an entry from 28 Feb 20:00 to 1 Mar 08:00 matches because it starts before the
        /// window ends and ends after the window starts.
        /// </summary>
        public ArrayList FindAll(IUserInfo userInfo, DateTime start, DateTime end)
        {
            if (userInfo == null)
            {
                return new ArrayList(0);
            }
            try
            {
                using (SqlConnection sqlConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, sqlConnection))
                    {
                        cmd.CommandText = "SELECT * FROM [diaryentry] WHERE [userid]=@userid AND [startdate]<=@endofday AND [enddate]>=@startofday";
                        cmd.Parameters.Add("@userid", System.Data.SqlDbType.Int).Value = userInfo.ID;
                        cmd.Parameters.Add("@startofday", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(start);
                        cmd.Parameters.Add("@endofday", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(end);
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        ArrayList diaryEntryCollection = MakeDiaryEntries(reader);
                        reader.Close();
                        cmd.Connection.Close();
                        return diaryEntryCollection;
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Querying for information on Diary Entries for " + userInfo.FriendlyName + " on " + start.ToShortDateString(), e);
                throw new FindException("Failed to find the Diary Entries due to: " + e.ToString());
            }
        }

        /// <summary>
        /// Same overlap test as the per-user overload, applied across all users.
        /// </summary>
        public ArrayList FindAll(DateTime start, DateTime end)
        {
            try
            {
                using (SqlConnection sqlConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, sqlConnection))
                    {
                        cmd.CommandText = "SELECT * FROM [diaryentry] WHERE [startdate]<=@endofday AND [enddate]>=@startofday";
                        cmd.Parameters.Add("@startofday", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(start);
                        cmd.Parameters.Add("@endofday", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(end);
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        ArrayList diaryEntryCollection = MakeDiaryEntries(reader);
                        reader.Close();
                        cmd.Connection.Close();
                        return diaryEntryCollection;
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Querying for information on Diary Entries for " + start.ToShortDateString(), e);
                throw new FindException("Failed to find the Diary Entries due to: " + e.ToString());
            }
        }

        /// <summary>
        /// Widens a single date to its whole day through StartOfDay and EndOfDay, then runs the
        /// per-user overlap search.
        /// </summary>
        public ArrayList FindAll(IUserInfo userInfo, DateTime date)
        {
            return FindAll(userInfo, DateTimeUtil.StartOfDay(date), DateTimeUtil.EndOfDay(date));
        }

        /// <summary>
        /// Unlike FindAll, this keeps only entries lying wholly inside the month of date, so an
        /// entry from 30 Jan to 1 Feb is returned for neither January nor February. Only the two
        /// date columns are fetched, and MakeDiaryDates expands each pair into the calendar days it
        /// covers.
        /// </summary>
        public List<DateTime> FindDatesForMonth(IUserInfo userInfo, DateTime date)
        {
            try
            {
                using (SqlConnection sqlConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, sqlConnection))
                    {
                        cmd.CommandText = "SELECT [startdate],[enddate] FROM [diaryentry] WHERE [userid]=@userid AND [startdate]>=@startdate AND [enddate]<=@enddate";
                        cmd.Parameters.Add("@userid", System.Data.SqlDbType.Int).Value = userInfo.ID;
                        cmd.Parameters.Add("@startdate", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(DateTimeUtil.StartOfMonth(date));
                        cmd.Parameters.Add("@enddate", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(DateTimeUtil.EndOfMonth(date));
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        List<DateTime> diaryDateCollection = MakeDiaryDates(reader);
                        reader.Close();
                        cmd.Connection.Close();
                        return diaryDateCollection;
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Querying for information on Diary Dates for " + userInfo.FriendlyName + " on " + date.ToShortDateString(), e);
                throw new FindException("Failed to find the Diary Entries due to: " + e.ToString());
            }
        }

        /// <summary>
        /// Same whole-month containment test as the per-user overload, applied across all users.
        /// </summary>
        public List<DateTime> FindDatesForMonth(DateTime date)
        {
            try
            {
                using (SqlConnection sqlConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, sqlConnection))
                    {
                        cmd.CommandText = "SELECT [startdate],[enddate] FROM [diaryentry] WHERE [startdate]>=@startdate AND [enddate]<=@enddate";
                        cmd.Parameters.Add("@startdate", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(DateTimeUtil.StartOfMonth(date));
                        cmd.Parameters.Add("@enddate", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(DateTimeUtil.EndOfMonth(date));
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        List<DateTime> diaryDateCollection = MakeDiaryDates(reader);
                        reader.Close();
                        cmd.Connection.Close();
                        return diaryDateCollection;
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Querying for information on Diary Dates for " + date.ToShortDateString(), e);
                throw new FindException("Failed to find the Diary Entries due to: " + e.ToString());
            }
        }

        /// <summary>
        /// The LEFT JOIN with IS NULL keeps only entries that have no diarysync row naming them,
        /// for the given user and starting strictly after fromDate; an entry starting exactly at
        /// fromDate is excluded.
        /// </summary>
        public ArrayList FindUnSynchronised(int userId, DateTime fromDate)
        {
            try
            {
                using (SqlConnection sqlConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, sqlConnection))
                    {
                        cmd.CommandText = "SELECT * FROM [diaryentry] T1 LEFT JOIN [diarysync] T2 ON T1.ID = T2.diaryentityid WHERE T2.diaryentityid IS NULL AND T1.userid=@userid AND T1.startdate>@fromdate";
                        cmd.Parameters.Add("@userid", System.Data.SqlDbType.Int).Value = userId;
                        cmd.Parameters.Add("@fromdate", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(fromDate);
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        ArrayList diaryEntryCollection = MakeDiaryEntries(reader);
                        reader.Close();
                        cmd.Connection.Close();
                        return diaryEntryCollection;
                    }
                }
            }
            catch (Exception e)
            {
                // Unlike the other finders, the thrown FindException carries only this fixed
                // message; the underlying exception goes to the log alone.
                String sLogFile = "Failed to find the unsynchronised Diary Entries.";
                CMSLogger.Logger.Error(sLogFile, e);
                throw new FindException(sLogFile);
            }
        }

        /// <summary>
        /// Find all the diary entries which have a follow up associated with them for the given period and user.
        /// </summary>
        public ArrayList FindDiaryFollowUps(IUserInfo userInfo, DateTime start, DateTime end)
        {
            // Failures are logged and never thrown, so the caller receives whatever rows were
            // built before the error, possibly an empty list.
            ArrayList entries = new ArrayList();

            try
            {
                using (SqlConnection sqlConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Empty, sqlConnection))
                    {
                        // The filter is on the follow-up's userid, not the entry's, with the same
                        // overlap test as FindAll. The join is on followup.info_id, so an entry
                        // with several matching follow-ups appears once for each of them.
                        cmd.CommandText = "SELECT * FROM [diaryentry], [followup] WHERE [diaryentry].[id] = [followup].[info_id] AND [followup].[userid] = @userid AND [startdate]<=@end AND [enddate]>=@start ";
                        cmd.Parameters.Add("@userid", System.Data.SqlDbType.Int).Value = userInfo.ID;
                        cmd.Parameters.Add("@start", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(start);
                        cmd.Parameters.Add("@end", System.Data.SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(end);
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        // Rows are built here rather than through MakeDiaryEntries: User and From
                        // are loaded as full user records and the follow-up is attached, costing
                        // three further lookups per row, while CreatedDate is left unset.
                        while (reader.Read())
                        {
                            DiaryEntryInfo e = new DiaryEntryInfo();
                            e.ID = (int)reader["id"];
                            e.Subject = (string)reader["subject"];
                            e.Text = (string)reader["name"];
                            e.StartDate = DateTimeUtil.ToDateTime((decimal)reader["startdate"]);
                            e.EndDate = DateTimeUtil.ToDateTime((decimal)reader["enddate"]);
                            e.Type = (DiaryEntryType)reader["type"];
                            e.User = UserDataSession.Instance.FindByPrimaryKey((int)reader["userid"]);
                            e.From = UserDataSession.Instance.FindByPrimaryKey((int)reader["fromid"]);
                            e.LastModifiedDate = DateTimeUtil.ToDateTime((decimal)reader["modifydate"]);
                            e.CopyFollowUp(FollowUpDataSession.Instance.GetFollowUpByID(e.ID, e.ModelId));
                            entries.Add(e);
                        }
                        reader.Close();
                        cmd.Connection.Close();
                    }
                }
            }
            catch (SqlException e)
            {
                CMSLogger.Logger.Error("Failed to retrieve Diary Follow Ups", e);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to retrieve Diary Follow Ups", e);
            }

            return entries;
        }

        /// <summary>
        /// GetInfoIDsByLinkID already catches its own errors, so this returns the entry ids under
        /// the link, or an empty list when there are none or the query failed.
        /// </summary>
        public List<int> GetAppointmentIDs(int linkID)
        {
            var retValue = new List<int>();
            try
            {
                retValue = GetInfoIDsByLinkID(linkID);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }

            return retValue;
        }

        //returns -1 if it cannot find this id
        public int GetDiaryEntryLinkID(int appointmentID)
        {
            // -1 serves as both the not-found and the error result. When an entry has several
            // diary_info rows the first row read wins, and no ORDER BY decides which row that is.
            var retValue = -1;
            try
            {
                using (var sqlConnection = ConnectionManager.NewConnection)
                {
                    using (var cmd = new SqlCommand(string.Format("SELECT [id] FROM [diary_info] WHERE [infoid]={0}", appointmentID), sqlConnection))
                    {
                        cmd.Connection.Open();
                        var reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            retValue = (int)reader["id"];
                            if (retValue != -1)
                            {
                                break;
                            }
                        }
                        reader.Close();
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
            return retValue;
        }
        #endregion

        #region Internal Methods

        protected List<DateTime> MakeDiaryDates(SqlDataReader reader)
        {
            List<DateTime> diaryDateCollection = new List<DateTime>();
            while (reader.Read())
            {
                // Expand the startdate / enddate combination to return a full list of dates.
                DateTime startDate = DateTimeUtil.ToDateTime((decimal)reader["startdate"]);
                DateTime endDate = DateTimeUtil.ToDateTime((decimal)reader["enddate"]);
                // Subtracting the two midnights rather than the full times counts calendar days
                // crossed whatever the clock times are. If the end falls on an earlier day than
                // the start, Days is negative and the loop adds nothing for that row.
                TimeSpan oiTimeSpan = new TimeSpan((endDate.Date.Ticks - startDate.Date.Ticks));

                // Each entry is expanded into every calendar day it touches. For 30 Jan 22:00 to 1
                // Feb 01:00 the span between the calendar dates is 2 days, so Days is 2 and the loop adds 30 Jan, 31
                // Jan and 1 Feb. The list keeps the order in which days are first seen and is not
                // sorted.
                for (Int32 iIndex = 0; iIndex <= oiTimeSpan.Days; ++iIndex)
                {
                    // Days are stepped from the start's calendar day; Contains scans the list
                    // linearly, so the cost grows with the number of distinct days collected.
                    DateTime oDate = startDate.AddDays(iIndex).Date;

                    // Only add unique dates, i.e. avoid multiple event days being added twice.
                    if (!diaryDateCollection.Contains(oDate))
                        diaryDateCollection.Add(oDate);
                }
            }
            return diaryDateCollection;
        }

        protected ArrayList MakeDiaryEntries(SqlDataReader reader)
        {
            // The tick count taken before reading feeds the elapsed time reported in the debug
            // message below.
            long now = DateTime.Now.Ticks;
            ArrayList diaryEntryCollection = new ArrayList();
            while (reader.Read())
            {
                DiaryEntryInfo e = new DiaryEntryInfo();
                e.ID = (int)reader["id"];
                e.Subject = (string)reader["subject"];
                e.Text = (string)reader["name"];
                e.StartDate = DateTimeUtil.ToDateTime((decimal)reader["startdate"]);
                e.EndDate = DateTimeUtil.ToDateTime((decimal)reader["enddate"]);
                e.Type = (DiaryEntryType)reader["type"];
                // Only the ids of User and From are filled in; the user records are not loaded as
                // in FindDiaryFollowUps, so callers that need names or other details must fetch
                // the users themselves.
                e.User.ID = (int)reader["userid"];
                e.From.ID = (int)reader["fromid"];
                e.LastModifiedDate = DateTimeUtil.ToDateTime((decimal)reader["modifydate"]);
                // createdate must be present in every result passed here; each caller selects all
                // columns of diaryentry, so it is.
                e.CreatedDate = DateTimeUtil.ToDateTime((decimal)reader["createdate"]);
                diaryEntryCollection.Add(e);
            }
            // The timing message is only built when debug logging is enabled, which avoids the
            // string work otherwise.
            if (CMSLogger.Logger.IsDebugEnabled)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("MakeDiaryEntries:");
                sb.Append("Converted ");
                sb.Append(diaryEntryCollection.Count);
                sb.Append(" diary in ");
                sb.Append(new TimeSpan((DateTime.Now.Ticks - now)).ToString());
                CMSLogger.Logger.Debug(sb.ToString());
            }
            return diaryEntryCollection;
        }

        /// <summary>
        /// Find all the info id's that are associated with a link id.
        /// </summary>
        /// <param name="linkID">the link id as stored in this table</param>
        /// <returns>all the info id's associated with this link id</returns>
        private List<int> GetInfoIDsByLinkID(int linkID)
        {
            // Errors are logged and the ids gathered so far are returned, so an empty list means
            // either no rows or a failure. The id is placed into the SQL text as an integer.
            var retValue = new List<int>();
            try
            {
                using (var sqlConnection = ConnectionManager.NewConnection)
                {
                    using (var cmd = new SqlCommand(string.Format("Select distinct [infoid] from [diary_info] where [id]={0}", linkID), sqlConnection))
                    {
                        cmd.Connection.Open();
                        var reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            var infoID = (int)reader["infoid"];
                            // Keeps each entry id once, as the DISTINCT in the query already does.
                            if (!retValue.Contains(infoID))
                            {
                                retValue.Add(infoID);
                            }
                        }
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }

            return retValue;
        }

        /// <summary>
        /// This is just one of the recipients who have accepted responsibility for this appointment.
        /// </summary>
        /// <param name="id">the diary entry note which is being accepted</param>
        /// <param name="userid">the user accepting the appointment</param>
        /// <returns>the id of the diary entry for this user and note</returns>
        internal int FindIDByUserID(int id, int userid)
        {
            // Confirms that entry id belongs to userid: the query matches on both columns, so it
            // returns id itself when the owner matches and InfoBase.INVALID_ID when it does not or
            // the query fails.
            try
            {
                using (SqlConnection sqlConnection = ConnectionManager.NewConnection)
                {
                    using (SqlCommand cmd = new SqlCommand(string.Format("SELECT [id] FROM [diaryentry] WHERE [userid]={0} AND [id]={1}", userid, id), sqlConnection))
                    {
                        cmd.Connection.Open();
                        SqlDataReader reader = cmd.ExecuteReader();
                        int oID = reader.Read() ? (int)reader["id"] : InfoBase.INVALID_ID;
                        reader.Close();
                        cmd.Connection.Close();
                        return oID;
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return InfoBase.INVALID_ID;
            }
        }

        /// <summary>
        /// Delete the link between the primary key of diary entry, and the id's of the recipients
        /// </summary>
        /// <param name="infoID">the info id of the diary entry in diaryentry table</param>
        private void DeleteLink(int infoID)
        {
            // Removes every diary_info row for the entry, whatever link id it sits under; errors
            // are logged, not thrown, so callers carry on with their next step.
            try
            {
                using (var sqlConnection = ConnectionManager.NewConnection)
                {
                    using (var cmd = new SqlCommand(string.Format("DELETE FROM [diary_info] WHERE [infoid]={0}", infoID), sqlConnection))
                    {
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Create a link between the primary key of diary entry, and the id's of the recipients
        /// </summary>
        /// <param name="infoID">the info id of the diary entry in diaryentry table</param>
        /// <param name="linkID">the link id, if -1 this will be generated, multiple diaryentry row can have this id</param>
        private void Link(int infoID, int linkID)
        {
            // A -1 link id is replaced with a fresh id from UidGenerater, starting a new group;
            // the generated id is not returned, so callers read it back with GetDiaryEntryLinkID.
            // Insert errors are logged and swallowed.
            try
            {
                if (linkID == -1)
                {
                    linkID = UidGenerater.Instance.Next;
                }

                using (var sqlConnection = ConnectionManager.NewConnection)
                {
                    using (var cmd = new SqlCommand(string.Format("Insert into [diary_info] ([id],[infoid]) values ({0},{1})", linkID, infoID), sqlConnection))
                    {
                        cmd.Connection.Open();
                        cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }
        #endregion
    }
}
