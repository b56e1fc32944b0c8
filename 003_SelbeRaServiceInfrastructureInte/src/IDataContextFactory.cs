using System.Data.Common;
using System.Data.Entity;
using System.IO;

namespace SelbeRa.Service.Infrastructure.Interface
{
	/// <summary>
	/// Creates Entity Framework contexts from a string or an open DbConnection, and runs raw SQL
	/// alongside them.
	/// </summary>
	public interface IDataContextFactory
	{
		string DefaultConnection { get; set; }
		/// <summary>
		/// Only RunCommand is exposed to remote callers; modules must be registered locally before
		/// commands reach them.
		/// </summary>
		void ConfigureDbInitializer();

		/// <summary>
		/// 	Get a new instance of a context using the provided connection
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		T GetInstance<T>() where T : DbContext;

		/// <summary>
		/// Get a new instance of a context using the provided connection
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="doNotUpgrade">Set to true if the Db should not be upgraded - only used with EF so far</param>
		/// <returns></returns>
		T GetInstance<T>(bool doNotUpgrade) where T : DbContext;

		/// <summary>
		/// 	Get a new instance of a context using the provided connection
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="cnnstr"></param>
		/// <returns></returns>
		T GetInstance<T>(string cnnstr) where T : DbContext;

		/// <summary>
		/// 	Get a new instance of a context using the provided connection
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="connection"></param>
		/// <returns></returns>
		T GetInstance<T>(DbConnection connection) where T : DbContext;

		/// <summary>
		/// Get a new instance of a context using the provided connection
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="cnnstr">database connection string</param>
		/// <param name="doNotUpgrade">Set to true if the Db should not be upgraded - only used with EF so far</param>
		/// <returns></returns>
		T GetInstance<T>(string cnnstr, bool doNotUpgrade) where T : DbContext;

		/// <summary>
		/// Runs the SQL scripts found in versionDir against the given context's database.
		/// </summary>
		void RunSqlScripts(DirectoryInfo versionDir, DbContext context);
		void RunSqlCommand(string commandText, DbContext context);
		/// <summary>
		/// Takes only a file, with no context, so the connection used is decided by the
		/// implementation.
		/// </summary>
		void RunSqlScriptFile(FileInfo filePath);
	}
}
