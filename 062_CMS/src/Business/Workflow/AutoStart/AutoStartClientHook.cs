/*
 * Runs workflow auto-start definitions for client records after create, update, archive and
 * reactivate. Each post hook starts a new thread only when definitions exist for the client entity
 * and action. That thread builds a ClientInfoDescriptor and calls the inherited Instantiate.
 * PreUpdateHook stores the names of dirty attributes per record ID in a static dictionary, and the
 * post-update thread takes them out for an extra attribute-based Instantiate.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Data.Workflow;

namespace CMS.Business.Workflow.AutoStart
{
	public class AutoStartClientHook  : AAutoStartHook, IAutoStartCrudHook
	{
		/// <summary>
		/// Each class has its own static, so this dictionary is separate from the one in the case
		/// hook.
		/// </summary>
		private static ConcurrentDictionary<int, List<string>> DIRTY_ATTRIBUTES = new ConcurrentDictionary<int, List<string>>();

		private IDataDrivenModel model = null;
		/// <summary>
		/// Loads the "client" model from DDMdlCache on the first get while the field is null; the
		/// hooks in this class use ddInfo.Model instead.
		/// </summary>
		public IDataDrivenModel Model
		{
			get {
				if (model == null)
				{
					model = DDMdlCache.Instance.GetModel("client");
				}
				return model;
			}
			set {
				model = value;
			}
		}

		public bool PreCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			return true;
		}

		public bool PostCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			// The count is looked up by KnownDataDrivenEntities.CLIENT, while the thread finds the
			// definitions by the record's model name.
			if (AutoStartPersistence.Instance.FindCount(KnownDataDrivenEntities.CLIENT, AutoStartAction.AfterCreate) == 0)
			{
				return true;
			}
			// The arguments go as [ddInfo, userInfo] in that order, and the caller returns true
			// without waiting.
			new Thread(_PostCreateHook).Start(new object[2] { ddInfo, userInfo });
			return true;
		}

		private void _PostCreateHook(object data)
		{
			// The catch keeps a failure on this background thread from ending the process; the
			// failure is only logged.
			try
			{
				object[] array = data as object[];
				IDataDrivenInfo ddInfo = array[0] as IDataDrivenInfo;
				IUserInfo userInfo = array[1] as IUserInfo;
				// The TryParse success flag is ignored, so the descriptor is built whether or not
				// the model ID parsed as a Guid.
				Guid.TryParse(ddInfo.Model.ID, out var result);
				ClientInfoDescriptor descriptor = new ClientInfoDescriptor(ddInfo as IClientInfo, result);
				Instantiate(ddInfo, descriptor, userInfo, AutoStartPersistence.Instance.Find(ddInfo.Model.ModelName, AutoStartAction.AfterCreate));
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		public bool PreUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			// For example, editing Name and Phone stores [Name, Phone] under the record ID; with
			// nothing dirty, no entry is written.
			List<string> dirtyAttributes = new List<string>();
			foreach (IDataDrivenAttribute attribute in ddInfo.Attributes)
			{
				if (attribute.IsDirty)
				{
					dirtyAttributes.Add(attribute.Model.Name);
				}
			}
			if (dirtyAttributes.Count != 0)
			{
				DIRTY_ATTRIBUTES[ddInfo.ID] = dirtyAttributes;
			}
			return true;
		}

		public bool PostUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			if (AutoStartPersistence.Instance.FindCount(KnownDataDrivenEntities.CLIENT, AutoStartAction.AfterUpdate) == 0)
			{
				return true;
			}
			new Thread(_PostUpdateHook).Start(new object[2] { ddInfo, userInfo });
			return true;
		}

		private void _PostUpdateHook(object data)
		{
			try
			{
				object[] array = data as object[];
				IDataDrivenInfo ddInfo = array[0] as IDataDrivenInfo;
				IUserInfo userInfo = array[1] as IUserInfo;
				Guid.TryParse(ddInfo.Model.ID, out var result);
				ClientInfoDescriptor descriptor = new ClientInfoDescriptor(ddInfo as IClientInfo, result);
				Instantiate(ddInfo, descriptor, userInfo, AutoStartPersistence.Instance.Find(ddInfo.Model.ModelName, AutoStartAction.AfterUpdate));
				List<string> value = null;
				// TryRemove reads and deletes in one step, so a dirty list is used by one update
				// thread only, after the general AfterUpdate definitions have been started.
				if (DIRTY_ATTRIBUTES.TryRemove(ddInfo.ID, out value) && value != null)
				{
					Instantiate(value, ddInfo, descriptor, userInfo, AutoStartAction.AfterUpdate, string.Empty);
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		public bool PreDeleteHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			return true;
		}

		public bool PostDeleteHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			return true;
		}

		public bool PreArchiveHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			return true;
		}

		public bool PostArchiveHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			if (AutoStartPersistence.Instance.FindCount(KnownDataDrivenEntities.CLIENT, AutoStartAction.AfterArchive) == 0)
			{
				return true;
			}
			new Thread(_PostArchiveHook).Start(new object[2] { ddInfo, userInfo });
			return true;
		}

		private void _PostArchiveHook(object data)
		{
			try
			{
				object[] array = data as object[];
				IDataDrivenInfo ddInfo = array[0] as IDataDrivenInfo;
				IUserInfo userInfo = array[1] as IUserInfo;
				Guid.TryParse(ddInfo.Model.ID, out var result);
				// Archive and reactivate build the descriptor inline the same way, with the
				// definitions for their own action.
				Instantiate(ddInfo, new ClientInfoDescriptor(ddInfo as IClientInfo, result), userInfo, AutoStartPersistence.Instance.Find(ddInfo.Model.ModelName, AutoStartAction.AfterArchive));
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		public bool PreReactivateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			return true;
		}

		public bool PostReactivateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			if (AutoStartPersistence.Instance.FindCount(KnownDataDrivenEntities.CLIENT, AutoStartAction.AfterReactivate) == 0)
			{
				return true;
			}
			new Thread(_PostReactivateHook).Start(new object[2] { ddInfo, userInfo });
			return true;
		}

		private void _PostReactivateHook(object data)
		{
			try
			{
				object[] array = data as object[];
				IDataDrivenInfo ddInfo = array[0] as IDataDrivenInfo;
				IUserInfo userInfo = array[1] as IUserInfo;
				Guid.TryParse(ddInfo.Model.ID, out var result);
				Instantiate(ddInfo, new ClientInfoDescriptor(ddInfo as IClientInfo, result), userInfo, AutoStartPersistence.Instance.Find(ddInfo.Model.ModelName, AutoStartAction.AfterReactivate));
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}
	}
}
