/*
 * Collects named text replacements for document tags, grouped by name and by the entity info each
 * one came from. From them it derives an entity family tree, per-context collections with count
 * and ordinal tags, and padded placeholder entries. Callers add replacements through Add or Merge,
 * then call one of the Finished overloads, which builds or narrows the Dependency tree held in
 * familyTree and fills collections from it. Pad copies replacements to sibling infos under new
 * placeholder infos, and Unpad strips the padded entries from values again. Add keeps values,
 * infoReplacements and oldcollections in step, and those maps are the state GetObjectData writes
 * and the serialization constructor reads back; the nested OrdinalTextHelper turns numbers into
 * English words and ordinal words back into numbers.
 */
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CMS.Business.Client;
using CMS.Business.DataDriven.Case;
using CMS.Config;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using System.Runtime.Serialization;
using CMS.Business.Case;

namespace CMS.Business.Tag
{
    #region TextReplacementObject

    /// <summary>
    /// Serializable through GetObjectData and the matching (SerializationInfo, StreamingContext)
    /// constructor, which write and read a compact index-based form instead of the raw maps.
    /// </summary>
    [Serializable]
    public class TextReplacementObject : ITextReplacementObject
    {
        #region Properties

        /// <summary>
        /// Root info of the object. It defaults to InfoLite.Empty, which GetObjectData leaves
        /// unwritten and which Add never registers in infoReplacements.
        /// </summary>
        private InfoLite info = InfoLite.Empty;
        public InfoLite Info
        {
            get { return info; }
            set { info = value; }
        }

        /// <summary>
        /// Dependency tree rooted at info. The Finished overloads build it, FamilyTree(InfoLite,
        /// bool) creates a lone root when it is still null, and deserialization restores it from
        /// entry b. Pad and SetCollections(InfoLite) call methods on it directly, so one of those
        /// must have set it first.
        /// </summary>
        private Dependency familyTree = null;

        /// <summary>
        /// Main store: each replacement name maps to every replacement with that name, at most one
        /// per info id because Add rejects a second one with the same id. Names compare
        /// case-insensitively with the invariant culture; the other string-keyed maps use ordinal
        /// comparison.
        /// </summary>
        private Dictionary<string, List<TextReplacement>> values = new Dictionary<string, List<TextReplacement>>(StringComparer.InvariantCultureIgnoreCase);
        public Dictionary<string, List<TextReplacement>> Values => values;

        /// <summary>
        /// Context, then the info a group of replacements sits under, then those replacements.
        /// SetCollections fills it, and its concurrent types let the parallel pass there add
        /// entries from several threads.
        /// </summary>
        private ConcurrentDictionary<string, ConcurrentDictionary<InfoLite, ConcurrentBag<TextReplacement>>> collections = new ConcurrentDictionary<string, ConcurrentDictionary<InfoLite, ConcurrentBag<TextReplacement>>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Reverse index from info to the replacements Add stored for it, leaving out
        /// InfoLite.Empty. Pad reads it to find the templates it copies to siblings, and
        /// GetObjectData writes it as entry f.
        /// </summary>
        private Dictionary<InfoLite, List<TextReplacement>> infoReplacements = new Dictionary<InfoLite, List<TextReplacement>>();

        /// <summary>
        /// Collection name to the distinct infos found in replacements whose OriginalValue is an
        /// IInfo. Only AddCollection fills it.
        /// </summary>
        private Dictionary<string, List<InfoLite>> oldcollections = new Dictionary<string, List<InfoLite>>();

        /// <summary>
        /// Free-form answers keyed case-insensitively; they are serialized as entry h and otherwise
        /// only exposed through the Answers property.
        /// </summary>
        private Dictionary<string, string> answers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public Dependency RootFamilyTree
        {
            get { return familyTree; }
            set { familyTree = value; }
        }

        /// <summary>
        /// Maps each name that has exactly one replacement to that replacement; names with several
        /// candidates are left out. A new list is built on every read.
        /// </summary>
        public TextReplacementList Simple
        {
            get
            {
                TextReplacementList simple = new TextReplacementList();
                foreach (var key in values.Keys)
                {
                    // A name with two or more replacements is an open choice, so it is not treated
                    // as simple.
                    if (values[key].Count == 1)
                    {
                        simple.Add(key, values[key][0]);
                    }
                }
                return simple;
            }
        }

        /// <summary>
        /// First replacement of every name, whatever the count. It reads index 0 of each list, so
        /// it relies on Add and Unpad never leaving a name with an empty list.
        /// </summary>
        public TextReplacementList List
        {
            get
            {
                TextReplacementList list = new TextReplacementList();
                foreach (var key in values.Keys)
                {
                    list.Add(key, values[key][0]);
                }
                return list;
            }
        }

        /// <summary>
        /// Like List, but names whose list is empty are skipped instead of being indexed.
        /// </summary>
        public TextReplacementList SimpleOrFirst
        {
            get
            {
                TextReplacementList simpleOrFirst = new TextReplacementList();
                foreach (var key in values.Keys)
                {
                    if (values[key].Count > 0)
                    {
                        simpleOrFirst.Add(key, values[key][0]);
                    }
                }
                return simpleOrFirst;
            }
        }

        /// <summary>
        /// Names with more than one replacement, computed on first read and cached. Pad and both
        /// Finished overloads clear the cache; other changes to values, such as Add or Unpad, are
        /// not seen until one of those runs.
        /// </summary>
        private Dictionary<string, List<TextReplacement>> choices = null;
        public Dictionary<string, List<TextReplacement>> Choices
        {
            get
            {
                if (choices == null)
                {
                    choices = new Dictionary<string, List<TextReplacement>>(StringComparer.OrdinalIgnoreCase);
                    foreach (var key in values.Keys)
                    {
                        if (values[key].Count > 1)
                        {
                            choices.Add(key, values[key]);
                        } 
                    }
                    return choices;
                }
                return choices;
            }
        }

        /// <summary>
        /// Distinct info ids across all replacements, in first-seen order; replacements with a null
        /// Info add nothing. Built anew on each read.
        /// </summary>
        public List<int> DependencyList
        {
            get
            {
                List<int> dependencyList = new List<int>();
                foreach (var replacements in values.Values)
                {
                    foreach (var value in replacements)
                    {
                        if (value.Info != null && !dependencyList.Contains(value.Info.infoId))
                        {
                            dependencyList.Add(value.Info.infoId);
                        }
                    }
                }
                return dependencyList;
            }
        }

        public Dictionary<string, string> Answers
        {
            get { return answers; }
            set { answers = value; }
        }

        public ConcurrentDictionary<string, ConcurrentDictionary<InfoLite, ConcurrentBag<TextReplacement>>> Collections
        {
            get { return collections; }
            set { collections = value; }
        }

        public Dictionary<string, List<InfoLite>> OldCollections
        {
            get { return oldcollections; }
            set { oldcollections = value; }
        }

        /// <summary>
        /// Collects the distinct, non-blank contexts of replacements whose Info is == to any entry
        /// of infos, in first-seen order. Pad passes in the dependency list of one sibling to learn
        /// which contexts that sibling's subtree already covers.
        /// </summary>
        private List<string> Contexts(List<InfoLite> infos, Dictionary<string, List<TextReplacement>> values)
        {
            List<string> contexts = new List<string>();
            foreach (var replacements in values.Values)
            {
                foreach (var replacement in replacements)
                {
                    // Blank contexts never count, so an info with only blank-context replacements
                    // yields nothing.
                    if (string.IsNullOrWhiteSpace(replacement.Context))
                    {
                        continue;
                    }
                    // Contexts already collected are skipped before the info scan, which keeps the
                    // result free of repeats.
                    if (contexts.Contains(replacement.Context))
                    {
                        continue;
                    }
                    foreach (var info in infos)
                    {
                        if (replacement.Info == info)
                        {
                            contexts.Add(replacement.Context);
                            break;
                        }
                    }
                }
            }
            return contexts;
        }

        #endregion

        #region Constructor

        public TextReplacementObject()
        {
        }

        /// <summary>
        /// Starts empty with the given root info; the family tree stays null until Finished or
        /// FamilyTree(InfoLite, bool) creates it.
        /// </summary>
        public TextReplacementObject(InfoLite info)
        {
            this.info = info;
        }

        /// <summary>
        /// Only the dictionary's values are used. Each goes through Add, so entries with an empty
        /// name, or with a name and info id already stored, are dropped.
        /// </summary>
        public TextReplacementObject(Dictionary<string, TextReplacement> textReplacements)
        {
            foreach (var textReplacement in textReplacements.Values)
            {
                Add(textReplacement);
            }
        }

        /// <summary>
        /// Same filtering through Add as the dictionary overload, applied in list order.
        /// </summary>
        public TextReplacementObject(List<TextReplacement> textReplacements)
        {
            foreach (var textReplacement in textReplacements)
            {
                Add(textReplacement);
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Rebuilds the state GetObjectData wrote. Entries a and b are optional, so they are found
        /// by scanning the entries rather than read by name, which would throw when absent. The
        /// replacement and info tables are then read first, because the later entries refer to them
        /// only by list index.
        /// </summary>
        public TextReplacementObject(SerializationInfo info, StreamingContext context)
        {
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;
                switch (entry.Name)
                {
                    case "a":
                        this.info = (InfoLite)info.GetValue(entry.Name, typeof(InfoLite));
                        break;
                    case "b":
                        familyTree = (Dependency)info.GetValue(entry.Name, typeof(Dependency));
                        break;
                }
                // The scan stops as soon as both fields hold a value.
                if (this.info != null && familyTree != null)
                {
                    break;
                }
            }

            // Entry c holds each replacement once and entry d each info once; every index read
            // below points into one of these two lists.
            List<TextReplacement> allReplacements = SerializationCollection.Deserialize<TextReplacement>("c", false, info, context);
            List<InfoLite> allInfos = SerializationCollection.Deserialize<InfoLite>("d", false, info, context);

            // Entry e maps each name to serialized index bytes. For example, a name whose bytes
            // decode to [0, 3] gets replacements 0 and 3 of the c list back, in that order.
            Dictionary<string, byte[]> bytesDictionary = SerializationDictionary.Deserialize<string, byte[]>(new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase), "e", info, context);
            foreach (string key in bytesDictionary.Keys)
            {
                values[key] = new List<TextReplacement>();
                List<int> indexList = EntityUtil.DeserializeBytes<List<int>>(bytesDictionary[key]);
                foreach (int index in indexList)
                {
                    values[key].Add(allReplacements[index]);
                }
            }
            // Entry f is keyed by position in the info list, and each value decodes to replacement
            // indexes, which rebuilds infoReplacements.
            Dictionary<int, byte[]> bytesDictionary1 = SerializationDictionary.Deserialize<int, byte[]>(new Dictionary<int, byte[]>(), "f", info, context);
            foreach (int key in bytesDictionary1.Keys)
            {
                infoReplacements[allInfos[key]] = new List<TextReplacement>();
                List<int> indexList = EntityUtil.DeserializeBytes<List<int>>(bytesDictionary1[key]);
                foreach (int index in indexList)
                {
                    infoReplacements[allInfos[key]].Add(allReplacements[index]);
                }
            }
            // Entry g maps each collection name to positions in the info list, rebuilding
            // oldcollections.
            Dictionary<string, List<int>> all = SerializationDictionary.Deserialize<string, List<int>>(new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase), "g", info, context);
            foreach (string key in all.Keys)
            {
                oldcollections[key] = new List<InfoLite>();
                foreach (int details in all[key])
                {
                    oldcollections[key].Add(allInfos[details]);
                }
            }
            // Read into the existing answers dictionary instance rather than a new one.
            SerializationDictionary.Deserialize<string, string>(this.answers, "h", info, context);
        }

