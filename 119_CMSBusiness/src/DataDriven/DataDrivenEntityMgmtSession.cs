/*
 * Runs create, update, delete, merge and search for data-driven entities. Each write goes through
 * the same sequence: a role check, pre hooks, the workflow auto-start rule, persistence,
 * descriptor saving, post hooks and then a commit payload. That payload is either passed straight
 * to EntityAsyncCommit or queued in queueData for the low-priority ProcessQueue thread.
 * EntityAsyncCommit then saves dependencies, clears text replacements, updates aggregating records
 * in parallel, fires notifications and queues search indexing. Search results are paged through an
 * in-memory iterator cache, and entity refreshes run on their own threads, tracked in a progress
 * cache. ComponentStartupPhase1 must run before ComponentStartupPhase2, which sets the static
 * fields that the commit code checks before doing any work.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.Caching;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CMS.Business.Archive;
using CMS.Business.Archive.Util;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven.Persistence;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Exceptions;
using CMS.Business.Hooks;
using CMS.Business.Notification;
using CMS.Business.Plugin;
using CMS.Business.Reports;
using CMS.Business.Search;
using CMS.Business.Security;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow.AutoStart;
using CMS.Cache;
using CMS.Config;
using CMS.Data;
using CMS.Data.Archive;
using CMS.Data.Hooks;
using CMS.Data.User;
using CMS.Ui.DataDriven.Hooks;

namespace CMS.Business.DataDriven
{
	public class DataDrivenEntityMgmtSession:ADataDrivenMgmtSession, IDataDrivenEntityMgmtSession
	{
		/// <summary>
		/// Last timestamp for which each entity ID had its aggregators refreshed. UpdateAggregators
		/// skips an entity whose stored value is at least its current timestamp. The field is
		/// static, so every session instance and thread shares it.
		/// </summary>
		private static ConcurrentDictionary<int, long> EntityUpdateTimstampCache=new ConcurrentDictionary<int, long>();

		/// <summary>
		/// Set in ComponentStartupPhase2. While it is null, EntityAsyncCommit._AsyncCommit returns
		/// without doing anything.
		/// </summary>
		private static DataDrivenInfoDependencyPersistence dependencyPersistence=null;

		/// <summary>
		/// Holds the session started by ComponentStartupPhase2. _AsyncCommit also checks it for
		/// null before doing any work.
		/// </summary>
		private static DataDrivenEntityMgmtSession entitySession=null;

		private static Dictionary<int, IUserInfo> users=new Dictionary<int, IUserInfo>();

		/// <summary>
		/// Filled from plugins in ComponentStartupPhase2 and read by GetProviderEntities. It stays
		/// null until that phase runs.
		/// </summary>
		private List<IEntityProvider> entityProviders=null;

		/// <summary>
		/// The time to live is read from configuration, defaulting to 600 seconds, and is sliding.
		/// Each read of a cached search resets its expiry, so a result set that is paged regularly
		/// stays available.
		/// </summary>
		private CacheItemPolicy iteratorCachePolicy= new CacheItemPolicy()
		{
			SlidingExpiration = TimeSpan.FromSeconds(CMSConfigurationSettings.GetConfigInt("cms.entity.page.timetolive",600))
		};

		/// <summary>
		/// Created in ComponentStartupPhase1. It holds the paged search results from
		/// FindEntityWithContexts, keyed by the string form of each result set's Guid.
		/// </summary>
		private MemoryCache iteratorCache;

		/// <summary>
		/// Commit payloads waiting for ProcessQueue, keyed by entity ID. A second write to the same
		/// ID before the queue reaches it replaces the earlier payload, so only the latest state of
		/// that entity is committed.
		/// </summary>
		private ConcurrentDictionary<int, object[]> queueData=new ConcurrentDictionary<int, object[]>();

		private Thread queueThread=null;

		/// <summary>
		/// Keeps ProcessQueue looping. It is set to true just before the thread starts and cleared
		/// in ComponentShutdown.
		/// </summary>
		private bool processQueue=false;

		/// <summary>
		/// Created on first use in WorkflowRule by loading a type by name, then reused for every
		/// later call.
		/// </summary>
		private IDDCrudHook workflowRuleHook=null;

		/// <summary>
		/// Built on the first WorkflowRule call that gets past the early returns, and not rebuilt
		/// after that.
		/// </summary>
		private List<string> aggregateModelIds=null;

		/// <summary>
		/// Every refresh request is stored here under its Guid, including requests immediately
		/// marked Complete or Cancelled, so progress can be polled by ID.
		/// </summary>
		private ConcurrentDictionary<Guid, RefreshEntityProgress> refreshProgressCache=new ConcurrentDictionary<Guid, RefreshEntityProgress>();

		/// <summary>
		/// Refresh IDs for which a stop was requested. ProcessRefresh checks this bag after each
		/// item it processes.
		/// </summary>
		private ConcurrentBag<Guid> cancelRefresh=new ConcurrentBag<Guid>();

		private IShallowOneToManySqlFactory shallowFactory=null;

		public override bool ComponentStartupPhase1()
		{
			// Reading the Instance property sets up the persistence singleton before any request
			// can use it; the local variable itself is not used.
			var dbInit=DataDrivenEntityPersistence.Instance;

			iteratorCache = new MemoryCache("DataDrivenEntityMgmtSessionCache");

			return base.ComponentStartupPhase1();
		}

		/// <summary>
		/// Loads every IEntityProvider plugin, publishes this instance and the dependency
		/// persistence through the static fields, rebuilds the known-entity list from all cached
		/// models, and starts the queue thread if asynchronous commits are configured.
		/// </summary>
		public override bool ComponentStartupPhase2()
		{
			var pluginManager=new PluginManager();
			pluginManager.InterfacePlugin=true;
			pluginManager.PluginType=typeof(IEntityProvider);
			this.entityProviders=pluginManager.GetPlugins().Cast<IEntityProvider>().ToList();

			CMSLogger.Logger.InfoFormat("Loaded {0} entity providers",this.entityProviders.Count);

			// Both statics are assigned here and must be set before any commit runs, because
			// _AsyncCommit silently does nothing while either is null.
			dependencyPersistence=new DataDrivenInfoDependencyPersistence();
			
			entitySession=this;

			// The known-entity list is cleared first so that a repeated startup does not leave
			// duplicate or stale models in it.
			KnownDataDrivenEntities.ALL.Clear();
			EntityUtil.PopulateKnownModels(new List<IDataDrivenModel>(DDMdlCache.Instance.GetModels(true).Values));

			// When this setting is off, no thread starts and every commit runs inline on the
			// caller's thread inside Create, Update and Delete.
			if (CMSConfigurationSettings.GetConfigBoolean(EntityUtil.ASYNC_ON_THREAD_CONFIG,EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT))
			{
				queueThread=new Thread(this.ProcessQueue);
				queueThread.IsBackground=true;
				queueThread.Priority=ThreadPriority.Lowest;
				this.processQueue=true;
				queueThread.Start();
			}

			return true;
		}

		/// <summary>
		/// Blocks until the asynchronous queue is empty, logging and sleeping between checks, and
		/// only then stops and aborts the worker thread. The wait has no time limit.
		/// </summary>
		public override bool ComponentShutdown()
		{
			if (queueThread!=null && this.processQueue)
			{
				while (queueData.Count!=0)
				{
					DataDrivenLogUtil.Debug(string.Format("Waiting on EntityDataDrivenMgmtSession Asynchronous update queue to complete {0} items",queueData.Count));
					Thread.Sleep(EntityUtil.ASYNC_ON_THREAD_QUEUE_SHUTDOWN_WAIT);
				}

				// The flag is cleared before Abort so that the loop condition in ProcessQueue is
				// already false.
				this.processQueue=false;
				queueThread.Abort();
			}

			return base.ComponentShutdown();
		}

		public override string Name
		{
			get { return DataDrivenEntityConstants.SESSIONNAME; }
		}

		/// <returns>
		/// Empty Dictionary for no conflicts
		/// Dictioanry for conflicts (storing a list of objects for each model found)
		/// </returns>
		public Dictionary<IDataDrivenModel,List<object>> ConflictCheck(IDataDrivenEntityInfoDescriptor value)
		{
			// Starts from the many-to-many link rows that point at the descriptor and walks each
			// link up to a case, client or contact model. For each link that reaches one, it finds
			// the records of that model whose linking column holds the same foreign key and
			// returns them as report rows grouped by model.
			List<Dictionary<string,object>> jsonData=new List<Dictionary<string, object>>();

			using (var connection=ConnectionManager.NewConnection)
			{
				// The descriptor ID is formatted into the SQL text, while the model name is passed
				// as an NVarChar parameter of up to 250 characters.
				using (SqlCommand cmd=new SqlCommand(string.Format("SELECT * FROM [dd_manytomany] WHERE pkid={0} AND modelname=@modelname",value.ID),connection))
				{
					cmd.Parameters.Add("@modelname",SqlDbType.NVarChar,250).Value=DDMdlCache.Instance.GetModel(value.ModelId).ModelName;
					cmd.Connection.Open();
					SqlDataReader reader=cmd.ExecuteReader();
					while (reader.Read())
					{
						Dictionary<string,object> json=new Dictionary<string, object>();

						json["pkid"]=reader["pkid"];

						json["fkid"]=reader["fkid"];

						json["modelname"]=reader["modelname"];

						json["parentmodelname"]=reader["parentmodelname"];

						json["parentattributename"]=reader["parentattributename"];
						
						jsonData.Add(json);
					}
					reader.Close();
					cmd.Connection.Close();
				}
			}

			// Only case models, client models and the model whose ID matches the contact entity
			// (ignoring case) end the upward walk.
			List<IDataDrivenModel> relevantModels=new List<IDataDrivenModel>();
			foreach (IDataDrivenModel model in DDMdlCache.Instance.GetModels(true).Values)
			{
				if (model is IDataDrivenCaseModel || model is IDataDrivenClientModel)
				{
					relevantModels.Add(model);
				}
				else if (string.Compare(model.ID,KnownDataDrivenEntities.CONTACT,/*ignoreCase*/true)==0)
				{
					relevantModels.Add(model);
				}
			}

			// This cache is shared by every FindAll call in the loop, so records already loaded
			// for one link are reused by later ones.
			ConcurrentDictionary<int,IInfo> cache=new ConcurrentDictionary<int, IInfo>();

			Dictionary<IDataDrivenModel,List<object>> ret=new Dictionary<IDataDrivenModel, List<object>>();

			foreach (Dictionary<string, object> json in jsonData)
			{
				string parentModelName=Convert.ToString(json["parentmodelname"]);
				string parentAttributeName=Convert.ToString(json["parentattributename"]);
				int fkId=Convert.ToInt32(json["fkid"]);
				int pkId=Convert.ToInt32(json["pkid"]);
				
				// A parent model that no longer exists in the cache is logged and skipped, as is
				// an attribute name the model does not define.
				IDataDrivenModel mdl=DDMdlCache.Instance.GetModelById(parentModelName);
				if (mdl==null)
				{
					CMSLogger.Logger.ErrorFormat("There's a model reference in the dd_manytomany table that no longer exists {0}",json["parentmodelname"]);
					continue;
				}
                
				IDataDrivenAttributeModel attMdl=EntityUtil.GetAttribute(parentAttributeName,mdl,false);
				if (attMdl==null)
				{
					continue;
				}

				// Walks up until a relevant model is reached. Example: the link names model X and
				// attribute A with fkid 7. "select id from X where A=7" returns 12, the link row
				// with pkid 12 names a case model and attribute B with fkid 30, and since the case
				// model is relevant the loop ends and cases with B=30 are searched.
				while (mdl!=null && !relevantModels.Contains(mdl))
				{
					using (var connection=ConnectionManager.NewConnection)
					{
						using (SqlCommand cmd=new SqlCommand(string.Format("SELECT id FROM [{0}] WHERE [{1}]={2}",mdl.SqlName,attMdl.SqlName,fkId),connection))
						{
							cmd.Connection.Open();
							SqlDataReader reader=cmd.ExecuteReader();
							if (reader.Read())
							{
								pkId=(int)reader[0];
							}
							else
							{
								pkId=InfoBase.INVALID_ID;
							}
							reader.Close();

							// If no owning row is found, both model and attribute are set to null,
							// and continue re-tests the loop condition, which then fails, so the
							// link is skipped below.
							if (pkId==InfoBase.INVALID_ID)
							{
								mdl=null;
								attMdl=null;
								continue;
							}

							// The same open connection and command are reused. Only the first link
							// row for the owning ID is followed, so an owner linked from several
							// parents is traced along one path only.
							cmd.CommandText=string.Format("SELECT * FROM [dd_manytomany] WHERE pkid={0}",pkId);
							reader=cmd.ExecuteReader();
							if (reader.Read())
							{
								parentModelName=Convert.ToString(reader["parentmodelname"]);
								parentAttributeName=Convert.ToString(reader["parentattributename"]);
								fkId=Convert.ToInt32(reader["fkid"]);
								pkId=Convert.ToInt32(reader["pkid"]);

								// Here the parent is looked up with GetModel rather than
								// GetModelById, the method used for the first hop.
								mdl = DDMdlCache.Instance.GetModel(parentModelName);
								attMdl=mdl==null ? null : EntityUtil.GetAttribute(parentAttributeName,mdl,false);
							}
							else
							{
								mdl=null;
								attMdl=null;
							}

							reader.Close();
							cmd.Connection.Close();
						}
					}
				}

				if (mdl==null ||  attMdl==null)
				{
					continue;
				}

				// A walk that stopped at a model without reaching a relevant one produces nothing.
				if (!relevantModels.Contains(mdl))
				{
					continue;
				}

				// Finds every record of the relevant model whose linking column equals the last
				// foreign key reached in the walk.
				DDQueryParameter queryParam = new DDQueryParameter(attMdl.SqlName, fkId);
				List<IDataDrivenInfo> relevantMatters = DataDrivenEntityPersistence.Instance.FindAll(mdl, new List<DDQueryParameter> {queryParam}, cache);
                if (relevantMatters == null || relevantMatters.Count==0)
				{
					continue;
				}
                
				if (!ret.ContainsKey(mdl))
				{
					ret.Add(mdl,new List<object>());
				}

				foreach (IDataDrivenInfo info in relevantMatters)
				{
					// Each row carries the matched record's ID and three cells: the linking
					// attribute's name, the parent attribute name paired with the record's name,
					// and the record's name.
					ReportRow row=new ReportRow();

					row.ID=info.ID;

					row.Cells.Add(new ReportCell(attMdl.Name,string.Empty,attMdl.Name,string.Empty,100));

					row.Cells.Add(new ReportCell(parentAttributeName,string.Empty,parentAttributeName,info.Name,100));

					row.Cells.Add(new ReportCell("Name",string.Empty,info.Name,info.Name,100));
					
					ret[mdl].Add(row);
				}
			}

			return ret;
		}

		#region Entity Create Methods
		/// <summary>
		/// On failure the out values stay at INVALID_ID and the minimum tick count. On success the
		/// timestamp comes from the "timestamp" attribute when it holds a long; otherwise it falls
		/// back to the current local time in ticks.
		/// </summary>
		public bool Create(IDataDrivenInfo info, out int id, out long timestamp)
		{
			DataDrivenLogUtil.Debug("Entity Create(a)",info);

			id=InfoBase.INVALID_ID;

			timestamp=DateTimeUtil.MIN_VALUE.Ticks;

			if (!Create(ref info))
			{
				return false;
			}

			id=info.ID;

            IDataDrivenAttribute attribute =EntityUtil.GetAttribute("timestamp",info);

			timestamp=attribute!=null && attribute.Value is long ? (long) attribute.Value : DateTime.Now.Ticks; 

			return true;
		}

		/// <summary>
		/// Passes back the same info instance that the create pipeline updated, or null when
		/// creation failed.
		/// </summary>
		public bool Create(IDataDrivenInfo info, out IDataDrivenInfo savedInfo)
		{
			DataDrivenLogUtil.Debug("Entity Create(b)",info);

			savedInfo=null;

			if (!this.Create(ref info))
			{
				return false;
			}
			
			savedInfo=info;

			return true;
		}

		/// <summary>
		/// A call with only the info argument binds to this overload, not the one with the optional
		/// user ID, and both reach CallCreate.
		/// </summary>
		public bool Create(ref IDataDrivenInfo info)
		{
			return this.CallCreate(ref info);
		}

		public bool Create(ref IDataDrivenInfo info, int? userId = null)
		{
			return this.CallCreate(ref info, userId);
		}

		/// <summary>
		/// Performs the heavy-lifting to create a DD entity
		/// </summary>
		/// <param name="info"></param>
		/// <param name="userId">User ID under which to save the record. Set to the passed param if different from that in the logon context</param>
		private bool CallCreate(ref IDataDrivenInfo info, int? userId = null)
		{
			// The order matters. First the role check runs (NotAuthorizedException goes back to
			// the caller), then creation and modification dates are set, then pre hooks and the
			// workflow rule run, and only then is the record persisted. Descriptors and the commit
			// payload follow, then post hooks. Any other exception is logged and turns into false,
			// even when the record has already been saved.
			DataDrivenLogUtil.Debug("Entity Create(c)",info);

			try
			{
				UserLogonContext logon=UserLogonContextHelper.LogonContext;

				// The CREATE permission is checked only for models that RoleController marks as
				// security models; other models skip the check.
				if (RoleController.Instance.IsSecurityModel(info.Model))
				{
					RoleController.Instance.Check(
						info.Model.ModelName,
						new[] {"CREATE"},
						logon.UserId );
				}
				
				info.RegisterForChanges();

				// One UTC instant is used for both dates, so a new record's created and modified
				// values are identical.
				DateTime nowUtcTime = DateTime.UtcNow;
				SetCreatedDate(info, nowUtcTime);
				SetModifiedDate(info, nowUtcTime);

				// A supplied userId takes precedence over the logged-on user, both for hooks and
				// for the user ID written into the commit payload.
				IUserInfo user = UserDataSession.Instance.FindByPrimaryKey(!userId.HasValue ? logon.UserId : userId.Value);

				try
				{
					// A pre hook returning false stops creation before anything is written.
					if (!DDHooksHelper.RunPreCreateHooks(info, user, typeof(IDDServerCrudHook)))
					{
						CMSLogger.Logger.Warn("EntityDataDrivenMgtSession: Create - pre hooks failed");
						return false;
					}

					this.WorkflowRule(WorkflowRuleType.PreCreate, info, user);
				}
				catch (Exception)
				{
					throw;
				}

				// Persistence may replace the info through the ref parameter, so later steps use
				// the saved instance with its new ID.
				if (!DataDrivenEntityPersistence.Instance.Create(info.Model, ref info, userId))
				{
					CMSLogger.Logger.ErrorFormat("Failed to persist {0}:{1}",info.Model,info.Name);
					return false;
				}
				if (info.ModelId != null && info.ModelId != "oe.doc")
				{
					var folders = DocumentFolderMgmtSessionSingleton.Instance.GetRootFolders(info.ID, info.ModelId);
				}
				// Only known entities get descriptor attributes saved and a commit payload built.
				// Other models skip dependency saving, aggregator updates and notifications
				// entirely.
				if (EntityUtil.IsKnownEntity(info))
				{
					DataDrivenEntityPersistence.Instance.SaveDescriptorAttributes(info,new DataDrivenEntityInfoDescriptor(info).Attributes);

					// Payload layout read by _AsyncCommit: info, model, user ID, notification
					// type, and the list of IDs already encountered. A create payload has no sixth
					// message slot, so the commit message defaults to empty.
					object[] data=new object[5];
					data[0]=info;
					data[1]=info.Model;
					data[2]=!userId.HasValue ? logon.UserId : userId.Value;
					data[3]=NotificationType.CREATE;
					data[4]=new List<int>();


					if (!CMSConfigurationSettings.GetConfigBoolean(EntityUtil.ASYNC_ON_THREAD_CONFIG,EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT))
					{
						EntityAsyncCommit._AsyncCommit(data);
					}
					else
					{
						// Stored by entity ID, so an update to the same record queued before this
						// entry is processed replaces it.
						queueData[info.ID]=data;
					}
				}

				try
				{
					// If a post hook fails, the method returns false even though the record and
					// its commit payload already exist.
					if (!DDHooksHelper.RunPostCreateHooks(info, user, typeof(IDDServerCrudHook)))
					{
						CMSLogger.Logger.Warn(string.Format("EntityDataDrivenMgtSession: Create - post hooks failed for case {0}", info.ID));
						return false;
					}

					this.WorkflowRule(WorkflowRuleType.PostCreate,info,user);

					// Records of the conflict-check model are queued for indexing here with
					// "CREATE", in addition to any indexing done by the commit.
					if (info.ModelId==KnownDataDrivenEntities.CONFLICTCHECK)
					{
						CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(info.ID,KnownDataDrivenEntities.CONFLICTCHECK.ToLower(),info.Name,"CREATE",info);
					}
				}
				catch (Exception)
				{
					throw;
				}

				
				return true;
			}
			catch (NotAuthorizedException)
			{
				// Authorization failures are rethrown so that callers can tell a permission error
				// apart from an ordinary false result.
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error("EntityMgmtSession : Failed to create the object", ex);
				return false;
			}
		}
		#endregion

		#region Entity Update Methods
		/// <summary>
		/// Behaves like the create overload that returns a timestamp. On failure the timestamp
		/// stays at the minimum tick count, and on success it comes from a long "timestamp"
		/// attribute or the current local time.
		/// </summary>
		public bool Update(IDataDrivenInfo info, out long timestamp)
		{
			DataDrivenLogUtil.Debug("Entity Update(a)",info);

			timestamp=DateTimeUtil.MIN_VALUE.Ticks;

			if (!Update(ref info))
			{
				return false;
			}

			IDataDrivenAttribute attribute =EntityUtil.GetAttribute("timestamp",info);

            timestamp=attribute!=null && attribute.Value is long ? (long) attribute.Value : DateTime.Now.Ticks; 

			return true;
		}

		public bool Update(IDataDrivenInfo info, out IDataDrivenInfo savedInfo)
		{
			DataDrivenLogUtil.Debug("Entity Update(b)",info);

			savedInfo=null;

			if (!this.Update(ref info))
			{
				return false;
			}
			
			savedInfo=info;

			return true;
		}

		/// <summary>
		/// Starts with an empty encountered list and an empty message, so aggregator updates begin
		/// from this record alone.
		/// </summary>
		public bool Update(ref IDataDrivenInfo info)
		{
			DataDrivenLogUtil.Debug("Entity Update(c)",info);

			List<int> encountered=new List<int>();

			return this.Update(ref info,ref encountered,string.Empty);
		}

		public bool Update(ref IDataDrivenInfo info, int? userId)
		{
			DataDrivenLogUtil.Debug("Entity Update(c)",info);

			List<int> encountered=new List<int>();

			return this.Update(ref info,ref encountered,string.Empty,userId);
		}

		/// <summary>
		/// Wraps the single value in a list and returns false when the list no longer holds exactly
		/// one item afterwards. In that case the ref value is set to null.
		/// </summary>
		public bool AddCollectionValue(string modelId, int infoId, string attributeName, ref IDataDrivenInfo value)
		{
			List<IDataDrivenInfo> valueColl=new List<IDataDrivenInfo>()
			{
				value
			};

			bool retVal=this.AddCollectionValues(modelId,infoId,attributeName,ref valueColl);

			value= valueColl.Count==1 ? valueColl[0] : null;

			return value!=null ? retVal : false;
		}

		/// <summary>
		/// Loads the owner record and checks that the named attribute is a one-to-many collection.
		/// It then creates any unsaved values under the collection's foreign key, puts the existing
		/// items and the new values into a new collection, and saves the owner through the full
		/// Update pipeline. The values list is updated in place with the saved instances, and any
		/// exception gives false.
		/// </summary>
		public bool AddCollectionValues(string modelId, int infoId, string attributeName, ref List<IDataDrivenInfo> values)
		{
			try
			{
				IDataDrivenModel model=DDMdlCache.Instance.GetModel(modelId);

				if (model==null)
				{
					return false;
				}

				IDataDrivenInfo info=this.FindByPrimaryKey(model.ID,infoId);

				if (info==null)
				{
					CMSLogger.Logger.Error(string.Format("Failed to find the Info for the Key {0}", infoId));
					return false;
				}

				IDataDrivenAttribute infoAttribute=EntityUtil.GetAttribute(attributeName,info);

				if (infoAttribute==null)
				{
					CMSLogger.Logger.Error(string.Format("Failed to find the attribute {0} on Info {1}:{2}",attributeName,info.ID,info.ModelId));
					return false;
				}

				// The attribute counts as a collection only when its SQL class declares the
				// one-to-many model setting; otherwise nothing is written.
				if (infoAttribute.Model.SqlClass==null || !infoAttribute.Model.SqlClass.Attributes.ContainsKey(OneToManyConstants.MODEL))
				{
					CMSLogger.Logger.Error(string.Format("The attribute {0} on Info {1}:{2} does not define a valid one to many collection", attributeName,info.ID,info.ModelId));
					return false;
				}

				// The new collection starts with INVALID_ID and takes the existing collection's
				// FKId and items, so the current children are kept and the new values are added
				// after them.
				OneToManyCollection newColl=new OneToManyCollection(InfoBase.INVALID_ID);

				if (infoAttribute.Value is OneToManyCollection)
				{
					newColl.FKId=(infoAttribute.Value as OneToManyCollection).FKId;

					newColl.AddRange((infoAttribute.Value as OneToManyCollection));
				}

				for (int i=0;i<values.Count;i++)
				{
					IDataDrivenInfo value=values[i];

					// Only values with INVALID_ID are inserted here. Values that already have an
					// ID are just added to the collection.
					if (value.ID==InfoBase.INVALID_ID)
					{ 
						// The child gets the existing collection's foreign key before insertion.
						// If the attribute was empty, that key is still INVALID_ID.
						if (value is IDataDrivenOneToManyInfo)
						{
							((value as IDataDrivenOneToManyInfo)).FKID=newColl.FKId;
						}

						// A failed insert returns false straight away. Values inserted earlier in
						// the loop stay in the database and in the list.
						if (!DataDrivenEntityPersistence.Instance.Create(value.Model, ref value,null))
						{
							CMSLogger.Logger.Warn(string.Format("Failed to Add to collection {0} for {1}:{2}",attributeName,infoId,modelId));
							return false;
						}
					}

					// Writes back the saved instance, which may differ from the one passed in, so
					// the caller's list holds the new IDs.
					values[i]=value;

					//We know this item is an orphan due to the previous statement. We don't want the other look to clean it up
					OneToManySqlTypeFactory.NOT_ORPHANS[values[i].ID]=new List<object>()
					{
						UserLogonContextHelper.LogonContext.UserId, // this info wasn't scripted to be put into the DB with respect to who created/modified, so we can retrospectively add it in
						value
					};
				}

				// All values, old and newly created, are added after any existing items.
				newColl.AddRange(values);

				infoAttribute.Value=newColl;

				//Sort out the user
				IUserInfo user=UserDataSession.Instance.FindByPrimaryKey(UserLogonContextHelper.LogonContext.UserId);
				
				CMSLogger.Logger.Debug(string.Format("Updating {0} collection {1}:{2}",info.ModelId,info.ID,attributeName));

				// The owner goes through the public Update path, so hooks, the workflow rule and
				// the commit payload all run for the collection change.
				return Update(ref info);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);

				return false;
			}
		}

		/// <summary>
		/// Performs the heavy-lifting to create an entity
		/// </summary>
		/// <param name="info"></param>
		/// <param name="userId">User ID by which to relate the entity to. Set to the passed param if different from that in the logon context</param>
		private bool Update(ref IDataDrivenInfo info, ref List<int> encountered, string message, int? userId = null)
		{
			// An invalid ID throws outside the try block, so the exception reaches the caller.
			// Otherwise the steps mirror creation: role check, modification date, pre hooks and
			// workflow rule, persistence, descriptors and commit payload, post hooks and workflow
			// rule. Authorization errors are rethrown, and other failures are logged and become
			// false.
			DataDrivenLogUtil.Debug("Entity Update(d)",info);

			if (info.ID==InfoBase.INVALID_ID)
			{
				CMSLogger.Logger.Warn("EntityOneToManyMgmtSession: The Object to update has an invalid ID");
				throw new ArgumentNullException();
			}

			try
			{
				UserLogonContext logon=UserLogonContextHelper.LogonContext;

				if (RoleController.Instance.IsSecurityModel(info.Model))
				{
					RoleController.Instance.Check(
						info.Model.ModelName,
						new[] {"UPDATE"},
						logon.UserId );
				}

				info.RegisterForChanges();

				// Only the modification date is refreshed on update; the created date is left as
				// loaded.
				SetModifiedDate(info, DateTime.UtcNow);

				IUserInfo user=UserDataSession.Instance.FindByPrimaryKey(!userId.HasValue ? logon.UserId : userId.Value);

				try
				{
					if (!DDHooksHelper.RunPreUpdateHooks(info, user, typeof(IDDServerCrudHook)))
					{
						CMSLogger.Logger.Warn("EntityDataDrivenMgtSession: Update - pre hooks failed");
						return false;
					}

					this.WorkflowRule(WorkflowRuleType.PreUpdate,info,user);
				}
				catch (Exception)
				{
					throw;
				}

				// Persistence may replace the info through the ref parameter before descriptors
				// and the payload are built from it.
				DataDrivenEntityPersistence.Instance.Update(info.Model,ref info,userId);
				
				if (EntityUtil.IsKnownEntity(info))
				{
					DataDrivenEntityPersistence.Instance.SaveDescriptorAttributes(info,new DataDrivenEntityInfoDescriptor(info).Attributes);  

					// This six-slot payload carries the caller's encountered list and message into
					// _AsyncCommit, which passes them on to aggregator updates. Merge uses this to
					// attach its "Merged with" text.
					object[] data=new object[6];

					data[0]=info;
					data[1]=info.Model;
					data[2]=!userId.HasValue ? logon.UserId : userId.Value;
					data[3]=NotificationType.UPDATE;
					data[4]=encountered;
					data[5]=message;

					// The same configuration switch as in Create decides between an inline commit
					// and queuing by entity ID.
					if (!CMSConfigurationSettings.GetConfigBoolean(EntityUtil.ASYNC_ON_THREAD_CONFIG,EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT))
					{
						EntityAsyncCommit._AsyncCommit(data);
					}
					else
					{
						queueData[info.ID]=data;
					}
				}

				try
				{
					// A failing post hook makes the method return false after the data has already
					// been persisted.
					if (!DDHooksHelper.RunPostUpdateHooks(info, user, typeof(IDDServerCrudHook)))
					{
						CMSLogger.Logger.Warn("EntityDataDrivenMgtSession: Update - pre hooks failed");
						return false;
					}

					this.WorkflowRule(WorkflowRuleType.PostUpdate,info,user);

					if (info.ModelId==KnownDataDrivenEntities.CONFLICTCHECK)
					{
						CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(info.ID,KnownDataDrivenEntities.CONFLICTCHECK.ToLower(),info.Name,"UPDATE",info);
					}
				}
				catch (Exception)
				{
					throw;
				}


				return true;
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return false;
			}
		}
		#endregion

		#region Entity Merge Methods
		/// <summary>
		/// Renames a set of decorator values to one target value. It updates the EntityContext
		/// decorator column and every text column flagged with runtime.prefix, all in one
		/// transaction, so any error rolls back every change and returns false. Example: target
		/// "Client" with the list ["Client", "Cust"] turns every stored "Cust" into "Client" and
		/// skips the target itself.
		/// </summary>
		public bool MergeDecorators(string decorator, List<string> decorators)
		{
			Dictionary<IDataDrivenModel,List<IDataDrivenAttributeModel>> ddModels=new Dictionary<IDataDrivenModel, List<IDataDrivenAttributeModel>>();

			foreach (IDataDrivenModel mdl in DDMdlCache.Instance.GetModels(true).Values)
			{
				if (string.IsNullOrEmpty(mdl.SqlName))
				{
					continue;
				}

				foreach (IDataDrivenAttributeModel attMdl in mdl.AttributeModels)
				{
					if (string.IsNullOrEmpty(attMdl.SqlName))
					{
						continue;
					}
					
					if (!attMdl.Attributes.GetBoolean("runtime.prefix",false))
					{
						continue;
					}

					// Only columns whose SQL type factory gives a string for an empty default are
					// treated as text and included.
					ISqlTypeFactoryEx factory=SqlTypeFactoryCache.Instance[attMdl] as ISqlTypeFactoryEx;

					if (factory==null || !((factory.ToDefaultValue(string.Empty) is string)))
					{
						continue;
					}
                    
					if (!ddModels.ContainsKey(mdl))
					{
						ddModels[mdl]=new List<IDataDrivenAttributeModel>();
					}
                    
					ddModels[mdl].Add(attMdl);
				}
			}

			SqlTransaction tran=null;

			try
			{
				using (var connection=ConnectionManager.NewConnection)
				{
					using (SqlCommand command=new SqlCommand(null,connection))
					{
						command.Connection.Open();

						// The transaction is assigned to the command once, so every update below
						// runs inside it.
						tran=command.Transaction=command.Connection.BeginTransaction();

						command.CommandText=
							"update [EntityContext] set [EntityContext].[Decorator]=@value1 where [EntityContext].[Decorator]=@value2";

						// @value1 holds the target throughout, and @value2 is reset for each old
						// value. The parameters stay on the command when its CommandText changes
						// below.
						command.Parameters.Add("@value1",SqlDbType.NVarChar,250).Value=decorator;

						command.Parameters.Add("@value2",SqlDbType.NVarChar,250).Value=string.Empty;

						foreach (string dec in decorators)
						{
							// The comparison is case-sensitive, so a value that differs from the
							// target only in letter case is still rewritten.
							if (string.Compare(dec,decorator,/*inc*/false)==0)
							{
								continue;
							}

							command.Parameters["@value2"].Value=dec;

							command.ExecuteNonQuery();
						}

						foreach (IDataDrivenModel mdl in ddModels.Keys)
						{
							foreach (IDataDrivenAttributeModel attMdl in ddModels[mdl])
							{
								// Table and column names come from model metadata and are
								// bracketed into the text; the values stay parameterised.
								command.CommandText=string.Format(
									"update [{0}] set [{0}].[{1}]=@value1 where [{0}].[{1}]=@value2",
									mdl.SqlName,
									attMdl.SqlName);

								foreach (string dec in decorators)
								{
									if (string.Compare(dec,decorator,/*inc*/false)==0)
									{
										continue;
									}

									command.Parameters["@value2"].Value=dec;

									command.ExecuteNonQuery();
								}
							}
						}


						tran.Commit();

						command.Connection.Close();

						return true;
					}
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);

				if (tran!=null)
				{
					tran.Rollback();
				}

				return false;
			}
		}

		/// <summary>
		/// Merges the secondary records into the primary. For each secondary of the same model it
		/// moves link rows and entity-context rows to the primary and rewrites contact and entity
		/// reference strings in one transaction per secondary. It then removes party links and
		/// deletes the secondary when it belongs to an entity-aggregating model. Finally it updates
		/// the primary with a merge message and runs the post-merge hooks. Because the role check
		/// sits inside the general catch, a permission failure returns false rather than throwing.
		/// </summary>
		public bool Merge(ref IDataDrivenInfo info, List<IDataDrivenInfo> infos)
		{
			try
			{
				if (info==null)
				{
					CMSLogger.Logger.Error("Null entity passed.");
					return false;
				}

				// Removes duplicates and the primary itself. Example: primary 5 with infos [5, 9,
				// 9, 11] leaves {9, 11}; if nothing is left, the method returns true without doing
				// any work.
				Dictionary<int,IDataDrivenInfo> seen=new Dictionary<int, IDataDrivenInfo>();

				foreach (IDataDrivenInfo i in infos)
				{
					if (i.ID==info.ID)
					{
						continue;
					}

					seen[i.ID]=i;
				}

				if (seen.Count==0)
				{
					return true;
				}

				infos=new List<IDataDrivenInfo>(seen.Values);

				var logon=UserLogonContextHelper.LogonContext;

				if (RoleController.Instance.IsSecurityModel(info.Model))
				{
					RoleController.Instance.Check(
						info.Model.ModelName,
						new[] {"UPDATE"},
						logon.UserId );
				}

				// Pre-merge hooks receive the deduplicated list, and returning false stops the
				// merge before any data changes.
				if (!DDHooksHelper.RunPreMergeHooks(info, infos, UserDataSession.Instance.FindByPrimaryKey(logon.UserId), typeof(IDDCrudHookEx)))
				{
					return false;
				}

				#region Get the list of Models that have an attribute that lead to an Entity

				// Maps each model to the attributes whose SQL class name contains
				// ContactEntitySqlTypeFactory. The key is the first model listed in
				// ModelAttributeTable that declares the attribute, or the owning model itself if
				// none does.
				Dictionary<IDataDrivenModel,List<IDataDrivenAttributeModel>> ddModels=new Dictionary<IDataDrivenModel, List<IDataDrivenAttributeModel>>();

				foreach (IDataDrivenModel mdl in DDMdlCache.Instance.GetModels(true).Values)
				{
					if (string.IsNullOrEmpty(mdl.SqlName))
					{
						continue;
					}

					IDataDrivenModel inMdl=mdl;
					foreach (IDataDrivenAttributeModel attMdl in mdl.AttributeModels)
					{
						inMdl=mdl;

						if (string.IsNullOrEmpty(attMdl.SqlName))
						{
							continue;
						}

						if (attMdl.SqlClass==null || attMdl.SqlClass.ClassName==null)
						{
							continue;
						}

						// The class name is matched as a case-insensitive substring, so any
						// factory whose name contains that text qualifies.
						if (attMdl.SqlClass.ClassName.IndexOf("ContactEntitySqlTypeFactory",StringComparison.CurrentCultureIgnoreCase)==-1)
						{
							continue;
						}

						foreach (string modelId in mdl.ModelAttributeTable.Keys)
						{
							if (mdl.ModelAttributeTable[modelId].Contains(attMdl.Name))
							{
								if (string.IsNullOrEmpty(inMdl.SqlName))
								{
									inMdl=null;
								}
								else
								{
									inMdl=DDMdlCache.Instance.GetModel(modelId);
								}

								break;
							}
						}
	
						// Attributes whose declaring model ID is not in the cache are left out.
						if (inMdl==null)
						{
							continue;
						}

						if (!ddModels.ContainsKey(inMdl))
						{
							ddModels[inMdl]=new List<IDataDrivenAttributeModel>();
						}
						
						ddModels[inMdl].Add(attMdl);
					}
				}
				#endregion

				// Models that aggregate the entity model, at any depth, plus the entity model
				// itself unless it is a client model. A merged secondary of one of these models is
				// deleted afterwards.
				var involvingModels=EntityUtil.AggregateModels(KnownDataDrivenEntities.ENTITY,/*single step*/false);
				
				var entityModel=DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.ENTITY);
				if (entityModel!=null && !(entityModel is IDataDrivenClientModel) && !involvingModels.Contains(entityModel))
				{
					involvingModels.Add(entityModel);
				}

				foreach (IDataDrivenInfo secondaryInfo in infos)
				{
					// A secondary of a different model is logged and skipped rather than failing
					// the whole merge.
					if (string.Compare(secondaryInfo.ModelId,info.ModelId,/*inc*/true)!=0)
					{
						CMSLogger.Logger.ErrorFormat("We can only merge the same models together. Attempting to merge {0} with {1}",secondaryInfo.ModelId,info.ModelId);
						continue;
					}

					// Each secondary has its own connection and transaction. A failure rolls back
					// only the current secondary and returns false; secondaries handled earlier
					// stay merged.
					using (var connection=ConnectionManager.NewConnection)
					{                      
						using (SqlCommand cmd=new SqlCommand(string.Empty,connection))
						{
							SqlTransaction tran=null;
							try
							{
								cmd.Connection.Open();

								cmd.Transaction = tran = cmd.Connection.BeginTransaction();

								// IDs are formatted into the SQL text. The three updates move link
								// rows and both entity-context columns from the secondary's ID to
								// the primary's.
								cmd.CommandText=string.Format(
									"update [dd_manytomany] set [dd_manytomany].[pkid]={0} where [dd_manytomany].[pkid]={1}",
									info.ID,
									secondaryInfo.ID);

								cmd.ExecuteNonQuery();

								cmd.CommandText=string.Format(
									"update [entitycontext] set [entitycontext].[fk_entity_id]={0} where [entitycontext].[fk_entity_id]={1}",
									info.ID,
									secondaryInfo.ID);

								cmd.ExecuteNonQuery();

								cmd.CommandText=string.Format(
									"update [entitycontext] set [entitycontext].[fk_ancestor_id]={0} where [entitycontext].[fk_ancestor_id]={1}",
									info.ID,
									secondaryInfo.ID);

								cmd.ExecuteNonQuery();


								foreach (IDataDrivenModel mdl in ddModels.Keys)
								{
									foreach (IDataDrivenAttributeModel attMdl in ddModels[mdl])
									{
										// For an entity-model secondary, references are stored as
										// text ending in the separator followed by the ID. Example
										// with primary 5 and secondary 9: values matching
										// "%<separator>9" have "<separator>9" replaced by
										// "<separator>5".
										if (string.Compare(secondaryInfo.ModelId,KnownDataDrivenEntities.ENTITY,/*inc*/true)==0)
										{
											cmd.CommandText=string.Format(
												"select distinct [{0}].[{1}] from [{0}] where [{0}].[{1}] like @value",
												mdl.SqlName,
												attMdl.SqlName);

											// The search value is added to the command without
											// clearing it first; the clear below removes it before
											// the updates add their own pair.
											cmd.Parameters.Add("@value",SqlDbType.NVarChar,250).Value=string.Format("%{0}{1}",ContactEntitySqlTypeFactory.SEPARATOR,secondaryInfo.ID);

											SqlDataReader reader=cmd.ExecuteReader();
                                            
											List<string> rows=new List<string>();
											while (reader.Read())
											{
												rows.Add((string) reader[0]);
											}
											reader.Close();
                                            
											// Parameters are cleared so that each update statement
											// carries only @value1 and @value2.
											cmd.Parameters.Clear();

											cmd.Parameters.Add("@value1",SqlDbType.NVarChar,250).Value=string.Empty;

											cmd.Parameters.Add("@value2",SqlDbType.NVarChar,250).Value=string.Empty;
                                            
											foreach (string row in rows)
											{
												cmd.CommandText=string.Format(
													"update [{0}] set [{0}].[{1}]=@value1 where [{0}].[{1}]=@value2",
													mdl.SqlName,
													attMdl.SqlName);

												// Replace changes every occurrence of the
												// separator-plus-ID text in the value, not only the
												// one at the end that the LIKE matched.
												cmd.Parameters["@value1"].Value=row.Replace(string.Format("{0}{1}",ContactEntitySqlTypeFactory.SEPARATOR,secondaryInfo.ID),string.Format("{0}{1}",ContactEntitySqlTypeFactory.SEPARATOR,info.ID));

												cmd.Parameters["@value2"].Value=row;

												cmd.ExecuteNonQuery();
											}
										}

										// For a contact secondary the ID comes first. Values
										// starting with "9<separator>" have that prefix rewritten
										// to "5<separator>" when merging 9 into 5.
										if (string.Compare(secondaryInfo.ModelId,KnownDataDrivenEntities.CONTACT,/*inc*/true)==0)
										{
											cmd.CommandText=string.Format(
												"select distinct [{0}].[{1}] from [{0}] where [{0}].[{1}] like @value",
												mdl.SqlName,
												attMdl.SqlName);

											cmd.Parameters.Clear();

											cmd.Parameters.Add("@value",SqlDbType.NVarChar,250).Value=string.Format("{0}{1}%",secondaryInfo.ID,ContactEntitySqlTypeFactory.SEPARATOR);

											SqlDataReader reader=cmd.ExecuteReader();
                                            
											List<string> rows=new List<string>();
											while (reader.Read())
											{
												rows.Add((string) reader[0]);
											}
											reader.Close();
                                            
											cmd.Parameters.Clear();

											cmd.Parameters.Add("@value1",SqlDbType.NVarChar,250).Value=string.Empty;

											cmd.Parameters.Add("@value2",SqlDbType.NVarChar,250).Value=string.Empty;
                                            
											foreach (string row in rows)
											{
												cmd.CommandText=string.Format(
													"update [{0}] set [{0}].[{1}]=@value1 where [{0}].[{1}]=@value2",
													mdl.SqlName,
													attMdl.SqlName);

												cmd.Parameters["@value1"].Value=row.Replace(string.Format("{0}{1}",secondaryInfo.ID,ContactEntitySqlTypeFactory.SEPARATOR),string.Format("{0}{1}",info.ID,ContactEntitySqlTypeFactory.SEPARATOR));

												cmd.Parameters["@value2"].Value=row;
												
												cmd.ExecuteNonQuery();
											}
										}
									}
								}

								// The transaction is committed only after all link, context and
								// reference rewrites for this secondary have succeeded.
								tran.Commit();

								cmd.Connection.Close();
							}
							catch (Exception ex)
							{
								CMSLogger.Logger.Error(ex);

								if (tran!=null)
								{
									tran.Rollback();
								}

								return false;
							}
						}
					}

					// Runs with the whole secondary list on each pass. It uses its own
					// transaction, and its exceptions reach the outer catch, which returns false.
					RemovePartyAndManyToManyAssociation(info, infos);

					//We want to delete any Entities that no longer have a use given the movement of information?
					if (involvingModels.Contains(secondaryInfo.Model) && !(secondaryInfo is IClientInfo))
					{
						// The secondary is deleted through the internal Delete, as the logged-on
						// user, so its delete hooks and commit run as for any other delete.
						CMSLogger.Logger.Debug(string.Format("Deleting Merged object {0}:{1} for Primary {2}",secondaryInfo.ID,secondaryInfo.ModelId,info.ID));
						Delete(secondaryInfo.Model.ID,secondaryInfo,UserLogonContextHelper.LogonContext.UserId);
					}
				}

                // This message goes into the commit payload of the primary's update and is passed
                // on to aggregator updates.
                string message=string.Format("Merged with {0}:{1}",info.ModelId,info.Name);

				List<int> encountered=new List<int>();

				// The primary is saved through the private Update with a fresh encountered list,
				// so its descriptors and aggregators are rebuilt after the merge.
				if (!Update(ref info,ref encountered,message))
				{
					return false;
				}

				// The merge's final result is whatever the post-merge hooks return.
				return DDHooksHelper.RunPostMergeHooks(info,infos, UserDataSession.Instance.FindByPrimaryKey(logon.UserId), typeof(IDDCrudHookEx));
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);

				return false;
			}
		}

		/// <summary>
		/// Within one transaction, deletes the primary's party rows that point at each secondary's
		/// underlying record, together with their link rows. Any error rolls back and is rethrown.
		/// </summary>
		private void RemovePartyAndManyToManyAssociation(IDataDrivenInfo primary, List<IDataDrivenInfo> secondaries)
		{
			using (var connection = ConnectionManager.NewConnection)
			{
				using (SqlCommand cmd = new SqlCommand(string.Empty, connection))
				{
					SqlTransaction tran = null;
					try
					{
						cmd.Connection.Open();

						cmd.Transaction = tran = cmd.Connection.BeginTransaction();

						foreach (var secondary in secondaries)
						{
							// The link row must go first: its subquery finds the party row's ID,
							// which would no longer exist if the party row were deleted earlier.
							cmd.CommandText =
								$"delete from dd_manytomany where fkid = (select fk_parties from dd_entity where id = {primary.ID}) and pkid = (select id from dd_party where fkid = (select fk_parties from dd_entity where id = {primary.ID}) and fk_entity = (select fkid from dd_entity where id = {secondary.ID}))";
							cmd.ExecuteNonQuery();

							cmd.CommandText =
								$"delete from dd_party where fkid = (select fk_parties from dd_entity where id = {primary.ID}) and fk_entity = (select fkid from dd_entity where id = {secondary.ID})";
							cmd.ExecuteNonQuery();
						}

						tran.Commit();

						cmd.Connection.Close();
					}
					catch (Exception ex)
					{
						CMSLogger.Logger.Error(ex);

						if (tran != null)
						{
							tran.Rollback();
						}

						// Rethrown after rollback so that Merge's outer handler logs it and
						// returns false.
						throw;
					}
				}
			}
		}
        #endregion

        #region Entity Delete Methods
        /// <summary>
        /// An invalid ID throws outside the try block. GetModel throws NotAuthorizedException for
        /// blacklisted models, and that is rethrown. An unknown model raises ArgumentException,
        /// which the general catch turns into false. The record is loaded and then removed through
        /// the internal Delete as the logged-on user.
        /// </summary>
        public bool Delete(string modelId, int id)
		{
			DataDrivenLogUtil.Debug("Entity Delete",id,modelId);

			if (id==InfoBase.INVALID_ID)
			{
				CMSLogger.Logger.Warn("EntityMgmtSession: The object to delete has an invalid ID");
				throw new ArgumentNullException();
			}


			try
			{
				UserLogonContext user=UserLogonContextHelper.LogonContext;

				IDataDrivenModel model=GetModel(modelId);

				if (model==null)
				{
					throw new ArgumentException(string.Format("Not a recognised model {0}",modelId));
				}

				if (RoleController.Instance.IsSecurityModel(model))
				{
					RoleController.Instance.Check(
						model.ModelName,
						new[] {"DELETE"},
						user.UserId );
				}

				// A record that cannot be found gives false rather than an exception.
				IDataDrivenInfo info=FindByPrimaryKey(modelId,id);

				if (info==null)
				{
					return false;
				}

				if (!Delete(info.Model.ID,info,user.UserId))
				{
					return false;
				}

				return true;
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error("EntityMgmtSession : Failed to create the object",ex);
				return false;
			}
		}
		#endregion

		#region Entity Access Control List
		/// <summary>
		/// Checks role and ACL permission, sets the new list on the descriptor, and writes it to
		/// the "acl" column of every source model that declares one, in a single batched command.
		/// It then fires an UPDATE notification. Authorization errors are rethrown; any other
		/// failure is wrapped in a CMSException.
		/// </summary>
		public IDDInfoDescriptor UpdateAccessControlList(IDDInfoDescriptor oid, AccessControlList accessControlList)
		{
			DataDrivenLogUtil.Debug("Entity UpdateAccessControlList",oid);

			try
			{
				UserLogonContext user=UserLogonContextHelper.LogonContext;

				IDataDrivenModel model=DDMdlCache.Instance.GetModel(oid.ModelId);

				if (RoleController.Instance.IsSecurityModel(model))
				{
					RoleController.Instance.Check(
						model.ModelName,
						new[] {"UPDATE"},
						user.UserId );
				}

				IUserInfo userInfo=UserDataSession.Instance.FindByPrimaryKey(user.UserId);

				// Besides the model-level role check, the user must also pass the check against
				// the new ACL itself.
				AccessControlListController.Check(userInfo,oid.ModelId,accessControlList,new List<string>
				{
					"UPDATE"
				});

				// Descriptors that do not implement the mutable ACL interface are rejected with an
				// exception, which is wrapped as a CMSException below.
				IMutableAccessControlList mutableAcl= oid as IMutableAccessControlList;

				if (mutableAcl==null)
				{
					throw new Exception("This object does not support the ability to edit Access Control Lists");
				}

				mutableAcl.AccessControlList=accessControlList;

				System.Text.StringBuilder command= new StringBuilder();


				foreach (string modelId in model.ModelAttributeTable.Keys)
				{
					IDataDrivenModel refModel=DDMdlCache.Instance.GetModel(modelId);

					if (refModel==null)
					{
						continue;
					}

					// Only source models whose attribute list names "acl" are updated. Example:
					// two such models give "update [A] ... where [A].[id]=42; update [B] ... where
					// [B].[id]=42", sharing one @acl parameter.
					if (!model.ModelAttributeTable[modelId].Contains("acl"))
					{
						continue;
					}

					if (command.Length!=0)
					{
						command.Append("; ");
					}

					command.AppendFormat("update [{0}] set [{0}].[{1}]=@acl where [{0}].[id]={2}",
						refModel.SqlName,
						"acl",
						oid.ID);
				}

				if (command.Length!=0)
				{
					using (var connection = ConnectionManager.NewConnection)
					{
						using (SqlCommand cmd = new SqlCommand(command.ToString(), connection))
						{
							// Size -1 maps to NVarChar(max). If the ACL serialises to null, DBNull
							// is stored instead.
							cmd.Parameters.Add("@acl",SqlDbType.NVarChar,-1).Value=(object)AclPersistenceHelper.ToACLString(accessControlList) ?? DBNull.Value;

							cmd.Connection.Open();
							
							cmd.ExecuteNonQuery();

							cmd.Connection.Close();
						}
					}
				}

				NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(oid.ModelId,NotificationType.UPDATE,mutableAcl,user.UserId));

				return mutableAcl as IDDInfoDescriptor;
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw new CMSException("Failed to update access control list",ex);
			}
		}
		#endregion

		/// <summary>
		/// Runs the given SQL text unchanged and returns every result set in a DataSet, without any
		/// model or role check.
		/// </summary>
		public DataSet Query(string query)
		{
			DataDrivenLogUtil.Debug("Entity Query",InfoBase.INVALID_ID,query);

			using (var connection = ConnectionManager.NewConnection)
			{
				using (SqlDataAdapter adapter=new SqlDataAdapter(query,connection))
				{
					DataSet ds=new DataSet();
					adapter.Fill(ds);
					return ds;
				}
			}
		}

		#region Entity Find - Single
		/// <summary>
		/// With a null attribute list this goes to the three-argument overload. Both go through
		/// GetModel, so a blacklisted model throws NotAuthorizedException.
		/// </summary>
		public IDataDrivenInfo FindByPrimaryKey(string model, int infoId)
		{
			DataDrivenLogUtil.Debug("Entity Find(a)",infoId,model);

			return this.FindByPrimaryKey(model,infoId,null);
		}

		public IDataDrivenInfo FindByPrimaryKey(string model, int infoId, List<string> attributes)
		{
			DataDrivenLogUtil.Debug("Entity Find(b)",infoId,model);

			return DataDrivenEntityPersistence.Instance.FindByPrimaryKey(GetModel(model),infoId,attributes,/*shallow*/false);
		}

		/// <summary>
		/// Returns a descriptor only when exactly one matches the ID. No match or several matches
		/// give null.
		/// </summary>
		public IDataDrivenEntityInfoDescriptor FindDescriptorByPrimaryKey(string model, int infoId)
		{
			DataDrivenLogUtil.Debug("Entity FindDescriptor",infoId,model);
            
			var coll=DataDrivenEntityPersistence.Instance.FindAllDescriptors(GetModel(model),new List<DDQueryParameter>
			{
				new DDQueryParameter(EntityAttributeRoles.ID,infoId)
			});

            return coll!=null && coll.Count==1 ? coll[0] : null;
		}
        #endregion

        /// <summary>
        /// Returns Info Descriptors for a given model
        /// </summary>
        /// <remarks>
        /// This will return added infos not yet committed
        /// </remarks>
        /// <param name="modelId">The model to seach</param>
        /// <param name="lite">If true, the attributeIds will be empty and no inflation of the Descriptor will be performed</param>
        public List<IDDInfoDescriptor> FindDescriptors(string modelId, bool lite)
        {
	        // Looks the model up in the cache directly, without the blacklist check in GetModel.
	        // The full form loads every record; the lite form reads only distinct ID and name
	        // pairs straight from the model's table.
	        DataDrivenLogUtil.Debug("Entity FindDescriptors",InfoBase.INVALID_ID,modelId);

            List<IDDInfoDescriptor> descriptors = new List<IDDInfoDescriptor>();

            IDataDrivenModel model = DDMdlCache.Instance.GetModel(modelId);

	        if (model==null)
	        {
		        return descriptors;
	        }

	        if (!lite)
	        {
				foreach(IDataDrivenInfo info in DataDrivenEntityPersistence.Instance.FindAll(model,new List<DDQueryParameter>(),new ConcurrentDictionary<int, IInfo>()))
				{
					descriptors.Add(new DataDrivenInfoDescriptor(info,true));
				}
	        }
	        else
	        {
		        // Without a name attribute that has a SQL column, the lite form returns an empty
		        // list.
		        IDataDrivenAttributeModel attMdl=EntityUtil.GetAttribute(KnownEntityAttributeRoles.NAME,model,/*shallow*/false);

	        	if (attMdl==null || string.IsNullOrEmpty(attMdl.SqlName))
	        	{
	        		return descriptors;
	        	}
				using (var connection = ConnectionManager.NewConnection)
				{
					using (SqlCommand cmd = new SqlCommand(null, connection))
					{
						// Each row becomes a descriptor from model ID, record ID and the name
						// column's text.
						cmd.CommandText = string.Format("select distinct [id], [{0}] from [{1}]", attMdl.SqlName, model.SqlName);
						cmd.Connection.Open();
						SqlDataReader reader = cmd.ExecuteReader();

						while (reader.Read())
						{
							descriptors.Add(new DataDrivenInfoDescriptor(model.ID, (int) reader["id"], (string) reader[attMdl.SqlName]));
						}
                        reader.Close();
						cmd.Connection.Close();
					}
				}
	        }

	        return descriptors;
        }

        #region Raw Infos

        /// <summary>
        /// Method to return dynamically created object(s) in a serialized format. This method is coupled to MEF imports and serviceclient loading.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="infoId"></param>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public byte[] FindByPrimaryKeyRaw(string model, int infoId, List<string> attributes)
        {
	        // Returns null when the record is not found; otherwise the record is serialised and
	        // compressed.
	        DataDrivenLogUtil.Debug("Entity Find(c)",infoId,model);

            IDataDrivenInfo info= FindByPrimaryKey(model, infoId, attributes);

	        return info!=null ? ZipUtil.SerialiseAndCompressToBytes(info) : null;
        }

        /// <summary>
        /// Method to return dynamically created object(s) in a serialized format. This method is coupled to MEF imports and serviceclient loading.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public byte[] FindInfo(string model, List<DDQueryParameter> parameters)
        {
	        // Passes a null attribute list to the three-argument form.
	        DataDrivenLogUtil.Debug("Entity Find Info(a)",InfoBase.INVALID_ID,model);

	        return this.FindInfo(model,parameters,null);
        }

        /// <summary>
        /// Method to return dynamically created object(s) in a serialized format. This method is coupled to MEF imports and serviceclient loading.
        /// </summary>
        /// <param name="modelId"></param>
        /// <param name="parameters"></param>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public byte[] FindInfo(string modelId, List<DDQueryParameter> parameters, List<string> attributes)
        {
	        // Requires READ on security models, loads all matching records and returns them
	        // serialised and compressed. Authorization errors are rethrown, and other failures are
	        // logged and return null.
	        DataDrivenLogUtil.Debug("Entity Find Info(b)",InfoBase.INVALID_ID,modelId);

			long startMangle = DateTime.Now.Ticks;
            List<IDataDrivenInfo> coll=null;

			try
			{
				UserLogonContext logon=UserLogonContextHelper.LogonContext;

				IDataDrivenModel model=GetModel(modelId);

				if (RoleController.Instance.IsSecurityModel(model))
				{
					RoleController.Instance.Check(
						model.ModelName,
						new[]{"READ"}, 
						logon.UserId);
				}


				coll = DataDrivenEntityPersistence.Instance.FindAll(model, parameters, attributes,new ConcurrentDictionary<int, IInfo>(),/*shallow*/false);

				DataDrivenLogUtil.Debug(string.Format("Entity Find Info(b): {0} {1} found",coll.Count,modelId));

				return ZipUtil.SerialiseAndCompressToBytes(coll);
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(string.Format("Failed to get all for model {0}.",modelId),ex);

				return null;
			}
	        finally
	        {
				// Elapsed time is logged in milliseconds from the tick difference (10,000 ticks
				// per millisecond), only when debug logging is on. It runs in finally, so failed
				// searches are timed too.
				if (CMSLogger.Logger.IsDebugEnabled)
		        {
			        CMSLogger.Logger.DebugFormat("{0} to find {1}",new TimeSpan(DateTime.Now.Ticks - startMangle).TotalMilliseconds,modelId);
		        }    
	        }

        }

		/// <summary>
		/// Method to return dynamically created object(s) in a serialized format. This method is coupled to MEF imports and serviceclient loading.
		/// </summary>
		/// <param name="modelId"></param>
		/// <param name="query"></param>
		/// <param name="attributes"></param>
		/// <returns></returns>
		public byte[] FindInfo(string modelId, DDQueryGroup query, List<string> attributes)
		{
			// Same as the parameter-list form but filters with a nested query group. Only the
			// Values list of the unpaged result is serialised.
			DataDrivenLogUtil.Debug("Entity Find Info(c)",InfoBase.INVALID_ID,modelId);

			long startMangle = DateTime.Now.Ticks;
			List<IDataDrivenInfo> coll=null;

			try
			{
				UserLogonContext logon=UserLogonContextHelper.LogonContext;

				IDataDrivenModel model=GetModel(modelId);

				if (RoleController.Instance.IsSecurityModel(model))
				{
					RoleController.Instance.Check(
						model.ModelName,
						new[]{"READ"}, 
						logon.UserId);
				}


				coll = DataDrivenEntityPersistence.Instance.FindAll<IDataDrivenInfo>(model, query, null,attributes,/*page*/null,new ConcurrentDictionary<int, IInfo>(),false,true,false,true).Values;
				
				DataDrivenLogUtil.Debug(string.Format("Entity Find Info(c): {0} {1} found",coll.Count,modelId));

				return ZipUtil.SerialiseAndCompressToBytes(coll);
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(string.Format("Failed to get all for model {0}.",modelId),ex);

				return null;
			}
			finally
			{
				if (CMSLogger.Logger.IsDebugEnabled)
				{
					CMSLogger.Logger.DebugFormat("{0} to find {1}",new TimeSpan(DateTime.Now.Ticks - startMangle).TotalMilliseconds,modelId);
				}    
			}
		}

        /// <summary>
        /// Method to return dynamically created object(s) in a serialized format. This method is coupled to MEF imports and serviceclient loading.
        /// </summary>
        /// <returns></returns>
        public byte[] FindAllInfo(string model)
		{
			// Passes a null attribute list to the two-argument form.
			DataDrivenLogUtil.Debug("Entity Find Al Info(a)",InfoBase.INVALID_ID,model);

			return this.FindAllInfo(model,null);
        }

        /// <summary>
        /// Method to return dynamically created object(s) in a serialized format. This method is coupled to MEF imports and serviceclient loading.
        /// </summary>
        /// <param name="modelId"></param>
        /// <param name="attributes"></param> 
        /// <returns></returns>
        public byte[] FindAllInfo(string modelId, List<string> attributes)
        {
	        // Loads every record of the model with no filters after the READ check, and returns
	        // null on any failure other than authorization.
	        DataDrivenLogUtil.Debug("Entity All Find Info(b)",InfoBase.INVALID_ID,modelId);

			try
			{
				UserLogonContext logon=UserLogonContextHelper.LogonContext;

				IDataDrivenModel model=GetModel(modelId);

				if (RoleController.Instance.IsSecurityModel(model))
				{
					RoleController.Instance.Check(
						model.ModelName,
						new[]{"READ"}, 
						logon.UserId);
				}

				List<IDataDrivenInfo> coll = DataDrivenEntityPersistence.Instance.FindAll(model, new List<DDQueryParameter>(0), attributes, new ConcurrentDictionary<int, IInfo>(), /*shallow*/false);

				DataDrivenLogUtil.Debug(string.Format("Entity All Find Info(b): {0} {1} found", coll.Count, modelId));

				return ZipUtil.SerialiseAndCompressToBytes(coll);
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(string.Format("Failed to get all for model {0}.",modelId),ex);

				return null;
			}
        }
        #endregion

        #region Entity Paged Find Methods
        /// <summary>
        /// Translates each filter's attribute name to its SQL column and drops filters naming
        /// unknown attributes. It also adds a "deleted = false" filter when the model has a
        /// deleted-role attribute and includeDeleted is false. An unknown model gives an empty page
        /// using the same page detail.
        /// </summary>
        public DataDrivenPagedCollection<IDataDrivenInfo> GetInfos(string modelId, List<DDQueryParameter> filters, List<string> attributes, DataDrivenPageDetail pageDetail, bool includeDeleted)
		{
			IDataDrivenModel model=DDMdlCache.Instance.GetModel(modelId);

			if (model==null)
			{
				return new DataDrivenPagedCollection<IDataDrivenInfo>(new List<IDataDrivenInfo>(),pageDetail);
			}

			List<DDQueryParameter> findAllFilters=new List<DDQueryParameter>();
			foreach (DDQueryParameter param in filters)
			{
				IDataDrivenAttributeModel attMdl=EntityUtil.GetAttribute(param.Column, model, /*shallow*/false);
				
				if (attMdl==null)
				{
					continue;
				}

				findAllFilters.Add(new DDQueryParameter(attMdl.SqlName,param.Value,param.BoolOp,param.ComparisonOp));
			}

			IDataDrivenAttributeModel deletedAttMdl=EntityUtil.GetAttribute(KnownDocumentAttributeRoles.DELETED,model,/*shallow*/false);
			if (deletedAttMdl!=null && !includeDeleted)
			{
				// The filter compares against includeDeleted itself, which is false whenever this
				// line runs.
				findAllFilters.Add(new DDQueryParameter(deletedAttMdl.SqlName,includeDeleted," AND "," = "));
			}

			List<string> findAllAttributes=null;
			if (attributes!=null)
			{
				findAllAttributes=attributes;
			}

			DataDrivenPagedCollection<IDataDrivenInfo> coll= DataDrivenEntityPersistence.Instance.FindAll<IDataDrivenInfo>(
				model,
				findAllFilters,
				/*joins*/new List<DDQueryJoin>(),
				findAllAttributes,
				pageDetail,
				new ConcurrentDictionary<int, IInfo>(),
				false,
				true,
				includeDeleted,
				true
			);

			return coll;
		}

		/// <summary>
		/// Requires READ, then fills in descriptor attributes for descriptors that have none by
		/// loading the record, computing the attributes and saving them, so later calls find them
		/// stored. Descriptors whose record can no longer be loaded are dropped. Failures other
		/// than authorization return null.
		/// </summary>
		public List<IDataDrivenEntityInfoDescriptor> Find(string modelId, List<DDQueryParameter> parameters)
		{
			DataDrivenLogUtil.Debug("Entity Find(d)",InfoBase.INVALID_ID,modelId);

			try
			{
				UserLogonContext logon=UserLogonContextHelper.LogonContext;

				IDataDrivenModel model=GetModel(modelId);

				if (RoleController.Instance.IsSecurityModel(model))
				{
					RoleController.Instance.Check(
						model.ModelName,
						new[]{"READ"}, 
						logon.UserId);
				}

				List<IDataDrivenEntityInfoDescriptor> descriptors = DataDrivenEntityPersistence.Instance.FindAllDescriptors(model, parameters);

				List<IDataDrivenEntityInfoDescriptor> notFound=new List<IDataDrivenEntityInfoDescriptor>();

				foreach (IDataDrivenEntityInfoDescriptor descriptor in descriptors)
				{
					if (descriptor.Attributes!=null && descriptor.Attributes.Count!=0)
					{
						continue;
					}

					IDataDrivenInfo info=FindByPrimaryKey(modelId,descriptor.ID);

					if (info==null)
					{
						notFound.Add(descriptor);

						continue;
					}

					descriptor.Attributes=EntityUtil.GetDescriptorAttributes(info);

					DataDrivenEntityPersistence.Instance.SaveDescriptorAttributes(info,descriptor.Attributes);
				}

				// Removal happens after the loop because the list cannot change while foreach is
				// enumerating it.
				foreach (IDataDrivenEntityInfoDescriptor desciptor in notFound)
				{
					descriptors.Remove(desciptor);
				}

				return descriptors;
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(string.Format("Failed to get all for model {0}.",modelId),ex);

				return null;
			}
		}

        /// <summary>
        /// Returns a dictionary of infoIds to attributes requested
        /// </summary>
        /// <param name="modelId"></param>
        /// <param name="parameters"></param>
        /// <param name="attributes"></param>
        /// <param name="shallow"></param>
        /// <returns></returns>
        public Dictionary<int,Dictionary<string,object>> Find(string modelId, List<DDQueryParameter> parameters, List<string> attributes, bool shallow)
        {
	        // Returns, for each matching record ID, a map from each requested attribute name to
	        // its value, or null when the record lacks that attribute. The attribute list must not
	        // be null: the inner loop would throw, and the catch would turn that into a null
	        // result.
	        DataDrivenLogUtil.Debug("Entity Find(e)",InfoBase.INVALID_ID,modelId);

			try
			{
				UserLogonContext logon=UserLogonContextHelper.LogonContext;

				IDataDrivenModel model=GetModel(modelId);

				if (RoleController.Instance.IsSecurityModel(model))
				{
					RoleController.Instance.Check(
						model.ModelName,
						new[]{"READ"}, 
						logon.UserId);
				}

				List<IDataDrivenInfo> infos=DataDrivenEntityPersistence.Instance.FindAll(model,parameters,attributes,new ConcurrentDictionary<int, IInfo>(),shallow);

				Dictionary<int, Dictionary<string, object>> retVal=new Dictionary<int, Dictionary<string, object>>();

				foreach (IDataDrivenInfo info in infos)
				{
					Dictionary<string,object> values=new Dictionary<string, object>();
					foreach (string attrName in attributes)
					{
						IDataDrivenAttribute attribute=EntityUtil.GetAttribute(attrName, info);

						values[attrName]= attribute!=null ? attribute.Value : null;
					}

					retVal[info.ID]= values;
				}

				return retVal;
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(string.Format("Failed to get all for model {0}.",modelId),ex);

				return null;
			}
		}
		#endregion

		#region Entity Find All methods
		/// <summary>
		/// Returns Info entity descriptors for a given model
		/// </summary>
		/// <remarks>
		/// This will return added Infos not yet committed
		/// </remarks>
		/// <param name="model">The Information model to search on</param>
		public List<IDataDrivenEntityInfoDescriptor> FindAll(string model)
		{
			// Passes an empty parameter list to Find, so descriptors for every record come back,
			// with the same attribute fill-in and READ check.
			DataDrivenLogUtil.Debug("Entity Find All",InfoBase.INVALID_ID,model);

			return this.Find(model,new List<DDQueryParameter>());
		}
		#endregion

		#region Entity Descriptor Methods   
        /// <summary>
        /// Returns all descriptor attributes for a give id and model name
        /// </summary>
        /// <remarks>
        /// This will return added Infos not yet committed
        /// </remarks>
        /// <param name="modelName">The Information model to search on</param>
        /// <param name="id">the ID of the info to search on</param>
        /// <returns></returns>
        public List<IDataDrivenEntityDescriptorAttribute> GetDescriptors(string modelName, int id)
        {
			// Reads the stored descriptor attributes. If there are none, it loads the record
			// (cases through the case session, others by primary key), computes the attributes and
			// saves them, so the next call reads them from storage.
			DataDrivenLogUtil.Debug("Entity GetDescritpors",id,modelName);

            List<IDataDrivenEntityDescriptorAttribute> descriptors = DataDrivenEntityPersistence.Instance.FindDescriptorAttributes(id);

			if (descriptors.Count==0)
			{
				IDataDrivenInfo info=string.Compare(modelName,KnownDataDrivenEntities.CASE,/*inc*/true)==0 ? DDCaseMgmtSession.Session.GetCaseByCaseID(id) as IDataDrivenInfo : this.FindByPrimaryKey(modelName,id);

				if (info==null)
				{
					return descriptors;
				}

				descriptors=EntityUtil.GetDescriptorAttributes(info);

				DataDrivenEntityPersistence.Instance.SaveDescriptorAttributes(info,descriptors);
			}

			DataDrivenLogUtil.Debug("Entity GetDescriptors Done",id,modelName);

			return descriptors;
        }
		#endregion

		public void SetDescriptors(IDataDrivenInfo info, List<IDataDrivenEntityDescriptorAttribute> descriptors)
		{
			DataDrivenLogUtil.Debug("Entity Set Descriptors",info.ID,string.Empty);

			DataDrivenEntityPersistence.Instance.SaveDescriptorAttributes(info,descriptors);
		}

		#region Entity Find Count Methods
		/// <summary>
		/// Returns the number of Entity Infos that match the search parameter
		/// </summary>
		/// <param name="model">The Information model to search on</param>
		/// <param name="parameters">the parameters to search on</param>
		/// <returns></returns>
		public int FindCount(string model, List<DDQueryParameter> parameters)
		{
			// Runs the full descriptor Find, including attribute fill-in, and counts the resulting
			// list.
			DataDrivenLogUtil.Debug("Entity Find Count",InfoBase.INVALID_ID,model);

			return this.Find(model,parameters).Count;
		}
		#endregion

		#region Entity GetModel
		/// <summary>
		/// Returns the model of informations supported by datadriven for the supplied model name
		/// </summary>
		/// <param name="modelName">Name of Model</param>
		public IDataDrivenModel GetModel(string modelName)
		{
			// Returns null for an unknown model name. A model blacklisted for the logged-on user
			// raises NotAuthorizedException after logging, so every caller that goes through here
			// is subject to the blacklist.
			IDataDrivenModel model= DDMdlCache.Instance.GetModel(modelName);

			if (model==null)
			{
				return null;
			}

			UserLogonContext logon=UserLogonContextHelper.LogonContext;

			if (SecurityListManager.Instance.Blacklisted(model,UserDataSession.Instance.FindByPrimaryKey(logon.UserId)))
			{
				CMSLogger.Logger.Error(string.Format("User {0} does not have access to {1}",logon.UserId,model));

				throw new NotAuthorizedException();
			}

			return model;
		}
		#endregion

		#region Filter List
		/// <summary>
		/// Returns the distinct values of one column, splitting each stored value on ';' and
		/// trimming the parts. Example: rows "A; B" and "B;C" give [A, B, C] in first-seen order.
		/// Duplicate checks are case-sensitive, and a null column value becomes an empty string.
		/// </summary>
		public List<string> GetFilterList(string modelName, string attributeName)
		{
			DataDrivenLogUtil.Debug("Entity GetFilterList(d)",InfoBase.INVALID_ID,modelName);

			IDataDrivenModel model=DDMdlCache.Instance.GetModel(modelName);

			if (model==null)
			{
				return new List<string>();
			}

			IDataDrivenAttributeModel attMdl=EntityUtil.GetAttribute(attributeName,model,false);

			if (attMdl==null || string.IsNullOrEmpty(attMdl.SqlName))
			{
				return new List<string>();
			}

			using (var connection = ConnectionManager.NewConnection)
			{
				// An unknown model or an attribute without a SQL column returns an empty list
				// before any query runs.
				using (SqlCommand command=new SqlCommand(string.Format("SELECT DISTINCT([{0}]) FROM [{1}]",attMdl.SqlName,model.SqlName),connection))
				{
					command.Connection.Open();

					List<string> values=new List<string>();

					SqlDataReader reader=command.ExecuteReader();

					while (reader.Read())
					{
						string[] list = Convert.ToString(reader[0]).Split(new []{';'});
						foreach (string item in list)
						{
							if (!values.Contains(item.Trim()))
							{
								values.Add(item.Trim());
							}
						}
					}
					reader.Close();
					command.Connection.Close();
					return values;
				}
			}
		}
		/// <summary>
		/// Returns a unique list of case Ids and attribute that was filtered primarily for the web front-end cases page.
		/// </summary>
		/// <param name="modelName">Model of DD-Case</param>
		/// <param name="attributeName">Attribute of Model</param>
		/// <param name="startsWith">Starting letter</param>
		/// <param name="endsWith">Ending letter</param>
		/// <returns></returns>
		public Dictionary<int,string> GetFilterList(string modelName, string attributeName,string startsWith,string endsWith)
		{
			// Matches values that begin with startsWith and end with endsWith through a LIKE
			// pattern. Example: "A" and "" give LIKE 'A%'. It returns record ID to value, so each
			// record appears once.
			DataDrivenLogUtil.Debug("Entity GetFilteredInfos(d)",InfoBase.INVALID_ID,modelName);

			IDataDrivenModel model=DDMdlCache.Instance.GetModel(modelName);

			if (model==null)
			{
				return new Dictionary<int, string>();
			}

			IDataDrivenAttributeModel attMdl=EntityUtil.GetAttribute(attributeName,model,false);

			if (attMdl==null || string.IsNullOrEmpty(attMdl.SqlName))
			{
				return new Dictionary<int, string>();
			}

			IDataDrivenAttributeModel idAttrMdl=EntityUtil.GetAttribute(EntityAttributeRoles.ID,model,false);

			if (idAttrMdl==null || string.IsNullOrEmpty(idAttrMdl.SqlName))
			{
				return new Dictionary<int, string>();
			}

			Dictionary<int, string> cases = new Dictionary<int, string>();

			using (var connection = ConnectionManager.NewConnection)
			{
				// Both fragments pass through SqlUtil.PadSqlTextForEscape before being placed
				// inside the quoted pattern.
				using (SqlCommand command=new SqlCommand(string.Format("SELECT [ID],[{0}] FROM [{1}] WHERE [{0}] LIKE '{2}%{3}'", attMdl.SqlName, model.SqlName,
				                                                    	  SqlUtil.PadSqlTextForEscape(startsWith), SqlUtil.PadSqlTextForEscape(endsWith)), connection))
				{
					command.Connection.Open();
					using (SqlDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							cases[(int)reader["id"]] = reader[attMdl.SqlName].ToString();
						}
					}
				}
			}

			return cases;
		}
		#endregion

		#region Entity Make Instance
		/// <summary>
		/// Returns a new instance of the supplied model
		/// </summary>
		/// <param name="model">Name of Model</param>
		public IDataDrivenInfo MakeInstance(string model)
		{
			// Uses GetModel, so a blacklisted model throws NotAuthorizedException and an unknown
			// one throws CMSException.
			IDataDrivenModel mdl=GetModel(model);

			if (mdl==null)
			{
				throw new CMSException(string.Format("Cannot make Entity . Failed to lookup model for {0}",model));
			}

			return DDMdlCache.Instance.MakeInstance(mdl,true);
		}
		#endregion

		public List<string> DistinctDecorators(DecoratorSource source)
		{
			return EntityContextPersistence.Instance.DistinctDecorators(source);
		}

		/// <summary>
		/// Collects the entities referenced by the parent's parties and returns, serialised, a
		/// descriptor for each with its distinct decorators in sorted order. Missing parent,
		/// parties or IDs give an empty serialised dictionary; a failure while querying gives null.
		/// </summary>
		public byte[] FindEntityChildrenWithContexts(IDataDrivenEntityInfoDescriptor parentEntity)
		{
			DataDrivenLogUtil.Debug("Entity FindEntityChilrenWithContexts(d)",parentEntity);

			Dictionary<IDataDrivenEntityInfoDescriptor,List<string>> ret=new Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>();

			IDataDrivenInfo parent = this.FindByPrimaryKey(parentEntity.ModelId, parentEntity.ID);

			if (parent==null)
			{
				return ZipUtil.SerialiseAndCompressToBytes(ret);
			}

			// The parent must have a "Parties" collection. Each party contributes an entity ID
			// only when its "Party" collection holds exactly one item.
			IDataDrivenAttribute attribute= EntityUtil.GetAttribute("Parties",parent);

			if (attribute==null || attribute.Value as OneToManyCollection==null)
			{
				return ZipUtil.SerialiseAndCompressToBytes(ret);
			}

			OneToManyCollection parties=attribute.Value as OneToManyCollection;
            
			List<int> ids=new List<int>();

			foreach (IDataDrivenInfo party in parties)
			{
				attribute=EntityUtil.GetAttribute("Party",party);
                
				if (attribute==null || attribute.Value as OneToManyCollection==null || (attribute.Value as OneToManyCollection).Count!=1)
				{
					continue;
				}

				ids.Add(((attribute.Value as OneToManyCollection)[0]).ID);
			}

			if (ids==null || ids.Count==0)
			{
				return ZipUtil.SerialiseAndCompressToBytes(ret);
			}

			try
			{
				IDataDrivenModel entityModel=DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.ENTITY);

				IDataDrivenAttributeModel idAttrMdl=EntityUtil.GetAttribute("id",entityModel,false);

				if (idAttrMdl==null)
				{
					CMSLogger.Logger.ErrorFormat("{0} does not define the ID attribute",KnownDataDrivenEntities.ENTITY);
                    return ZipUtil.SerialiseAndCompressToBytes(ret);
				}

				IDataDrivenAttributeModel nameAttrMdl=EntityUtil.GetAttribute("name",entityModel,false);

				if (nameAttrMdl==null)
				{
					CMSLogger.Logger.ErrorFormat("{0} does not define the Name attribute",KnownDataDrivenEntities.ENTITY);
					return ZipUtil.SerialiseAndCompressToBytes(ret);
				}

				string nameAttr=string.IsNullOrEmpty(nameAttrMdl.SqlName) ? "name" : nameAttrMdl.SqlName;

				System.Text.StringBuilder queryString=new System.Text.StringBuilder();

				// The left joins return one row per descriptor attribute and context pair, so the
				// loop below removes duplicates for both attributes and decorators.
				queryString.AppendFormat(
					"SELECT [{1}].[id], [{1}].[{2}] as entityname, [{0}].[name], [{0}].[role], [{0}].[value], [{0}].[summarydisplay], [{3}].[decorator] FROM [{1}] LEFT JOIN [{0}] ON [{1}].[ID] = [{0}].id LEFT JOIN [{3}] ON [{1}].ID = [{3}].fk_entity_id WHERE "
					,DataDrivenEntityPersistence.DESCRIPTOR_TABLE
					,entityModel.SqlName
					,nameAttr
					,"EntityContext");

				// IDs are joined with OR. Example: [3, 8] gives "[table].[id]=3 OR
				// [table].[id]=8".
				for (int i=0;i<ids.Count;i++)
				{
					if (i>0)
					{
						queryString.Append(" OR ");
					}

					queryString.AppendFormat("[{0}].[id]={1}",entityModel.SqlName,ids[i]);
				}

				SqlCommand cmd=new SqlCommand(string.Format(queryString.ToString()));

				Dictionary<int,IDataDrivenEntityInfoDescriptor> unique=new Dictionary<int, IDataDrivenEntityInfoDescriptor>();

				using (var connection = ConnectionManager.NewConnection)
				{
					using (cmd)
					{
						cmd.Connection=connection;
						cmd.Connection.Open();
						SqlDataReader reader=cmd.ExecuteReader();
						while (reader.Read())
						{
							int id=(int) reader["id"];

							object data=reader["name"];

							// Rows with no descriptor name are skipped, so an entity with no
							// descriptor rows is left out even if it has context rows.
							if (data is DBNull)
							{
								continue;
							}

							string attrName=(string) data;

							//1. Get the ID
							if (!unique.ContainsKey(id))
							{
								unique[id]=new DataDrivenEntityInfoDescriptor(KnownDataDrivenEntities.ENTITY,id,(string) reader["entityname"]);

								ret.Add(unique[id],new List<string>());
							}

							bool seen=false;

							// Attribute names are compared ignoring case, so each name keeps only
							// the first row's role, value and summary flag.
							foreach (IDataDrivenEntityDescriptorAttribute desc in unique[id].Attributes)
							{
								if (string.Compare(attrName,desc.Name,/*ignore case*/true)==0)
								{
									seen=true;

									break;
								}
							}

							if (!seen)
							{
								unique[id].Attributes.Add(new DataDrivenEntityDescriptorAttribute(attrName,(string) reader["role"],(string) reader["value"],(bool) reader["summarydisplay"]));
							}

							string decorator =  reader["decorator"] as string;

							if (!string.IsNullOrEmpty(decorator) && !ret[unique[id]].Contains(decorator))
							{
								ret[unique[id]].Add(decorator);
							}
						}
					}
				}

				// Decorators are sorted only after all rows are read, so the order comes from the
				// sort and not from the database.
				foreach (List<string> decorators in ret.Values)
				{
					decorators.Sort();
				}

				return ZipUtil.SerialiseAndCompressToBytes(ret);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(string.Format("Failed to get all for model {0}.",KnownDataDrivenEntities.ENTITY),ex);

				return null;
			}
		}

		/// <summary>
		/// Finds entity IDs, orders them by the value of the descriptor named orderOn, and caches
		/// the ordered set so it can be paged. The first page is returned serialised. The
		/// lower-cased first letters of entity names are collected as well. Later pages come from
		/// the Guid overload while the cache entry is still alive.
		/// </summary>
		public byte[] FindEntityWithContexts(DDQueryGroup queryGroup, string orderOn, bool orderAscending)
		{
			DataDrivenLogUtil.Debug("Entity FindEntityWithContexts",InfoBase.INVALID_ID,queryGroup.ModelId);

			try
			{
				// An empty model ID on the query group means the entity model is used.
				IDataDrivenModel entityModel=DDMdlCache.Instance.GetModel(string.IsNullOrEmpty(queryGroup.ModelId) ? KnownDataDrivenEntities.ENTITY : queryGroup.ModelId);

				IDataDrivenAttributeModel idAttrMdl=EntityUtil.GetAttribute("id", entityModel, false);

				if (idAttrMdl==null)
				{
					CMSLogger.Logger.ErrorFormat("{0} does not define the ID attribute",entityModel.ID);
					return ZipUtil.SerialiseAndCompressToBytes(DataDrivenEntityPaggedResult.Empty);
				}

				// A "displayname" attribute is preferred for the first letter; the name-role
				// attribute is the fallback.
				var roles=new List<string>{"displayname",KnownEntityAttributeRoles.NAME};
                IDataDrivenAttributeModel nameAttrMdl=null;
				foreach (var role in roles)
				{
					nameAttrMdl = EntityUtil.GetAttribute(role, entityModel, false);
					if (nameAttrMdl != null)
					{
						break;
					}
				}

				if (nameAttrMdl==null)
				{
					CMSLogger.Logger.ErrorFormat("{0} does not define the Name attribute",entityModel.ID);
					return ZipUtil.SerialiseAndCompressToBytes(DataDrivenEntityPaggedResult.Empty);
				}

				string nameAttr=string.IsNullOrEmpty(nameAttrMdl.SqlName) ? "name" : nameAttrMdl.SqlName;

				System.Text.StringBuilder queryString=new System.Text.StringBuilder();

				// Uses an inner join on the descriptor table, so entities without descriptor rows
				// never appear in the results.
				queryString.AppendFormat(
					"SELECT distinct [{1}].[id], [{0}].[name], [{0}].[value], substring([{1}].[{2}], 1, 1) as entityname FROM [{1}] JOIN [{0}] ON [{1}].[ID] = [{0}].id LEFT JOIN [{3}] ON [{1}].ID = [{3}].fk_entity_id"
					,DataDrivenEntityPersistence.DESCRIPTOR_TABLE
					,entityModel.SqlName
					,nameAttr
					,"EntityContext");

				SqlCommand cmd=new SqlCommand(queryString.ToString());

				if (queryGroup.QueryGroups.Count!=0 || queryGroup.Parameters.Count!=0)
				{
					// Seeded from the current ticks and increased per parameter inside BuildWhere,
					// so parameter names do not clash within this command.
					long mangled=DateTime.Now.Ticks;

					string where=this.BuildWhere(new StringBuilder(),queryGroup,entityModel,cmd,ref mangled);

					if (!string.IsNullOrEmpty(where))
					{
						// BuildWhere has already added its parameters to cmd; only the text needs
						// the WHERE clause added.
						queryString=new StringBuilder(cmd.CommandText);

						queryString.AppendFormat(" WHERE {0}",where);
					}
				}

				Dictionary<int,string> sorting=new Dictionary<int, string>();

				cmd.CommandText=queryString.ToString();

				List<char> startOfNames=new List<char>();

				using (var connection = ConnectionManager.NewConnection)
				{
					using (cmd)
					{
						cmd.Connection=connection;
						cmd.Connection.Open();
						SqlDataReader reader=cmd.ExecuteReader();

						while (reader.Read())
						{
							int id=(int) reader["id"];

							object data=reader["name"];

							if (data is DBNull)
							{
								continue;
							}

							//1. Get the ID
							if (!sorting.ContainsKey(id))
							{
								sorting[id]=string.Empty;
							}

							// Every ID starts with an empty sort key, which is replaced by the
							// value of the descriptor whose name matches orderOn, ignoring case.
							if (string.Compare(data as string,orderOn,/*ignore case*/true)==0)
							{
								sorting[id]=reader["value"] as string;
							}

							data=reader["entityname"];

							if (data is DBNull || string.IsNullOrWhiteSpace(data as string))
							{
								continue;
							}
							
							// Only the first character of each name is read (the query already cut
							// it to one character), and it is lower-cased before being added to
							// the letter list.
							char c=char.ToLower((data as string)[0]);

							if (!startOfNames.Contains(c))
							{
								startOfNames.Add(c);
							}
						}
					}
				}

				bool isDateAttr=false;
				
                foreach (IDataDrivenAttributeModel attModel in entityModel.AttributeModels)
				{
					// Decides whether sorting is by date: the attribute whose name or title equals
					// orderOn is checked for a factory whose empty default is a DateTime.
					if (string.Compare(orderOn,EntityUtil.GetNameOrTitle(attModel),/*ignore case*/true)==0)
					{
						ISqlTypeFactoryEx factory=SqlTypeFactoryCache.Instance[attModel] as ISqlTypeFactoryEx;

						isDateAttr=factory!=null && factory.ToDefaultValue(string.Empty) is DateTime;

						break;
					}
				}

				List<int> idSorted=new List<int>();

				if (isDateAttr)
				{
					Dictionary<int, DateTime> dates=new Dictionary<int, DateTime>();

					foreach (int id in sorting.Keys)
					{
						DateTime dt=DateTimeUtil.MIN_VALUE;

						// On failure TryParse sets dt to DateTime.MinValue, so empty or
						// unparseable keys all group together at one end of the order.
						DateTime.TryParse(sorting[id],out dt);

						dates[id]= dt;
					}

					Dictionary<DateTime,List<int>> unique=new Dictionary<DateTime, List<int>>();

					foreach (int id in dates.Keys)
					{
						if (!unique.ContainsKey(dates[id]))
						{
							unique[dates[id]]=new List<int>();
						}

						unique[dates[id]].Add(id);
					}

					// IDs are grouped by key, and only the distinct keys are sorted; IDs sharing a
					// key stay together in the order they were added.
					List<DateTime> sortedDates=new List<DateTime>(unique.Keys);

					sortedDates.Sort(new DateTimeComparerSorted(orderAscending));

					foreach (DateTime dt in sortedDates)
					{
						idSorted.AddRange(unique[dt]);
					}
				}
				else
				{
					// Keys are grouped ignoring case, so "smith" and "Smith" land in one group,
					// and the groups are then ordered by natural sort.
					Dictionary<string,List<int>> unique=new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase);

					foreach (int id in sorting.Keys)
					{
						if (!unique.ContainsKey(sorting[id]))
						{
							unique[sorting[id]]=new List<int>();
						}

						unique[sorting[id]].Add(id);
					}

					List<string> sortedTitles=new List<string>(unique.Keys);

					sortedTitles.Sort(new StringComparerSorted(orderAscending));

					foreach (string title in sortedTitles)
					{
						idSorted.AddRange(unique[title]);
					}
				}

				IDataDrivenEntityPaggedResult entityResult=DataDrivenEntityPaggedResult.Empty;

				if (idSorted.Count!=0)
				{
					DataDrivenEntityPaggedResults results = new DataDrivenEntityPaggedResults(idSorted, queryGroup, startOfNames);

					// Cached only when something matched. An empty search returns the empty result
					// and stores nothing.
					iteratorCache.Set(results.Id.ToString(), results, iteratorCachePolicy);

					entityResult=results[0];
				}
                    
				return ZipUtil.SerialiseAndCompressToBytes(entityResult);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(string.Format("Failed to get all for model {0}.",KnownDataDrivenEntities.ENTITY),ex);

				return null;
			}
		}

		public byte[] FindEntityWithContexts(Guid iteratorId, int page)
		{
			DataDrivenLogUtil.Debug("Entity FindEntityWithContext[Page]",InfoBase.INVALID_ID,string.Empty);

			// Reading the cache also renews its sliding expiry. An expired or disposed search
			// throws a CMSException asking for the search to be run again.
			DataDrivenEntityPaggedResults results= iteratorCache.Get(iteratorId.ToString()) as DataDrivenEntityPaggedResults;

			if (results==null)
			{
				throw new CMSException("This search is no longer valid, please run the search again.");
			}

			// The page is read outside the try block, so a page index the results reject throws to
			// the caller instead of returning null.
			IDataDrivenEntityPaggedResult result=results[page];

			try
			{
				IDataDrivenModel entityModel=DDMdlCache.Instance.GetModel(string.IsNullOrEmpty(results.QueryGroup.ModelId) ? KnownDataDrivenEntities.ENTITY : results.QueryGroup.ModelId);

				IDataDrivenAttributeModel idAttrMdl=EntityUtil.GetAttribute("id", entityModel, false);

				if (idAttrMdl==null)
				{
					CMSLogger.Logger.ErrorFormat("{0} does not define the ID attribute",KnownDataDrivenEntities.ENTITY);
					return ZipUtil.SerialiseAndCompressToBytes(DataDrivenEntityPaggedResult.Empty);
				}

				IDataDrivenAttributeModel nameAttrMdl=EntityUtil.GetAttribute("name", entityModel, false);

				if (nameAttrMdl==null)
				{
					CMSLogger.Logger.ErrorFormat("{0} does not define the Name attribute",KnownDataDrivenEntities.ENTITY);
					return ZipUtil.SerialiseAndCompressToBytes(DataDrivenEntityPaggedResult.Empty);
				}

				string nameAttr=string.IsNullOrEmpty(nameAttrMdl.SqlName) ? "name" : nameAttrMdl.SqlName;

				System.Text.StringBuilder queryString=new System.Text.StringBuilder();

				queryString.AppendFormat(
					"SELECT [{1}].[id], [{1}].[{2}] as entityname, [{0}].[name], [{0}].[role], [{0}].[value], [{0}].[summarydisplay], [{3}].[decorator] FROM [{1}] LEFT JOIN [{0}] ON [{1}].[ID] = [{0}].id LEFT JOIN [{3}] ON [{1}].ID = [{3}].fk_entity_id"
					,DataDrivenEntityPersistence.DESCRIPTOR_TABLE
					,entityModel.SqlName
					,nameAttr
					,"EntityContext");

				StringBuilder sb=new StringBuilder();

				// Builds an OR list from the page's IDs, in the same way as
				// FindEntityChildrenWithContexts.
				foreach (int id in result.Results)
				{
					if (sb.Length!=0)
					{
						sb.Append(" OR ");
					}

					sb.AppendFormat(
						"[{0}].[id]={1}"
						,entityModel.SqlName
						,id);
				}

				queryString.AppendFormat(" WHERE {0}",sb);

				SqlCommand cmd=new SqlCommand(queryString.ToString());

				Dictionary<int,IDataDrivenEntityInfoDescriptor> unique=new Dictionary<int, IDataDrivenEntityInfoDescriptor>();

				Dictionary<IDataDrivenEntityInfoDescriptor,List<string>> decorators=new Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>();

				Dictionary<int,IDataDrivenEntityInfoDescriptor> queryIds=new Dictionary<int, IDataDrivenEntityInfoDescriptor>();

				using (var connection = ConnectionManager.NewConnection)
				{
					using (cmd)
					{
						cmd.Connection=connection;
						cmd.Connection.Open();
						SqlDataReader reader=cmd.ExecuteReader();
						while (reader.Read())
						{
							int id=(int) reader["id"];

							object data=reader["name"];

							if (data is DBNull)
							{
								continue;
							}

							string attrName=(string) data;

							//1. Get the ID
							if (!unique.ContainsKey(id))
							{
								unique[id]=new DataDrivenEntityInfoDescriptor(KnownDataDrivenEntities.ENTITY,id,(string) reader["entityname"]);

								queryIds[id]=unique[id];

								decorators.Add(unique[id],new List<string>());
							}

							bool seen=false;

							foreach (IDataDrivenEntityDescriptorAttribute desc in unique[id].Attributes)
							{
								if (string.Compare(attrName,desc.Name,/*ignore case*/true)==0)
								{
									seen=true;

									break;
								}
							}

							if (!seen)
							{
								unique[id].Attributes.Add(new DataDrivenEntityDescriptorAttribute(attrName,(string) reader["role"],(string) reader["value"],(bool) reader["summarydisplay"]));
							}

							string decorator =  reader["decorator"] as string;

							if (!string.IsNullOrEmpty(decorator) && !decorators[unique[id]].Contains(decorator))
							{
								decorators[unique[id]].Add(decorator);
							}
						}
					}
				}

				Dictionary<IDataDrivenEntityInfoDescriptor,List<string>> rows=new Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>();

				// The output follows the page's own ID order, which is the order computed by the
				// first search.
				foreach (int id in result.Results)
				{
					rows[queryIds[id]]= decorators[queryIds[id]];
				}

				foreach (List<string> decors in rows.Values)
				{
					decors.Sort();
				}

				return ZipUtil.SerialiseAndCompressToBytes(rows);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(string.Format("Failed to get all for model {0}.",KnownDataDrivenEntities.ENTITY),ex);

				return null;
			}
		}

		/// <summary>
		/// Removes the cached result set for that Guid. Later page requests for it then throw.
		/// </summary>
		public void DisposeSearchResults(Guid resultsId)
		{
			iteratorCache.Remove(resultsId.ToString());
		}

		/// <summary>
		/// Uses the model cache directly, without the blacklist check. Failures other than
		/// authorization are logged and rethrown as a CMSException carrying only the message.
		/// </summary>
		public DataDrivenPagedCollection<IDataDrivenInfo> FindInfos(string modelId, List<DDQueryParameter> parameters, List<string> attributes, DataDrivenPageDetail pageDetail)
		{
			try
			{
				return DataDrivenEntityPersistence.Instance.FindAll<IDataDrivenInfo>(
					DDMdlCache.Instance.GetModel(modelId),
					parameters,
					null,
					attributes,
					pageDetail,
					new ConcurrentDictionary<int, IInfo>(), false, true, false, true);
			}
			catch (NotAuthorizedException)
			{
				throw;
			}
			catch (Exception ex)
			{
				string message="Failed to get paged parameterised infos";
				
				CMSLogger.Logger.Error(message,ex);
				
				throw new CMSException(message);
			}
		}

		/// <summary>
		/// Finds records of the aggregator model that share an entity with the primary record. The
		/// query goes from the primary's aggregated-entity column through a link row to an entity,
		/// then through any other link row of that entity to the aggregator's column. Missing
		/// models or attributes, or no matches, give an empty list, and so do errors.
		/// </summary>
		public List<IDataDrivenEntityInfoDescriptor> FindEntityAggregates(int id, string primaryModelId,string modelId, List<DDQueryParameter> parameters)
		{
			List<IDataDrivenEntityInfoDescriptor> aggregates= new List<IDataDrivenEntityInfoDescriptor>();

			IDataDrivenModel aggregatorModel=DDMdlCache.Instance.GetModel(modelId);

			if (aggregatorModel==null)
			{
				return aggregates;
			}

			IDataDrivenModel primaryModel=DDMdlCache.Instance.GetModel(primaryModelId);

			if (primaryModel==null)
			{
				return aggregates;
			}

			//We want to know which Model usually has an attribute that is used as an aggregator
			IDataDrivenAttributeModel primaryAttrMdl=EntityUtil.GetAggregatedEntityAttribute(primaryModel);

			if (primaryAttrMdl==null)
			{
				return aggregates;
			}

			//We want to know which Model usually has an attribute that is used as an aggregator
			IDataDrivenAttributeModel aggregatorAttrMdl=EntityUtil.GetAggregatedEntityAttribute(aggregatorModel);

			if (aggregatorAttrMdl==null)
			{
				return aggregates;
			}

			try
			{
				List<int> ids= new List<int>();

				using (var connection = ConnectionManager.NewConnection)
				{
					using (SqlCommand cmd = new SqlCommand(string.Empty, connection))
					{
						// Example: primary row 10 whose column points to link fkid 3; link 3
						// reaches entity 20; entity 20 also has a link with fkid 8; aggregator
						// rows whose column is 8 are returned.
						cmd.CommandText =
                            string.Format("select distinct [{0}].id as id from [{1}] join dd_manytomany as d1 on d1.fkid=[{1}].[{2}] join dd_entity as e on d1.pkid = e.id join dd_manytomany as d2 on d2.pkid=e.id join [{0}] on [{0}].[{3}]=d2.fkid where [{1}].id={4}",
				            aggregatorModel.SqlName,
				            primaryModel.SqlName,
				            primaryAttrMdl.SqlName,
				            aggregatorAttrMdl.SqlName,
                            id);

						cmd.Connection.Open();

						SqlDataReader reader=cmd.ExecuteReader();

						while (reader.Read())
						{
							ids.Add((int) reader["id"]);
						}
                        cmd.Connection.Close();
					}
				}

				if (ids.Count==0)
				{
					return aggregates;
				}

				//Build our comma delim string
				StringBuilder builder=new StringBuilder();

				for (int i=0;i<ids.Count;i++)
				{
					if (builder.Length!=0)
					{
						builder.Append(",");
					}

					builder.Append(ids[i]);
				}

				//Get all the Ids
				ConcurrentDictionary<int,IInfo> infos=new ConcurrentDictionary<int, IInfo>();

				// The "id in" filter is appended to the caller's own parameters list, so that list
				// changes after the call. Example: IDs [4, 7] give the value "4,7".
				parameters.Add(new DDQueryParameter("id",builder.ToString()," AND "," in "));

				//Fill the Descriptors
				foreach (IDataDrivenInfo info in DataDrivenEntityPersistence.Instance.FindAll(aggregatorModel,parameters,infos))
				{
					aggregates.Add(new DataDrivenEntityInfoDescriptor(info));
				}

				return aggregates;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				
				return aggregates;
			}
		}

		/// <summary>
		/// Returns, serialised, the involvements for each distinct entity ID. Duplicate IDs in the
		/// input are computed once, and an empty input gives an empty serialised dictionary.
		/// </summary>
		public byte[] FindEntityInvolvement(List<int> entityIds)
		{
			DataDrivenLogUtil.Debug("Entity FindEntityInvolvement",InfoBase.INVALID_ID,string.Empty);

			Dictionary<int,List<EntityInvolvement>> ret=new Dictionary<int, List<EntityInvolvement>>();

			if (entityIds.Count==0)
			{
				return ZipUtil.SerialiseAndCompressToBytes(ret);
			}
            
			foreach (int entityId in entityIds)
			{
				if (!ret.ContainsKey(entityId))
				{
					List<EntityInvolvement> involvements=_FindEntityInvolvement(entityId);
                    
					ret.Add(entityId,involvements);

					ValidateInvolvementCollection(entityId,ref involvements);
				}
			}

			return ZipUtil.SerialiseAndCompressToBytes(ret);
		}

        #region Conflict Check methods

	    private static List<EntityInvolvement> _FindEntityInvolvement(int id, bool recursive=true)
	    {
	        return _FindEntityInvolvement(id, null, recursive);
	    }

	    /// <summary>
	    /// Loads context rows for the entity, optionally limited to some models and with or without
	    /// recursion, and merges rows with the same "id:model:context type" key, ignoring case.
	    /// Their decorators are combined into a "; "-separated list. Example: two rows for key
	    /// "12:M:T" with decorators "A" and "B" become one row with "A; B". Invalid involvements
	    /// are then removed.
	    /// </summary>
	    private static List<EntityInvolvement> _FindEntityInvolvement(int id, List<IDataDrivenModel> models, bool recursive=true)
	    {
	        Dictionary<int,List<EntityInvolvement>> dupedInvolvements = EntityContextPersistence.Instance.FindByEntityIds(new []{id}.ToList(), models, recursive);
	        Dictionary<string,EntityInvolvement> filtered = new Dictionary<string, EntityInvolvement>(StringComparer.OrdinalIgnoreCase);

	        foreach(int entityId in dupedInvolvements.Keys)
	        {
	            foreach (EntityInvolvement involvement in dupedInvolvements[entityId])
	            {
	                // The kept involvement object is edited in place, so its Decorator property
	                // ends up holding the merged list.
	                string key=string.Format("{0}:{1}:{2}",involvement.Id,involvement.ModelName,involvement.ContextType);

	                if(!filtered.ContainsKey(key))
	                {
	                    filtered[key]=involvement;

	                    continue;
	                }

					List<string> decorators=new List<string>();

					// The stored list is split on ';', trimmed, and stripped of blanks and of
					// duplicates that differ only in case. The incoming decorator is then checked
					// case-sensitively before being added.
					foreach (string dec in filtered[key].Decorator.Split(';'))
					{
						if (!string.IsNullOrWhiteSpace(dec.Trim()) && !decorators.Contains(dec.Trim(),StringComparer.CurrentCultureIgnoreCase))
						{
							decorators.Add(dec.Trim());
						}
					}

					if (!decorators.Contains(involvement.Decorator.Trim()))
					{
						decorators.Add(involvement.Decorator.Trim());
					}

					System.Text.StringBuilder builder=new StringBuilder();

					foreach (string dec in decorators)
					{
						if (builder.Length!=0)
						{
							builder.Append("; ");
						}

						builder.Append(dec.Trim());
					}

					filtered[key].Decorator=builder.ToString();
	            }
	        }

            List<EntityInvolvement> involvements= new List<EntityInvolvement>(filtered.Values);

	        ValidateInvolvementCollection(id, ref involvements);

	        return involvements;
	    }

        /// <summary>
        /// Drops any involvement whose model is unknown, has no table, or has no row with that ID;
        /// a query error counts as invalid too. For models still in the cache, the matching
        /// EntityContext row linking that ancestor to this entity is also deleted. The list passed
        /// in is changed in place.
        /// </summary>
        private static void ValidateInvolvementCollection(int entityId, ref List<EntityInvolvement> involvement)
		{
			if (involvement.Count==0)
			{
				return;
			}

			List<EntityInvolvement> invalid=new List<EntityInvolvement>();

			using (var connection = ConnectionManager.NewConnection)
			{
				connection.Open();

				using (SqlCommand cmd=new SqlCommand(string.Empty,connection))
				{
					foreach (EntityInvolvement item in involvement)
					{
						try
						{
							IDataDrivenModel model=DDMdlCache.Instance.GetModel(item.ModelName);

							if (model==null || string.IsNullOrEmpty(model.SqlName))
							{
								invalid.Add(item);
								continue;
							}

							cmd.CommandText=string.Format("select [id] from [{0}] where [id]={1}",model.SqlName,item.Id);

							SqlDataReader reader=cmd.ExecuteReader();

							if (!reader.Read())
							{
								invalid.Add(item);
							}

							reader.Close();
						}
						catch (Exception ex)
						{
							CMSLogger.Logger.Error(ex);

							invalid.Add(item);
						}
					}
				}

				foreach (EntityInvolvement item in invalid)
				{
					//The model is valid but the Id is not, lets get rid of this ASAP
					if (DDMdlCache.Instance.GetModel(item.ModelName)!=null)
					{
						// The IDs are formatted into the text, while the ancestor model name is
						// passed as a parameter. The same open connection is reused for each
						// delete.
						using (SqlCommand cmd=new SqlCommand(string.Format("delete from [EntityContext] where [fk_ancestor_id]={0} and [fk_entity_id]={1} and [ancestor_modelid]=@ancestormodelid",item.Id,entityId),connection))
						{
							cmd.Parameters.Add("@ancestormodelid",SqlDbType.NVarChar,250).Value=item.ModelName;
							cmd.ExecuteNonQuery();
						}
					}

					// Items are removed after enumeration ends, because the list cannot change
					// while the validation loop walks it.
					involvement.Remove(item);
				}

				connection.Close();
			}
		}

		private static  List<EntityInvolvement> _FindEntityInvolvement(IDataDrivenEntityInfoDescriptor entityInfo, bool recursive=true)
	    {
	        return entityInfo == null ? new List<EntityInvolvement>() : _FindEntityInvolvement(entityInfo.ID, recursive);
	    }

	    /// <summary>
	    /// A null descriptor gives a serialised empty list.
	    /// </summary>
	    public byte[] FindEntityInvolvement(IDataDrivenEntityInfoDescriptor entityInfo)
		{
			DataDrivenLogUtil.Debug("Entity FindEntityInvolvement(b)",entityInfo);

            List<EntityInvolvement> entityInvolvements=_FindEntityInvolvement(entityInfo);

			return entityInvolvements == null ? new byte[0] : ZipUtil.SerialiseAndCompressToBytes(entityInvolvements);
		}

        /// <summary>
        /// Collects non-blank decorators with every ';' removed; example: "A; B" becomes "A B".
        /// Distinct then removes exact duplicates only.
        /// </summary>
        public List<string> FindEntityDecorators(IDataDrivenInfo ddInfo)
        {
            List<string> decorators=new List<string>();

            DataDrivenLogUtil.Debug("Entity FindEntityInvolvement(c) ddInfo", ddInfo);
            List<EntityInvolvement> entityInvolvements = _FindEntityInvolvement(ddInfo);

            foreach (EntityInvolvement ei in entityInvolvements)
            {
                if (ei.Decorator.Trim() != "")
                {
                    decorators.Add(ei.Decorator.Trim().Replace(";",string.Empty)); 
                }
            }
            
            return decorators.Distinct().ToList();
        }

        private static List<EntityInvolvement> _FindEntityInvolvement(IDataDrivenInfo ddInfo, bool recursive=true)
		{
			return ddInfo == null ? new List<EntityInvolvement>() : _FindEntityInvolvement(ddInfo.ID, recursive);
		}
        #endregion

        /// <summary>
        /// Concatenates each provider's results in load order. The provider list is only filled
        /// once ComponentStartupPhase2 has run.
        /// </summary>
        public List<IDataDrivenInfo> GetProviderEntities(string queryText)
		{
			List<IDataDrivenInfo> providerList=new List<IDataDrivenInfo>();

			foreach (IEntityProvider provider in entityProviders)
			{
				providerList.AddRange(provider.ProvideEntities(queryText));
			}

			return providerList;
		}

		/// <summary>
		/// Recursively writes a SQL condition into the builder and adds matching parameters to the
		/// command. Child groups are written first, then this group's parameters in parentheses,
		/// joined by each parameter's boolean operator. The group operator is placed before the
		/// parentheses only when text already exists. Each parameter adds i+1 to mangled: starting
		/// from T, parameters 0, 1 and 2 get T+1, T+3 and T+6.
		/// </summary>
		private string BuildWhere(StringBuilder builder, DDQueryGroup group,IDataDrivenModel model, SqlCommand command, ref long mangled)
		{
			foreach (DDQueryGroup g in group.QueryGroups)
			{
				this.BuildWhere(builder,g,model,command,ref mangled);
			}

			if (group.Parameters.Count!=0)
			{
				// The group operator only joins this group to text already written, so a first
				// group with no children starts directly with "(".
				if (builder.Length!=0)
				{
					builder.Append(DDQueryOperators.SqlOperator(group.Op));
				}

				builder.Append("(");

				for (int i=0;i<group.Parameters.Count;i++)
				{
					if (i!=0)
					{
						builder.Append(DDQueryOperators.SqlOperator(group.Parameters[i].BoolOp));
					}

					mangled+=i+1;

					IDataDrivenAttributeModel attrModel=EntityUtil.GetAttribute(group.Parameters[i].Column,model,/*shallow*/false);

					// Columns that do not map to a typed attribute are written through SqlColumn
					// with a plain @number parameter. The parameter type is inferred from the
					// value's runtime type, and anything not matched becomes NVarChar.
					if (attrModel==null || attrModel.SqlClass==null || string.IsNullOrEmpty(attrModel.SqlClass.ClassName))
					{
						builder.AppendFormat(
							"{0}{1}{2}{3}",
							DDQueryOperators.SqlColumn(group.Parameters[i].Column),
							DDQueryOperators.SqlOperator(group.Parameters[i].ComparisonOp),
							string.IsNullOrEmpty(group.Parameters[i].ComparisonOp) ? string.Empty : "@",
							string.IsNullOrEmpty(group.Parameters[i].ComparisonOp) ? string.Empty : Convert.ToString(mangled));

						SqlDbType type=SqlDbType.NVarChar;

						if (group.Parameters[i].Value is DateTime)
						{
							type=SqlDbType.DateTime;
						}
						else if (group.Parameters[i].Value is int)
						{
							type=SqlDbType.Int;
						}
						else if (group.Parameters[i].Value is decimal)
						{
							type=SqlDbType.Decimal;
						}
						else if (group.Parameters[i].Value is long)
						{
							type=SqlDbType.BigInt;
						}

						// An empty comparison operator writes no placeholder, so no parameter is
						// added for that column.
						if (!string.IsNullOrEmpty(group.Parameters[i].ComparisonOp))
						{
							command.Parameters.Add(
								string.Format("@{0}",mangled),
								type).Value=group.Parameters[i].Value;
						}
					}
					else
					{
						string sqlName=model.SqlName;
						// The column is qualified with the first source model that lists the
						// attribute and has a table; otherwise the searched model's own table is
						// used.
						foreach (string sourceModelId in model.ModelAttributeTable.Keys)
						{
							IDataDrivenModel sourceModel=DDMdlCache.Instance.GetModel(sourceModelId);

							if (sourceModel==null || string.IsNullOrWhiteSpace(sourceModel.SqlName))
							{
								continue;
							}

							if (!model.ModelAttributeTable[sourceModelId].Contains(attrModel.Name))
							{
								continue;
							}

							sqlName=sourceModel.SqlName;

							break;
						}

						builder.AppendFormat("[{0}].[{1}]",sqlName,attrModel.SqlName);

						builder.Append(DDQueryOperators.SqlOperator(group.Parameters[i].ComparisonOp));

						// Typed attributes get a parameter named after their column plus the
						// counter, so the same column used twice does not collide.
						builder.AppendFormat("@{0}{1}",attrModel.SqlName,mangled);

						ISqlTypeFactory factory=SqlTypeFactoryCache.Instance[attrModel];

						if (factory==null)
						{
							continue;
						}

						IDataDrivenAttribute attr=new DataDrivenAttribute(model.ID,attrModel);

						attr.Value=group.Parameters[i].Value;

						SqlParameter param=factory.ToSqlParameter(attr);

						// The parameter built by the type factory is renamed to match the
						// placeholder just written into the text.
						param.ParameterName=string.Format("@{0}{1}",attrModel.SqlName,mangled);

						command.Parameters.Add(param);
					}
				}

				builder.Append(")");
			}

			return builder.ToString();
		}

        /// <summary>
        /// This method and the two below pass audit reads and changes straight through to the
        /// persistence layer, with no checks here.
        /// </summary>
        public List<IDataDrivenAttributeAudit> GetAudits(string modelId, string attributeName, int infoId)
        {
            return DataDrivenEntityPersistence.Instance.GetAudits(modelId, attributeName, infoId);
        }

        public void RedactAudits(string modelId, string attributeName, int infoId, string redactedString)
        {
             DataDrivenEntityPersistence.Instance.RedactAudits(modelId, attributeName, infoId, redactedString);
        }

        public bool UpdateAudit(IDataDrivenAttributeAudit audit)
        {
            return DataDrivenEntityPersistence.Instance.UpdateAudit(audit);
        }

        #region Entity Private Methods Utlity

        /// <summary>
        /// True when any hook class named on the model resolves, through Type.GetType, to a subtype
        /// of AAutoStartHook. Names that do not resolve are ignored.
        /// </summary>
        private bool HasAutoStartHook(IDataDrivenInfo info)
        {
	        var hooks = info.Model?.HookClasses;
			if(hooks == null || hooks.Count == 0)
		        return false;

	        foreach(ClassInitialiser classInit in hooks)
	        {
		        if(classInit.Attributes["class"] == null)
			        continue;

		        var hook = Type.GetType(classInit.Attributes["class"].ToString());
			    if(hook != null && typeof(AAutoStartHook).IsAssignableFrom(hook))
				    return true;
	        }

	        return false;
        }

		/// <summary>
		/// Runs the shared auto-start hook only for non-abstract models other than the entity model
		/// itself, and only when they aggregate the entity model directly or set "auto.start". The
		/// hook type is loaded by name on first use; if it cannot be found, the method logs and
		/// returns, and tries again on the next call.
		/// </summary>
		private void WorkflowRule(WorkflowRuleType type,IDataDrivenInfo info , IUserInfo userInfo)
		{
			//We don't apply this hook to client or case models, nor to models that already define an auto-start hook
			if(info is IDataDrivenCaseInfo || info is IClientInfo || HasAutoStartHook(info))
			{
				// Cases, clients and models with their own auto-start hook return here before any
				// model checks.
				return;
			}

			//We don't apply these workflows on the aggregated model nor the any models abstract models
			if(info.Model.Attributes.GetBoolean("abstract") || string.Compare(info.Model.ID,KnownDataDrivenEntities.ENTITY,/*ignore case*/true)==0)
			{
				return;
			}

			if (aggregateModelIds==null)
			{
				aggregateModelIds=new List<string>{DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.ENTITY).ID};

				foreach (IDataDrivenModel mdl in EntityUtil.AggregateModels(KnownDataDrivenEntities.ENTITY,/*one step*/true))
				{
					aggregateModelIds.Add(mdl.ID.ToLower());
				}
			}

			// Model IDs are compared in lower case against the cached list.
			if (!aggregateModelIds.Contains(info.ModelId.ToLower()) && !info.Model.Attributes.GetBoolean("auto.start",false))
			{
				return;
			}

			if (workflowRuleHook==null)
			{
				Type hookType=Type.GetType("CMS.Business.Workflow.AutoStart.AutoStartHook,CMSWorkflowInfraLibrary");
				
				if (hookType==null)
				{
					CMSLogger.Logger.Debug("Could not create the default entity hook class");
					return;
				}

				workflowRuleHook=Activator.CreateInstance(hookType) as IDDCrudHook;
			}
            
			switch (type)
			{
				case WorkflowRuleType.PreCreate:
					workflowRuleHook.PreCreateHook(info,userInfo);
					break;
				case WorkflowRuleType.PostCreate:
					workflowRuleHook.PostCreateHook(info,userInfo);
					break;
				case WorkflowRuleType.PreUpdate:
					workflowRuleHook.PreUpdateHook(info,userInfo);
					break;
				case WorkflowRuleType.PostUpdate:
					workflowRuleHook.PostUpdateHook(info,userInfo);
					break;
				case WorkflowRuleType.PreDelete:
					workflowRuleHook.PreDeleteHook(info,userInfo);
					break;
				case WorkflowRuleType.PostDelete:
					workflowRuleHook.PostDeleteHook(info,userInfo);
					break;
			}

		}

		/// <summary>
		/// Does the work after a write. It is reached either inline from Create, Update and Delete
		/// or from the queue thread, and it reads the static fields set at startup.
		/// </summary>
		public class EntityAsyncCommit
		{
			/// <summary>
			/// Unpacks the payload, then saves or deletes the dependency list and clears text
			/// replacements (all of them for the firm model, otherwise only this record's). For
			/// updates and deletes not already handled, it refreshes aggregating records. For known
			/// entities it saves descriptors and fires a notification. Searchable models and the
			/// prospect model are queued for indexing. Errors are logged and not rethrown.
			/// </summary>
			public static void _AsyncCommit(object data)
			{
				if (data==null || dependencyPersistence==null || entitySession==null)
				{
					return;
				}

				try
				{
					object[] datum=data as object[];

					IDataDrivenInfo info=datum[0] as IDataDrivenInfo;

					IDataDrivenModel model=datum[1] as IDataDrivenModel;

					int userId=(int) datum[2];

					NotificationType type=(NotificationType) datum[3];

					// The encountered list is shared with the caller's payload. It records IDs
					// already handled in this commit chain so that aggregator updates do not go
					// round in loops.
					List<int> encountered=datum[4] as List<int>;

					// Create and delete payloads have five slots, so their message is empty.
					string message = datum.Length >= 6 ? datum[5] as string : string.Empty;

					var logon=UserLogonContextHelper.LogonContext;

					if (model==null && info.Model!=null)
					{
						model=info.Model;
					}

					DataDrivenLogUtil.Debug("Entity _AsyncCommit",info);

					CMSLogger.Logger.Debug(string.Format("PQ: EntityProcessQueue for {0}:{1}",info.ID,info.ModelId));

					if (type==NotificationType.DELETE)
					{
						dependencyPersistence.Delete(info.ID);
					}
					else
					{
						dependencyPersistence.Save(info.ID,EntityUtil.GetDependencyList(info));
					}

					if (string.Compare(info.ModelId,KnownDataDrivenEntities.FIRM,/*ignore case*/true)!=0)
					{
						TextReplacementPersistence.Instance.Delete(info.ID,info.ModelId);
					}
					else
					{
						TextReplacementPersistence.Instance.Purge();
					}

					// Creates never refresh aggregators. Updates and deletes do so unless this ID
					// was already handled earlier in the chain.
					if (type!=NotificationType.CREATE && !encountered.Contains(info.ID))
					{
						// The entity model's own records are their own aggregate. For other known
						// entities, the aggregated entity is looked up instead, which can be null,
						// and then no update is made.
						IDataDrivenInfo aggr=string.Compare(info.ModelId,KnownDataDrivenEntities.ENTITY,/*ignore case*/true)==0 ? info : null;
						if (EntityUtil.IsKnownEntity(info))
						{
							aggr=EntityUtil.GetAggregatedEntity(info);
						}
						if (aggr!=null)
						{
							IUserInfo user=UserDataSession.Instance.FindByPrimaryKey(userId);

							UpdateAggregators(aggr,encountered,message, user);
						}
					}

					if (EntityUtil.IsKnownEntity(info))
					{
						DataDrivenEntityPersistence.Instance.SaveDescriptorAttributes(info,new DataDrivenEntityInfoDescriptor(info).Attributes);
						
						//Fire notification event
						NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(model.ID, type, new DataDrivenEntityInfoDescriptor(info), userId));
					}

					// The prospect check compares against the lower-cased model ID.
					if (model.Attributes.GetBoolean(OneToManyConstants.SEARCHABLE,false) || model.ID.ToLower()==KnownDataDrivenEntities.PROSPECT)
					{
						CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(
							info.ID,
							model.ID,
							info.Name,
							type.ToString(),
							info);
					}
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
				}
			}

            /// <summary>
            /// Refreshes every record that aggregates this entity. It first checks the encountered
            /// list, then a timestamp guard (cached 500 and current 500 skips; current 600 stores
            /// 600 and goes on). It then looks up one-step aggregator involvements without
            /// recursion and rebuilds and saves each one in parallel.
            /// </summary>
            private static void UpdateAggregators(IDataDrivenInfo entityInfo, List<int> encountered, string commitMessage, IUserInfo userInfo)
			{
				if (encountered.Contains(entityInfo.ID))
				{
					return;
				}

				IDataDrivenAttribute timeStampAttr=EntityUtil.GetAttribute(new List<string>
				{
					KnownEntityAttributeRoles.TIMESTAMP,
					"timestamp"
				},entityInfo);

				CMSLogger.Logger.Debug(string.Format("PQ: EntityProcessQueue-UpdateAggregators for {0}",entityInfo.ID));

                if (timeStampAttr!=null && timeStampAttr.Value is long)
				{
					long timstamp=(long) timeStampAttr.Value;

					if (EntityUpdateTimstampCache.ContainsKey(entityInfo.ID) && EntityUpdateTimstampCache[entityInfo.ID] >= timstamp)
					{
						return;
					}

					EntityUpdateTimstampCache[entityInfo.ID]=timstamp;
				}

				// Added before the parallel loop so that aggregators reached from here do not come
				// back to this entity.
				encountered.Add(entityInfo.ID);

				ConcurrentDictionary<string,bool> ids=new ConcurrentDictionary<string, bool>(StringComparer.OrdinalIgnoreCase) ;

				List<EntityInvolvement> invs=_FindEntityInvolvement(entityInfo.ID,EntityUtil.AggregateModels(KnownDataDrivenEntities.ENTITY,true),false);

				if (invs.Count==0)
				{
					return;
				}

				CMSLogger.Logger.Debug(string.Format("Updating Aggregators for {0} with {1} involvements",entityInfo.ID,invs.Count));

				// Iterations share the encountered list, so every read and write of it inside the
				// loop is made under a lock on that list.
				Parallel.ForEach(invs,involvement=>
					{
						try
						{
							lock (encountered)
							{
								if (encountered.Contains(involvement.Id) || involvement.Id==entityInfo.ID)
								{
									return;
								}
							}

							UpdateAggregator(EditAggregator(entityInfo,involvement),commitMessage,userInfo, ref encountered);
						}
						catch (Exception ex)
						{
							CMSLogger.Logger.Error(string.Format("Problem updating the Involvement for {0}",entityInfo.ID),ex);
						}
					});
			}

            /// <summary>
            /// Loads the aggregating record and resets its aggregated-entity attribute to a
            /// collection holding only this entity. It returns the record to be saved when there
            /// are no dependent calculated attributes, or when a dependent attribute with a SQL
            /// column became dirty. Otherwise, or on any error, it returns null and nothing is
            /// saved.
            /// </summary>
            private static IDataDrivenInfo EditAggregator(IDataDrivenInfo entityInfo, EntityInvolvement involvement)
			{
				try
				{
					CMSLogger.Logger.Debug(string.Format("PQ: EntityProcessQueue-EditAggregators for {0}",entityInfo.ID));
					IDataDrivenModel aggrModel=DDMdlCache.Instance.GetModel(involvement.ModelName);

					if (aggrModel==null)
					{
						return null;
					}

					//We want to know which Model usually has an attribute that is used as an aggregator
					IDataDrivenAttributeModel aggrAttrMdl=EntityUtil.GetAggregatedEntityAttribute(aggrModel);

					if (aggrAttrMdl==null)
					{
						return null;
					}

					if (string.IsNullOrWhiteSpace(aggrModel.SqlName) || string.IsNullOrWhiteSpace(aggrAttrMdl.SqlName))
					{
						return null;
					}

					//Does any item of the Aggregate Model actually use this involvement to aggregate with
					int aggregatorId=InfoBase.INVALID_ID;

					using (var connection = ConnectionManager.NewConnection)
					{
						using (SqlCommand cmd = new SqlCommand(string.Empty, connection))
						{
							// Checks that the aggregator record is linked to this entity through
							// its aggregated-entity column, and reads the link's fkid for the new
							// collection.
							cmd.CommandText =
								string.Format(
									"select [dd_manytomany].[fkid] from [{0}] inner join [dd_manytomany] on [{0}].[{1}] = [dd_manytomany].[fkid] inner join [{2}] on [{2}].[id] = [dd_manytomany].[pkid] where [{2}].[id]={3} and [{0}].[id]={4}",
									aggrModel.SqlName,
									aggrAttrMdl.SqlName,
									entityInfo.Model.SqlName,
									entityInfo.ID,
									involvement.Id);

							cmd.Connection.Open();

							SqlDataReader reader = cmd.ExecuteReader();

							bool found = false;
							while (reader.Read())
							{
								// On a second matching row the loop stops and aggregatorId goes
								// back to INVALID_ID while found stays true, so the method
								// continues with a collection that has no key.
								if (found)
								{
									aggregatorId = InfoBase.INVALID_ID;
									break;
								}

								found = true;

								aggregatorId = (int) reader[0];
							}
							reader.Close();
							cmd.Connection.Close();

							if (!found)
							{
								return null;
							}
						}
					}

					// The aggregator is loaded with hooks turned off, as the argument label shows.
					IDataDrivenInfo aggregatorEntity=DataDrivenEntityPersistence.Instance.FindByPrimaryKey(aggrModel,involvement.Id,null,true,/*hooks*/false);

					if (aggregatorEntity==null)
					{
						return null;
					}


					CMSLogger.Logger.Debug(string.Format("PQ: EntityProcessQueue-EditAggregators reloaded {0}:{1}",aggregatorEntity.ID,aggregatorEntity.ModelId));


					IDataDrivenAttribute attribute=EntityUtil.GetAttribute(aggrAttrMdl.Name,aggregatorEntity);

					if (attribute==null)
					{
						return null;
					}

					// Dirty flags are cleared first so that the dependency check below sees only
					// changes that happen after this point.
					foreach (IDataDrivenAttribute att in aggregatorEntity.Attributes)
					{
						att.IsDirty=false;
					}

					//Assume 'detached'
					attribute.Value=new OneToManyCollection(InfoBase.INVALID_ID);

					//Stop the re-entrant loop thing.
					if (aggregatorEntity is ADataDrivenInfo)
					{
						(aggregatorEntity as ADataDrivenInfo).Updating=(aggregatorEntity as ADataDrivenInfo).DBUpdating=false;
					}

					OneToManyCollection list=new OneToManyCollection(aggregatorId)
					{
						entityInfo
					};

					attribute.Value=list;

					List<string> dependencyAttributes=CalculatedAttributeValidatorCache.DependencyAttributes(aggrModel,aggrAttrMdl,false);

					// With no dependent attributes, the entity-context row is updated with the
					// aggregator's name and the record is returned to be saved.
					if (dependencyAttributes.Count==0)
					{
						EntityContextPersistence.Instance.Update(aggrModel.ID,entityInfo.ID,aggregatorEntity.ID,aggregatorEntity.Name);

						return aggregatorEntity;
					}

					// Only an attribute other than the aggregated one that is listed as dependent,
					// has a SQL column and is now dirty causes a save; EndUpdate is called on the
					// record first.
					foreach (IDataDrivenAttribute att in aggregatorEntity.Attributes)
					{
						if (EntityUtil.IsAttribute(dependencyAttributes,att,false) && att!=attribute && !string.IsNullOrEmpty(att.Model.SqlName) && att.IsDirty)
						{
							if (aggregatorEntity is ADataDrivenInfo)
							{
								(aggregatorEntity as ADataDrivenInfo).EndUpdate();
							}

							return aggregatorEntity;
						}
					}


					return null;
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(string.Format("Problem while updating involvement {0} for Entity {1}",involvement.ModelName,entityInfo.ID),ex);
					return null;
				}
			}

			private static void UpdateAggregator(IDataDrivenInfo aggregatorInfo,string commitMessage, IUserInfo userInfo, ref List<int> encountered)
			{
				// The check and the add happen under one lock, so two parallel branches reaching
				// the same aggregator cannot both save it.
				lock (encountered)
				{
					if (aggregatorInfo ==null || encountered.Contains(aggregatorInfo.ID))
					{
						return;
					}

					encountered.Add(aggregatorInfo.ID);
				}

				CMSLogger.Logger.Debug(string.Format("PQ: EntityProcessQueue-UpdateAggregator for {0}:{1}",aggregatorInfo.ID,aggregatorInfo.ModelId));

				try
				{
					//Note. Cannot use centralised update methods.
					//Client involves a dance on two fronts.
					//Firstly it needs to be a client and secondly it can have aggregations on that client.
					//This then hits a circular reference and the underlying DD needs to be updated.
					//Plan B! call the decorated methods which contain the Client Client/Client DD paradigm
					if (aggregatorInfo.Model is IDataDrivenClientModel && !ClientDataDrivenContextHook.Update(aggregatorInfo.ID,false))
					{
						// Reached when the client context hook returns false for this ID. The
						// client is then saved through the client session, its context entry
						// removed, and a client notification fired.
						IClientInfo client=aggregatorInfo as IClientInfo;

						CMSLogger.Logger.Debug(string.Format("PQ: EntityProcessQueue Update Client Aggregator {0}",client.ID));

						ClientMgmtSessionSingleton.Session.UpdateClient(ref client,userInfo);

                        aggregatorInfo=client;

                        ClientDataDrivenContextHook.Remove(aggregatorInfo.ID);

						Guid clientUniqueId=EntityUtil.ParseClientUniqueId(client);
						NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.CLIENT,NotificationType.UPDATE,
							new ClientInfoDescriptor(client,clientUniqueId),userInfo.ID));
					}
					else
					{

						CMSLogger.Logger.Debug(string.Format("PQ: EntityProcessQueue Update {0} Aggregator {1}",aggregatorInfo.ModelId,aggregatorInfo.ID));

						// Other aggregators are written directly and only post-update hooks run. A
						// failing hook is logged and does not stop the descriptor save or the
						// notification.
						DataDrivenEntityPersistence.Instance.Update(aggregatorInfo.Model, ref aggregatorInfo,null);

						if (!DDHooksHelper.RunPostUpdateHooks(aggregatorInfo, userInfo, typeof(IDDServerCrudHook)))
						{
							CMSLogger.Logger.Warn(string.Format("DataDrivenEntityMgtSession: _AsyncCommit for Involved Object {0}:{1}",aggregatorInfo.ModelId,aggregatorInfo.ID));
						}

						if (EntityUtil.IsKnownEntity(aggregatorInfo))
						{
							DataDrivenEntityPersistence.Instance.SaveDescriptorAttributes(aggregatorInfo,new DataDrivenEntityInfoDescriptor(aggregatorInfo).Attributes);

							NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(aggregatorInfo.Model.ID,NotificationType.UPDATE,new DataDrivenEntityInfoDescriptor(aggregatorInfo),userInfo.ID));
						}
					}
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
				}
			}
		}
		
		/// <summary>
		/// Worker loop for the asynchronous queue. The batch size and per-item delay are read once
		/// at start, and the poll interval is re-read on every pass. Example: with 250 queued items
		/// and a batch limit of 100, one pass commits 100 and leaves the rest for later passes.
		/// Exceptions are logged and the loop goes on.
		/// </summary>
		private void ProcessQueue()
		{
			int choke=CMSConfigurationSettings.GetConfigInt(EntityUtil.ASYNC_ON_THREAD_QUEUE_CHOKE,EntityUtil.ASYNC_ON_THREAD_QUEUE_CHOKE_DEFAULT);
			int iteration=CMSConfigurationSettings.GetConfigInt(EntityUtil.ASYNC_ON_THREAD_QUEUE_MAX_ITERATION,EntityUtil.ASYNC_ON_THREAD_QUEUE_MAX_ITERATION_DEFAULT);

			while (processQueue)
			{
				try
				{
					Thread.Sleep(CMSConfigurationSettings.GetConfigInt(EntityUtil.ASYNC_ON_THREAD_QUEUE_SLEEP,EntityUtil.ASYNC_ON_THREAD_QUEUE_SLEEP_DEFAULT));

					if (queueData==null || queueData.Count==0)
					{
						continue;
					}

					CMSLogger.Logger.Debug(string.Format("PQ: EntityProcessQueue for {0} items",queueData.Count));

					List<int> keys=new List<int>(queueData.Keys);

					List<int> slice=new List<int>();

					// Keys are copied first so that new entries added during the pass wait for the
					// next pass.
					for (int y=0;y<iteration && y<keys.Count;y++)
					{
						slice.Add(keys[y]);
					}

					foreach (int key in slice)
					{
						if (choke!=0)
						{
							Thread.Sleep(choke);
						}

						object[] data=null;

						// TryRemove decides which thread gets the entry. A payload queued for the
						// same ID after this removal becomes a new entry and is committed later.
						if (queueData.ContainsKey(key) && queueData.TryRemove(key,out data))
						{
							EntityAsyncCommit._AsyncCommit(data);
						}
					}
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
				}
			}
		}
		
		/// <summary>
		/// Null or invalid input throws outside the try block. Pre-delete hooks and the workflow
		/// rule run before the model is looked up. Records of known entities get a DELETE commit
		/// payload, and post hooks then run. Every exception inside, including
		/// NotAuthorizedException from GetModel, is logged and turns into false.
		/// </summary>
		private bool Delete(string model, IDataDrivenInfo info, int? userId)
		{
			DataDrivenLogUtil.Debug("Entity Delete[Internal]",info);

			if (info==null || info.ID==InfoBase.INVALID_ID)
			{
				CMSLogger.Logger.Warn("EntityOneToManyMgmtSession: The object to delete has an invalid ID");
				throw new ArgumentNullException();
			}

			try
			{
				UserLogonContext logon=UserLogonContextHelper.LogonContext;

				IUserInfo user=UserDataSession.Instance.FindByPrimaryKey(!userId.HasValue ? logon.UserId : userId.Value);

				// A pre hook returning false stops the delete before the model lookup and before
				// any data is removed.
				if(!DDHooksHelper.RunPreDeleteHooks(info, user, typeof(IDDServerCrudHook)))
				{
					CMSLogger.Logger.Warn(string.Format("DataDrivenEntityMgtSession: Delete - pre hooks failed for info {0}",info.ID));
					return false;
				}

				this.WorkflowRule(WorkflowRuleType.PreDelete,info,user);

				IDataDrivenModel mdl=GetModel(model);

				if (mdl==null)
				{
					CMSLogger.Logger.ErrorFormat("Cannot delete {0} as we could not find the model {1}",info.ID,model);
					return false;
				}

				DataDrivenEntityPersistence.Instance.Delete(mdl,info);

				// Here the known-entity check uses the model ID string rather than the record,
				// unlike Create and Update.
				if (EntityUtil.IsKnownEntity(model))
				{
					object[] data=new object[5];
					data[0]=info;
					data[1]=mdl;
					data[2]=userId;
					data[3]=NotificationType.DELETE;
					data[4]=new List<int>();

					// Inline or queued exactly as for creates. The queued entry replaces any
					// pending update for the same ID.
					if (!CMSConfigurationSettings.GetConfigBoolean(EntityUtil.ASYNC_ON_THREAD_CONFIG,EntityUtil.ASYNC_ON_THREAD_CONFIG_DEFAULT))
					{
						EntityAsyncCommit._AsyncCommit(data);
					}
					else
					{
						queueData[info.ID]=data;
					}
				}

                try
                {
					if (!DDHooksHelper.RunPostDeleteHooks(info, user, typeof(IDDServerCrudHook)))
					{
						CMSLogger.Logger.Warn(string.Format("DataDrivenEntityMgtSession: Delete - post hooks failed for info {0}",info.ID));
                        return false;
					}

					this.WorkflowRule(WorkflowRuleType.PostDelete,info,user);
				}
                catch (Exception)
                {
                    throw;
                }

                return true;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(string.Format("Failed to delete this object {0}",info.ID),ex);

				return false;
			}
		}

		/// <summary>
		/// Sets every attribute with the "createddate" role (case ignored) to the given date. For
		/// attributes with the "entities" role that hold a non-empty collection, it recurses into
		/// the first item only. Errors are logged and not rethrown, so creation goes on.
		/// </summary>
		private void SetCreatedDate(IDataDrivenInfo info, DateTime createdDate)
		{
			try
			{
				foreach (IDataDrivenAttribute attr in info.Attributes)
				{
					string[] roles=EntityUtil.GetRoles(attr.Model);

					foreach (string r in roles)
					{
						if (string.Compare(r, "createddate", true)==0)
							attr.Value = createdDate;
						else if (string.Compare(r, "entities", true) == 0)
						{
							OneToManyCollection entities = attr.Value as OneToManyCollection;
							if (entities != null && entities.Count > 0)
								SetCreatedDate(entities[0], createdDate);
						}
					}
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Same walk as SetCreatedDate, but for the "modifieddate" role; called by both Create and
		/// Update.
		/// </summary>
		private void SetModifiedDate(IDataDrivenInfo info, DateTime modifiedDate)
		{
			try
			{
				foreach (IDataDrivenAttribute attr in info.Attributes)
				{
					string[] roles=EntityUtil.GetRoles(attr.Model);

					foreach (string r in roles)
					{
						if (string.Compare(r, "modifieddate", true)==0)
							attr.Value = modifiedDate;
						else if (string.Compare(r, "entities", true) == 0)
						{
							OneToManyCollection entities = attr.Value as OneToManyCollection;
							if (entities != null && entities.Count > 0)
								SetModifiedDate(entities[0], modifiedDate);
						}
					}
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Picks the IDs to refresh from the type name (an unknown type falls back to all
		/// entities). An empty set is marked Complete and another in-progress refresh of the same
		/// type causes Cancelled; otherwise a lowest-priority background thread is started. The
		/// progress object is cached and returned in every case, so callers can poll it.
		/// </summary>
		public RefreshEntityProgress StartEntityRefresh(string typeId, IUserInfo userInfo)
		{
			RefreshEntityProgress newProgress = new RefreshEntityProgress(userInfo.Name, typeId);

			CMSLogger.Logger.Info(string.Format("Refresh {0} - New Refresh Requested {1} by {2}",newProgress.Id, typeId, userInfo.Name));

			switch (typeId)
			{
				case "Clients":
					newProgress.ProcessingIds=this.FindAll(KnownDataDrivenEntities.CLIENT).ToDictionary(k=>k.ID, v=>KnownDataDrivenEntities.CLIENT);
					break;
				case "Contacts":
					newProgress.ProcessingIds = this.FindAll(KnownDataDrivenEntities.CONTACT).ToDictionary(k => k.ID, v => KnownDataDrivenEntities.CONTACT);
					break;
				case "Matters":
					// "Matters" uses each case descriptor's own model ID, while the other types
					// map every ID to one fixed model.
					newProgress.ProcessingIds = DDCaseMgmtSession.Session.GetAllCaseDescriptors().ToDictionary(k => k.ID, v => v.ModelId);
					break;
				case "Prospects":
					newProgress.ProcessingIds = this.FindAll(KnownDataDrivenEntities.PROSPECT).ToDictionary(k => k.ID, v => KnownDataDrivenEntities.PROSPECT);
					break;
				case "Entities":
				default:
					newProgress.ProcessingIds = this.FindAll(KnownDataDrivenEntities.ENTITY).ToDictionary(k => k.ID, v => KnownDataDrivenEntities.ENTITY);
					break;
			}

			if (newProgress.TotalCount <= 0)
			{
				CMSLogger.Logger.Info(string.Format("Refresh {0} - No {1} found",newProgress.Id, typeId));

				newProgress.Status = RefreshEntityProgressStatus.Complete;
			}
			else if(refreshProgressCache.Values.Any(k=>k.Status == RefreshEntityProgressStatus.InProgress && k.TypeID == newProgress.TypeID))
			{
				CMSLogger.Logger.Info(string.Format("Refresh {0} - {1} currently in progress",newProgress.Id, typeId));

				newProgress.Status = RefreshEntityProgressStatus.Cancelled;
			}
			else
			{
				CMSLogger.Logger.Info(string.Format("Refresh {0} - Started with {1} items",newProgress.Id,newProgress.TotalCount));

				Thread thread = new Thread(() => this.ProcessRefresh(newProgress));
				thread.Name = string.Format("Refresh entity {0}",newProgress.Id);
				thread.IsBackground = true;
				thread.Priority=ThreadPriority.Lowest;
				thread.Start();
			}

			refreshProgressCache[newProgress.Id] = newProgress;

			return newProgress;
		}

		/// <summary>
		/// Loads each record, marks its first attribute dirty and runs the full update pipeline.
		/// For clients, contacts and prospects it also marks the named attribute and the first
		/// attribute of the first nested record dirty. The cancellation check comes after each
		/// item, so the current one always finishes. An unhandled error marks the refresh Failed.
		/// </summary>
		private void ProcessRefresh(RefreshEntityProgress newProgress)
		{
			try
			{
				foreach (KeyValuePair<int, string> id in newProgress.ProcessingIds)
				{
					var info=this.FindByPrimaryKey(id.Value,id.Key);
					if (info != null)
					{
						info.Attributes[0].IsDirty = true;

						IDataDrivenEntityInfo client;

						// Model IDs are compared with ==, which matches because the dictionary
						// values were set from the same constants in StartEntityRefresh.
						if (id.Value == KnownDataDrivenEntities.CLIENT && info.AttributePairs.ContainsKey("Client Name") 
							&& info.AttributePairs["Client Name"].Value is OneToManyCollection 
							&& (info.AttributePairs["Client Name"].Value as OneToManyCollection).Count > 0
							&& (client = (info.AttributePairs["Client Name"].Value as OneToManyCollection)[0])!= null)
						{
							info.AttributePairs["Client Name"].IsDirty = true;
							client.Attributes[0].IsDirty = true;
						}
						else
						{
							IDataDrivenEntityInfo contact;

							if (id.Value == KnownDataDrivenEntities.CONTACT && info.AttributePairs.ContainsKey("Contact Name")
								&& info.AttributePairs["Contact Name"].Value is OneToManyCollection
								&& (info.AttributePairs["Contact Name"].Value as OneToManyCollection).Count > 0
								&& (contact = (info.AttributePairs["Contact Name"].Value as OneToManyCollection)[0]) != null)
							{
								info.AttributePairs["Contact Name"].IsDirty = true;
								contact.Attributes[0].IsDirty = true;
							}
							else
							{
								IDataDrivenEntityInfo prospect;

								if (id.Value == KnownDataDrivenEntities.PROSPECT && info.AttributePairs.ContainsKey("Prospect") 
									&& info.AttributePairs["Prospect"].Value is OneToManyCollection 
									&& (info.AttributePairs["Prospect"].Value as OneToManyCollection).Count > 0
									&& (prospect = (info.AttributePairs["Prospect"].Value as OneToManyCollection)[0]) != null)
								{
									info.AttributePairs["Prospect"].IsDirty = true;
									prospect.Attributes[0].IsDirty = true;
								}
							}
						}

						this.Update(ref info);
					}

					// Records that no longer load still count as processed, so the complete count
					// can reach the total.
					newProgress.CompleteCount++;

					CMSLogger.Logger.Debug(string.Format("Refresh {0} - Processed {1}. {2} of {3} processed.",newProgress.Id, id.Key, newProgress.CompleteCount, newProgress.TotalCount));

					if (cancelRefresh.Contains(newProgress.Id))
					{
						CMSLogger.Logger.Info(string.Format("Refresh {0} - Cancelled by user request",newProgress.Id));
						newProgress.Status = RefreshEntityProgressStatus.Cancelled;
						break;
					}
				}

				// Only a refresh that is still InProgress is marked Complete, so a cancelled
				// status is not overwritten.
				if (newProgress.Status == RefreshEntityProgressStatus.InProgress)
				{
					CMSLogger.Logger.Info(string.Format("Refresh {0} - Completed",newProgress.Id));
					newProgress.Status = RefreshEntityProgressStatus.Complete;
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				CMSLogger.Logger.Error(string.Format("Refresh {0} - Failed {1}",newProgress.Id, ex.Message), ex);
				newProgress.Status = RefreshEntityProgressStatus.Failed;
			}
		}

		public RefreshEntityProgress GetEntityRefreshProgressForID(Guid id)
		{
			RefreshEntityProgress progress;
			return refreshProgressCache.TryGetValue(id, out progress) ? progress : null;
		}

		public Guid[] GetCachedEntityRefreshes()
		{
			return refreshProgressCache.Keys.ToArray();
		}

		/// <summary>
		/// Cancels by type name such as "Clients", not by Guid, and so marks every in-progress
		/// refresh of that type.
		/// </summary>
		public void CancelRefresh(string id)
		{
			foreach (RefreshEntityProgress progress in refreshProgressCache.Values)
			{
				if (progress.Status == RefreshEntityProgressStatus.InProgress && progress.TypeID == id)
				{
					CMSLogger.Logger.Info(string.Format("Refresh {0} - Cancelling Request",progress.Id));
					this.cancelRefresh.Add(progress.Id);
				}
			}
		}
        #endregion

		/// <summary>
		/// Orders strings by NaturalSortUtil and reverses the result for descending order by
		/// negating it.
		/// </summary>
		public class StringComparerSorted : IComparer<string>
		{
			private bool ascending=true;

			public StringComparerSorted(bool ascending)
			{
				this.ascending=ascending;
			}

			public int Compare(string x, string y)
			{
				return NaturalSortUtil.Compare(x,y)*(ascending ? 1: -1);
			}
		}

		/// <summary>
		/// Orders dates and reverses the result for descending order by negating the comparison.
		/// </summary>
		public class DateTimeComparerSorted : IComparer<DateTime>
		{
			private bool ascending=true;

			public DateTimeComparerSorted(bool ascending)
			{
				this.ascending=ascending;
			}

			public int Compare(DateTime x, DateTime y)
			{
				return x.CompareTo(y)*(ascending ? 1: -1);
			}
		}

        #region Entity Workflow overrides

        /// <summary>
        /// Chooses which hook method WorkflowRule calls; each value maps to one method of the
        /// shared hook.
        /// </summary>
        public enum WorkflowRuleType
		{
			PreCreate,
			PostCreate,
			PreUpdate,
			PostUpdate,
			PreDelete,
			PostDelete
		}
        #endregion
	}
}
