/*
 * Builds the text-replacement values a document needs for a data-driven record and then cuts them
 * down to the tags that document actually uses. GetTextReplacements decompresses the document's
 * tag tree, collects simple tag names and collection contexts with Filters, and seeds empty
 * one-to-many collections with default items through AddReplacementDefaults. It then asks the
 * controller for replacements, appends plugin tags and answers, and can merge a child record's
 * values with the parent's. Trim rebuilds the result from the tag tree using Tags and
 * HandleCollectionTag, which share an encountered list so that each tag other than a WhenTag is
 * processed once per top-level walk. UpdateWithCurrentTags trims an existing object and then
 * overlays the user's values and the current date and time values.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CMS.Business.Archive.Util;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.DataDriven.Formatter;
using CMS.Business.Security.Shared;
using CMS.Business.Tag;
using CMS.Business.Tag.Language;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Data.User;
using CMS.Tag;

namespace CMS.Business.Tags
{
    /// <summary>
    /// Has no fields; every method works only on its arguments and on shared singletons, so one
    /// instance can serve any number of calls.
    /// </summary>
    public class TextReplacementManager : ITextReplacementManager
    {
        #region Public Methods

        /// <summary>
        /// Returns null when info is null, and also when any step throws (the exception is logged).
        /// A null userInfo is resolved from the logged-on user, null documentTagsRaw leaves the
        /// result untrimmed, and null answers are loaded from storage for info.
        /// </summary>
        public TextReplacementObject GetTextReplacements(IDataDrivenInfo info, IDataDrivenInfo childInfo, IUserInfo userInfo, byte[] documentTagsRaw, Dictionary<string, string> answers)
        {
            if (info == null)
            {
                return null;
            }

            if (userInfo == null)
            {
                // Server side reads the user by the logon context's user id; otherwise the
                // user-management session is asked for the authenticated user id.
                userInfo = ExecutionSpace.ServerSide ? UserDataSession.Instance.FindByPrimaryKey(UserLogonContextHelper.LogonContext.UserId) : UserMgmtSingleton.Session.GetUserByID(AuthenticatedUserId.LoggedOnUserId);
            }

            // Started before the try so the finally block can log the elapsed time whether the
            // work succeeds or an exception is caught.
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            try
            {
                CMSLogger.Logger.DebugFormat("Getting Text Replacement tags for {0}", info.ID);
                var textReplacementState = new TextReplacementState(info, userInfo);
                var tagNames = new List<string>();

                // The tag tree arrives zipped and serialised; with no bytes documentTags stays
                // null, and Trim then returns the replacement object unchanged.
                var documentTags = documentTagsRaw == null ? null : ZipUtil.DecompressSerialisedBytes<List<ITag>>(documentTagsRaw);

                // Get all the tag names for use later
                tagNames = TagNames(documentTags, new List<ITag>());

                // When the document has no tags, FilterTags and FilterContexts on the state are
                // left untouched.
                if (documentTags != null && documentTags.Count != 0)
                {
                    var tags = new List<string>();
                    var contexts = new List<string>();
                    Filters(documentTags, tags, contexts, new List<TagId>());

                    if (tags.Count != 0)
                    {
                        // Added only when at least one simple tag name was collected, so ordinal
                        // numbers are always requested alongside a non-empty filter, while an
                        // empty filter list stays empty.
                        tags.Add("OrdinalNumber");
                    }
                    textReplacementState.FilterTags = tags;
                    textReplacementState.FilterContexts = contexts;
                }

                // Defaults are added before the controller runs so that empty one-to-many
                // collections on info already hold a generated child item; plugin tags are then
                // appended under their own names.
                var textReplacementObject = TextReplacementController.Instance.GetReplacements(AddReplacementDefaults(info), userInfo, textReplacementState);
                GetPluginTags(ref textReplacementObject, ref info);
                if (answers == null)
                {
                    // The same answers dictionary is later handed to the child object, so both
                    // share one instance.
                    answers = TextReplacementUtil.Instance.Session.LoadAnswers(InfoLite.Instance(info));
                }
                textReplacementObject.Answers = answers;

                // Child path: builds the child's replacements with a fresh state whose visit
                // starts at the child, then borrows the parent values the child lacks and makes
                // the merged child object the result.
                if (childInfo != null)
                {
                    textReplacementState = new TextReplacementState(childInfo, userInfo);
                    textReplacementState.StartVisit(childInfo);

                    var childTextReplacementObject = TextReplacementController.Instance.GetReplacements(AddReplacementDefaults(childInfo), userInfo, textReplacementState);
                    childTextReplacementObject.Answers = textReplacementObject.Answers;

                    // InfoLite entries that the parent's family tree lists as dependencies of the
                    // child's id; parent values tied to these stay eligible even when their
                    // context overlaps.
                    var visitedChildren = textReplacementObject.RootFamilyTree.DependencyList(childInfo.ID);
                    var visitedContexts = new List<string>();

                    // First pass gathers the distinct, non-blank contexts of parent replacements
                    // whose info is a real (non-Empty) dependency of the child.
                    foreach (var key in textReplacementObject.Values.Keys)
                    {
                        foreach (var replacement in textReplacementObject.Values[key])
                        {
                            if (string.IsNullOrWhiteSpace(replacement.Context) || replacement.Info == InfoLite.Empty || !visitedChildren.Contains(replacement.Info) || visitedContexts.Contains(replacement.Context))
                            {
                                continue;
                            }

                            visitedContexts.Add(replacement.Context);
                        }
                    }

                    // Second pass copies parent replacements only for keys the child does not have
                    // and that the document uses, matched case-insensitively; for example a parent
                    // "ClientName" is copied when the child lacks it and the tag tree contains
                    // "clientname".
                    foreach (var key in textReplacementObject.Values.Keys)
                    {
                        if (childTextReplacementObject.Values.ContainsKey(key) || !tagNames.Contains(key, StringComparer.CurrentCultureIgnoreCase))
                        {
                            continue;
                        }

                        foreach (var replacement in textReplacementObject.Values[key])
                        {
                            var skip = false;
                            // A context overlaps when either string contains the other, e.g.
                            // "Address" and "Address.Line1"; overlapping replacements are dropped
                            // unless their info is itself one of the child's dependencies.
                            if (!string.IsNullOrWhiteSpace(replacement.Context))
                            {
                                foreach (var context in visitedContexts)
                                {
                                    if (string.IsNullOrWhiteSpace(context))
                                    {
                                        continue;
                                    }

                                    if (context.IndexOf(replacement.Context) != -1 || replacement.Context.IndexOf(context) != -1)
                                    {
                                        skip = true;
                                        break;
                                    }
                                }
                            }

                            if (skip && !visitedChildren.Contains(replacement.Info))
                            {
                                continue;
                            }

                            childTextReplacementObject.Add(replacement);
                        }
                    }

                    // The parent's tree is assigned before Finished runs and again after it, so
                    // the child object ends up carrying the parent's RootFamilyTree.
                    childTextReplacementObject.RootFamilyTree = textReplacementObject.RootFamilyTree;
                    childTextReplacementObject.Finished(InfoLite.Instance(childInfo));
                    childTextReplacementObject.RootFamilyTree = textReplacementObject.RootFamilyTree;
                    // Third pass adds each key still missing from the child with the parent's list
                    // itself (the same list reference), and swaps in the parent's list when every
                    // child value for the key is null or empty; a child list with zero entries
                    // also meets that test (0 equals 0) and is replaced.
                    foreach (var key in textReplacementObject.Values.Keys)
                    {
                        if (!childTextReplacementObject.Values.ContainsKey(key))
                        {
                            childTextReplacementObject.Values.Add(key, textReplacementObject.Values[key]);
                            continue;
                        }
                        if (childTextReplacementObject.Values[key].Where(a => string.IsNullOrEmpty(a.Value)).Count() == childTextReplacementObject.Values[key].Count())
                        {
                          childTextReplacementObject.Values[key] = textReplacementObject.Values[key];
                        }
                    }
                    // From here the merged child object stands in for the parent result.
                    textReplacementObject = childTextReplacementObject;
                }

                // Trim runs on whichever object won; its result is a new object unless
                // documentTags is null.
                return Trim(textReplacementObject, documentTags);
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
            finally
            {
                CMSLogger.Logger.DebugFormat("Competed in {0} milliseconds", stopwatch.ElapsedMilliseconds);
            }

            // Reached only after an exception was caught and logged, so callers must expect null
            // here.
            return null;
        }

        /// <summary>
        /// Turns each plugin-supplied tag into a replacement on a placeholder InfoLite (id 0, empty
        /// strings), using the tag's alias as its context. A replacement is appended to an existing
        /// list with the same name, so repeated names build up several entries rather than
        /// replacing one.
        /// </summary>
        private void GetPluginTags(ref TextReplacementObject textReplacementObject, ref IDataDrivenInfo info)
        {
            var textPluginReplacements = new List<ITag>();

            textPluginReplacements = DocumentLibraryUtil.Instance.Assembly.GetAdditionalTags(ref info);

            foreach (var textPlugin in textPluginReplacements)
            {
                // The placeholder InfoLite and empty second argument mean these values are not
                // tied to any stored record.
                var replacement = new TextReplacement(InfoLite.Instance(0, string.Empty, string.Empty), string.Empty, textPlugin.Name, textPlugin.Value);
                replacement.Context = textPlugin.Alias;
                if (!textReplacementObject.Values.ContainsKey(textPlugin.Name))
                {
                    textReplacementObject.Values.Add(textPlugin.Name, new List<TextReplacement>() { replacement });
                }
                else
                {
                    textReplacementObject.Values[textPlugin.Name].Add(replacement);
                }
            }
        }

        /// <summary>
        /// Trims to documentTags first, then overlays values. A key is overwritten only when it
        /// holds exactly one entry, so multi-entry keys such as collection items are left alone,
        /// and missing keys are added. If the user step throws, the exception is discarded and the
        /// date values are still applied.
        /// </summary>
        public static TextReplacementObject UpdateWithCurrentTags(TextReplacementObject textReplacementObject, IUserInfo userInfo, List<ITag> documentTags)
        {
            textReplacementObject = Trim(textReplacementObject, documentTags);

            try
            {
                if (userInfo != null)
                {
                    // User values are built into a separate object keyed by the user, using the
                    // current-tag bucket and the default ordinal alignment; only its Simple values
                    // are merged back.
                    var userTextReplacementObject = new TextReplacementObject(InfoLite.Instance(userInfo));
                    var userTextReplacementController = new UserTextReplacementController();
                    userTextReplacementController.Convert(new TextReplacementState(userInfo, userInfo), userInfo, TagConstants.CURRENT_TAG_BUCKET_KEY, DataDriven.OneToManyConstants.DEFAULT_ORDINAL_ALIGNMENT, ref userTextReplacementObject);

                    foreach (var replacement in userTextReplacementObject.Simple.Values)
                    {
                        if (textReplacementObject.Values.ContainsKey(replacement.Name) && textReplacementObject.Values[replacement.Name].Count == 1)
                        {
                            textReplacementObject.Values[replacement.Name][0] = replacement;
                        }
                        else if (!textReplacementObject.Values.ContainsKey(replacement.Name))
                        {
                            textReplacementObject.Add(replacement);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }

            // Each entry is a pair: index 0 is the display text and index 1 is the typed value
            // whose runtime type is also stored on the replacement.
            var currentValues = new Dictionary<string, List<object>>();

            currentValues[TextReplacementControllerBase.CURRENT_DATE_WITH_SUFFIX] = new List<object>() { DateTimeUtil.LongDateWithSuffix, DateTime.Now };
            currentValues[TextReplacementControllerBase.CURRENT_DATE_WITHOUT_SUFFIX] = new List<object>() { DateTimeUtil.LongDateWithoutSuffix, DateTime.Now };
            // DayOfWeek as its enum number, Sunday 0 through Saturday 6, so a Wednesday gives the
            // text "3" and the integer 3.
            currentValues[TextReplacementControllerBase.CURRENT_DAY_OF_WEEK] = new List<object>() { Convert.ToString((int)DateTime.Now.DayOfWeek), (int)DateTime.Now.DayOfWeek };
            currentValues[TextReplacementControllerBase.CURRENT_MONTH_OF_YEAR] = new List<object>() { Convert.ToString(DateTime.Now.Month), DateTime.Now.Month };
            currentValues[TextReplacementControllerBase.CURRENT_DATE] = new List<object>() { DateTimeUtil.LongDate, DateTime.Now };
            currentValues[TextReplacementControllerBase.CURRENT_TIME] = new List<object>() { DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ddMMMyyyyHHmmsstt)), DateTime.Now };
            // Display text is the day name or two-digit day, while the typed value is the
            // DayOfWeek enum in both cases.
            currentValues[TextReplacementControllerBase.CURRENT_DAY] = new List<object>() { DateTime.Now.ToString("dddd"), DateTime.Now.DayOfWeek };
            currentValues[TextReplacementControllerBase.CURRENT_DAYDD] = new List<object>() { DateTime.Now.ToString("dd"), DateTime.Now.DayOfWeek };
            currentValues[TextReplacementControllerBase.CURRENT_MONTH] = new List<object>() { DateTime.Now.ToString("MMMM"), DateTime.Now.Month };
            currentValues[TextReplacementControllerBase.CURRENT_MONTHMM] = new List<object>() { DateTime.Now.ToString("MM"), DateTime.Now.Month };
            currentValues[TextReplacementControllerBase.CURRENT_YEAR] = new List<object>() { DateTime.Now.ToString("yyyy"), DateTime.Now.Year };
            currentValues[TextReplacementControllerBase.CURRENT_YEARYY] = new List<object>() { DateTime.Now.ToString("yy"), DateTime.Now.Year };
            // The year is spelled out through the currency formatter with empty unit names and a
            // space or " and " as joiner; the typed value stays the numeric year.
            currentValues[TextReplacementControllerBase.CURRENT_YEAR_TEXT] = new List<object>() { new CurrencyTextTagFormatter().SpellCurrency(DateTime.Now.ToString("yyyy"), string.Empty, string.Empty, " ", true), DateTime.Now.Year };
            currentValues[TextReplacementControllerBase.CURRENT_YEAR_TEXT_AND] = new List<object>() { new CurrencyTextTagFormatter().SpellCurrency(DateTime.Now.ToString("yyyy"), string.Empty, string.Empty, " and ", true), DateTime.Now.Year };
            currentValues[TextReplacementControllerBase.CURRENT_YEARYY_TEXT] = new List<object>() { new CurrencyTextTagFormatter().SpellCurrency(DateTime.Now.ToString("yy"), string.Empty, string.Empty, " ", true), DateTime.Now.Year };
            // Eight-digit year, month and day text, while the typed value is only the day of the
            // month.
            currentValues[TextReplacementControllerBase.CURRENT_YEAR_MONTH_MM_DAY_DD] = new List<object>() { DateTime.Now.ToString("yyyyMMdd"), DateTime.Now.Day };

            foreach (var key in currentValues.Keys)
            {
                // Index 0 gives the string value; index 1 and its GetType() supply the typed value
                // and type, with the not-from-record flag set to false.
                var textReplacement = new TextReplacement(InfoLite.Empty, string.Empty, key, Convert.ToString(currentValues[key][0]), false, currentValues[key][1], currentValues[key][1].GetType());
                if (textReplacementObject.Values.ContainsKey(key) && textReplacementObject.Values[key].Count == 1)
                {
                    textReplacementObject.Values[key][0] = textReplacement;
                }
                else if (!textReplacementObject.Values.ContainsKey(key))
                {
                    textReplacementObject.Add(textReplacement);
                }
            }

            return textReplacementObject;
        }

        /// <summary>
        /// Data-driven infos are changed in place and returned; anything else passes through
        /// untouched. Generated ids count down from BASE_DEFAULT_INFO_ID so each generated item and
        /// collection gets its own id, and the walk runs between BeginUpdate and EndUpdate when
        /// info is an ADataDrivenInfo.
        /// </summary>
        public static IInfo AddReplacementDefaults(IInfo info)
        {
            var dinfo = info as IDataDrivenInfo;

            if (dinfo == null)
            {
                return info;
            }

            var nextId = InfoLite.BASE_DEFAULT_INFO_ID;
            if (dinfo is ADataDrivenInfo)
            {
                (dinfo as ADataDrivenInfo).BeginUpdate();
            }
            // Fresh path stacks, a case-insensitive model cache and no substitute map start each
            // top-level walk.
            AddReplacementDefaults(ref dinfo, ref nextId, new Stack<string>(), new Stack<int>(), new Dictionary<string, IDataDrivenModel>(StringComparer.OrdinalIgnoreCase), null);
            if (dinfo is ADataDrivenInfo)
            {
                (dinfo as ADataDrivenInfo).EndUpdate();
            }
            return dinfo;
        }

        /// <summary>
        /// Recursive walk over related infos and one-to-many collections. visitedInfos stops cycles
        /// by info id, visitedModels stops an empty collection being seeded with a model already on
        /// the current path (a model whose empty collection uses that same model is not seeded),
        /// cleanedModels keeps blanked model copies for the whole walk, and nextId counts downward
        /// across all levels.
        /// </summary>
        public static void AddReplacementDefaults(ref IDataDrivenInfo info, ref int nextId, Stack<string> visitedModels, Stack<int> visitedInfos, Dictionary<string, IDataDrivenModel> cleanedModels, Dictionary<string, SubstituteTargetAttribute> substituteTargetAttribute = null)
        {
           // Guard against cyclical references

            if (visitedInfos.Contains(info.ID))
            {
                return;
            }

            try
            {
                // Every push is undone in the finally block, so the stacks hold only the current
                // path; the same info reached through two separate branches is processed twice.
                visitedInfos.Push(info.ID);
                visitedModels.Push(info.Model.ID);

                foreach (var attribute in info.Attributes)
                {
                    if (attribute.Value is IDataDrivenInfo)
                    {
                        // A related info is descended into only when its attribute model carries a
                        // substitutetargetattribute spec; without one, the map is reset to empty
                        // and that related info is not visited.
                        var substituteAttributes = attribute.Model.Attributes["substitutetargetattribute"];
                        if (substituteAttributes == null)
                            substituteTargetAttribute = new Dictionary<string, SubstituteTargetAttribute>();
                        else
                        {
                            substituteTargetAttribute = LoadSubstituteAttributes(info, substituteAttributes);
                            var af = attribute.Value as IDataDrivenInfo;
                            AddReplacementDefaults(ref af, ref nextId, visitedModels, visitedInfos, cleanedModels, substituteTargetAttribute);
                        }
                    }
                    else if (attribute.Value is OneToManyCollection)
                    {
                        var collection = attribute.Value as OneToManyCollection;

                        // Set up auto generated defaults, by adding a child item to 1:* collections and setting up the defaults, the collection shouldn't be empty
                        if (collection.Count == 0)
                        {
                            // Seeding needs a model name from the attribute's SqlClass, skips
                            // known entities, and skips models already on the current path.
                            var modelName = EntityUtil.GetAttributeProperty(attribute.Model.SqlClass, OneToManyConstants.MODEL);
                            if (!string.IsNullOrEmpty(modelName) && !EntityUtil.IsKnownEntity(modelName) && !visitedModels.Contains(modelName))
                            {
                                // Clone the model so we don't have to seed a new repository by doing it this way we only have to seed the repository once for the profile and all subsequent models will be pulled from association rules.
                                if (!cleanedModels.ContainsKey(modelName))
                                {
                                    // Each model is deep-copied once per walk with every attribute
                                    // default blanked; if the cache has no such model, this
                                    // attribute is skipped and the collection stays empty.
                                    var model = EntityUtil.DeepCopy<IDataDrivenModel>(DDMdlCache.Instance.GetModel(modelName));
                                    if (model == null)
                                    {
                                        continue;
                                    }

                                    foreach (var attributeModel in model.AttributeModels)
                                    {
                                        attributeModel.DefaultValue = string.Empty;
                                    }

                                    cleanedModels[modelName] = model;
                                }

                                // The generated item is flagged with the default attribute set to
                                // true, and each attribute marked preferred.sibling is set to
                                // true.
                                var ninfo = DDMdlCache.Instance.MakeInstance(cleanedModels[modelName], true);

                                var defaultAttribute = new DataDrivenAttribute(new DataDrivenAttributeModel(), ninfo);
                                defaultAttribute.Model.Name = TextReplacementConstants.DEFAULT_ATTRIBUTE;
                                defaultAttribute.Value = true;
                                ninfo.AttributePairs.Add(defaultAttribute.Model.Name, defaultAttribute);

                                foreach (var preferred in EntityUtil.GetAttributesByProperty("preferred.sibling", ninfo, ""))
                                {
                                    preferred.Value = true;
                                }

                                // Ids run downward, with the item first, then its own descendants,
                                // then the collection; starting from B with nothing nested, the
                                // item gets B, the collection gets B-1, and nextId ends at B-2.
                                ninfo.ID = nextId--;
                                AddReplacementDefaults(ref ninfo, ref nextId, visitedModels, visitedInfos, cleanedModels, substituteTargetAttribute);

                                var collect = new OneToManyCollection(nextId--);
                                collect.Add(ninfo);
                                attribute.Value = collect;
                            }
                        }
                        else
                        {
                            // Existing items are each recursed into; a Party item's "Party"
                            // attribute model replaces the current substitute map with its own
                            // spec, or with an empty map if it has none.
                            for (int i = 0; i < collection.Count; i++)
                            {
                                IDataDrivenInfo m_info = collection[i];
                                if (m_info != null && m_info.Model.ModelName == "Party")
                                {
                                    foreach (var m_attribute in m_info.Model.AttributeModels)
                                    {
                                        if (m_attribute.Name == "Party")
                                        {
                                            if (m_attribute.Attributes["substitutetargetattribute"] == null)
                                                substituteTargetAttribute = new Dictionary<string, SubstituteTargetAttribute>();
                                            else
                                                substituteTargetAttribute = LoadSubstituteAttributes(m_info, m_attribute.Attributes["substitutetargetattribute"]);
                                        }
                                    }
                                }

                                // The map is checked against this collection's attribute name and
                                // the ids of all its items before recursing into the item.
                                if (substituteTargetAttribute != null && substituteTargetAttribute.Count > 0)
                                {
                                    var collectionIds = collection.Select(a => a.ID).ToList();
                                    m_info = SubstituteAttributeSetting(m_info, collectionIds, substituteTargetAttribute, attribute.Model.Name);
                                }
                                AddReplacementDefaults(ref m_info, ref nextId, visitedModels, visitedInfos, cleanedModels, substituteTargetAttribute);
                            }
                        }
                    }
                }
            }
            finally
            {
                visitedInfos.Pop();
                visitedModels.Pop();
            }
        }

        /// <summary>
        /// Parses a spec of entries separated by ';', each made of exactly three ':'-separated
        /// parts; entries of any other shape, or whose first part names no attribute on info, are
        /// skipped. Entries are keyed by the second part with the first one winning, and each is
        /// built from the first and third parts plus the source attribute's value converted to an
        /// integer, so a non-numeric value throws.
        /// </summary>
        private static Dictionary<string, SubstituteTargetAttribute> LoadSubstituteAttributes(IDataDrivenInfo info, string substituteTargetAttributes)
        {
            var d_SubstituteTargetAttributes = new Dictionary<string, SubstituteTargetAttribute>();
            // A missing attribute yields a null string, which Convert.ToBoolean turns into false,
            // so the flag becomes true and the method returns an empty map.
            var enableCommsSelection = !Convert.ToBoolean(EntityUtil.GetAttribute("EnableCommsSelection", info)?.Value.ToString());
            //if comms selection is disabled there is nothing to substitute
            if (enableCommsSelection)
                return d_SubstituteTargetAttributes;

            var ar_temp = substituteTargetAttributes.Split(';');
            for (int i = 0; i < ar_temp.Length; i++)
            {
                var s_temp = ar_temp[i];
                var ar_temp1 = s_temp.Split(':');
                if (ar_temp1.Count() == 3)
                {
                    var sourceAttribute = EntityUtil.GetAttribute(ar_temp1[0], info);
                    if (sourceAttribute != null)
                    {
                        if (!d_SubstituteTargetAttributes.ContainsKey(ar_temp1[1]))
                        {
                            d_SubstituteTargetAttributes.Add(ar_temp1[1], new SubstituteTargetAttribute(ar_temp1[0], ar_temp1[2], Convert.ToInt32(sourceAttribute.Value)));
                        }
                    }
                }
            }
            return d_SubstituteTargetAttributes;
        }

        /// <summary>
        /// Acts only when the map has an entry under this collection attribute's name and that
        /// entry's Id is one of the collection's item ids. The matching item has its target
        /// attribute switched from "false" to true and the others from "true" to false, compared
        /// case-insensitively as text; with ids [5, 7, 9] and Id 7, item 7 ends true and items 5
        /// and 9 end false.
        /// </summary>
        private static IDataDrivenInfo SubstituteAttributeSetting(IDataDrivenInfo dinfo, List<int> collectionIds, Dictionary<string, SubstituteTargetAttribute> substitutetargetattribute, string ModelName)
        {
            if (substitutetargetattribute.ContainsKey(ModelName))
            {
                var sta = substitutetargetattribute[ModelName];
                if (collectionIds.FindIndex(a => a == sta.Id) >= 0)
                {
                    if (dinfo.ID == sta.Id)
                    {
                        if (EntityUtil.GetAttribute(sta.TargetAttributeType, dinfo).Value.ToString().ToLower() == "false")
                        {
                            var update = EntityUtil.SetAttributeValue(sta.TargetAttributeType, dinfo, true);
                        }
                    }
                    else
                    {
                        if (EntityUtil.GetAttribute(sta.TargetAttributeType, dinfo).Value.ToString().ToLower() == "true")
                        {
                            var update = EntityUtil.SetAttributeValue(sta.TargetAttributeType, dinfo, false);
                        }
                    }
                }
            }

            return dinfo;
        }

        /// <summary>
        /// With null documentTags the original object is returned as is, and with an empty list a
        /// new object holding only Info and Answers is returned. Otherwise the new object gathers
        /// values for the document's tags, the ordinal and list-position fields, per-item keys and
        /// the matching collections. An exception is logged and the partly filled object is still
        /// returned.
        /// </summary>
        public static TextReplacementObject Trim(TextReplacementObject textReplacementObject, List<ITag> documentTags)
        {
            var trimmedTrextReplacementObject = (new TextReplacementObject(textReplacementObject.Info));
            trimmedTrextReplacementObject.Answers = textReplacementObject.Answers;
            var tagsFoundInDocument = new List<string>();
            try
            {
                if (documentTags == null)
                {
                    return textReplacementObject;
                }

                if (documentTags.Count == 0)
                {
                    return trimmedTrextReplacementObject;
                }
                var collections = new List<string>();
                foreach (var tag in documentTags)
                {
                    // The encountered list is reset for each top-level tag, so a tag repeated
                    // under different top-level tags is collected again each time.
                    var encountered = new List<ITag>();
                    foreach (var textReplacement in Tags(tag, textReplacementObject, ref collections, ref tagsFoundInDocument, ref encountered))
                    {
                        trimmedTrextReplacementObject.Add(textReplacement);
                    }
                }

                // Any key ending in OrdinalNumber or ListPosition, compared case-insensitively, is
                // kept whether or not the document uses it.
                var alwayAddList = new List<string> { "OrdinalNumber", "ListPosition" };

                foreach (var add in alwayAddList)
                {
                    foreach (var field in textReplacementObject.Values.Keys)
                    {
                        if (field.EndsWith(add, StringComparison.CurrentCultureIgnoreCase))
                        {
                            foreach (var textReplacement in textReplacementObject.Values[field])
                            {
                                trimmedTrextReplacementObject.Add(textReplacement);
                            }
                        }
                    }
                }

                // Per-item keys are kept when their item-free form is a document tag: with
                // collection "Address" and an ordinal value "2", the key "Address2Line1" maps to
                // "AddressLine1" and is kept if the document used that tag.
                foreach (var collection in collections)
                {
                    var alwaysAddOrdinalNumber = string.Format("{0}OrdinalNumber", collection);
                    if (trimmedTrextReplacementObject.Values.ContainsKey(alwaysAddOrdinalNumber))
                    {
                        foreach (var replacement in trimmedTrextReplacementObject.Values[alwaysAddOrdinalNumber])
                        {
                            var itemString = string.Format("{0}{1}", collection, replacement.Value);
                            foreach (var textReplacementKey in textReplacementObject.Values.Keys)
                            {
                                // The next character must be a letter, so with ordinal "2" the key
                                // "Address21Line" is not read as item 2.
                                if (!textReplacementKey.StartsWith(itemString) || textReplacementKey.Length <= itemString.Length || !char.IsLetter(textReplacementKey[itemString.Length]))
                                {
                                    continue;
                                }

                                var newKey = string.Format("{0}{1}", collection, textReplacementKey.Substring(itemString.Length, textReplacementKey.Length - itemString.Length));
                                if (!tagsFoundInDocument.Contains(newKey, StringComparer.CurrentCultureIgnoreCase))
                                {
                                    continue;
                                }
                                foreach (var textReplacementToAdd in textReplacementObject.Values[textReplacementKey])
                                {
                                    trimmedTrextReplacementObject.Add(textReplacementToAdd);
                                }
                            }
                        }
                    }
                }
                // Collections are rebuilt only for names present in the source, keeping only
                // replacements that also sit under their name in the trimmed Values and compare
                // equal with ==.
                trimmedTrextReplacementObject.RootFamilyTree = textReplacementObject.RootFamilyTree;
                trimmedTrextReplacementObject.Collections = new ConcurrentDictionary<string, ConcurrentDictionary<InfoLite, ConcurrentBag<TextReplacement>>>();
                foreach (var collection in collections)
                {
                    // Collections are stored under the name before the first "." (e.g. address.AddressLine1 is stored under address)
                    var collectionName = collection.IndexOf(".") != -1 ? collection.Substring(0, collection.IndexOf(".")) : collection;
                    if (textReplacementObject.Collections.ContainsKey(collectionName))
                    {
                        var collectionValue = new ConcurrentDictionary<InfoLite, ConcurrentBag<TextReplacement>>();
                        foreach (var infolite in textReplacementObject.Collections[collectionName].Keys)
                        {
                            foreach (var textReplacement in textReplacementObject.Collections[collectionName][infolite])
                            {
                                if (!trimmedTrextReplacementObject.Values.ContainsKey(textReplacement.Name))
                                {
                                    continue;
                                }

                                foreach (var trimmedTrextReplacementInfo in trimmedTrextReplacementObject.Values[textReplacement.Name])
                                {
                                    if (trimmedTrextReplacementInfo == textReplacement)
                                    {
                                        collectionValue.GetOrAdd(infolite, new ConcurrentBag<TextReplacement>()).Add(trimmedTrextReplacementInfo);
                                        break;
                                    }
                                }
                            }
                        }
                        trimmedTrextReplacementObject.Collections[collectionName] = collectionValue;
                    }
                }
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception.Message);
            }
            return trimmedTrextReplacementObject;
        }

        /// <summary>
        /// Gathers tag names depth-first, including both branches of an IfTag. WhenTags skip the
        /// encountered check and are reprocessed on every visit. A tag's own name is added on an
        /// exact match check, while names from its children are added only when no case-insensitive
        /// match is already present.
        /// </summary>
        public static List<String> TagNames(List<ITag> tags, List<ITag> encountered)
        {
            var tagNames = new List<string>();
            if (tags == null || tags.Count == 0)
            {
                return tagNames;
            }
            foreach (var tag in tags)
            {
                if (!(tag is WhenTag) && encountered.Contains(tag))
                {
                    continue;
                }
                encountered.Add(tag);
                if (!tagNames.Contains(tag.Name))
                {
                    tagNames.Add(tag.Name);
                }

                var lists = new List<List<ITag>>() { tag.Tags };
                if (tag is IfTag)
                {
                    lists.Add((tag as IfTag).TrueTags);
                    lists.Add((tag as IfTag).FalseTags);
                }

                foreach (var list in lists)
                {
                    foreach (var subTagNames in TagNames(list, encountered))
                    {
                        if (!tagNames.Contains(subTagNames, StringComparer.CurrentCultureIgnoreCase))
                        {
                            tagNames.Add(subTagNames);
                        }
                    }
                }
            }
            return tagNames;
        }

        /// <summary>
        /// Returns the replacements for this tag and everything beneath it, records each matched
        /// tag name once (case-insensitive) in documentTags, and adds the names of collection tags
        /// to collections. The shared encountered list stops repeats, except for WhenTags.
        /// </summary>
        public static List<TextReplacement> Tags(ITag tag, TextReplacementObject textReplacementObject, ref List<string> collections, ref List<string> documentTags, ref List<ITag> encountered)
        {
            var textReplacements = new List<TextReplacement>();
            if (!(tag is WhenTag) && encountered.Contains(tag))
            {
                return textReplacements;
            }
            encountered.Add(tag);

            if (textReplacementObject.Values.ContainsKey(tag.Name))
            {
                textReplacements.AddRange(textReplacementObject.Values[tag.Name]);

                if (!documentTags.Contains(tag.Name, StringComparer.CurrentCultureIgnoreCase))
                {
                    documentTags.Add(tag.Name);
                }
            }

            var lists = new List<List<ITag>>() { tag.Tags };
            if (tag is IfTag)
            {
                lists.Add((tag as IfTag).TrueTags);
                lists.Add((tag as IfTag).FalseTags);
            }

            if (tag is ICollectionTag)
            {
                // For a collection tag, item-prefixed children are resolved against the collection
                // names here, and the remaining children are queued on lists to be walked below.
                HandleCollectionTag(tag.Tags, TagHelper.GetCollections(tag), textReplacementObject, ref textReplacements, ref lists, ref encountered);

                foreach (var collection in TagHelper.GetCollections(tag))
                {
                    if (!string.IsNullOrEmpty(collection) && !collections.Contains(collection))
                    {
                        collections.Add(collection);
                    }
                }
            }

            foreach (var list in lists)
            {
                foreach (var subTag in list)
                {
                    textReplacements.AddRange(Tags(subTag, textReplacementObject, ref collections, ref documentTags, ref encountered));
                }
            }
            return textReplacements;
        }

        /// <summary>
        /// Collects simple tag names into tags and collection contexts into contexts. Only the true
        /// and false branches of an IfTag are walked. Names found under a nested non-simple tag are
        /// added both as they are and, when they start with "Item", without that prefix, so
        /// "ItemName" also adds "Name".
        /// </summary>
        public static void Filters(List<ITag> documentTags, List<string> tags, List<string> contexts, List<TagId> visited)
        {
            foreach (var tag in documentTags)
            {
                if (visited.Contains(tag.Id))
                {
                    continue;
                }

                if (tag is IfTag)
                {
                    Filters((tag as IfTag).TrueTags, tags, contexts, visited);
                    Filters((tag as IfTag).FalseTags, tags, contexts, visited);
                }
                else if (tag.Profile == TagProfile.Simple && !tags.Contains(tag.Name))
                {
                    tags.Add(tag.Name);
                }
                else if (tag.Profile != TagProfile.Simple)
                {
                    if (tag is ICollectionTag)
                    {
                        foreach (var context in ForeachTagHelper.GetCollections(tag))
                        {
                            if (!contexts.Contains(context))
                            {
                                contexts.Add(context);
                            }
                        }
                    }
                    // The children are gathered into a separate list first so each child name can
                    // be checked for the Item prefix before it is merged.
                    if (tag.Tags.Count != 0)
                    {
                        var subTags = new List<string>();
                        Filters(tag.Tags, subTags, contexts, visited);

                        foreach (var subTag in subTags)
                        {
                            if (!tags.Contains(subTag))
                            {
                                tags.Add(subTag);
                            }

                            if (subTag.StartsWith("Item") && subTag.Length > 4)
                            {
                                var piped = subTag.Substring(4, subTag.Length - 4);

                                if (!tags.Contains(piped))
                                {
                                    tags.Add(piped);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks a collection tag's children. If branches are recursed with the same collection
        /// names, and nested collection tags inherit the outer names in addition to their own. A
        /// child named with the item prefix plus a suffix looks up collection-plus-suffix in each
        /// collection, so under "Address" an item-prefixed "Line1" resolves to "AddressLine1". All
        /// other children are gathered into one list appended to subTags so that Tags walks them.
        /// </summary>
        public static void HandleCollectionTag(List<ITag> tags, List<string> tagCollections, TextReplacementObject textReplacementObject, ref List<TextReplacement> textReplacements, ref List<List<ITag>> subTags, ref List<ITag> encountered)
        {
            var newTags = new List<ITag>();
            foreach (var tag in tags)
            {
                // Unlike Tags, no WhenTag exemption applies here, so any tag already encountered
                // is skipped.
                if (encountered.Contains(tag))
                {
                    continue;
                }

                if (tag is IfTag)
                {
                    HandleCollectionTag((tag as IfTag).TrueTags, tagCollections, textReplacementObject, ref textReplacements, ref subTags, ref encountered);
                    HandleCollectionTag((tag as IfTag).FalseTags, tagCollections, textReplacementObject, ref textReplacements, ref subTags, ref encountered);
                }
                else if (tag is ICollectionTag)
                {
                    var subTagCollection = TagHelper.GetCollections(tag);
                    foreach (var tagCollection in tagCollections)
                    {
                        if (!subTagCollection.Contains(tagCollection))
                        {
                            subTagCollection.Add(tagCollection);
                        }
                    }
                    HandleCollectionTag(tag.Tags, subTagCollection, textReplacementObject, ref textReplacements, ref subTags, ref encountered);
                }
                else if (tag.Name.StartsWith(ForeachTagHelper.ITEM_TAG, StringComparison.CurrentCultureIgnoreCase) && tag.Name.Length > ForeachTagHelper.ITEM_TAG.Length)
                {
                    foreach (var tagCollection in tagCollections)
                    {
                        var itemTag = string.Format("{0}{1}", tagCollection, tag.Name.Substring(ForeachTagHelper.ITEM_TAG.Length, tag.Name.Length - ForeachTagHelper.ITEM_TAG.Length));
                        if (textReplacementObject.Values.ContainsKey(itemTag))
                        {
                            textReplacements.AddRange(textReplacementObject.Values[itemTag]);
                        }
                    }
                }
                else
                {
                    newTags.Add(tag);
                }
            }

            if (newTags.Count != 0)
            {
                subTags.Add(newTags);
            }
        }
        #endregion Public Methods
    }
}
