using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Data.Hooks;
using System;
using System.Linq;
using System.Collections.Generic;

using CMS.Business.Client;
using CMS.Business.User;
using CMS.Business.DataDriven.Case;

namespace CMS.Business.Hooks
{
  /// <summary>
  /// Context hook.
  /// </summary>
  public class DataDrivenContextHook : IDDServerCrudHook
  {
    /// <summary>
    /// Name of the CMS Client data driven model. 
    /// </summary>
    private static string clientModelDisplayName;

    /// <summary>
    /// Gets the CMS Client model display name.
    /// </summary>
    /// <value>The client model display name.</value>
    public static string ClientModelDisplayName
    {
      get
      {
        // The name is cached after the first read and is never refreshed. When no client model
        // exists, "Client" is cached for the rest of the process.
        if (clientModelDisplayName == null)
        {
          // Get the Client model
          IDataDrivenModel clientModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT);
          
          // Set the client model name
          clientModelDisplayName = (clientModel == null) ? "Client" : clientModel.ModelName;
        }

        return clientModelDisplayName;
      }
    }

    #region Public functions

    /// <summary>
    /// Pres the create hook.
    /// </summary>
    /// <param name="ddInfo">The dd info.</param>
    /// <param name="userInfo">User info.</param>
    /// <returns></returns>
    public virtual bool PreCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
    {
      // Each hook returns true, so this class never blocks an operation. Subclasses can override
      // any of these hooks.
      return true;
    }

    /// <summary>
    /// Posts the create hook.
    /// </summary>
    /// <param name="ddInfo">The dd info.</param>
    /// <param name="userInfo">User info.</param>
    /// <returns></returns>
    public virtual bool PostCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
    {
      return true;
    }

    /// <summary>
    /// Prs the update hook.
    /// </summary>
    /// <param name="ddInfo">The dd info.</param>
    /// <param name="userInfo">User info.</param>
    /// <returns></returns>
    public virtual bool PreUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
    {
      return true;
    }

    /// <summary>
    /// Posts the update hook.
    /// </summary>
    /// <param name="ddInfo">The dd info.</param>
    /// <param name="userInfo">User info.</param>
    /// <returns></returns>
    public virtual bool PostUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
    {
      return true;
    }

    /// <summary>
    /// Pres the delete hook.
    /// </summary>
    /// <param name="ddInfo">The dd info.</param>
    /// <param name="userInfo">User info.</param>
    /// <returns></returns>
    public virtual bool PreDeleteHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
    {
      return true;
    }

    /// <summary>
    /// Posts the delete hook.
    /// </summary>
    /// <param name="ddInfo">The dd info.</param>
    /// <param name="userInfo">User info.</param>
    /// <returns></returns>
    public virtual bool PostDeleteHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
    {
      return true;
    }

    /// <summary>
    /// Prs the archive hook.
    /// </summary>
    /// <param name="ddInfo">The dd info.</param>
    /// <param name="userInfo">User info.</param>
    /// <returns></returns>
    public virtual bool PreArchiveHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
    {
      return true;
    }

    /// <summary>
    /// Posts the archive hook.
    /// </summary>
    /// <param name="ddInfo">The dd info.</param>
    /// <param name="userInfo">User info.</param>
    /// <returns></returns>
    public virtual bool PostArchiveHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
    {
      return true;
    }

    /// <summary>
    /// Prs the reactivate hook.
    /// </summary>
    /// <param name="ddInfo">The dd info.</param>
    /// <param name="userInfo">User info.</param>
    /// <returns></returns>
    public virtual bool PreReactivateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
    {
      return true;
    }

    /// <summary>
    /// Posts the reactivate hook.
    /// </summary>
    /// <param name="ddInfo">The dd info.</param>
    /// <param name="userInfo">User info.</param>
    /// <returns></returns>
    public virtual bool PostReactivateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
    {
      return true;
    }

