/*
 * Upgrade hook that moves purchaser details from Person rows into CONVEYANCE_DEVELOPERPURCHASER,
 * renames purchaser case instances and records case–person links. PreUpgrade lists the table's
 * columns through sp_columns and sets upgradeRequired when the "reference" column is absent.
 * PostUpgrade runs the script built by SetUpdateCommandText only when that flag is set. The flag
 * is instance state, so both calls must be made on the same object, PreUpgrade first. RunUpgrade
 * executes the whole script in one transaction and rolls it back on any exception.
 */
using System;
using System.Collections;
using System.Text;
using System.Data.SqlClient;
using CMS.Business.Util;

namespace CMS.Business.DataDriven.Persistence
{
  /// <summary>
  /// Helper class to update CONVEYANCE_DEVELOPERPURCHASER with new purchaser columns 
  /// </summary>
  public class DeveloperPurchaserUpgrade : IDDUpgradeHook
  {
    private const string tableName = "CONVEYANCE_DEVELOPERPURCHASER";
    /// <summary>
    /// The presence of this column marks the upgrade as already applied. ArrayList.Contains
    /// compares with string equality, which is case-sensitive.
    /// </summary>
    private const string columnName = "reference";

    /// <summary>
    /// Set only by PreUpgrade and read only by PostUpgrade. If PreUpgrade fails before setting it,
    /// it stays false and PostUpgrade does nothing.
    /// </summary>
    private bool upgradeRequired = false;
    /// <summary>
    /// Called before the upgrades are run. Check if the reference column is present
    /// If not present then we need to update the server otherwise it is assumed it has already been run
    /// </summary>

    public bool PreUpgrade()
    {
      CMSLogger.Logger.Info("DeveloperPurchaserUpgrade: PreUpgrade");

      SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection();
      SqlDataReader reader = null;
      if (conn == null)
      {
        CMSLogger.Logger.Warn("Unable to get an SQL connection. Unable to validate database");
        return false;
      }
      // Open is called before the try block, so an exception from it reaches the caller instead of
      // the catch blocks below.
      conn.Open();
      try
      {
        // sp_columns returns one row per column of the named table. The table name is written into
        // the command text rather than taken from tableName.
        SqlCommand cmd = new SqlCommand("sp_columns CONVEYANCE_DEVELOPERPURCHASER", conn);
        reader = cmd.ExecuteReader();
        ArrayList tableColumns = new ArrayList();
        while (reader.Read())
          {
            tableColumns.Add(reader["COLUMN_NAME"]);
          }

        if (tableColumns.Contains(columnName))
        {
            CMSLogger.Logger.Info("DeveloperPurchaserUpgrade - " + tableName + " has already been updated with Purchaser columns");
        }
        else
        {
            upgradeRequired = true;
            CMSLogger.Logger.Info("DeveloperPurchaserUpgrade - " + tableName + " has not been updated with Purchaser columns");
        }
      }
      catch (SqlException sqlex)
      {
          CMSLogger.Logger.Error("DeveloperPurchaserUpgrade script failure", sqlex);
          return false;
      }
      catch (Exception ex)
      {
          CMSLogger.Logger.Error("DeveloperPurchaserUpgrade script failure", ex);
          return false;
      }
      finally
      {
        // reader is still null when ExecuteReader threw, hence the check.
        if (reader != null)
        {
          reader.Close();
        }
        conn.Close();
      }
      return true;
    }        

    /// <summary>
    /// Called after the upgrades are run.
    /// </summary>