        /// <summary>
        /// Flattens the maps into index lists so each replacement and each info is written once,
        /// even though several maps refer to the same object. The replacement table is built from
        /// values only, so every replacement in infoReplacements must also be in values, or the
        /// indexLookup reads further down throw; Add stores each replacement in both maps at once.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // indexLookup gives each replacement its position in allReplacements, which is the
            // order entry c is written in.
            Dictionary<TextReplacement, int> indexLookup = new Dictionary<TextReplacement, int>();
            List<TextReplacement> allReplacements = new List<TextReplacement>();
            foreach (List<TextReplacement> replacements in values.Values)
            {
                foreach (TextReplacement replacement in replacements)
                {
                    allReplacements.Add(replacement);
                    // Count minus one is the index of the entry just appended.
                    indexLookup[replacement] = allReplacements.Count - 1;
                }
            }
            // For each name, the positions of its replacements; each list is then turned into
            // bytes for entry e.
            Dictionary<string, List<int>> all = new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase);
            foreach (string key in values.Keys)
            {
                all[key] = new List<int>();
                foreach (TextReplacement replacement in values[key])
                {
                    all[key].Add(indexLookup[replacement]);
                }
            }
            Dictionary<string, byte[]> bytesDictionary = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
            foreach (string value in all.Keys)
            {
                bytesDictionary[value] = EntityUtil.SerializeToBytes(all[value]);
            }

            // Info table for entry d: the keys of infoReplacements first, then any info that
            // appears only in oldcollections, each given one index.
            List<InfoLite> infos = new List<InfoLite>();
            Dictionary<InfoLite, int> infoLookup = new Dictionary<InfoLite, int>();
            foreach (InfoLite i in infoReplacements.Keys)
            {
                infos.Add(i);
                infoLookup[i] = infos.Count - 1;
            }
            foreach (List<InfoLite> contextInfos in oldcollections.Values)
            {
                foreach (InfoLite contextInfo in contextInfos)
                {
                    // Infos already in the table are skipped, so an info shared by a collection
                    // and infoReplacements keeps its first index.
                    if (!infos.Contains(contextInfo))
                    {
                        infos.Add(contextInfo);
                        infoLookup[contextInfo] = infos.Count - 1;
                    }
                }
            }
            // For each info index, the positions of that info's replacements, serialized per key
            // as entry f.
            Dictionary<int, List<int>> parentLookup = new Dictionary<int, List<int>>();
            foreach (InfoLite i in infoReplacements.Keys)
            {
                parentLookup[infoLookup[i]] = new List<int>();
                foreach (TextReplacement replacement in infoReplacements[i])
                {
                    parentLookup[infoLookup[i]].Add(indexLookup[replacement]);
                }
            }
            Dictionary<int, byte[]> bytesDictionary1 = new Dictionary<int, byte[]>();
            foreach (int value in parentLookup.Keys)
            {
                bytesDictionary1[value] = EntityUtil.SerializeToBytes(parentLookup[value]);
            }

            // For each collection name, the info-table positions of its members, written as entry
            // g.
            Dictionary<string, List<int>> oldCollectionsLookup = new Dictionary<string, List<int>>();
            foreach (string key in oldcollections.Keys)
            {
                oldCollectionsLookup[key] = new List<int>();
                List<InfoLite> oldCollectionValue = oldcollections[key];
                foreach (InfoLite infoLite in oldCollectionValue)
                {
                    oldCollectionsLookup[key].Add(infoLookup[infoLite]);
                }
            }

            Dictionary<string, Dictionary<InfoLite, List<int>>> infoLookup2 = new Dictionary<string, Dictionary<InfoLite, List<int>>>(StringComparer.OrdinalIgnoreCase);
            foreach (string key in collections.Keys)
            {
                infoLookup2[key] = new Dictionary<InfoLite, List<int>>();
                foreach (InfoLite keyInfo in collections[key].Keys)
                {
                    infoLookup2[key][keyInfo] = new List<int>();
                    foreach (TextReplacement replacement in collections[key][keyInfo])
                    {
                        infoLookup2[key][keyInfo].Add(indexLookup[replacement]);
                    }
                }
            }
            // The root info and the tree are written only when set, matching the optional a and b
            // reads in the constructor.
            if (this.info != InfoLite.Empty)
            {
                info.AddValue("a", this.info);
            }
            if (familyTree != null)
            {
                info.AddValue("b", familyTree);
            }
            SerializationCollection.Serialize<TextReplacement>("c", allReplacements, false, info, context);
            SerializationCollection.Serialize<InfoLite>("d", infos, false, info, context);
            SerializationDictionary.Serialize<string, byte[]>("e", bytesDictionary, info, context);
            SerializationDictionary.Serialize<int, byte[]>("f", bytesDictionary1, info, context);
            SerializationDictionary.Serialize<string, List<int>>("g", oldCollectionsLookup, info, context);
            SerializationDictionary.Serialize<string, string>("h", this.answers, info, context);
        }

        #endregion

        #region TextReplacement Methods

        /// <summary>
        /// Adds padded placeholder replacements so that, in contexts where several sibling infos
        /// compete, each sibling gets an entry under the same names. It returns false when no
        /// context needs padding and true otherwise. The work is done in phases: gather data for
        /// replacements that are not forced, drop infos that descend from another gathered info
        /// through a shared context prefix, set aside contexts that only add a numeric suffix, find
        /// contexts that list more than one info, then copy templates to every sibling. familyTree
        /// must already be set, and it gains a node for each placeholder.
        /// </summary>
        public bool Pad()
        {
            // Values is about to change, so the cached Choices are discarded.
            choices = null;
            // Replacements of these core entity models are never padded: phase one skips them, and
            // the copy step never uses their infos as templates.
            List<string> forceIdentifiedModules = new List<string>()
            {
                KnownDataDrivenEntities.USER, KnownDataDrivenEntities.CLIENT, KnownDataDrivenEntities.DIVISION, KnownDataDrivenEntities.FIRM
            };
            // Context prefixes treated as already identified. The client model's name joins them
            // here, and later steps add ordinal-suffixed contexts and single-info contexts, which
            // makes the copy step skip those as well.
            List<string> forceIdentifiedContexts = new List<string>()
            {
                "User", "Division", "Firm"
            };
            IDataDrivenModel clientModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT);
            if (clientModel != null && !string.IsNullOrWhiteSpace(clientModel.ModelName))
            {
                forceIdentifiedContexts.Add(clientModel.ModelName);
            }

            // Otherwise padded or inherited module
            Dictionary<InfoLite, Dependency> ddinfoLookup = new Dictionary<InfoLite, Dependency>();
            // Context to the infos seen in it whose model requires padding. A context gets an
            // entry even if no info is added, so its list can be empty.
            Dictionary<string, List<InfoLite>> infoContext = new Dictionary<string, List<InfoLite>>(StringComparer.OrdinalIgnoreCase);
            // Info to every context it appears in, used to compare a parent's contexts with a
            // child's.
            Dictionary<InfoLite, List<string>> infoContext2 = new Dictionary<InfoLite, List<string>>();
            // Per-context cache of whether the context starts with a forced prefix, so the prefix
            // scan runs once per context string.
            Dictionary<string, bool> isNeededLookup = new Dictionary<string, bool>();
            // Per-model cache of whether the model is forced. It is keyed by model id, so the
            // first replacement seen for a model decides for every replacement of that model.
            Dictionary<string, bool> isForcedLookup = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            
            // Phase one: walk every replacement and gather the per-info and per-context data used
            // by the later phases.
            foreach (string key in values.Keys)
            {
                foreach (TextReplacement value in values[key])
                {
                    if (!isForcedLookup.ContainsKey(value.Info.modelId))
                    {
                        // A model is forced when it is a case model, when the replacement's info
                        // is InfoLite.Empty, or when it is one of the core modules listed above.
                        isForcedLookup[value.Info.modelId] = DDMdlCache.Instance.GetModel(value.Info.modelId) is IDataDrivenCaseModel || value.Info == InfoLite.Empty || forceIdentifiedModules.Contains(value.Info.modelId);
                    }
                    if (isForcedLookup[value.Info.modelId])
                    {
                        continue;
                    }
                    if (!isNeededLookup.ContainsKey(value.Context))
                    {
                        bool isNeeded = false;
                        // Prefix match is case-sensitive here, unlike the dictionary lookups.
                        foreach (string contextPrefix in forceIdentifiedContexts)
                        {
                            if (value.Context.StartsWith(contextPrefix))
                            {
                                isNeeded = true;
                                break;
                            }
                        }
                        isNeededLookup[value.Context] = isNeeded;
                    }
                    if (isNeededLookup[value.Context])
                    {
                        continue;
                    }
                    if (!infoContext2.ContainsKey(value.Info))
                    {
                        infoContext2[value.Info] = new List<string>();
                    }
                    if (!infoContext2[value.Info].Contains(value.Context))
                    {
                        infoContext2[value.Info].Add(value.Context);
                    }
                    // Subtree of the info inside familyTree. When Find returns null, a new node
                    // for InfoLite.Empty is stored instead, so every gathered info has an entry.
                    if (!ddinfoLookup.ContainsKey(value.Info))
                    {
                        Dependency dependency = familyTree.Find(value.Info);
                        ddinfoLookup[value.Info] = (dependency == null ? new Dependency(InfoLite.Empty) : dependency);
                    }
                    if (!infoContext.ContainsKey(value.Context))
                    {
                        infoContext[value.Context] = new List<InfoLite>();
                        CMSLogger.Logger.Debug(string.Format("{0} info context found", value.Context));
                    }
                    // Only infos whose model requires padding are listed against a context; the
                    // others still take part in the parent and child checks through ddinfoLookup.
                    if (!infoContext[value.Context].Contains(value.Info) && EntityUtil.RequiresPadding(value.Info.modelId))
                    {
                        infoContext[value.Context].Add(value.Info);
                    }
                }
            }

            List<InfoLite> infos = new List<InfoLite>(ddinfoLookup.Keys);

            // In multiple same or derived modules take last (eg party over client)
            List<InfoLite> toRemove = new List<InfoLite>();
            // For every ordered pair where the first info's subtree contains the second, the
            // shallower one by familyTree.Depth is the parent. The child is marked for removal
            // when some non-blank context of the parent is a prefix of one of the child's
            // contexts, for example parent context Client and child context ClientParty. A child
            // that is already marked is not checked again.
            for (int i = 0; i < infos.Count; i++)
            {
                for (int j = 0; j < infos.Count; j++)
                {
                    // The comparison here is by ==, so only the same info on both sides is
                    // skipped.
                    if (infos[i] == infos[j])
                    {
                        continue;
                    }
                    // Check if parent
                    if (ddinfoLookup[infos[i]].Contains(infos[j]))
                    {
                        CMSLogger.Logger.Debug(string.Format("{0} is a parent of {1}", infos[i], infos[j]));
                        InfoLite parent = (familyTree.Depth(infos[i]) < familyTree.Depth(infos[j]) ? infos[i] : infos[j]);
                        InfoLite child = (familyTree.Depth(infos[i]) < familyTree.Depth(infos[j]) ? infos[j] : infos[i]);
                        if (toRemove.Contains(child))
                        {
                            continue;
                        }
                        // Check contexts
                        bool different = false;
                        foreach (string parentContext in infoContext2[parent])
                        {
                            if (string.IsNullOrWhiteSpace(parentContext))
                            {
                                continue;
                            }
                            foreach (string childContext in infoContext2[child])
                            {
                                if (childContext.StartsWith(parentContext))
                                {
                                    different = true;
                                    break;
                                }
                            }
                            if (different)
                            {
                                break;
                            }
                        }
                        if (different)
                        {
                            toRemove.Add(child);
                        }
                    }
                }
            }
            // Each marked child leaves infos and every context list. After each removal, any
            // context whose list is empty is dropped, including contexts that were empty from the
            // start.
            foreach (InfoLite child in toRemove)
            {
                infos.Remove(child);
                List<string> toRemove2 = new List<string>();
                foreach (string context in infoContext.Keys)
                {
                    infoContext[context].Remove(child);
                    if (infoContext[context].Count == 0 && !toRemove2.Contains(context))
                    {
                        toRemove2.Add(context);
                    }
                }
                foreach (var contex in toRemove2)
                {
                    infoContext.Remove(contex);
                }
            }

            // Remove one to many contexts that are exactly same as others eg shareholders
            List<string> candidateContexts = new List<string>(infoContext.Keys);
            // Sorted by ascending length, so within one info's pass below, a base context is
            // visited before the longer contexts derived from it.
            candidateContexts.Sort(new ContextLengthComparer());
            List<string> removeContexts = new List<string>();
            // A context that equals a shorter candidate followed by text int.TryParse accepts is
            // set aside. For example, with Shareholder and Shareholder2 the suffix 2 parses, so
            // Shareholder2 leaves the candidates and joins the forced prefixes.
            foreach (string context in candidateContexts)
            {
                foreach (string otherContext in candidateContexts)
                {
                    if (context == otherContext || context.Length <= otherContext.Length || !context.StartsWith(otherContext))
                    {
                        continue;
                    }
                    // The suffix is everything after the shorter context; the earlier StartsWith
                    // check ensures the prefix matches.
                    string suffix = context.Substring(otherContext.Length, context.Length - otherContext.Length);
                    int n = -1;
                    if (!int.TryParse(suffix, out n))
                    {
                        continue;
                    }
                    removeContexts.Add(context);
                }
            }
            foreach (var context in removeContexts)
            {
                candidateContexts.Remove(context);
                forceIdentifiedContexts.Add(context);
            }

            // Outcome
            CMSLogger.Logger.Debug(string.Format("{0} infocontexts found", candidateContexts.Count));
            CMSLogger.Logger.Debug(string.Format("{0} ordinalcontexts found", removeContexts.Count));
            CMSLogger.Logger.Debug(string.Format("{0} tops and {1} children found", infos.Count, toRemove.Count));

            // Contexts that need padding. A candidate is absent when it lists the current info
            // together with at least one other info.
            List<string> absent = new List<string>();
            foreach (var info in infos)
            {
                CMSLogger.Logger.Debug(string.Format("Checking {0}", info.name));
                foreach (var infoContext3 in candidateContexts)
                {
                    if (absent.Contains(infoContext3))
                    {
                        continue;
                    }
                    CMSLogger.Logger.Debug(string.Format(" Against {0}", infoContext3));
                    // Count above one means several infos compete in this context.
                    if (infoContext[infoContext3].Contains(info) && infoContext[infoContext3].Count != 1)
                    {
                        absent.Add(infoContext3);
                        CMSLogger.Logger.Debug(string.Format("More than one info context found for {0}", info.name));
                    }
                    else if (infoContext[infoContext3].Contains(info))
                    {
                        // A context listing only this info is still absent when it derives from an
                        // absent context: it starts with it, the next character is upper case, and
                        // it ends with Party. For example, with Client absent, ClientParty becomes
                        // absent too.
                        for (int i = 0; i < absent.Count; i++)
                        {
                            string otherContext = absent[i];
                            if (string.IsNullOrWhiteSpace(infoContext3) == false && string.IsNullOrWhiteSpace(otherContext) == false && infoContext3.StartsWith(otherContext) && char.IsUpper(infoContext3[otherContext.Length]) && infoContext3.EndsWith("Party")) // derived context
                            {
                                absent.Add(infoContext3);
                                CMSLogger.Logger.Debug(string.Format("More than one info child context found for {0}", info.name));
                                break;
                            }
                        }
                        continue;
                    }
                }
            }

            // No blanks, not inherited module, no additions necessary
            if (absent.Count == 0)
            {
                return false;
            }

            // Every candidate that is not absent becomes a forced prefix, so the copy step below
            // leaves its replacements alone.
            foreach (string context in candidateContexts)
            {
                if (!absent.Contains(context))
                {
                    forceIdentifiedContexts.Add(context);
                }
            }
            // Placeholders are collected here and added after the loop, because Add changes
            // values, which this loop enumerates.
            Dictionary<string, List<TextReplacement>> additions = new Dictionary<string, List<TextReplacement>>(StringComparer.OrdinalIgnoreCase);
            // Info id to the shared sibling list of its group, filled once per group so
            // FindSiblings is not repeated.
            Dictionary<int, List<InfoLite>> ancestorLookup = new Dictionary<int, List<InfoLite>>();
            // Per sibling, the contexts its own subtree already covers, computed once.
            Dictionary<InfoLite, List<string>> siblingContextCache = new Dictionary<InfoLite, List<string>>();
            // Per context, whether its replacements are excluded from the copy step.
            Dictionary<string, bool> isContextRemoved = new Dictionary<string, bool>();
            foreach (string key in values.Keys)
            {
                List<TextReplacement> replacements = values[key];
                if (replacements.Count == 0)
                {
                    continue;
                }
                Dictionary<InfoLite, TextReplacement> valueInfoLookup = new Dictionary<InfoLite, TextReplacement>();
                Dictionary<string, InfoLite> infoModuleLookup = new Dictionary<string, InfoLite>(StringComparer.OrdinalIgnoreCase);
                Dictionary<string, TextReplacement> contextLookup = new Dictionary<string, TextReplacement>(StringComparer.OrdinalIgnoreCase);

                // Only replacements whose model requires padding, or whose Info is null, are
                // considered.
                foreach (TextReplacement replacement in replacements)
                {
                    if (replacement.Info != null && !EntityUtil.RequiresPadding(replacement.Info.modelId))
                    {
                        continue;
                    }
                    // A context stays only if it starts with no forced prefix and does start with
                    // an absent context. A blank context stays only if some absent context is
                    // blank too. The decision is cached per context string.
                    if (!isContextRemoved.ContainsKey(replacement.Context))
                    {
                        bool isPadded = false;
                        foreach (string forced in forceIdentifiedContexts)
                        {
                            if (replacement.Context.StartsWith(forced))
                            {
                                isPadded = true;
                                break;
                            }
                        }
                        if (!isPadded)
                        {
                            isPadded = true;
                            foreach (var context in absent)
                            {
                                if (!string.IsNullOrWhiteSpace(replacement.Context) && !string.IsNullOrWhiteSpace(context) && replacement.Context.StartsWith(context))
                                {
                                    isPadded = false;
                                    break;
                                }
                                if (string.IsNullOrWhiteSpace(replacement.Context) && string.IsNullOrWhiteSpace(context))
                                {
                                    isPadded = false;
                                    break;
                                }
                            }
                        }
                        isContextRemoved[replacement.Context] = isPadded;
                    }
                    if (isContextRemoved[replacement.Context])
                    {
                        continue;
                    }
                    // infoModuleLookup keeps the first info per model id. contextLookup keeps the
                    // last replacement per context, and that one supplies the name, value type and
                    // context of the copies.
                    valueInfoLookup[replacement.Info] = replacement;
                    if (!infoModuleLookup.ContainsKey(replacement.Info.modelId))
                    {
                        infoModuleLookup[replacement.Info.modelId] = replacement.Info;
                    }
                    contextLookup[replacement.Context] = replacement;
                }

                // Placeholder infos get consecutive ids starting at InfoLite.PAD_START; the
                // counter restarts for each name.
                int ordinal = InfoLite.PAD_START;
                foreach (var info in infoModuleLookup.Values)
                {
                    if (!infoReplacements.ContainsKey(info) || forceIdentifiedModules.Contains(info.modelId)) // Never pad core modules
                    {
                        continue;
                    }
                    // Each replacement stored for this info whose context survived the filter
                    // above serves as a template.
                    foreach (var replacement in infoReplacements[info])
                    {
                        if (!contextLookup.ContainsKey(replacement.Context))
                        {
                            continue;
                        }
                        // for core attributes we add any sibling context that already exist
                        List<InfoLite> siblings = null;
                        // Sibling lists are built once per group. FindSiblings runs at all depths,
                        // the info itself is added, and every member's id is mapped to the same
                        // list, so later infos of the group reuse it. The siblings' subtrees are
                        // cached in ddinfoLookup at the same time. When FindSiblings returns null
                        // this template is skipped, and the lookup is tried again for the next
                        // one.
                        if (!ancestorLookup.ContainsKey(info.infoId))
                        {
                            siblings = familyTree.FindSiblings(info, Dependency.SiblingDepth.AllDepths);
                            if (siblings == null)
                            {
                                continue;
                            }
                            if (!siblings.Contains(info))
                            {
                                siblings.Add(info);
                            }
                            foreach (InfoLite dependency in siblings)
                            {
                                if (!ddinfoLookup.ContainsKey(dependency))
                                {
                                    Dependency dependencyTree = familyTree.Find(dependency);
                                    if (dependencyTree != null)
                                    {
                                        ddinfoLookup[dependency] = dependencyTree;
                                    }
                                }
                                ancestorLookup[dependency.infoId] = siblings;
                            }
                        }
                        // The siblings used are those of the first replacement stored under this
                        // name, which need not be the siblings of info.
                        if (!ancestorLookup.ContainsKey(values[key][0].Info.infoId))
                        {
                            continue;
                        }
                        siblings = ancestorLookup[values[key][0].Info.infoId];
                        if (siblings == null || siblings.Count == 0)
                        {
                            continue;
                        }

                        // Check if context exist already
                        if (EntityUtil.IsKnownEntity(replacement.Info.modelId))
                        {
                            // For known entity models, a copy is made only if some sibling's own
                            // subtree already has a replacement in this context. That is checked
                            // through the private Contexts over the sibling's DependencyList.
                            // Siblings with no subtree in familyTree are passed over.
                            bool found = false;
                            foreach (InfoLite sibling in siblings)
                            {
                                // Cache sibling contexts
                                if (!siblingContextCache.ContainsKey(sibling))
                                {
                                    if (!ddinfoLookup.ContainsKey(sibling))
                                    {
                                        Dependency dependency = familyTree.Find(sibling);
                                        if (dependency != null)
                                        {
                                            ddinfoLookup[sibling] = dependency;
                                        }
                                    }
                                    // Skip if dependency tree does not exist
                                    if (!ddinfoLookup.ContainsKey(sibling))
                                    {
                                        continue;
                                    }
                                    siblingContextCache[sibling] = Contexts(ddinfoLookup[sibling].DependencyList(sibling.infoId), values);
                                }
                                // Sibling contains context
                                if (siblingContextCache[sibling].Contains(replacement.Context))
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                continue;
                            }
                        }
                        // Add context for every sibling
                        foreach (InfoLite sibling in siblings)
                        {
                            // Skip the template's own info and any sibling that already has a
                            // replacement under this name.
                            if(sibling == info || Contains(replacement.Name, sibling)) // already added
                            {
                                continue;
                            }
                            if (!additions.ContainsKey(key))
                            {
                                additions[key] = new List<TextReplacement>();
                            }
                            TextReplacement original =  contextLookup[replacement.Context];
                            // Copy from the context's last replacement under a new placeholder
                            // info, marked padded, and hang that info under the sibling in
                            // familyTree. The value and original value are then cleared, so the
                            // copy carries only name, context and value type.
                            TextReplacement textReplacement = new TextReplacement(InfoLite.Instance(ordinal++), original.Context, original.Name, original.Value, true, original.OriginalValue, original.ValueType);
                            familyTree.Add(sibling, textReplacement.Info);
                            textReplacement.Value = null;
                            textReplacement.OriginalValue = null;
                            additions[key].Add(textReplacement);
                        }
                    }
                }
            }

            // Add discovered padding
            foreach (string key in additions.Keys)
            {
                // Added through Add, so the empty-name and same-id checks apply and each copy is
                // indexed under its placeholder info in infoReplacements.
                foreach (var textReplacement in additions[key])
                {
                    Add(textReplacement);
                }
            }

            return true;
        }

        /// <summary>
        /// Removes every padded replacement from values and drops names left with none. The other
        /// maps, and the nodes Pad added to familyTree, are left as they are.
        /// </summary>
        public void Unpad()
        {
            List<string> toRemove = new List<string>();
            foreach (var key in values.Keys)
            {
                List<TextReplacement> replacements = values[key];
                List<TextReplacement> toRemove2 = new List<TextReplacement>();
                foreach (var replacement in replacements)
                {
                    if (replacement.Padded)
                    {
                        toRemove2.Add(replacement);
                    }
                }
                // Removal is done after the scan, because a list cannot change while it is being
                // enumerated.
                foreach (var replacement in toRemove2)
                {
                    replacements.Remove(replacement);
                }
                // Names left empty are collected and removed after the outer loop, because
                // values.Keys is being enumerated.
                if (replacements.Count == 0)
                {
                    toRemove.Add(key);
                }
            }
            foreach (var key in toRemove)
            {
                values.Remove(key);
            }
        }

        /// <summary>
        /// True when the name already has a replacement with the same info id; context is not
        /// compared. The name must already be a key of values, or the indexer throws, which is why
        /// Add creates the key before calling this.
        /// </summary>
        public bool Contains(string textReplacementName, InfoLite info)
        {
            foreach (var textReplacement in values[textReplacementName])
            {
                if (textReplacement.Info.infoId == info.infoId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Stores a replacement under its name, unless the name is empty or already has one for the
        /// same info id. It then indexes the replacement by info and records any info held in
        /// OriginalValue as a member of the collection named by the replacement's context. For
        /// example, adding ClientName for info ids 5 and 7 gives ClientName two entries, which
        /// appear in Choices once the cache is cleared.
        /// </summary>
        public void Add(TextReplacement textReplacement)
        {
            if (string.IsNullOrEmpty(textReplacement.Name))
            {
                return;
            }

            if (!values.ContainsKey(textReplacement.Name))
            {
                values.Add(textReplacement.Name, new List<TextReplacement>());
            }
            // Check if exact same replacement exists already
            if (Contains(textReplacement.Name, textReplacement.Info))
            {
                return;
            }
            values[textReplacement.Name].Add(textReplacement);
            // InfoLite.Empty is kept out of infoReplacements, so count tags and other info-less
            // entries are never used as padding templates.
            if (textReplacement.Info != InfoLite.Empty)
            {
                if (!infoReplacements.ContainsKey(textReplacement.Info))
                {
                    infoReplacements[textReplacement.Info] = new List<TextReplacement>();
                }
                infoReplacements[textReplacement.Info].Add(textReplacement);
            }
            // A replacement with a blank context adds nothing here, since AddCollection ignores
            // empty names.
            if (textReplacement.OriginalValue is IInfo)
            {
                AddCollection(textReplacement.Context, InfoLite.Instance(textReplacement.OriginalValue as IInfo));
            }
            // Data-driven values whose model name matches the contact entity, ignoring case, are
            // also gathered under the fixed collection name Contacts.
            if (textReplacement.OriginalValue is IDataDrivenInfo && String.Compare((textReplacement.OriginalValue as IDataDrivenInfo).Model.ModelName, KnownDataDrivenEntities.CONTACT, true) == 0)
            {
                AddCollection("Contacts", InfoLite.Instance(textReplacement.OriginalValue as IInfo));
            }
        }

        /// <summary>
        /// Appends value to the named collection unless an entry == to it is already there. The
        /// collection is created on first use, even when the value turns out to be present; an
        /// empty name is ignored.
        /// </summary>
        public void AddCollection(string collection, InfoLite value)
        {
            if (String.IsNullOrEmpty(collection))
            {
                return;
            }
            List<InfoLite> infos = oldcollections.ContainsKey(collection) ? oldcollections[collection] : new List<InfoLite>();
            if (!oldcollections.ContainsKey(collection))
            {
                oldcollections.Add(collection, infos);
            }
            foreach (var i in infos)
            {
                if (i == value)
                {
                    return;
                }
            }
            infos.Add(value);
        }

        /// <summary>
        /// Copies another object's replacements and then its collection members through Add and
        /// AddCollection, so repeats by name and info id, or by collection and info, are skipped.
        /// Its family tree, answers and collections are not copied.
        /// </summary>
        public void Merge(TextReplacementObject textReplacementObject)
        {
            foreach (var key in textReplacementObject.Values.Keys)
            {
                foreach (var textReplacement in textReplacementObject.Values[key])
                {
                    Add(textReplacement);
                }
            }

            foreach (var key in textReplacementObject.OldCollections.Keys)
            {
                foreach (var InfoLite in textReplacementObject.OldCollections[key])
                {
                    AddCollection(key, InfoLite);
                }
            }
        }

        /// <summary>
        /// Builds familyTree from the live entity graph of info, then fills collections and the
        /// count and ordinal tags, keeping only contexts IsNeeded accepts for the given filters;
        /// passing null for both filters keeps all. The Choices cache is cleared because new tag
        /// replacements may have been added.
        /// </summary>
        public void Finished(IInfo info, List<string> filterTags, List<string> filterContexts)
        {
            familyTree = FamilyTree(info);
            SetCollections(info, filterTags, filterContexts);
            choices = null;
        }

        /// <summary>
        /// Works from the stored tree instead of a live entity. It narrows familyTree to info
        /// through FamilyTree(info, true), then fills collections and count tags; this path makes
        /// no ordinal tags and applies no filters.
        /// </summary>
        public void Finished(InfoLite info)
        {
            familyTree = FamilyTree(info, true);
            SetCollections(info);
            choices = null;
        }

        /// <summary>
        /// Builds a fresh tree from child's live graph and takes its dependency list at parent's
        /// id. It returns every replacement whose info id matches an entry, grouped by the order of
        /// that list.
        /// </summary>
        public List<TextReplacement> Get(IInfo parent, IInfo child)
        {
            List<TextReplacement> find = new List<TextReplacement>();
            List<InfoLite> dependencies = FamilyTree(child).DependencyList(parent.ID);
            foreach (InfoLite infoLite in dependencies)
            {
                foreach (string key in values.Keys)
                {
                    foreach (TextReplacement textReplacement in values[key])
                    {
                        if (textReplacement.Info.infoId == infoLite.infoId)
                        {
                            find.Add(textReplacement);
                        }
                    }
                }
            }
            return find;
        }

        /// <summary>
        /// Distinct info ids of all replacements whose name matches, ignoring case, in first-seen
        /// order across every list.
        /// </summary>
        public List<int> GetInfoIds(string replacementName)
        {
            List<int> infoIds = new List<int>();
            foreach (var infoReplacements in values.Values)
            {
                foreach (var textReplacement in infoReplacements)
                {
                    if (String.Compare(replacementName, textReplacement.Name, true) == 0)
                    {
                        if (!infoIds.Contains(textReplacement.Info.infoId))
                        {
                            infoIds.Add(textReplacement.Info.infoId);
                        }
                    }
                }
            }
            return infoIds;
        }

        #endregion

        #region Utils

        /// <summary>
        /// Builds a new tree rooted at this object's info from the live graph of info. For a case,
        /// the client's graph is walked into the same tree: the client comes from the case's client
        /// attribute when it holds an IClientInfo, and otherwise from the session by ClientId.
        /// </summary>
        private Dependency FamilyTree(IInfo info)
        {
            Dependency familyTree = new Dependency(this.info);
            Stack<int> stack = new Stack<int>();
            FamilyTree(info, ref familyTree, stack);
            if (info is ICaseInfo)
            {
                IDataDrivenAttribute clientAttribute = EntityUtil.GetAttribute(KnownClientAttributeRoles.CASE_CLIENT_ATTRIBUTE, info as IDataDrivenInfo);
                IClientInfo clientInfo = (clientAttribute != null && clientAttribute.Value is IClientInfo ? clientAttribute.Value as IClientInfo : ClientMgmtSessionSingleton.Session.GetClientByID((info as ICaseInfo).ClientId));
                FamilyTree(clientInfo, ref familyTree, stack);
            }

            // When info is the root itself, the whole tree is the answer.
            if (this.info.infoId == info.ID)
            {
                return familyTree;
            }

            // Otherwise Branches fills stack1 with the nodes related to info, and they are chained
            // into a new tree. The first node popped starts it; each later node takes the current
            // result as a child and becomes the new result. When nothing is pushed, the method
            // returns null.
            Stack<Dependency> stack1 = new Stack<Dependency>();
            familyTree.Branches(familyTree, InfoLite.Instance(info), stack1);
            Dependency newFamilyTree = null;
            while (stack1.Count != 0)
            {
                Dependency dependency = stack1.Pop();
                if (newFamilyTree == null)
                {
                    newFamilyTree = dependency;
                    continue;
                }
                dependency.values.Add(newFamilyTree);
                newFamilyTree = dependency;
            }
            return newFamilyTree;
        }

        /// <summary>
        /// Returns the tree as seen from info. If info is the root (same id, model compared
        /// ignoring case), the shared familyTree itself is returned, so changes to the result
        /// affect this object. Otherwise a deep copy is trimmed towards info and returned. A lone
        /// root node is created first if no tree exists yet.
        /// </summary>
        public Dependency FamilyTree(InfoLite info, bool includeDecendants = true)
        {
            if (familyTree == null)
            {
                familyTree = new Dependency(this.info);
            }

            if (info.infoId == familyTree.info.infoId && String.Compare(info.modelId, familyTree.info.modelId, true) == 0)
            {
                return familyTree;
            }

            Dependency trimmedTree = Clone(familyTree);
            Trim(info, trimmedTree, includeDecendants);

            return trimmedTree;
        }

        /// <summary>
        /// Recursively copies the node structure, passing each node's info to a new Dependency. A
        /// null input yields a node for InfoLite.Empty rather than null, so callers can always walk
        /// the result.
        /// </summary>
        public Dependency Clone(Dependency dependency)
        {
            if (dependency == null)
            {
                return new Dependency(InfoLite.Empty);
            }

            Dependency clonedDependency = new Dependency(dependency.info);
            foreach (Dependency value in dependency.values)
            {
                clonedDependency.values.Add(Clone(value));
            }
            return clonedDependency;
        }

        /// <summary>
        /// Prunes trimmed in place towards info, and a node that is info itself ends the walk.
        /// Among the children, the one that is info is kept; with includeDecendants false, nested
        /// nodes of the same model are removed from it. Children that are parents of info are
        /// trimmed recursively, and the rest count as unrelated. Unrelated children are removed
        /// unless info was a direct child, descendants are included and info's model is not a known
        /// entity; in that case they are handed to AddRange instead.
        /// </summary>
        private void Trim(InfoLite info, Dependency trimmed, bool includeDecendants)
        {
            if (trimmed.Is(info))
            {
                return;
            }

            List<Dependency> toRemove = new List<Dependency>();
            List<Dependency> decendants = new List<Dependency>();
            bool encounteredInfo = false;
            foreach (var value in trimmed.values)
            {
                if (value.Is(info) == true)
                {
                    encounteredInfo = true;
                    if (includeDecendants == false)
                    {
                        TrimDecendants(info.modelId, value.values);
                    }
                }
                else if (value.IsParent(info) == true)
                {
                    Trim(info, value, includeDecendants);
                }
                else
                {
                    decendants.Add(value);
                    toRemove.Add(value);
                }
            }
            if (encounteredInfo == true && includeDecendants == true && EntityUtil.IsKnownEntity(info.modelId) == false)
            {
                trimmed.AddRange(decendants);
            }
            else
            {
                foreach (var dependency in toRemove)
                {
                    trimmed.values.Remove(dependency);
                }
            }
        }

        /// <summary>
        /// Removes, at any depth, nodes whose model id equals decendantModelId, ignoring case. A
        /// removed node is not descended into, so its subtree goes with it. Each level is pruned
        /// after its scan, so no list changes while it is being enumerated.
        /// </summary>
        private void TrimDecendants(string decendantModelId, List<Dependency> dependencies)
        {
            List<Dependency> toRemove = new List<Dependency>();
            foreach (var dependency in dependencies)
            {
                if (String.Compare(dependency.info.modelId, decendantModelId, true) == 0)
                {
                    toRemove.Add(dependency);
                }
                else
                {
                    TrimDecendants(decendantModelId, dependency.values);
                }
            }
            foreach (var dependency in toRemove)
            {
                dependencies.Remove(dependency);
            }
        }

        /// <summary>
        /// Names of values that hold a replacement with info's id.
        /// </summary>
        public List<string> InfoTextReplacements(InfoLite info)
        {
            List<string> replacements = new List<string>();
            foreach (var key in values.Keys)
            {
                if (Contains(key, info))
                {
                    replacements.Add(key);
                }
            }

            return replacements;
        }

        /// <summary>
        /// Uses this object's root info as the parent.
        /// </summary>
        public TextReplacementObject SubTextReplacementObject(InfoLite info, bool keepUnrelated = false)
        {
            return SubTextReplacementObject(this.info, info, keepUnrelated);
        }

        /// <summary>
        /// Builds a new object rooted at info holding the non-padded replacements that belong to
        /// info's part of the tree. That part is the dependency list at parent, minus the stretches
        /// owned by other infos of the same model. Replacements of those other same-model infos are
        /// still taken when their name is not one info itself has.
        /// </summary>
        public TextReplacementObject SubTextReplacementObject(InfoLite parent, InfoLite info, bool keepUnrelated = false)
        {
            // Build family tree for info (include child)
            Dependency familyTree = FamilyTree(info, true);
            // Do not include child
            List<InfoLite> decendants = familyTree.DependencyList(parent.infoId);
            TextReplacementObject subTextReplacementObject = new TextReplacementObject(info);

            // Other infos of info's model inside the dependency list; their stretches are cut out
            // below.
            List<InfoLite> children = new List<InfoLite>();
            // Despite the variable name, this holds replacement names that info already has, not
            // contexts.
            List<string> forcedContexts = InfoTextReplacements(info);
            foreach (var decendant in decendants)
            {
                if (String.Compare(info.modelId, decendant.modelId, true) == 0 && info.infoId != decendant.infoId)
                {
                    if (!children.Contains(decendant))
                    {
                        children.Add(decendant);
                    }
                }
            }
            List<string> contexts = new List<string>();
            foreach (var child in children)
            {
                bool found = true;
                foreach (InfoLite childDecendant in familyTree.DependencyList(child.infoId))
                {
                    if (found && childDecendant == info)
                    {
                        found = false;
                    }
                    else if (!found && String.Compare(info.modelId, childDecendant.modelId, true) == 0)
                    {
                        found = true;
                    }
                    if (found)
                    {
                        decendants.Remove(childDecendant);
                    }
                }
            }

            foreach (string key in values.Keys)
            {
                foreach (TextReplacement textReplacement in values[key])
                {
                    if (textReplacement.Padded)
                    {
                        continue;
                    }

                    bool contains = false;
                    foreach (InfoLite decendant in decendants)
                    {
                        if (decendant == textReplacement.Info)
                        {
                            contains = true;
                            break;
                        }
                    }
                    // Kept when its info is among the remaining descendants, or when it belongs to
                    // another same-model info under a name info does not have.
                    if (contains || (children.Contains(textReplacement.Info) && !forcedContexts.Contains(textReplacement.Name) && !textReplacement.Padded))
                    {
                        subTextReplacementObject.Add(textReplacement);
                        if (!String.IsNullOrWhiteSpace(textReplacement.Context))
                        {
                            contexts.Add(textReplacement.Context);
                        }
                    }
                }
            }

            // Also carries over the first replacement of each name whose context is unrelated to
            // what was copied. A blank context always qualifies, since only non-blank contexts
            // were recorded; otherwise no recorded context may start with it. For example, with
            // ClientAddress recorded, a Client context is left out and a Firm context is kept.
            if (keepUnrelated)
            {
                contexts = contexts.Distinct().ToList();
                foreach(TextReplacement tr in List.Values)
                {
                    if ((string.IsNullOrWhiteSpace(tr.Context) && !contexts.Contains(string.Empty)) || (contexts.Where(r => r.StartsWith(tr.Context)).Count() == 0))
                    {
                        subTextReplacementObject.Add(tr);
                    }
                }
            }
            // The new object starts with no family tree, so Finished gives it a lone root for info
            // before building its collections.
            subTextReplacementObject.Finished(info);
            return subTextReplacementObject;
        }

        /// <summary>
        /// Walks info's live graph into a tree the caller already holds, starting with an empty
        /// visited stack.
        /// </summary>
        public void AppendFamilyTree(IInfo info, ref Dependency dependency)
        {
            FamilyTree(info, ref dependency, new Stack<int>());
        }

        /// <summary>
        /// Recursively adds the live graph of a data-driven info under dependency; other infos add
        /// nothing. visited holds the ids on the current path: an id is pushed before its
        /// attributes are walked and popped afterwards. Cycles therefore stop, while the same info
        /// can still be reached along other paths.
        /// </summary>
        private void FamilyTree(IInfo info, ref Dependency dependency, Stack<int> visited)
        {
            if (!(info is IDataDrivenInfo) || visited.Contains(info.ID))
            {
                return;
            }

            visited.Push(info.ID);

            foreach (IDataDrivenAttribute attribute in (info as IDataDrivenInfo).Attributes)
            {
                // Only attributes whose model flag EXTENDS_ENTITY is set are followed, and a
                // missing flag counts as set.
                if (!attribute.Model.Attributes.GetBoolean(OneToManyConstants.EXTENDS_ENTITY, true))
                {
                    continue;
                }
                // A single related info becomes a child node and is walked, unless dependency
                // already has it.
                if (attribute.Value is IInfo && dependency.HasValue(InfoLite.Instance(attribute.Value as IInfo)) == false)
                {
                    Dependency child = new Dependency(InfoLite.Instance(attribute.Value as IInfo));
                    dependency.values.Add(child);
                    FamilyTree(attribute.Value as IInfo, ref child, visited);
                }
                // EntityID gets extended by oneToMany of Party other oneToMany don't extend module
                OneToManyCollection collection = attribute.Value as OneToManyCollection;
                // Each member of a non-empty one-to-many collection is added and walked too, again
                // skipping anything dependency already has.
                if (collection == null || collection.Count == 0)
                {
                    continue;
                }
                Dependency parent = null;
                foreach (IDataDrivenOneToManyInfo child in collection)
                {
                    if (dependency.HasValue(InfoLite.Instance(child)) == true)
                    {
                        continue;
                    }
                    Dependency newTree = new Dependency(InfoLite.Instance(child));
                    dependency.values.Add(newTree);
                    FamilyTree(child, ref newTree, visited);

                    // For a member whose model is PARTY under an owner that is not a case, a copy
                    // of the owner's node is made once per attribute, with this collection's
                    // members removed. That copy is attached under the node of the member's entity
                    // attribute target inside the member's new subtree, so the owner also appears
                    // below the party's entity.
                    if (String.Compare(child.ModelId, KnownDataDrivenEntities.PARTY, true) == 0 && (info is IDataDrivenCaseInfo) == false)
                    {
                        // Move everything prior to the child to the parent child
                        if (parent == null)
                        {
                            parent = Clone(dependency.Find(InfoLite.Instance(info)));
                            foreach (IDataDrivenInfo extra in collection)
                            {
                                parent.Remove(InfoLite.Instance(extra));
                            }
                        }
                        IDataDrivenAttribute memberAttribute = EntityUtil.GetAttribute("entity", child);
                        if (memberAttribute != null && memberAttribute.Value is IDataDrivenInfo)
                        {
                            IDataDrivenInfo member = memberAttribute.Value as IDataDrivenInfo;
                            Dependency memberNewTree = newTree.Find(InfoLite.Instance(member));
                            if (memberNewTree != null && parent != null)
                            {
                                memberNewTree.Add(parent);
                            }
                        }
                    }
                }
            }
            // Popping on the way out lets sibling branches visit this info again.
            visited.Pop();
        }

        /// <summary>
        /// Distinct contexts of non-padded replacements whose info is in the dependency list at
        /// info, taken from the tree as seen from info. appending is passed straight to
        /// DependencyList.
        /// </summary>
        public List<string> Contexts(InfoLite info, bool appending = false)
        {
            List<InfoLite> dependencies = FamilyTree(info, true).DependencyList(info.infoId, appending);
            List<string> contexts = new List<string>();
            foreach (var key in values.Keys)
            {
                foreach (var value in values[key])
                {
                    if (!value.Padded && dependencies.Contains(value.Info) && !contexts.Contains(value.Context))
                    {
                        contexts.Add(value.Context);
                    }
                }
            }
            return contexts;
        }

        /// <summary>
        /// Groups replacements by context and by the entity info they sit under, then adds Count,
        /// CountText and ordinal tags for each context. There are four steps: a parallel pass that
        /// caches matched infos and records the contexts each info uses; a pass that files each
        /// needed replacement; a parallel pass for entity-collection models whose filing was
        /// deferred; and tag generation. It does nothing when familyTree is null.
        /// </summary>
        private void SetCollections(IInfo info, List<string> filterTags, List<string> filterContexts)
        {
            Dependency dependency = familyTree;
            if (dependency == null)
            {
                return;
            }

            // lookup maps an info id to the matched live IInfo, which may be null, and is shared
            // by both passes. infoContexts is used as a set of needed contexts per info; its
            // string values are unused placeholders.
            ConcurrentDictionary<int, IInfo> lookup = new ConcurrentDictionary<int, IInfo>();
            ConcurrentDictionary<InfoLite, ConcurrentDictionary<string, string>> infoContexts = new ConcurrentDictionary<InfoLite, ConcurrentDictionary<string, string>>();
            foreach (string key in Values.Keys)
            {
                Parallel.ForEach(Values[key], (textReplacement, loopState) =>
                {
                    // Matching is skipped for blank contexts, and for the root itself unless the
                    // root is a one-to-many info.
                    if (!string.IsNullOrEmpty(textReplacement.Context) && (info.ID != textReplacement.Info.infoId || info is IDataDrivenOneToManyInfo))
                    {
                        IInfo matchedInfo = (!lookup.ContainsKey(textReplacement.Info.infoId) ? EntityUtil.Find(info as IDataDrivenInfo, textReplacement.Info.infoId) : lookup[textReplacement.Info.infoId]);
                        lookup[textReplacement.Info.infoId] = matchedInfo;
                    }
                    if (!IsNeeded(textReplacement.Context, filterTags, filterContexts))
                    {
                        return; // Continue;
                    }
                    // Ids at or below BASE_DEFAULT_INFO_ID are left out of infoContexts and, in
                    // the next pass, out of every collection.
                    if (textReplacement.Info.infoId <= InfoLite.BASE_DEFAULT_INFO_ID)
                    {
                        return; // Continue;
                    }
                    infoContexts.GetOrAdd(textReplacement.Info, new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase)).GetOrAdd(textReplacement.Context, "");
                });
            }

            // Get Context Debug from config file
            var contextDebug = CMSConfigurationSettings.GetConfigString("cms.debug.tag.context", string.Empty);
            // Cache of the closest ENTITY node, keyed by root id and info id, for example "12:40".
            ConcurrentDictionary<string, InfoLite> closestBeforeOrEqualsLookup = new ConcurrentDictionary<string, InfoLite>(StringComparer.OrdinalIgnoreCase);
            ConcurrentBag<Dictionary<TextReplacement, InfoLite>> parentials = new ConcurrentBag<Dictionary<TextReplacement, InfoLite>>();
            // A whole name is skipped when its first replacement's context is not needed.
            foreach (var key in Values.Keys)
            {
                if (Values[key].Count > 0 && !IsNeeded(Values[key][0].Context, filterTags, filterContexts))
                {

                    continue;
                }
                foreach (var textReplacement in Values[key])
                {
                    if (textReplacement.Info.infoId <= InfoLite.BASE_DEFAULT_INFO_ID)
                    {
                        continue;
                    }
                    if (info.ID == textReplacement.Info.infoId && info is IDataDrivenOneToManyInfo == false)
                    {
                        continue;
                    }

                    IInfo matchedInfo = (!lookup.ContainsKey(textReplacement.Info.infoId) ? EntityUtil.Find(info as IDataDrivenInfo, textReplacement.Info.infoId) : lookup[textReplacement.Info.infoId]);
                    lookup[textReplacement.Info.infoId] = matchedInfo;

                    // A replacement is dropped only when its context is not needed and it also has
                    // no matched info, an invalid id or a blank context. Otherwise it is filed,
                    // even with a null match.
                    if ((!IsNeeded(textReplacement.Context, filterTags, filterContexts)) && ((matchedInfo == null || textReplacement.Info == null || textReplacement.Info.infoId == InfoBase.INVALID_ID) || String.IsNullOrEmpty(textReplacement.Context)))
                    {
                        continue;
                    }
                    // The context gets its entry here, even when the replacement is deferred
                    // below.
                    collections.GetOrAdd(textReplacement.Context, new ConcurrentDictionary<InfoLite, ConcurrentBag<TextReplacement>>());

                    // If this is a collection context being created.
                    if (!string.IsNullOrEmpty(contextDebug) && string.Compare(textReplacement.Context, contextDebug, true) == 0)
                    {
                        CMSLogger.Logger.DebugFormat("Debug context {0} found.", contextDebug);
                    }

                    List<IInfo> infos = new List<IInfo>();
                    // The grouping info is the closest ENTITY-model node at or before the
                    // replacement's info, as seen from the root. RateUser contexts never use it,
                    // and when there is none the replacement's own info is used.
                    string lookupKey = string.Format("{0}:{1}", info.ID, textReplacement.Info.infoId);
                    if (!closestBeforeOrEqualsLookup.ContainsKey(lookupKey))
                    {
                        closestBeforeOrEqualsLookup[lookupKey] = dependency.ClosestBeforeOrEquals(info as IDataDrivenInfo, textReplacement.Info.infoId, KnownDataDrivenEntities.ENTITY);
                    }
                    InfoLite infoLite = closestBeforeOrEqualsLookup[lookupKey];
                    if (textReplacement.Context.Contains("RateUser")) // Bad hack
                    {
                        infoLite = InfoLite.Empty;
                    }
                    InfoLite infoLite1 = ((infoLite == null || infoLite == InfoLite.Empty) ? textReplacement.Info : infoLite);

                    IDataDrivenModel model = DDMdlCache.Instance.GetModel(textReplacement.Info.modelId);
                    // Models flagged ENTITY_COLLECTION are deferred with their chosen grouping
                    // info to the parallel pass below.
                    if (model != null && model.Attributes.GetBoolean(OneToManyConstants.ENTITY_COLLECTION, false))
                    {
                        if (!string.IsNullOrEmpty(contextDebug) && string.Compare(textReplacement.Context, contextDebug, true) == 0)
                        {
                            CMSLogger.Logger.DebugFormat("Debug context {0} found.", contextDebug);
                        }
                        Dictionary<TextReplacement, InfoLite> textReplacementInfoLookup = new Dictionary<TextReplacement, InfoLite>();
                        textReplacementInfoLookup[textReplacement] = infoLite1;
                        parentials.Add(textReplacementInfoLookup);
                    }
                    else
                    {
                        // The replacement is also filed under each shorter context that its
                        // grouping info uses and that this context extends with an upper-case
                        // letter. For example, ClientAddress also lands in Client when the info
                        // uses Client.
                        collections[textReplacement.Context].GetOrAdd(infoLite1, new ConcurrentBag<TextReplacement>()).Add(textReplacement);

                        // They parent should get a copy of every child context
                        if (infoContexts.ContainsKey(infoLite1))
                        {
                            foreach (var childContext in infoContexts[infoLite1].Keys)
                            {
                                // Derived context
                                if (!string.IsNullOrEmpty(textReplacement.Context) && textReplacement.Context.Length > childContext.Length && textReplacement.Context.StartsWith(childContext) && char.IsUpper(textReplacement.Context[childContext.Length]))
                                {
                                    collections.GetOrAdd(childContext, new ConcurrentDictionary<InfoLite, ConcurrentBag<TextReplacement>>());
                                    collections[childContext].GetOrAdd(infoLite1, new ConcurrentBag<TextReplacement>());
                                    collections[childContext][infoLite1].Add(textReplacement);
                                }
                            }
                        }
                    }
                }
            }

            // Add parenial textReplacements to collection
            Parallel.ForEach(parentials, (dictionary, loopState) =>
            {
                // Each dictionary holds one entry. The replacement is filed under its own info,
                // not the chosen one, unless the chosen info already uses this context, in which
                // case it is not filed at all.
                foreach (var textReplacement in dictionary.Keys)
                {
                    if (infoContexts.ContainsKey(dictionary[textReplacement]))
                    {
                        if (infoContexts[dictionary[textReplacement]].ContainsKey(textReplacement.Context))
                        {
                            return; // Continue
                        }
                    }
                    collections[textReplacement.Context].GetOrAdd(textReplacement.Info, new ConcurrentBag<TextReplacement>()).Add(textReplacement);
                }
            });

            Collections = collections;

            // For every non-empty context, Count holds the number of distinct infos grouped under
            // it, and CountText holds that number in words. For example, three infos under
            // Director give Director.Count 3 and Director.CountText three. Both tags use the empty
            // info and a blank context.
            OrdinalTextHelper txtHelper = new OrdinalTextHelper();
            ConcurrentBag<TextReplacement> ordinalTextReplacements = new ConcurrentBag<TextReplacement>();
            foreach (string key in collections.Keys)
            {
                if (String.IsNullOrEmpty(key))
                {
                    continue;
                }
                int count = collections[key].Count;

                // CollectionCount
                ordinalTextReplacements.Add(new TextReplacement(InfoLite.Empty, string.Empty, string.Format("{0}.Count", key), Convert.ToString(count), false, count, count.GetType()));
                // CollectionCountText
                ordinalTextReplacements.Add(new TextReplacement(InfoLite.Empty, string.Empty, string.Format("{0}.CountText", key), txtHelper.SpellCurrency(Convert.ToString(count), string.Empty, string.Empty, " "), false, count, count.GetType()));

                // Contexts longer than key that end with it are tried as ordinal forms, and the
                // text before key must parse with ToOrdinal. For example, with key Client,
                // SecondClient gives the prefix Second and ordinal 2. For each info in
                // SecondClient it then adds ClientOrdinalNumber 2, ClientOrdinalText two and
                // ClientOrdinal second, each in context Client.
                int ordinal = 1;
                foreach (string ordinalContext in collections.Keys)
                {
                    if (ordinalContext.Length <= key.Length)
                    {
                        continue;
                    }
                    if (!ordinalContext.EndsWith(key, StringComparison.CurrentCultureIgnoreCase))
                    {
                        continue;
                    }
                    int startOrdinal = ordinalContext.IndexOf(key, StringComparison.CurrentCultureIgnoreCase);
                    string ordinalText = ordinalContext.Substring(0, startOrdinal);
                    if (txtHelper.ToOrdinal(ordinalText, out ordinal))
                    {
                        foreach (var ordinalInfo in collections[ordinalContext].Keys)
                        {
                            // FirstClient
                            ordinalTextReplacements.Add(new TextReplacement(ordinalInfo, key, string.Format("{0}OrdinalNumber", key), Convert.ToString(ordinal), false, ordinal, typeof(int)));
                            // FirstClientText
                            ordinalTextReplacements.Add(new TextReplacement(ordinalInfo, key, string.Format("{0}OrdinalText", key), txtHelper.SpellCurrency(Convert.ToString(ordinal), string.Empty, string.Empty, " ")));
                            // First CLient
                            ordinalTextReplacements.Add(new TextReplacement(ordinalInfo, key, string.Format("{0}Ordinal", key), txtHelper.SpellOrdinal(Convert.ToString(ordinal), true)));
                        }
                    }
                }
            }

            // Add ordinalTags
            foreach (TextReplacement textReplacement in ordinalTextReplacements)
            {
                // Add skips a name that already has an entry with the same info id, so a Count tag
                // left by an earlier call keeps its earlier value.
                Add(textReplacement);
            }
        }

        /// <summary>
        /// Stored-tree counterpart of the overload above. It files each replacement under its
        /// context and the closest ENTITY node at or before its info, copies it into the shorter
        /// contexts it derives from, and then adds Count and CountText tags; there is no filtering
        /// and no ordinal tags.
        /// </summary>
        private void SetCollections(InfoLite info)
        {
            List<string> infoLiteContext = new List<string>();
            foreach (string key in Values.Keys)
            {
                foreach (TextReplacement value in Values[key])
                {
                    if (value.Info.infoId <= InfoLite.BASE_DEFAULT_INFO_ID)
                    {
                        continue;
                    }
                    IDataDrivenGenericOneToManyModel dataDrivenGenericOneToManyModel = DDMdlCache.Instance.GetModel(value.Info.modelId) as IDataDrivenGenericOneToManyModel;
                    if (info.infoId == value.Info.infoId && dataDrivenGenericOneToManyModel != null)
                    {
                        continue;
                    }
                    Dependency dependency = familyTree.Find(info, value.Info);
                    if (dependency == null)
                    {
                        continue;
                    }
                    if (dependency != null && ((value.Info.infoId != InfoBase.INVALID_ID && !string.IsNullOrEmpty(value.Context)) || infoLiteContext.Contains(value.Context)))
                    {
                        continue;
                    }
                    infoLiteContext.Add(value.Context);
                }
            }

            // Info to its distinct contexts, compared ignoring case, for ids above
            // BASE_DEFAULT_INFO_ID.
            Dictionary<InfoLite, List<string>> infoContexts = new Dictionary<InfoLite, List<string>>();
            foreach (string key in Values.Keys)
            {
                foreach (TextReplacement value in Values[key])
                {
                    if (value.Info.infoId <= InfoLite.BASE_DEFAULT_INFO_ID)
                    {
                        continue;
                    }
                    if (!infoContexts.ContainsKey(value.Info))
                    {
                        infoContexts[value.Info] = new List<string>();
                    }

                    // The key == value.Info is found by scanning, and the context is added when
                    // not already listed.
                    foreach (InfoLite knownInfo in infoContexts.Keys)
                    {
                        if (knownInfo == value.Info)
                        {
                            bool found = false;
                            foreach (string knownContext in infoContexts[knownInfo])
                            {
                                if (String.Compare(value.Context, knownContext, true) == 0)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                            {
                                infoContexts[knownInfo].Add(value.Context);
                            }
                            break;
                        }
                    }
                }
            }

            foreach (string key in Values.Keys)
            {
                foreach (TextReplacement value in Values[key])
                {
                    if (value.Info.infoId <= InfoLite.BASE_DEFAULT_INFO_ID)
                    {
                        continue;
                    }
                    if (info.infoId == value.Info.infoId && info is IDataDrivenOneToManyInfo == false)
                    {
                        continue;
                    }
                    IDataDrivenGenericOneToManyModel dataDrivenGenericOneToManyModel = DDMdlCache.Instance.GetModel(value.Info.modelId) as IDataDrivenGenericOneToManyModel;
                    // A replacement is skipped only when the tree has a path to it from info and
                    // it has an invalid id or a blank context; with no path, it is filed
                    // regardless.
                    Dependency dependency = familyTree.Find(info, value.Info);
                    if (dependency != null && (value.Info.infoId == InfoBase.INVALID_ID || String.IsNullOrEmpty(value.Context)))
                    {
                        continue;
                    }

                    if (!collections.ContainsKey(value.Context))
                    {
                        collections[value.Context] = new ConcurrentDictionary<InfoLite, ConcurrentBag<TextReplacement>>();
                    }
                    // Falls back to the replacement's own info when no ENTITY node lies at or
                    // before it.
                    InfoLite infoLite = familyTree.ClosestBeforeOrEquals(info, value.Info, KnownDataDrivenEntities.ENTITY);
                    if (infoLite == InfoLite.Empty)
                    {
                        infoLite = value.Info;
                    }
                    // Existing info keys are matched with == before a new bag is created, so an
                    // equal info reuses its bag.
                    bool found = false;
                    foreach (InfoLite k in collections[value.Context].Keys)
                    {
                        if (k == infoLite)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        collections[value.Context][infoLite] = new ConcurrentBag<TextReplacement>();
                    }
                    collections[value.Context][infoLite].Add(value);

                    // They parent should get a copy of every child context
                    if (infoContexts.ContainsKey(infoLite))
                    {
                        // Derived contexts: the replacement is copied into each shorter context of
                        // the grouping info that this context extends with an upper-case letter,
                        // as in the other overload.
                        foreach (string childContext in infoContexts[infoLite])
                        {
                            // Derived context
                            if (!string.IsNullOrEmpty(value.Context) && value.Context.Length > childContext.Length && value.Context.StartsWith(childContext) && char.IsUpper(value.Context[childContext.Length]))
                            {
                                if (!collections.ContainsKey(childContext))
                                {
                                    collections[childContext] = new ConcurrentDictionary<InfoLite, ConcurrentBag<TextReplacement>>();
                                }

                                found = false;
                                foreach (InfoLite k in collections[childContext].Keys)
                                {
                                    if (k == infoLite)
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                                if (!found)
                                {
                                    collections[childContext][infoLite] = new ConcurrentBag<TextReplacement>();
                                }

                                collections[childContext][infoLite].Add(value);
                            }
                        }
                    }
                }
            }
            Collections = collections;
            // Tags are added while collections is enumerated, which is fine because Add does not
            // change collections.
            foreach (string key in collections.Keys)
            {
                if (String.IsNullOrEmpty(key))
                {
                    continue;
                }
                int count = collections[key].Count;
                Add(new TextReplacement(InfoLite.Empty, string.Empty, string.Format("{0}.Count", key), Convert.ToString(count), false, count, count.GetType()));
                Add(new TextReplacement(InfoLite.Empty, string.Empty, string.Format("{0}.CountText", key), new OrdinalTextHelper().SpellCurrency(Convert.ToString(count), string.Empty, string.Empty, " "), false, count, count.GetType()));
            }
        }

        /// <summary>
        /// Decides whether a context is wanted under the given filters; with no filters at all, or
        /// with a blank context, it is wanted. Against filter contexts, either string being a
        /// case-insensitive prefix or suffix of the other qualifies, for example ClientAddress
        /// against Client, or SecondClient against Client. Against filter tags, a tag starting with
        /// the context qualifies, as does any tag containing Ordinal when the context starts with
        /// an ordinal word. Empty, non-null lists match nothing.
        /// </summary>
        public bool IsNeeded(string context, List<string> filterTags, List<string> filterContexts)
        {
            // We didn't find any indication that we need to inspect which replacements are needed, so they are needed.
            if (filterTags == null && filterContexts == null)
            {
                return true;
            }

            if (string.IsNullOrEmpty(context))
            {
                return true;
            }

            bool needed = false;
            // Does this context match with the filter contexts? This indicates that the context is a child of the module (i.e we have something like SCompany.User).
            if (filterContexts != null && filterContexts.Count > 0)
            {
                ConcurrentBag<string> filterContextsConcurrentBag = new ConcurrentBag<string>(filterContexts);
                // needed is only ever set to true, and Stop ends the remaining iterations once one
                // filter matches.
                Parallel.ForEach(filterContextsConcurrentBag, (filterContext, loopState) =>
                {
                    // Comparing the longer string with the shorter one lets a single check cover
                    // both directions.
                    string longString = (filterContext.Length > context.Length ? filterContext : context);
                    string shortString = (filterContext.Length <= context.Length ? filterContext : context);

                    // Include additional checks for contexts where the first letter is NOT lower case (i.e contains an ordinal ie FirstClient ... SecondClient).
                    if (longString.StartsWith(shortString, StringComparison.CurrentCultureIgnoreCase) || longString.EndsWith(shortString, StringComparison.CurrentCultureIgnoreCase))
                    {
                        needed = true;
                        loopState.Stop();
                    }
                    // In the combined case, the filterContext ends with an ordinal (FirstClient, SecondClient) and so the replacement context should be contained within the filter context.
                    else if (context.EndsWith(filterContext, StringComparison.CurrentCultureIgnoreCase))
                    {
                        string ordinal = context.Substring(0, context.IndexOf(filterContext, StringComparison.CurrentCultureIgnoreCase));
                        int n = -1;
                        if (!new OrdinalTextHelper().ToOrdinal(ordinal, out n))
                        {
                            needed = true;
                            loopState.Stop();
                        }
                        return; // Continue;
                    }
                });
            }

            // This block checks the entire replacement filter string list for any replacements that have compound types (i.e CollectionFirst, CollectionSecond) and causes that type of context to be generated.
            // Done in two blocks because it is possible to have NEITHER contexts or tags as a filter.
            if (!needed && filterTags != null && filterTags.Count > 0)
            {
                ConcurrentBag<string> filterTagsConcurrentBag = new ConcurrentBag<string>(filterTags);

                // Only runs when no filter context matched. For example, the tag ClientOrdinal
                // accepts the context SecondClient through StartsWithOrdinal.
                Parallel.ForEach(filterTagsConcurrentBag, (filterTag, loopState) =>
                {
                    if (filterTag.StartsWith(context, StringComparison.CurrentCultureIgnoreCase))
                    {
                        needed = true;
                        loopState.Stop();
                    }
                    else if (filterTag.Contains("Ordinal") && OrdinalTextHelper.StartsWithOrdinal(context))
                    {
                        needed = true;
                        loopState.Stop();
                    }
                    return; // Continue;
                });
            }
            return needed;
        }

        #endregion


        /// <summary>
        /// Orders strings by ascending length only; strings of equal length are left in no set
        /// order.
        /// </summary>
        private class ContextLengthComparer : IComparer<string>
        {
            public int Compare(string x, string y)
            {
                return x.Length.CompareTo(y.Length);
            }
        }

        #region OrdinalTextHelper

        /// <summary>
        /// English number words: spells whole numbers and two-decimal amounts with optional
        /// currency units, spells ordinals, and parses cardinal or ordinal words back into numbers.
        /// Only the attribute table belongs to an instance; the word tables are static.
        /// </summary>
        public class OrdinalTextHelper
        {
            #region Text Helper

            /// <summary>
            /// Attribute key whose value overrides the currency symbol in FormatReplacement.
            /// </summary>
            private static string CURRENCY = "currencysymbol";
            /// <summary>
            /// Scale names for each group of three digits, indexed by the group's position from the
            /// right.
            /// </summary>
            private static string[] r_positionArray = { "", " thousand", " million", " billion", " trillion", " quadrillion", " quintillion" };
            /// <summary>
            /// Index 0 is empty, so a zero digit adds no word.
            /// </summary>
            private static string[] r_digitArray = { "", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine" };
            /// <summary>
            /// Indexes 0 and 1 are empty, because a tens digit of 1 is spelled through the teens
            /// table instead.
            /// </summary>
            private static string[] r_tensArray = { "", "", "twenty", "thirty", "forty", "fifty", "sixty", "seventy", "eighty", "ninety" };
            /// <summary>
            /// Words for 10 to 19, indexed by the ones digit.
            /// </summary>
            private static string[] r_teensArray = { "ten", "eleven", "twelve", "thirteen", "fourteen", "fifteen", "sixteen", "seventeen", "eighteen", "nineteen" };
            /// <summary>
            /// Cardinal and ordinal words mapped to their value, ignoring case; these are the only
            /// words ToOrdinal and StartsWithOrdinal understand.
            /// </summary>
            private static Dictionary<string, string> ordinalDict = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                {"zeroth", "0"}, {"noughth", "0"}
                , {"one", "1"}, {"first", "1"}
                , {"two", "2"}, {"second", "2"}
                , {"three", "3"}, {"third", "3"}
                , {"four", "4"}, {"fourth", "4"}
                , {"five", "5"}, {"fifth", "5"}
                , {"six", "6"}, {"sixth", "6"}
                , {"seven", "7"}, {"seventh", "7"}
                , {"eight", "8"}, {"eighth", "8"}
                , {"nine", "9"}, {"ninth", "9"}
                , {"ten", "10"}, {"tenth", "10"}
                , {"eleven", "11"}, {"eleventh", "11"}
                , {"twelve", "12"}, {"twelfth", "12"}
                , {"thirteen", "13"}, {"thirteenth", "13"}
                , {"fourteen", "14"}, {"fourteenth", "14"}
                , {"fifteen", "15"}, {"fifteenth", "15"}
                , {"sixteen", "16"}, {"sixteenth", "16"}
                , {"seventeen", "17"}, {"seventeenth", "17"}
                , {"eighteen", "18"}, {"eighteenth", "18"}
                , {"nineteen", "19"}, {"nineteenth", "19"}
                , {"twenty", "20"}, {"twentieth", "20"}
                , {"thirty", "30"}, {"thirtieth", "30"}
                , {"forty", "40"}, {"fortieth", "40"}
                , {"fifty", "50"}, {"fiftieth", "50"}
                , {"sixty", "60"}, {"sixtieth", "60"}
                , {"seventy", "70"}, {"seventieth", "70"}
                , {"eighty", "80"}, {"eightieth", "80"}
                , {"ninety", "90"}, {"ninetieth", "90"}
                , {"hundred", "100"}, {"hundredth", "100"}
                , {"thousand", "1000"}, {"thousandth", "1000"}
                , {"million", "1000000"}, {"millionth", "1000000"}
                , {"billion", "1000000000"}, {"billionth", "1000000000"}
            };

            #region Replacement Helper Methods

            /// <summary>
            /// Keeps the attribute table that FormatReplacement reads for the currency symbol; it
            /// always returns true.
            /// </summary>
            public bool Initialise(Hashtable attributes)
            {
                this.attributes = attributes;
                return true;
            }

            /// <summary>
            /// Spells an attribute's value as a currency amount. An empty tag, a missing attribute
            /// or value, or a collection value gives an empty string. For example, 12.5 with a
            /// dollar symbol gives twelve dollars and fifty cents.
            /// </summary>
            public string FormatReplacement(string replacementTag, IDataDrivenAttribute attribute)
            {
                if (String.IsNullOrEmpty(replacementTag))
                {
                    return String.Empty;
                }
                if (attribute == null || attribute.Value == null || attribute.Value is System.Collections.ICollection)
                {
                    return String.Empty;
                }
                string whole = "dollar", fraction = "cent";
                // The default symbol is the first character of the current region's currency
                // symbol. An attribute named currencysymbol overrides it with the first character
                // of its trimmed value.
                char currencySymbol = System.Globalization.RegionInfo.CurrentRegion.CurrencySymbol[0];

                if (attributes != null && attributes.ContainsKey(CURRENCY))
                {
                    currencySymbol = (attributes[CURRENCY] as string).Trim()[0];
                }
                // The euro and pound signs select euro/cent and pound/pence; any other symbol
                // keeps dollar/cent.
                switch (currencySymbol)
                {
                    case '€':
                        whole = "euro";
                        fraction = "cent";
                        break;

                    case '£':
                        whole = "pound";
                        fraction = "pence";
                        break;
                }
                // Any failure while spelling, such as a whole part outside the Int32 range,
                // returns the value's plain text instead.
                try
                {
                    return SpellCurrency(Convert.ToString(attribute.Value, System.Globalization.CultureInfo.InvariantCulture), whole, fraction);
                }
                catch (Exception)
                {
                    return attribute.Value.ToString();
                }
            }

            private Hashtable attributes = null;

            #endregion

            #region Conversion Methods

            /// <summary>
            /// Turns a number into its ordinal. The verbose form is words, for example 21 gives
            /// twenty first and 12 gives twelfth. The short form appends a suffix to the caller's
            /// string, for example 21st or 12th. Input with no digits, point or sign gives zero.
            /// </summary>
            public string SpellOrdinal(string ordinal, bool verbose)
            {
                StringBuilder correct = new StringBuilder();
                foreach (char c in ordinal)
                {
                    if (char.IsNumber(c) || c == '.' || c == '+' || c == '-')
                    {
                        correct.Append(c);
                    }
                }
                string number = correct.ToString();
                if (String.IsNullOrEmpty(number))
                {
                    return "zero";
                }
                // Spelled with blank units so the words are the number alone; only the last word
                // changes form.
                number = SpellCurrency(number, string.Empty, string.Empty, " ");
                string[] words = number.Split(' ');
                number = words[words.Length - 1];
                correct = new StringBuilder();
                for (int i = 0; i < words.Length - 1; i++)
                {
                    correct.AppendFormat("{0} ", words[i]);
                }

                // Short forms append the suffix to the original argument, including any characters
                // the filter above dropped.
                if (String.Compare(number, "one", true) == 0)
                {
                    return (!verbose ? String.Format("{0}st", ordinal) : String.Format("{0}first", correct.ToString()));
                }
                if (String.Compare(number, "two", true) == 0)
                {
                    return (!verbose ? String.Format("{0}nd", ordinal) : String.Format("{0}second", correct.ToString()));
                }
                if (String.Compare(number, "three", true) == 0)
                {
                    return (!verbose ? String.Format("{0}rd", ordinal) : String.Format("{0}third", correct.ToString()));
                }
                // Irregular ordinal words apply only in verbose mode; short mode falls through to
                // th.
                if (String.Compare(number, "five", true) == 0 && verbose)
                {
                    return String.Format("{0}fifth", correct.ToString());
                }
                if (String.Compare(number, "eight", true) == 0 && verbose)
                {
                    return String.Format("{0}eighth", correct.ToString());
                }
                if (String.Compare(number, "nine", true) == 0 && verbose)
                {
                    return String.Format("{0}ninth", correct.ToString());
                }
                if (String.Compare(number, "twelve", true) == 0 && verbose)
                {
                    return String.Format("{0}twelfth", correct.ToString());
                }
                if (String.Compare(number, "twenty", true) == 0 && verbose)
                {
                    return String.Format("{0}twentieth", correct.ToString());
                }
                if (String.Compare(number, "thirty", true) == 0 && verbose)
                {
                    return String.Format("{0}thirtieth", correct.ToString());
                }
                if (String.Compare(number, "forty", true) == 0 && verbose)
                {
                    return String.Format("{0}fortieth", correct.ToString());
                }
                if (String.Compare(number, "fifty", true) == 0 && verbose)
                {
                    return String.Format("{0}fiftieth", correct.ToString());
                }
                if (String.Compare(number, "sixty", true) == 0 && verbose)
                {
                    return String.Format("{0}sixtieth", correct.ToString());
                }
                if (String.Compare(number, "seventy", true) == 0 && verbose)
                {
                    return String.Format("{0}seventieth", correct.ToString());
                }
                if (String.Compare(number, "eighty", true) == 0 && verbose)
                {
                    return String.Format("{0}eightieth", correct.ToString());
                }
                if (String.Compare(number, "ninety", true) == 0 && verbose)
                {
                    return String.Format("{0}ninetieth", correct.ToString());
                }
                // Regular case: th is added to the last word, for example four gives fourth and
                // eleven gives eleventh.
                return (!verbose ? String.Format("{0}th", ordinal) : String.Format("{0}{1}th", correct.ToString(), number));
            }

            /// <summary>
            /// Spells a number in words, with optional units for the whole and fraction parts. For
            /// example, 1002003 gives one million two thousand three, and 12.5 with dollar and cent
            /// gives twelve dollars and fifty cents. Characters other than digits, point and signs
            /// are dropped first.
            /// </summary>
            public string SpellCurrency(string number, string whole, string fraction, string separator = " ")
            {
                StringBuilder correct = new StringBuilder();
                foreach (char c in number)
                {
                    if (char.IsNumber(c) || c == '.' || c == '+' || c == '-')
                    {
                        correct.Append(c);
                    }
                }
                // A number with no point gets .0 appended, so the fraction path always runs; input
                // with no usable characters returns zero.
                if (correct.Length != 0 && correct.ToString().IndexOf(".") == -1)
                {
                    correct.Append(".0");
                }
                number = correct.ToString();
                if (String.IsNullOrEmpty(number) || String.Compare(number, "0") == 0)
                {
                    return "zero";
                }
                int n = 0;
                // Only the first two fraction digits are used, padded on the right: .5 gives 50,
                // .05 gives 5, and .129 gives 12.
                int p = number.IndexOf('.');
                if (p != -1)
                {
                    StringBuilder correct1 = new StringBuilder();
                    for (int i = p + 1; i < number.Length && i < p + 3; i++)
                    {
                        correct1.Append(number[i]);
                    }
                    Int32.TryParse(correct1.ToString().PadRight(2, '0'), out n);
                }
                // Convert.ToInt32 throws OverflowException for a whole part outside the Int32
                // range.
                int m = System.Convert.ToInt32(p == -1 ? number : number.Substring(0, p));

                bool isNeg = false;
                if (m == 0 && n == 0)
                {
                    return "zero";
                }
                // A negative whole part is spelled as its absolute value with the word negative in
                // front.
                if (m < 0)
                {
                    m = -m;
                    isNeg = true;
                }
                int wholeValue = m;

                StringBuilder sb = new StringBuilder();
                int digCount = 0;
                // Takes three digits at a time from the right. Zero groups add nothing, so 1000005
                // gives one million five, and the separator goes between groups.
                while (m > 0)
                {
                    if (m % 1000 != 0)
                    {
                        if (sb.Length > 0)
                        {
                            sb.Insert(0, separator);
                        }
                        sb.Insert(0, SpellThreeDigits(m % 1000) + r_positionArray[digCount]);
                    }
                    m /= 1000;
                    digCount++;
                }
                string retVal = sb.ToString();
                int fractionValue = n;

                StringBuilder sb1 = new StringBuilder();
                digCount = 0;
                // Spells the two-digit fraction value the same way as the whole part.
                while (n > 0)
                {
                    if (n % 1000 != 0)
                    {
                        sb1.Insert(0, SpellThreeDigits(n % 1000) + r_positionArray[digCount]);
                    }
                    if (n / 1000 != 0)
                    {
                        sb1.Insert(0, " ");
                    }
                    n /= 1000;
                    digCount++;
                }
                string retVal1 = sb1.ToString();

                StringBuilder retVal2 = new StringBuilder();
                if (isNeg)
                {
                    retVal2.Append("negative ");
                }
                if (!string.IsNullOrEmpty(retVal))
                {
                    if (string.IsNullOrEmpty(whole))
                    {
                        retVal2.Append(retVal.Trim());
                    }
                    else
                    {
                        // The unit gets an s unless the value is exactly 1, for example one dollar
                        // but two dollars.
                        retVal2.AppendFormat("{0} {1}", retVal.Trim(), whole);
                        if (wholeValue != 1)
                        {
                            retVal2.Append("s");
                        }
                    }
                }
                if (!string.IsNullOrEmpty(retVal1))
                {
                    if (!string.IsNullOrEmpty(retVal))
                    {
                        // Both parts present are joined with and, for example twelve dollars and
                        // fifty cents.
                        retVal2.Append(" and ");
                    }
                    if (string.IsNullOrEmpty(fraction))
                    {
                        retVal2.Append(retVal1.Trim());
                    }
                    else
                    {
                        retVal2.AppendFormat("{0} {1}", retVal1.Trim(), fraction);
                        // Uses the fractional value saved before its loop, as for the whole part.
                        if (fractionValue != 1)
                        {
                            retVal2.Append("s");
                        }
                    }
                }
                return retVal2.ToString().Trim();
            }

            /// <summary>
            /// Parses camel-case or spaced number words, such as TwoHundredFirst or twenty-one,
            /// into an int. Words are read right to left: a scale word sets the multiplier for the
            /// word to its left, and other words add their value times the multiplier, which is
            /// kept only directly after a scale word. For example, TwoHundredFirst: first adds 1,
            /// hundred sets 100, and two adds 200, giving 201. It returns false on empty input or
            /// an unknown word, and ordinal is meaningful only when true is returned.
            /// </summary>
            public bool ToOrdinal(string number, out int ordinal)
            {
                ordinal = int.MinValue;
                if (String.IsNullOrEmpty(number))
                {
                    return false;
                }
                StringBuilder sb = new StringBuilder();
                foreach (Char c in number)
                {
                    // An upper-case letter starts a new word, so FirstClient splits into first and
                    // client. The word and is removed, and hyphens also split words.
                    if (Char.IsUpper(c))
                    {
                        sb.Append(" ");
                    }
                    sb.Append(c);
                }
                string[] values = sb.ToString().ToLower().Trim().Replace(" and ", " ").Split(new char[] { ' ', '-' }, StringSplitOptions.RemoveEmptyEntries);
                sb = new StringBuilder();
                ordinal = 0;
                int count = 1;
                bool lastAdd = false;
                bool lastMultiple = false;
                for (int i = values.Length - 1; i >= 0; i--)
                {
                    if (!ordinalDict.ContainsKey(values[i]))
                    {
                        return false;
                    }
                    int value = 0;
                    if (!Int32.TryParse(ordinalDict[values[i]], out value))
                    {
                        ordinal = Int32.MinValue;
                        return false;
                    }
                    // Scale words add nothing themselves; they only set the multiplier.
                    if (value == 100
                        || value == 1000
                        || value == 1000000
                        || value == 1000000000)
                    {
                        count = value;
                        value = 0;
                        lastAdd = true;
                        lastMultiple = false;
                    }
                    else
                    {
                        // A number word right after a scale word uses that scale, for example two
                        // before hundred; otherwise it counts at face value.
                        count = (lastAdd && !lastMultiple) ? count : 1;
                        lastMultiple = true;
                        lastAdd = false;
                    }
                    ordinal += value * count;
                }
                return true;
            }

            /// <summary>
            /// True when context begins, ignoring case, with any word of ordinalDict, cardinal or
            /// ordinal. Matching is on raw prefixes, so a word such as ten also matches any context
            /// that merely begins with those letters.
            /// </summary>
            public static bool StartsWithOrdinal(string context)
            {
                return ordinalDict.Keys.Any(ordinal => context.StartsWith(ordinal, StringComparison.CurrentCultureIgnoreCase));
            }

            #endregion

            #region Private Methods

            /// <summary>
            /// Spells 0 to 999 without scale words, and 0 gives an empty string. For example, 315
            /// gives three hundred fifteen and 240 gives two hundred forty.
            /// </summary>
            private static string SpellThreeDigits(int threeDigits)
            {
                StringBuilder textResult = new StringBuilder();
                if ((threeDigits / 100) != 0)
                {
                    textResult.Append(r_digitArray[threeDigits / 100] + " hundred");
                    if ((threeDigits % 100) != 0)
                    {
                        textResult.Append(" ");
                    }
                }
                int tensDigit = (threeDigits % 100) / 10;
                int onesDigit = (threeDigits % 10);
                // A tens digit of 1 means the last two digits are 10 to 19, spelled as one teen
                // word.
                if (tensDigit == 1)
                {
                    textResult.Append(r_teensArray[onesDigit]);
                }
                else
                {
                    textResult.Append(r_tensArray[tensDigit]);
                    if (tensDigit != 0 && onesDigit != 0)
                    {
                        textResult.Append(" ");
                    }
                    textResult.Append(r_digitArray[onesDigit]);
                }
                return textResult.ToString();
            }

            #endregion

            #endregion
        }

        #endregion
    }

    #endregion
}
