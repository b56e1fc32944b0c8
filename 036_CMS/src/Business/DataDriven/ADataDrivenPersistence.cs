/*
 * Loads every row of a data-driven model's table, along with the columns of its one-to-one joined
 * models, and turns each row into a model instance that holds a case-insensitive dictionary of
 * column values. FindAll gathers the join clauses and joined models, builds one SELECT with
 * aliased columns, reads the rows into dictionaries, and then wraps them. ExecuteCommands runs a
 * list of prepared commands on one shared connection and clears the dirty flag once they succeed.
 */
using CMS.Business.Configuration;
using CMS.Business.Util;
using CMS.Data;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

namespace CMS.Business.DataDriven
{
	public abstract class ADataDrivenPersistence : ASqlDataTier
	{
		public ADataDrivenPersistence()
			: base(false)
		{ }

		public ArrayList FindAll(IDataDrivenModel ddModel)
		{
			DataDrivenLogUtil.Debug("DataDrivenPersistence FindAll", InfoBase.INVALID_ID, ddModel.ID);

			List<string> joins = new List<string>();
			List<IDataDrivenModel> models = new List<IDataDrivenModel>();

			#region Initalise one-to-one joins
			// Only attributes flagged one-to-one whose SQL class carries a model attribute add a
			// join; EntityUtil fills both models and joins through the ref parameters.
			foreach (IDataDrivenAttributeModel ddAttModel in ddModel.AttributeModels)
			{
				if (ddAttModel.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE, false) &&
					ddAttModel.SqlClass != null &&
					ddAttModel.SqlClass.Attributes.ContainsKey(OneToManyConstants.MODEL))
				{
					EntityUtil.AddOneToOneJoin(ddModel, ddAttModel, ref models, ref joins);
				}
			}
			#endregion

			#region building one-to-one join - only needed for single entity event - *note* QueryAssembler & QueryBuilder are used for searching
			List<IDataDrivenModel> selectModels = new List<IDataDrivenModel>();
			selectModels.Add(ddModel);
			selectModels.AddRange(models);

			var queryStr = new StringBuilder();
			queryStr.Append("SELECT ");
			// needsComma starts true and is cleared after the first column, so a separator is
			// written before every column except the first.
			bool needsComma = true;
			foreach (IDataDrivenModel joinModel in selectModels)
			{
				foreach (IDataDrivenAttributeModel joinAttMdl in joinModel.AttributeModels)
				{
					if (String.IsNullOrEmpty(joinAttMdl.SqlName))
					{
						continue;
					}
					if (!needsComma)
					{
						queryStr.AppendFormat(", ");
					}
					needsComma = false;
					// Each column is aliased as table.column, for example [client].[name] as
					// 'client.name', so joined tables with equal column names stay distinct and
					// the reader loop below can look values up by the same key.
					queryStr.AppendFormat("[{0}].[{1}] as '{0}.{1}'", joinModel.SqlName, joinAttMdl.SqlName);
				}
			}
			queryStr.Append(" FROM [");
			queryStr.Append(ddModel.SqlName);
			queryStr.Append("]");
			foreach (string joinString in joins)
			{
				queryStr.Append(joinString);
			}
			#endregion


			var info = new ArrayList();
			List<ConcurrentDictionary<string, object>> readerDict = new List<ConcurrentDictionary<string, object>>();
			using (SqlConnection conn = ConnectionManager.NewConnection)
			using (SqlCommand comm = new SqlCommand(queryStr.ToString(), conn))
			{
			comm.Connection.Open();
			using (var reader = comm.ExecuteReader())
			{
            while (reader.Read())
            {
				ConcurrentDictionary<string, object> rd = new ConcurrentDictionary<string, object>(StringComparer.OrdinalIgnoreCase);
				foreach (IDataDrivenModel joinModel in selectModels)
				{
					foreach (IDataDrivenAttributeModel joinAttMdl in joinModel.AttributeModels)
					{
						// Only attributes with a SQL class name are copied into the row
						// dictionary, which is a narrower set than the selected columns; the other
						// selected columns are read by the query but not kept.
						if (joinAttMdl.SqlClass == null ||
							string.IsNullOrWhiteSpace(joinAttMdl.SqlName) ||
							String.IsNullOrEmpty(joinAttMdl.SqlClass.ClassName))
						{
							continue;
						}
						string key = string.Format("{0}.{1}", joinModel.SqlName, joinAttMdl.SqlName);
						rd[key] = reader[key];
					}
				}
				readerDict.Add(rd);
			}
			reader.Close();
			}
			comm.Connection.Close();
			}

			// Items pass through a ConcurrentBag, whose enumeration order is not promised, so the
			// returned list need not follow the row order of the reader.
			var info_multi_thread = new ConcurrentBag<IDataDrivenInfo>();
			foreach (var rd in readerDict)
			{
				IDataDrivenInfo item = DDMdlCache.Instance.MakeInstance(ddModel, false);
				item.InfoReader = rd;
				info_multi_thread.Add(item);
			}
			info.AddRange(info_multi_thread.ToArray());
			return info;
		}

		protected int ExecuteCommands(IDataDrivenInfo ddInfo, List<SqlCommand> commands)
		{
			// rowsAffected holds the count of the last command only. It stays -1 when the list is
			// empty, and since -1 is not 0 the dirty flag is still cleared in that case.
			int rowsAffected = -1;
			using (SqlConnection sqlConn = ConnectionManager.NewConnection)
			{
				try
				{
					// The connection is opened only when there is work, and the finally block
					// closes it under the same test.
					if (commands.Count > 0)
					{
						sqlConn.Open();
					}

					foreach (SqlCommand comm in commands)
					{
						#region logging
						DataDrivenLogUtil.Debug(String.Format("DataDrivenPersistence ExecuteCommand:{0}", comm.CommandText), ddInfo);
						#endregion

						// Ownership of each command passes to this method: it is bound to the
						// shared connection and disposed right after it runs.
						using (comm)
						{
							comm.Connection = sqlConn;
							rowsAffected = comm.ExecuteNonQuery();
						}
					}

					if (rowsAffected != 0)
					{
						EntityUtil.SetDirty(ddInfo, false);
					}
				}
				catch (Exception ex)
				{
					// The error is logged here and rethrown, so callers still see the failure.
					CMSLogger.Logger.Error(ex);
					throw ex;
				}
				finally
				{
					if (commands.Count > 0)
					{
						sqlConn.Close();
					}

				}
			}
			return rowsAffected;
		}

		protected override List<TableDescriptor> GetTableDescriptors()
		{
			// Returns an empty list, so this tier supplies no table descriptors.
			return new List<TableDescriptor>();
		}
	}
}
