/*
 * Runs the hook classes configured on a data-driven model at points of a record's lifecycle:
 * create, update, delete, archive, reactivate, merge and convert. Each Run method walks the
 * model's HookClasses in order. It builds a key from the model ID, hook class name and requested
 * hook interface, creates the hook through GetClass the first time that key is seen, and keeps it
 * in one static cache. Later calls, on any thread, reuse that instance. The first hook that
 * returns false stops the chain, and the method returns false. Exceptions are logged and rethrown.
 * The method returns true when every applicable hook returns true or none apply.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;

namespace CMS.Ui.DataDriven.Hooks
{
  public static class DDHooksHelper
  {
    /// <summary>
    /// Contains a list of instantiated CRUD hooks (of varying hook hierarchies)
    /// </summary>
    static private ConcurrentDictionary<string, IDDCrudHook> hookCache = new ConcurrentDictionary<string, IDDCrudHook>(StringComparer.OrdinalIgnoreCase);


    #region preCreate
    /// <summary>
    /// The hookInterface argument chooses GUI or server hooks. Returning false lets a hook stop the
    /// create. For example, with hooks A, B and C, if B returns false then C never runs and the
    /// result is false.
    /// </summary>
    public static bool RunPreCreateHooks(IDataDrivenInfo ddInfo, IUserInfo userInfo, Type hookInterface)
    {
      foreach (IClassInitialiser hook in ddInfo.Model.HookClasses)
      {
        if (hook == null)
        {
          continue;
        }
        // The key includes the hook kind, so GUI and server lookups for a model and class are
        // cached separately.
        string key = string.Format("{0}:{1}:{2}", ddInfo.ModelId, hook.ClassName, hookInterface.FullName);

        //Gui or Server hook invoke rules...
        if (hookInterface.FullName == typeof(IDDGuiCrudHook).FullName)
        {
          // Check and store are separate steps, so two threads seeing a new key at the same time
          // can each call GetClass, and the value stored last is the one kept.
          if (!hookCache.ContainsKey(key))
          {
            // The as cast yields null when the created class does not implement IDDGuiCrudHook,
            // and that null is cached.
            hookCache[key] = hook.GetClass() as IDDGuiCrudHook;
          }
        }
        else
        {
          // Any hookInterface other than exactly IDDGuiCrudHook, compared by full name, takes this
          // server branch.
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDServerCrudHook;
          }
        }

        // A cached null means the class does not fit the requested kind, so it is skipped.
        IDDCrudHook activeHook = hookCache[key];

        if (activeHook == null) continue;

        try
        {
          bool ret = activeHook.PreCreateHook(ddInfo, userInfo);
          if (!ret)
          {
            return false;
          }
        }
        catch (Exception x)
        {
          // The bare throw keeps the original stack trace. The remaining hooks do not run.
          CMSLogger.Logger.Error(x);
          throw;
        }
      }
      return true;
    }
    #endregion

    #region post create

    /// <summary>
    /// Runs after a create, with the same lookup, caching and stop-on-false rules as the pre-create
    /// method. Nothing in this method undoes the create when a hook returns false.
    /// </summary>
    public static bool RunPostCreateHooks(IDataDrivenInfo ddInfo, IUserInfo userInfo, Type hookInterface)
    {
      foreach (IClassInitialiser hook in ddInfo.Model.HookClasses)
      {
        if (hook == null)
        {
          continue;
        }
        string key = string.Format("{0}:{1}:{2}", ddInfo.ModelId, hook.ClassName, hookInterface.FullName);

        //Gui or Server hook invoke rules...
        if (hookInterface.FullName == typeof(IDDGuiCrudHook).FullName)
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDGuiCrudHook;
          }
        }
        else
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDServerCrudHook;
          }
        }

        IDDCrudHook activeHook = hookCache[key];
        if (activeHook == null) continue;

        try
        {
          bool ret = activeHook.PostCreateHook(ddInfo, userInfo);
          if (!ret)
          {
            return false;
          }
        }
        catch (Exception x)
        {
          CMSLogger.Logger.Error(x);
          throw;
        }
      }
      return true;
    }

    #endregion

    #region post archive hook
    /// <summary>
    /// Runs after an archive. A false result stops the remaining hooks and is returned to the
    /// caller.
    /// </summary>
    public static bool RunPostArchiveHooks(IDataDrivenInfo ddInfo, IUserInfo userInfo, Type hookInterface)
    {
      foreach (IClassInitialiser hook in ddInfo.Model.HookClasses)
      {
        if (hook == null)
        {
          continue;
        }
        string key = string.Format("{0}:{1}:{2}", ddInfo.ModelId, hook.ClassName, hookInterface.FullName);

        //Gui or Server hook invoke rules...
        if (hookInterface.FullName == typeof(IDDGuiCrudHook).FullName)
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDGuiCrudHook;
          }
        }
        else
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDServerCrudHook;
          }
        }

        IDDCrudHook activeHook = hookCache[key];
        if (activeHook == null) continue;

        try
        {
          bool ret = activeHook.PostArchiveHook(ddInfo, userInfo);
          if (!ret)
          {
            return false;
          }
        }
        catch (Exception x)
        {
          CMSLogger.Logger.Error(x);
          throw;
        }
      }
      return true;
    }
    #endregion

    #region preArchive hook

    /// <summary>
    /// Runs before an archive. A hook returning false makes the method return false straight away,
    /// before any later hooks run.
    /// </summary>
    public static bool RunPreArchiveHooks(IDataDrivenInfo ddInfo, IUserInfo userInfo, Type hookInterface)
    {
      foreach (IClassInitialiser hook in ddInfo.Model.HookClasses)
      {
        if (hook == null)
        {
          continue;
        }
        string key = string.Format("{0}:{1}:{2}", ddInfo.ModelId, hook.ClassName, hookInterface.FullName);

        //Gui or Server hook invoke rules...
        if (hookInterface.FullName == typeof(IDDGuiCrudHook).FullName)
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDGuiCrudHook;
          }
        }
        else
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDServerCrudHook;
          }
        }

        IDDCrudHook activeHook = hookCache[key];

        if (activeHook == null) continue;

        try
        {
          bool ret = activeHook.PreArchiveHook(ddInfo, userInfo);
          if (!ret)
          {
            return false;
          }
        }
        catch (Exception x)
        {
          CMSLogger.Logger.Error(x);
          throw;
        }
      }
      return true;
    }
    #endregion

    #region convert

    /// <summary>
    /// Takes a case descriptor rather than a data-driven record. The model is therefore looked up
    /// in DDMdlCache by the descriptor's ModelId.
    /// </summary>
    public static bool RunPostConvertHooks(ICaseInfoDescriptor caseDes, IUserInfo userInfo, Type hookInterface)
    {
      IDataDrivenModel ddm = DDMdlCache.Instance.GetModel(caseDes.ModelId);

      foreach (IClassInitialiser hook in ddm.HookClasses)
      {
        if (hook == null)
        {
          continue;
        }
        // The key uses the model's ID, so the convert hook shares its cached instance with the
        // other lifecycle methods for the same model and class.
        string key = string.Format("{0}:{1}:{2}", ddm.ID, hook.ClassName, hookInterface.FullName);

        //Gui or Server hook invoke rules...
        if (hookInterface.FullName == typeof(IDDGuiCrudHook).FullName)
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDGuiCrudHook;
          }
        }
        else
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDServerCrudHook;
          }
        }

        // A hook also has to implement IDDMatterCrudHook to take part. Cached hooks without that
        // interface are skipped here but kept for other lifecycle methods.
        IDDMatterCrudHook activeHook = hookCache[key] as IDDMatterCrudHook;

        if (activeHook == null) continue;

        try
        {
          bool ret = activeHook.PostConvertHook(caseDes, userInfo);
          if (!ret)
          {
            return false;
          }
        }
        catch (Exception x)
        {
          CMSLogger.Logger.Error(x);
          throw;
        }
      }
      return true;
    }

    #endregion

    #region reactivate
    /// <summary>
    /// Runs after a record is reactivated, following the same cache and stop-on-false rules.
    /// </summary>
    public static bool RunPostReactivateHooks(IDataDrivenInfo ddInfo, IUserInfo userInfo, Type hookInterface)
    {

      foreach (IClassInitialiser hook in ddInfo.Model.HookClasses)
      {
        if (hook == null)
        {
          continue;
        }
        string key = string.Format("{0}:{1}:{2}", ddInfo.ModelId, hook.ClassName, hookInterface.FullName);

        //Gui or Server hook invoke rules...
        if (hookInterface.FullName == typeof(IDDGuiCrudHook).FullName)
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDGuiCrudHook;
          }
        }
        else
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDServerCrudHook;
          }
        }

        IDDCrudHook activeHook = hookCache[key];

        if (activeHook == null) continue;

        try
        {
          bool ret = activeHook.PostReactivateHook(ddInfo, userInfo);
          if (!ret)
          {
            return false;
          }
        }
        catch (Exception x)
        {
          CMSLogger.Logger.Error(x);
          throw;
        }
      }
      return true;

    }

    /// <summary>
    /// Runs before a reactivation. Any hook returning false vetoes it.
    /// </summary>
    public static bool RunPreReactivateHooks(IDataDrivenInfo ddInfo, IUserInfo userInfo, Type hookInterface)
    {
      foreach (IClassInitialiser hook in ddInfo.Model.HookClasses)
      {
        if (hook == null) continue;

        string key = string.Format("{0}:{1}:{2}", ddInfo.ModelId, hook.ClassName, hookInterface.FullName);

        //Gui or Server hook invoke rules...
        if (hookInterface.FullName == typeof(IDDGuiCrudHook).FullName)
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDGuiCrudHook;
          }
        }
        else
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDServerCrudHook;
          }
        }

        IDDCrudHook activeHook = hookCache[key];

        if (activeHook == null) continue;


        try
        {
          bool ret = activeHook.PreReactivateHook(ddInfo, userInfo);
          if (!ret)

          {
            return false;
          }
        }
        catch (Exception x)
        {
          CMSLogger.Logger.Error(x);
          throw;
        }
      }
      return true;
    }
    #endregion

    #region pre and post update
    /// <summary>
    /// Runs before an update. The first hook that returns false stops the chain.
    /// </summary>
    public static bool RunPreUpdateHooks(IDataDrivenInfo ddInfo, IUserInfo userInfo, Type hookInterface)
    {
      foreach (IClassInitialiser hook in ddInfo.Model.HookClasses)
      {
        if (hook == null)
        {
          continue;
        }
        string key = string.Format("{0}:{1}:{2}", ddInfo.ModelId, hook.ClassName, hookInterface.FullName);

        //Gui or Server hook invoke rules...
        if (hookInterface.FullName == typeof(IDDGuiCrudHook).FullName)
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDGuiCrudHook;
          }
        }
        else
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDServerCrudHook;
          }
        }

        IDDCrudHook activeHook = hookCache[key];

        if (activeHook == null) continue;

        try
        {
          bool ret = activeHook.PreUpdateHook(ddInfo, userInfo);
          if (!ret)
          {
            return false;
          }
        }
        catch (Exception x)
        {
          CMSLogger.Logger.Error(x);
          throw;
        }
      }
      return true;
    }

    /// <summary>
    /// Runs after an update. A hook that throws is logged and its exception goes to the caller.
    /// </summary>
    public static bool RunPostUpdateHooks(IDataDrivenInfo ddInfo, IUserInfo userInfo, Type hookInterface)
    {

      foreach (IClassInitialiser hook in ddInfo.Model.HookClasses)
      {
        if (hook == null)
        {
          continue;
        }
        string key = string.Format("{0}:{1}:{2}", ddInfo.ModelId, hook.ClassName, hookInterface.FullName);

        //Gui or Server hook invoke rules...
        if (hookInterface.FullName == typeof(IDDGuiCrudHook).FullName)
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDGuiCrudHook;
          }
        }
        else
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDServerCrudHook;
          }
        }

        IDDCrudHook activeHook = hookCache[key];
        if (activeHook == null) continue;

        try
        {
          bool ret = activeHook.PostUpdateHook(ddInfo, userInfo);
          if (!ret)
          {
            return false;
          }
        }
        catch (Exception x)
        {
          CMSLogger.Logger.Error(x);
          throw;
        }
      }
      return true;
    }
    #endregion

    #region pre and post delete
    /// <summary>
    /// Runs before a delete. The first false return stops the remaining hooks.
    /// </summary>
    public static bool RunPreDeleteHooks(IDataDrivenInfo ddInfo, IUserInfo userInfo, Type hookInterface)
    {

      foreach (IClassInitialiser hook in ddInfo.Model.HookClasses)
      {
        if (hook == null) continue;
        string key = string.Format("{0}:{1}:{2}", ddInfo.ModelId, hook.ClassName, hookInterface.FullName);

        //Gui or Server hook invoke rules...
        if (hookInterface.FullName == typeof(IDDGuiCrudHook).FullName)
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDGuiCrudHook;
          }
        }
        else
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDServerCrudHook;
          }
        }

        IDDCrudHook activeHook = hookCache[key];

        if (activeHook == null) continue;

        try
        {
          bool ret = activeHook.PreDeleteHook(ddInfo, userInfo);
          if (!ret)
          {
            return false;
          }
        }
        catch (Exception x)
        {
          CMSLogger.Logger.Error(x);
          throw;
        }
      }
      return true;
    }

    /// <summary>
    /// Runs after a delete, with the same rules as the other post hooks.
    /// </summary>
    public static bool RunPostDeleteHooks(IDataDrivenInfo ddInfo, IUserInfo userInfo, Type hookInterface)
    {
      foreach (IClassInitialiser hook in ddInfo.Model.HookClasses)
      {
        if (hook == null) continue;
        string key = string.Format("{0}:{1}:{2}", ddInfo.ModelId, hook.ClassName, hookInterface.FullName);

        //Gui or Server hook invoke rules...
        if (hookInterface.FullName == typeof(IDDGuiCrudHook).FullName)
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDGuiCrudHook;
          }
        }
        else
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDServerCrudHook;
          }
        }

        IDDCrudHook activeHook = hookCache[key];

        if (activeHook == null) continue;

        try
        {
          bool ret = activeHook.PostDeleteHook(ddInfo, userInfo);
          if (!ret)
          {
            return false;
          }
        }
        catch (Exception x)
        {
          CMSLogger.Logger.Error(x);
          throw;
        }
      }
      return true;
    }
    #endregion

    #region pre and post merge

    /// <summary>
    /// Hooks come only from the model of info. The infos list is passed through to each hook
    /// unchanged.
    /// </summary>
    public static bool RunPreMergeHooks(IDataDrivenInfo info, List<IDataDrivenInfo> infos, IUserInfo userInfo, Type hookInterface)
    {
      foreach (IClassInitialiser hook in info.Model.HookClasses)
      {
        if (hook == null) continue;
        string key = string.Format("{0}:{1}:{2}", info.ModelId, hook.ClassName, hookInterface.FullName);

        //Gui or Server hook invoke rules...
        if (hookInterface.FullName == typeof(IDDGuiCrudHook).FullName)
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDGuiCrudHook;
          }
        }
        else
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDServerCrudHook;
          }
        }

        // Only hooks that also implement IDDCrudHookEx have merge methods, so other cached hooks
        // are skipped here.
        IDDCrudHookEx activeHook = hookCache[key] as IDDCrudHookEx;

        if (activeHook == null) continue;

        try
        {
          bool ret = activeHook.PreMergeHook(info, infos, userInfo);
          if (!ret)
          {
            return false;
          }
        }
        catch (Exception x)
        {
          CMSLogger.Logger.Error(x);
          throw;
        }
      }
      return true;
    }

    /// <summary>
    /// Runs after a merge, with the same lookup, interface check and stop-on-false rules as
    /// RunPreMergeHooks.
    /// </summary>
    public static bool RunPostMergeHooks(IDataDrivenInfo info, List<IDataDrivenInfo> infos, IUserInfo userInfo, Type hookInterface)
    {
      foreach (IClassInitialiser hook in info.Model.HookClasses)
      {
        if (hook == null) continue;
        string key = string.Format("{0}:{1}:{2}", info.ModelId, hook.ClassName, hookInterface.FullName);

        //Gui or Server hook invoke rules...
        if (hookInterface.FullName == typeof(IDDGuiCrudHook).FullName)
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDGuiCrudHook;
          }
        }
        else
        {
          if (!hookCache.ContainsKey(key))
          {
            hookCache[key] = hook.GetClass() as IDDServerCrudHook;
          }
        }

        IDDCrudHookEx activeHook = hookCache[key] as IDDCrudHookEx;

        if (activeHook == null) continue;

        try
        {
          bool ret = activeHook.PostMergeHook(info, infos, userInfo);
          if (!ret)
          {
            return false;
          }
        }
        catch (Exception x)
        {
          CMSLogger.Logger.Error(x);
          throw;
        }
      }
      return true;
    }
   
    #endregion

    /// <summary>
    /// Type.GetType resolves a name that is not assembly-qualified only within the calling assembly
    /// or mscorlib. The method returns null when the name does not resolve, when the type is not an
    /// IDDGuiCrudHook, or when creating it throws, because that exception is swallowed.
    /// </summary>
    private static IDDGuiCrudHook GetGuiHook(string hookClass)
    {
      try
      {
        Type type = Type.GetType(hookClass);

        if (type == null)
        {
          CMSLogger.Logger.Debug("Unable to resolve IDDHook from - " + hookClass);
          return null;
        }

        return Activator.CreateInstance(type) as IDDGuiCrudHook;
      }
      catch (Exception)
      {
        return null;
      }
    }
  }

}
