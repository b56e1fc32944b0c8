/*
 * Reads and writes dictation rows in a SQL Server table. Each method opens its own connection from
 * ConnectionManager, runs one parameterised statement inside using blocks, and disposes of both
 * when it returns. All the query methods turn result rows into DictationInfo objects through the
 * shared static MakeDictations. Failures are logged and rethrown as CreateException,
 * DeleteException, UpdateException or FindException carrying the original exception text.
 * GetTableDescriptors lists the columns of the dictation table together with the ALTER TABLE
 * statement that adds each one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Dictation;
using CMS.Business.Doc;
using CMS.Business.Exceptions;
using CMS.Business.User;
using CMS.Business.Util;


namespace CMS.Data.Dictation
{
  public class DictationSqlDataSession : ASqlDataTier, IDictationDataSession
  {
    public DictationSqlDataSession() {}

    /// <summary>
    /// Each ColumnDescriptor pairs a column name with the statement that adds it. Every added
    /// column is NOT NULL with a default (0, empty string or -1), so rows that already exist get a
    /// value and the non-nullable casts in MakeDictations do not fail. All entries describe the
    /// single table "dictation".
    /// </summary>
    protected override List<TableDescriptor> GetTableDescriptors()
    {
      List<TableDescriptor.ColumnDescriptor> descriptorList = new List<TableDescriptor.ColumnDescriptor>();
      descriptorList.Add(new TableDescriptor.ColumnDescriptor(
              "length",
              "ALTER TABLE dictation ADD length int NOT NULL DEFAULT('0')",
              "2007.5",
              null,
              null));

      descriptorList.Add(new TableDescriptor.ColumnDescriptor(
              "auto_complete_ref",
              "ALTER TABLE dictation ADD auto_complete_ref [NVarChar](50) NOT NULL DEFAULT('')",
              "2011.2",
              null,
              null));

      descriptorList.Add(new TableDescriptor.ColumnDescriptor(
              "auto_complete_ref_modelid",
              "ALTER TABLE dictation ADD auto_complete_ref_modelid [NVarChar](20) NOT NULL DEFAULT('')",
              "2011.2",
              null,
              null));

      descriptorList.Add(new TableDescriptor.ColumnDescriptor(
              "auto_complete_docid",
              "ALTER TABLE dictation ADD auto_complete_docid int NOT NULL DEFAULT('-1')",
              "2011.2",
               null,
               null));

      descriptorList.Add(new TableDescriptor.ColumnDescriptor(
              "generated_docid",
              "ALTER TABLE dictation ADD generated_docid int NOT NULL DEFAULT('-1')",
              "2011.2",
              null,
              null));

      TableDescriptor tableDescriptor = new TableDescriptor(
        "dictation",
        string.Empty,
        descriptorList);

      List<TableDescriptor> lstTblDescriptors = new List<TableDescriptor>();
      lstTblDescriptors.Add(tableDescriptor);
      return lstTblDescriptors;
    }

    #region IDictationDataSession Members

    public void Create(ref DictationInfo dictationInfo)
    {
      try
      {
        using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
        {
          string statement = "INSERT INTO dictation (id, name, creatorid, userid, caseid, documentid, priority, status, created, length, auto_complete_ref, auto_complete_ref_modelid, auto_complete_docid, generated_docid) " +
            "VALUES (@id, @name, @creatorid, @userid, @caseid, @documentid, @priority, @status, @created, @length, @autoref, @autorefmodel, @autodocid, @generateddocid)";

          using (SqlCommand command = new SqlCommand(statement, connection))
          {
            // Parameters are first added with placeholder values and then overwritten further
            // down. The first ten are overwritten by position, so these Add calls must stay in
            // this order: @id is 0 through @length at 9.
            command.Parameters.Add("@id", SqlDbType.Int).Value = 0;
            command.Parameters.Add("@name", SqlDbType.NVarChar, 150).Value = "";
            command.Parameters.Add("@creatorid", SqlDbType.Int).Value = -1;
            command.Parameters.Add("@userid", SqlDbType.Int).Value = -1;
            command.Parameters.Add("@caseid", SqlDbType.Int).Value = CaseInfo.INVALID_CASE_ID;
            command.Parameters.Add("@documentid", SqlDbType.Int).Value = DocumentHelper.INVALID_DOCUMENT_ID;
            command.Parameters.Add("@priority", SqlDbType.Int).Value = DictationPriority.Low;
            command.Parameters.Add("@status", SqlDbType.Int).Value = DictationStatus.Pending;
            command.Parameters.Add("@created", SqlDbType.DateTime).Value = DateTime.Now.Date;
            command.Parameters.Add("@length", SqlDbType.Int).Value = 0;
            command.Parameters.Add("@autoref", SqlDbType.NVarChar).Value = string.Empty;
            command.Parameters.Add("@autorefmodel", SqlDbType.NVarChar).Value = string.Empty;
            command.Parameters.Add("@autodocid", SqlDbType.Int).Value = -1;
            command.Parameters.Add("@generateddocid", SqlDbType.Int).Value = -1;

            // The new ID is taken from UidGenerater before the insert and written into the
            // caller's object through the ref parameter, so the caller sees it even if the insert
            // then fails.
            dictationInfo.ID = UidGenerater.Instance.Next;


            if (CMSLogger.Logger.IsDebugEnabled)
            {
              // Creator and User are dereferenced here and again below, so both must be non-null
              // before Create is called.
              CMSLogger.Logger.Debug
                ("Creating the Dictation "
                + dictationInfo.Name
                + " on behalf of " + dictationInfo.Creator.FriendlyName
                + " for " + dictationInfo.User.FriendlyName);
            }

            // A dictation with no case descriptor is stored with InfoBase.INVALID_ID in caseid.
            int casedescriptorid = InfoBase.INVALID_ID;
            if (dictationInfo.CaseDescriptor != null)
              casedescriptorid = dictationInfo.CaseDescriptor.ID;

            // Positional indexes 0 to 9 follow the Add order above; the four auto-complete
            // parameters are set by name, so their position does not matter.
            command.Parameters[0].Value = dictationInfo.ID;
            command.Parameters[1].Value = dictationInfo.Name;
            command.Parameters[2].Value = dictationInfo.Creator.ID;
            command.Parameters[3].Value = dictationInfo.User.ID;
            command.Parameters[4].Value = casedescriptorid;
            command.Parameters[5].Value = dictationInfo.Document.ID;
            command.Parameters[6].Value = dictationInfo.Priority;
            command.Parameters[7].Value = dictationInfo.Status;
            // Created is stored exactly as the caller set it; the placeholder DateTime.Now.Date is
            // always replaced.
            command.Parameters[8].Value = dictationInfo.Created;
            command.Parameters[9].Value = dictationInfo.Length;
            command.Parameters["@autoref"].Value = dictationInfo.AutoCompleteReference;
            command.Parameters["@autorefmodel"].Value = dictationInfo.AutoCompleteReferenceModelId;
            command.Parameters["@autodocid"].Value = dictationInfo.AutoCompleteDocumentId;
            command.Parameters["@generateddocid"].Value = dictationInfo.AutoCompleteGeneratedDocumentId;

            command.Connection.Open();
            command.ExecuteNonQuery();
            CMSLogger.Logger.Debug("Dictation successfully Created");
          }
        }
      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error("Creating the dictation " + dictationInfo.Name + " for creator " + dictationInfo.Creator.Name, e);
        throw new CreateException("Failed to create the dictation due to: " + e.ToString());
      }
    }

    /// <summary>
    /// Only the ID of the passed object is used; deleting an ID with no matching row runs without
    /// error and still logs success.
    /// </summary>
    public void Delete(ref DictationInfo dictationInfo)
    {
      try
      {
        using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
        {
          string statement = "DELETE FROM dictation where id=@id";

          using (SqlCommand command = new SqlCommand(statement, connection))
          {
            command.Connection.Open();

            // The parameter type is inferred from the int value, so @id is sent as an integer.
            command.Parameters.Add(new SqlParameter("@id", dictationInfo.ID));

            command.ExecuteNonQuery();
            CMSLogger.Logger.DebugFormat
              ("Dictation {0} successfully Deleted", dictationInfo.ID);
          }
        }
      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error("Deleting the dictation " + dictationInfo.ID.ToString(), e);
        throw new DeleteException
          ("Failed to delete the dictation " + dictationInfo.ID.ToString() +
          " due to: " + e.ToString());
      }
    }

    public void Update(ref DictationInfo dictationInfo)
    {
      // The null check sits before the try block, so this UpdateException is thrown directly and
      // never logged.
      if (dictationInfo == null)
      {
        throw new UpdateException("A valid client must be supplied.");
      }

      try
      {
        using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
        {
          // creatorid and created are not in the SET list, so an update never changes them and
          // they keep the values written by Create.
          string statement =
            "UPDATE dictation " +
            "SET name=@name, userid=@userid, caseid=@caseid, documentid=@documentid, priority=@priority, status=@status, length=@length, " +
            "auto_complete_ref=@autoref, auto_complete_ref_modelid=@autorefmodel, auto_complete_docid=@autodocid, generated_docid=@generateddocid " +
            "WHERE id=@id";

          using (SqlCommand command = new SqlCommand(statement, connection))
          {
            // As in Create, a missing case descriptor is stored as InfoBase.INVALID_ID.
            int casedescriptorid = InfoBase.INVALID_ID;
            if (dictationInfo.CaseDescriptor != null)
              casedescriptorid = dictationInfo.CaseDescriptor.ID;

            command.Parameters.Add("@name", SqlDbType.NVarChar, 150).Value = dictationInfo.Name;
            command.Parameters.Add("@userid", SqlDbType.Int).Value = dictationInfo.User.ID;
            command.Parameters.Add("@caseid", SqlDbType.Int).Value = casedescriptorid;
            command.Parameters.Add("@documentid", SqlDbType.Int).Value = dictationInfo.Document.ID;
            command.Parameters.Add("@priority", SqlDbType.Int).Value = dictationInfo.Priority;
            command.Parameters.Add("@status", SqlDbType.Int).Value = dictationInfo.Status;
            command.Parameters.Add("@length", SqlDbType.Int).Value = dictationInfo.Length;
            // The parameters here are matched by name, so unlike in Create their Add order does
            // not matter.
            command.Parameters.Add("@id", SqlDbType.Int).Value = dictationInfo.ID;
            command.Parameters.Add("@autoref", SqlDbType.NVarChar).Value = dictationInfo.AutoCompleteReference;
            command.Parameters.Add("@autorefmodel", SqlDbType.NVarChar).Value = dictationInfo.AutoCompleteReferenceModelId;
            command.Parameters.Add("@autodocid", SqlDbType.Int).Value = dictationInfo.AutoCompleteDocumentId;
            command.Parameters.Add("@generateddocid", SqlDbType.Int).Value = dictationInfo.AutoCompleteGeneratedDocumentId;

            command.Connection.Open();
            command.ExecuteNonQuery();
            CMSLogger.Logger.Debug("Dictation successfully updated");
          }
        }
      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error("Updating the dictation " + dictationInfo.ID.ToString(), e);
        throw new UpdateException
          ("Failed to update the dictation " + dictationInfo.ID.ToString()
          + " due to: " + e.ToString());
      }
    }

    /// <summary>
    /// Returns null, with a warning logged, when no row matches; otherwise it returns the first row
    /// that MakeDictations built.
    /// </summary>
    public DictationInfo FindByPrimaryKey(int id)
    {
      try
      {
        using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
        {
          string statement =
            "SELECT * FROM dictation WHERE id=@id";
          using (SqlCommand command = new SqlCommand(statement, connection))
          {
            command.Parameters.Add("@id", SqlDbType.Int).Value = id;
            command.Connection.Open();

            using (SqlDataReader reader = command.ExecuteReader())
            {
              ArrayList dictationList = MakeDictations(reader);
              if (dictationList.Count == 0)
              {
                CMSLogger.Logger.Warn
                  ("No dictation information found for dictation " + id.ToString());
                return null;
              }

              return (DictationInfo)dictationList[0];
            }
          }
        }
      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error("Querying for details of dictation " + id.ToString(), e);
        throw new FindException
          ("Failed to find the dictation " + id.ToString() +
          " due to: " + e.ToString());
      }
    }

    /// <summary>
    /// Returns dictations of every status for the creator, and an empty list when there are none.
    /// </summary>
    public ArrayList FindByCreatorID(int creatorID)
    {
      try
      {
        using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
        {
          string statement =
            "SELECT * FROM dictation WHERE creatorid=@creatorid";
          using (SqlCommand command = new SqlCommand(statement, connection))
          {
            command.Parameters.Add("@creatorid", SqlDbType.Int).Value = creatorID;
            command.Connection.Open();

            using (SqlDataReader reader = command.ExecuteReader())
            {
              ArrayList dictationList = MakeDictations(reader);
              return dictationList;
            }
          }
        }
      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error("Querying for details of dictations for creator " + creatorID.ToString(), e);
        throw new FindException
          ("Failed to find the dictations for creator " + creatorID.ToString()
          + " due to: " + e.ToString());
      }
    }

    /// <summary>
    /// Returns the user's dictations in any status except Complete; FindCompletedByUserID returns
    /// the matching complementary set.
    /// </summary>
    public ArrayList FindByUserID(int userID)
    {
      try
      {
        using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
        {
          string statement =
            "SELECT * FROM dictation WHERE userid=@userid AND status!=@status";
          using (SqlCommand command = new SqlCommand(statement, connection))
          {
            command.Parameters.Add("@userid", SqlDbType.Int).Value = userID;
            command.Parameters.Add("@status", SqlDbType.Int).Value = DictationStatus.Complete;
            command.Connection.Open();

            using (SqlDataReader reader = command.ExecuteReader())
            {
              ArrayList dictationList = MakeDictations(reader);
              return dictationList;
            }
          }
        }
      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error("Querying for details of dictations for user " + userID.ToString(), e);
        throw new FindException
          ("Failed to find the dictations for user " + userID.ToString()
          + " due to: " + e.ToString());
      }
    }

    /// <summary>
    /// Returns only the user's dictations whose status is Complete.
    /// </summary>
    public ArrayList FindCompletedByUserID(int userID)
    {
      try
      {
        using (SqlConnection refConn = ConnectionManager.GetInstance().MakeSqlConnection())
        {
          string statement = "SELECT * FROM dictation WHERE status=@status AND userid=@userid";

          using (SqlCommand command = new SqlCommand(statement, refConn))
          {
            command.Parameters.Add("@status", SqlDbType.Int).Value = DictationStatus.Complete;
            command.Parameters.Add("@userid", SqlDbType.Int).Value = userID;
            command.Connection.Open();

            using (SqlDataReader reader = command.ExecuteReader())
            {
              ArrayList dictationList = MakeDictations(reader);
              return dictationList;
            }
          }
        }
      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error("Querying for details of completed dictations for user " + userID.ToString(), e);
        throw new FindException
          ("Failed to find the completed dictations for user " + userID.ToString()
          + " due to: " + e.ToString());
      }
    }


    /// <summary>
    /// The cutoff is cut down to midnight of its day before the comparison, so a cutoff at 15:30 on
    /// some day matches only rows created before that day's midnight. Rows created earlier on that
    /// same day are not returned.
    /// </summary>
    public ArrayList GetAllCompletedDictationsOlderThan(DateTime cutoffDate)
    {
      try
      {
        using (SqlConnection refConn = ConnectionManager.GetInstance().MakeSqlConnection())
        {
          string statement = "SELECT * FROM dictation WHERE status=@status AND created<@created";

          using (SqlCommand command = new SqlCommand(statement, refConn))
          {
            command.Parameters.Add("@status", SqlDbType.Int).Value = DictationStatus.Complete;
            command.Parameters.Add("@created", SqlDbType.DateTime).Value = cutoffDate.Date;

            command.Connection.Open();

            using (SqlDataReader reader = command.ExecuteReader())
            {
              ArrayList dictationList = MakeDictations(reader);
              return dictationList;
            }
          }
        }
      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error("Querying for details of completed dictations for cutoff date " + cutoffDate.ToShortDateString(), e);
        throw new FindException
          ("Failed to find the completed dictations for cutoff date " + cutoffDate.ToShortDateString()
          + " due to: " + e.ToString());
      }
    }

    /// <summary>
    /// Loads every row in the table, which also costs one case-descriptor lookup per row in
    /// MakeDictations.
    /// </summary>
    public ArrayList FindAll()
    {
      try
      {

        using (SqlConnection refConn = ConnectionManager.GetInstance().MakeSqlConnection())
        {
          string statement = "SELECT * FROM dictation";

          using (SqlCommand command = new SqlCommand(statement, refConn))
          {
            command.Connection.Open();

            using (SqlDataReader reader = command.ExecuteReader())
            {
              ArrayList dictationList = MakeDictations(reader);
              return dictationList;
            }
          }
        }
      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error("Querying for details on all dictations", e);
        throw new FindException
          ("Failed to find all dictations due to: " + e.ToString());
      }
    }
    


    /// <summary>
    /// Reads the reader until it is exhausted and builds one DictationInfo per row, returning an
    /// empty list when there are none. The casts assume every column is non-null and of the
    /// expected SQL type. Creator, User and Document receive only their IDs; the case descriptor is
    /// fully resolved through DDCaseMgmtSession, one lookup per row.
    /// </summary>
    public static ArrayList MakeDictations(SqlDataReader reader)
    {
      // Start time in ticks, used only for the timing in the debug log below.
      long ticks = System.DateTime.Now.Ticks;
      ArrayList dictations = new ArrayList();

      while (reader.Read())
      {
        DictationInfo info = new DictationInfo((int)reader["id"], (string)reader["name"]);

        info.Creator.ID = (int)reader["creatorid"];
        info.User.ID = (int)reader["userid"];

        ICaseInfoDescriptor caseDescriptor
          = DDCaseMgmtSession.Session.GetCaseDescriptorById((int)reader["caseid"]);
        info.CaseDescriptor = caseDescriptor;

        info.Document.ID = (int)reader["documentid"];
        // Priority and status are stored as ints and cast straight to their enums, so stored
        // values outside the enums are not rejected.
        info.Priority = (DictationPriority)reader["priority"];
        info.Status = (DictationStatus)reader["status"];
        // The stored created value is passed through DateTimeUtil.AsUtcDt before it is set on the
        // object.
        info.Created = DateTimeUtil.AsUtcDt((DateTime)reader["created"]);
        info.Length = (int)reader["length"];
        info.AutoCompleteReference = (string)reader["auto_complete_ref"];
        info.AutoCompleteReferenceModelId = (string)reader["auto_complete_ref_modelid"];
        info.AutoCompleteDocumentId = (int)reader["auto_complete_docid"];
        info.AutoCompleteGeneratedDocumentId = (int)reader["generated_docid"];

        dictations.Add(info);
      }

      if (CMSLogger.Logger.IsDebugEnabled)
      {
        // The tick difference is turned into a TimeSpan at 100 nanoseconds per tick, so a
        // difference of 10,000,000 ticks is logged as one second.
        CMSLogger.Logger.Debug
          ("MakeDictations:Converted " + dictations.Count + " objects in " +
          new TimeSpan(System.DateTime.Now.Ticks - ticks));
      }

      return dictations;
    }

    #endregion
  }
}
