using System.Data.SqlClient;
using System.Text;
using CMS.Business.Util;

namespace CMS.Business.DataDriven.Timesheet
{

	/// <summary>
	/// Hooks into the data driven upgrade. PreUpgrade decides before any schema change whether
	/// TIMESHEET rows still need moving, and PostUpgrade moves them once the ddtimesheet table
	/// exists.
	/// </summary>
	public class TimesheetUpgrade : IDDUpgradeHook
	{
		private const string TIMESHEET_OLD_TABLE_NAME = "TIMESHEET_OLD";
		private bool upgradeRequired = false;
		private bool moveTimesheetRequired = false;
		private bool moveTimetrackRequired = false;

		/// <summary>
		/// Method is called from within CMSServer before any table changes are made to determine whether the upgrade has already been run.
		/// This can be used to cancel the internal CMS upgrade.
		/// </summary>
		/// <returns>If TRUE, system continues with upgrade, else (FALSE) it fails</returns>
		public bool PreUpgrade()
		{
		    bool originalTableExists = CMS.Data.SqlUtil.VerifyTableExists("timesheet");
		    bool newTableExists = CMS.Data.SqlUtil.VerifyTableExists(TIMESHEET_OLD_TABLE_NAME);
		    bool timetrackTableExists = CMS.Data.SqlUtil.VerifyTableExists("timetrack");
		    bool timetrackOldTableExists = CMS.Data.SqlUtil.VerifyTableExists("TIMETRACK_OLD");

			// Each move runs only when its original table is present and its _OLD table does not
			// exist yet. The rename at the end of each move script creates the _OLD table, so a
			// later server start finds that move already done.
			this.moveTimesheetRequired = !newTableExists && originalTableExists;
			this.moveTimetrackRequired = !timetrackOldTableExists && timetrackTableExists;
			this.upgradeRequired = moveTimesheetRequired || moveTimetrackRequired;
			if ( upgradeRequired )
			{
				CMSLogger.Logger.Info("Data driven Timesheet database upgrade is required.");
			}
			else
			{
				CMSLogger.Logger.Info("Data driven Timesheet database upgrade is not required.");
			}

			// Always true, so this hook never cancels the upgrade. It only records whether
			// PostUpgrade has work to do.
			return true;
		}

		/// <summary>
		/// Method is called after all data driven upgrades have been complete.
		/// Runs the Timesheet upgrade if PreUpgrade found it to be required.
		/// </summary>
		/// <returns>If TRUE, system continues with upgrade, else (FALSE) upgrade failse</returns>
		public bool PostUpgrade()
		{			
			// upgradeRequired is held on the instance, so PostUpgrade depends on PreUpgrade having
			// run first on the same object.
			if ( upgradeRequired ) //otherwise ignore as no upgrade is needed
			{
				bool successfulUpgrade = RunUpgrade();

				if ( !successfulUpgrade )
				{
					CMSLogger.Logger.Warn( "TimesheetUpgrade script failed" );
					// Throwing rather than returning false makes the failure stop the upgrade run.
					throw new System.Exception( "TimesheetUpgrade script failed" );
				}
				else
				{
					CMSLogger.Logger.Info( "TimesheetUpgrade script has run successfully" );
				}
			}

			return true;
		}

