/*
 * Produces the case's text replacements, which are the name and value pairs that fill
 * placeholders. Convert first finds the case's client: it uses the client attribute if one is set,
 * otherwise it looks the client up by ClientId in the session on the client side or in persistence
 * on the server side. It merges the replacements of that client and of every client linked through
 * "toClient". Then, between StartVisit and EndVisit, it adds the case's own attributes, composites
 * and fixed fields. Before the client pass, SubstituteAttributeSettings may rewrite flags on the
 * client's one-to-many items, and case attributes may be lent to the client's entity attribute for
 * that pass only. HandleReverseAlias rewrites third-party aliases before
 * AddCaseThirdPartyReplacements builds third-party replacements.
 */
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven.Persistence;
using CMS.Business.Util;
using CMS.Config;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace CMS.Business.Tag
{
    public class CaseTextReplacementController : TextReplacementControllerBase, ITextReplacementController
    {
        private static string APPEND_CASE_CONTEXT_TO_CLIENT_CONTEXT = "AppendCaseContextToClientContext";
        public CaseTextReplacementController()
        {
        }

        #region ITextReplacementController implementation
        /// <summary>
        /// Returns false only when info is not an ICaseInfo, which tells the caller that this
        /// controller did not handle it. Every other path returns true.
        /// </summary>
        public bool Convert(TextReplacementState state, IInfo info, string context, OneToManyReplacementAlignment alignment, ref TextReplacementObject textReplacementObject)
        {
            ICaseInfo ci = info as ICaseInfo;
            if (ci == null)
            {
                return false;
            }
            TextReplacementLogUtil.Debug(string.Format("Case Convert({0})", info.ID));
            var ddCaseInfo = info as IDataDrivenCaseInfo;
            /// Register for changes
            var ddCaseClientAttribute = EntityUtil.GetAttribute(KnownClientAttributeRoles.CASE_CLIENT_ATTRIBUTE, ddCaseInfo);
            IDataDrivenInfo client = null;
            // A client already held on the case's client attribute is reused, so nothing is
            // fetched again.
            if (ddCaseClientAttribute != null && ddCaseClientAttribute.Value is IClientInfo)
            {
                client = ddCaseClientAttribute.Value as IClientInfo;
            }
            else
            {
                if (!ExecutionSpace.ServerSide)
                {
                    client = ClientMgmtSessionSingleton.Session.GetClientByID(ci.ClientId);
                }
                else
                {
                    client = DataDrivenEntityPersistence.Instance.FindByPrimaryKey(DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT), ci.ClientId, null);
                }
            }
            // The client is registered for changes before the null check, so this only runs for a
            // client that was found.
            if (client != null)
            {
                client.RegisterForChanges();
            }
            if (client == null)
            {
                CMSLogger.Logger.ErrorFormat("The Client for {0} with ID {1} does not exits.", ci.Name, ci.ClientId);
                // Returns true even though nothing was added, so the case counts as converted
                // without any replacements.
                return true;
            }
            // This runs before the client replacements are built, so any selection flags it sets
            // on the client's one-to-many items show up in that output.
            SubstituteAttributeSettings(ddCaseInfo, client);
            // If the client attribute collection is impersonating the entity attribute we need to impersonate the case attributes as well. 
            IDataDrivenAttribute clientEntityAttributeData = EntityUtil.GetAttribute(KnownDataDrivenEntities.ENTITY, client);
            List<string> caseAttributes = new List<string>();
            // Case attributes marked to impersonate the entity attribute are added to the client's
            // entity attribute pairs under fresh GUID keys. The client pass at the merge below
            // then sees them as entity attributes, and the loop after it removes them again by
            // those keys.
            if (clientEntityAttributeData != null && clientEntityAttributeData.Value is IDataDrivenInfo)
            {
                foreach (IDataDrivenAttribute attribute in ddCaseInfo.Attributes)
                {
                    if (attribute.Model.Attributes.GetBoolean(OneToManyConstants.IMPERSONATE_ENTITY_ATTRIBUTE))
                    {
                        string name = Guid.NewGuid().ToString();
                        ((clientEntityAttributeData.Value as IDataDrivenInfo).AttributePairs as ANullableDictionary<string, IDataDrivenAttribute>).Add(name, attribute);
                        caseAttributes.Add(name);
                    }
                }
            }
            textReplacementObject.Merge(TextReplacementController.Instance.GetContextualisedReplacements(state, context, alignment, client));
            // Remove Case attributes
            if (caseAttributes.Count > 0)
            {
                foreach (string guid in caseAttributes)
                {
                    ((clientEntityAttributeData.Value as IDataDrivenInfo).AttributePairs as ANullableDictionary<string, IDataDrivenAttribute>).Remove(guid);
                }
            }

            // Every client linked through the "toClient" association is loaded by primary key and
            // contributes its replacements in the same context.
            List<IDDInfoDescriptor> clientsToResolve = client.GetAssocations("toClient");
            foreach (IDDInfoDescriptor descriptor in clientsToResolve)
            {
                textReplacementObject.Merge(TextReplacementController.Instance.GetContextualisedReplacements(state, context, alignment, DataDrivenEntityPersistence.Instance.FindByPrimaryKey(DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT), descriptor.ID, null)));
            }
            // The visit is opened only after all client passes, so only the case's own
            // replacements below fall inside it. EndVisit closes it before the method returns.
            state.StartVisit(ci);
            InfoLite caseLite = InfoLite.Instance(ci);
            if (CMSConfigurationSettings.GetConfigBoolean("cms.use.undertakings", true))
            {
                // Spaces are removed from the configured name, so "Undertaking Ref" becomes the
                // field "UndertakingRef". The setting is on by default.
                string undertakingName = CMSConfigurationSettings.RemoteAppSettings.GetConfigString("cms.undertaking.name", "Undertaking").Replace(" ", string.Empty);
                textReplacementObject.Add(new TextReplacement(caseLite, context, undertakingName, ci.Undertaking.ToString()));
            }
            GetAttributesTextReplacements(state, context, alignment, ddCaseInfo, state.GetReplacementAttributes(ddCaseInfo), textReplacementObject);
            GetCompositeTextReplacements(context, ddCaseInfo, ref textReplacementObject);
            // With CaseSingular "Matter", these fields are "MatterInstance" and "MatterCategory",
            // and they take the case model's Instance and Category.
            string instanceAttributeName = string.Format("{0}Instance", DomainCache.Domain.CaseSingular);
            string categoryAttributeName = string.Format("{0}Category", DomainCache.Domain.CaseSingular);
            textReplacementObject.Add(new TextReplacement(caseLite, context, instanceAttributeName, ddCaseInfo.Model.Instance));
            textReplacementObject.Add(new TextReplacement(caseLite, context, categoryAttributeName, ddCaseInfo.Model.Category));

            state.EndVisit(ci);

            return true;
        }
        #endregion

        /// <summary>
        /// Builds replacements for the third parties of the case held in state.Source, and does
        /// nothing if that source is not a data-driven case. Aliases are reversed first, so the
        /// third-party passes use the rewritten aliases.
        /// </summary>
        private void AddCaseThirdPartyReplacements(TextReplacementState state, string context, OneToManyReplacementAlignment alignment, ref TextReplacementObject textReplacementObject)
        {
            string newContext = string.Empty;

            IDataDrivenCaseInfo ddCaseInfo = state.Source as IDataDrivenCaseInfo;
            if (ddCaseInfo == null)
            {
                return;
            }
            HandleReverseAlias(context, ref ddCaseInfo);
            InfoLite caseLite = InfoLite.Instance(ddCaseInfo);
            foreach (string key in ddCaseInfo.ThirdPartyKeys)
            {
                IDataDrivenThirdPartyCollection ddTpCollection = ddCaseInfo.ThirdParties(key);
                if (ddTpCollection == null)
                {
                    continue;
                }
                foreach (ThirdPartyInfo ddTp in ddTpCollection.ThirdParties)
                {
                    textReplacementObject.Merge(TextReplacementController.Instance.GetContextualisedReplacements(state, context, alignment, ddTp));
                }
                foreach (IDataDrivenInfo ddCoinfo in ddTpCollection.Contacts.Values)
                {
                    textReplacementObject.Merge(TextReplacementController.Instance.GetContextualisedReplacements(state, context, alignment, ddCoinfo));
                }
                // Adds a count field for each key, so key "Witnesses" with two entries yields
                // "Witnesses.Count" = "2". Missing collections are skipped.
                textReplacementObject.Add(new TextReplacement(caseLite, context, string.Format("{0}.Count", key), ddTpCollection.Count.ToString()));
            }
        }

        /// <summary>
        /// Runs only when the case model's "ReverseAlias" role names an attribute whose value is
        /// boolean true. For each key with a non-empty collection, the first third party's model
        /// alias is put in front of the original context, and that result becomes the alias of
        /// every third party in the collection. For example, alias "Landlord" with context "Case"
        /// gives "LandlordCase".
        /// </summary>
        private void HandleReverseAlias(string context, ref IDataDrivenCaseInfo caseInfo)
        {
            bool reverseAlias = false;
            string reverseAliasAttributeName = caseInfo.Model.AttributeRoles["ReverseAlias"];
            if (!string.IsNullOrEmpty(reverseAliasAttributeName))
            {
                IDataDrivenAttribute reverseAliasAttribute = caseInfo[reverseAliasAttributeName];
                reverseAlias = (reverseAliasAttribute != null && reverseAliasAttribute.Value is bool && (bool)reverseAliasAttribute.Value);
            }
            if (reverseAlias)
            {
                string originalContext = context;
                foreach (string key in caseInfo.ThirdPartyKeys)
                {
                    IDataDrivenThirdPartyCollection coll = caseInfo.ThirdParties(key);
                    if (coll == null || coll.Count == 0)
                    {
                        // An empty or missing collection is skipped, so keys after it are still
                        // handled.
                        continue;
                    }
                    bool customReverseAlias = true;
                    // The suffix always comes from the original context. Only the prefix changes
                    // from key to key, because context is reassigned inside the loop.
                    string oldContext = originalContext;
                    string newContext;
                    if (coll.ThirdParties.Count > 0 && coll.ThirdParties[0] != null)
                    {
                        DataDrivenThirdParty ddp = coll.ThirdParties[0] as DataDrivenThirdParty;
                        // A first entry that is not a DataDrivenThirdParty with a model ends the
                        // whole method, so any keys after it are left unchanged.
                        if (ddp == null || ddp.Model == null)
                        {
                            return;
                        }
                        if (ddp.Model.Attributes.ContainsKey("ReverseAlias"))
                        {
                            try
                            {
                                // A value that does not parse as a boolean throws, and the catch
                                // keeps the default of true.
                                customReverseAlias = Boolean.Parse(ddp.Model.Attributes["ReverseAlias"].ToString());
                            }
                            catch (Exception) { }
                        }
                        if (customReverseAlias)
                        {
                            context = ddp.Model.Alias;
                        }
                        else
                        {
                            // A model that sets ReverseAlias to false leaves that key's aliases as
                            // they are.
                            continue;
                        }
                    }

                    newContext = string.Format("{0}{1}", context, oldContext);
                    foreach (DataDrivenThirdParty ddp in coll.ThirdParties)
                    {
                        ddp.Model.Alias = newContext;
                        if (ddp.Value is ThirdPartyInfo)
                        {
                            (ddp.Value as ThirdPartyInfo).Alias = newContext;
                        }
                    }
                    foreach (IDataDrivenInfo contactInfo in coll.Contacts.Values)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when the case's "EnableCommsSelection" attribute is boolean true. Each case
        /// attribute whose model setting "substitutetargetattribute" splits on ':' into exactly
        /// three parts defines one task. Part 1 names a collection on the client's entity
        /// attribute. Part 2 names the flag to set on each item. The attribute's integer value
        /// picks the item.
        /// </summary>
        private void SubstituteAttributeSettings(IDataDrivenCaseInfo ddCaseInfo, IDataDrivenInfo clientInfo)
        {
            bool enableCommsSelection = false;
            // retrieve via case role
            var attDescriptor = EntityUtil.GetAttribute("EnableCommsSelection", ddCaseInfo);
            if (attDescriptor != null && attDescriptor.Value is bool)
            {
                enableCommsSelection = (bool)attDescriptor.Value;
            }
            if (!enableCommsSelection)
            {
                return;
            }
            Dictionary<string, SubstituteTargetAttribute> settedSubstitutions = new Dictionary<string, SubstituteTargetAttribute>();
            foreach (IDataDrivenAttribute curentAttr in ddCaseInfo.Attributes)
            {
                if (curentAttr == null)
                    continue;
                string substituteOperation = curentAttr.Model.Attributes["substitutetargetattribute"];
                if (string.IsNullOrEmpty(substituteOperation))
                    continue;
                string[] parsedOperation = substituteOperation.Split(":".ToCharArray());
                if (parsedOperation.Count() != 3)
                    continue;
                // When several case attributes name the same collection, only the first one with
                // an integer value is kept. Values that do not parse as integers are skipped.
                if (!settedSubstitutions.ContainsKey(parsedOperation[1]))//attribute to represent
                {
                    int intValue;
                    if (curentAttr.Value != null && int.TryParse(curentAttr.Value.ToString(), out intValue))
                    {
                        settedSubstitutions.Add(parsedOperation[1], new SubstituteTargetAttribute(parsedOperation[0], parsedOperation[2], intValue));
                    }
                }
            }
            if (settedSubstitutions.Count() > 0)
            {
                IDataDrivenAttribute collectionAttribute = EntityUtil.GetAttribute(KnownDataDrivenEntities.ENTITY, clientInfo);
                if (collectionAttribute != null)
                {
                    foreach (KeyValuePair<string, SubstituteTargetAttribute> substitutionTask in settedSubstitutions)
                    {
                        IDataDrivenAttribute substituteSource = EntityUtil.GetAttribute(substitutionTask.Key, collectionAttribute.Value as IDataDrivenInfo);
                        if (substituteSource != null)
                        {
                            List<int> ids = ((substituteSource.Value as OneToManyCollection).Select(a => a.ID)).ToList();
                            // If the chosen id is not in the collection, the collection is left
                            // unchanged.
                            int index = ids.FindIndex(a => a == substitutionTask.Value.Id);
                            if (index < 0)
                            {
                                continue;
                            }
                            // Sets the flag on every item to whether its ID matches. For example,
                            // a task with value 7 on items with ids 3 and 7 sets item 3 to false
                            // and item 7 to true. Items whose ID does not parse as an integer, or
                            // that have no such flag attribute, are skipped.
                            foreach (IDataDrivenOneToManyInfo onetomanyInfo in (substituteSource.Value as OneToManyCollection))
                            {
                                IDataDrivenAttribute idAttribute = EntityUtil.GetAttribute(KnownEntityAttributeProperties.ID, onetomanyInfo);
                                int onetomanyInfoId;
                                if (int.TryParse(idAttribute.Value.ToString(), out onetomanyInfoId))
                                {
                                    IDataDrivenAttribute targetAttribute = EntityUtil.GetAttribute(substitutionTask.Value.TargetAttributeType, onetomanyInfo);
                                    if (targetAttribute != null)
                                    {
                                        targetAttribute.Value = onetomanyInfoId == substitutionTask.Value.Id;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Holds one parsed substitution: part 0, the flag attribute type from part 2, and the chosen
    /// item id.
    /// </summary>
    public class SubstituteTargetAttribute
    {
        public string TargetAttribute;
        public string TargetAttributeType;
        public int Id;
        public SubstituteTargetAttribute(string targetAttribute, string targetAttributetype, int id)
        {
            this.TargetAttribute = targetAttribute;
            this.TargetAttributeType = targetAttributetype;
            this.Id = id;
        }
    }
}
