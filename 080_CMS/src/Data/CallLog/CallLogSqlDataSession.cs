/*
 * Stores, reads and upgrades call log rows in the SQL Server `calllog` table as the data tier
 * behind `ICallLogDataSession`. Each public method opens its own connection from
 * `ConnectionManager`, runs a single statement and closes it again. Nearly every query that
 * returns whole rows passes its reader to `MakeCallLogs`. That method resolves the sender, the
 * recipient, the attachment and the follow-up for each row. The schema comes from
 * `GetTableDescriptors`, which gives the base `CREATE TABLE` text, three columns added later and a
 * hook that adds the primary key. `RunAttachmentUpgrade` moves the numeric `clientid` attachments
 * to text monikers once, then renames that column.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Text;

using log4net;

using CMS.Business.Case;
using CMS.Business.CallLog;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Exceptions;
using CMS.Business.FollowUp;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Util;

namespace CMS.Data.CallLog
{
	/// <summary>
	/// Singleton data session; the only instance lives in the static `instance` field, and the
	/// private constructor stops other code from creating more.
	/// </summary>
	public class CallLogSqlDataSession : ASqlDataTier, ICallLogDataSession
	{
		#region Factory Methods

		/// <summary>
		/// Singleton attribute.
		/// </summary>
		public static CallLogSqlDataSession Instance
		{
			// Returns the one instance, created by the static field initializer when the class is
			// first used, so it is never null.
			get { return instance; }
		}
		#endregion
		#region IUserDataSession

		#region Constructors
		/// <summary>
		/// Makes sure no calls to the default Constructor are made by
		/// declaring it explicitly.
		/// </summary>
		private CallLogSqlDataSession()
		{ }
		#endregion

		#region Database Methods
		/// <summary>
		/// Builds the `CREATE TABLE` text used only for a fresh database. The `attachment`,
		/// `category` and `durationmins` columns are not listed here; `GetTableDescriptors` adds
		/// them as additional columns after the table exists.
		/// </summary>
		private string GetCallLogCreateSqlText()
		{
			StringBuilder text = new StringBuilder();

			text.Append("CREATE TABLE [CALLLOG](");
			text.Append(" [id] [int] NOT NULL,");
			text.Append(" [name] [NVarChar](80) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,");
			text.Append(" [whencreated] [decimal](18, 0) NOT NULL,");
			text.Append(" [messagebody] [ntext] COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,");
			text.Append(" [toid] [int] NOT NULL,");
			text.Append(" [fromid] [int] NOT NULL,");
			// A fresh table already uses the renamed column name, so on a new database
			// `AttachmentUpgrader.Run` finds no `clientid` column and returns at once.
			text.Append(" [clientid_deprc] [int] NOT NULL,");
			text.Append(" [calllogstatus] [int] NOT NULL,");
			text.Append(" [calllogtype] [int] NOT NULL,");
			text.Append(" [category] [NVarChar](30) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,");
			text.Append(" ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");

			return text.ToString();
		}

		/// <summary>
		/// Inserts a new row. The new id is written back into `callLogInfo` before the insert, so
		/// the caller can read it afterwards. Any failure is logged and rethrown as
		/// `CreateException` with the inner exception text.
		/// </summary>
		public void Create(ref CallLogInfo callLogInfo)
		{
			try
			{
				CMSLogger.Logger.Debug(string.Format("Creating Call Log '{0}'", callLogInfo));
				using (SqlConnection cn = ConnectionManager.NewConnection)
				{
					using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
					{
						// The id comes from the shared UID generator rather than from the
						// database, because the `id` column has no identity.
						callLogInfo.ID = UidGenerater.Instance.Next;

						cmd.CommandText = "INSERT INTO [calllog]  ([id], [name], [whencreated], [messagebody], [toid], [fromid], [clientid_deprc], [calllogstatus], [calllogtype], [attachment], [category], [durationmins]) VALUES (@id, @name, @whencreated, @messagebody, @toid, @fromid, @clientid, @calllogstatus, @calllogtype, @attachment, @category, @durationmins)";
						cmd.Parameters.Add("@id", SqlDbType.Int).Value = callLogInfo.ID;
						cmd.Parameters.Add("@name", SqlDbType.NVarChar, 80).Value = callLogInfo.Subject;
						cmd.Parameters.Add("@whencreated", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(callLogInfo.When);
						cmd.Parameters.Add("@messagebody", SqlDbType.NText).Value = callLogInfo.MessageBody;
						cmd.Parameters.Add("@toid", SqlDbType.Int).Value = callLogInfo.To.ID;
						cmd.Parameters.Add("@fromid", SqlDbType.Int).Value = callLogInfo.From.ID;
						// The attachment starts as an empty string, because the column is `NOT
						// NULL`. It is overwritten below only when a usable descriptor is present.
						cmd.Parameters.Add("@attachment", SqlDbType.NVarChar, 30).Value = string.Empty;
						cmd.Parameters.Add("@durationmins", SqlDbType.Int, 30).Value = callLogInfo.DurationMinutes;

						// A moniker is stored only when the descriptor exists, has a valid id and
						// resolves to a non-blank model id; otherwise the empty string stays.
						if (callLogInfo.InfoDescriptor != null && callLogInfo.InfoDescriptor.ID != InfoBase.INVALID_ID)
						{
							string modelId = ModelIdHelper.Instance.GetModeId(callLogInfo.InfoDescriptor);
							if (!string.IsNullOrWhiteSpace(modelId))
							{
								cmd.Parameters["@attachment"].Value = MonikerHelper.GetMoniker(modelId, callLogInfo.InfoDescriptor.ID);
							}
						}

						cmd.Parameters.Add("@calllogstatus", SqlDbType.Int).Value = (int)callLogInfo.Status;
						cmd.Parameters.Add("@calllogtype", SqlDbType.Int).Value = (int)callLogInfo.Type;
						cmd.Parameters.Add("@category", SqlDbType.NVarChar, 30).Value = callLogInfo.Category;
						// The old client column is always written as `InfoBase.INVALID_ID`; the
						// link to a client or case now lives in the attachment moniker.
						cmd.Parameters.Add("@clientid", SqlDbType.Int).Value = InfoBase.INVALID_ID;

						// Parameters are bound by name, so the order in which they were added
						// above does not matter for the statement.
						cmd.Connection.Open();
						cmd.ExecuteNonQuery();
						cmd.Connection.Close();
					}
				}

				CMSLogger.Logger.Debug("Call Log Created");
			}
			catch (System.ApplicationException appException)
			{
				// An `ApplicationException` is caught before the general handler. It is logged
				// with its stack trace and then wrapped in the same exception type as any other
				// failure.
				CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", appException.StackTrace), appException);

				throw new CreateException("Failed to create the Call Log due to: " + appException.ToString());
			}
			catch (Exception exception)
			{
				// Every other error, including a `SqlException` or a null `To`/`From`, ends here.
				// It is logged with the subject and wrapped in `CreateException`.
				CMSLogger.Logger.Error("Creating the Call Log " + callLogInfo.Subject, exception);

				throw new CreateException("Failed to create the Call Log due to: " + exception.ToString());
			}
		}

		/// <summary>
		/// Overwrites the editable fields of an existing row, matched by id. The creation time, the
		/// sender and the call type are never changed here, so they keep the values they were given
		/// at creation. If no row matches, nothing happens.
		/// </summary>
		public void Update(CallLogInfo callLogInfo)
		{
			// This check comes before the `try`, because the catch blocks read `callLogInfo.ID`
			// and would fail on a null argument.
			if (callLogInfo == null)
			{
				throw new UpdateException("A valid Call Log must be supplied.");
			}

			try
			{
				CMSLogger.Logger.Debug(string.Format("Updating Call Log {0}", callLogInfo.ID));
				using (SqlConnection cn = ConnectionManager.NewConnection)
				{
					using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
					{
						// The `SET` list leaves out `whencreated`, `fromid` and `calllogtype`; to
						// make those editable, add them to this text and add their parameters too.
						cmd.CommandText = "UPDATE [calllog] SET [name]=@name, [messagebody]=@messagebody, [toid]=@toid, [clientid_deprc]=@clientid, [calllogstatus]=@calllogstatus, [attachment]=@attachment, [category]=@category, [durationmins]=@durationmins WHERE id=@id";
						cmd.Parameters.Add("@name", SqlDbType.NVarChar, 80).Value = callLogInfo.Subject;
						cmd.Parameters.Add("@messagebody", SqlDbType.NText).Value = callLogInfo.MessageBody;
						cmd.Parameters.Add("@toid", SqlDbType.Int).Value = callLogInfo.To.ID;
						cmd.Parameters.Add("@attachment", SqlDbType.NVarChar, 30).Value = string.Empty;

						if (callLogInfo.InfoDescriptor != null && callLogInfo.InfoDescriptor.ID != InfoBase.INVALID_ID)
						{
							string modelId = ModelIdHelper.Instance.GetModeId(callLogInfo.InfoDescriptor);
							if (!string.IsNullOrWhiteSpace(modelId))
							{
								cmd.Parameters["@attachment"].Value = MonikerHelper.GetMoniker(modelId, callLogInfo.InfoDescriptor.ID);
							}
						}

						cmd.Parameters.Add("@calllogstatus", SqlDbType.Int).Value = (int)callLogInfo.Status;
						// `@id` drives only the `WHERE` clause; the row's primary key is never
						// changed.
						cmd.Parameters.Add("@id", SqlDbType.Int).Value = callLogInfo.ID;
						cmd.Parameters.Add("@category", SqlDbType.NVarChar, 30).Value = callLogInfo.Category;
						cmd.Parameters.Add("@clientid", SqlDbType.Int).Value = InfoBase.INVALID_ID;
						cmd.Parameters.Add("@durationmins", SqlDbType.Int).Value = callLogInfo.DurationMinutes;

						cmd.Connection.Open();
						cmd.ExecuteNonQuery();
						cmd.Connection.Close();
					}
				}

				CMSLogger.Logger.Debug("Call Log successfully updated");
			}
			catch (System.ApplicationException appException)
			{
				CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", appException.StackTrace), appException);

				throw new UpdateException("Failed to update the Call Log " + callLogInfo.ID.ToString() + " due to: " + appException.ToString());
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error("Updating the Call Log " + callLogInfo.ID.ToString(), exception);

				throw new UpdateException("Failed to update the Call Log " + callLogInfo.ID.ToString() + " due to: " + exception.ToString());
			}
		}

		/// <summary>
		/// Deletes one row by id; an id that matches no row affects nothing and raises no error.
		/// </summary>
		public void Delete(int callLogId)
		{
			try
			{
				CMSLogger.Logger.Debug(string.Format("Deleting Call Log {0}", callLogId));
				using (SqlConnection cn = ConnectionManager.NewConnection)
				{
					// The id is an `int`, formatted straight into the SQL text, so only a numeric
					// value can appear in the statement.
					using (SqlCommand cmd = new SqlCommand(string.Format("DELETE FROM [calllog] WHERE [id]={0}", callLogId), cn))
					{
						cmd.Connection.Open();
						cmd.ExecuteNonQuery();
						cmd.Connection.Close();
					}
				}

				CMSLogger.Logger.Debug("Call Log Deleted");
			}
			catch (System.ApplicationException appException)
			{
				CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", appException.StackTrace), appException);

				throw new CreateException("Failed to delete the Call Log due to: " + appException.ToString());
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error("Deleting the Call Log " + callLogId.ToString(), exception);

				throw new DeleteException("Failed to delete the Call Log due to: " + exception.ToString());
			}
		}

		/// <summary>
		/// Returns a lightweight id-and-name descriptor. It returns null both when no row matches
		/// and when any exception occurs; the exception is logged, not rethrown.
		/// </summary>
		public ICallLogInfoDescriptor GetDescriptor(int id)
		{
			try
			{
				using (SqlConnection cn = ConnectionManager.NewConnection)
				{
					using (SqlCommand cmd = new SqlCommand(string.Format("SELECT [id], [name] FROM [calllog] WHERE [id]={0}", id), cn))
					{
						cmd.Connection.Open();
						SqlDataReader dr = cmd.ExecuteReader();
						// Only the first row is read; because `id` is the primary key, at most one
						// row can match.
						ICallLogInfoDescriptor descriptor = dr.Read() ? new CallLogInfoDescriptor((int)dr["id"], (string)dr["name"]) : null;
						dr.Close();
						cmd.Connection.Close();
						return descriptor;
					}
				}
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error(exception);

				return null;
			}
		}

		/// <summary>
		/// Maps the id of each call log whose attachment ends in "=" followed by the given
		/// descriptor id to its creation time. There is no try/catch here, so database errors reach
		/// the caller unchanged.
		/// </summary>
		public Dictionary<int, DateTime> GetCallLogActivities(IDDInfoDescriptor infoDes)
		{
			Dictionary<int, DateTime> results = new Dictionary<int, DateTime>();
			using (SqlConnection cn = ConnectionManager.NewConnection)
			{
				using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
				{
					// The match uses only the id suffix of the moniker and ignores its model part,
					// so an entity of any model with the same id matches.
					cmd.CommandText = string.Format(@"select [id], [whencreated] from [calllog] where [attachment] like '%={0}'", infoDes.ID);

					cmd.Connection.Open();
					SqlDataReader dr = cmd.ExecuteReader();
					while (dr.Read())
					{
						// Assigning through the indexer means a repeated id overwrites its earlier
						// entry instead of throwing.
						results[(int)dr["id"]] = DateTimeUtil.ToDateTime((decimal)dr["whencreated"]);
					}

					dr.Close();
					cmd.Connection.Close();
				}
			}

			return results;
		}

		/// <summary>
		/// Loads one fully built call log. It returns null when no row matches, and also when the
		/// row exists but `MakeCallLogs` fails to convert it and drops it.
		/// </summary>
		public CallLogInfo FindByPrimaryKey(int id)
		{
			try
			{
				CMSLogger.Logger.Debug(string.Format("Querying for Call Log {0}", id));

				using (SqlConnection cn = ConnectionManager.NewConnection)
				{
					using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
					{
						cmd.CommandText = string.Format("SELECT * FROM [calllog] WHERE [id]={0}", id);
						cmd.Connection.Open();
						SqlDataReader r = cmd.ExecuteReader();
						ArrayList callLogs = MakeCallLogs(r);
						r.Close();
						cmd.Connection.Close();

						// `MakeCallLogs` returns an untyped `ArrayList`; `as` yields the
						// `CallLogInfo`, or null if the first element has some other type.
						return callLogs.Count == 0 ? null : callLogs[0] as CallLogInfo;
					}
				}
			}
			catch (System.ApplicationException appException)
			{
				CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", appException.StackTrace), appException);

				throw new FindException("Failed to find Call Log by " + id.ToString() + " due to: " + appException.ToString());
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error("Quernying for Call Logs by " + id.ToString(), exception);

				throw new FindException("Failed to find Call Log by " + id.ToString() + " due to: " + exception.ToString());
			}
		}

		/// <summary>
		/// Loads several call logs in one `IN` query. The result holds only the ids that exist and
		/// could be converted, in the order the reader returns them, not the order of `ids`.
		/// </summary>
		public List<CallLogInfo> FindByPrimaryKeys(List<int> ids)
		{
			// Builds a comma-separated list of ids, for example [12, 7, 40] becomes "12,7,40".
			// Because the values are ints, the list contains only numbers and commas.
			StringBuilder strIds = new StringBuilder();
			foreach (int id in ids)
			{
				if (strIds.Length > 0)
				{ strIds.Append(","); }

				strIds.Append(id);
			}

			try
			{
				CMSLogger.Logger.Debug(string.Format("Querying for Call Log {0}", strIds));

				using (SqlConnection cn = ConnectionManager.NewConnection)
				{
					using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
					{
						cmd.CommandText = string.Format("SELECT * FROM [calllog] WHERE [id] IN ({0})", strIds);
						cmd.Connection.Open();
						SqlDataReader r = cmd.ExecuteReader();

						List<CallLogInfo> results = new List<CallLogInfo>();
						// Copies the `ArrayList` into a typed list; the `foreach` cast would throw
						// if `MakeCallLogs` ever held something other than a `CallLogInfo`.
						foreach (CallLogInfo calllog in MakeCallLogs(r))
						{ results.Add(calllog); }

						r.Close();
						cmd.Connection.Close();

						return results;
					}
				}
			}
			catch (System.ApplicationException appException)
			{
				CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", appException.StackTrace), appException);

				throw new FindException("Failed to find Call Log by " + strIds + " due to: " + appException.ToString());
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error("Quernying for Call Logs by " + strIds, exception);

				throw new FindException("Failed to find Call Log by " + strIds + " due to: " + exception.ToString());
			}
		}

		/// <summary>
		/// Returns every call log addressed to the user, matching `toid`, the recipient, not the
		/// sender.
		/// </summary>
		public ArrayList FindByUser(IUserInfo userInfo)
		{
			// A null user gives an empty list without touching the database, and it keeps the
			// catch blocks from dereferencing `userInfo.Name`.
			if (userInfo == null)
			{ return new ArrayList(); }

			try
			{
				CMSLogger.Logger.Debug(string.Format("Querying for all Call Logs for user {0}", userInfo.ID));
				using (SqlConnection cn = ConnectionManager.NewConnection)
				{
					// `userInfo.ID` is an int formatted into the text, so the statement holds only
					// a number.
					using (SqlCommand cmd = new SqlCommand(string.Format("SELECT * FROM [calllog] WHERE [toid]={0}", userInfo.ID), cn))
					{
						cmd.Connection.Open();
						SqlDataReader r = cmd.ExecuteReader();
						ArrayList callLogs = MakeCallLogs(r);
						r.Close();
						cmd.Connection.Close();

						CMSLogger.Logger.Debug(string.Format("{0} Call Logs Found", callLogs.Count));

						return callLogs;
					}
				}
			}
			catch (System.ApplicationException appException)
			{
				CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", appException.StackTrace), appException);

				throw new FindException("Failed to find all Call Logs for user " + userInfo.Name + " due to: " + appException.ToString());
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error("Quernying for all Call Logs for user " + userInfo.Name, exception);

				throw new FindException("Failed to find all Call Logs for user " + userInfo.Name + " due to: " + exception.ToString());
			}
		}

		/// <summary>
		/// Same as `FindByUser`, but only rows whose `calllogstatus` equals the given status are
		/// kept.
		/// </summary>
		public ArrayList FindByUserAndStatus(IUserInfo userInfo, CallLogStatus status)
		{
			if (userInfo == null)
			{ return new ArrayList(); }

			try
			{
				CMSLogger.Logger.Debug(string.Format("Querying for all Call Logs for user {0} and status {1}", userInfo.ID, status));

				using (SqlConnection cn = ConnectionManager.NewConnection)
				{
					using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
					{
						cmd.CommandText = "SELECT * FROM [calllog] WHERE [toid]=@toid and [calllogstatus]=@calllogstatus";
						cmd.Parameters.Add("@toid", SqlDbType.Int).Value = userInfo.ID;
						// The enum is given to an `Int` parameter; its underlying integer is what
						// gets compared with the stored `calllogstatus`.
						cmd.Parameters.Add("@calllogstatus", SqlDbType.Int).Value = status;
						cmd.Connection.Open();
						SqlDataReader r = cmd.ExecuteReader();
						ArrayList callLogs = MakeCallLogs(r);
						r.Close();
						cmd.Connection.Close();

						CMSLogger.Logger.Debug(string.Format("{0} Call Logs Found", callLogs.Count));

						return callLogs;
					}
				}
			}
			catch (System.ApplicationException appException)
			{
				CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", appException.StackTrace), appException);

				throw new FindException("Failed to find all Call Logs for user " + userInfo.Name + " with status " + status.ToString() + " due to: " + appException.ToString());
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error("Quernying for all Call Logs for user " + userInfo.Name + " with status " + status.ToString(), exception);

				throw new FindException("Failed to find all Call Logs for user " + userInfo.Name + " with status " + status.ToString() + " due to: " + exception.ToString());
			}
		}

		/// <summary>
		/// Finds call logs whose attachment equals any of the given monikers. Null or empty input
		/// gives an empty list. Any failure is logged and not rethrown, so the caller gets whatever
		/// earlier batches already collected.
		/// </summary>
		public ArrayList FindByInfos(List<string> attachmentMonikers)
		{
			if (attachmentMonikers == null ||
				attachmentMonikers.Count == 0)
			{ return new ArrayList(); }

			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			ArrayList calLogs = new ArrayList();
			try
			{
				// Monikers are sent as separate parameters, at most 2098 per command, which is
				// below the 2100 parameters SQL Server accepts in one request. For example, 5000
				// monikers run as three batches of 2098, 2098 and 804.
				const int SQL_IN_MAX = 2098;
				for (int startIndex = 0; startIndex < attachmentMonikers.Count; startIndex += SQL_IN_MAX)
				{
					// split list in parts of max length 2098
					var attachments = attachmentMonikers
						.Skip(startIndex)
						.Take(SQL_IN_MAX)
						.ToList();

					// The command is built without a connection; the private
					// `FindByInfos(SqlCommand)` assigns one, runs the command and disposes it.
					SqlCommand command = new SqlCommand();

					// add monikers as comma-separated and as parameters
					// to avoid SQL injection due to incorrect monikers
					var tagList = attachments
						.Select((s, count) => "@tag" + count)
						.ToList();
					// Gives placeholders such as "@tag0,@tag1,@tag2" for a batch of three; the
					// counter restarts at zero in each batch.
					string tags = string.Join(",", tagList.ToArray());

					// set SQL command
					command.CommandText = string.Format(
						@"SELECT * FROM [calllog] WHERE [calllog].[attachment] IN ({0})",
						tags);

					// sets parameters
					for (int tagCounter = 0; tagCounter < tagList.Count; tagCounter++)
					{
						// Each placeholder is paired by index with the moniker in the same
						// position of this batch, so `tagList` and `attachments` must keep the
						// same order.
						command.Parameters.AddWithValue(tagList[tagCounter], attachments[tagCounter]);
					}

					// The results of each batch are appended; a moniker can appear in only one
					// batch, so rows are not repeated across batches.
					calLogs.AddRange(FindByInfos(command));
				}

				stopwatch.Stop();
				CMSLogger.Logger.Debug(string.Format("CallLogSqlDataSession.FindByInfos in {0}", stopwatch.Elapsed));
			}
			catch (Exception exception)
			{
				// Errors are swallowed here, unlike most finders in this class, which rethrow them
				// as `FindException`.
				CMSLogger.Logger.Error(exception);
			}

			return calLogs;
		}

		/// <summary>
		/// Runs a prepared command on a new connection. It takes ownership of the command: the
		/// `using` disposes it, so the caller must not reuse it.
		/// </summary>
		private ArrayList FindByInfos(SqlCommand command)
		{
			using (SqlConnection cn = ConnectionManager.NewConnection)
			{
				using (command)
				{
					command.Connection = cn;
					command.Connection.Open();
					SqlDataReader dr = command.ExecuteReader();
					ArrayList callLogs = MakeCallLogs(dr);
					dr.Close();
					command.Connection.Close();

					return callLogs;
				}
			}
		}

		/// <summary>
		/// Returns every call log created between the start and the end of the given day, both
		/// bounds inclusive, for all users.
		/// </summary>
		public ArrayList FindByDay(DateTime day)
		{
			try
			{
				CMSLogger.Logger.Debug(string.Format("Querying for all Call Logs for Day {0}", day.Date.ToShortDateString()));

				using (SqlConnection cn = ConnectionManager.NewConnection)
				{
					using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
					{
						cmd.CommandText = "SELECT * FROM [calllog] WHERE [whencreated]>=@start AND [whencreated]<=@finish";
						// Both bounds are converted with the same `DateTimeUtil.ToDecimal`
						// encoding used when rows are written, so decimal comparison in SQL
						// follows the order of the dates.
						cmd.Parameters.Add("@start", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(DateTimeUtil.StartOfDay(day));
						cmd.Parameters.Add("@finish", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(DateTimeUtil.EndOfDay(day));
						cmd.Connection.Open();
						SqlDataReader r = cmd.ExecuteReader();
						ArrayList callLogs = MakeCallLogs(r);
						r.Close();
						cmd.Connection.Close();

						CMSLogger.Logger.Debug(string.Format("{0} Call Logs Found", callLogs.Count));

						return callLogs;
					}
				}
			}
			catch (System.ApplicationException appException)
			{
				CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", appException.StackTrace), appException);

				throw new FindException("Failed to find all Call Logs for Day " + day.ToShortDateString() + " due to: " + appException.ToString());
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error("Querying for all Call Logs for Day " + day.ToShortDateString(), exception);

				throw new FindException("Failed to find all Call Logs for Day " + day.ToShortDateString() + " due to: " + exception.ToString());
			}
		}

		/// <summary>
		/// Returns the distinct calendar days within `from` to `to` on which the user received call
		/// logs. Database errors propagate to the caller, while a single row that cannot be
		/// converted is logged and skipped.
		/// </summary>
		public List<DateTime> GetCallLogDates(IUserInfo userInfo, DateTime from, DateTime to)
		{
			SqlCommand command = new SqlCommand("SELECT distinct [whencreated] FROM [calllog] WHERE [toid]=@toid AND [whencreated]>=@start AND [whencreated]<=@finish");
			command.Parameters.Add(new SqlParameter("@toid", SqlDbType.Int));
			command.Parameters.Add(new SqlParameter("@start", SqlDbType.Decimal));
			command.Parameters.Add(new SqlParameter("@finish", SqlDbType.Decimal));

			command.Parameters["@toid"].Value = userInfo.ID;
			command.Parameters["@start"].Value = DateTimeUtil.ToDecimal(from);
			command.Parameters["@finish"].Value = DateTimeUtil.ToDecimal(to);
			List<DateTime> result = new List<DateTime>();
			using (SqlConnection cn = ConnectionManager.NewConnection)
			{
				using (command)
				{
					command.Connection = cn;
					command.Connection.Open();
					SqlDataReader dr = command.ExecuteReader();
					while (dr.Read())
					{
						try
						{
							// `DISTINCT` removes only identical timestamps; truncating to `.Date`
							// can still turn several timestamps into the same day, so a second
							// check follows.
							DateTime dt = DateTimeUtil.ToDateTime((decimal)dr[0]).Date;
							// For example, 09:15 and 16:40 on the same day both become that day's
							// midnight; only the first is added. The `List.Contains` scan is
							// linear, so each row costs time in proportion to the days already
							// found.
							if (!result.Contains(dt))
							{
								result.Add(dt);
							}
						}
						catch (Exception ex)
						{
							CMSLogger.Logger.Error(ex);
						}
					}
					dr.Close();
					command.Connection.Close();
				}
			}

			return result;
		}

		/// <summary>
		/// Returns the user's received call logs whose creation time falls within `from` to `to`,
		/// both inclusive. There is no try/catch, so errors reach the caller unwrapped.
		/// </summary>
		public ArrayList FindByDate(IUserInfo userInfo, DateTime from, DateTime to)
		{
			SqlCommand command = new SqlCommand("SELECT * FROM [calllog] WHERE [toid]=@toid AND [whencreated]>=@start AND [whencreated]<=@finish");
			command.Parameters.Add(new SqlParameter("@toid", SqlDbType.Int));
			command.Parameters.Add(new SqlParameter("@start", SqlDbType.Decimal));
			command.Parameters.Add(new SqlParameter("@finish", SqlDbType.Decimal));

			command.Parameters["@toid"].Value = userInfo.ID;
			command.Parameters["@start"].Value = DateTimeUtil.ToDecimal(from);
			command.Parameters["@finish"].Value = DateTimeUtil.ToDecimal(to);

			// The command was built earlier without a connection; the `using` blocks dispose both
			// the connection and the command when done.
			using (SqlConnection cn = ConnectionManager.NewConnection)
			{
				using (command)
				{
					command.Connection = cn;
					command.Connection.Open();
					SqlDataReader dr = command.ExecuteReader();
					ArrayList callLogs = MakeCallLogs(dr);
					dr.Close();
					command.Connection.Close();

					return callLogs;
				}
			}
		}

		/// <summary>
		/// Same as the three-argument overload, but drops rows whose status equals `ignoreStatus`.
		/// </summary>
		public ArrayList FindByDate(IUserInfo userInfo, DateTime from, DateTime to, CallLogStatus ignoreStatus)
		{
			// `!=` removes exactly one status value; every other status, including ones added
			// later, is still returned.
			SqlCommand command = new SqlCommand("SELECT * FROM [calllog] WHERE [toid]=@toid AND [calllogstatus]!=@ignoreStatus AND [whencreated]>=@start AND [whencreated]<=@finish");
			command.Parameters.Add(new SqlParameter("@toid", SqlDbType.Int));
			command.Parameters.Add(new SqlParameter("@start", SqlDbType.Decimal));
			command.Parameters.Add(new SqlParameter("@finish", SqlDbType.Decimal));
			command.Parameters.Add(new SqlParameter("@ignoreStatus", SqlDbType.Int));

			command.Parameters["@toid"].Value = userInfo.ID;
			command.Parameters["@start"].Value = DateTimeUtil.ToDecimal(from);
			command.Parameters["@finish"].Value = DateTimeUtil.ToDecimal(to);
			command.Parameters["@ignoreStatus"].Value = (int)ignoreStatus;

			using (SqlConnection cn = ConnectionManager.NewConnection)
			{
				using (command)
				{
					command.Connection = cn;
					command.Connection.Open();
					SqlDataReader dr = command.ExecuteReader();
					ArrayList callLogs = MakeCallLogs(dr);
					dr.Close();
					command.Connection.Close();

					return callLogs;
				}
			}
		}

		/// <summary>
		/// Returns call logs for all users within the inclusive range. Failures are wrapped in
		/// `FindException`, unlike the user-specific `FindByDate` overloads.
		/// </summary>
		public ArrayList FindByDate(DateTime from, DateTime to)
		{
			try
			{
				CMSLogger.Logger.Debug(string.Format("Querying for all Call Logs between {0} and {1}", from.Date.ToShortDateString(), to.Date.ToShortDateString()));

				using (SqlConnection cn = ConnectionManager.NewConnection)
				{
					using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
					{
						// Unlike `FindByDay`, the bounds are used as given, not widened to the
						// start and end of the day.
						cmd.CommandText = "SELECT * FROM [calllog] WHERE [whencreated]>=@start AND [whencreated]<=@finish";
						cmd.Parameters.Add("@start", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(from);
						cmd.Parameters.Add("@finish", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(to);
						cmd.Connection.Open();
						SqlDataReader r = cmd.ExecuteReader();
						ArrayList callLogs = MakeCallLogs(r);
						r.Close();
						cmd.Connection.Close();

						CMSLogger.Logger.Debug(string.Format("{0} Call Logs Found", callLogs.Count));

						return callLogs;
					}
				}
			}
			catch (System.ApplicationException appException)
			{
				CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", appException.StackTrace), appException);

				throw new FindException("Querying for all Call Logs between " + from.ToShortDateString() + " and " + to.ToShortDateString() + " due to: " + appException.ToString());
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error("Querying for all Call Logs between " + from.ToShortDateString() + " and " + to.ToShortDateString(), exception);

				throw new FindException("Querying for all Call Logs between " + from.ToShortDateString() + " and " + to.ToShortDateString() + " due to: " + exception.ToString());
			}
		}

		/// <summary>
		/// Loads every row in the table and builds each one through `MakeCallLogs`, including user
		/// and follow-up lookups per row, so the cost grows with the table size.
		/// </summary>
		public ArrayList FindAll()
		{
			try
			{
				CMSLogger.Logger.Debug("Querying for all Messages");

				using (SqlConnection cn = ConnectionManager.NewConnection)
				{
					using (SqlCommand cmd = new SqlCommand("SELECT * FROM [calllog]", cn))
					{
						cmd.Connection.Open();
						SqlDataReader r = cmd.ExecuteReader();
						ArrayList callLogs = MakeCallLogs(r);
						r.Close();
						cmd.Connection.Close();

						CMSLogger.Logger.Debug(string.Format("{0} Call Logs Found", callLogs.Count));

						return callLogs;
					}
				}
			}
			catch (System.ApplicationException appException)
			{
				CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", appException.StackTrace), appException);

				throw new FindException("Failed to find all Messages due to: " + appException.ToString());
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error("Quernying for all Messages", exception);

				throw new FindException("Failed to find all Messages due to: " + exception.ToString());
			}
		}

		/// <summary>
		/// Returns the call logs created within the range that have a follow-up row for the user.
		/// Any error is logged and the rows built so far are returned; nothing is rethrown.
		/// </summary>
		public ArrayList FindCallLogFollowUps(IUserInfo userInfo, DateTime start, DateTime end)
		{
			ArrayList callLogs = new ArrayList();
			try
			{
				using (SqlConnection cn = ConnectionManager.NewConnection)
				{
					using (SqlCommand cmd = new SqlCommand(string.Empty, cn))
					{
						// The join is on the follow-up's `userid`, not on the call log's `toid`,
						// so the user here is whoever owns the follow-up. The model id filter
						// keeps only follow-ups that belong to call logs.
						cmd.CommandText = "SELECT * from calllog, followup WHERE calllog.id = followup.info_id AND followup.userid = @userid AND whencreated>=@start AND whencreated<=@end AND followup.info_modelid=@followUpModeId";
						cmd.Parameters.Add("@userid", SqlDbType.Int).Value = userInfo.ID;
						cmd.Parameters.Add("@start", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(start);
						cmd.Parameters.Add("@end", SqlDbType.Decimal, 18).Value = DateTimeUtil.ToDecimal(end);
						// The fixed model string must match the value that follow-ups for call
						// logs are stored with; changing either side alone would make this query
						// return nothing.
						cmd.Parameters.Add("@followUpModeId", SqlDbType.NVarChar).Value = "oe.calllog";

						cmd.Connection.Open();
						SqlDataReader dr = cmd.ExecuteReader();
						while (dr.Read())
						{
							// Rows are built field by field instead of through `MakeCallLogs`, so
							// there is no caching of users or attachments, and `durationmins` is
							// left at the default value of `CallLogInfo`.
							CallLogInfo callLog = new CallLogInfo();
							callLog.ID = (int)dr["id"];
							callLog.Name = (string)dr["name"];
							callLog.When = DateTimeUtil.ToDateTime((decimal)dr["whencreated"]);
							callLog.To = CMS.Data.User.UserDataSession.Instance.FindByPrimaryKey((int)dr["toid"]);
							callLog.From = CMS.Data.User.UserDataSession.Instance.FindByPrimaryKey((int)dr["fromid"]);
							callLog.Status = (CallLogStatus)dr["calllogstatus"];
							callLog.Type = (CallLogType)dr["calllogtype"];
							callLog.Category = (string)dr["category"];
							callLog.MessageBody = (string)dr["messagebody"];
							// The follow-up is fetched again by id and model, one extra query per
							// row, on top of the two user lookups above.
							callLog.CopyFollowUp(CMS.Data.FollowUp.FollowUpDataSession.Instance.GetFollowUpByID(callLog.ID, callLog.ModelId));

							// convert attachment string to info
							string attachMoniker = (string)dr["attachment"];
							// `GetAttachment` returns null for an empty or unparseable moniker;
							// the descriptor is set only when one was resolved.
							IDDInfoDescriptor attachment = GetAttachment(attachMoniker);
							if (attachment != null)
							{
								callLog.InfoDescriptor = attachment;
							}

							callLogs.Add(callLog);
						}
						dr.Close();
						cmd.Connection.Close();
					}
				}
			}
			catch (System.ApplicationException appException)
			{
				// Each catch only logs; `SqlException` and general exceptions write the same
				// message, and the method always returns the list.
				CMSLogger.Logger.Error(string.Format("LOCK Problem Encountered for at {0}", appException.StackTrace), appException);
			}
			catch (SqlException sqlException)
			{
				CMSLogger.Logger.Error("Failed to retrieve Internal Mail Follow Ups", sqlException);
			}
			catch (Exception exception)
			{
				CMSLogger.Logger.Error("Failed to retrieve Internal Mail Follow Ups", exception);
			}

			return callLogs;
		}

		/// <summary>
		/// Starts the one-time attachment upgrade; calling it again after it has finished does
		/// nothing, because the column it checks no longer exists.
		/// </summary>
		public void RunAttachmentUpgrade()
		{
			AttachmentUpgrader au = new AttachmentUpgrader();
			au.Run();
		}

		/// <summary>
		/// Converts each call log's numeric `clientid` into a text attachment moniker, then renames
		/// the old column so the upgrade does not run again.
		/// </summary>
		private class AttachmentUpgrader
		{
			public void Run()
			{
				// The existence of the `clientid` column is the only marker of whether the upgrade
				// is still due.
				if (!SqlUtil.VerifyColumnExists("calllog", "clientid"))
				{ return; } // assume we already upgraded since the column no longer exists
				if (CMSLogger.Logger.IsDebugEnabled)
				{ CMSLogger.Logger.Debug("Starting Call Log attachment upgrade");}
				Dictionary<int, int> attachments = GetExistingAttachmentIds();

				// Rows whose id is -1, whose attachment cannot be found, or whose model id is
				// empty are skipped with a warning, and keep their current attachment value.
				foreach (KeyValuePair<int, int> cl in attachments)
				{
					if (cl.Value == -1)
					{ continue; }

					// see if we can find out what this thing is
					IDDInfoDescriptor attachment = LookupAttachment(cl.Value);

					if (attachment == null)
					{
						CMSLogger.Logger.Warn(string.Format("Calllog attachment update: could not find attachment {0} for calllog {1}", cl.Value, cl.Key));
						continue;
					}
					// Model ids that `ModelIdHelper` recognizes as client or case models are
					// reduced to "oe.client" or "oe.case", the two values that `GetAttachment`
					// looks up; any other model id is kept as it is.
					string model = attachment.ModelId;
					if (string.IsNullOrEmpty(model))
					{
						CMSLogger.Logger.Warn(string.Format("Calllog attachment update: model id is null or empty for attachment {0} for Calllog {1}", cl.Value, cl.Key));
						continue;
					}
					// We have to convert older model ids into the new standard model ids.
					if (string.Compare(attachment.ModelId, ModelIdHelper.Instance.ClientModelId) == 0 || string.Compare(attachment.ModelId, "oe.client", StringComparison.CurrentCulture) == 0)
					{ model = "oe.client"; }
					else if (ModelIdHelper.Instance.CaseModelIds.Contains(attachment.ModelId) || string.Compare(attachment.ModelId, "oe.case", StringComparison.CurrentCulture) == 0)
					{ model = "oe.case"; }

					// Now the annoying part, we need to update every call log with the new attachment
					string moniker = MonikerHelper.GetMoniker(model, attachment.ID);
					// Each row is updated separately; a failed update is logged inside
					// `UpdateAttachmentMoniker` and does not stop the loop.
					UpdateAttachmentMoniker(cl.Key, moniker);
					if (CMSLogger.Logger.IsDebugEnabled)
					{ CMSLogger.Logger.Debug(string.Format("Calllog attachment update: updated call log {0} attachment {1} to {2}", cl.Key, cl.Value, moniker));}
				}

				// The rename runs even if some rows were skipped or failed to update, so those
				// rows are not retried on a later run.
				SqlUtil.ExecuteAlterTable("sp_rename '[calllog].[clientid]', 'clientid_deprc', 'COLUMN'");

				if (CMSLogger.Logger.IsDebugEnabled)
				{ CMSLogger.Logger.Debug("Call Log attachment upgrade complete"); }
			}

			/// <summary>
			/// Sets one row's attachment. A null moniker is stored as an empty string to satisfy
			/// `NOT NULL`, and errors are logged, not thrown.
			/// </summary>
			private void UpdateAttachmentMoniker(int id, string moniker)
			{
				try
				{
					string sql = "UPDATE [calllog] SET [attachment] = @attachment WHERE id = @id";

					using (SqlConnection smParts = ConnectionManager.GetInstance().MakeSqlConnection())
					{
						using (SqlCommand command = new SqlCommand(sql, smParts))
						{
							command.Parameters.Add("@attachment", SqlDbType.NVarChar, 30).Value = moniker ?? string.Empty;
							command.Parameters.Add("@id", SqlDbType.Int).Value = id;
							smParts.Open();
							int updated = command.ExecuteNonQuery();
						}
					}
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
				}
			}

			/// <summary>
			/// Resolves an old numeric id by trying a case, then a client, then a contact entity,
			/// then a document, and keeps the first match. An exception stops the chain and returns
			/// null.
			/// </summary>
			private IDDInfoDescriptor LookupAttachment(int id)
			{
				if (id == -1)
				{ return null; }

				IDDInfoDescriptor attachment = null;
				try
				{
					// try clients and cases
					attachment = DDCaseMgmtSession.Session.GetCaseDescriptorById(id);
					// Each later lookup runs only when the earlier one found nothing; an id that
					// exists in more than one kind of store resolves to whichever kind is tried
					// first.
					if (attachment == null)
					{
						attachment = CMS.Business.Client.ClientMgmtSession.Session.GetClientDescriptor(id);

						if (attachment == null)
						{
							// try DD entities
							attachment = EntityUtil.Instance.Session.FindDescriptorByPrimaryKey(KnownDataDrivenEntities.CONTACT, id);

							if (attachment == null)
							{
								// try documents
								attachment = CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocumentDescriptor(id);
							}
						}
					}
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
				}

				return attachment;
			}

			/// <summary>
			/// Reads every row's id with its old `clientid`; a repeated id keeps its first value.
			/// </summary>
			private Dictionary<int, int> GetExistingAttachmentIds()
			{
				Dictionary<int, int> attachments = new Dictionary<int, int>();
				using (SqlConnection smParts = ConnectionManager.GetInstance().MakeSqlConnection())
				{
					using (SqlCommand command = new SqlCommand("SELECT [id], [clientid] FROM [calllog]", smParts))
					{
						smParts.Open();
						SqlDataReader reader = command.ExecuteReader();

						while (reader.Read())
						{
							int id = (int)reader["id"];
							int clientId = (int)reader["clientid"];
							if (!attachments.ContainsKey(id))
							{ attachments.Add(id, clientId); }
						}
					}
				}

				return attachments;
			}
		}
		#endregion

		/// <summary>
		/// Find the attachment based on the ModelId and Id in the moniker
		/// </summary>
		/// <param name="moniker"></param>
		/// <returns></returns>
		private IDDInfoDescriptor GetAttachment(string moniker)
		{
			// Null or empty monikers, which include the default empty attachment, give no
			// descriptor without any parsing.
			if (string.IsNullOrEmpty(moniker))
			{ return null; }

			IDDInfoDescriptor attachment = null;
			try
			{
				// Invalid id or empty model gives null; any exception from parsing or lookup is
				// logged and null is returned.
				int id = MonikerHelper.GetId(moniker);
				string modelId = MonikerHelper.GetModelId(moniker);
				// Only "oe.case" and "oe.client" cause a real lookup; a deleted case or client
				// therefore gives null, while any other model always gives a descriptor with an
				// empty name.
				if (id == InfoBase.INVALID_ID || string.IsNullOrEmpty(modelId))
				{ return null; }

				// With models we care more about if it exists than if the model is out of date
				if (string.Compare(modelId, "oe.case", StringComparison.CurrentCulture) == 0)
				{ attachment = DDCaseMgmtSession.Session.GetCaseDescriptorById(id); }
				else if (string.Compare(modelId, "oe.client", StringComparison.CurrentCulture) == 0)
				{ attachment = ClientMgmtSession.Session.GetClientDescriptor(id); }
				else
				{ attachment = new DataDrivenInfoDescriptor(modelId, id, string.Empty); } // The descriptor is never used so we can avoid the extra lookup for DD entities
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}

			return attachment;
		}

		/// <summary>
		/// Records a follow-up only when it still needs action; `Complete` and `None` report
		/// success without writing anything.
		/// </summary>
		public bool SetFollowUp(IFollowUpInfo followUpInfo)
		{
			// Don't need to keep track of follow-ups for completed calls
			if (followUpInfo.FollowUp == FollowUpType.Complete ||
				followUpInfo.FollowUp == FollowUpType.None)
			{ return true; }

			// The result of the follow-up store is passed straight back to the caller.
			return CMS.Data.FollowUp.FollowUpDataSession.Instance.Create(followUpInfo);
		}

		/// <summary>
		/// For a given reader, processes the query result and constructs 
		/// Call Log objects out of it, and returns the results in an ArrayList.
		/// </summary>
		/// <param name="reader"></param>
		/// <returns></returns>
		protected ArrayList MakeCallLogs(SqlDataReader reader)
		{
			// Turns each row into a `CallLogInfo`. A row that fails anywhere in conversion is
			// logged and left out, so the list can be shorter than the number of rows read.
			Stopwatch readCallLogTime = new Stopwatch();
			readCallLogTime.Start();

			// Both caches live only for this one call. A moniker or user id is resolved once per
			// result set, even if many rows share it.
			Dictionary<string, IDDInfoDescriptor> cachedAttachments = new Dictionary<string,IDDInfoDescriptor>();
			Dictionary<int, IUserInfo> cachedUsers = new Dictionary<int, IUserInfo>();
			ArrayList callLogs = new ArrayList();
			while (reader.Read())
			{// while there are rows
				try
				{
					// get the attachment, use cache since this can be slow
					string attachMoniker = (string)reader["attachment"];
					IDDInfoDescriptor attachment = null;
					// A null result is cached too, so an unresolvable moniker is not looked up
					// again for later rows in the same result.
					if (cachedAttachments.ContainsKey(attachMoniker))
					{ attachment = cachedAttachments[attachMoniker]; }
					else
					{
						attachment = GetAttachment(attachMoniker);
						if (!cachedAttachments.ContainsKey(attachMoniker))
						{ cachedAttachments.Add(attachMoniker, attachment); }
					}

					// Get the from user, use a cache since these get looked up over and over in the same page
					int fromId = (int)reader["fromid"];
					// Sender and recipient share one cache; for example, a user who sends one row
					// and receives another is fetched only once.
					if (!cachedUsers.ContainsKey(fromId))
					{ cachedUsers[fromId] = CMS.Data.User.UserDataSession.Instance.FindByPrimaryKey(fromId); }

					// Get the to user, use a cache since these get looked up over and over in the same page
					int toId = (int)reader["toid"];
					if (!cachedUsers.ContainsKey(toId))
					{ cachedUsers[toId] = CMS.Data.User.UserDataSession.Instance.FindByPrimaryKey(toId); }

					// Now create the actual object
					CallLogInfo callLog = new CallLogInfo(
						(int)reader["id"],
						(string)reader["name"],
						DateTimeUtil.ToDateTime((decimal)reader["whencreated"]),
						(string)reader["messagebody"],
						cachedUsers[fromId],
						cachedUsers[toId],
						attachment,
						(CallLogStatus)reader["calllogstatus"],
						(CallLogType)reader["calllogtype"],
						(string)reader["category"],
						(int)reader["durationmins"]);
					// Add in some follow up info
					callLog.CopyFollowUp(CMS.Data.FollowUp.FollowUpDataSession.Instance.GetFollowUpByID(callLog.ID, callLog.ModelId));
					callLogs.Add(callLog); // Add it to the list to be returned
				}
				catch (Exception ex)
				{
					// The error is logged and the loop moves on to the next row, so one bad row
					// does not lose the rest of the result.
					CMSLogger.Logger.Error("CallLogSqlDataSession failed to read Call Log", ex);
				}
			}// while there are rows

			// Elapsed time is read before the stopwatch is stopped; the result is the same, since
			// `Elapsed` works on a running stopwatch.
			if (CMSLogger.Logger.IsDebugEnabled)
			{ 
				StringBuilder builder = new StringBuilder();
				builder.Append("MakeCallLogs:Converted ");
				builder.Append(callLogs.Count);
				builder.Append(" objects in ");
				builder.Append(readCallLogTime.Elapsed);
				CMSLogger.Logger.Debug(builder.ToString()); 
			}
			readCallLogTime.Stop();
			return callLogs;
		}

		/// <summary>
		/// Describes the table for the base class's schema check: the create text, three columns
		/// added with their `ALTER TABLE` statements and tags, and a hook that runs after the table
		/// is checked.
		/// </summary>
		protected override List<TableDescriptor> GetTableDescriptors()
		{
			List<TableDescriptor.ColumnDescriptor> additionalColumns = new List<TableDescriptor.ColumnDescriptor>();
			// Each added column is `NOT NULL` with a default, so existing rows get an empty string
			// or 0 when the column is added.
			additionalColumns.Add(new TableDescriptor.ColumnDescriptor("attachment", "ALTER TABLE calllog ADD attachment [NVarChar](30) not null DEFAULT('')", "2010.4"));
			additionalColumns.Add(new TableDescriptor.ColumnDescriptor("category", "ALTER TABLE calllog ADD category [NVarChar](30) not null DEFAULT('')", "2010.7"));
			additionalColumns.Add(new TableDescriptor.ColumnDescriptor("durationmins", "ALTER TABLE calllog ADD durationmins INT not null DEFAULT(0)", "4.1"));
			TableDescriptor td = new TableDescriptor("CALLLOG", this.GetCallLogCreateSqlText(), additionalColumns);

			List<TableDescriptor> descriptors = new List<TableDescriptor>();

			// The primary key is added in the hook, after the table and its columns have been
			// verified, not in the `CREATE TABLE` text.
			td.PostTableVerifyHook = new TableDescriptor.PostTableVerifyHookMethod(this.AddCalllogPrimaryKey);

			descriptors.Add(td);
			return descriptors;
		}

		/// <summary>
		/// Adds a primary key on `id` only when none exists, so running it again on a table that
		/// has one does nothing.
		/// </summary>
		private void AddCalllogPrimaryKey()
		{
			if (!base.VerifyPrimaryKeyExists("CallLog"))
			{ base.AddPrimaryKey("CallLog", "id"); }
		}
		#endregion

		#region Instance Variables
		/// <summary>
		/// Eagerly created singleton, built during static initialization, before `Instance` first
		/// returns it.
		/// </summary>
		private static CallLogSqlDataSession instance = new CallLogSqlDataSession();
		#endregion
	}
}