    /// <summary>
    /// Saves the client context.
    /// </summary>
    /// <param name="ancestorInfo">The ancestor info.</param>
    /// <param name="ddInfo">The dd info.</param>
    /// <param name="context">The context.</param>
    /// <param name="decorator">The decorator.</param>
    /// <param name="userInfo">User info.</param>
    /// <returns></returns>
    public static bool SaveClientContext(IDataDrivenInfo ancestorInfo, IDataDrivenInfo ddInfo, string context, string decorator, IUserInfo userInfo)
    {
      // A null ancestor or info is treated as nothing to save and not as a failure. Every exit
      // from this method returns true.
      if (ancestorInfo == null || ddInfo == null) return true;
      
      //
      // Client models are a special case for this algorithm since the need to be flattened out (not a decorator)
      //
      IDataDrivenAttribute ddAttr = EntityUtil.GetAttribute(KnownDataDrivenEntities.ENTITY, ddInfo);
      if (ddAttr==null) return true;
      if (!(ddAttr.Value is IDataDrivenInfo)) return true;
      IDataDrivenInfo clientInfo = ddAttr.Value as IDataDrivenInfo;
      // The client is saved first under the caller's decorator. Each party is then saved under the
      // same decorator, and again once for each string role it holds.
      EntityContextPersistence.Instance.Save(ancestorInfo, clientInfo, context, decorator);

      ddAttr = EntityUtil.GetAttribute("parties", clientInfo);
      if (ddAttr!=null && ddAttr.Value is OneToManyCollection)
      {
        OneToManyCollection collection = ddAttr.Value as OneToManyCollection;
        foreach(IDataDrivenOneToManyInfo item in collection)
        {
          IDataDrivenAttribute entityAttr = EntityUtil.GetAttribute(KnownDataDrivenEntities.ENTITY, item);
          if (entityAttr==null || !(entityAttr.Value is IDataDrivenInfo)) continue;
          EntityContextPersistence.Instance.Save(ancestorInfo, entityAttr.Value as IDataDrivenInfo, context, decorator);

          // This reuses ddAttr, so after the loop it no longer points at the client's parties
          // attribute. Later code must not expect the earlier value.
          ddAttr = EntityUtil.GetAttribute("roles", item);
          if (ddAttr!=null && ddAttr.Value is OneToManyCollection)
          {
            OneToManyCollection roles = ddAttr.Value as OneToManyCollection;
            foreach(IDataDrivenOneToManyInfo role in roles)
            {
              IDataDrivenAttribute roleAttr = EntityUtil.GetAttribute("role", role);
              if (roleAttr!=null && roleAttr.Value is string)
              {
                EntityContextPersistence.Instance.Save(ancestorInfo, entityAttr.Value as IDataDrivenInfo, context, roleAttr.Value as string);
              }
            }
          }
        }
      }

      // The client entity and its parties were saved above, so these names are skipped to avoid
      // saving them a second time as plain attribute entities.
      List<string> ignore = new List<string>() { KnownDataDrivenEntities.ENTITY, "entities", "parties" };
      
      SaveAttributeEntities(ddInfo, context, ignore);

      return true;
    }

