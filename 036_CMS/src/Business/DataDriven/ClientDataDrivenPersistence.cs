/*
 * Reads client records from the SQL table named by the "client" data-driven model, exposed through
 * a single shared instance. The constructor fetches that model from DDMdlCache and stores whether
 * it aggregates an entity in the static ClientPersistenceUtil.AggregateEntity flag. The descriptor
 * builders read the "entityid" column only when that flag is set. GetTableDescriptors declares the
 * "deleted" bit column to the base data tier. Each query opens its own connection and closes it
 * before returning.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Text;
using CMS.Business.Client;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Data;


namespace CMS.Business.DataDriven
{
	internal class ClientDataDrivenPersistence : ASqlDataTier
	{
		/// <summary>
		/// The instance comes from a static field initializer, so if the constructor throws, the
		/// first access to this class fails with a TypeInitializationException.
		/// </summary>
		public static ClientDataDrivenPersistence Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// Returns a single table descriptor whose only column entry is "deleted", together with
		/// the ALTER statement that adds it with a default of 0.
		/// </summary>
		protected override List<TableDescriptor> GetTableDescriptors()
		{
			IDataDrivenModel clientModel = DDMdlCache.Instance.GetModel("client");
			// The model is looked up here as a plain IDataDrivenModel, whereas the constructor
			// also requires the client interface.
			if (null == clientModel)
			{
				throw new CMSException("Failed to lookup IDataDrivenClientModel");
			}

			string clientTable = clientModel.SqlName;
			List<TableDescriptor.ColumnDescriptor> clientColumns = new List<TableDescriptor.ColumnDescriptor>()
			{
                new TableDescriptor.ColumnDescriptor("deleted",
                    String.Format("ALTER TABLE [{0}] ADD [deleted] bit NOT NULL DEFAULT(0)", clientTable), "2011.1", null, null)
			};

			TableDescriptor clientDescriptor = new TableDescriptor(clientTable, null, clientColumns);

			return new List<TableDescriptor> { clientDescriptor };
		}

		private ClientDataDrivenPersistence()
		{
			// The "as" cast yields null when the model is missing or is not an
			// IDataDrivenClientModel, and both cases throw below.
			clientModel = DDMdlCache.Instance.GetModel("client") as IDataDrivenClientModel;

			if (null == clientModel)
			{
				throw new NullReferenceException("ClientDataDrivenPersistence client model is null");
			}

			// This static flag is shared and is read by every descriptor builder in this class.
			ClientPersistenceUtil.AggregateEntity   = (null != EntityUtil.GetAggregatedEntityAttribute(clientModel));
		}

        public bool IsClosed(int clientId)
        {
            using (SqlConnection conn = ConnectionManager.NewConnection)
            using (SqlCommand command = new SqlCommand(string.Empty, conn))
            {
                command.Connection.Open();
                command.CommandText = String.Format("select [closed] from [{0}] where [id]={1} and [deleted]=0", clientModel.SqlName, clientId);
                SqlDataReader reader = command.ExecuteReader();
                // Stays false when no row matches, for example when the id is unknown or the row
                // has deleted set.
                bool isClosed = false;
                if (reader.Read())
                {
                    // The cast needs a non-null bit value, because DBNull in [closed] throws
                    // InvalidCastException.
                    isClosed = (bool)reader[0];
                }
                reader.Close();
                command.Connection.Close();

                return isClosed;
            }
        }

		public static bool AggregatesEntity
		{
			get
			{
				return ClientPersistenceUtil.AggregateEntity;
			}
		}

		public static string ClientSelect
		{
			get
			{
				return ClientPersistenceUtil.ClientSelect;
			}
		}

		#region IClientDataDriven Members

		public Dictionary<int, IClientInfoDescriptor> FindAllDescriptorsForName(IDataDrivenModel model)
		{
			try
			{
				StringBuilder sqlBuilder = new StringBuilder(ClientSelect);
				// The model's SqlName qualifies the deleted column, so rows with deleted set are
				// excluded.
				sqlBuilder.AppendFormat(" WHERE [{0}].[deleted]=0", model.SqlName);

				CMSLogger.Logger.Info(String.Format("Building Client descriptor cache using SQL - {0}", sqlBuilder.ToString()));
				Dictionary<int, IClientInfoDescriptor> descriptorMap = new Dictionary<int, IClientInfoDescriptor>();
				using (SqlConnection conn = ConnectionManager.NewConnection)
				using (SqlCommand command = new SqlCommand(sqlBuilder.ToString(), conn))
				{
					command.Connection.Open();
					SqlDataReader reader = command.ExecuteReader();

					while (reader.Read())
					{
						// When the aggregate flag is off, the entity id becomes
						// InfoBase.INVALID_ID and the column is not read.
						IClientInfoDescriptor clientDesc = new ClientInfoDescriptor(model.ID, (int)reader["id"], (string)reader["name"],
							ClientPersistenceUtil.AggregateEntity ? (int) reader["entityid"] : InfoBase.INVALID_ID, 
                            (string)reader["reference"], 
                            (bool)reader["closed"],
                            (Guid)reader["uniqueid"]);

						// Rows are keyed by id, so a repeated id replaces the earlier descriptor.
						descriptorMap[clientDesc.ID] = clientDesc;
					}
					reader.Close();
					command.Connection.Close();
				}

				return descriptorMap;
			}
			catch (Exception ex)
			{
				// Any failure is logged and null is returned, so callers must handle null and not
				// only an empty map.
				CMSLogger.Logger.Error("Failed to find all client descriptors", ex);
				return null;
			}
		}

		public IClientInfoDescriptor GetClientByReference(string reference)
		{

			IClientInfoDescriptor ret = null;
			using (SqlConnection conn = ConnectionManager.NewConnection)
			using (SqlCommand command = new SqlCommand(string.Empty, conn))
			{
				StringBuilder sqlBuilder = new StringBuilder(ClientSelect);
				// The filter is on reference alone, and only the first row read is turned into a
				// descriptor.
				sqlBuilder.AppendFormat(" WHERE reference=@reference");
				command.CommandText = sqlBuilder.ToString();
				// The value is bound as NVarChar with a size of 50.
				command.Parameters.Add("@reference", SqlDbType.NVarChar, 50).Value = reference;
				if (CMSLogger.Logger.IsDebugEnabled)
				{
					CMSLogger.Logger.DebugFormat("About to execute SQL: {0}", command.CommandText);
				}

				command.Connection.Open();
				SqlDataReader reader = command.ExecuteReader();
				if (reader.Read())
				{
					ret = new ClientInfoDescriptor(clientModel.ID, (int)reader["id"], (string)reader["name"],
						ClientPersistenceUtil.AggregateEntity ? (int)reader["entityid"] : InfoBase.INVALID_ID,
						(string)reader["reference"], (bool)reader["closed"], 
                        (Guid)reader["uniqueid"]);
				}
				reader.Close();
				command.Connection.Close();
			}

			// Null means no row matched the reference.
			return ret;
		}

		#endregion


		private static ClientDataDrivenPersistence instance = new ClientDataDrivenPersistence();

		/// <summary>
		/// Assigned once in the constructor and never null afterwards, because a null model throws
		/// there.
		/// </summary>
		private IDataDrivenClientModel clientModel = null;
	}
}
