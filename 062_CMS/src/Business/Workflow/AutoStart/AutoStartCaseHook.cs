/*
 * Runs workflow auto-start definitions for case records after create, update, archive and
 * reactivate. Each post hook first forwards the event to AutoStartGenericCaseHook. Then, only if
 * definitions exist for the model name and action, it hands the record and user to a new thread
 * and returns at once. Pre-create and pre-update store the names of dirty attributes per record ID
 * in a static dictionary, which the post-update thread consumes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Data.Workflow;

namespace CMS.Business.Workflow.AutoStart
{
	public class AutoStartCaseHook  : AAutoStartHook, IAutoStartCrudHook
	{
		/// <summary>
		/// Static, so all instances and worker threads share it; an entry lives from a pre hook
		/// until the post-update thread for that ID removes it.
		/// </summary>
		private static ConcurrentDictionary<int, List<string>> DIRTY_ATTRIBUTES = new ConcurrentDictionary<int, List<string>>();

		private IDataDrivenModel model = null;
		/// <summary>
		/// The worker threads fill it from the first record they handle while it is still null.
		/// </summary>
		public IDataDrivenModel Model
		{
			get {
				return model;
			}
			set {
				model = value;
			}
		}

		/// <summary>
		/// For example, a new case with Status and Owner set stores [Status, Owner] under its ID;
		/// the method always returns true, so the create goes on.
		/// </summary>
		public bool PreCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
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
				// A create that changes no attribute stores nothing. Nothing on the create path
				// removes this entry; the next pre-update of the same ID replaces or removes it.
				DIRTY_ATTRIBUTES[ddInfo.ID] = dirtyAttributes;
			}
			return true;
		}

		public bool PostCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			AutoStartGenericCaseHook.Instance.PostCreateHook(ddInfo, userInfo);
			// With no AfterCreate definition for this model name, no thread is started.
			if (AutoStartPersistence.Instance.FindCount(ddInfo.Model.ModelName, AutoStartAction.AfterCreate) == 0)
			{
				return true;
			}
			// The array order [ddInfo, userInfo] is the order the thread unpacks, and the caller
			// gets true without waiting for the thread.
			new Thread(_PostCreateHook).Start(new object[2] { ddInfo, userInfo });
			return true;
		}

		private void _PostCreateHook(object data)
		{
			// An unhandled exception on a plain Thread would end the process, so failures here are
			// only logged.
			try
			{
				object[] array = data as object[];
				IDataDrivenInfo ddInfo = array[0] as IDataDrivenInfo;
				IUserInfo userInfo = array[1] as IUserInfo;
				// A record that is not IDataDrivenCaseInfo reaches the descriptor as null through
				// the as cast.
				CaseInfoDescriptor descriptor = new CaseInfoDescriptor(ddInfo as IDataDrivenCaseInfo);
				if (Model == null)
				{
					Model = ddInfo.Model;
				}
				Instantiate(ddInfo, descriptor, userInfo, AutoStartPersistence.Instance.Find(ddInfo.Model.ModelName, AutoStartAction.AfterCreate));
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// An update with no dirty attribute removes any list left for this ID, so the post-update
		/// thread cannot reuse names from an earlier save.
		/// </summary>
		public bool PreUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			AutoStartGenericCaseHook.Instance.PreUpdateHook(ddInfo, userInfo);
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
			else
			{
				DIRTY_ATTRIBUTES.TryRemove(ddInfo.ID, out _);
			}
			return true;
		}

		public bool PostUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			AutoStartGenericCaseHook.Instance.PostUpdateHook(ddInfo, userInfo);
			// When this returns early, the stored dirty list stays until the next pre-update of
			// the same ID.
			if (AutoStartPersistence.Instance.FindCount(ddInfo.Model.ModelName, AutoStartAction.AfterUpdate) == 0)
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
				CaseInfoDescriptor descriptor = new CaseInfoDescriptor(ddInfo as IDataDrivenCaseInfo);
				if (Model == null)
				{
					Model = ddInfo.Model;
				}
				Instantiate(ddInfo, descriptor, userInfo, AutoStartPersistence.Instance.Find(ddInfo.Model.ModelName, AutoStartAction.AfterUpdate));
				List<string> value = null;
				// TryRemove reads and deletes in one step, so each dirty list drives at most one
				// attribute-based Instantiate, which runs after the general AfterUpdate
				// definitions.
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

		/// <summary>
		/// Delete has no auto-start action here; both delete hooks just let the operation proceed.
		/// </summary>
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
			AutoStartGenericCaseHook.Instance.PostArchiveHook(ddInfo, userInfo);
			if (AutoStartPersistence.Instance.FindCount(ddInfo.Model.ModelName, AutoStartAction.AfterArchive) == 0)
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
				CaseInfoDescriptor descriptor = new CaseInfoDescriptor(ddInfo as IDataDrivenCaseInfo);
				if (Model == null)
				{
					Model = ddInfo.Model;
				}
				Instantiate(ddInfo, descriptor, userInfo, AutoStartPersistence.Instance.Find(ddInfo.Model.ModelName, AutoStartAction.AfterArchive));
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
			AutoStartGenericCaseHook.Instance.PostReactivateHook(ddInfo, userInfo);
			if (AutoStartPersistence.Instance.FindCount(ddInfo.Model.ModelName, AutoStartAction.AfterReactivate) == 0)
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
				CaseInfoDescriptor descriptor = new CaseInfoDescriptor(ddInfo as IDataDrivenCaseInfo);
				if (Model == null)
				{
					Model = ddInfo.Model;
				}
				// Reactivation reads its definitions from AutoStartUtil.Instance.Session, while
				// PostReactivateHook counts them through AutoStartPersistence.
				Instantiate(ddInfo, descriptor, userInfo, AutoStartUtil.Instance.Session.Get(ddInfo.Model.ModelName, AutoStartAction.AfterReactivate));
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}
	}
}
