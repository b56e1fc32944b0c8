/*
 * Stamps an archive number onto a case just before it is archived, and lets every other create,
 * update, delete, archive and reactivate call pass by returning true. PreArchiveHook makes sure
 * the oe_reference counter table exists and skips cases that already have a Closed entry in
 * case_history. For any other case it takes the next number from the single 'ArchivedMatter'
 * counter row via NextReference and prepends it to the case's Storage text.
 */
using System;
using System.Data.SqlClient;
using System.Threading;
using CMS.Business.Util;
using CMS.Business.Case;
using CMS.Business.User;

namespace CMS.Business.DataDriven
{
	/// <summary>
	/// Hook to Close Case Reference
	/// </summary>
	public class CloseCaseReferenceHook : IDDServerCrudHook
	{
		private ReaderWriterLock rwLock = new ReaderWriterLock();

		public bool PreCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo) { return true; }
		public bool PostCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo) { return true; }
		public bool PreUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo) { return true; }
		public bool PostUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo) { return true; }
		public bool PreDeleteHook(IDataDrivenInfo ddInfo, IUserInfo userInfo) { return true; }
		public bool PostDeleteHook(IDataDrivenInfo ddInfo, IUserInfo userInfo) { return true; }

		public bool PreArchiveHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			ICaseInfo caseInfo = ddInfo as ICaseInfo;
			// Data that is not a case passes through untouched. ValidateDatabase returns true on
			// both of its paths, so in practice this call only creates the table, and a database
			// failure there surfaces as an exception rather than as false.
			if ((caseInfo == null) || (!ValidateDatabase()))
			{
				return true;
			}

			// Only allocate archive number if the case has no closed history entry
			using (SqlConnection cn = ConnectionManager.NewConnection)
			{
				using (SqlCommand cmd = new SqlCommand(String.Empty, cn))
				{
					cmd.CommandText =
@"SELECT Count(*) FROM [case_history] WHERE [operationtype]='Closed' AND [caseid]=@caseId";
					cmd.Parameters.AddWithValue("@caseId", caseInfo.ID);

					cmd.Connection.Open();
					SqlDataReader dr = cmd.ExecuteReader();
					dr.Read();
					int count = Convert.ToInt32(dr[0]);
					dr.Close();
					cmd.Connection.Close();
					// A case with any Closed history row keeps its Storage text as it is, so the
					// counter only advances for cases that were never closed before.
					if (count != 0)
					{
						return true;
					}
				}
			}
			// Example: Storage "Box 4" with a counter of 7 gives "Archive Number:7 Box 4". If
			// NextReference failed, it returns an empty string and the text becomes "Archive
			// Number: Box 4".
			caseInfo.Storage = String.Format("Archive Number:{0} {1}", NextReference, caseInfo.Storage);
			return true;
		}

		public bool PostArchiveHook(IDataDrivenInfo ddInfo, IUserInfo userInfo) { return true; }
		public bool PreReactivateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo) { return true; }
		public bool PostReactivateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo) { return true; }

		#region Internal methods
		private string NextReference
		{
			get
			{
				int unique = 1;
				try
				{
					// The lock belongs to this hook instance and waits up to 360000 ms (six
					// minutes). It stops the counter read and the write of its next value from
					// interleaving between threads that use the same instance.
					this.rwLock.AcquireWriterLock(360000);
					using (SqlConnection cn = ConnectionManager.NewConnection)
					{
						using (SqlCommand cmd = new SqlCommand(null, cn))
						{
							cmd.CommandText = "SELECT * FROM [oe_reference] WHERE [refstart] = 'ArchivedMatter'";
							cmd.Connection.Open();
							SqlDataReader dr = cmd.ExecuteReader();
							// With a stored value of 7, the getter returns "7" and updates the row
							// to 8. With no row, it returns "1" and inserts the row with 2.
							if (dr.HasRows)
							{
								dr.Read();
								unique = (int)dr["uniquenumber"];
								dr.Close();
								cmd.CommandText =
									"UPDATE [oe_reference] SET [uniquenumber]=@uniqueNumber WHERE [refstart]='ArchivedMatter'";
							}
							else
							{
								dr.Close();
								cmd.CommandText =
									"INSERT INTO [oe_reference] ([refstart], [uniqueNumber]) VALUES ('ArchivedMatter', @uniqueNumber)";
							}
							dr.Close();
							cmd.Parameters.AddWithValue("@uniqueNumber", unique + 1);
							cmd.ExecuteNonQuery();
							cmd.Connection.Close();
						}
					}
					return unique.ToString();
				}
				catch (Exception e)
				{
					CMSLogger.Logger.Error(e);
					return String.Empty;
				}
				finally
				{
					this.rwLock.ReleaseWriterLock();
				}
			}
		}

		private bool ValidateDatabase()
		{
			using (SqlConnection cn = ConnectionManager.NewConnection)
			{
				using (SqlCommand cmd = new SqlCommand(null, cn))
				{
					cmd.CommandText = "SELECT * FROM [sysobjects] WHERE [name]='oe_reference'";
					cmd.Connection.Open();
					SqlDataReader dr = cmd.ExecuteReader();
					bool retVal = dr.Read();
					dr.Close();
					if (retVal)
					{
						return true;
					}
					cmd.CommandText = "CREATE TABLE [oe_reference]([refstart] [NVarChar](50) not null, [uniquenumber] int not null)";
					cmd.ExecuteNonQuery();
					return true;
				}
			}
		}
		#endregion
	}
}
