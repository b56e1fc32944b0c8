/*
 * Keeps, for each workflow instance and activity name, the ID of the user assigned to that
 * activity, in the WORKFLOWINSTANCEACTIVITYUSER table. The shared instance is created on first
 * use, and its constructor creates the table if it is missing. Save replaces any row for the same
 * instance and activity, and Find reads the user back. One Delete overload clears a single
 * activity and the other clears a whole instance. Errors are logged and reported as false or
 * InfoBase.INVALID_ID rather than thrown.
 */
using System;
using System.Text;
using System.Data.SqlClient;

using CMS.Business.Util;

namespace CMS.Data.Workflow
{
	/// <summary>
	/// SQL variant of ActivityUserPersistence
	/// </summary>
	public class ActivityUserPersistence
	{
		#region Public Properties

		/// <summary>
		/// Shared instance; the first read runs the table check through the static initializer.
		/// </summary>
		public static ActivityUserPersistence Instance
		{
			get { return instance; }
		}

		#endregion

		#region Construction/Destruction

		/// <summary>
		/// Exceptions from the table check are logged here instead of escaping the static
		/// initializer, so the class stays usable.
		/// </summary>
		private ActivityUserPersistence()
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
		/// Creates the three-column table when sysobjects has no entry for it and returns true in
		/// both cases. The table has no key, so one row per instance and activity depends on Save
		/// deleting first. Exceptions here propagate to the constructor.
		/// </summary>
		private bool ValidateDatabase()
		{
			using (SqlConnection conn = ConnectionManager.NewConnection)
			{
				// check if the table is there
				conn.Open();
				SqlCommand cmd = new SqlCommand(null, conn);
				cmd.CommandText = "SELECT * FROM sysobjects WHERE name='workflowinstanceactivityuser'";
				conn.Close();

				conn.Open();
				SqlDataReader reader = cmd.ExecuteReader();
				bool exists = reader.Read();
				reader.Close();
				conn.Close();

				if (exists)
				{
					return true;
				}

				StringBuilder sql = new StringBuilder();
				sql.Append("CREATE TABLE [WORKFLOWINSTANCEACTIVITYUSER](");
				sql.Append("[instanceid] uniqueidentifier not null,");
				sql.Append("[activityname] [NVarChar](100) not null,");
				sql.Append("[fk_userid] int not null)");

				conn.Open();
				cmd = new SqlCommand(null, conn);
				cmd.CommandText = sql.ToString();
				cmd.ExecuteNonQuery();
				conn.Close();

				return true;
			}
		}

		#endregion

		#region Public Methods/Properties

		/// <summary>
		/// Deletes the pair's row first so each instance and activity keeps a single user. The
		/// delete's outcome is not checked, and the insert runs regardless.
		/// </summary>
		public bool Save(Guid instanceId, string activityName, int userId)
		{
			try
			{
				// delete existing row
				this.Delete(instanceId, activityName);

				using (SqlConnection conn = ConnectionManager.NewConnection)
				{
					using (SqlCommand command = new SqlCommand(string.Empty, conn))
					{
						command.CommandText = "INSERT INTO [WORKFLOWINSTANCEACTIVITYUSER] ([instanceid], [activityname], [fk_userid]) VALUES (@instanceid, @activityname, @fk_userid)";
						command.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = instanceId;
						command.Parameters.Add("@activityname", System.Data.SqlDbType.NVarChar, 100).Value = activityName;
						command.Parameters.Add("@fk_userid", System.Data.SqlDbType.Int).Value = userId;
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
		/// Removes the assignment for one activity of one instance; true when the statement ran,
		/// even if nothing matched.
		/// </summary>
		public bool Delete(Guid instanceId, string activityName)
		{
			try
			{
				using (SqlConnection conn = ConnectionManager.NewConnection)
				{
					using (SqlCommand command = new SqlCommand(string.Empty, conn))
					{
						command.CommandText = "DELETE FROM [WORKFLOWINSTANCEACTIVITYUSER] WHERE [instanceid]=@instanceid AND [activityname]=@activityname";
						command.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = instanceId;
						command.Parameters.Add("@activityname", System.Data.SqlDbType.NVarChar, 100).Value = activityName;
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
		/// Clears every activity assignment of the instance; true when the statement ran, even with
		/// no rows.
		/// </summary>
		public bool Delete(Guid instanceId)
		{
			try
			{
				using (SqlConnection conn = ConnectionManager.NewConnection)
				{
					using (SqlCommand command = new SqlCommand(string.Empty, conn))
					{
						command.CommandText = "DELETE FROM [WORKFLOWINSTANCEACTIVITYUSER] WHERE [instanceid]=@instanceid";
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
		/// Returns the user of the first matching row, or InfoBase.INVALID_ID both when none
		/// matches and when the query fails, so callers cannot tell these apart.
		/// </summary>
		public int Find(Guid instanceId, string activityName)
		{
			try
			{
				using (SqlConnection conn = ConnectionManager.NewConnection)
				{
					using (SqlCommand command = new SqlCommand(string.Empty, conn))
					{
						command.CommandText = "SELECT fk_userid FROM [WORKFLOWINSTANCEACTIVITYUSER] WHERE [instanceid]=@instanceid AND [activityname]=@activityname";
						command.Parameters.Add("@instanceid", System.Data.SqlDbType.UniqueIdentifier).Value = instanceId;
						command.Parameters.Add("@activityname", System.Data.SqlDbType.NVarChar, 100).Value = activityName;
						command.Connection.Open();
						SqlDataReader reader = command.ExecuteReader();
						int userId = reader.Read() ? (int)reader["fk_userid"] : InfoBase.INVALID_ID;
						reader.Close();
						command.Connection.Close();
						return userId;
					}
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return InfoBase.INVALID_ID;
			}
		}

		#endregion

		#region Private Methods/Properties

		/// <summary>
		/// Created on first use of the class, which runs the table check once.
		/// </summary>
		private static ActivityUserPersistence instance = new ActivityUserPersistence();

		#endregion
	}
}
