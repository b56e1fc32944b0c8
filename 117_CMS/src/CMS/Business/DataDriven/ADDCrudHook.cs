using CMS.Business.Util;
using CMS.Business.User;

namespace CMS.Business.DataDriven
{
	/// <summary>
	/// Default CRUD and lifecycle hooks that only log and allow the operation; subclasses override
	/// the ones they need.
	/// </summary>
	public class ADDCrudHook : IDDCrudHook, IDDHook
	{
		/// <summary>
		/// By default, just return true;
		/// </summary>
		/// <param name="ddInfo"></param>
		/// <param name="userInfo"></param>
		/// <returns></returns>
		public virtual bool PreCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			CMSLogger.Logger.Debug("Processing PreCreateHook...");
			return true;
		}

		/// <summary>
		/// By default, just return true;
		/// </summary>
		/// <param name="ddInfo"></param>
		/// <param name="userInfo"></param>
		/// <returns></returns>
		public virtual bool PostCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			CMSLogger.Logger.Debug("Processing PostCreateHook...");
			return true;
		}

		/// <summary>
		/// By default, just return true;
		/// </summary>
		/// <param name="ddInfo"></param>
		/// <param name="userInfo"></param>
		/// <returns></returns>
		public virtual bool PreUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			CMSLogger.Logger.Debug("Processing PreUpdateHook...");
			return true;
		}

		/// <summary>
		/// By default, just return true;
		/// </summary>
		/// <param name="ddInfo"></param>
		/// <param name="userInfo"></param>
		/// <returns></returns>
		public virtual bool PostUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			CMSLogger.Logger.Debug("Processing PostUpdateHook...");
			return true;
		}

		/// <summary>
		/// By default, just return true;
		/// </summary>
		/// <param name="ddInfo"></param>
		/// <param name="userInfo"></param>
		/// <returns></returns>
		public virtual bool PreDeleteHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			CMSLogger.Logger.Debug("Processing PreDeleteHook...");
			return true;
		}

		/// <summary>
		/// By default, just return true;
		/// </summary>
		/// <param name="ddInfo"></param>
		/// <param name="userInfo"></param>
		/// <returns></returns>
		public virtual bool PostDeleteHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			CMSLogger.Logger.Debug("Processing PostDeleteHook...");
			return true;
		}

		/// <summary>
		/// By default, just return true;
		/// </summary>
		/// <param name="ddInfo"></param>
		/// <param name="userInfo"></param>
		/// <returns></returns>
		public virtual bool PreArchiveHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			CMSLogger.Logger.Debug("Processing PreArchiveHook...");
			return true;
		}

		/// <summary>
		/// By default, just return true;
		/// </summary>
		/// <param name="ddInfo"></param>
		/// <param name="userInfo"></param>
		/// <returns></returns>
		public virtual bool PostArchiveHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			CMSLogger.Logger.Debug("Processing PostArchiveHook...");
			return true;
		}

		/// <summary>
		/// By default, just return true;
		/// </summary>
		/// <param name="ddInfo"></param>
		/// <param name="userInfo"></param>
		/// <returns></returns>
		public virtual bool PreReactivateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			CMSLogger.Logger.Info("Processing PreReactivateHook...");
			return true;
		}

		/// <summary>
		/// By default, just return true;
		/// </summary>
		/// <param name="ddInfo"></param>
		/// <param name="userInfo"></param>
		/// <returns></returns>
		public virtual bool PostReactivateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
		{
			CMSLogger.Logger.Info("Processing PostReactivateHook...");
			return true;
		}
	}
}
