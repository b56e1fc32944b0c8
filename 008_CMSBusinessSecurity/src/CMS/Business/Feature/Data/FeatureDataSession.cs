/*
 * Stores features, each a Guid id, a name and a version, in the feature table and reads them back.
 * Each public method takes its own connection from ConnectionManager, runs one statement and
 * disposes the connection; unlike GetAdminUserId, none of them initialises the ConnectionManager
 * first. The base ASqlDataTier gets the table layout from GetTableDescriptors, which pairs
 * CREATE_SQL with the PostTableVerify hook.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using CMS.Business.Exceptions;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Business.Feature.Shared;
using CMS.Data;

namespace CMS.Business.Feature.Data
{
	/// <summary>
	/// Summary description for FeatureDataSession.
	/// </summary>
	public class FeatureDataSession : ASqlDataTier
	{
		private const string TABLE_NAME = "feature";
		private const string CREATE_SQL =
			@"CREATE TABLE [dbo].[Feature](
            [id] [uniqueidentifier] NOT NULL,
            [name] [NVarChar](100) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
            [version] [NVarChar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL,
            CONSTRAINT [PK_Feature] PRIMARY KEY CLUSTERED 
            (
            [id] ASC
            )WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
            ) ON [PRIMARY]";

	    public FeatureDataSession()
		{
		}

        #region IDataSession Members



		public List<IFeature> GetFeatures()
		{
			string query = "select * from feature";
			using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
			{
				using (SqlCommand command = new SqlCommand(query, conn))
				{
					command.Connection.Open();

					using (SqlDataReader reader = command.ExecuteReader())
					{
						return MakeFeatures(reader);
					}
				}
			}
		}

        /// <summary>
        /// Removes every row whose name matches. Under the column's case-insensitive collation,
        /// 'reports' also deletes 'Reports'. A name with no match is not an error.
        /// </summary>
        public void DeleteFeature(string featureToRemove)
		{
			using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
			{
				string sql = "DELETE FROM [dbo].[feature] WHERE [name] = @name";

				using (SqlCommand sqlCommand = new SqlCommand(sql, conn))
				{
					sqlCommand.Parameters.AddWithValue("@name", featureToRemove);

					sqlCommand.Connection.Open();
					sqlCommand.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// The Guid is made before the insert, so the returned object carries the id written to the
		/// table. The object is built from the arguments, not read back.
		/// </summary>
		public IFeature CreateFeature(string name, string version)
		{
			FeatureImpl feature = new FeatureImpl(Guid.NewGuid(), name, version);

			using (SqlConnection conn = ConnectionManager.GetInstance().MakeSqlConnection())
			{
				string sql =
					@"INSERT INTO [dbo].[Feature]
								([id]
								,[name]
								,[version])
							VALUES
								(@id 
								, @name
								, @version)";

				using (SqlCommand sqlCommand = new SqlCommand(sql, conn))
				{
					sqlCommand.Parameters.AddWithValue("@id", feature.Id);
					sqlCommand.Parameters.AddWithValue("@name", feature.Name);
					sqlCommand.Parameters.AddWithValue("@version", feature.Version);

					sqlCommand.Connection.Open();
					sqlCommand.ExecuteNonQuery();
				}
			}
			return feature;
		}
		#endregion

		private List<IFeature> MakeFeatures(SqlDataReader reader)
		{
			List<IFeature> features = new List<IFeature>();

			while (reader.Read())
			{
				// The casts need id, name and version to be non-null, which the NOT NULL columns
				// in CREATE_SQL ensure.
				features.Add(new FeatureImpl((Guid) reader["id"], (string) reader["name"], (string) reader["version"]));
			}
			return features;
		}


		/// <summary>
		/// Passed as a delegate to the TableDescriptor below; the size 100 matches NVarChar(100) in
		/// CREATE_SQL.
		/// </summary>
		private void PostTableVerify()
		{
			// sort of a hook method to fix table fields if needed in the future
			AlterColumnSize(TABLE_NAME, "name", 100);

		}

		protected override List<TableDescriptor> GetTableDescriptors()
		{
			// The column descriptor list is empty, so only CREATE_SQL and the hook describe the
			// table.
			TableDescriptor descriptor = new TableDescriptor(TABLE_NAME, CREATE_SQL, 
				new List<TableDescriptor.ColumnDescriptor>(), new TableDescriptor.PostTableVerifyHookMethod(PostTableVerify));
            return new List<TableDescriptor>{descriptor} ;
        }
	}
}
