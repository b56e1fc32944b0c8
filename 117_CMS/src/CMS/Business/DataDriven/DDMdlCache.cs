/*
 * Keeps an in-memory index of data-driven models, fed by ModelLoaderFactory's loader. Models are
 * indexed by ID, by model name, by model name to SQL name, and for case models by a
 * "Category:Instance" key. Reset rebuilds all four dictionaries from the loader and applies any
 * user-defined obsolete overrides. AddOrUpdateModel and RemoveModel copy the current dictionaries
 * under a lock, edit the copies, swap the references in, then raise ModelCacheChanged. The
 * built-in handler for that event stamps CacheResetTime and passes the model to the loader's
 * Update. Readers take whatever dictionary reference is current, without locking. The singleton is
 * built eagerly, but the first Reset waits for the first read of Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CMS.Business.Util;
using CMS.Cache;
using CMS.Business.DataDriven.Case;

namespace CMS.Business.DataDriven
{
  public class DDMdlCache : ICacheManagement
  {
    public delegate void NewModelHandler(IDataDrivenModel model);
    /// <summary>
    /// Subscribers receive the model just added, updated or removed. The constructor subscribes
    /// NewModelCacheChanged before any other handler can attach.
    /// </summary>
    [field: NonSerialized]
    public event NewModelHandler ModelCacheChanged;
    /// <summary>
    /// UTC time of the last Reset or the last change notification.
    /// </summary>
    public DateTime CacheResetTime;

    #region Singleton

    /// <summary>
    /// Serves two purposes: it guards the first Reset in Instance, and it serializes the
    /// copy-and-swap in AddOrUpdateModel and RemoveModel so two writers cannot overwrite each
    /// other's copies.
    /// </summary>
    private static object lockonme = new object();
    /// <summary>
    /// Created during type initialization. The constructor only registers and subscribes; no models
    /// are loaded until Instance is first read.
    /// </summary>
    private static DDMdlCache instance = new DDMdlCache();
    public static DDMdlCache Instance
    {
      get
      {
        // Double-checked so that only the first reader pays for the lock. Reset logs its own
        // exceptions, so a failed first load still sets initialised and is not retried here.
        if (!initialised)
        {
          lock (lockonme)
          {
            if (!initialised)
            {
              // only do this once
              instance.Reset();
            }
            initialised = true;
          }
        }
        return instance;
      }
    }
    private static bool initialised = false;

    #endregion

    #region Private Fields

    /// <summary>
    /// Primary index, keyed by model ID and ignoring case. The by-ID lookups and every scan below
    /// read from this one.
    /// </summary>
    private Dictionary<string, IDataDrivenModel> ddModelIdDict = new Dictionary<string, IDataDrivenModel>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Reset only adds models whose name differs from their ID, because GetModel tries IDs first.
    /// AddOrUpdateModel adds every name.
    /// </summary>
    private Dictionary<string, IDataDrivenModel> ddModelNameDict = new Dictionary<string, IDataDrivenModel>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Maps ModelName to SqlName and ignores case. It is read only by ModelOrSqlExists.
    /// </summary>
    private Dictionary<string, string> modelSqlDict = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Case models keyed as "Category:Instance". The same format string is used in Reset,
    /// AddOrUpdateModel, RemoveModel and GetModelByCategoryAndInstance.
    /// </summary>
    private Dictionary<string, IDataDrivenCaseModel> caseModelCategoryInstanceDict = new Dictionary<string, IDataDrivenCaseModel>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Obsolete overrides by model ID. It uses the default comparer, so unlike the other
    /// dictionaries it is case-sensitive. It is replaced whole by UpdateObsoletes.
    /// </summary>
    private Dictionary<string, bool> userDefinedObsoletes = new Dictionary<string, bool>();

    #endregion

    #region Construction-Destruction

    private DDMdlCache()
    {
      CacheManager.Instance.Add(this);
      ModelCacheChanged += new NewModelHandler(NewModelCacheChanged);
    }

    /// <summary>
    /// Runs on every ModelCacheChanged raise, removals included, so a removed model is also handed
    /// to the loader's Update.
    /// </summary>
    void NewModelCacheChanged(IDataDrivenModel model)
    {
      CacheResetTime = DateTime.UtcNow;
      ModelLoaderFactory.Instance.Loader.Update(model);
    }
    #endregion

    #region Public Functions

    /// <summary>
    /// Builds four fresh dictionaries and assigns them only at the end. Readers see either the old
    /// set or the new set. If anything throws, the error is logged and the previous dictionaries
    /// stay in place.
    /// </summary>
    public void Reset()
    {
      try
      {
        var idlist = new Dictionary<string, IDataDrivenModel>(StringComparer.OrdinalIgnoreCase);
        var namelist = new Dictionary<string, IDataDrivenModel>(StringComparer.OrdinalIgnoreCase);
        var sqllist = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var caseCategory = new Dictionary<string, IDataDrivenCaseModel>(StringComparer.OrdinalIgnoreCase);

        foreach (var model in ModelLoaderFactory.Instance.Loader.Get())
        {
          if (model == null)
          {
            continue;
          }

          // The override writes into the model object itself. For example, a model that loads with
          // Obsolete false, paired with an override of true for its ID, leaves Reset with Obsolete
          // true.
          var userObsolete = model.Obsolete;
          if (userDefinedObsoletes.ContainsKey(model.ID) && userDefinedObsoletes[model.ID] != userObsolete)
          {
            model.Obsolete = userDefinedObsoletes[model.ID];
          }
          idlist[model.ID] = model;
          // Models whose name equals their ID, ignoring case, are already found through the ID
          // index.
          if (String.Compare(model.ID, model.ModelName, true) != 0)
          {
            namelist[model.ModelName] = model;
          }

          if (model is IDataDrivenCaseModel)
          {
              var casemodel = model as IDataDrivenCaseModel;
              // For example, Category "A" and Instance "B" give the key "A:B". A later model with
              // the same key replaces the earlier one.
              caseCategory[string.Format("{0}:{1}", casemodel.Category, casemodel.Instance)] = casemodel;
          }

          // Add, not the indexer: a second model with the same ModelName (ignoring case) throws
          // here. That abandons the whole reload, so the old dictionaries are kept.
          sqllist.Add(model.ModelName, model.SqlName);
        }

        ddModelIdDict = idlist;
        ddModelNameDict = namelist;
        modelSqlDict = sqllist;
        caseModelCategoryInstanceDict = caseCategory;
        CacheResetTime = DateTime.UtcNow;

      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error(e);
      }
    }

    /// <summary>
    /// Unlike Reset, this always writes the name index. Copies are updated and then swapped in.
    /// </summary>
    public void AddOrUpdateModel(IDataDrivenModel model)
    {
      // Copies keep the case-insensitive comparer. userDefinedObsoletes is not applied on this
      // path.
      lock (lockonme)
      {
        var idlist = new Dictionary<string, IDataDrivenModel>(ddModelIdDict, StringComparer.OrdinalIgnoreCase);
        var namelist = new Dictionary<string, IDataDrivenModel>(ddModelNameDict, StringComparer.OrdinalIgnoreCase);
        var sqllist = new Dictionary<string, string>(modelSqlDict, StringComparer.OrdinalIgnoreCase);
        var caseCategory = new Dictionary<string, IDataDrivenCaseModel>(caseModelCategoryInstanceDict, StringComparer.OrdinalIgnoreCase);
        idlist[model.ID] = model;
        namelist[model.ModelName] = model;
        sqllist[model.ModelName] = model.SqlName;
        if(model is IDataDrivenCaseModel){
          var casemodel = model as IDataDrivenCaseModel;
          caseCategory[string.Format("{0}:{1}", casemodel.Category, casemodel.Instance)] = casemodel;
        }
        ddModelIdDict = idlist;
        ddModelNameDict = namelist;
        modelSqlDict = sqllist;
        caseModelCategoryInstanceDict = caseCategory;
      }

      // Raised outside the lock, so handlers may call back into the cache without holding it.
      if (ModelCacheChanged != null) //tell everyone the model has changed
      {
          ModelCacheChanged(model);
      }
    }

    /// <summary>
    /// Always returns true.
    /// </summary>
    public bool RemoveModel(IDataDrivenModel model, int userId)
    {
        lock (lockonme)
        {
            var idlist = new Dictionary<string, IDataDrivenModel>(ddModelIdDict, StringComparer.OrdinalIgnoreCase);
            var namelist = new Dictionary<string, IDataDrivenModel>(ddModelNameDict, StringComparer.OrdinalIgnoreCase);
            var sqllist = new Dictionary<string, string>(modelSqlDict, StringComparer.OrdinalIgnoreCase);
            var caseCategory = new Dictionary<string, IDataDrivenCaseModel>(caseModelCategoryInstanceDict, StringComparer.OrdinalIgnoreCase);

            // Keys come from the model's current ID, ModelName and Category:Instance. Keys that
            // are absent are simply skipped.
            if (idlist.ContainsKey(model.ID))
                idlist.Remove(model.ID);

            if (namelist.ContainsKey(model.ModelName))
                namelist.Remove(model.ModelName);

            if (sqllist.ContainsKey(model.ModelName))
                sqllist.Remove(model.ModelName);

            if (model is IDataDrivenCaseModel)
            {
                var casemodel = model as IDataDrivenCaseModel;
                if (caseCategory.ContainsKey(string.Format("{0}:{1}", casemodel.Category, casemodel.Instance)))
                    caseCategory.Remove(string.Format("{0}:{1}", casemodel.Category, casemodel.Instance));
            }

            ddModelIdDict = idlist;
            ddModelNameDict = namelist;
            modelSqlDict = sqllist;
            caseModelCategoryInstanceDict = caseCategory;
        }

        if (ModelCacheChanged != null) //tell everyone the model has changed
        {
            ModelCacheChanged(model);
        }

        return true;
    }

    /// <summary>
    /// A null model yields null. Exceptions from the model are logged and then rethrown.
    /// </summary>
    public IDataDrivenInfo MakePreviewInstance(IDataDrivenModel model)
    {
        if (model == null)
        {
            return null;
        }

        IDataDrivenInfo retVal = null;

        try
        {
            retVal = model.MakePreviewInstance();
        }
        catch (Exception ex)
        {
            CMSLogger.Logger.Error(ex);
            throw ex;
        }

        return retVal;
    }

    /// <summary>
    /// setDefaults is passed straight to the model. Null and exception handling match
    /// MakePreviewInstance.
    /// </summary>
    public IDataDrivenInfo MakeInstance(IDataDrivenModel model, bool setDefaults = false)
    {
      if (model == null)
      {
        return null;
      }

      IDataDrivenInfo retVal = null;

      try
      {
        retVal = model.MakeInstance(setDefaults);
      }
      catch (Exception ex)
      {
        CMSLogger.Logger.Error(ex);
        throw ex;
      }

      return retVal;
    }

    /// <summary>
    /// Resolution goes through GetModel, so an unknown ID is logged and yields null.
    /// </summary>
    public IDataDrivenInfo MakeInstance(string modelId, bool setDefaults = false)
    {
      return MakeInstance(GetModel(modelId), setDefaults);
    }

    /// <summary>
    /// Gets an entity model
    /// </summary>
    /// <param name="id">ID of model</param>
    /// <returns>IDataDrivenModel</returns>
    public IDataDrivenModel GetModel(string id)
    {
      // Lookup order is the ID index first. If that misses and the id equals
      // KnownDataDrivenEntities.CASE (ignoring case), the model stored under ID "Case" is used;
      // otherwise the name index is tried. A null id throws from ContainsKey.
      IDataDrivenModel retVal = null;
      if (!ddModelIdDict.ContainsKey(id))
      {
        if(String.Compare(id, KnownDataDrivenEntities.CASE, true) == 0 && ddModelIdDict.ContainsKey("Case")){
          retVal = ddModelIdDict["Case"];
        }else{
          retVal = !ddModelNameDict.ContainsKey(id) ? null : ddModelNameDict[id];          
        }
      }
      else
      {
        retVal = ddModelIdDict[id];
      }
      if (retVal == null)
      {
        CMSLogger.Logger.ErrorFormat("Could not find the Model {0}", id);
      }
      return retVal;
    }

    /// <summary>
    /// Returns the live ID dictionary. A later update swaps in a new dictionary, so the caller
    /// keeps holding the older snapshot.
    /// </summary>
    public Dictionary<string, IDataDrivenModel> GetAllModels()
    {
        return ddModelIdDict;
    }

    /// <summary>
    /// overload so that the call site dont have to cast a DDModel response from the 
    /// model factory each time which also avoids the dinamic_cast 
    /// </summary>
    public T GetModel<T>(string id)
    {
      IDataDrivenModel model = this.GetModel(id);
      // The double cast through object lets any T compile. A model of another type yields
      // default(T), and a missing model is still logged by GetModel.
      return model is T ? (T)(object)model : default(T);
    }

    public Dictionary<string, IDataDrivenModel> GetModels(Boolean includeObsolete = true)
    {
      return GetModels<IDataDrivenModel>(includeObsolete);
    }

    /// <summary>
    /// Returns a new dictionary keyed by model ID, holding the models of type T. Obsolete ones are
    /// left out only when includeObsolete is false.
    /// </summary>
    public Dictionary<String, T> GetModels<T>(bool includeObsolete = true)
    {
      Dictionary<String, T> returnModels = new Dictionary<String, T>(StringComparer.OrdinalIgnoreCase);
      foreach (String key in ddModelIdDict.Keys)
      {
        if (ddModelIdDict[key] is T && (includeObsolete || !ddModelIdDict[key].Obsolete))
        {
          returnModels[key] = (T)(object)ddModelIdDict[key];
        }
      }

      return returnModels;
    }

    public string GetCaseCategoryByModelID(string modelID)
    {
        // Exact ID lookup only, with no name fallback. An unknown ID gives null.
        return ddModelIdDict.ContainsKey(modelID) ? ddModelIdDict[modelID].Category : null;
    }

    public string GetCaseInstanceByModelID(string modelID)
    {
        return ddModelIdDict.ContainsKey(modelID) ? ddModelIdDict[modelID].Instance : null;

    }

    public IDataDrivenModel GetModelByRole(string role)
    {
      // Linear scan that returns the first match in dictionary order. A model without the role
      // attribute counts as an empty string, so an empty role matches the first such model.
      foreach (var key in ddModelIdDict.Keys)
      {
        if (String.Compare(ddModelIdDict[key].Attributes.GetString(OneToManyConstants.ROLE, String.Empty), role, true) == 0)
        {
          return ddModelIdDict[key];
        }
      }
      return null;
    }

    /// <summary>
    /// Unlike GetModel, neither this nor GetModelByName logs a miss or falls back to the other
    /// index.
    /// </summary>
    public IDataDrivenModel GetModelById(string name)
    {
      IDataDrivenModel model = null;
      return ddModelIdDict.TryGetValue(name, out model) ? model : null;
    }

    public IDataDrivenModel GetModelByName(string name)
    {
      IDataDrivenModel model = null;
      return ddModelNameDict.TryGetValue(name, out model) ? model : null;
    }

    public IDataDrivenModel GetModelByTablename(string tablename)
    {
      if (string.IsNullOrEmpty(tablename))
      {
        return null;
      }

      // Linear scan by SqlName, ignoring case. The first match in dictionary order wins.
      foreach (var model in ddModelIdDict.Values)
      {
        if (string.Compare(model.SqlName, tablename, true) == 0)
        {
          return model;
        }
      }

      return null;
    }

    public IDataDrivenModel GetModelByCategoryAndInstance(string category, string instance)
    {
        var modelKey = string.Format("{0}:{1}", category, instance);
        return caseModelCategoryInstanceDict.ContainsKey(modelKey) ? caseModelCategoryInstanceDict[modelKey] : null;
    }

    public void UpdateObsoletes(Dictionary<string, bool> values)
    {
      // The caller's dictionary is kept by reference. The overrides take effect only through the
      // full reload that follows.
      userDefinedObsoletes = values;
      Reset();
    }

    public bool ModelOrSqlExists(string checkName, string checkSql)
    {
        // True when either the name matches an existing ModelName or the SQL name matches an
        // existing SqlName, ignoring case. For example, "foo" against a model named "Foo" gives
        // true.
        return modelSqlDict.Any(kvp => String.Compare(kvp.Key, checkName, true) == 0 || String.Compare(kvp.Value, checkSql, true) == 0);
    }

    #endregion
  }
}