		/// <summary>
		/// Sets the text for the MoveData command
		/// </summary>
		/// <returns>Stringbuilder containing the Sql command</returns>
		private StringBuilder SetMoveTimesheetCommandText()
		{
			StringBuilder sqlCommand = new StringBuilder();	

			sqlCommand.Append("DECLARE @timesheetid INT ");
			sqlCommand.Append("DECLARE @name [NVarChar](80) ");
			sqlCommand.Append("DECLARE @startdate DECIMAL(18, 0) ");
			sqlCommand.Append("DECLARE @enddate DECIMAL(18, 0) ");
			sqlCommand.Append("DECLARE @messagebody [NVarChar](3000) ");
			sqlCommand.Append("DECLARE @caseid INT ");
			sqlCommand.Append("DECLARE @userid INT\t");

			sqlCommand.Append("DECLARE C_Move_TimeSheet  CURSOR ");
			// messagebody is cast to NVarChar(3000) to fit the cursor variable, so any text beyond
			// 3000 characters is cut off in the copy.
			sqlCommand.Append("FOR (SELECT TIMESHEET.id, TIMESHEET.name, TIMESHEET.startdate, TIMESHEET.enddate, CAST(TIMESHEET.messagebody as [NVarChar](3000)), TIMESHEET.caseid, TIMESHEET.userid ");
			sqlCommand.Append("FROM TIMESHEET) ");

			sqlCommand.Append("OPEN C_Move_TimeSheet  ");
			sqlCommand.Append("FETCH NEXT FROM C_Move_TimeSheet ");
			sqlCommand.Append("INTO @timesheetid, @name, @startdate, @enddate, @messagebody, @caseid,@userid ");
			sqlCommand.Append("While (@@FETCH_STATUS <> -1) ");
			sqlCommand.Append("BEGIN ");
			sqlCommand.Append("IF (@@FETCH_STATUS <> -2) ");

			// Rows whose id is already in ddtimesheet are skipped. A partly completed earlier run
			// can therefore be repeated without key clashes, and the source id is kept as the new
			// id.
			sqlCommand.Append("IF NOT EXISTS");
			sqlCommand.Append("(SELECT id from ddtimesheet WHERE id = @timesheetid)");			

			sqlCommand.Append("INSERT INTO ddtimesheet (id,name,startdate,enddate,caseid,userid,message,confirmed) ");
			// Rows from the old timesheet table are inserted with confirmed = 1.
			sqlCommand.Append("VALUES (@timesheetid,@name,@startdate,@enddate,@caseid,@userid,@messagebody,1) ");

			sqlCommand.Append("FETCH NEXT FROM C_Move_TimeSheet  ");
			sqlCommand.Append("INTO @timesheetid, @name, @startdate, @enddate, @messagebody, @caseid,@userid ");
			sqlCommand.Append("END ");
			sqlCommand.Append("CLOSE C_Move_TimeSheet  ");
			sqlCommand.Append("DEALLOCATE  C_Move_TimeSheet  ");

			// The rename runs in the same batch and transaction as the copy. If anything fails,
			// the rollback leaves TIMESHEET under its old name, and PreUpgrade will ask for the
			// upgrade again.
			sqlCommand.Append("EXEC sp_rename 'TIMESHEET' , 'TIMESHEET_OLD'");

			return sqlCommand;
		}

		/// <summary>
		/// Sets the text for the MoveData command
		/// </summary>
		/// <returns>Stringbuilder containing the Sql command</returns>
		private StringBuilder SetMoveTimetrackCommandText()
		{
			StringBuilder sqlCommand = new StringBuilder();

			//Move timetrack data
			sqlCommand.Append("DECLARE @timetrackid INT ");
			sqlCommand.Append("DECLARE @caseid INT ");
			sqlCommand.Append("DECLARE @userid INT\t ");
			sqlCommand.Append("DECLARE @starttime DECIMAL(18, 0) ");
			sqlCommand.Append("DECLARE @endtime DECIMAL(18, 0) ");
			sqlCommand.Append("DECLARE @description [NVarChar] (250) ");

			sqlCommand.Append("DECLARE C_Move_TimeTrack CURSOR ");
			sqlCommand.Append("FOR (SELECT TIMETRACK.id, TIMETRACK.caseid, TIMETRACK.userid, TIMETRACK.starttime, TIMETRACK.endtime, TIMETRACK.description FROM TIMETRACK) ");

			sqlCommand.Append("OPEN C_Move_TimeTrack  ");
			sqlCommand.Append("FETCH NEXT FROM C_Move_TimeTrack  ");
			sqlCommand.Append("INTO @timetrackid, @caseid, @userid, @starttime, @endtime, @description ");
			sqlCommand.Append("While (@@FETCH_STATUS <> -1) ");
			sqlCommand.Append("BEGIN ");
			sqlCommand.Append("IF (@@FETCH_STATUS <> -2) ");
			sqlCommand.Append("IF NOT EXISTS");
			// Time-track ids share the id column with timesheet ids. Where a time-track id matches
			// a row already in ddtimesheet, including one just moved from TIMESHEET, that
			// time-track row is not copied.
			sqlCommand.Append("(SELECT id from ddtimesheet WHERE id = @timetrackid)");
			sqlCommand.Append("INSERT INTO ddtimesheet (id,name,startdate,enddate,caseid,userid,message,confirmed) ");
			sqlCommand.Append("VALUES ");
			// Time-track rows become unconfirmed entries (confirmed = 0). The description becomes
			// the name, and the message is an empty string.
			sqlCommand.Append("(@timetrackid,@description,@starttime,@endtime,@caseid,@userid,'',0) ");

			sqlCommand.Append("FETCH NEXT FROM C_Move_TimeTrack  ");
			sqlCommand.Append("INTO @timetrackid, @caseid, @userid, @starttime, @endtime, @description ");
			sqlCommand.Append("END ");
			sqlCommand.Append("CLOSE C_Move_TimeTrack  ");
			sqlCommand.Append("DEALLOCATE  C_Move_TimeTrack  ");

			sqlCommand.Append("EXEC sp_rename 'TIMETRACK' , 'TIMETRACK_OLD'");

			return sqlCommand;
		}