    public bool PostUpgrade()
    {
        // When PreUpgrade found the column already present or failed, this returns true without
        // touching the database.
        if (upgradeRequired == true)
        {
            bool succeeded = RunUpgrade();
            if (!succeeded)
            {
                CMSLogger.Logger.Warn("DeveloperPurchaserUpgrade script failed");
                return false;
            }
            CMSLogger.Logger.Info("DeveloperPurchaserUpgrade script has run successfully");
        }
        return true;
    }
    /// <summary>
    /// Creates the SQL statement to update the purchaser details
    /// </summary>
    private StringBuilder SetUpdateCommandText()
    {
        StringBuilder sqlstring = new StringBuilder();
        // All variables are declared up front because both cursors fetch into them. Their types
        // match the Person columns copied into the purchaser table.
        sqlstring.AppendLine("DECLARE @caseid INT");
        sqlstring.AppendLine("DECLARE @personid INT");
        sqlstring.AppendLine("DECLARE @personref [NVarChar] (20)");
        sqlstring.AppendLine("DECLARE @personname [NVarChar](100)");
        sqlstring.AppendLine("DECLARE @personphone [NVarChar] (50)");
        sqlstring.AppendLine("DECLARE @persontitle [NVarChar] (10)");
        sqlstring.AppendLine("DECLARE @personaddress1 [NVarChar] (50)");
        sqlstring.AppendLine("DECLARE @personaddress2 [NVarChar] (50)");
        sqlstring.AppendLine("DECLARE @personaddress3 [NVarChar] (50)");
        sqlstring.AppendLine("DECLARE @personaddress4 [NVarChar] (50)");
        sqlstring.AppendLine("DECLARE @personaddress5 [NVarChar] (50)");
        /// Update the Cases table
        sqlstring.AppendLine("UPDATE cases");
        // Cases with instance 'DevelopmentPurchaser' are renamed to 'Purchaser'. This statement
        // runs once, separately from the cursor, which selects instance 'Development'.
        sqlstring.AppendLine("SET cases.instance = 'Purchaser'");
        sqlstring.AppendLine("WHERE cases.category = 'Conveyance'");
        sqlstring.AppendLine("AND cases.instance = 'DevelopmentPurchaser'");
        /// Select the Relevant Cases where there is a purchaser
        /// Find the associated person and get the data needed to store on the CONVEYANCE_DEVELOPERPURCHASER table
        /// Update the CONVEYANCE_DEVELOPERPURCHASER table
        /// Insert the relevant row on the parent_child_relation table
        
        sqlstring.AppendLine("DECLARE C_Update_Conveyancepurchaser  CURSOR");
		// The outer cursor yields every case–person pair linked through Case_Person for
		// Development conveyance cases.
		sqlstring.AppendLine("FOR (SELECT Cases.id, Person.id");
        sqlstring.AppendLine("from Person,Case_Person,Cases");
        sqlstring.AppendLine("where Cases.id = Case_Person.caseid");
        sqlstring.AppendLine("AND Person.id = Case_Person.personid");
        sqlstring.AppendLine("AND Cases.category = 'Conveyance'");
        sqlstring.AppendLine("AND Cases.instance = 'Development')");
		sqlstring.AppendLine("OPEN C_Update_Conveyancepurchaser");
		sqlstring.AppendLine("FETCH NEXT FROM C_Update_Conveyancepurchaser");
		sqlstring.AppendLine("INTO @caseid, @personid");
		// @@FETCH_STATUS -1 means the fetch ran past the last row, which ends the loop; -2 means
		// the row is missing and is skipped.
		sqlstring.AppendLine("While (@@FETCH_STATUS <> -1)");
		sqlstring.AppendLine("BEGIN");
		sqlstring.AppendLine("IF (@@FETCH_STATUS <> -2)");

        // The inner cursor is declared on each outer pass. The CLOSE and DEALLOCATE at the end of
        // the pass free the name so it can be declared again for the next pair.
        sqlstring.AppendLine("DECLARE C_Person  CURSOR");
        sqlstring.AppendLine("FOR (SELECT ");
        sqlstring.AppendLine("Person.reference, Person.title, person.name, person.address1,person.address2, person.address3, person.address4, person.address5, person.phone");
        sqlstring.AppendLine("from Person,Case_Person,Cases");
        sqlstring.AppendLine("where Cases.id = Case_Person.caseid");
        sqlstring.AppendLine("AND Person.id = Case_Person.personid");
        sqlstring.AppendLine("AND Cases.category = 'Conveyance'");
        sqlstring.AppendLine("AND Cases.instance = 'Development'");
        // Filtering on both ids restricts the inner cursor to the current pair.
        sqlstring.AppendLine("AND Cases.id = @caseid");
        sqlstring.AppendLine("AND Person.id = @personid");
        sqlstring.AppendLine(")");
        sqlstring.AppendLine("	OPEN C_Person");
		sqlstring.AppendLine("	FETCH NEXT FROM C_Person");
		sqlstring.AppendLine("INTO @personref, @persontitle, @personname, @personaddress1, @personaddress2, @personaddress3, @personaddress4, @personaddress5, @personphone");
		sqlstring.AppendLine("While (@@FETCH_STATUS <> -1)");
		sqlstring.AppendLine("BEGIN");
		sqlstring.AppendLine("IF (@@FETCH_STATUS <> -2)");
        sqlstring.AppendLine("Update  CONVEYANCE_DEVELOPERPURCHASER");
        sqlstring.AppendLine("SET");
        sqlstring.AppendLine("CONVEYANCE_DEVELOPERPURCHASER.reference = @personref,");
        sqlstring.AppendLine("CONVEYANCE_DEVELOPERPURCHASER.title = @persontitle,");
        sqlstring.AppendLine("CONVEYANCE_DEVELOPERPURCHASER.purchasername = @personname,");
        sqlstring.AppendLine("CONVEYANCE_DEVELOPERPURCHASER.address1 = @personaddress1,");
        sqlstring.AppendLine("CONVEYANCE_DEVELOPERPURCHASER.address2 = @personaddress2,");
        sqlstring.AppendLine("CONVEYANCE_DEVELOPERPURCHASER.address3 = @personaddress3,");
        sqlstring.AppendLine("CONVEYANCE_DEVELOPERPURCHASER.address4 = @personaddress4,");
        sqlstring.AppendLine("CONVEYANCE_DEVELOPERPURCHASER.address5 = @personaddress5,");
        sqlstring.AppendLine("CONVEYANCE_DEVELOPERPURCHASER.phone = @personphone	");
        // The purchaser row is matched by its id equal to the Person id, so only purchaser rows
        // that share the person's id are updated.
        sqlstring.AppendLine("	WHERE CONVEYANCE_DEVELOPERPURCHASER.id = @personid");
        sqlstring.AppendLine("FETCH NEXT FROM C_Person");
        sqlstring.AppendLine("INTO @personref, @persontitle, @personname, @personaddress1, @personaddress2, @personaddress3, @personaddress4, @personaddress5, @personphone");
        sqlstring.AppendLine("	END");
        sqlstring.AppendLine("	CLOSE C_Person");
        sqlstring.AppendLine("	DEALLOCATE  C_Person");

        // The relation table is created the first time it is needed; on later passes the existence
        // check skips creation.
        sqlstring.AppendLine("IF NOT EXISTS (select * from sysobjects where name = 'parent_child_relation' and xtype = 'U') ");
        sqlstring.AppendLine("CREATE TABLE [dbo].[parent_child_relation](");
        sqlstring.AppendLine("[parent] [int] NOT NULL,");
        sqlstring.AppendLine("[child] [int] NOT NULL");
        sqlstring.AppendLine(") ON [PRIMARY]");

        // This guard keeps re-runs from inserting a duplicate (case, person) pair.
        sqlstring.AppendLine("	IF NOT EXISTS ");
        sqlstring.AppendLine("(");
        sqlstring.AppendLine("SELECT parent, child ");
        sqlstring.AppendLine("FROM parent_child_relation");
        sqlstring.AppendLine("WHERE parent = @caseid");
        sqlstring.AppendLine("AND child = @personid");
        sqlstring.AppendLine(")");
        sqlstring.AppendLine("	INSERT INTO parent_child_relation ");
        sqlstring.AppendLine("(parent, child)");
        sqlstring.AppendLine("	VALUES (@caseid, @personid)");

        // Advancing the outer cursor at the end of the loop body feeds the next pair into @caseid
        // and @personid before @@FETCH_STATUS is tested again.
        sqlstring.AppendLine("FETCH NEXT FROM C_Update_Conveyancepurchaser");
        sqlstring.AppendLine("INTO @caseid, @personid");
        sqlstring.AppendLine("END");

        sqlstring.AppendLine("CLOSE C_Update_Conveyancepurchaser");
        sqlstring.AppendLine("DEALLOCATE  C_Update_Conveyancepurchaser");

        return sqlstring;
    }
    /// <summary>
    /// Executes the update script
    /// </summary>
    private bool RunUpgrade()
    {
      
      CMSLogger.Logger.Info("DeveloperPurchaserUpgrade: Running Upgrade");

      SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection();
      // Creating the command here gives the finally block a non-null command to dispose, even when
      // the try fails before CreateCommand replaces it.
      SqlCommand cmd = new SqlCommand();
      SqlTransaction transaction = null;
      if (conn == null)
      {
        CMSLogger.Logger.Warn("Unable to get an SQL connection. Unable to upgrade database");
        return false;
      }
      try
      {
        conn.Open();
        // The whole batch runs in one transaction, so a failure at any point rolls back the case
        // rename, the purchaser updates and the relation inserts together.
        transaction = conn.BeginTransaction();
        cmd = conn.CreateCommand();
        cmd.CommandText = SetUpdateCommandText().ToString();
        cmd.Transaction = transaction;
        // 300 seconds replaces the 30-second default command timeout.
        cmd.CommandTimeout = 300;	//can take in excess of 30 seconds
        cmd.ExecuteNonQuery();
        
        transaction.Commit();
      }
      catch (SqlException sqlex)
      {
        CMSLogger.Logger.Error("DeveloperPurchaserUpgrade script failure", sqlex);
        if (transaction != null)
        {
          transaction.Rollback();
        }
        return false;
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error("DeveloperPurchaserUpgrade script failure", ex);
        if (transaction != null)
        {
          transaction.Rollback();
        }
        return false;
      }
      finally
      {
        // transaction stays null when Open or BeginTransaction threw, so there is nothing to
        // dispose.
        if (transaction != null)
        {
          transaction.Dispose();
        }
        cmd.Dispose();
        conn.Close();
      }
      return true;
    }
  }
}
