using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Threading;
using CMS.Business;
using CMS.Business.Exceptions;
using CMS.Config;

namespace CMS.Business.Util
{
	/// <summary>
	/// Handles the creation of Database connections.
	/// </summary>
	/// <remarks>This class is a singleton.</remarks>
	public class ConnectionManager
	{
		#region Singleton instance

		protected static ConnectionManager instance = new ConnectionManager();

		#endregion
				

    public const string DB_CONNECTION_CONFIG_KEY = "cms.database.connection";

    protected string connectionString = null;

		/// <summary>
		/// This flag determines whether the database has been initialised.
		/// </summary>
		/// <remarks>The ConnectionManager will not work unless this flag is set to true</remarks>
		private bool initialised = false;

		/// <summary>
		/// Protected constructor.
		/// </summary>
		/// <remarks>This is a singleton.</remarks>
		protected ConnectionManager() 
		{
      // The connection string is read once, when the singleton is created.
      connectionString = CMSConfigurationSettings.AppSettings[DB_CONNECTION_CONFIG_KEY];
		}

		/// <summary>
		/// The shortcut method for making a new database connection.
		/// </summary>
		public static SqlConnection NewConnection
		{
			get {return instance.MakeSqlConnection();}
		}

		/// <summary>
		/// Gets the global instance of this singleton.
		/// </summary>
		public static ConnectionManager GetInstance()
		{
			return instance;
		}

		/// <summary>
		/// Will initialise the ConnectionManager to work with the database.
		/// </summary>
		/// <remarks>
		/// This method will make sure the ConnectionManager can successfully connect
		/// to the database.
		/// <para>
		/// If the database cannot be connected to initially, then this method will pause
		/// the thread it is running in and try again every 5 seconds until it can make a connection.
		/// A warning will appear in the log indicating that there is an issue.
		/// </para>
		/// </remarks>
		/// <returns>True if the connection to the database was established</returns>
    public bool Initialise()
    {
      bool logged = true;
      do
      {
        SqlConnection connection = new SqlConnection();
        try
        {
          connection.ConnectionString = connectionString;
          connection.Open();
          CMSLogger.Logger.Info("Established an initial connection to the database");
          initialised = true;
        }
        catch (Exception e)
        {
          // log one message, but don't resend message on each attempt
          if (logged)
          {
            CMSLogger.Logger.Warn("Failed initial connection to database - " + e.Message);
            CMSLogger.Logger.Warn("Retrying database connection...");
            logged = false;
          }
          Thread.Sleep(5000);
        }
        finally
        {
          // The probe connection is always closed; its only use is to prove that the database can
          // be reached.
          if (connection != null) connection.Close();
        }
      } while (!initialised);

      return initialised;
    }

    /// <summary>
    /// Will initialise the ConnectionManager on-the-fly without the usual
    /// UI being needed.
    /// </summary>
    public bool InitialiseWithConnectionString(string connectionString)
    {
      this.connectionString = connectionString;

      bool logged = true;
      do
      {
        SqlConnection connection = new SqlConnection();
        try
        {
          connection.ConnectionString = this.connectionString;
          connection.Open();
          CMSLogger.Logger.Info("Established an initial connection to the database");
          initialised = true;
        }
        catch (Exception e)
        {
          // log one message, but don't resend message on each attempt
          if (logged)
          {
            CMSLogger.Logger.Warn("Failed initial connection to database - " + e.Message);
            CMSLogger.Logger.Warn("Retrying database connection...");
            logged = false;
          }
          Thread.Sleep(5000);
        }
        finally
        {
          if (connection != null) connection.Close();
        }

      } while (!initialised);

      return initialised;
    }

    public bool Initialised
    {
      get { return initialised; }
    }

		/// <summary>
		/// Returns a new SqlConnection object for querying the database
		/// </summary>
		/// <returns>A new SqlConnection object</returns>
		/// <remarks>The connection cannot be used unless the ConnectionManager has been initialised.</remarks>
		public SqlConnection MakeSqlConnection()
		{
			CheckForInitialised();

			SqlConnection connection = new SqlConnection();
      connection.ConnectionString = connectionString;

			return connection;
		}

		/// <summary>
		/// Returns a new OleDbConnection object for querying the database
		/// </summary>
		/// <returns>A new OleDbConnection object</returns>
		/// <remarks>The connection cannot be used unless the ConnectionManager has been initialised.</remarks>
		public OleDbConnection MakeOleDbConnection()
		{
			CheckForInitialised();

			OleDbConnection connection = new OleDbConnection();
      connection.ConnectionString = connectionString;

			return connection;
		}

		/// <summary>
		/// Will throw an exception if the connection manager has not been initialised.
		/// </summary>
		/// <exception cref="CMS.Business.Exceptions.CMSException">
		/// If the connection manager has not been initialised.
		/// </exception>
		private void CheckForInitialised()
		{
			if (!initialised)
				throw new CMSException("SQL Connection not yet initialised");
		}	
	}
}
