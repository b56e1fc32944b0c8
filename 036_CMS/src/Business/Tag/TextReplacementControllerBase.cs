/*
 * Builds text replacements for data-driven records and their one-to-many collections and adds them
 * to a TextReplacementObject. Each replacement is a key made from a context and a tag, plus a
 * value. Attribute walks turn scalar values into replacements and send collections to
 * GetOne2ManyCollectionTextReplacements. That method works out every context an item may appear
 * under and calls GetOne2ManyTextReplacements once per item and context. Contexts come from
 * boolean flags on attribute models, are normalised by AddContext and are combined by
 * JoinContexts. A TextReplacementState passed to every call carries the user, filters, ancestry,
 * visited markers, cached runtime contexts, registered contexts and ordinal counters. Nested IInfo
 * values are passed to TextReplacementController.Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CMS.Business.Client;
using CMS.Business.Contact;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Cache;

namespace CMS.Business.Tag
{
    /// <summary>
    /// Holds no instance state: every field is static, and per-run data lives in the
    /// TextReplacementState passed to each method. Members are public or protected so that derived
    /// controllers can reuse the context helpers.
    /// </summary>
    public class TextReplacementControllerBase
    {
        #region attribute replacements

        /// <summary>
        /// Walks the given attributes of info and adds a replacement for each replacement tag on
        /// each attribute's model. The value's runtime type picks the path: one-to-many lists go to
        /// the collection builder, other collections and IInfo values go to the controller, and
        /// everything else becomes a single replacement keyed by context joined with tag.
        /// textReplacementObject is filled in place.
        /// </summary>
        public void GetAttributesTextReplacements(TextReplacementState state, string context,
            OneToManyReplacementAlignment alignment, IInfo info, List<IDataDrivenAttribute> attributes,
            TextReplacementObject textReplacementObject)
        {
            // Read from state.User only when the first convertible date is met, then reused for
            // the rest of the loop.
            IUserInfo userInfo = null;

            foreach (IDataDrivenAttribute attribute in attributes)
            {
                // Null values produce no replacement at all, not even an empty one.
                object value = attribute.Value;
                if (value == null)
                {
                    continue;
                }

                // if this attribute value is date and time then display it in the user timezone
                if (value is DateTime && (DateTime)value > DateTimeUtil.MIN_VALUE)
                {
                    if (userInfo == null)
                    {
                        userInfo = state.User;
                    }

                    // Without a user the date stays in its stored time and is still emitted below.
                    if (userInfo != null)
                    {
                        // Only date-and-time attributes are converted. The converted value is
                        // written back to the attribute, which is marked as visited so that a later
                        // pass in this run does not convert it again.
                        if (EntityUtil.IsDateAndTimeDateAttribute(attribute.Model) && !state.Visited.ContainsKey(attribute))
                        {
                            // The same Visited entry is later filled with "ID:context" markers by
                            // GetOne2ManyCollectionTextReplacements. Creating it here also blocks
                            // a second time-zone conversion of this attribute in
                            // GetOne2ManyTextReplacements.
                            state.Visited[attribute] = new List<string>();
                            // The converted time is written back into the attribute, so anything
                            // reading attribute.Value afterwards sees user-local time.
                            value = attribute.Value = TimeZoneInfo.ConvertTime((DateTime)value, userInfo.Timezone);
                        }
                    }
                }

                // Attributes whose model has no replacement map are skipped even when they hold a
                // value.
                AttributeReplacements replacements = attribute.Model.Replacements;
                if (replacements == null)
                {
                    continue;
                }

                // Each key is one tag. For one-to-many and plain collections the key only matters
                // through its emptiness, so those branches run once per key.
                foreach (string tag in replacements.Keys)
                {
                    if (value is List<IDataDrivenOneToManyInfo>)
                    {
                        // An empty override list means the attribute is left for runtime prefixes
                        // on the items, and no collection pass happens here.
                        List<string> designTimeContexts = DesignTimeContextOverrides(state, context, info, attribute);
                        if (designTimeContexts.Count > 0)
                        {
                            for (int i = 0; i < designTimeContexts.Count; i++)
                            {
                                // An empty tag uses the design-time context on its own. Any other
                                // tag nests it under the caller's context, for example "Project"
                                // and "PrimaryContact" give "ProjectPrimaryContact".
                                string collectionContext = string.IsNullOrEmpty(tag)
                                    ? designTimeContexts[i]
                                    : JoinContexts(context, designTimeContexts[i]);
                                GetOne2ManyCollectionTextReplacements(state, collectionContext, alignment, info,
                                    attribute, ref textReplacementObject);
                            }
                        }
                    }
                    else if (value is ICollection)
                    {
                        // Ordinals start at 1 and advance for every element, IInfo or not. With
                        // items [A, x, B] and context "Doc", A is also emitted under "Doc1" and B
                        // under "Doc3".
                        int ordinal = 1;
                        foreach (object item in value as ICollection)
                        {
                            if (item is IInfo)
                            {
                                // Each item is emitted twice: once under the bare context and once
                                // under the context with its ordinal appended.
                                textReplacementObject.Merge(TextReplacementController.Instance
                                    .GetContextualisedReplacements(state, context, alignment, item as IInfo));
                                textReplacementObject.Merge(TextReplacementController.Instance
                                    .GetContextualisedReplacements(state, JoinContexts(context, ordinal.ToString()),
                                        alignment, item as IInfo));
                            }

                            ordinal++;
                        }
                    }
                    else if (value is IInfo)
                    {
                        // A single related record is resolved by the controller under the tag's
                        // own context.
                        textReplacementObject.Merge(TextReplacementController.Instance
                            .GetContextualisedReplacements(state, JoinContexts(context, tag), alignment,
                                value as IInfo));
                    }
                    else
                    {
                        // The filter test below is a case-insensitive substring match: a filter
                        // tag "ProjectName" keeps tagContexts "ProjectName" and "Name", but drops
                        // "ProjectCode".
                        string tagContext = JoinContexts(context, tag);
                        if (state.FilterTags != null)
                        {
                            bool found = false;
                            foreach (string filterTag in state.FilterTags)
                            {
                                if (filterTag.IndexOf(tagContext, StringComparison.CurrentCultureIgnoreCase) != -1)
                                {
                                    found = true;
                                    break;
                                }
                            }

                            // Only this tag is skipped; the other tags of the same attribute are
                            // still checked.
                            if (!found)
                            {
                                continue;
                            }
                        }

                        IReplacementTag replacementTag;
                        replacementTag = replacements[tag];
                        // value is non-null at this point, so its ToString text is the default
                        // replacement value.
                        string s = value != null ? value.ToString() : string.Empty;
                        // A tag with a formatter class name replaces the ToString text with the
                        // formatter's output. The formatter gets the whole attribute, not just the
                        // value.
                        if (replacementTag != null && !string.IsNullOrEmpty(replacementTag.ClassName))
                        {
                            IReplacementFormatter formatter = replacementTag.GetReplacementFormatter();
                            if (formatter != null)
                            {
                                s = formatter.FormatReplacement(replacementTag.Tag, attribute);
                            }
                        }

                        // The tag context is used both as the key and as the context for the
                        // filter check. The raw attribute value goes along so nested IInfo values
                        // can be expanded.
                        AddRecursiveContextualisedTextReplacement(state, ref textReplacementObject,
                            tagContext, alignment,
                            new TextReplacement(
                                InfoLite.Instance(info),
                                context,
                                tagContext,
                                s,
                                false,
                                EntityUtil.GetAttributeId(attribute),
                                attribute.Value));
                    }
                }
            }
        }

        #endregion

        #region OneToMany Collection replacements

        /// <summary>
        /// Emits replacements for every item of a one-to-many attribute. First it builds
        /// primaryContexts, a map from each context to the items shown under it, from design-time
        /// overrides, contact, dependent, runtime, indirect and sibling contexts. Then it calls
        /// GetOne2ManyTextReplacements for each item under each needed context. Null or empty
        /// collections produce nothing.
        /// </summary>
        public void GetOne2ManyCollectionTextReplacements(TextReplacementState state, string context,
            OneToManyReplacementAlignment alignment,
            IInfo info, IDataDrivenAttribute attribute, ref TextReplacementObject textReplacementObject)
        {
            List<IDataDrivenOneToManyInfo> collection = attribute.Value as List<IDataDrivenOneToManyInfo>;
            if (collection == null || collection.Count == 0)
            {
                return;
            }

            // The caller's context is added after the design-time overrides, so it is always a key
            // even when the overrides list is empty.
            List<string> attributeContexts = DesignTimeContextOverrides(state, context, info, attribute);
            AddContext(context, attributeContexts);
            // A model-level ordinal alignment overrides the caller's alignment for this
            // collection. The name is parsed case-insensitively, and a name that is not a member
            // of the enum makes Enum.Parse throw.
            string value = OneToManyHelper.GetModelAttribute(attribute.Model, OneToManyConstants.ORDINAL_ALIGNMENT);
            OneToManyReplacementAlignment curAlignment = alignment;
            alignment = !string.IsNullOrEmpty(value)
                ? (OneToManyReplacementAlignment)Enum.Parse(typeof(OneToManyReplacementAlignment), value, true)
                : alignment;

            string sOrdinalStartingFrom = OneToManyHelper.GetModelAttribute(attribute.Model,
                OneToManyConstants.ORDINAL_STARTAT);
            // Every design-time context key starts out pointing at the same list instance, a copy
            // of the collection. An item added under one of these keys later therefore shows up
            // under all of them.
            Dictionary<string, List<IDataDrivenOneToManyInfo>> primaryContexts =
                new Dictionary<string, List<IDataDrivenOneToManyInfo>>();
            List<IDataDrivenOneToManyInfo> subList = new List<IDataDrivenOneToManyInfo>(collection);
            foreach (string containerContext in attributeContexts)
            {
                primaryContexts[containerContext] = subList;
            }


            // The dependent and ancestry flags are true only when the model text parses as a
            // boolean "true" (any case). Missing or unparsable text leaves them false.
            string dependentSVal =
                OneToManyHelper.GetModelAttribute(attribute.Model, OneToManyConstants.DEPENDENT_PREFIX);
            bool dependent = false;
            if (collection.Count > 0 && !string.IsNullOrEmpty(dependentSVal))
            {
                bool.TryParse(dependentSVal, out dependent);
            }

            string ancestorCheck = OneToManyHelper.GetModelAttribute(attribute.Model,
                OneToManyConstants.INHERITED_PREFIX_START);
            bool bCheckAncestry = false;
            if (collection.Count > 0 && !string.IsNullOrEmpty(ancestorCheck))
            {
                bool.TryParse(ancestorCheck, out bCheckAncestry);
            }

            List<string> indirectContextOverride = new List<string>();

            // Items are handled one by one. Each item adds itself to primaryContexts under its own
            // contexts, and in ancestry mode it records those contexts in the state before the
            // next item starts.
            foreach (IDataDrivenOneToManyInfo item in collection)
            {
                if (bCheckAncestry)
                {
                    // In ancestry mode an item already being visited higher up is skipped, which
                    // stops a record from expanding inside itself.
                    if (state.Ancestry.Contains(item))
                    {
                        continue;
                    }

                    state.StartVisit(item);
                }

                // Non-dependent items use a single empty suffix, so they sit under the plain
                // context. Dependent items use the contact contexts of contacts they reference.
                List<string> contexts;
                if (!dependent)
                {
                    contexts = new List<string>();
                    contexts.Add(string.Empty);
                }
                else
                {
                    contexts = RuntimeDependentContextOverrides(state, item);
                }

                Dictionary<string, List<IDataDrivenOneToManyInfo>> recursiveContexts =
                    new Dictionary<string, List<IDataDrivenOneToManyInfo>>();

                // The parent used here is the first ancestry entry whose ID differs from the item.
                // Its runtime prefixes are joined in front of every current primary key.
                if (attribute.Model.Attributes.ContainsKey(OneToManyConstants.CONTACT_PREFIX))
                {
                    IDataDrivenInfo parentContextInfo = null;
                    for (int i = 0; i < state.Ancestry.Count; i++)
                    {
                        if (state.Ancestry.ElementAt(i).ID != item.ID)
                        {
                            parentContextInfo = state.Ancestry.ElementAt(i) as IDataDrivenInfo;
                            break;
                        }
                    }

                    if (parentContextInfo != null)
                    {
                        List<string> contactContexts = RuntimeContextOverrides(parentContextInfo,
                            OneToManyConstants.RUNTIME_PREFIX, state);
                        foreach (string containerContext in contactContexts)
                        {
                            foreach (string key in primaryContexts.Keys)
                            {
                                string contactContext = JoinContexts(containerContext, key);
                                if (!recursiveContexts.ContainsKey(contactContext))
                                {
                                    recursiveContexts.Add(contactContext,
                                        new List<IDataDrivenOneToManyInfo>());
                                }

                                if (!recursiveContexts[contactContext].Contains(item))
                                {
                                    recursiveContexts[contactContext].Add(item);
                                }
                            }
                        }
                    }
                }

                // Contact-derived contexts are merged in without duplicates. A new key takes the
                // recursive list instance itself.
                foreach (string key in recursiveContexts.Keys)
                {
                    if (primaryContexts.ContainsKey(key))
                    {
                        foreach (IDataDrivenOneToManyInfo value1 in recursiveContexts[key])
                        {
                            if (!primaryContexts[key].Contains(value1))
                            {
                                primaryContexts[key].Add(value1);
                            }
                        }
                    }
                    else
                    {
                        primaryContexts[key] = recursiveContexts[key];
                    }
                }

                // The item's own runtime-prefix contexts, for example from a role attribute
                // flagged as a runtime prefix, become further keys for this item.
                List<string> associatedContexts = RuntimeContextOverrides(item, state);
                if (dependent)
                {
                    // Only dependent collections look for indirect contexts, which are other
                    // contexts on paths that share one of this item's runtime contexts.
                    indirectContextOverride = RuntimeIndirectDependentContextOverrides(info, associatedContexts, state);
                }

                // The item is placed under the caller's context joined with each suffix. For a
                // non-dependent item the empty suffix leaves the context unchanged.
                foreach (string attContext in contexts)
                {
                    string jc = JoinContexts(context, attContext);
                    if (!primaryContexts.ContainsKey(jc))
                    {
                        primaryContexts.Add(jc, new List<IDataDrivenOneToManyInfo>());
                    }

                    if (!primaryContexts[jc].Contains(item))
                    {
                        primaryContexts[jc].Add(item);
                    }
                }

                foreach (string assoContext in associatedContexts)
                {
                    foreach (string attributeContext in contexts)
                    {
                        string jc = JoinContexts(assoContext, attributeContext);
                        if (!primaryContexts.ContainsKey(jc))
                        {
                            primaryContexts.Add(jc, new List<IDataDrivenOneToManyInfo>());
                        }

                        if (!primaryContexts[jc].Contains(item))
                        {
                            primaryContexts[jc].Add(item);
                        }
                    }
                }

                // Empty indirect contexts and empty suffixes are skipped, so a non-dependent item
                // (suffix "") never gets indirect keys.
                foreach (string indirectContext in indirectContextOverride)
                {
                    if (string.IsNullOrEmpty(indirectContext))
                    {
                        continue;
                    }

                    foreach (string attributeContext in contexts)
                    {
                        if (string.IsNullOrEmpty(attributeContext))
                        {
                            continue;
                        }
                        string jc = JoinContexts(indirectContext, attributeContext);
                        if (!primaryContexts.ContainsKey(jc))
                        {
                            primaryContexts.Add(jc, new List<IDataDrivenOneToManyInfo>());
                        }

                        if (!primaryContexts[jc].Contains(item))
                        {
                            primaryContexts[jc].Add(item);
                        }
                    }
                }

                if (bCheckAncestry)
                {
                    // The snapshot includes keys added by earlier items, so each item is
                    // registered under every context collected so far.
                    state.RegisterContext(item, primaryContexts.Keys.ToArray());
                    state.EndVisit(item);
                }
            }

            // Sibling contexts come from each item's sibling-prefix attributes. Each is joined to
            // every primary key, and the item is added to the resulting key.
            Dictionary<string, List<IDataDrivenOneToManyInfo>> siblings =
                new Dictionary<string, List<IDataDrivenOneToManyInfo>>();
            foreach (IDataDrivenOneToManyInfo item in collection)
            {
                List<string> runtimeSiblingContexts = RuntimeContextOverrides(item,
                    OneToManyConstants.SIBLING_PREFIX, state);
                foreach (string siblingContext in runtimeSiblingContexts)
                {
                    List<string> contextsToBeAdded = new List<string>();
                    foreach (string primaryContext in primaryContexts.Keys)
                    {
                        string jc = JoinContexts(primaryContext, siblingContext);
                        if (!contextsToBeAdded.Contains(jc))
                        {
                            contextsToBeAdded.Add(jc);
                        }
                    }

                    foreach (string ctxt in contextsToBeAdded)
                    {
                        if (!siblings.ContainsKey(ctxt))
                        {
                            siblings.Add(ctxt, new List<IDataDrivenOneToManyInfo>());
                        }

                        if (!siblings[ctxt].Contains(item))
                        {
                            siblings[ctxt].Add(item);
                        }
                    }
                }
            }

            // Sibling keys are merged into primaryContexts only after all items are processed.
            // Their presence also changes how non-Left alignments build replacement contexts
            // below.
            foreach (string siblingContext in siblings.Keys)
            {
                if (!primaryContexts.ContainsKey(siblingContext))
                {
                    primaryContexts.Add(siblingContext, new List<IDataDrivenOneToManyInfo>());
                }

                foreach (IDataDrivenOneToManyInfo sibling in siblings[siblingContext])
                {
                    if (!primaryContexts[siblingContext].Contains(sibling))
                    {
                        primaryContexts[siblingContext].Add(sibling);
                    }
                }
            }

            // Contexts that the filter tags and contexts do not need are skipped before any
            // visiting or ordinal is taken.
            foreach (string runtimeContext in primaryContexts.Keys)
            {
                if (!textReplacementObject.IsNeeded(runtimeContext, state.FilterTags, state.FilterContexts))
                {
                    continue;
                }

                if (!state.Visited.ContainsKey(attribute))
                {
                    state.Visited[attribute] = new List<string>();
                }

                // One display item can appear under many runtime contexts. Each pairing produces
                // at most one recursive replacement pass.
                foreach (IDataDrivenOneToManyInfo display in primaryContexts[runtimeContext])
                {
                    string containerContext = JoinContexts(runtimeContext, context);
                    string replacementContext = string.Empty;
                    if (alignment == OneToManyReplacementAlignment.Left)
                    {
                        // Left alignment puts the item's ordinal between the runtime context
                        // and the caller's context. "Contact" + ordinal 2 + "Name" gives
                        // "Contact2Name". The ordinal comes from the state and depends on what was
                        // numbered earlier under the same container.
                        replacementContext = string.Format("{0}{1}{2}", runtimeContext,
                            state.GetNextOrdinal(display, containerContext, sOrdinalStartingFrom), context);
                    }
                    else
                    {
                        // None and other alignments join the caller's context only when there
                        // are no siblings, the contexts differ and the item is not already
                        // registered under the runtime context. Otherwise the runtime context is
                        // used alone.
                        replacementContext = siblings.Count == 0 && string.Compare(context, runtimeContext) != 0 &&
                                             !state.GetContexts(display).Contains(runtimeContext)
                            ? JoinContexts(runtimeContext, context)
                            : runtimeContext;
                    }

                    // Replacement contexts longer than 200 characters are dropped, which caps how
                    // far repeated joining can grow a key.
                    if (replacementContext.Length > 200)
                    {
                        continue;
                    }

                    // the one2many attribute will return the same DataDrivenOneToManyInfo instance when querying for different contexts 
                    // this is because only one attrib is saved in database, for example a project has a one2many contact attribute, 
                    // this one2many attribute could contain a list with one contact object which we need to support 
                    // Project = <<Project:PRIMARY>>, <<Project:SECONDARY.CONTACTS:OrdinalRange(1)>>
                    // these two textreplacements should share the same contact instance
                    // so we need to track if we've visited this object and also if used by this parent dd info in another context
                    // if so we only have to add the new context(s) to the existing object

                    string visited = string.Format("{0}:{1}", display.ID, replacementContext);
                    // The marker is the item ID and the replacement context, for example
                    // "42:Contact2". A repeat of the same pair for this attribute is skipped.
                    if (state.Visited[attribute].Contains(visited))
                    {
                        continue;
                    }

                    //– check for cyclic dependencies using IInfo's Ancestry list
                    if (state.Ancestry.Contains(display))
                    {
                        //exclude from replacments as otherwise one2many attribute relationships can cause infinate loops
                        continue;
                    }

                    // The marker is recorded before recursion, so a nested path that reaches the
                    // same item and context stops here.
                    state.Visited[attribute].Add(visited);

                    // In ancestry mode the item is pushed onto the ancestry for the duration of
                    // the nested call, so its own collections cannot loop back to it.
                    if (bCheckAncestry)
                    {
                        state.RegisterContext(display, runtimeContext);
                        state.StartVisit(display);
                    }

                    // Registering the replacement context lets later lookups through
                    // state.GetContexts find this item under the name it was emitted with.
                    state.RegisterContext(display, replacementContext);

                    //check for impersonated parent attributes
                    IDataDrivenAttribute parentAttribute = EntityUtil.GetAttribute(KnownDataDrivenEntities.ENTITY,
                        display);
                    // Holds the temporary keys added to the parent entity so they can be removed
                    // after the nested call.
                    List<string> impersonatedAttributeIds = new List<string>();
                    if (parentAttribute != null && parentAttribute.Value is IDataDrivenInfo &&
                        state.HasImpersonateAttributes(display.Model))
                    {
                        // Only impersonate attributes whose model sets the entity-impersonation
                        // flag are copied onto the parent entity, each under a fresh GUID key so
                        // it cannot clash with an existing key.
                        List<IDataDrivenAttribute> impersonateAttributes = state.GetImpersonateAttributes(display);
                        foreach (IDataDrivenAttribute impersonateAttribute in impersonateAttributes)
                        {
                            if (impersonateAttribute.Model.Attributes.GetBoolean(
                                OneToManyConstants.IMPERSONATE_ENTITY_ATTRIBUTE,
                                false))
                            {
                                //Add parent attribute to parentAtribute entity temporarily
                                string tempId = Guid.NewGuid().ToString();
                                ((parentAttribute.Value as IDataDrivenInfo).AttributePairs)
                                    .Add(tempId, impersonateAttribute);
                                impersonatedAttributeIds.Add(tempId);
                            }
                        }
                    }

                    // The nested pass runs while the temporary parent attributes are present, so
                    // the item's replacements can read them.
                    GetOne2ManyTextReplacements(state, replacementContext, display, alignment,
                        ref textReplacementObject);
                    // The collection entry is keyed by the runtime context, not the replacement
                    // context, so items appear grouped by their runtime context.
                    textReplacementObject.AddCollection(runtimeContext,
                        InfoLite.Instance(display));

                    //Remove parent attributes
                    if (impersonatedAttributeIds.Count > 0)
                    {
                        // Removing by the same GUID keys puts the parent entity's attribute set
                        // back as it was before this item.
                        foreach (string impersonateId in impersonatedAttributeIds)
                        {
                            (parentAttribute.Value as IDataDrivenInfo).AttributePairs.Remove(impersonateId);
                        }
                    }

                    // Pairs with StartVisit above, so the ancestry is the same after each display
                    // item as before it.
                    if (bCheckAncestry)
                    {
                        state.EndVisit(display);
                    }
                }
            }

            alignment = curAlignment;
        }

        #endregion

        #region one2hmany

        /// <summary>
        /// Emits the replacements for one one-to-many item under the given context. It works in
        /// three phases: impersonated values are filled from ancestors, each replacement attribute
        /// is turned into replacements or nested collection passes, and the model's composite
        /// replacements are added. Keys are shaped by alignment and by ordinals drawn from the
        /// state.
        /// </summary>
        public void GetOne2ManyTextReplacements(TextReplacementState state,
            string context, IDataDrivenOneToManyInfo info, OneToManyReplacementAlignment alignment,
            ref TextReplacementObject textReplacementObject)
        {
            //check for impersonators
            foreach (IDataDrivenAttribute a in state.GetReplacementAttributes(info))
            {
                // An attribute naming an impersonated parent attribute takes its value from the
                // nearest ancestor that has an attribute of that name. The search follows
                // state.Ancestry's enumeration order and skips the item itself.
                string impersonateParentAttributeName =
                    a.Model.Attributes.GetString(OneToManyConstants.IMPERSONATE_PARENT_ATTRIBUTE,
                        string.Empty);
                if (!string.IsNullOrEmpty(impersonateParentAttributeName))
                {
                    //locate an ancestor with this attribute name
                    IInfo[] ancestry = state.Ancestry.ToArray();
                    int i = 0;
                    object impersonateValue = null;

                    while (impersonateValue == null && i < ancestry.Length)
                    {
                        i = i + 1;
                        if (ancestry[i - 1] == info)
                        {
                            //impersonation is attempting to impersonate itself 
                            continue;
                        }

                        IDataDrivenAttribute attr = EntityUtil.GetAttribute(impersonateParentAttributeName,
                            ancestry[i - 1] as IDataDrivenInfo);
                        // The search stops at the first ancestor that has the attribute, even if
                        // its value is null. In that case nothing is copied.
                        if (attr != null)
                        {
                            impersonateValue = attr.Value;
                            break;
                        }
                    }

                    if (impersonateValue != null)
                    {
                        // The copied value stays on the attribute after this call, so the loop
                        // below and any later pass see the impersonated value.
                        a.Value = impersonateValue;
                    }
                }
            }

            //individual attributes
            IUserInfo userInfo = null;

            // Replacement attributes are fetched again, so this loop sees the values set by
            // impersonation above.
            foreach (IDataDrivenAttribute attribute in state.GetReplacementAttributes(info))
            {
                object value = attribute.Value;
                if (value == null)
                {
                    continue;
                }

                // if this attribute value is date and time then display it in the user timezone
                if (value is DateTime && (DateTime)value > DateTimeUtil.MIN_VALUE)
                {
                    if (userInfo == null)
                    {
                        userInfo = state.User;
                    }

                    if (userInfo != null)
                    {
                        if (EntityUtil.IsDateAndTimeDateAttribute(attribute.Model) && !state.Visited.ContainsKey(attribute))
                        {
                            state.Visited[attribute] = new List<string>();
                            value = attribute.Value = TimeZoneInfo.ConvertTime((DateTime)value, userInfo.Timezone);
                        }
                    }
                }

                AttributeReplacements replacements = attribute.Model.Replacements;
                if (replacements == null)
                {
                    continue;
                }

                // Tag keys may hold several tags separated by semicolons. The empty tag is the
                // bare attribute, which gets the collection-level handling below.
                foreach (string tag in replacements.Keys)
                {
                    if (string.IsNullOrEmpty(tag))
                    {
                        if (value is List<IDataDrivenOneToManyInfo>)
                        {
                            // A passthrough collection is expanded under the item's own context,
                            // with this item as the parent info.
                            if (HasProperty(attribute.Model, OneToManyConstants.PASSTHROUGH_PREFIX))
                            {
                                GetOne2ManyCollectionTextReplacements(state, context, alignment, info, attribute,
                                    ref textReplacementObject);
                            }

                            // An impersonate attribute names another attribute on the item. This
                            // attribute is copied into every element of that collection under its
                            // model name, then that collection is expanded.
                            if (!string.IsNullOrEmpty(
                                attribute.Model.Attributes.GetString(OneToManyConstants.IMPERSONATE_ATTRIBUTE,
                                    string.Empty)))
                            {
                                IDataDrivenAttribute impersonatedAttribute =
                                    ((IDataDrivenInfo)info)[
                                        attribute.Model.Attributes.GetString(
                                            OneToManyConstants.IMPERSONATE_ATTRIBUTE)];
                                OneToManyCollection impersonatedCollection = impersonatedAttribute != null
                                    ? impersonatedAttribute.Value as OneToManyCollection
                                    : null;

                                if (impersonatedCollection != null && impersonatedCollection.Count > 0)
                                {
                                    for (int c = 0; c < impersonatedCollection.Count; c++)
                                    {
                                        IDataDrivenOneToManyInfo collectionItem = impersonatedCollection[c];
                                        collectionItem.AttributePairs[attribute.Model.Name] = attribute;
                                    }

                                    GetOne2ManyCollectionTextReplacements(state, context, alignment, info,
                                        impersonatedAttribute, ref textReplacementObject);
                                }
                            }

                            // Inherited collections, and collections whose design-time overrides
                            // are all non-empty, are expanded with an empty context so the
                            // overrides stand alone rather than under the item's context.
                            List<string> designTimeContextOverrides = DesignTimeContextOverrides(state,
                                context, info,
                                attribute);

                            if (HasProperty(attribute.Model, OneToManyConstants.INHERITED_PREFIX) ||
                                (!designTimeContextOverrides.Contains(string.Empty) &&
                                 designTimeContextOverrides.Count != 0))
                            {
                                GetOne2ManyCollectionTextReplacements(state, string.Empty, alignment, info,
                                    attribute,
                                    ref textReplacementObject);
                            }

                            // A sibling collection with exactly one element is also expanded under
                            // each of that element's runtime contexts joined to the item's
                            // context.
                            if (attribute.Model.Attributes.GetBoolean(OneToManyConstants.SIBLING_PREFIX,
                                    false) &&
                                (value as List<IDataDrivenOneToManyInfo>).Count == 1)
                            {
                                List<string> contexts =
                                    RuntimeContextOverrides(
                                        (value as List<IDataDrivenOneToManyInfo>)[0], state);
                                foreach (String c in contexts)
                                {
                                    GetOne2ManyCollectionTextReplacements(state, JoinContexts(context, c), alignment,
                                        info, attribute,
                                        ref textReplacementObject);
                                }
                            }
                        }

                        // With an empty tag, only IInfo values go on to the per-tag step. Other
                        // values, including plain one-to-many lists, stop here.
                        if (!(value is IInfo))
                        {
                            continue;
                        }
                    }

                    string[] tags = tag.Split(';');
                    foreach (string t in tags)
                    {
                        if (value is List<IDataDrivenOneToManyInfo>)
                        {
                            // A sibling-flagged collection is expanded once per runtime context of
                            // each element, under the item's context joined with that runtime
                            // context.
                            if (attribute.Model.Attributes.GetBoolean(OneToManyConstants.SIBLING_PREFIX, false))
                            {
                                foreach (IDataDrivenInfo siblingParentInfo in
                                         (List<IDataDrivenOneToManyInfo>)value)
                                {
                                    List<string> contexts =
                                        RuntimeContextOverrides(siblingParentInfo, state);
                                    foreach (String c in contexts)
                                    {
                                        GetOne2ManyCollectionTextReplacements(state, JoinContexts(context, c),
                                            alignment, info,
                                            attribute, ref textReplacementObject);
                                    }
                                }
                            }

                            // A child-flagged collection is expanded one element at a time. Each
                            // element is wrapped in a single-item collection on a fresh attribute
                            // with the same model and the same FKId, so each child gets its own
                            // runtime context.
                            if (attribute.Model.Attributes.GetBoolean(OneToManyConstants.CHILD_PREFIX, false))
                            {
                                foreach (IDataDrivenInfo childParentInfo in
                                         (List<IDataDrivenOneToManyInfo>)value)
                                {
                                    List<string> contexts =
                                        RuntimeContextOverrides(childParentInfo, state);
                                    foreach (String c in contexts)
                                    {
                                        OneToManyCollection clone =
                                            new OneToManyCollection(
                                                (value as OneToManyCollection)
                                                .FKId);
                                        clone.Add(childParentInfo);
                                        DataDrivenAttribute overrideAttribute = new DataDrivenAttribute(
                                            attribute.Model, info);
                                        overrideAttribute.Value = clone;
                                        GetOne2ManyCollectionTextReplacements(state, JoinContexts(context, c),
                                            alignment,
                                            info, overrideAttribute,
                                            ref textReplacementObject);
                                    }
                                }
                            }

                            // If the tag equals the context, ignoring case, the context is used as
                            // is. Otherwise they are joined, for example "Project" and "Contacts"
                            // give "ProjectContacts".
                            string s = string.Compare(context, t, true) == 0
                                ? context
                                : JoinContexts(context, t);
                            GetOne2ManyCollectionTextReplacements(state, s, alignment, info, attribute,
                                ref textReplacementObject);
                        }
                        else
                        {
                            // The empty prefix always gives the plain key. An ordinal prefix may
                            // be added below.
                            List<string> prefixes = new List<string> { string.Empty };

                            // Non-empty contexts under a prefix ancestor also get an
                            // ordinal-numbered key. None alignment keeps only the bare key.
                            if (!string.IsNullOrEmpty(context)
                                && !(attribute.Value is IDataDrivenInfo))
                            {
                                // The ordinal is drawn from the state even under None alignment,
                                // so the counter for this ancestor and context still advances when
                                // no numbered key is emitted.
                                IInfo ancestor = state.CurrentPrefixAncestor;
                                if (ancestor != null)
                                {
                                    string ordinal =
                                        state.GetNextOrdinal(ancestor, context, "1").ToString();

                                    if (alignment != OneToManyReplacementAlignment.None)
                                    {
                                        prefixes.Add(ordinal);
                                    }
                                }
                            }

                            foreach (string prefix in prefixes)
                            {
                                string key = t;
                                string newContext = context;
                                if (!string.IsNullOrEmpty(context))
                                {
                                    // Where the ordinal prefix goes depends on alignment. With
                                    // context "Contact", tag "Name" and prefix "2", Left
                                    // gives "2ContactName", Right gives "ContactName2", default
                                    // gives "Contact2Name" and None gives "ContactName".
                                    switch (alignment)
                                    {
                                        case OneToManyReplacementAlignment.Left:
                                            key = string.Format("{0}{1}{2}", prefix, context, t);
                                            newContext = JoinContexts(prefix.ToString(), context);
                                            break;
                                        case OneToManyReplacementAlignment.Right:
                                            key = string.Format("{0}{1}{2}", context, t, prefix);
                                            newContext = JoinContexts(context, prefix.ToString());
                                            break;
                                        case OneToManyReplacementAlignment.None:
                                            key = string.Format("{0}{1}", context, t);
                                            newContext = context;
                                            break;
                                        default:
                                            key = string.Format("{0}{1}{2}", context, prefix, t);
                                            newContext = JoinContexts(context, prefix.ToString());
                                            break;
                                    }
                                }

                                // The formatter is looked up by the single tag t, so each
                                // semicolon-separated tag can format differently.
                                IReplacementTag replacementTag = replacements[t];
                                string s = value != null ? value.ToString() : string.Empty;
                                if (replacementTag != null &&
                                    !string.IsNullOrEmpty(replacementTag.ClassName))
                                {
                                    IReplacementFormatter formatter =
                                        replacementTag.GetReplacementFormatter();
                                    if (formatter != null)
                                    {
                                        s = formatter.FormatReplacement(replacementTag.Tag, attribute);
                                    }
                                }

                                // The shaped key is both the replacement's key and the context
                                // passed on for nested IInfo expansion.
                                AddRecursiveContextualisedTextReplacement(state, ref textReplacementObject,
                                    key, alignment,
                                    new TextReplacement(
                                        InfoLite.Instance(info),
                                        newContext,
                                        key,
                                        s,
                                        false,
                                        EntityUtil.GetAttributeId(attribute),
                                        attribute.Value));
                            }
                        }
                    }
                }
            }

            // composite replacements

            foreach (IDataDrivenCompositeReplacement compositeReplacement in
                     info.Model.CompositeReplacements)
            {
                // Each composite replacement returns a table of key to value computed from the
                // item. Every value is turned into a string with ToString.
                Hashtable compositeReplacements =
                    compositeReplacement.GetReplacements(info);

                // One lightweight copy of the item is shared by every composite replacement
                // emitted for this composite.
                InfoLite infoLite = InfoLite.Instance(info);
                foreach (string key in compositeReplacements.Keys)
                {
                    // Composite values are always emitted both bare and numbered, whatever the
                    // alignment. None yields the same key twice. Each key also takes a fresh
                    // ordinal from the state.
                    List<string> prefixes = new List<string> { string.Empty, state.GetNextOrdinal(info, context, "1").ToString() };
                    // With an empty context neither prefix changes the key, so the same bare key
                    // is added twice.
                    foreach (var prefix in prefixes)
                    {
                        string contextKey = key;
                        string newContext = context;
                        if (!string.IsNullOrEmpty(context))
                        {
                            switch (alignment)
                            {
                                case OneToManyReplacementAlignment.Left:
                                    contextKey = string.Format("{0}{1}{2}", prefix, context, key);
                                    newContext = JoinContexts(prefix.ToString(), context);
                                    break;
                                case OneToManyReplacementAlignment.Right:
                                    contextKey = string.Format("{0}{1}{2}", context, key, prefix);
                                    newContext = JoinContexts(context, prefix.ToString());
                                    break;
                                case OneToManyReplacementAlignment.None:
                                    contextKey = string.Format("{0}{1}", context, key);
                                    newContext = context;
                                    break;
                                default:
                                    contextKey = string.Format("{0}{1}{2}", context, prefix, key);
                                    newContext = JoinContexts(context, prefix.ToString());
                                    break;
                            }
                        }

                        AddRecursiveContextualisedTextReplacement(state, ref textReplacementObject,
                            contextKey, alignment,
                            new TextReplacement(
                                infoLite,
                                newContext,
                                contextKey,
                                compositeReplacements[key].ToString()));
                    }
                }
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Adds one replacement, subject to the filters, and then expands its original value if
        /// that value is a record. Every scalar path in this class ends here.
        /// </summary>
        protected void AddRecursiveContextualisedTextReplacement(TextReplacementState state,
            ref TextReplacementObject textReplacementObject, string context, OneToManyReplacementAlignment alignment,
            TextReplacement value)
        {
            // With no filter tags every replacement is kept. With filter tags it is kept only if
            // the target reports its context as needed.
            bool contextRequired = state.FilterTags == null;
            if (state.FilterTags != null)
            {
                if (textReplacementObject.IsNeeded(value.Context, state.FilterTags, state.FilterContexts))
                {
                    contextRequired = true;
                }
            }

            if (contextRequired)
            {
                textReplacementObject.Add(value);
            }

            //when resolving supervisor contexts, the client object could be supervisor for the user who has the required contacts attribute
            //so we need to ensure the attribute's context includes the correct prefix
            if (value.OriginalValue is IInfo)
            {
                // The nested expansion runs even when the replacement itself was filtered out,
                // because nested keys can still match the filters.
                textReplacementObject.Merge(TextReplacementController.Instance
                    .GetContextualisedReplacements(state, context, alignment, value.OriginalValue as IInfo));
            }
        }

        /// <summary>
        /// Adds the composite replacements of info with the context simply prefixed, with no
        /// alignment or ordinal. For example "Client" and "FullAddress" give "ClientFullAddress".
        /// </summary>
        protected void GetCompositeTextReplacements(string context, IDataDrivenInfo info,
            ref TextReplacementObject textReplacementObject)
        {
            InfoLite infoLite = InfoLite.Instance(info);
            foreach (IDataDrivenCompositeReplacement compositeReplacement in info.Model.CompositeReplacements)
            {
                Hashtable compositeReplacements = compositeReplacement.GetReplacements(info);

                foreach (string key in compositeReplacements.Keys)
                {
                    string contextKey = string.Format("{0}{1}", context, key);
                    textReplacementObject.Add(
                        new TextReplacement(infoLite, contextKey, compositeReplacements[key].ToString()));
                }
            }
        }

        /// <summary>
        /// Collects the contexts a client record can be referenced by and registers them on the
        /// state for that client. These are the caller's context, the category, each replacement
        /// alias bare and under the context, the aliases of a case source, and runtime-prefix
        /// values on the source's attributes.
        /// </summary>
        protected List<string> ClientContexts(TextReplacementState state, string context, IClientInfo clientInfo)
        {
            // Clients without a category fall back to the generic client constant.
            string category = clientInfo.Model.Category;
            if (string.IsNullOrEmpty(clientInfo.Model.Category))
            {
                category = ClientConstants.CLIENT;
            }

            // Each addition is normalised and de-duplicated. With an empty context, category
            // "Client" and aliases "Customer;Buyer", the list becomes "", "Client", "Customer",
            // "Buyer", because joining with "" returns the other side.
            List<string> clientContexts = new List<string>();
            AddContext(context, clientContexts);
            AddContext(JoinContexts(context, category), clientContexts);
            string[] aliases = clientInfo.ReplacementAlias.Split(';');
            foreach (string alias in aliases)
            {
                AddContext(alias, clientContexts);
                AddContext(JoinContexts(context, alias), clientContexts);
            }

            // Case aliases are added only when the source is a case and its model has a non-empty
            // alias string.
            if (state.Source is IDataDrivenCaseInfo && !string.IsNullOrEmpty((state.Source as IDataDrivenCaseInfo).Model.Alias))
            {
                aliases = (state.Source as IDataDrivenCaseInfo).Model.Alias.Split(';');
                foreach (string alias in aliases)
                {
                    AddContext(alias, clientContexts);
                }
            }

            // Only source attributes whose client-runtime flag reads "True" (any case) contribute.
            // Strings, string lists and one-to-many items are the value shapes read.
            foreach (IDataDrivenAttribute attribute in (state.Source as IDataDrivenInfo).Attributes)
            {
                string clientRuntimePrefix =
                    OneToManyHelper.GetModelAttribute(attribute.Model, OneToManyConstants.CLIENT_RUNTIME_PREFIX);

                if (string.IsNullOrEmpty(clientRuntimePrefix) ||
                    string.Compare(clientRuntimePrefix, true.ToString(), true) != 0)
                {
                    continue;
                }

                if (attribute.Value is string)
                {
                    AddContext(attribute.Value as string, clientContexts);
                }
                else if (attribute.Value is List<string>)
                {
                    foreach (string str in attribute.Value as List<string>)
                    {
                        AddContext(str, clientContexts);
                    }
                }
                else if (attribute.Value is List<IDataDrivenOneToManyInfo>)
                {
                    List<IDataDrivenOneToManyInfo> oneToManyCollection =
                        attribute.Value as List<IDataDrivenOneToManyInfo>;
                    foreach (IDataDrivenOneToManyInfo info in oneToManyCollection)
                    {
                        List<string> contexts =
                            RuntimeContextOverrides(info, state);
                        foreach (String c in contexts)
                        {
                            AddContext(c, clientContexts);
                        }
                    }
                }
            }

            // The client is registered under the full list, so later GetContexts lookups for it
            // return these names.
            state.RegisterContext(clientInfo, clientContexts);

            return clientContexts;
        }

        public List<string> CaseContexts(IInfo source, string context, IDataDrivenCaseInfo caseInfo)
        {
            // case runtime overrides are not evaluated
            return new List<string>();
        }

        /// <summary>
        /// Builds the contexts a contact may be referenced by. These are the contact model name,
        /// the given context, the contact category's replacement prefix, and runtime and
        /// contact-category overrides from the contact and from its nearest different-ID ancestor.
        /// The order of additions is the order of the returned list.
        /// </summary>
        protected List<string> ContactContexts(TextReplacementState state, string context,
            IDataDrivenInfo entityInfo)
        {
            List<string> contexts = new List<string>();
            AddContext(DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CONTACT).ModelName, contexts);
            if (!string.IsNullOrEmpty(context))
            {
                AddContext(context, contexts);
            }

            // The category attribute contributes only when it holds an int other than the invalid
            // ID.
            IDataDrivenAttribute attribute = EntityUtil.GetAttribute(KnownContactAttributeRoles.CATEGORY, entityInfo);
            if (attribute != null)
            {
                if (attribute.Value is int && (int)attribute.Value != InfoBase.INVALID_ID)
                {
                    int categoryId = (int)attribute.Value;
                    // A category missing from the static cache is loaded from the session and
                    // cached only if found, so an unknown ID is looked up again on every call.
                    if (!contactCategoryCache.Contains(categoryId))
                    {
                        IContactCategoryInfo contactCategoryInfo =
                            ContactCategoryMgmtSessionSingleton.Session.GetContactCategoryByID(categoryId);
                        if (contactCategoryInfo != null)
                        {
                            contactCategoryCache.Add(contactCategoryInfo);
                        }
                    }

                    if (contactCategoryCache.Contains(categoryId))
                    {
                        IContactCategoryInfo contactCategoryInfo = contactCategoryCache[categoryId] as IContactCategoryInfo;
                        if (contactCategoryInfo != null)
                        {
                            // An empty category prefix adds nothing. AddContext would also drop a
                            // case-insensitive duplicate.
                            if (!string.IsNullOrEmpty(contactCategoryInfo.ReplacementPrefix) && !contexts.Contains(contactCategoryInfo.ReplacementPrefix))
                            {
                                AddContext(contactCategoryInfo.ReplacementPrefix, contexts);
                            }
                        }
                    }
                }
            }

            // this is the parent context object
            IDataDrivenInfo parentContextInfo = null;
            // The parent is the first ancestry entry with a different ID, so the contact itself,
            // if present in the ancestry, is passed over.
            for (int i = 0; i < state.Ancestry.Count; i++)
            {
                if (state.Ancestry.ElementAt(i).ID != entityInfo.ID)
                {
                    parentContextInfo = state.Ancestry.ElementAt(i) as IDataDrivenInfo;
                    break;
                }
            }

            // Runtime results are copied into this list through AddContexts, so the list cached in
            // the state is not extended here.
            AddContexts(RuntimeContextOverrides(entityInfo, OneToManyConstants.RUNTIME_PREFIX, state),
                contexts);
            AddContexts(RuntimeContextOverrides(entityInfo, OneToManyConstants.RUNTIME_CONTACT_CATEGORY,
                state), contexts);
            if (parentContextInfo != null)
            {
                AddContexts(RuntimeContextOverrides(parentContextInfo, OneToManyConstants.RUNTIME_CONTACT_CATEGORY,
                    state), contexts);
            }

            return contexts;
        }

        /// <summary>
        /// True only when the model attribute text equals "True" ignoring case. Missing, empty or
        /// other text gives false.
        /// </summary>
        protected bool HasProperty(IDataDrivenAttributeModel model, string property)
        {
            string s = OneToManyHelper.GetModelAttribute(model, property);
            return !string.IsNullOrEmpty(s) && string.Compare(s, true.ToString(), true) == 0;
        }

        /// <summary>
        /// Picks the design-time contexts for an attribute. The first matching flag decides:
        /// runtime prefix gives an empty list, inherited gives the current prefix ancestor's
        /// registered contexts, client or contact prefix gives those builders' contexts when info
        /// has the matching type, and otherwise the parent prefix or a static-prefix tag list is
        /// used.
        /// </summary>
        protected List<string> DesignTimeContextOverrides(TextReplacementState state, string context, IInfo info,
            IDataDrivenAttribute attribute)
        {
            List<string> contexts = new List<string>();
            string sPrefix =
                OneToManyHelper.GetModelAttribute(attribute.Model, OneToManyConstants.RUNTIME_PREFIX);
            if (!string.IsNullOrEmpty(sPrefix) && string.Compare(sPrefix,
                    bool.TrueString, true) == 0)
            {
                // An empty list tells callers to rely on runtime contexts of the items instead of
                // any design-time name.
                return new List<string>(); // context override will by provided by current Info instance
            }

            sPrefix = OneToManyHelper.GetModelAttribute(attribute.Model,
                OneToManyConstants.INHERITED_PREFIX);
            if (!string.IsNullOrEmpty(sPrefix) && string.Compare(sPrefix,
                    bool.TrueString, true) == 0)
            {
                // With no prefix ancestor on the state, inherited attributes have no design-time
                // contexts.
                return state.CurrentPrefixAncestor == null
                    ? new List<string>()
                    : state.GetContexts(state.CurrentPrefixAncestor);
            }

            sPrefix = OneToManyHelper.GetModelAttribute(attribute.Model,
                OneToManyConstants.CLIENT_PREFIX);
            // The client and contact flags apply only when info is of the matching type. Otherwise
            // the checks fall through to the parent prefix.
            if (!string.IsNullOrEmpty(sPrefix) && string.Compare(sPrefix,
                    bool.TrueString, true) == 0 && info is IClientInfo)
            {
                return ClientContexts(state, string.Empty, info as IClientInfo);
            }

            sPrefix = OneToManyHelper.GetModelAttribute(attribute.Model,
                OneToManyConstants.CONTACT_PREFIX);
            if (!string.IsNullOrEmpty(sPrefix) && string.Compare(sPrefix,
                    bool.TrueString, true) == 0 && info is IDataDrivenInfo)
            {
                return ContactContexts(state, string.Empty, info as IDataDrivenInfo);
            }

            // A parent prefix may hold several semicolon-separated contexts and is used as is.
            sPrefix = OneToManyHelper.GetModelAttribute(attribute.Model,
                OneToManyConstants.PARENT_PREFIX);
            if (string.IsNullOrEmpty(sPrefix))
            {
                // Without a parent prefix, each replacement tag is prefixed with the static
                // prefix. Static "Proj" and tags "Name" and "Code" give "ProjName;ProjCode".
                string sStaticPrefix = OneToManyHelper.GetModelAttribute(attribute.Model,
                    OneToManyConstants.STATIC_PREFIX);
                StringBuilder builder = new StringBuilder();
                List<string> tags = new List<string>(attribute.Model.Replacements.Keys);

                for (int i = 0; i < tags.Count; i++)
                {
                    if (i != 0)
                    {
                        builder.Append(";");
                    }

                    builder.AppendFormat("{0}{1}", sStaticPrefix, tags[i]);
                }

                sPrefix = builder.ToString();
            }

            // An empty prefix string yields a single empty context, so the result is never empty
            // on this path.
            AddContexts(new List<string>(!string.IsNullOrEmpty(sPrefix)
                    ? sPrefix.Split(';')
                    : new[] { string.Empty }),
                contexts);

            return contexts;
        }

        /// <summary>
        /// Shorthand for the runtime-prefix property.
        /// </summary>
        protected List<string> RuntimeContextOverrides(IDataDrivenInfo info, TextReplacementState state)
        {
            return RuntimeContextOverrides(info, OneToManyConstants.RUNTIME_PREFIX, state);
        }

        /// <summary>
        /// Returns the contexts that info supplies through attributes flagged with property, cached
        /// in state by "ID:property". The values are made alphanumeric and de-duplicated. Each
        /// context ending in digits also adds its digit-free stem.
        /// </summary>
        protected List<string> RuntimeContextOverrides(IDataDrivenInfo info, string property,
            TextReplacementState state)
        {
            List<string> contexts = new List<string>();

            // A null info, for example a non-data-driven parent passed through an as-cast, gives
            // an empty list.
            if (info == null)
            {
                return contexts;
            }

            string key = string.Format("{0}:{1}", info.ID, property);
            if (state.RuntimeContexts.ContainsKey(key))
            {
                // The cached list instance itself is returned, shared by every caller with the
                // same ID and property.
                return state.RuntimeContexts[key];
            }

            // The empty list is cached before the attributes are read, so a nested call reaching
            // the same ID and property gets the in-progress list instead of recursing forever.
            state.RuntimeContexts[key] = contexts;

            List<IDataDrivenAttribute> attributes =
                OneToManyHelper.GetAttributesByPropertyAndValue(property, bool.TrueString, info);
            foreach (IDataDrivenAttribute attribute in attributes)
            {
                if (attribute == null)
                {
                    continue;
                }

                // String values are stripped to alphanumerics. A value that strips to nothing adds
                // no context.
                if (attribute.Value is string && !string.IsNullOrEmpty(attribute.Value as string))
                {
                    // strip special characters from contexts
                    string s = OneToManyHelper.ToAlphaNumeric(attribute.Value as string);
                    if (!string.IsNullOrEmpty(s))
                    {
                        AddContext(s, contexts);
                    }
                }
                else if (attribute.Value is int)
                {
                    // Integer values are used as their decimal text.
                    AddContext(Convert.ToString(attribute.Value), contexts);
                }
                else if (attribute.Value is List<string>)
                {
                    foreach (string aV in attribute.Value as List<string>)
                    {
                        string s = OneToManyHelper.ToAlphaNumeric(aV);
                        if (!string.IsNullOrEmpty(s))
                        {
                            AddContext(s, contexts);
                        }
                    }
                }
                else if (attribute.Value is List<IDataDrivenOneToManyInfo>)
                {
                    List<IDataDrivenOneToManyInfo> oneToManyCollection =
                        attribute.Value as List<IDataDrivenOneToManyInfo>;
                    foreach (IDataDrivenOneToManyInfo childInfo in oneToManyCollection)
                    {
                        // Recurses through nested one-to-many items with the same property. A
                        // record reached again under this property returns the list already cached
                        // for it.
                        foreach (String c in RuntimeContextOverrides(childInfo, property, state))
                        {
                            if (!string.IsNullOrEmpty(c))
                            {
                                AddContext(c, contexts);
                            }
                        }
                    }
                }
            }

            List<string> prefixes = new List<string>();
            //Add numbered prefixes
            foreach (string context in contexts)
            {
                // This scan finds where the trailing run of digits starts. For "Contact12" it
                // stops at index 7, so the stem is "Contact".
                int lastDigitIdx = context.Length - 1;
                while (lastDigitIdx >= 0)
                {
                    if (!Char.IsDigit(context[lastDigitIdx]))
                    {
                        lastDigitIdx++;
                        break;
                    }

                    lastDigitIdx--;
                }

                // All-digit contexts such as "12" end at -1 and contexts with no trailing digits
                // end at Length, and both are skipped. Only a non-empty stem followed by digits
                // adds a prefix.
                if (lastDigitIdx <= 0 || lastDigitIdx == context.Length)
                {
                    continue;
                }

                string prefix = context.Substring(0, lastDigitIdx);
                if (!prefixes.Contains(prefix))
                {
                    prefixes.Add(prefix);
                }
            }

            // Stems go after every full context, so "Contact1" and "Contact2" give "Contact1",
            // "Contact2", "Contact".
            contexts.AddRange(prefixes);

            state.RuntimeContexts[key] = contexts;

            return contexts;
        }

        /// <summary>
        /// Returns the contexts on info's context paths that share at least one context with
        /// contexts, other than those shared ones. Matching ignores case and the result has no
        /// duplicates. For example, contexts ["Buyer"] and path ["Buyer", "Lead"] give ["Lead"].
        /// </summary>
        protected List<string> RuntimeIndirectDependentContextOverrides(IInfo info,
            List<string> contexts, TextReplacementState state)
        {
            List<string> returnContexts = new List<string>();

            // Each path is the context list of one non-dependent item found under info.
            List<List<string>> contextList = BuildContextList(info as IDataDrivenInfo, state);
            foreach (List<string> path in contextList)
            {
                bool hasMatchingPathContext = false;
                foreach (string context in path)
                {
                    foreach (string containerContext in contexts)
                    {
                        if (String.Compare(context, containerContext, true) == 0)
                        {
                            hasMatchingPathContext = true;
                            break;
                        }
                    }

                    if (hasMatchingPathContext)
                    {
                        break;
                    }
                }

                // Only paths with at least one shared context contribute. All of that path's
                // unshared contexts are added.
                if (hasMatchingPathContext)
                {
                    foreach (string context in path)
                    {
                        bool bExists = false;
                        foreach (string containerContext in contexts)
                        {
                            if (String.Compare(context, containerContext, true) == 0)
                            {
                                bExists = true;
                                break;
                            }
                        }

                        if (bExists)
                        {
                            continue;
                        }

                        bExists = false;
                        foreach (string returnContext in returnContexts)
                        {
                            if (String.Compare(returnContext, context, true) == 0)
                            {
                                bExists = true;
                                break;
                            }
                        }

                        if (!bExists)
                        {
                            returnContexts.Add(context);
                        }
                    }
                }
            }

            return returnContexts;
        }

        /// <summary>
        /// Collects, for every non-dependent item in info's one-to-many attributes, the item's
        /// runtime contexts as one path. It also descends into attributes holding a single record.
        /// A null info gives an empty result.
        /// </summary>
        private List<List<string>> BuildContextList(IDataDrivenInfo info, TextReplacementState state)
        {
            List<List<string>> returnList = new List<List<string>>();
            if (info == null)
            {
                return returnList;
            }

            foreach (IDataDrivenAttribute attribute in info.Attributes)
            {
                if (attribute.Value is List<IDataDrivenOneToManyInfo>)
                {
                    List<IDataDrivenOneToManyInfo> collection =
                        attribute.Value as List<IDataDrivenOneToManyInfo>;
                    if (collection == null || collection.Count == 0)
                    {
                        continue;
                    }

                    Dictionary<string, List<IDataDrivenOneToManyInfo>> primaryContexts =
                        new Dictionary<string, List<IDataDrivenOneToManyInfo>>();
                    // The dependent flag is read from the attribute model, so all items of one
                    // attribute are either skipped or kept together.
                    foreach (IDataDrivenOneToManyInfo item in collection)
                    {
                        string dependentSVal =
                            OneToManyHelper.GetModelAttribute(attribute.Model, OneToManyConstants.DEPENDENT_PREFIX);
                        bool dependent = !string.IsNullOrEmpty(dependentSVal) &&
                                         string.Compare(dependentSVal, bool.TrueString, true) == 0;

                        if (dependent)
                        {
                            continue;
                        }

                        List<string> contexts = RuntimeContextOverrides(item, state);
                        foreach (string tmpContext in contexts)
                        {
                            if (!primaryContexts.ContainsKey(tmpContext))
                            {
                                primaryContexts.Add(tmpContext, new List<IDataDrivenOneToManyInfo>());
                            }

                            primaryContexts[tmpContext].Add(item);
                        }

                        // A context is dropped when another context is it followed by a number.
                        // ["Contact1", "Contact"] becomes ["Contact1"], which removes the stems
                        // that RuntimeContextOverrides appends.
                        List<string> pruneContext = new List<string>();
                        foreach (string context in contexts)
                        {
                            bool bAdd = true;
                            foreach (string compContext in contexts)
                            {
                                // The remainder after the shared start is trimmed before parsing,
                                // so "Contact 1" also counts as a numbered form of "Contact".
                                if (compContext.Length > context.Length && compContext.StartsWith(context))
                                {
                                    string strD = compContext.Substring(context.Length,
                                        compContext.Length - context.Length);
                                    strD = strD.Trim();
                                    int d = -1;
                                    if (Int32.TryParse(strD, out d))
                                    {
                                        bAdd = false;
                                        break;
                                    }
                                }
                            }

                            if (bAdd)
                            {
                                pruneContext.Add(context);
                            }
                        }

                        if (pruneContext.Count > 0)
                        {
                            returnList.Add(pruneContext);
                        }
                    }
                }
                else if (attribute.Value is IInfo)
                {
                    // Nested records are searched recursively. Their paths are added flat, beside
                    // the paths of this level.
                    foreach (List<string> subPath in BuildContextList(attribute.Value as IDataDrivenInfo, state))
                    {
                        if (subPath.Count > 0)
                        {
                            returnList.Add(subPath);
                        }
                    }
                }
            }

            return returnList;
        }

        /// <summary>
        /// Gathers contact contexts for every attribute of the item that holds a contact record.
        /// The model ID is compared to the contact entity without regard to case. Duplicates across
        /// contacts are merged.
        /// </summary>
        protected List<string> RuntimeDependentContextOverrides(TextReplacementState state,
            IDataDrivenOneToManyInfo one2ManyInfo)
        {
            List<string> contexts = new List<string>();
            foreach (IDataDrivenAttribute attribute in one2ManyInfo.Attributes)
            {
                if (attribute.Value is IDataDrivenInfo &&
                    string.Compare((attribute.Value as IDataDrivenInfo).ModelId,
                        KnownDataDrivenEntities.CONTACT, true) == 0)
                {
                    AddContexts(ContactContexts(state, string.Empty,
                            attribute.Value as IDataDrivenInfo),
                        contexts);
                }
            }

            return contexts;
        }

        /// <summary>
        /// Adds a context after normalising it. The empty-string alias becomes "" and spaces are
        /// removed, so "Primary Contact" is stored as "PrimaryContact". The add is skipped if an
        /// equal context, ignoring case, is already present.
        /// </summary>
        protected void AddContext(string context, List<string> contexts)
        {
            context = CheckForEmpty(context).Replace(" ", string.Empty);
            foreach (string aContext in contexts)
            {
                if (string.Compare(aContext, context, true) == 0)
                {
                    return;
                }
            }

            contexts.Add(context);
        }

        /// <summary>
        /// Appends each source context to dcontexts through AddContext, so the same normalising and
        /// de-duplication apply. The source list is not changed.
        /// </summary>
        public void AddContexts(List<string> contexts, List<string> dcontexts)
        {
            foreach (string context in contexts)
            {
                AddContext(context, dcontexts);
            }
        }

        /// <summary>
        /// Combines two contexts without repeating one inside the other. If either contains the
        /// other, the longer is returned, for example "ProjectContactName" and "Contact" give
        /// "ProjectContactName". Otherwise the two are concatenated, so "Contact" and "Name" give
        /// "ContactName".
        /// </summary>
        protected string JoinContexts(string parent, string child)
        {
            string context = string.Empty;

            // Only this equality test ignores case. The containment tests below are
            // case-sensitive, so "contact" and "ContactName" give "contactContactName".
            if (string.Compare(parent, child, true) == 0)
            {
                context = parent;
            }
            else if (parent.StartsWith(child) || parent.EndsWith(child))
            {
                context = parent;
            }
            else if (!parent.StartsWith(child) && !parent.EndsWith(child) && parent.Contains(child))
            {
                context = parent;
            }
            else if (child.StartsWith(parent) || child.EndsWith(parent))
            {
                context = child;
            }
            else if (!child.StartsWith(parent) && !child.EndsWith(parent) && child.Contains(parent))
            {
                context = child;
            }
            else
            {
                // An empty parent or child never reaches this branch, because every string starts
                // with "", so the other side is returned unchanged.
                context = string.Format("{0}{1}", parent, child);
            }

            return context;
        }

        /// <summary>
        /// Maps the configured empty-string alias, ignoring case, to a real empty string. Any other
        /// value is returned unchanged.
        /// </summary>
        protected string CheckForEmpty(string context)
        {
            return string.Compare(context, ClientConstants.EMPTYSTRING_ALIAS, true) == 0 ? string.Empty : context;
        }

        #endregion

        #region fields

        public static readonly string CURRENT_DATE = "CurrentDate";
        public static readonly string CURRENT_DATE_WITH_SUFFIX = "CurrentDateWithSuffix";
        public static readonly string CURRENT_DATE_WITHOUT_SUFFIX = "CurrentDateWithoutSuffix";
        public static readonly string CURRENT_TIME = "CurrentTime";
        public static readonly string CURRENT_DAY = "CurrentDay";
        public static readonly string CURRENT_DAYDD = "CurrentDayDD";
        public static readonly string CURRENT_DAY_OF_WEEK = "CurrentDayOfWeek";
        public static readonly string CURRENT_MONTH = "CurrentMonth";
        public static readonly string CURRENT_MONTHMM = "CurrentMonthMM";
        public static readonly string CURRENT_MONTHMMM = "CurrentMonthMMM";
        public static readonly string CURRENT_MONTH_OF_YEAR = "CurrentMonthOfYear";
        public static readonly string CURRENT_YEAR = "CurrentYear";
        public static readonly string CURRENT_YEARYY = "CurrentYearYY";
        public static readonly string CURRENT_YEAR_TEXT = "CurrentYearText";
        public static readonly string CURRENT_YEAR_TEXT_AND = "CurrentYearTextAndSeparated";
        public static readonly string CURRENT_YEARYY_TEXT = "CurrentYearYYText";
        public static readonly string CURRENT_YEAR_MONTH_MM_DAY_DD = "CurrentYearMMDD";
        public static readonly string EMPTY = "Empty";
        public static readonly string EMPTY_STRING = "EmptyString";
        public static readonly string PASS_THROUGH = "PassThrough";
        public static readonly string EMAIL_ID = "EvolveEmailID";
        /// <summary>
        /// Static cache of contact categories shared by every instance of this class and of derived
        /// classes. ContactContexts reads it by category ID and fills it on a miss.
        /// </summary>
        public static InfoCache contactCategoryCache = InfoCache.GetCache(typeof(IContactCategoryInfo));

        #endregion
    }
}
