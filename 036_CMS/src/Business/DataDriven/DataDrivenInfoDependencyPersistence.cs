/*
 * Stores links between an info id and its foreign-key ids as rows in one two-column SQL Server
 * table, and creates that table on construction when sysobjects has no entry of that name. Save
 * replaces the whole set of links for an id, Delete removes them, and FindByDependency and
 * FindByInfo read them in either direction. Each method opens its own connection from
 * ConnectionManager and closes it in finally. Failures are logged and returned as false or an
 * empty list rather than thrown.
 */
using CMS.Business.Util;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace CMS.Business.DataDriven {
  public class DataDrivenInfoDependencyPersistence {

    public static readonly string TABLE = "dd_infodependency";

    public DataDrivenInfoDependencyPersistence() {
      ValidateDatabase();
    }

    /// <summary>
    /// The invalid id returns false without touching the database, and a null or empty list means
    /// "no links", so Save(5, new List&lt;int&gt;()) deletes every row with id 5.
    /// </summary>
    public bool Save(int infoId, List<int> fkIds) {
      if (infoId == InfoBase.INVALID_ID)
        return false;
      if (fkIds == null || fkIds.Count == 0)
        return Delete(infoId);

      SqlCommand c = new SqlCommand(null, ConnectionManager.NewConnection);
      try {
        c.Connection.Open();
        // Existing rows for infoId are removed first, so the saved list replaces the stored set
        // rather than extending it.
        c.CommandText = String.Format("DELETE FROM [{0}] WHERE [id]={1}", TABLE, infoId);
        c.ExecuteNonQuery();
        // Each entry becomes its own row, so repeated keys in fkIds are stored repeatedly; the
        // Find methods collapse them when reading.
        foreach (int fkId in fkIds) {
          c.CommandText = String.Format("INSERT INTO [{0}] ([id], [fkid]) VALUES ({1}, {2})", TABLE, infoId, fkId);
          c.ExecuteNonQuery();
        }
        return true;
      } catch (Exception ex) {
        CMSLogger.Logger.ErrorFormat("While saving Dependencies for {0}. {1}", infoId, ex.Message);
        return false;
      } finally {
        // The connection is closed only if it reached the Open state, so a failure inside Open
        // does not raise a second error here.
        if (c != null && c.Connection.State == System.Data.ConnectionState.Open)
          c.Connection.Close();
      }
    }
    public bool Delete(int infoId) {
      if (infoId == InfoBase.INVALID_ID)
        return false;

      String sb = String.Format("DELETE FROM [{0}] WHERE [id]={1}", TABLE, infoId);
      SqlCommand c = new SqlCommand(sb, ConnectionManager.NewConnection);
      try {
        c.Connection.Open();
        c.ExecuteNonQuery();
        return true;
      } catch (Exception ex) {
        CMSLogger.Logger.ErrorFormat("While deleting Dependencies for {0}. {1}", infoId, ex.Message);
        return false;
      } finally {
        if (c != null && c.Connection.State == System.Data.ConnectionState.Open)
          c.Connection.Close();
      }
    }
    /// <summary>
    /// Reverse lookup that returns every info id linked to fkid, in reader order, with repeats
    /// dropped by the Contains check. On error it returns an empty list, which looks the same as no
    /// matches.
    /// </summary>
    public List<int> FindByDependency(int fkid) {
      String sb = String.Format("SELECT [id] FROM {0} WHERE fkid={1}", TABLE, fkid);
      var c = new SqlCommand(sb, ConnectionManager.NewConnection);
      try {
        c.Connection.Open();
        var rs = c.ExecuteReader();
        List<int> list = new List<int>();
        while (rs.Read()) {
          int infoId = Convert.ToInt32(rs["id"]);
          if (!list.Contains(infoId))
            list.Add(infoId);
        }
        rs.Close();
        return list;
      } catch (Exception ex) {
        CMSLogger.Logger.ErrorFormat("While finding for dependency {0}. {1}", fkid, ex.Message);
        return new List<int>();
      } finally {
        if (c != null && c.Connection.State == System.Data.ConnectionState.Open)
          c.Connection.Close();
      }
    }
    /// <summary>
    /// Forward lookup of the keys stored for infoId. Unlike Save and Delete, it does not reject the
    /// invalid id and just returns whatever rows match.
    /// </summary>
    public List<int> FindByInfo(int infoId) {
      String sb = String.Format("SELECT [fkid] FROM {0} WHERE id={1}", TABLE, infoId);
      var c = new SqlCommand(sb, ConnectionManager.NewConnection);
      try {
        c.Connection.Open();
        var rs = c.ExecuteReader();

        List<int> list = new List<int>();
        while (rs.Read()) {
          int fkId = Convert.ToInt32(rs["fkid"]);
          if (!list.Contains(fkId))
            list.Add(fkId);
        }
        rs.Close();
        return list;
      } catch (Exception ex) {
        CMSLogger.Logger.ErrorFormat("While finding dependencies for {0}. {1}", infoId, ex.Message);
        return new List<int>();
      } finally {
        if (c != null && c.Connection.State == System.Data.ConnectionState.Open)
          c.Connection.Close();
      }
    }

    /// <summary>
    /// Returns false only when ConnectionManager gives no connection. Errors from the existence
    /// check or from CREATE TABLE are not caught, so they escape the constructor.
    /// </summary>
    private bool ValidateDatabase() {
      var conn = ConnectionManager.NewConnection;
      if (conn == null)
        return false;

      conn.Open();
      var c = new SqlCommand(null, conn);
      c.CommandText = String.Format("SELECT * FROM sysobjects WHERE name='{0}'", TABLE);
      conn.Close();
      conn.Open();
      SqlDataReader r = c.ExecuteReader();
      bool nextRead = r.Read();
      r.Close();
      conn.Close();

      if (nextRead)
        return true;

      // No key or unique constraint is declared, so duplicate (id, fkid) pairs are accepted.
      StringBuilder sb = new StringBuilder();
      sb.AppendFormat("CREATE TABLE [{0}](", TABLE);
      sb.Append("[id] int not null,");
      sb.Append("[fkid] int not null)");
      conn.Open();
      c = new SqlCommand(null, conn);
      c.CommandText = sb.ToString();
      c.ExecuteNonQuery();
      conn.Close();
      return true;
    }

  }
}