    /// <summary>
    /// Saves the case context.
    /// </summary>
    /// <param name="ddInfo">The dd info.</param>
    /// <param name="userInfo">User info.</param>
    /// <param name="context">The context.</param>
    /// <returns></returns>
    public static bool SaveCaseContext(IDataDrivenInfo ddInfo, IUserInfo userInfo, string context)
    {
      //
      // Save the client contexts
      //
      IClientInfo clientInfo = null;
      // The client info is passed by ref, so ClientContexts fills it from the case attribute or
      // from the client session the first time. The calls after this loop reuse that same client
      // info.
      foreach (string clientContext in ClientContexts(ddInfo, ref clientInfo))
      {
        SaveClientContext(ddInfo, clientInfo, context, clientContext, userInfo);
      }
      // An extra save runs under the client model display name, so the client is linked even when
      // no We Act For context is found.
      SaveClientContext(ddInfo, clientInfo, context, ClientModelDisplayName, userInfo);

      //
      // Save the case parties contacts
      //
      IDataDrivenAttribute ddAttr = EntityUtil.GetAttribute("parties", ddInfo);
      if (ddAttr!=null && ddAttr.Value is OneToManyCollection)
      {
        OneToManyCollection collection = ddAttr.Value as OneToManyCollection;
        foreach(IDataDrivenOneToManyInfo item in collection)
        {
          ddAttr = EntityUtil.GetAttribute(KnownDataDrivenEntities.ENTITY, item);
          if (ddAttr==null || !(ddAttr.Value is IDataDrivenInfo)) continue;
          IDataDrivenInfo partyEntityInfo = ddAttr.Value as IDataDrivenInfo;

          List<string> decorators = new List<string>();
          List<IDataDrivenAttribute> runtimePrefixAttributes = EntityUtil.GetAttributesByProperty("runtime.prefix", item, "");
          foreach (IDataDrivenAttribute attr in runtimePrefixAttributes)
          {
            if (attr.Value is string && !decorators.Contains(attr.Value as string))
            {
              decorators.Add(attr.Value as string);
            }
            else if (attr.Value is OneToManyCollection)
            {
              foreach (IDataDrivenInfo child in attr.Value as OneToManyCollection)
              {
                // Values from child collections are added without a duplicate check. Distinct() in
                // the save loop below removes the repeats.
                decorators.AddRange(RuntimeContexts(child));
              }
            }
          }
          
          // A party with no runtime prefix is still saved once with an empty decorator. Without
          // this default the party would not be linked at all.
          if (decorators.Count == 0)
          {
            decorators.Add(string.Empty);
          }

          foreach (string decorator in decorators.Distinct())
          {
            EntityContextPersistence.Instance.Save(ddInfo, partyEntityInfo, context, decorator);
          }

          SaveContactContext(ddInfo, item);
        }
      }

      List<string> ignoreAttrs = new List<string>() { "parties", "representatives" };
      // The case client attribute is excluded here only when the case defines it, because the
      // client was already saved above with its own contexts.
      IDataDrivenAttribute reImmigrationAttribute = EntityUtil.GetAttribute(KnownClientAttributeRoles.CASE_CLIENT_ATTRIBUTE, ddInfo);
      if(null != reImmigrationAttribute)
      {
        ignoreAttrs.Add(reImmigrationAttribute.Model.Name);
      }
      SaveAttributeEntities(ddInfo, context, ignoreAttrs);

      // The case is passed as both the ancestor and the info, so representatives and the other
      // attribute contacts are linked straight to the case.
      return SaveContactContext(ddInfo, ddInfo);
    }

