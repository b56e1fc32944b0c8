/*
 * Fills in missing created and modified dates on client rows from the client_history table, once
 * per installation, and uses a configuration key to mark completion. Run checks the key, finds the
 * two date attribute models by role, stores the client table name in a field, and reads every
 * client's id and dates. For each date at or below the minimum value, it looks up a history
 * timestamp and writes it back. Each helper opens its own connection, and the helpers that touch
 * the client table rely on the table name that Run sets first.
 */
using CMS.Business.Client;
using CMS.Business.Configuration;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Data.Configuration;
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;

namespace CMS.Business.DataDriven
{
	/// <summary>
	/// Copy Created and Modified date for Client from history.
	/// The first time and once only they will come from the client_history table.
	/// Once complete a key/value pair {'cms.client.datescript.completed':'true'} will be stored in config table - once only.
	/// 
	/// Once complete this class is redundant.
	/// </summary>
	public class ClientCreatedModifiedDateUpgrader
	{
		public ClientCreatedModifiedDateUpgrader() { }
		private const string KEY = "cms.client.datescript.completed";

		public void Run(IDataDrivenModel clientModel)
		{
			try
			{
				var latestKey = ConfigurationDataTier.Instance.ReadKey(KEY);
				// Only the exact string Boolean.TrueString counts as done; any other stored value
				// lets the upgrade run again and later overwrites the key.
				if (latestKey != null && latestKey.Value == Boolean.TrueString)
				{
					// already complete (if key does not exist it will be created)
					return;
				}

				if (clientModel == null)
				{
					// This and the other throws below are caught by the outer handler and only
					// logged, so the key is not written and the upgrade tries again on the next
					// run.
					throw new CMSException("ClientCreatedModifiedDateUpgrader cannot run as no client model found");
				}
				_clientTableName = clientModel.SqlName;

				// **note** ClientUpgrader should run before this so that created date and modified date properties exist

				CMSLogger.Logger.Info("ClientCreatedModifiedDateUpgrader running..");

				// find attribute models by role
				// client_mdl can contains 2 attribute with the same sqlName the ddAttModel.Role is important
				IDataDrivenAttributeModel createdDateModel = null;
				IDataDrivenAttributeModel modifiedDateModel = null;
				// Roles are compared case-insensitively through ToLower; if several attributes
				// share a role, the last one in AttributeModels wins.
				foreach (IDataDrivenAttributeModel ddAttModel in clientModel.AttributeModels)
				{
					if (ddAttModel.Attributes.ContainsKey("role"))
					{
						if (ddAttModel.Attributes["role"].ToLower() == ClientAttributeRoles.CREATED_DATE.ToLower())
						{
							createdDateModel = ddAttModel;
						}
						if (ddAttModel.Attributes["role"].ToLower() == ClientAttributeRoles.MODIFIED_DATE.ToLower())
						{
							modifiedDateModel = ddAttModel;
						}
					}
				}
				if (createdDateModel == null)
				{
					throw new CMSException("ClientCreatedModifiedDateUpgrader cannot run as Created Date attribute model was not found");
				}
				if (modifiedDateModel == null)
				{
					throw new CMSException("ClientCreatedModifiedDateUpgrader cannot run as Modified Date attribute model was not found");
				}

				// get all client ids and sql dates
				var clients = GetClients(createdDateModel, modifiedDateModel);
				foreach (ClientDateWrapper client in clients)
				{
					if (client == null)
					{
						continue;
					}

					// A failure for one client is logged in the catch below, and the loop moves on
					// to the next client.
					try
					{
						// created date
						if (client.CreatedDate <= DateTimeUtil.MIN_VALUE)
						{
							// only executed once - after first time createdDate is in SQL
							// get latest created date from the history
							DateTime? created = GetCreatedDateFromHistory(client.Id);
							if (!created.HasValue)
							{
								CMSLogger.Logger.WarnFormat("ClientCreatedModifiedDateUpgrader: no created date found for client {0}", client.Id);
							}
							else
							{
								// update created date
								if (UpdateCreatedDate(client.Id, created.Value, createdDateModel.SqlName))
								{
									if (CMSLogger.Logger.IsDebugEnabled)
									{
										CMSLogger.Logger.DebugFormat("ClientCreatedModifiedDateUpgrader: Copied created date for client {0}", client.Id);
									}
								}
								else
								{
									CMSLogger.Logger.ErrorFormat("ClientCreatedModifiedDateUpgrader: failed to copy modified date for client {0}", client.Id);
								}
							}
						}

						// modified date
						if (client.ModifiedDate <= DateTimeUtil.MIN_VALUE)
						{
							// only executed once - after first time modifiedDate is in SQL
							// get latest modified date from the history
							DateTime? modified = GetLatestHistoryEntry(client.Id);
							if (!modified.HasValue)
							{
								CMSLogger.Logger.WarnFormat("ClientCreatedModifiedDateUpgrader: no modified date found for client {0}", client.Id);
							}
							else
							{
								// update modified date
								if (UpdateModifiedDate(client.Id, modified.Value, modifiedDateModel.SqlName))
								{
									if (CMSLogger.Logger.IsDebugEnabled)
									{
										CMSLogger.Logger.DebugFormat("ClientCreatedModifiedDateUpgrader: Copied modified date for client {0}", client.Id);
									}
								}
								else
								{
									CMSLogger.Logger.ErrorFormat("ClientCreatedModifiedDateUpgrader: failed to copy modified date for client {0}", client.Id);
								}
							}
						}
					}
					catch (Exception ex)
					{
						CMSLogger.Logger.Error($"ClientCreatedModifiedDateUpgrader: Failed tp upgrade client {client.Id}", ex);
					}
				}
				CMSLogger.Logger.Info("ClientCreatedModifiedDateUpgrader completed.");

				// The key is written even when some clients failed or had no history, so those
				// clients are not retried on later runs.
				if (latestKey == null)
				{
					ConfigurationDataTier.Instance.CreateKey(UidGenerater.Instance.Next, KEY, Boolean.TrueString, "server");
				}
				else
				{
					ConfigurationDataTier.Instance.UpdateKey(KEY, Boolean.TrueString);
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error("ClientCreatedModifiedDateUpgrader unexpected error", ex);
			}
		}

		/// <summary>
		/// Columns are read by the attribute SQL names that are selected. Rows that cannot be
		/// read are logged and skipped.
		/// Dates are stored as decimals and converted to UTC.
		/// </summary>
		private List<ClientDateWrapper> GetClients(IDataDrivenAttributeModel createdDateModel, IDataDrivenAttributeModel modifiedDateModel)
		{
			List<ClientDateWrapper> clients = new List<ClientDateWrapper>();
			StringBuilder sqlSelect = new StringBuilder();

			sqlSelect.Append("SELECT ["); //select
			// The id column name is fixed, while the two date columns come from the attribute
			// models' SQL names.
			sqlSelect.Append("id");
			sqlSelect.Append("],");
			sqlSelect.Append("[");
			sqlSelect.Append(createdDateModel.SqlName);
			sqlSelect.Append("],");
			sqlSelect.Append("[");
			sqlSelect.Append(modifiedDateModel.SqlName);
			sqlSelect.Append("] FROM ["); // from
			sqlSelect.Append(_clientTableName);
			sqlSelect.Append("]");

			using (SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection())
			{
				using (SqlCommand sqlCommand = new SqlCommand(sqlSelect.ToString(), sqlConnection))
				{
					// CommandTimeout is in seconds, so 72000 allows the full read up to 20 hours.
					sqlCommand.CommandTimeout = 72000;
					sqlConnection.Open();

					SqlDataReader reader = sqlCommand.ExecuteReader();
					while (reader.Read())
					{
						try
						{
							int id = (int)reader["id"];
							// A NULL date column cannot be cast to decimal, so such a client is
							// left out of the list and is never filled in by this upgrade.
							DateTime created = DateTimeUtil.AsUtcDt(DateTimeUtil.ToDateTime((decimal)reader[createdDateModel.SqlName]));
							DateTime modified = DateTimeUtil.AsUtcDt(DateTimeUtil.ToDateTime((decimal)reader[modifiedDateModel.SqlName]));

							ClientDateWrapper client = new ClientDateWrapper(id, created, modified);
							clients.Add(client);
						}
						catch (Exception ex)
						{
							CMSLogger.Logger.Error(ex);
						}
					}
				}
			}

			return clients;
		}
		private DateTime? GetCreatedDateFromHistory(int clientId)
		{
			try
			{
				StringBuilder sqlSelect = new StringBuilder();


				// Rows are sorted newest first, so the single row read below is the latest
				// 'Created' entry for the client.
				sqlSelect.Append("SELECT [operationtimestamp] FROM [client_history] WHERE [operationtype]='Created' AND [clientid]=");
				sqlSelect.Append("@clientId");
				sqlSelect.Append(" ORDER BY [operationtimestamp] DESC");

				using (SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection())
				{
					using (SqlCommand sqlCommand = new SqlCommand(sqlSelect.ToString(), sqlConnection))
					{
						// The client id is bound as a parameter rather than being appended to the
						// SQL text.
						sqlCommand.Parameters.AddWithValue("@clientId", clientId);
						sqlConnection.Open();

						SqlDataReader reader = sqlCommand.ExecuteReader();
						if (reader.Read())
						{
							// History timestamps are stored as decimals and converted the same way
							// as the client date columns.
							return DateTimeUtil.AsUtcDt(DateTimeUtil.ToDateTime((decimal)reader["operationtimestamp"]));
						}
						return null;
					}
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);

				return null;
			}
		}

		/// <summary>
		/// Uses the same query shape as GetCreatedDateFromHistory but without the operation-type
		/// filter. It returns the newest timestamp of any operation, or null when there are no rows
		/// or an error occurs.
		/// </summary>
		private DateTime? GetLatestHistoryEntry(int clientId)
		{
			try
			{
				StringBuilder sqlSelect = new StringBuilder();


				sqlSelect.Append("SELECT [operationtimestamp] FROM [client_history] WHERE [clientid]=");
				sqlSelect.Append("@clientId");
				sqlSelect.Append(" ORDER BY [operationtimestamp] DESC");

				using (SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection())
				{
					using (SqlCommand sqlCommand = new SqlCommand(sqlSelect.ToString(), sqlConnection))
					{
						sqlCommand.Parameters.AddWithValue("@clientId", clientId);
						sqlConnection.Open();

						SqlDataReader reader = sqlCommand.ExecuteReader();
						if (reader.Read())
						{
							return DateTimeUtil.AsUtcDt(DateTimeUtil.ToDateTime((decimal)reader["operationtimestamp"]));
						}
						return null;
					}
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);

				return null;
			}
		}

		/// <summary>
		/// Writes one date after converting it back to its decimal form. Returns true whenever no
		/// exception occurs, even if no row matched the id, and returns false only after logging an
		/// exception.
		/// </summary>
		private bool UpdateCreatedDate(int clientId, DateTime created, string createdColumnName)
		{
			try
			{
				StringBuilder sqlSelect = new StringBuilder();


				sqlSelect.Append("UPDATE ");
				sqlSelect.Append(_clientTableName);
				sqlSelect.Append(" SET [");
				sqlSelect.Append(createdColumnName);
				sqlSelect.Append("]=");
				sqlSelect.Append("@created");
				sqlSelect.Append(" WHERE [id]=");
				sqlSelect.Append("@clientId");

				using (SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection())
				{
					sqlConnection.Open();

					using (SqlCommand sqlCommand = new SqlCommand(sqlSelect.ToString(), sqlConnection))
					{
						// The DateTime is turned back into the decimal storage form that
						// GetClients reads.
						sqlCommand.Parameters.AddWithValue("@created", DateTimeUtil.ToDecimal(created));
						sqlCommand.Parameters.AddWithValue("@clientId", clientId);
						int numUpdated = sqlCommand.ExecuteNonQuery();
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);

				return false;
			}
		}

		/// <summary>
		/// Mirrors UpdateCreatedDate for the modified column and follows the same true/false rule.
		/// </summary>
		private bool UpdateModifiedDate(int clientId, DateTime modified, string modifiedColumnName)
		{
			try
			{
				StringBuilder sqlSelect = new StringBuilder();


				sqlSelect.Append("UPDATE ");
				sqlSelect.Append(_clientTableName);
				sqlSelect.Append(" SET [");
				sqlSelect.Append(modifiedColumnName);
				sqlSelect.Append("]=");
				sqlSelect.Append("@modified");
				sqlSelect.Append(" WHERE [id]=");
				sqlSelect.Append("@clientId");

				using (SqlConnection sqlConnection = ConnectionManager.GetInstance().MakeSqlConnection())
				{
					sqlConnection.Open();

					using (SqlCommand sqlCommand = new SqlCommand(sqlSelect.ToString(), sqlConnection))
					{
						sqlCommand.Parameters.AddWithValue("@modified", DateTimeUtil.ToDecimal(modified));
						sqlCommand.Parameters.AddWithValue("@clientId", clientId);
						int numUpdated = sqlCommand.ExecuteNonQuery();
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);

				return false;
			}
		}

		/// <summary>
		/// Holds one client row's id and its two dates after conversion to UTC, as read by
		/// GetClients.
		/// </summary>
		private class ClientDateWrapper
		{
			public ClientDateWrapper(int id, DateTime createdDate, DateTime modifiedDate)
			{
				Id = id;
				CreatedDate = createdDate;
				ModifiedDate = modifiedDate;
			}

			public int Id { get; set; }

			public DateTime CreatedDate { get; set; }

			public DateTime ModifiedDate { get; set; }
		}

		#region Member data
		/// <summary>
		/// Set by Run before any query that needs it; it stays empty until then.
		/// </summary>
		private string _clientTableName = String.Empty;
		#endregion

	}
}