		/// <summary>
		/// Actually run the Timesheet upgrade
		/// </summary>
		private bool RunUpgrade()
		{
			// Each required move is attempted even if the other fails. Each move commits or rolls back on
			// its own, so one can succeed while the other does not.
			bool updateTimesheetSuccess = !moveTimesheetRequired || MoveTimesheetData();
			bool updateTimetrackSuccess = !moveTimetrackRequired || MoveTimetrackData();

			if ( updateTimesheetSuccess && updateTimetrackSuccess )
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		private bool MoveTimetrackData()
		{
			CMSLogger.Logger.Info( "TimesheetUpgrade: Running MoveTimetrackData" );

			SqlConnection conn = ConnectionManager.GetInstance( ).MakeSqlConnection( );
			SqlCommand comm = new SqlCommand( );
			SqlTransaction trans = null;
			if ( conn == null )
			{
				CMSLogger.Logger.Warn( "Unable to get an SQL connection. Unable to upgrade database" );
				return false;
			}
			try
			{
				conn.Open( );
				trans = conn.BeginTransaction( );
				comm = conn.CreateCommand( );
				comm.CommandText = SetMoveTimetrackCommandText( ).ToString( );
				comm.Transaction = trans;
				// 15 * 60 = 900 seconds. The cursor copies row by row and can run far longer than
				// the default command timeout on large tables.
				comm.CommandTimeout = 15 * 60;
				comm.ExecuteNonQuery( );
				trans.Commit( );
			}
			catch ( SqlException e )
			{
				if ( trans != null ) trans.Rollback( );

				CMSLogger.Logger.Error( "MoveTimetrackData script failure", e );
				return false;
			}
			catch ( System.Exception e )
			{
				if ( trans != null ) trans.Rollback( );

				CMSLogger.Logger.Error( "MoveTimetrackData script failure", e );
				return false;
			}
			finally
			{
				if ( trans != null ) trans.Dispose( );
				comm.Dispose( );
				conn.Close( );
			}

			return true;
		}

		/// <summary>
		/// Same shape as MoveTimetrackData, but it runs the timesheet script. It returns false on
		/// any error, after rolling back the copy and the rename.
		/// </summary>
		private bool MoveTimesheetData()
		{
			CMSLogger.Logger.Info( "TimesheetUpgrade: Running MoveTimesheetData" );

			SqlConnection conn = ConnectionManager.GetInstance( ).MakeSqlConnection( );
			SqlCommand comm = new SqlCommand( );
			SqlTransaction trans = null;
			if ( conn == null )
			{
				CMSLogger.Logger.Warn( "Unable to get an SQL connection. Unable to upgrade database" );
				return false;
			}
			try
			{
				conn.Open( );
				trans = conn.BeginTransaction( );
				comm = conn.CreateCommand( );
				comm.CommandText = SetMoveTimesheetCommandText( ).ToString( );
				comm.Transaction = trans;
				comm.CommandTimeout = 15 * 60;
				comm.ExecuteNonQuery( );
				trans.Commit( );
			}
			catch ( SqlException e )
			{
				CMSLogger.Logger.Error( "MoveTimesheetData script failure", e );
				if ( trans != null ) trans.Rollback( );
				return false;
			}
			catch ( System.Exception e )
			{
				CMSLogger.Logger.Error( "MoveTimesheetData script failure", e );
				if ( trans != null ) trans.Rollback( );
				return false;
			}
			finally
			{
				if ( trans != null ) trans.Dispose( );
				comm.Dispose( );
				conn.Close( );
			}

			return true;
		}

	}
}