    /// <summary>
    /// Saves the attribute entities.
    /// </summary>
    /// <param name="ddInfo">The dd info.</param>
    /// <param name="contextType">Type of the context.</param>
    /// <param name="ignoreAttributes">The ignore attributes.</param>
    /// <returns></returns>
    public static bool SaveAttributeEntities(IDataDrivenInfo ddInfo, string contextType, List<string> ignoreAttributes)
    {
      //
      // Save other attribute entities
      //
      foreach (IDataDrivenAttributeModel attrModel in ddInfo.Model.AttributeModels)
      {
        IDataDrivenAttribute ddAttr = EntityUtil.GetAttribute(attrModel.Name, ddInfo);
        if (ddAttr == null || EntityUtil.IsAttribute(ignoreAttributes, ddAttr, false)) continue;
        
        // An empty or whitespace context type means each attribute's own name or title becomes the
        // context type.
        string ctxType = string.IsNullOrWhiteSpace(contextType) ? EntityUtil.GetNameOrTitle(ddAttr) : contextType;

        if (ddAttr.Value is IDataDrivenInfo && EntityUtil.IsKnownEntity(ddAttr.Value as IDataDrivenInfo))
        {
          if (string.Compare((ddAttr.Value as IDataDrivenInfo).ModelId, KnownDataDrivenEntities.CONTACT, true) == 0)
          {
            SaveContactEntityContext(ddInfo, ddAttr.Value as IDataDrivenInfo, new List<string>() { AttributeDecorator(ddAttr.Model) });
          }
          else
          {
            EntityContextPersistence.Instance.Save(ddInfo, ddAttr.Value as IDataDrivenInfo, ctxType, AttributeDecorator(ddAttr.Model));
          }
        }
        else if (ddAttr.Value is OneToManyCollection && (ddAttr.Value as OneToManyCollection).Count > 0)
        {
          // The first item decides how the whole collection is read. A mixed collection is handled
          // according to its first element only.
          IDataDrivenInfo testForEntityInfo = (ddAttr.Value as OneToManyCollection)[0];
          if (EntityUtil.IsKnownEntity(testForEntityInfo.Model.ID))
          {
            foreach (IDataDrivenInfo partyEntityInfo in ddAttr.Value as OneToManyCollection)
            {
              if (string.Compare(partyEntityInfo.ModelId, KnownDataDrivenEntities.CONTACT, true) == 0)
              {
                SaveContactEntityContext(ddInfo, partyEntityInfo, new List<string>() { AttributeDecorator(ddAttr.Model) });
              }
              else
              {
                // An item that wraps an entity attribute is saved as that inner entity. Otherwise
                // the item itself is saved.
                IDataDrivenInfo e = (partyEntityInfo[KnownDataDrivenEntities.ENTITY] != null) ? partyEntityInfo[KnownDataDrivenEntities.ENTITY].Value as IDataDrivenInfo : null;
                if (e == null)
                {
                  e = partyEntityInfo;
                }

                EntityContextPersistence.Instance.Save(ddInfo, e, ctxType, AttributeDecorator(ddAttr.Model));
              }
            }
          }
          else
          {
            // When the items are not known entities, each child attribute of the first item that
            // holds a known entity is looked up by name on every item.
            foreach (IDataDrivenAttributeModel childAttrModel in testForEntityInfo.Model.AttributeModels)
            {
              IDataDrivenAttribute childAttr = EntityUtil.GetAttribute(childAttrModel.Name, testForEntityInfo);
              if (childAttr != null && childAttr.Value is IDataDrivenInfo && EntityUtil.IsKnownEntity(childAttr.Value as IDataDrivenInfo))
              {
                foreach (IDataDrivenInfo itemInfo in ddAttr.Value as OneToManyCollection)
                {
                  IDataDrivenAttribute itemChildAttr = itemInfo[childAttr.Model.Name];
                  if (itemChildAttr != null)
                  {
                    IDataDrivenInfo entityInfo = itemChildAttr.Value as IDataDrivenInfo;
                    // The value is read with "as", so a child attribute whose value is not a data
                    // driven info is skipped.
                    if (entityInfo == null) continue;
                    if (string.Compare(entityInfo.ModelId, KnownDataDrivenEntities.CONTACT, true) == 0)
                    {
                      List<string> contexts = new List<string>();
                      // Contact context rows carry their own acting-for labels as decorators.
                      // Other rows use the attribute's label instead.
                      if (string.Compare(itemInfo.ModelId, KnownDataDrivenEntities.CONTACT_CONTEXT, true) == 0)
                      {
                        contexts.AddRange(AttributeDecorators(itemInfo, KnownEntityAttributeRoles.ACTING_FOR));
                      }
                      else
                      {
                        contexts.Add(AttributeDecorator(ddAttr.Model));
                      }

                      SaveContactEntityContext(ddInfo, entityInfo, contexts);
                    }
                    else
                    {
                      EntityContextPersistence.Instance.Save(ddInfo, entityInfo, ctxType, AttributeDecorator(ddAttr.Model));
                    }
                  }
                }
              }
            }
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Saves the contact entity context.
    /// </summary>
    /// <param name="ancestorInfo">The ancestor info.</param>
    /// <param name="contactInfo">The contact info.</param>
    /// <param name="decorators">The decorators.</param>
    /// <returns></returns>
    public static bool SaveContactEntityContext(IDataDrivenInfo ancestorInfo, IDataDrivenInfo contactInfo, List<string> decorators)
    {
      // Add an empty context in with the decorators
      if (!decorators.Contains(string.Empty))
      {
        decorators.Add(string.Empty);
      }

      //
      // Get the entity info
      //
      IDataDrivenAttribute ddAttr = EntityUtil.GetAttribute(KnownDataDrivenEntities.ENTITY, contactInfo);
      ddAttr = EntityUtil.GetAttribute(KnownDataDrivenEntities.ENTITY, contactInfo);
      // Returns false rather than true when the contact has no entity. Every other method here
      // returns true on missing data.
      if (ddAttr == null || !(ddAttr.Value is IDataDrivenInfo)) return false;
      IDataDrivenInfo ddInfo = ddAttr.Value as IDataDrivenInfo;

      // Gets run time decorators from contact's EntityAttributes (such as "As Client")
      List<IDataDrivenAttribute> runtimePrefixAttributes = EntityUtil.GetAttributesByProperty("runtime.prefix", contactInfo, "");
      foreach (IDataDrivenAttribute attr in runtimePrefixAttributes)
      {
        if (attr.Value is string && !decorators.Contains(attr.Value as string))
        {
          decorators.Add(attr.Value as string);
        }
        else if (attr.Value is OneToManyCollection)
        {
          // Adds run time decorators from contact's party roles child entites (such as "As Client")
          foreach (IDataDrivenInfo child in attr.Value as OneToManyCollection)
          {
            decorators.AddRange(RuntimeContexts(child));
          }
        }
      }

      //
      // Common to manage look up then breaks off the listing and appends it to active the dropdown list before each save contacts
      // Contexts for the same entity couldn't come from separate sources and be associated, so if we found a party context we need to match
      // the active party context to the contact context so that it associates correctly.  Using the associated order line as the party and building
      // out the joining lines from this know value
      ddAttr = EntityUtil.GetAttribute("Parties", ddInfo);
      // The contact's own entity always comes first. Only the entity of the first item in its
      // Parties collection is added, and later parties are ignored.
      List<IDataDrivenInfo> partyEntityInfos = new List<IDataDrivenInfo>() { ddInfo };
      if (ddAttr != null && ddAttr.Value is OneToManyCollection && (ddAttr.Value as OneToManyCollection).Count > 0)
      {
        ddAttr = EntityUtil.GetAttribute(KnownDataDrivenEntities.ENTITY, (ddAttr.Value as OneToManyCollection)[0]);
        if (ddAttr != null && ddAttr.Value is IDataDrivenInfo)
        {
          partyEntityInfos.Add(ddAttr.Value as IDataDrivenInfo);
        }
      }

      //
      // Work out which business associations to save contact into
      //
      List<string> businessTypes = CMS.Business.Hooks.ContactDataDrivenContextHook.BusinessTypes(contactInfo);
      
      //Loop through run decorators and make sure that we uniquely add from both sources related values
      foreach (string decorator in RuntimeContexts(contactInfo))
      {
        if (!businessTypes.Contains(decorator))
        {
          businessTypes.Add(decorator);
        }
      }
      // Ensure distinct and trim the combined source into a single list of runtime (that were distinct)
      businessTypes = new List<string>(businessTypes.Distinct());

      //
      // Save the context
      //
      foreach(IDataDrivenInfo partyEntityInfo in partyEntityInfos)
      { 
        // Run context to possible party combination save to context possible types that are found
        bool savedByContact = false;
        foreach(string contextType in decorators.Distinct())
        {
          foreach(string businessType in businessTypes)
          {
            if (String.IsNullOrEmpty(businessType)) { continue; }
            // The empty decorator is skipped whenever any other decorator exists. Only a list
            // holding nothing but the empty string pairs the empty context with each business
            // type.
            if (String.IsNullOrEmpty(contextType) && decorators.Count != 1 ) { continue; }

            savedByContact = true;

            // When the business type and the decorator match once spaces are dropped and case is
            // ignored, the business type is used alone, so no doubled label is written. Example:
            // decorator "As Client" with business type "AsClient" saves "AsClient", while
            // decorator "Vendor" with business type "Agent" saves "Vendor Agent".
            string buildContext = String.Compare(businessType.Replace(" ", String.Empty), contextType.Replace(" ", String.Empty), true) == 0 ? businessType : String.Format("{0} {1}", contextType, businessType);
            EntityContextPersistence.Instance.Save(ancestorInfo, partyEntityInfo, "Contact", buildContext);
          }
        }
        // This is the fallback when every business type was empty or every pairing was skipped, so
        // each party entity still gets a bare Contact context. It needs at least one business
        // type, so an empty business type list saves nothing for the entity.
        if ( decorators.Count > 0 && businessTypes.Count !=0  && !savedByContact) 
        { 
          EntityContextPersistence.Instance.Save(ancestorInfo, partyEntityInfo, "Contact", string.Empty);
        }
      }
    
      return true;
    }

    /// <summary>
    /// Saves the contact context.
    /// </summary>
    /// <param name="ancestorInfo">The ancestor info.</param>
    /// <param name="ddInfo">The dd info.</param>
    /// <returns></returns>
    public static bool SaveContactContext(IDataDrivenInfo ancestorInfo, IDataDrivenInfo ddInfo)
    {
      IDataDrivenAttribute ddAttr = EntityUtil.GetAttribute("representatives", ddInfo);
      // In 19.2 the versions of the matter models did not have the Rep attribute so they were not being found, but they needed to be added/saved to context
      // since they should be loaded from matter. See DL-1112
      if (ddAttr == null && ddInfo is IDataDrivenCaseInfo)
      {
        CMSLogger.Logger.WarnFormat("Matter {0} does not define the Representatives attribute", ddInfo.ID);

        // So loop through all attributes in the info to find the Rep attribute, which we can identity using the config

        foreach (IDataDrivenAttribute att in ddInfo.Attributes)
        {
          if (att.Value is OneToManyCollection
              && att.Model.UiControl != null
              && att.Model.UiControl.Attributes.ContainsKey("model")
              && string.Compare((string)att.Model.UiControl.Attributes["model"], KnownDataDrivenEntities.CONTACT_CONTEXT, true) == 0)
          {
            // Found a contact context collection attribute - assume its the Reps
            ddAttr = att;
            break;
          }
        }
      }
      // End of fix for DL-1112

      if (ddAttr != null && ddAttr.Value is OneToManyCollection)
      {
        OneToManyCollection collection = ddAttr.Value as OneToManyCollection;
        foreach (IDataDrivenOneToManyInfo contextInfo in collection)
        {
          ddAttr = EntityUtil.GetAttribute("contact", contextInfo);
          if (ddAttr == null || !(ddAttr.Value is IDataDrivenInfo)) continue;
          IDataDrivenInfo contactInfo = ddAttr.Value as IDataDrivenInfo;
          // This check cannot be true after the type test above, so it has no effect.
          if ((contactInfo == null)) continue;

          List<string> decorators = new List<string>();

          // Only contact context rows supply acting-for decorators. Other rows pass an empty list,
          // and SaveContactEntityContext then adds the empty decorator to it.
          if (string.Compare(contextInfo.ModelId, KnownDataDrivenEntities.CONTACT_CONTEXT, true) == 0)
          {
            decorators.AddRange(AttributeDecorators(contextInfo, KnownEntityAttributeRoles.ACTING_FOR));
          }

          SaveContactEntityContext(ancestorInfo, contactInfo, decorators);
        }
      }

      // Save other attribute entities
      SaveAttributeEntities(ddInfo, string.Empty, new List<string>() { "representatives", "party", "entity" });


      return true;
    }

    /// <summary>
    /// Saves the contact entity context.
    /// </summary>
    /// <param name="ddInfo">The dd info.</param>
    /// <param name="userInfo">User info.</param>
    /// <returns></returns>
    public static bool SaveContactEntityContext(IDataDrivenInfo ddInfo, IUserInfo userInfo)
    {
      //
      // Get the entity info
      //
      IDataDrivenAttribute ddAttr = EntityUtil.GetAttribute(KnownDataDrivenEntities.ENTITY, ddInfo);
      if (ddAttr == null || !(ddAttr.Value is IDataDrivenInfo)) return true;
      IDataDrivenInfo contactInfo = ddAttr.Value as IDataDrivenInfo;

      //
      // Work out which business associations to save contact into
      //
      List<string> businessTypes = CMS.Business.Hooks.ContactDataDrivenContextHook.BusinessTypes(ddInfo);

      List<IDataDrivenAttribute> runtimePrefixAttributes = EntityUtil.GetAttributesByProperty("runtime.prefix", ddInfo, "");
      foreach (IDataDrivenAttribute attr in runtimePrefixAttributes)
      {
        if (attr.Value is string && !businessTypes.Contains(attr.Value as string))
        {
          businessTypes.Add(attr.Value as string);
        }
        else if (attr.Value is OneToManyCollection)
        {
          foreach (IDataDrivenInfo child in attr.Value as OneToManyCollection)
          {
            businessTypes.AddRange(RuntimeContexts(child));
          }
        }
      }

      //
      // Common to manage look up then breaks off the listing and appends it to active the dropdown list before each save contacts
      // Contexts for the same entity couldn't come from separate sources and be associated, so if we found a party context we need to match
      // the active party context to the contact context so that it associates correctly.  Using the associated order line as the party and building
      // out the joining lines fromm this know value
      List<IDataDrivenInfo> partyEntityInfos = new List<IDataDrivenInfo>() { contactInfo };
      ddAttr = EntityUtil.GetAttribute("Parties", contactInfo);
      if (ddAttr!=null && ddAttr.Value is OneToManyCollection)
      {
        OneToManyCollection collection = ddAttr.Value as OneToManyCollection;
        foreach(IDataDrivenOneToManyInfo item in collection)
        {
          IDataDrivenAttribute entityAttr = EntityUtil.GetAttribute(KnownDataDrivenEntities.ENTITY, item);
          if (entityAttr==null || !(entityAttr.Value is IDataDrivenInfo)) continue;
          partyEntityInfos.Add(entityAttr.Value as IDataDrivenInfo);
          
          ddAttr = EntityUtil.GetAttribute("roles", item);
          if (ddAttr!=null && ddAttr.Value is OneToManyCollection)
          {
            OneToManyCollection roles = ddAttr.Value as OneToManyCollection;
            foreach(IDataDrivenOneToManyInfo role in roles)
            {
              IDataDrivenAttribute roleAttr = EntityUtil.GetAttribute("role", role);
              if (roleAttr!=null && roleAttr.Value is string)
              {
                // Party roles are saved straight under the Contact context for each party entity.
                // The business type loop below then saves every party entity again.
                EntityContextPersistence.Instance.Save(ddInfo, entityAttr.Value as IDataDrivenInfo, "Contact", roleAttr.Value as string);
              }
            }
          }
        }
      }

      //Loop through run decorators and make sure that we uniquely add from both sources related values
      foreach (string decorator in RuntimeContexts(contactInfo))
      {
        if (!businessTypes.Contains(decorator))
        {
          businessTypes.Add(decorator);
        }
      }
      // This guarantees at least one save for each party entity, with an empty decorator when no
      // business type or runtime prefix exists.
      if (businessTypes.Count == 0)
      {
        businessTypes.Add(string.Empty);
      }

      //
      // Save the context
      //
      foreach (IDataDrivenInfo partyEntityInfo in partyEntityInfos)
      {
        foreach (string decorator in businessTypes.Distinct())
        {
          EntityContextPersistence.Instance.Save(ddInfo, partyEntityInfo, "Contact", decorator);
        }
      }

      return true;
    }

    /// <summary>
    /// Saves the entity context.
    /// </summary>
    /// <param name="ddInfo">The dd info.</param>
    /// <param name="userInfo">User info.</param>
    /// <returns></returns>
    public static bool SaveEntityContext(IDataDrivenInfo ddInfo, IUserInfo userInfo)
    {
      //
      // Save the matter contacts
      //
      IDataDrivenAttribute ddAttr = EntityUtil.GetAttribute("parties", ddInfo);
      if (ddAttr != null && ddAttr.Value is OneToManyCollection)
      {
        OneToManyCollection collection = ddAttr.Value as OneToManyCollection;
        foreach (IDataDrivenOneToManyInfo item in collection)
        {
          ddAttr = EntityUtil.GetAttribute(KnownDataDrivenEntities.ENTITY, item);
          if (ddAttr == null || !(ddAttr.Value is IDataDrivenInfo)) continue;
          IDataDrivenInfo partyEntityInfo = ddAttr.Value as IDataDrivenInfo;

          List<string> decorators = new List<string>();
          List<IDataDrivenAttribute> runtimePrefixAttributes = EntityUtil.GetAttributesByProperty("runtime.prefix", item, "");
          foreach (IDataDrivenAttribute attr in runtimePrefixAttributes)
          {
            if (attr.Value is string && !decorators.Contains(attr.Value as string))
            {
              decorators.Add(attr.Value as string);
            }
            else if (attr.Value is OneToManyCollection)
            {
              foreach (IDataDrivenInfo child in attr.Value as OneToManyCollection)
              {
                decorators.AddRange(RuntimeContexts(child));
              }
            }
          }

          if (decorators.Count == 0)
          {
            decorators.Add(string.Empty);
          }

          foreach (string decorator in decorators.Distinct())
          {
            // Parties of an entity use the fixed context type Party, while case parties use the
            // caller's context.
            EntityContextPersistence.Instance.Save(ddInfo, partyEntityInfo, "Party", decorator);
          }

          // The party item, not the entity, is passed as the info, so representatives come from
          // the party row.
          SaveContactContext(ddInfo, item);
        }
      }

      // Save other attribute entities
      SaveAttributeEntities(ddInfo, string.Empty, new List<string>() { "parties", "entity" });

      return true;
    }

    #endregion
    #region Protected functions

    /// <summary>
    /// Clients the contexts.
    /// </summary>
    /// <param name="ddInfo">The dd info.</param>
    /// <param name="clientInfo">The client info.</param>
    /// <returns></returns>
    public static List<string> ClientContexts(IDataDrivenInfo ddInfo, ref IClientInfo clientInfo)
    {
      List<string> list = new List<string>();

      // Determine the client info is not found
      if (clientInfo == null)
      {
        // Fetch the client attribute
        IDataDrivenAttribute ddAttr = EntityUtil.GetAttribute(KnownClientAttributeRoles.CASE_CLIENT_ATTRIBUTE, ddInfo);
        // When the case client attribute is missing, this falls back to the session client lookup.
        // The cast to ICaseInfo means the info must be a case.
        clientInfo = (ddAttr != null && ddAttr.Value is IClientInfo) 
                      ? ddAttr.Value as IClientInfo 
                      : ClientMgmtSessionSingleton.Session.GetClientByID((ddInfo as CMS.Business.Case.ICaseInfo).ClientId);
      }

      // Determine client attribute contexts
      if (clientInfo != null)
      {
        // We act for
        IDataDrivenAttribute ddAttr = EntityUtil.GetAttribute("We Act For", ddInfo);
        if (ddAttr == null)
        {
          // The display-name spelling is tried first and the compact name second.
          ddAttr = EntityUtil.GetAttribute("weactfor", ddInfo);
        }
        if (ddAttr != null && ddAttr.Value != null)
        {
          if (ddAttr.Value is string)
          {
            list.Add(ddAttr.Value as string);
          }
          else if (ddAttr.Value is OneToManyCollection)
          {
            foreach (IDataDrivenInfo attr in ddAttr.Value as OneToManyCollection)
            {
              // Each child row adds its runtime prefix strings, which go through the Ordinal Name
              // filter in RuntimeContexts.
              list.AddRange(RuntimeContexts(attr));
            }
          }
        }
      }

      return list;
    }

    /// <summary>
    /// Attributes the decorators.
    /// </summary>
    /// <param name="info">The info.</param>
    /// <param name="contextAttribute">The context attribute.</param>
    /// <returns></returns>
    public static List<string> AttributeDecorators(IDataDrivenInfo info, string contextAttribute)
    {
      List<string> list = new List<string>();

      IDataDrivenAttribute ddAttr = EntityUtil.GetAttribute(contextAttribute, info);
      if (ddAttr != null && ddAttr.Value is OneToManyCollection)
      {
        foreach (IDataDrivenInfo item in ddAttr.Value as OneToManyCollection)
        {
          // Names are added in first-seen order and duplicates are dropped.
          if (list.Contains(item.Name) == false) { list.Add(item.Name); }
        }
      }

      return list;
    }

    /// <summary>
    /// Attributes the decorator.
    /// </summary>
    /// <param name="attribute">The attribute.</param>
    /// <returns></returns>
    public static string AttributeDecorator(IDataDrivenAttributeModel attribute)
    {
      string decorator = attribute.Name;
      // The label title is used only when it is a non-empty string. Otherwise the attribute name
      // is the decorator.
      if (attribute.UiControl != null 
            && attribute.UiControl.Attributes.ContainsKey("label.title") 
            && attribute.UiControl.Attributes["label.title"] as string != null
            && !string.IsNullOrEmpty(attribute.UiControl.Attributes["label.title"] as string)
          )
      {
        decorator = attribute.UiControl.Attributes["label.title"] as string;
      }
      return decorator;
    }

    /// <summary>
    /// Matters the contexts.
    /// </summary>
    /// <param name="ddInfo">The dd info.</param>
    /// <returns></returns>
    public static List<string> RuntimeContexts(IDataDrivenInfo ddInfo)
    {
      List<string> list = new List<string>();
      List<IDataDrivenAttribute> attrs = EntityUtil.GetAttributesByProperty("runtime.prefix", ddInfo, "");

      foreach (IDataDrivenAttribute attr in attrs)
      {
        // Attributes whose model name contains Ordinal Name are left out, matched without regard
        // to case. Duplicate values are kept once each.
        if (attr.Model.Name.IndexOf("Ordinal Name", StringComparison.CurrentCultureIgnoreCase) == -1 && attr.Value is string && !list.Contains(attr.Value as string))
        {
          list.Add(attr.Value as string);
        }
      }

      return list;
    }

    #endregion
  }
}
