/*
 * Stores workflow activity requests as rows of the WORKFLOWINSTANCEREQUEST table in SQL Server and
 * rebuilds them as request objects. The one shared instance is built on first use of the class.
 * Its constructor checks the schema once, creating the table or adding and resizing columns before
 * any query runs. Save writes a request by deleting any row with its ID and inserting a fresh one.
 * It stores the concrete class name and the serialized data so ToActivityRequest can later
 * recreate the same type through reflection. Each query and update method catches and logs its own
 * exceptions and reports failure as false, null or an invalid ID instead of throwing.
 */
using System;
using System.IO;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Generic;

using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Data.User;

namespace CMS.Data.Workflow
{
	/// <summary>
	/// SQL variant of ActivityRequestPersistence
	/// </summary>
	public class ActivityRequestPersistence
	{
		#region Public Properties

		/// <summary>
		/// Shared instance; the first read runs the static field initializer and, with it, the
		/// schema check in the private constructor.
		/// </summary>
		public static ActivityRequestPersistence Instance
		{
			get { return instance; }
		}

		#endregion

		#region Construction/Destruction

		/// <summary>
		/// Private, so only the static field creates the object. A failed or throwing schema check
		/// is logged and swallowed, so the instance still exists and later calls report their own
		/// errors.
		/// </summary>
		private ActivityRequestPersistence()
		{
			// ensure database is set up correctly at start-up
			try
			{
				if (!ValidateDatabase())
				{
					CMSLogger.Logger.Error("The database is out of sync and connection be automatically upgraded."); 
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
			}
		}

		#endregion

		#region Private Methods/Properties

		/// <summary>
		/// Adds source_modelid when sp_columns returns no row for it; the not-null column with an
		/// empty-string default lets existing rows take the new column without values of their own.
		/// </summary>
		private void VerifyModelIdColumn()
		{
			// verify column exists - if not add it
			bool columnexists = false;
			using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
			{
				using (SqlCommand command = new SqlCommand("sp_columns [workflowinstancerequest], @column_name=[source_modelid]", connection))
				{
					connection.Open();
					SqlDataReader reader = command.ExecuteReader();
					columnexists = reader.Read();
				}
			}

			if (!columnexists)
			{
				// add the column
				using (SqlConnection connection = ConnectionManager.GetInstance().MakeSqlConnection())
				{
					using (SqlCommand command = new SqlCommand("alter table workflowinstancerequest add [source_modelid] [NVarChar](20) not null default('')", connection))
					{
						connection.Open();
						command.ExecuteNonQuery();
					}
				}
			}

		}

		/// <summary>
		/// Brings the table to the shape Save and ToActivityRequest expect. It returns false only
		/// when no connection could be made and true otherwise. An existing table gets the
		/// broadcast pair if broadcast is missing, gets source_modelid and requestname resized to
		/// 100 and 500 characters, and gets the model id column check. A missing table is created
		/// with all ten columns.
		/// </summary>
		private bool ValidateDatabase()
		{
			SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection();
			if( conn == null )
			{
				return false;
			}

			// check if the table is there
			conn.Open();
			SqlCommand cmd = new SqlCommand(null, conn);
			cmd.CommandText = "SELECT * FROM sysobjects WHERE name='workflowinstancerequest'";
			conn.Close();

			// The table counts as existing when sysobjects returns any row named
			// workflowinstancerequest.
			conn.Open();
			SqlDataReader reader = cmd.ExecuteReader();
			bool exists = reader.Read();
			reader.Close();
			conn.Close();

			if( exists )
			{
				// check if the table has been altered - if not alter it
				cmd = new SqlCommand(null, conn);
				cmd.CommandText = "sp_columns [workflowinstancerequest], @column_name='broadcast'";
				cmd.Connection.Open();
				reader = cmd.ExecuteReader();
				bool columnExists = reader.Read();
				reader.Close();
				cmd.Connection.Close();

				// Both broadcast columns are added together, keyed on broadcast alone; the
				// defaults 0 and -1 fill rows already in the table.
				if (!columnExists)
				{
					List<string> sqlCommands = new List<string>();
					sqlCommands.Add("alter table [workflowinstancerequest] add [broadcast] bit not null default(0)");
					sqlCommands.Add("alter table [workflowinstancerequest] add [broadcastid] int not null default(-1)");

					foreach (string sqlText in sqlCommands)
					{
						cmd = new SqlCommand(sqlText, conn);
						cmd.Connection.Open();
						cmd.ExecuteNonQuery();
						cmd.Connection.Close();
					}
				}

				// check the column size for the source_modelid is large enough
				if (SqlUtil.VerifyColumnExists("WORKFLOWINSTANCEREQUEST", "source_modelid"))
				{
					int size = SqlUtil.ColumnLength("WORKFLOWINSTANCEREQUEST", "source_modelid");
					// Any length other than 100, smaller or larger, triggers the alter.
					if (size != 100)
					{
						// A constraint bound to the column can make SQL Server refuse ALTER
						// COLUMN, so the first constraint name returned is dropped beforehand; an
						// empty name is skipped.
						List<string> constraints = SqlUtil.GetConstraintNames("WORKFLOWINSTANCEREQUEST", "source_modelid");
						if (constraints.Count > 0)
						{
							string constraintName = constraints[0];
							if (constraintName != "")
							{
								SqlUtil.DropConstraint("WORKFLOWINSTANCEREQUEST", constraintName);
							}
						}
						// The column is redefined without a default, so inserts must supply
						// source_modelid, which Save does.
						SqlUtil.ExecuteAlter("alter table [WORKFLOWINSTANCEREQUEST] alter column source_modelid nvarchar(100) not null");
					}
				}

				// check the column size for the requestname is large enough
				if (SqlUtil.VerifyColumnExists("WORKFLOWINSTANCEREQUEST", "requestname"))
				{
					int size = SqlUtil.ColumnLength("WORKFLOWINSTANCEREQUEST", "requestname");
					if (size != 500)
					{
						SqlUtil.ExecuteAlter("alter table [WORKFLOWINSTANCEREQUEST] alter column requestname nvarchar(500) not null");
					}
				}

				// verify the model Id column
				VerifyModelIdColumn();

				return true;
			}

			// New table: requestid is the primary key, which is why Save deletes the row before
			// inserting the same ID again.
			StringBuilder sql = new StringBuilder();
			sql.Append("CREATE TABLE [WORKFLOWINSTANCEREQUEST](");
			sql.Append("[requestid] int primary key not null,");
			sql.Append("[requestname] [NVarChar](500) not null,");
			sql.Append("[instanceid] uniqueidentifier not null,");
			sql.Append("[sourceobjectid] int not null,");
			sql.Append("[requestownerid] int not null,");
			sql.Append("[requestclass] [NVarChar](500) not null,");
			sql.Append("[requestdata] ntext not null,");
			sql.Append("[broadcast] bit not null default(0),");
			sql.Append("[broadcastid] int not null default(-1),");
			sql.Append("[source_modelid] NVarChar(100) not null)");

			conn.Open();
			cmd = new SqlCommand(null, conn);
			cmd.CommandText = sql.ToString();
			cmd.ExecuteNonQuery();
			conn.Close();

			return true;
		}

		#endregion

		#region Public Methods/Properties

		/// <summary>
		/// Reads the user a request is addressed to from the reminder table, taking the request id
		/// from the text before the first colon: "42:review" looks up requestid 42. No colon, a
		/// non-numeric prefix, no matching reminder, a null name or any error all give
		/// InfoBase.INVALID_ID. With several matching reminders, the first row read wins.
		/// </summary>
		public int GetRequestUserId(string queueName)
		{
			int userId = InfoBase.INVALID_ID;
			try
			{
				if (queueName.IndexOf(':') != -1)
				{
					int requestId = -1;
					if (int.TryParse(queueName.Split(':')[0], out requestId))
					{
						using (SqlConnection conn = ConnectionManager.NewConnection)
						{
							using (SqlCommand command = 
                                new SqlCommand("SELECT [toid] FROM [reminder] WHERE [requestid]=@requestid", conn))
							{
								command.Parameters.Add("@requestid", System.Data.SqlDbType.Int).Value = requestId;
								command.Connection.Open();
								SqlDataReader reader = command.ExecuteReader();
								if (reader.Read())
								{
									userId = (int)reader["toid"];
								}
								reader.Close();
								command.Connection.Close();
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
			}

			return userId;
		}

		/// <summary>
		/// Upsert by request ID: the old row is deleted, then a full row is inserted. The delete's
		/// result is not checked. If a row is left behind, the insert breaks the primary key and
		/// Save logs the error and returns false.
		/// </summary>
		public bool Save(IActivityRequestInfo requestInfo)
		{
			try
			{
				// delete existing row
				this.Delete(requestInfo);

				using (SqlConnection conn = ConnectionManager.NewConnection)
				{
					using (SqlCommand command = new SqlCommand(string.Empty, conn))
					{
						command.CommandText = "INSERT INTO [WORKFLOWINSTANCEREQUEST] ([requestid], [requestname], [instanceid], [sourceobjectid], [requestownerid], [requestclass], [requestdata],  [broadcast], [broadcastid], [source_modelid]) VALUES (@requestid, @requestname, @instanceid, @sourceobjectid, @requestownerid, @requestclass, @requestdata, @broadcast, @broadcastid, @sourcemodelid)";
						command.Parameters.Add("@requestid", System.Data.SqlDbType.Int).Value = requestInfo.ID;
						command.Parameters.Add("@requestname", System.Data.SqlDbType.NVarChar, 500).Value = requestInfo.Name;
						command.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = requestInfo.WorkflowInstanceId;
						// SourceObject and User must be set; a null one throws here, and Save
						// returns false.
						command.Parameters.Add("@sourceobjectid", System.Data.SqlDbType.Int).Value = requestInfo.SourceObject.ID;
						command.Parameters.Add("@requestownerid", System.Data.SqlDbType.Int).Value = requestInfo.User.ID;
						// Stored as "FullName,module" so ToActivityRequest can load the same type
						// again.
						command.Parameters.Add("@requestclass", System.Data.SqlDbType.NVarChar, 500).Value = this.ToClassString(requestInfo.GetType());
						// The request's own DataFactory serializes Data; on reading, the
						// DataFactory of the recreated request deserializes it, so both must use
						// the same format.
						command.Parameters.Add("@requestdata", System.Data.SqlDbType.NText).Value = requestInfo.DataFactory.Serialize(requestInfo.Data);
						command.Parameters.Add("@broadcast", System.Data.SqlDbType.Bit).Value = requestInfo.Broadcast;
						command.Parameters.Add("@broadcastid", System.Data.SqlDbType.Int).Value = requestInfo.BroadcastId;
						// This model id is handed back, with sourceobjectid, to the broker's
						// Resolve when the row is read.
						command.Parameters.Add("@sourcemodelid", System.Data.SqlDbType.NVarChar, 100).Value = WorkflowSourceObjectBroker.Instance.GetModelId(requestInfo.SourceObject);
						command.Connection.Open();
						command.ExecuteNonQuery();
						command.Connection.Close();
						return true;
					}
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return false;
			}
		}

		/// <summary>
		/// Removes the row with this request's ID; returns true when the statement ran, even if no
		/// row matched.
		/// </summary>
		public bool Delete(IActivityRequestInfo requestInfo)
		{
			try
			{
				using (SqlConnection conn = ConnectionManager.NewConnection)
				{
					using (SqlCommand command =
                        new SqlCommand("DELETE FROM [WORKFLOWINSTANCEREQUEST] WHERE [requestid]=@requestid", conn))
					{
						command.Parameters.Add("@requestid", System.Data.SqlDbType.Int).Value = requestInfo.ID;
						command.Connection.Open();
						command.ExecuteNonQuery();
						command.Connection.Close();
						return true;
					}
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return false;
			}
		}

		/// <summary>
		/// Removes every request of one workflow instance; true as long as the statement ran.
		/// </summary>
		public bool Delete(Guid instanceId)
		{
			try
			{
				using (SqlConnection conn = ConnectionManager.NewConnection)
				{
					using (SqlCommand command = new SqlCommand(string.Empty, conn))
					{
						command.CommandText = "DELETE FROM [WORKFLOWINSTANCEREQUEST] WHERE [instanceid]=@instanceid";
						command.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = instanceId;
						command.Connection.Open();
						command.ExecuteNonQuery();
						command.Connection.Close();
						return true;
					}
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return false;
			}
		}

		/// <summary>
		/// Returns a request only when exactly one row converts. No row, a row ToActivityRequest
		/// rejects, or any error gives null.
		/// </summary>
		public IActivityRequestInfo FindByPrimaryKey(int requestId)
		{
			try
			{
				using (SqlConnection conn = ConnectionManager.NewConnection)
				{
					using (SqlCommand command =
                        new SqlCommand("SELECT * FROM WORKFLOWINSTANCEREQUEST WHERE requestid=@requestid", conn))
					{
						command.Parameters.Add("@requestid", System.Data.SqlDbType.Int).Value = requestId;
						command.Connection.Open();
						SqlDataReader reader = command.ExecuteReader();

						List<IActivityRequestInfo> requests = new List<IActivityRequestInfo>();
						while (reader.Read())
						{
							IActivityRequestInfo info = this.ToActivityRequest(reader);
							if (info != null)
							{
								requests.Add(info);
							}
						}

						reader.Close();
						command.Connection.Close();

						return (requests.Count == 1) ? requests[0] : null;
					}
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return null;
			}
		}

		/// <summary>
		/// All requests of one workflow instance; rows that cannot be rebuilt are skipped. An empty
		/// list means none matched, while null means the query failed.
		/// </summary>
		public List<IActivityRequestInfo> FindByInstanceId(Guid instanceId)
		{
			try
			{
				using (SqlConnection conn = ConnectionManager.NewConnection)
				{
					using (SqlCommand command = new SqlCommand(string.Empty, conn))
					{
						command.CommandText = "SELECT * FROM WORKFLOWINSTANCEREQUEST WHERE instanceid=@instanceid";
						command.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = instanceId;
						command.Connection.Open();
						SqlDataReader reader = command.ExecuteReader();

						List<IActivityRequestInfo> requests = new List<IActivityRequestInfo>();
						while (reader.Read())
						{
							IActivityRequestInfo info = this.ToActivityRequest(reader);
							if (info != null)
							{
								requests.Add(info);
							}
						}

						reader.Close();
						command.Connection.Close();

						return requests;
					}
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return null;
			}
		}

		/// <summary>
		/// Every stored request, with rows that cannot be rebuilt skipped; null only when the query
		/// fails.
		/// </summary>
		public List<IActivityRequestInfo> FindAll()
		{
			try
			{
				using (SqlConnection conn = ConnectionManager.NewConnection)
				{
					using (SqlCommand command = new SqlCommand("SELECT * FROM [WORKFLOWINSTANCEREQUEST]", conn))
					{
						command.Connection.Open();
						SqlDataReader reader = command.ExecuteReader();

						List<IActivityRequestInfo> requests = new List<IActivityRequestInfo>();
						while (reader.Read())
						{
							IActivityRequestInfo info = this.ToActivityRequest(reader);
							if (info != null)
							{
								requests.Add(info);
							}
						}

						reader.Close();
						command.Connection.Close();

						return requests;
					}
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return null;
			}
		}

		#endregion

		#region Private Methods/Properties

		/// <summary>
		/// Created during static initialization, so the schema check runs once per application
		/// domain.
		/// </summary>
		private static ActivityRequestPersistence instance = new ActivityRequestPersistence();

		/// <summary>
		/// Rebuilds one request from the reader's current row, or returns null. The class name must
		/// resolve through Type.GetType, and the type needs a public parameterless constructor and
		/// must implement IActivityRequestInfo. An unresolvable name makes CreateInstance throw,
		/// which the catch turns into null. A missing source object rejects the row, but a missing
		/// owner is only logged, and the request comes back with a null User.
		/// </summary>
		private IActivityRequestInfo ToActivityRequest(SqlDataReader reader)
		{
			try
			{
				string requestClass = reader["requestclass"] as string;
				if (string.IsNullOrEmpty(requestClass))
				{
					return null;
				}

				Type type = Type.GetType(requestClass);

				// create the request
				IActivityRequestInfo request = Activator.CreateInstance(type) as IActivityRequestInfo;
				if (request == null)
				{
					CMSLogger.Logger.Error(string.Format("It was not possible to load the Request for class {0}", requestClass));
					return null;
				}

				request.ID = (int)reader["requestid"];
				request.Name = (string)reader["requestname"];
				request.WorkflowInstanceId = (Guid)reader["instanceid"];
				request.Broadcast = (bool)reader["broadcast"];
				request.BroadcastId = (int)reader["broadcastid"];
				// Data is deserialized only after the instance exists, because the DataFactory
				// comes from the new request.
				request.Data = request.DataFactory.Deserialize((string)reader["requestdata"]);

				request.SourceObject = WorkflowSourceObjectBroker.Instance.Resolve((int)reader["sourceobjectid"], (string)reader["source_modelid"]);
				if (request.SourceObject == null)
				{
					CMSLogger.Logger.Error(string.Format("It was not possible to find the SourceObject [{0}] for request {1}.", reader["sourceobjectid"], request.ID));
					return null;
				}

				request.User = UserDataSession.Instance.FindByPrimaryKey((int)reader["requestownerid"]);
				if (request.User == null)
				{
					CMSLogger.Logger.Error(string.Format("It was not possible to find the Owner [{0}] for the request {1}.", reader["requestownerid"], request.ID));
				}

				return request;
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return null;
			}
		}

		/// <summary>
		/// Builds a name Type.GetType can resolve: type X.Y in module Lib.dll gives "X.Y,Lib". It
		/// resolves only where the assembly name matches the module file name.
		/// </summary>
		private string ToClassString(Type type)
		{
			return string.Format("{0},{1}", type.FullName, Path.GetFileNameWithoutExtension(type.Module.Name));
		}

		#endregion
	}
}
