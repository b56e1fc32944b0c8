/*
 * Pushes values into the tag tree, covering primitive tags, choice decisions and collection
 * (foreach/table) tags. SetPrimitiveValue can reformat a date value and record a pending
 * data-driven attribute update. It then copies the value to every duplicate node in scope and to
 * the registered duplicate tags. SetChoiceValue stores the chosen branch, fills its primitive tags
 * and hands them to SetTags. The first SetCollectionValue builds one TextReplacementObject per
 * item, filters items by the where formula, fixes counts and applies the range. The second
 * overload then sorts, numbers and rebuilds the item nodes between BeginUnboundLoad and
 * EndUnboundLoad, recording the result in alteredCollections.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using CMS.Ui.Tag;
using CMS.Business.Tag.Language;
using System.Linq;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.Collections;
using System.Text.RegularExpressions;
using RegularExpressions = System.Text.RegularExpressions;
using DevExpress.XtraTreeList.Nodes.Operations;
using CMS.Business.Util;
using CMS.Config;
using CMS.Business.DataDriven;
using System.Reflection.Emit;
using CMS.Business.Tag;
using System.Security.Cryptography;
using DevExpress.XtraTreeList.Data;
using System.Xml;

namespace CMS.Ui.Tag
{
    public partial class TagValueControl : UserControl
    {
        //sets an exising value
        private void SetPrimitiveValue(TagDataSource source, string value, TreeListNode node)
        {
            // always store the formatted value and the value
            if (!string.IsNullOrEmpty(value))
            {

                // A tag whose Formatting contains "d:" (any case) is treated as a date. Other
                // non-empty values pass through unchanged.
                if ((source.Tag as IFormattedTag) != null && (source.Tag as IFormattedTag).Formatting.IndexOf("d:", StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    // The raw input, before any reformatting, is kept per tag in editableValue.
                    editableValue[source.Tag] = value;

                    string format = (source.Tag as IFormattedTag).Formatting;

                    // The date format is everything after the first "d:". For example, Formatting
                    // "[d:dd MMM yyyy]" gives formatIndex 1 and then "dd MMM yyyy]"; the trailing
                    // "]" is removed next.
                    int formatIndex = (source.Tag as IFormattedTag).Formatting.IndexOf("d:", StringComparison.CurrentCultureIgnoreCase);
                    format = format.Substring(formatIndex + 2, format.Length - (formatIndex + 2));

                    if (format.EndsWith("]"))
                        format = format.Substring(0, format.Length - 1);

                    // Any parse or format failure is swallowed. Because value was already
                    // reassigned, it then keeps the suffix-stripped text rather than the original
                    // input.
                    try
                    {
                        // Ordinal suffixes stop DateTime.Parse. The first match is handled
                        // wherever it occurs, keeping the text before and after it.
                        Regex r = new Regex(@"([0-9])+(st|nd|rd|th)", RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
                        // Only the first match is rewritten. Later ordinals in the same string
                        // stay as they are.
                        Match m = r.Match(value);
                        if (m.Success)
                        {
                            // Every suffix in the pattern is two letters long, so dropping two
                            // characters leaves the digits. For example, "Day 2nd at noon" gives
                            // sd "2", remainder " at noon" and value "Day 2 at noon".
                            string sd = m.Value.Substring(0, m.Value.Length - 2);
                            string remainder = value.Substring(m.Index + m.Length);

                            value = string.Format("{0}{1}{2}", value.Substring(0, m.Index), sd, remainder);
                        }
                        DateTime dt = DateTime.Parse(value);

                        // The parsed date is written back in the extracted format and used for
                        // every update below.
                        value = dt.ToString(format);
                    }
                    catch (Exception)
                    { 
                    }
                }
            }

            // Tags that are not data-driven only record the value as an answer under their name.
            if (!(source.Tag is IDataDrivenTag))
            {
                AddAnswer(source.Tag.Name, value);
            }
            else
            {
                // Within data-driven tags, only DateTime-typed ones whose value parses as a date
                // get an attribute update here. Other data-driven values skip straight to
                // propagation.
                DataDrivenTag dt = source.Tag as DataDrivenTag;
                if (dt.ValueType == typeof(DateTime))
                {
                    DateTime date;
                    if (DateTime.TryParse(value, out date))
                    {
                        // The pending update is built from the focused node's data source, not
                        // from the source argument.
                        TagDataSource ds = this.treeList.FocusedNode.Tag as TagDataSource;
                        if (ds == null) return;  // this should never happen since the editor is only enabled for primitive tags which are paired with a TagDataSource object

                        // The attribute keeps the text form. The parsed date goes into the pending
                        // update below.
                        dt.AttributeValue = value;
                        // A pending update is kept only for a real renderer: its id must be above
                        // the base default and its model id must differ from the empty one
                        // (case-insensitive).
                        if (this.currentRendererInfo.infoId > InfoLite.BASE_DEFAULT_INFO_ID && string.Compare(this.currentRendererInfo.modelId, InfoLite.Empty.modelId, true) != 0)
                        {
                            Dictionary<object, DataDrivenTagValueUpdate> dict = null;

                            // Updates are grouped per renderer info and keyed by the current
                            // renderer attribute. A later edit of the same attribute replaces the
                            // earlier pending update.
                            if (!this.dirtyAttributes.ContainsKey(this.currentRendererInfo))
                            {
                                this.dirtyAttributes[this.currentRendererInfo] = new Dictionary<object, DataDrivenTagValueUpdate>();
                            }

                            dict = this.dirtyAttributes[this.currentRendererInfo];
                            dict[this.currentRendererAttribute] = new DataDrivenTagValueUpdate(ds.Tag, date, value);
                        }

                        // Raises the changing event for the focused node so listeners see the new
                        // text.
                        this.OnCellValueChanging(this, new CellValueChangedEventArgs(this.valueColumn, this.treeList.FocusedNode, value));
                    }
                }
            }

            // This sets the propagation scope. If the node's replacement object already holds a
            // value under this name, the search starts at the node's parent; otherwise parent is
            // null and the whole tree is searched.
            TreeListNode parent = node;
            if (CurrentTextReplacementObject(node).Values.ContainsKey(source.Tag.Name))
            {
                parent = node.ParentNode;
            }
            else
            {
                parent = null;
            }

            // Climbs the ancestors and stops at the first foreach or table ancestor whose
            // collections do not all scope the source tag. That ancestor's children become the
            // search area. If no ancestor stops the climb, parent ends as null and the top-level
            // nodes are used.
            for (; parent != null; parent = parent.ParentNode)
            {
                TagDataSource ds = parent.Tag as TagDataSource;
                if (ds != null)
                {
                    if (ds.Tag.Profile == TagProfile.Foreach || ds.Tag.Profile == TagProfile.Table)
                    {
                        List<string> collections = TableTagHelper.GetCollections(ds.Tag);
                        bool valueNotFoundInCollection = false;
                        foreach (string collection in collections)
                        {
                            if (!ForeachTagHelper.IsScopedTag(source.Tag, collection))
                            {
                                valueNotFoundInCollection = true;
                                break;
                            }
                        }
                        if (valueNotFoundInCollection) break;
                    }
                }
            }

            // DuplicateNodes never returns the node itself, so it is appended here to receive the
            // same update.
            List<TreeListNode> foundNodes = DuplicateNodes(node, parent != null ? parent.Nodes : treeList.Nodes);
            foundNodes.Add(node);

            // For each matched node, both the data source value and the value cell are written,
            // but only where they differ from the new value.
            foreach (TreeListNode nd in foundNodes)
            {
                //// should only happen for collection lookup
                if (string.Compare((nd.Tag as TagDataSource).Tag.Value, value) != 0)
                    (nd.Tag as TagDataSource).Value = value;

                // should only happen for collection lookup
                if (string.Compare(Convert.ToString(nd.GetValue(ValueIndex)), value) != 0)
                    nd.SetValue(ValueIndex, value);
            }

            // Duplicate tags are registered under the lowercased name, so the lookup is
            // case-insensitive. Every tag in the list receives the value.
            string lowerCaseName = source.Tag.Name.ToLower();
            // only the duplicates which were inside a foreach will get the updated value, else it will only be red
            // to avoid any circular references it will not be used if it contains the source.Id
            if (duplicates.ContainsKey(lowerCaseName))
            {
                foreach (ITag dup in duplicates[lowerCaseName])
                {
                    dup.Value = value;
                }
            }
        }

        /// <summary>
        /// Searches recursively for nodes whose tag TagHelper.IsDuplicate reports as a duplicate of
        /// matchNode's tag. matchNode itself is neither returned nor descended into. Nodes without
        /// a TagDataSource (such as collection item rows) are only descended into. A foreach or
        /// table node is skipped with its subtree when it has no children. It is also skipped when
        /// it has at least one collection and its first child's replacement object already holds
        /// the tag name, because such a subtree supplies its own value.
        /// </summary>
        private List<TreeListNode> DuplicateNodes(TreeListNode matchNode, TreeListNodes nodes)
        {
            ITag tag = (matchNode.Tag as TagDataSource).Tag;
            List<TreeListNode> lst = new List<TreeListNode>();
            foreach (TreeListNode nd in nodes)
            {
                TagDataSource ds = nd.Tag as TagDataSource;
                if (nd == matchNode || ds == null)
                {
                    if (nd != matchNode && nd.Nodes.Count > 0)
                    {
                        lst.AddRange(DuplicateNodes(matchNode, nd.Nodes));
                    }
                    continue;
                }

                // validate tag
                if ((ds.Tag is ForeachTag || ds.Tag is TableTag) && nd.Nodes.Count == 0)
                {
                    continue;
                }

                if (ds.Tag is ForeachTag || ds.Tag is TableTag)
                {
                    bool isOk = false;
                    List<string> collections = TableTagHelper.GetCollections(ds.Tag);
                    foreach (string collection in collections)
                    {
                        // The test uses only the first child node, so it gives the same result for
                        // every collection name. The loop therefore amounts to a single check
                        // whenever collections is non-empty.
                        if (CurrentTextReplacementObject(nd.Nodes[0]).Values.ContainsKey(tag.Name))
                        {
                            isOk = true;
                            break;
                        }
                    }
                    if (isOk)
                    {
                        continue;
                    }
                }

                if (TagHelper.IsDuplicate(tag, ds.Tag, false))
                {
                    lst.Add(nd);
                }

                // Matching nodes are still descended into, so nested duplicates are found as well.
                lst.AddRange(DuplicateNodes(matchNode, nd.Nodes));
            }
            return lst;
        }

        /// <summary>
        /// Depth-first search that returns the first Simple-profile node whose tag name matches
        /// exactly (case-sensitive). excludeNode and its whole subtree are skipped. Simple nodes
        /// with other names are not descended into. Other nodes, including those without a
        /// TagDataSource, are searched only when they have children.
        /// </summary>
        private TreeListNode GetPrimitiveValue(string name, TreeListNodes nodes, TreeListNode excludeNode = null)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                TreeListNode node = nodes[i];

                if (excludeNode != null && node == excludeNode)
                {
                    continue;
                }

                if ((node.Tag as TagDataSource) != null && ((node.Tag as TagDataSource).Tag).Profile == TagProfile.Simple)
                {
                    ITag tag = (node.Tag as TagDataSource).Tag;
                    if (tag.Name == name)
                    {
                        return node;
                    }
                }
                else
                    if (node.HasChildren)
                    {
                        // A null result from one branch must not end the search, so the remaining
                        // siblings are still visited.
                        TreeListNode foundNode = GetPrimitiveValue(name, node.Nodes, excludeNode);
                        // use if 'if' instead of" return null"" at the end of the method to consume all the choices
                        if (foundNode != null)
                        {
                            return foundNode;
                        }
                    }
            }
            return null;
        }

        // sets an existing (automatically fetched) value
        public void SetChoiceValue(ITag choice, ITag when, TreeListNode choiceNode)
        {
            // Returns early when there is no node or the decision already equals the requested
            // branch, so repeated calls do not rebuild the children.
            if (choiceNode == null || (choice as ChoiceTag).Decision == when) return;

            TagDataSource ds = choiceNode.Tag as TagDataSource;

            if (ds == null || !(ds.Tag is ChoiceTag)) return;

            // The branch's own Value goes both into the cell and into the data source, and its
            // Data replaces the source's Data.
            choiceNode.SetValue(ValueIndex, when.Value);

            ds.Value = when.Value;
            ds.Data = when.Data;

            // for continuity of conditions
            (ds.Tag as ChoiceTag).Decision = when;

            TextReplacementObject choiceReplacementObject = this.CurrentTextReplacementObject(choiceNode);
            // With existing children, each primitive tag of the branch is filled from the first
            // child with the same profile and name (case-insensitive). The child's cell value is
            // used when the replacement object holds the name or no answer exists; otherwise the
            // stored answer is used.
            if (choiceNode.Nodes.Count != 0)
            {
                foreach (ITag whenTag in when.Tags)
                {
                    if (!(whenTag is PrimitiveTag)) continue;

                    foreach (TreeListNode node in choiceNode.Nodes)
                    {
                        TagDataSource ds2 = node.Tag as TagDataSource;
                        if (ds2 == null || ds2.Tag.Profile != whenTag.Profile) continue;

                        if (string.Compare(ds2.Tag.Name, whenTag.Name, true) != 0) continue;

                        if (choiceReplacementObject.Values.ContainsKey(whenTag.Name) || !HasAnswer(whenTag.Name))
                        {
                            whenTag.Value = Convert.ToString(node.GetValue(ValueIndex));
                        }
                        else
                        {
                            whenTag.Value = GetAnswer(whenTag.Name);
                        }
                        break;
                    }
                }
            }
            else
            {
                // Without children there is no cell to read. A primitive branch tag is filled from
                // a stored answer, but only when the replacement object has no value for that
                // name.
                if (when.Tags.Count != 0)
                {
                    foreach (ITag whenTag in when.Tags)
                    {
                        if (!(whenTag is PrimitiveTag)) continue;
   
                        if (!choiceReplacementObject.Values.ContainsKey(whenTag.Name) && HasAnswer(whenTag.Name))
                        {
                            whenTag.Value = GetAnswer(whenTag.Name);
                        }
                    }

                }
            }
            // SetTags then brings the child nodes in line with the branch's tags, linking them by
            // tag name.
            SetTags(when.Tags, choiceReplacementObject, choiceNode.Nodes, NodeUpdate.LinkedToTagName);

            // lastly expand any newly added tags
            choiceNode.ExpandAll();
        }

        // sets a new collection value
        protected Dictionary<InfoLite, TextReplacementObject>  SetCollectionValue(TreeListNode node, ITag tag, TextReplacementObject textReplacementObject)
        {
            // Walks every non-empty collection name of the tag that the replacement object knows.
            // The result maps each item's InfoLite to its own TextReplacementObject.
            StringBuilder builder = new StringBuilder();
            var collection = new Dictionary<InfoLite, TextReplacementObject>(); // ensure reference for late binding
            // Set when an item appears under more than one collection name and has to be merged.
            // It triggers the Finished pass afterwards.
            bool changed = false;

            List<string> collections = TagHelper.GetCollections(tag);
            foreach (string name in collections)
            {
                if (string.IsNullOrEmpty(name)) continue;

                if (builder.Length != 0)
                    builder.Append(" or ");

                builder.Append(name);

                // for backwards compatiability issue that you only used ITEM with collections to mean put a placeholder instead
                string where = ForeachTagHelper.GetWhereFormula(tag);
                if (textReplacementObject.Collections.ContainsKey(name))
                {
                    List<InfoLite> infos = new List<InfoLite>();
                    List<string> prefixes = new List<string>();
                    // backup the PREFIXES
                    foreach (string key in textReplacementObject.Collections.Keys)
                    {
                        if (key.StartsWith(name) && key.Length > name.Length && Char.IsLetter(key[name.Length]))
                        {
                            prefixes.Add(key);
                        }
                    }

                    // Each item gets a sub replacement object built from the root family tree's
                    // info and the item's info.
                    foreach (InfoLite info in textReplacementObject.Collections[name].Keys)
                    {
                        TextReplacementObject dtorx = textReplacementObject.SubTextReplacementObject(
                            textReplacementObject.RootFamilyTree.info, info, false);

                        List<TextReplacement> copies = new List<TextReplacement>();
                        // Values whose key begins with any collection name plus more characters
                        // are also exposed under ITEM_TAG plus the remaining suffix. For example,
                        // collection "Orders" and key "OrdersTotal" give ITEM_TAG + "Total". The
                        // copies are gathered first and added after the loop, so Values is not
                        // changed while its keys are being enumerated.
                        foreach (string key in dtorx.Values.Keys)
                        {
                            foreach (string nameCollection in collections)
                            {
                                if (key.StartsWith(nameCollection) && key.Length > nameCollection.Length)
                                {
                                    string lKey = string.Format("{0}{1}", ForeachTagHelper.ITEM_TAG,
                                        key.Substring(nameCollection.Length, key.Length - nameCollection.Length));

                                    foreach (TextReplacement ntr in dtorx.Values[key])
                                    {
                                        copies.Add(new TextReplacement(ntr.Info, ntr.Context, lKey, ntr.Value, ntr.Padded, ntr.OriginalValue, ntr.ValueType));
                                    }
                                }
                            }
                        }

                        // duplicate items
                        foreach (TextReplacement tr in copies)
                        {
                            dtorx.Add(tr);
                        }

                        // The first of "<name>OrdinalNumber" or "<name>ListPosition" that holds
                        // exactly one value selects the item's prefix. For example, name "Orders"
                        // with ordinal "2" gives prefix "Orders2". Then a parent key
                        // "Orders2Total" followed by a letter is copied in as "OrdersTotal", but
                        // only for replacements whose info lies in the item's family tree.
                        List<string> orders = new List<string>(new string[] { string.Format("{0}OrdinalNumber", name),
                                                                              string.Format("{0}ListPosition", name) });
                        foreach (string key in orders)
                        {
                            if (dtorx.Values.ContainsKey(key) && dtorx.Values[key].Count == 1)
                            {
                                string prefix = string.Format("{0}{1}", name, dtorx.Values[key][0].Value);
                                // iterate backed up PREFIXES
                                // duplicate items
                                foreach (string replacementKey in textReplacementObject.Values.Keys)
                                {
                                    if (replacementKey.StartsWith(prefix) && replacementKey.Length > prefix.Length && Char.IsLetter(replacementKey[prefix.Length]))
                                    {
                                        foreach (TextReplacement tr in textReplacementObject.Values[replacementKey])
                                        {
                                            if (dtorx.RootFamilyTree.Contains(tr.Info))
                                            {
                                                string tName = string.Format("{0}{1}", name, replacementKey.Substring(prefix.Length, replacementKey.Length - prefix.Length));
                                                TextReplacement ltr = new TextReplacement(tr.Info, tr.Context, tName, tr.Value, tr.Padded, tr.OriginalValue, tr.ValueType);
                                                dtorx.Add(ltr);
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        }

                        // there is a where condition, skip any items that do not belong
                        if (!string.IsNullOrEmpty(where))
                        {
                            if (!CalculateWhere(where, dtorx.SimpleOrFirst.ToList))
                            {
                                continue;
                            }
                        }

                        infos.Add(info);
                        dtorx.Unpad();

                        // An item already added under an earlier collection name is merged rather
                        // than replaced.
                        if (!collection.ContainsKey(info))
                        {
                            collection[info] = dtorx;
                        }
                        else
                        {
                            collection[info].Merge(dtorx);
                            changed = true;
                        }
                    }

                    // update to reflect the true collection count
                    foreach (InfoLite info in infos)
                    {
                        string key = string.Format("{0}.Count", name);
                        if (collection[info].Values.ContainsKey(key))
                        {
                            List<TextReplacement> trs = collection[info].Values[key];
                            foreach (TextReplacement tr in trs)
                            {
                                tr.Value = Convert.ToString(infos.Count);
                                tr.OriginalValue = infos.Count;
                            }
                        }
                    }
                }
            }

            //update missing items - merge was used.
            if (changed)
            {
                // After any merge, every item is finalised with its own info.
                foreach (InfoLite info in collection.Keys)
                {
                    collection[info].Finished(info);
                }
            }

            //get the collection range so collection now contains the correct collections
            ICollectionTag cTag = tag as ICollectionTag;
            // The range narrows the result only when the tag is a collection tag with a non-empty
            // Range.
            if (cTag != null && !string.IsNullOrEmpty(cTag.Range))
            {
                collection = ForeachTagHelper.GetCollectionRange(cTag.Range, ForeachTagHelper.GetCollections(tag), collection);
            }

            // The second overload builds the tree nodes and returns its own result.
            return SetCollectionValue(node, tag, collection);
        }

        // sets an existing or new (automatically fetched) collection value
        protected Dictionary<InfoLite, TextReplacementObject> SetCollectionValue(TreeListNode node, ITag tag, Dictionary<InfoLite, TextReplacementObject> collection)
        {
            // Returns null, without touching the tree, when there is no node or it does not carry
            // collection data.
            if (node == null) return null;

            CollectionTagDataSource ds = node.Tag as CollectionTagDataSource;
            if (ds == null) return null;

            // store this so we can use it for later binding
            ds.TextReplacementObjects = collection;

            // clear selection
            if ((tag is ICollectionTag) && (tag as ICollectionTag).Unticked && ds.Selected != null)
            {
                ds.Selected.Clear();
                (tag as ICollectionTag).Unticked = false;
            }

            // Builds the summary from the selected items, using name or else modelId. Items are
            // joined by ", " with " and " before the last one, so three items A, B, C give "A, B
            // and C". With no selection, the tag's Data is used.
            StringBuilder builder = new StringBuilder();
            int i = 1;

            // update collection summary text
            foreach (InfoLite info in ds.Selected)
            {
                if (i == ds.Selected.Count && builder.Length != 0)
                    builder.Append(" and ");
                else
                    if (builder.Length != 0)
                        builder.Append(", ");

                builder.Append(string.IsNullOrEmpty(info.name) ? info.modelId : info.name);
                ++i;
            }

            string text = builder.Length != 0 ? builder.ToString() : ds.Tag.Data;

            // Without table data only the summary is shown. The empty dictionary returned here is
            // not the collection that was passed in.
            TableDataEx val = ds.DataEx as TableDataEx;
            if (val == null)
            {
                node.SetValue(ValueIndex, text);
                ds.Value = text;
                return new Dictionary<InfoLite, TextReplacementObject>();
            }
            

            // Both lookups on the table data are replaced, so earlier items never linger.
            Dictionary<InfoLite, List<TextReplacement>> tags = new Dictionary<InfoLite, List<TextReplacement>>();
            val.Collection = tags;
            val.Tags = new Dictionary<int, List<ITag>>();

            List<string> collections = TableTagHelper.GetCollections(tag);

            // This load is closed by EndUnboundLoad at the end. The early returns above all happen
            // before it starts.
            this.treeList.BeginUnboundLoad();
            node.Nodes.Clear();

            List<InfoLite> visited = new List<InfoLite>();
            ICollectionTag cTag = tag as ICollectionTag;
            // The sort value comes from SortBy when it is set and is not a default key. Otherwise
            // it comes from ItemOrdinalNumber, then ItemListPosition, and finally the item's name.
            List<string> collectionNames = new List<string>(new string[] { "ItemOrdinalNumber", "ItemListPosition" });
            if (cTag != null && !string.IsNullOrWhiteSpace(cTag.SortBy)
                && !collectionNames.Contains(cTag.SortBy))
            {
                collectionNames.Insert(0, cTag.SortBy);
            }

            Dictionary<object, List<InfoLite>> sortTemp = new Dictionary<object, List<InfoLite>>();
            object maxValue = null;
            // Items are bucketed by sort value, preferring OriginalValue over the text Value.
            // Items with equal values share a bucket in insertion order. maxValue holds the last
            // value found and is passed to Sort.
            foreach (InfoLite info in ds.TextReplacementObjects.Keys)
            {
                TextReplacementObject dto = ds.TextReplacementObjects[info];
                object valueToSortOn = info.name;
                foreach (string name in collectionNames)
                {
                    if (dto.Values.ContainsKey(name))
                    {
                        valueToSortOn = dto.Values[name][0].OriginalValue == null ? dto.Values[name][0].Value : dto.Values[name][0].OriginalValue;
                        maxValue = valueToSortOn;
                        break;
                    }
                }

                if (!sortTemp.ContainsKey(valueToSortOn))
                {
                    sortTemp[valueToSortOn] = new List<InfoLite>();
                }
                sortTemp[valueToSortOn].Add(info);
            }
            
            List<TextReplacementObject> items = new List<TextReplacementObject>();
            // Buckets whose key is missing from the sorted result are logged. Their items never
            // reach the list, because only sorted keys are walked.
            var sorted = CalculationEngine.Instance.Sort(new List<object>(sortTemp.Keys), maxValue);
            foreach (var key in sortTemp.Keys)
            {
                if (!sorted.Contains(key))
                {
                    CMSLogger.Logger.Warn($"Sorted Value {key} is not in the CalculationEngine sorted collection");
                }
            }
            foreach (var key in sorted)
            {
                if (!sortTemp.ContainsKey(key)) continue;

                var infos = sortTemp[key];
                foreach (var info in infos)
                {
                    items.Add(ds.TextReplacementObjects[info]);
                }
            }

            foreach (TextReplacementObject loop in items)
            {
                // Each item becomes a node at most once, and only if it is selected.
                if (visited.Contains(loop.Info) || !ds.Selected.Contains(loop.Info)) continue;
                visited.Add(loop.Info);

                // visit collection
                tags[loop.Info] = collection[loop.Info].Simple.ToList;

                // The item row holds the name, two empty columns, a true flag and the Simple
                // profile. Its Tag is the InfoLite rather than a TagDataSource, so DuplicateNodes
                // and similar walks only descend through it.
                object[] arr = new object[] { loop.Info.name, string.Empty, string.Empty, true, TagProfile.Simple };
                TreeListNode childNode = treeList.AppendNode(arr, node);
                childNode.Tag = loop.Info;

                List<ITag> tlst = new List<ITag>();
                List<ITag> nItems = new List<ITag>();

                // create the copy for later view
                foreach (ITag copy in tag.Tags)
                {
                    bool belongsToCollection = false;
                    foreach (string inner in collections)
                    {
                        if (ForeachTagHelper.IsScopedTag(copy, inner))
                        {
                            belongsToCollection = true;
                            break;
                        }
                    }

                    if ((copy.Profile == TagProfile.Simple || copy.Profile == TagProfile.DataDriven) && belongsToCollection != false && !loop.Values.ContainsKey(copy.Name))
                    {
                        PrimitiveTag tnp = new PrimitiveTag(copy.Name, copy.Data
                                ,tag is InlineForeachTag ? SpecialTagConstants.INLINE_OPENING : SpecialTagConstants.OPENING
                                , tag is InlineForeachTag ? SpecialTagConstants.INLINE_CLOSING : SpecialTagConstants.CLOSING);
                        tnp.Alias = copy.Alias;
                        tnp.Value = string.Empty;
                        if (copy is IFormattedTag)
                        {
                           ((IFormattedTag)tnp).Formatting = (copy as IFormattedTag).Formatting;
                        }

                        loop.Add(new TextReplacement(loop.Info, string.Empty, tnp.Name));

                        tlst.Add(tnp);

                        // adds ordinal number
                        if (string.Compare(tnp.Name, "#") == 0)
                        {
                            nItems.Add(tnp);
                        }
                    }
                    else
                    {
                        ITag tnc = EntityUtil.DeepCopy<ITag>(copy);
                        tlst.Add(tnc);

                        if (string.Compare(tnc.Name, "#") == 0)
                        {
                            nItems.Add(tnc);
                        }
                    }
                }

                // add a hash mark if it does not exist
                int number = 1;
                for(int counter=0; counter < sorted.Count; counter++)
                {
                    object valueToSortOn = sorted[counter];
                    // int comparison issue
                    if (!sortTemp.ContainsKey(valueToSortOn))
                    {
                        // search for a coaxed value
                        foreach (var temp in sortTemp.Keys)
                        {
                            if (string.Compare(Convert.ToString(valueToSortOn), Convert.ToString(temp), true) == 0)
                            {
                                valueToSortOn = temp;
                                break;
                            }
                        }
                    }

                    if (sortTemp[valueToSortOn].Contains(loop.Info))
                    {
                        number = counter + 1;
                        break;
                    }
                }

                // A "#" tag is added when none exists, so every item row carries its position.
                if (nItems.Count == 0)
                {
                    ITag itemTag = new PrimitiveTag("#", SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING);
                    itemTag.Value = Convert.ToString(number);
                    tlst.Add(itemTag);
                    nItems.Add(itemTag);
                }

                // renumber ordinals - could be in the wrong sequence with custom sort
                foreach (ITag temp in nItems)
                {
                    temp.Value = Convert.ToString(number);
                }
  

                // SetTags fills the item row's children from the copied tags, linking each by tag
                // info.
                SetTags(tlst, loop, childNode.Nodes, NodeUpdate.LinkedToTagInfo);

                // SHOULD ONLY BE DONE ON AUTO FETCH BUT COULD BE VERY EXPENSIVE
                foreach (TreeListNode tNode in treeList.Nodes)
                {
                    TagDataSource ds2 = tNode.Tag as TagDataSource;
                    if (ds2 == null || (ds2.Tag.Profile != TagProfile.Simple && ds2.Tag.Profile != TagProfile.Lookup && ds2.Tag.Profile != TagProfile.DataDriven)) continue;
                    {
                        foreach (ITag uTag in tag.Tags)
                        {
                            if (uTag.Profile != TagProfile.Simple && uTag.Profile != TagProfile.Lookup && uTag.Profile != TagProfile.DataDriven) continue;
                              {
                                if (val.Tags.ContainsKey(loop.Info.infoId) && string.Compare(uTag.Name, ds2.Tag.Name, true) == 0)
                                {
                                    foreach (TextReplacement pTag in val.Tags[loop.Info.infoId])
                                    {
                                        if (string.Compare(pTag.Name, uTag.Name, true) == 0)
                                        {
                                            tNode.Visible = false;
                            
                                            // handled in collection, no need to go through the whole tree
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // while we are here update the row count and mandatory icon for foreach collectionttag
            node.SetValue(ValueIndex, text);

            // MandatoryNode(node, true) decides whether the whole collection branch is expanded.
            if(MandatoryNode(node, true))
            {
                node.ExpandAll();
            }

            ds.Value = text;
            StringBuilder sb = new StringBuilder();
            // The key is the tag column text of the node and each ancestor, node first, each
            // followed by ":". For example, it might read "Orders:Section:". A later call for the
            // same path replaces the recorded data source.
            for (TreeListNode root = node; root != null; root = root.ParentNode)
            {
                sb.AppendFormat("{0}:", root.GetDisplayText(tagColumn.VisibleIndex));
            }
            alteredCollections[sb.ToString()] = ds;
            this.treeList.EndUnboundLoad();   
            return collection;
        }

        /// <summary>
        /// Evaluates a where formula against one item's replacements. Every variable value maps to
        /// itself, no tags are passed, and a fresh TextReplacementObject wraps the list.
        /// </summary>
        private bool CalculateWhere(string formula, List<TextReplacement> textReplacements)
        {
            IDictionary<string, string> variables = IfTagHelper.GetVariables(formula);
            //variables should not be changed bcos it is used below - copy instead.
            Dictionary<string, string> copyVars = new Dictionary<string, string>();
            foreach (string key in variables.Values)
            {
                copyVars[key] = key;
            }
            return EvaluateFormula(formula, copyVars, new List<ITag>(), new TextReplacementObject(textReplacements));
        }

        // handles ds.Tag.ValueType == typeof(DateTime)
        private string ToCalculationText(TagDataSource ds)
        {
            return ToCalculationText(ds.Tag);
        }

        /// <summary>
        /// A data-driven tag with a numeric attribute value is converted straight to text in the
        /// current culture. Any other value, including a date, goes through
        /// CalculationEngine.Prepare on the tag's Value.
        /// </summary>
        private string ToCalculationText(ITag tag)
        {
            if (tag is DataDrivenTag)
            {
                DataDrivenTag ddt = tag as DataDrivenTag;
                object value = ddt.AttributeValue;
                if (value is SByte || value is Int16 || value is Int32 || value is Int64 ||
                    value is Byte || value is UInt16 || value is UInt32 || value is UInt64 ||
                    value is Single || value is Double || value is Decimal)
                {
                    return Convert.ToString(value);
                }
            }
            return CalculationEngine.Prepare(tag.Value);
        }

        // handles ds.Tag.Value == typeof(DateTime) and ds.Tag.ValueType == typeof(DateTime)
        private DateTime ToDateTime(TagDataSource ds)
        {
            // A data-driven tag whose attribute holds a DateTime returns it as is, keeping its
            // time and Kind. Otherwise the parsed Value is cut to midnight.
            switch (ds.Tag is DataDrivenTag)
            {
                case true:
                {
                    DataDrivenTag ddt = ds.Tag as DataDrivenTag;
                    if (ddt.AttributeValue is DateTime)
                    {
                        return (DateTime) ddt.AttributeValue;
                    }
                    break;
                }
            }

            return DateTimeUtil.Parse(ds.Tag.Value).Date;
        }

        /// <summary>
        /// Returns false, after logging, when a DateTime-typed value cannot be converted. Otherwise
        /// it returns true with tagValue set.
        /// </summary>
        private bool ToParameterTagValue(TagDataSource primitive, ref string tagName, ref string tagValue)
        {
            if (primitive.Tag.ValueType == typeof(DateTime))
            {
                try
                {
                    // The date is always sent as quoted UTC text. Utc values pass unchanged, Local
                    // values are converted, and Unspecified values are taken as already UTC.
                    DateTime dateTime = ToDateTime(primitive);
                    if (DateTimeUtil.IsUtcKind(dateTime))
                    {
                        tagValue = string.Format("\"{0}\"", DateTimeUtil.ToString(dateTime));
                    }
                    else if (DateTimeUtil.IsLocalKind(dateTime))
                    {
                        tagValue = string.Format("\"{0}\"", DateTimeUtil.ToString(DateTimeUtil.ToUtcDT(dateTime)));
                    }
                    else
                    {
                        tagValue = string.Format("\"{0}\"", DateTimeUtil.ToString(DateTimeUtil.AsUtcDt(dateTime)));
                    }
                    // For dates, tagName becomes the unprotected tag with its delimiters stripped.
                    // For other types it is left as passed in.
                    tagName = PrimitiveTagHelper.Strip(PrimitiveTagHelper.Unprotect(primitive.Tag),
                                                       primitive.Tag.Opening, primitive.Tag.Closing);
                }
                catch (Exception)
                {
                    CMSLogger.Logger.ErrorFormat("A type of DateTime was expected with Data {0}.", primitive.Tag.Value);
                    return false;
                    // this will result in an error much later on, will not be too hard to debug for the service manager
                }
            }
            else
            {
                // Non-date values use the calculation text, so numeric attributes keep their raw
                // form.
                tagValue = ToCalculationText(primitive);
            }
            return true;
        }

        private bool IsDuplicate(ITag tag, TreeListNodes nodes)
        {
            // Any node found by GetDuplicate counts as a duplicate.
            return (GetDuplicate(tag, nodes) != null);
        }
    }
}
