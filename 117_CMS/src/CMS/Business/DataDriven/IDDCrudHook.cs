using System.Collections.Generic;
using CMS.Business.User;

namespace CMS.Business.DataDriven
{
  /// <summary>
  /// Hook called before and after the create, update, delete, archive and reactivate actions of an entity
  /// </summary>
  public interface IDDCrudHook : IDDHook
  {
    /// <summary>
    /// Each Pre hook returns a bool, so an implementation can report whether the action should go
    /// ahead. Each Post hook runs after the action on the same info and user.
    /// </summary>
    bool PreCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo);
    bool PostCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo);
    bool PreUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo);
    bool PostUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo);
    bool PreDeleteHook(IDataDrivenInfo ddInfo, IUserInfo userInfo);
    bool PostDeleteHook(IDataDrivenInfo ddInfo, IUserInfo userInfo);
    bool PreArchiveHook(IDataDrivenInfo ddInfo, IUserInfo userInfo);
    bool PostArchiveHook(IDataDrivenInfo ddInfo, IUserInfo userInfo);
    bool PreReactivateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo);
    bool PostReactivateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo);
  }

  /// <summary>
  /// Extends the crud hook with the merge action
  /// </summary>
  public interface IDDCrudHookEx : IDDCrudHook, IDDHook
  {
    /// <summary>
    /// Receives both the surviving info and the infos merged into it.
    /// </summary>
    bool PreMergeHook(IDataDrivenInfo info, List<IDataDrivenInfo> merged, IUserInfo userInfo);
    bool PostMergeHook(IDataDrivenInfo info, List<IDataDrivenInfo> merged, IUserInfo userInfo);
  }
}
