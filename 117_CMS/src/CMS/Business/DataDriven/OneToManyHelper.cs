/*
 * Static helpers for data-driven info graphs. They cover string cleanup, finding attributes by a
 * model property, walking nested infos and one-to-many collections to gather ENTITY sub-entities,
 * and cloning. Cloning deep-copies through EntityUtil, marks everything dirty, then lets StripKeys
 * walk the copy and clear IDs and FKIDs so it will save as new. Both walkers use a visited
 * dictionary keyed by ID to stop on cycles. Unsaved infos have no usable ID, so they get spare
 * keys counting up from int.MinValue.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Util;
using CMS.Business.DataDriven;

namespace CMS.Business.DataDriven
{
  public class OneToManyHelper
  {
    /// <summary>
    /// Keeps Unicode letters and digits only. For example, "a-b 1!" becomes "ab1". A null value
    /// throws.
    /// </summary>
    public static String ToAlphaNumeric(string value)
    {
      var builder = new System.Text.StringBuilder();
      var tmp = value;
      for (int ix = 0; ix < tmp.Length; ix++)
      {
        if (Char.IsLetterOrDigit(tmp[ix]))
        {
          builder.Append(tmp[ix]);
        }
      }
      return builder.ToString();
    }

    /// <summary>
    /// Gives an empty string when the model lacks the key.
    /// </summary>
    public static String GetModelAttribute(IDataDrivenAttributeModel model, String attributeName)
    {
      return model.Attributes.ContainsKey(attributeName) ? model.Attributes[attributeName] : String.Empty;
    }

    /// <summary>
    /// First collects attributes whose model defines the property key, ignoring case. Then it adds
    /// AttributePairs entries under that key that are not already in the list.
    /// </summary>
    public static List<IDataDrivenAttribute> GetAttributesByProperty(string property, IDataDrivenInfo info)
    {
      var results = new List<IDataDrivenAttribute>();
      foreach (var item in info.Attributes)
      {
        foreach (var key in item.Model.Attributes.Keys)
        {
          if (String.Compare(key, property, true) == 0)
          {
            results.Add(item);
          }
        }
      }
      foreach (var key in info.AttributePairs.Keys)
      {
        if (String.Compare(key, property, true) == 0)
        {
          if (!results.Contains(info.AttributePairs[key]))
          {
            results.Add(info.AttributePairs[key]);
          }
        }
      }
      return results;
    }

    public static List<IDataDrivenAttribute> GetAttributesByPropertyAndValue(string property, string value, IDataDrivenInfo info)
    {
      var propertyAttributes = GetAttributesByProperty(property, info);
      if (propertyAttributes == null || propertyAttributes.Count == 0)
      {
        return new List<IDataDrivenAttribute>();
      }

      var results = new List<IDataDrivenAttribute>();
      foreach (var attrib in propertyAttributes)
      {
        // The model's properties ignore case, so the key matched above is found here too.
        if (string.Compare(attrib.Model.Attributes[property].ToString(), value, true) == 0)
        {
            results.Add(attrib);
        }
      }
      return results;
    }

    public static void GetSubEntities(IDataDrivenInfo info, List<IDataDrivenInfo> subEntities, Dictionary<int, IDataDrivenInfo> visited)
    {
      // Unsaved infos all share INVALID_ID, so they are matched by instance and recorded under
      // spare keys.
      if (visited.ContainsValue(info) || (info.ID != InfoBase.INVALID_ID && visited.ContainsKey(info.ID)))
      {
        CMSLogger.Logger.Warn(string.Format("Possible circular loop with {0}:{1}", info.ModelId, info.ID));
        return;
      }

      // Recorded before recursing, so a loop back to this info stops at the check above. The root
      // itself is never added to subEntities; only nested ENTITY infos are.
      visited[info.ID != InfoBase.INVALID_ID ? info.ID : NextUnsavedKey(visited)] = info;
      foreach (var attrib in info.Attributes)
      {
        if (attrib.Value is IDataDrivenInfo)
        {
          var itemInfo = attrib.Value as IDataDrivenInfo;
          if (String.Compare(itemInfo.ModelId, KnownDataDrivenEntities.ENTITY, true) == 0)
          {
            subEntities.Add(itemInfo);
          }
          GetSubEntities(itemInfo, subEntities, visited);
        }
        else if (attrib.Value is OneToManyCollection)
        {
          foreach (var itemInfo in (attrib.Value as OneToManyCollection))
          {
            if (String.Compare(itemInfo.ModelId, KnownDataDrivenEntities.ENTITY, true) == 0)
            {
              subEntities.Add(itemInfo);
            }
            GetSubEntities(itemInfo, subEntities, visited);
          }
        }
      }
    }

    /// <summary>
    /// Returns the lowest key not yet taken. The first unsaved info gets int.MinValue and the
    /// second int.MinValue + 1.
    /// </summary>
    private static int NextUnsavedKey(Dictionary<int, IDataDrivenInfo> visited)
    {
      var key = int.MinValue;
      while (visited.ContainsKey(key))
      {
        key++;
      }
      return key;
    }

    /// <summary>
    /// Beyond CloneKeepEntities, this also clears the ID of the aggregated entity, unless that
    /// entity is the clone itself, so the clone saves as a new entity too.
    /// </summary>
    public static IDataDrivenInfo Clone(IDataDrivenInfo info)
    {
      var result = CloneKeepEntities(info);

      var gentity = EntityUtil.GetAggregatedEntity(result);
      if (gentity != null && gentity != result)
      {
        gentity.ID = InfoBase.INVALID_ID;
      }

      return result;
    }

    public static IDataDrivenInfo CloneKeepEntities(IDataDrivenInfo info)
    {
      // The deep copy comes first so the original is never modified. DirtyAll makes every
      // attribute save. StripKeys keeps known-entity IDs here.
      var result = StripKeys(EntityUtil.DirtyAll(EntityUtil.DeepCopy<IDataDrivenInfo>(info)), new Dictionary<int, IDataDrivenInfo>());
      // The root's ID is cleared even when it is a known entity. A UNIQUE_ID attribute, if
      // present, gets a new Guid.
      result.ID = InfoBase.INVALID_ID;
      if (EntityUtil.GetAttribute(KnownEntityAttributeRoles.UNIQUE_ID, result) != null)
      {
        EntityUtil.SetAttributeValue(KnownEntityAttributeRoles.UNIQUE_ID, result, Guid.NewGuid());
      }

      return result;
    }

    /// <summary>Deep copies info and strips any keys (including ones to other dependant entities)</summary>
    public static IDataDrivenInfo CloneAll(IDataDrivenInfo info)
    {
      // stripKnown is true, so known-entity IDs are cleared as well. No new UNIQUE_ID is set here.
      return StripKeys(EntityUtil.DirtyAll(EntityUtil.DeepCopy<IDataDrivenInfo>(info)), new Dictionary<int, IDataDrivenInfo>(), true);
    }

    /// <summary>
    /// Clears IDs and FKIDs across a copied graph in place. stripKnown also clears known-entity
    /// IDs. An instance met again, on a loop or by a second path, is returned as it is.
    /// </summary>
    private static IDataDrivenInfo StripKeys(IDataDrivenInfo info, Dictionary<int, IDataDrivenInfo> visited, bool stripKnown = false)
    {
      if (visited.ContainsValue(info))
      {//this can only occur if we are looping on an instance, not when visiting it multiple times
        CMS.Business.Util.CMSLogger.Logger.Warn(string.Format("Distinct possible circular loop with {0}:{1}", info.ModelId, info.ID));
        return info;
      }
      else if (info.ID != CMS.Business.Util.InfoBase.INVALID_ID && visited.ContainsKey(info.ID))
      {
        CMS.Business.Util.CMSLogger.Logger.Warn(string.Format("Possible circular loop with {0}:{1}", info.ModelId, info.ID));
      }

      try
      {
        // Recorded before the ID is cleared, so later visits still find it under its original key
        // (an unsaved one under a spare key).
        visited[info.ID != -1 ? info.ID : NextUnsavedKey(visited)] = info;

        // Known entities keep their ID unless stripKnown is set, so the copy keeps pointing at
        // them.
        if (!EntityUtil.IsKnownEntity(info) || stripKnown)
        {
          info.ID = InfoBase.INVALID_ID;
        }
        if (info is IDataDrivenOneToManyInfo)
        {
          (info as IDataDrivenOneToManyInfo).FKID = InfoBase.INVALID_ID;
        }
        foreach (var attrib in info.Attributes)
        {
          if (attrib.Value is IDataDrivenInfo)
          {
            // A repeated instance comes back unchanged, so shared references stay shared.
            attrib.Value = StripKeys(attrib.Value as IDataDrivenInfo, visited, stripKnown);
          }
          else if (attrib.Value is OneToManyCollection)
          {
            // Replaces the collection with one that has no parent key.
            var newCollection = new OneToManyCollection(InfoBase.INVALID_ID);
            for (int ix = 0; ix < (attrib.Value as OneToManyCollection).Count; ++ix)
            {
              newCollection.Add(StripKeys((attrib.Value as OneToManyCollection)[ix], visited, stripKnown));
            }
            attrib.Value = newCollection;
          }
        }
      }
      catch (Exception ex)
      {
        CMS.Business.Util.CMSLogger.Logger.Error(ex);
      }

      return info;
    }
  }
}
