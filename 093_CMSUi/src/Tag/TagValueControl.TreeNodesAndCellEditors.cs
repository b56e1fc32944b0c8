/*
 * Builds and drives the tag tree of the tag value editor. SetTags turns a list of tags into
 * unbound tree nodes, and each node carries a TagDataSource in its Tag, or a
 * CollectionTagDataSource for For, Foreach and Table tags. That data source is seeded from the
 * text replacement object, from an existing node for the same tag, or from earlier decisions. The
 * tree's event handlers then read the data sources back from node.Tag to paint unfilled mandatory
 * cells red, choose a cell editor per column and tag profile, sort sibling nodes and react to
 * edits in the replace and value columns. State shared across these methods lives on the control:
 * duplicates, decisions, alteredCollections, choicewhenvalues (filled by SetTags for the value
 * editors), and the handlingUpdate and updateState flags around edits.
 */
namespace CMS.Ui.Tag {
    using CMS;
    using CMS.Business.Tag;
    using CMS.Business.Tag.Language;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using CMS.Config;
    using DevExpress.XtraTreeList.Nodes;
    using DataDriven = CMS.Business.DataDriven;

    /// <summary>
    /// Tag Value Control is used to read a group of tags and provide editors that allow the values of the tags to be changed.
    /// </summary>
    public partial class TagValueControl : UserControl {

        #region Tree Node Helper Methods

        /// <summary>
        /// Accepts any profiles in the set of tags that contain values
        /// </summary>
        /// <param name="tags">Input list of tags</param>
        /// <param name="textReplacementObject">Values to fill in tags</param>
        /// <param name="nodes">Existing nodes</param>
        /// <returns></returns>
        private List<TreeListNode> SetTags(List<ITag> tags, TextReplacementObject textReplacementObject, TreeListNodes nodes, NodeUpdate nodeUpdate) {
            // Clears nodes, then builds one tree node per tag under nodes.ParentNode and returns
            // the new nodes in input order; tags judged duplicates get no node and are parked in
            // the duplicates map instead. BeginUnboundLoad here and EndUnboundLoad at the end
            // bracket all appends so the tree takes them as one batch.
            this.treeList.BeginUnboundLoad();
            List<TreeListNode> treeNodes = new List<TreeListNode>();
            nodes.Clear();
            var choices = textReplacementObject.Choices;
            // find all variables that are defined in choices and set any variable defined in the 
            // options to equal the value defined in the choices
            foreach (var tag in tags) {
                // compile list of all tags that are related to this tag in some way
                if (this.IsDuplicate(tag, nodes)) {
                    // duplicates is a list of all tags and their arguments that are first 
                    // displayed
                    List<ITag> listTags = new List<ITag>();
                    // Duplicates are grouped by lower-cased name, so "Name" and "name" share one
                    // list; the first duplicate of a name creates the list and later ones append
                    // to it.
                    string tagName = tag.Name.ToLower();
                    if (this.duplicates.ContainsKey(tagName)) {
                        listTags = this.duplicates[tagName];
                    } else {
                        this.duplicates.Add(tagName, listTags);
                    }
                    listTags.Add(tag);
                    continue;
                }
                // When GetDuplicate returns a data source, the new node copies that source's
                // value, value type and options rather than reading the text replacement object or
                // the decisions.
                TagDataSource ds = this.GetDuplicate(tag, nodes);
                if (ds != null) {
                    // if the object already has a node in the tree set the tag to the value of 
                    // the other duplicate node
                    // hold on to all the settings the parent object has been given
                    tag.Value = ds.Tag.Value;
                    tag.ValueType = ds.Tag.ValueType;
                    // The options list is taken from the existing data source before ds is
                    // replaced by the one built for this tag, then wrapped in a new TagOptions for
                    // it.
                    List<TextReplacement> options = ds.Options.Values;
                    ds = tag.Profile == TagProfile.For || 
                        tag.Profile == TagProfile.Foreach || 
                        tag.Profile == TagProfile.Table ? new CollectionTagDataSource(tag) : 
                        new TagDataSource(tag);
                        
                    ds.Options = new TagOptions(options);
                    ds.Value = tag.Value;
                } else {
                    // For, Foreach and Table tags get a CollectionTagDataSource, which
                    // OnChangeRepositoryEditItem needs before it offers a checked list editor;
                    // every other profile gets a plain TagDataSource.
                    ds = tag.Profile == TagProfile.For || 
                        tag.Profile == TagProfile.Foreach || 
                        tag.Profile == TagProfile.Table ? new CollectionTagDataSource(tag) : 
                        new TagDataSource(tag);
                    // give the tag the value the application wants
                    if (textReplacementObject.Simple.ContainsKey(tag.Name)) {
                        tag.Value = textReplacementObject.Simple[tag.Name].Value;
                        tag.ValueType = textReplacementObject.Simple[tag.Name].ValueType;
                    }
                    // Choices take priority for options: a name present in both maps gets its list
                    // of choices as options, while Simple supplies a single Option only when there
                    // are no choices for that name.
                    if (choices.ContainsKey(tag.Name)) {
                        ds.Options = new TagOptions(choices[tag.Name]);
                    } else if (textReplacementObject.Simple.ContainsKey(tag.Name)) {
                        ds.Option = textReplacementObject.Simple[tag.Name];
                    }
                    // for simplicity this application only allows you to change the options if 
                    // there is more than one available
                    if (ds.Options.Values.Count > 1) {
                        // look at changes made in the decisions made
                        foreach (var decision in this.decisions) {
                            // lookup related tags and options
                            if (ds != decision.DataSource && string.Compare(ds.Tag.Name, decision.DataSource.Name, true) == 0) {
                                // tag has a decision already made for it
                                if (decision.Chosen.Count == 1) {
                                    // only one option chosen so set tags to that value
                                    // if the chosen value is not a primitive type then we need to change the tag to one that has the same specialisation
                                    if (decision.Chosen[0].Attribute != null && !string.IsNullOrEmpty(decision.Chosen[0].Attribute)) {
                                        // could be a data driven attribute
                                        // find the attribute in the tag model
                                        DataDriven.IDataDrivenAttributeModel attribute = DataDriven.EntityUtil.GetAttribute(decision.Chosen[0].Attribute, DataDriven.DDMdlCache.Instance.GetModel(decision.Chosen[0].Info.modelId), false);
                                        // GetAttribute looks up the chosen option's Attribute in
                                        // the model fetched for its Info.modelId; only when it is
                                        // found is the tag wrapped as a DataDrivenTag carrying the
                                        // chosen option's original value.
                                        if (attribute != null) {
                                            // convert current tag instance into a data driven tag to reflect the the data driven tag in this object
                                            ds.Tag = new DataDrivenTag(ds.Tag, decision.Chosen[0].Info, attribute);
                                            (ds.Tag as DataDrivenTag).AttributeValue = decision.Chosen[0].OriginalValue;
                                        }
                                    }
                                    // ensure the updated value in decision is correctly saved
                                    ds.Tag.Value = decision.Value;
                                    // With exactly one chosen option the tag itself takes the
                                    // decision's value and that option's value type; with several,
                                    // only the data source's value and options follow the decision
                                    // below.
                                    ds.Tag.ValueType = decision.Chosen[0].ValueType;
                                }
                                // A decision about another data source with the same name,
                                // compared case-insensitively, wins outright: its value and chosen
                                // options are copied and the loop stops, so later decisions are
                                // not consulted for this tag.
                                ds.Value = decision.Value;
                                ds.Options = new TagOptions(decision.Chosen);
                                break;
                            }
                            // get tags that are dependent
                            TagOptions choice = new TagOptions();
                            // Otherwise the options are filtered to those whose Info appears in
                            // any of this decision's family trees; padded options never qualify.
                            foreach (var option in ds.Options.Values) {
                                if (option.Padded) {
                                    continue;
                                }
                                // find any tag relationships relationships between the objects
                                foreach (var relation in decision.FamilyTrees.Values) {
                                    // can use name, profile and id to associate objects
                                    if (relation.Contains(option.Info)) {
                                        choice.Values.Add(option);
                                        break;
                                    }
                                }
                            }
                            // remove choices if they don't match this tags parent
                            if (choice.Values.Count != 0 && choice.Values.Count != ds.Options.Values.Count) {
                                // for tables modify the options and value
                                ds.Options = choice;
                                // use the value that has been set in the parent calculate the potential value for this dependent object
                                string potentialValue = ds.Value;
                                // The filter applies only when it keeps some but not all options,
                                // e.g. 2 of 5; keeping none or all leaves ds untouched and the
                                // next decision is tried. When the decision's data source has the
                                // same profile and name, the value is rebuilt from the kept
                                // options and the decision's separators, which needs exactly one
                                // more option than separators.
                                if (ds.Tag.Profile == decision.DataSource.Tag.Profile && string.Compare(ds.Tag.Name, decision.DataSource.Tag.Name, true) == 0) {
                                    var separators = decision.Separators;
                                    // re-establish a value based on the chosen options and the separators between them
                                    if (ds.Options.Values.Count == separators.Count + 1) {
                                        // regenerate value based on the options
                                        var sb = new System.Text.StringBuilder();
                                        // Example: options A, B, C with separators "-" and "/"
                                        // give "A-B/C"; a separator is appended only while ii is
                                        // below the last index, so none trails the last option.
                                        for (int ii = 0; ii < ds.Options.Values.Count; ii++) {
                                            sb.Append(ds.Options.Values[ii].Value);
                                            // don't wast time appending a separator at the end
                                            if (ii < ds.Options.Values.Count - 1) {
                                                sb.Append(separators[ii]);
                                            }
                                        }
                                        potentialValue = sb.ToString();
                                    }
                                }
                                // As in the same-name case, a single chosen option also sets the
                                // tag's own value and type, here using the rebuilt potential
                                // value.
                                if (decision.Chosen.Count == 1) {
                                    // only one option chosen so set tags to that value
                                    // if the chosen value is not a primitive type then we need to change the tag to one that has the same specialisation
                                    if (decision.Chosen[0].Attribute != null && !string.IsNullOrEmpty(decision.Chosen[0].Attribute)) {
                                        // could be a data driven attribute
                                        // find the attribute in the tag model
                                        DataDriven.IDataDrivenAttributeModel attribute = DataDriven.EntityUtil.GetAttribute(decision.Chosen[0].Attribute, DataDriven.DDMdlCache.Instance.GetModel(decision.Chosen[0].Info.modelId), false);
                                        if (attribute != null) {
                                            // convert current tag instance into a data driven tag to reflect the the data driven tag in this object
                                            ds.Tag = new DataDrivenTag(ds.Tag, decision.Chosen[0].Info, attribute);
                                            (ds.Tag as DataDrivenTag).AttributeValue = decision.Chosen[0].OriginalValue;
                                        }
                                    }
                                    // ensure the updated value in decision is correctly saved
                                    ds.Tag.Value = potentialValue;
                                    ds.Tag.ValueType = decision.Chosen[0].ValueType;
                                }
                                ds.Value = potentialValue;
                                ds.Options = new TagOptions(choice.Values);
                                // The first decision whose family trees narrow the options settles
                                // this tag; the remaining decisions are skipped.
                                break;
                            }
                        }
                    }
                }

                // The node update callback is attached to the data source whichever branch above
                // built it.
                ds.NodeUpdate = nodeUpdate;
                // mark fillin tags with a red border if they are mandatory
                IFormattedTag tag1 = tag is IFormattedTag ? tag as IFormattedTag : tag is DataDrivenTag ? (tag as DataDrivenTag).Aggregate as IFormattedTag : null;
                // The mandatory flag uses the tag's own formatting, or the formatting of a
                // DataDrivenTag's Aggregate. The first case-insensitive match of "format" is
                // removed together with every exact copy of that matched text, then brackets are
                // dropped; the remainder must equal "m" or contain " m ". Example: "[m]" becomes
                // "m" and counts as mandatory while the tag value is empty.
                if (tag1 != null && !string.IsNullOrEmpty(tag1.Formatting)) {
                    string format = tag1.Formatting;
                    string formatWord = new System.Text.RegularExpressions.Regex(@"format", System.Text.RegularExpressions.RegexOptions.IgnoreCase | 
                        System.Text.RegularExpressions.RegexOptions.Singleline, CMS.Config.CMSConfigurationSettings.RegexTimeout).Match(format).Value;
                    if (formatWord.Length != 0) {
                        format = format.Replace(formatWord, string.Empty);
                    }
                    format = format.Replace("[", String.Empty);
                    format = format.Replace("]", string.Empty);
                    ds.Mandatory = (string.Compare(format, "m", true) == 0 || 
                        format.ToLower().IndexOf(" m ") != -1) && string.IsNullOrEmpty(tag.Value);
                }
                
                string formula;
                // AppendNode takes the row values from ds.ToArray(), hangs the node under
                // nodes.ParentNode and stores ds in node.Tag, which every handler below reads
                // back.
                TreeListNode treeNode = this.treeList.AppendNode(ds.ToArray(), nodes.ParentNode, ds);
                treeNodes.Add(treeNode);

                if (tag.Profile == TagProfile.For || 
                    tag.Profile == TagProfile.Foreach || 
                    tag.Profile == TagProfile.Table) {
                    // Collection nodes show a formula in the tag column, e.g. variables "a;b" on a
                    // Table tag give "Table of a and b" followed by the where formula; Trim drops
                    // the trailing space when the where formula is empty.
                    formula = string.Format("{0} {1} {2}", tag.Profile == TagProfile.Table ? 
                        "Table of" : "For Each", TagHelper.GetVariable(tag.Name).Replace(";", " and "), ForeachTagHelper.GetWhereFormula(tag)).Trim();
                    treeNode.SetValue(this.tagColumn.VisibleIndex, formula);
                    StringBuilder sb1 = new StringBuilder();
                    // The family key repeats this tag's Id once for each level from this node up
                    // to the root, e.g. Id 7 on a node with one parent gives "7:7:".
                    for (TreeListNode node = treeNode; node != null; node = node.ParentNode) {
                        sb1.AppendFormat("{0}:", tag.Id);
                    }
                    string family = sb1.ToString();
                    // For a collection already altered under the same key, the stored object
                    // replaces the data source in node.Tag and its own text replacement objects
                    // fill the collection; otherwise the text replacement object passed in fills
                    // it.
                    if (!this.alteredCollections.ContainsKey(family)) {
                        this.SetCollectionValue(treeNode, tag, textReplacementObject);
                    } else {
                        treeNode.Tag = this.alteredCollections[family];
                        this.SetCollectionValue(treeNode, tag, this.alteredCollections[family].TextReplacementObjects);
                    }

                } else if (tag.Profile == TagProfile.If) {
                    // If tags show their formula from IfTagHelper.GetFormula in the tag column.
                    treeNode.SetValue(this.tagColumn.VisibleIndex, IfTagHelper.GetFormula(tag, true));
                } else if (tag.Profile == TagProfile.Choice) {
                    ChoiceTag choice = tag as ChoiceTag;
                    //suppress outputting of the decision value, this will be set after the When Tags have been set up
                    choice.Decision = new PrimitiveTag(string.Empty, string.Empty, string.Empty, string.Empty);
                    // For each variable of the choice, the variables list keeps distinct names
                    // case-insensitively for the summary text. Meanwhile choicewhenvalues
                    // collects, under that variable, every value compared against it in the When
                    // conditions that are not otherwise branches.
                    List<string> variables = new List<string>();
                    foreach (string name in choice.Variables.Keys) {
                        string variable = choice.Variables[name];
                        // add becomes true when the variable is already listed, so only the first
                        // spelling of a name is kept.
                        bool add = false;
                        foreach (string variable1 in variables) {
                            if (string.Compare(variable1, variable, true) == 0) {
                                add = true;
                                break;
                            }
                        }
                        if (!add) {
                            variables.Add(variable);
                        }
                        List<string> values = null;
                        if (!this.choicewhenvalues.ContainsKey(variable)) {
                            values = new List<string>();
                            this.choicewhenvalues[variable] = values;
                        } else {
                            values = this.choicewhenvalues[variable];
                        }
                        foreach (WhenTag when in choice.Tags) {
                            if (WhenTagHelper.IsOtherwise(when)) {
                                continue;
                            }
                            // The pattern matches the key, optionally wrapped in the quote
                            // characters, followed by a comparison operator or " contains " and
                            // any spaces; the text after the match starts the compared value.
                            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(string.Format("[{0}]?{1}[{0}]? *(>=|<=|<>|=|<|>| contains ) *", SpecialTagConstants.SINGLEQUOTESTRING, name), System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase, CMS.Config.CMSConfigurationSettings.RegexTimeout);
                            string value1 = when.Name;
                            System.Text.RegularExpressions.Match match = regex.Match(value1);
                            while (match.Success) {
                                string match1 = match.Value;
                                int endPoint = match.Index + match1.Length;
                                // The loop consumes value1 from the front. Each pass cuts away the
                                // match, takes the value up to the next separator, then cuts that
                                // too, so the next match is searched only in what is left.
                                // Example: "size = large, size = small" yields "large" and then
                                // "small".
                                value1 = value1.Substring(endPoint, value1.Length - endPoint);
                                if (value1.Length == 0) {
                                    break;
                                }
                                List<char> separators = new List<char>() {
                                    ',',
                                    '\'',
                                    '>'
                                };
                                separators.AddRange(SpecialTagConstants.QUOTATIONS);
                                // The separator search starts at index 1 so that a quote opening
                                // the value does not end it at once; with no separator the value
                                // runs to the end of the text.
                                int nextEnd = value1.IndexOfAny(separators.ToArray(), 1);
                                if (nextEnd == -1) nextEnd = value1.Length;
                                string value2 = value1.Substring(0, nextEnd).Trim(SpecialTagConstants.QUOTATIONS);
                                // add1 becomes true when the value is already stored
                                // case-insensitively, so "Large" and "large" are kept once.
                                bool add1 = false;
                                foreach (string existing in values) {
                                    if (string.Compare(existing, value2, true) == 0) {
                                        add1 = true;
                                        break;
                                    }
                                }
                                if (!add1) {
                                    values.Add(value2);
                                }
                                value1 = value1.Substring(nextEnd, value1.Length - nextEnd);
                                match = regex.Match(value1);
                            }
                        }
                        // Each variable's list is sorted after every pass. SetTags never clears
                        // these lists, so values from several choice tags accumulate under the
                        // same variable.
                        values.Sort();
                    }
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    if (!ChoiceTagHelper.IsQuestion(choice)) {
                        sb.Append("Choice on ");
                    } else {
                        sb.Append("Question: ");
                    }
                    // The summary joins names with commas and " and " before the last: a, b, c
                    // gives "Choice on a, b and c", and a single variable gives just its name.
                    for (int i = 0; i < variables.Count; i++) {
                        sb.Append(variables[i]);
                        if (i < variables.Count - 2) {
                            sb.Append(", ");
                        } else if (i == variables.Count - 2) {
                            sb.Append(" and ");
                        }
                    }
                    treeNode.SetValue(this.tagColumn.VisibleIndex, sb.ToString());
                } else {
                    // Document and image tags still get a node and data source but are hidden from
                    // view.
                    if (PrimitiveTagHelper.IsDocumentTag(tag) || PrimitiveTagHelper.IsImageTag(tag)) {
                        treeNode.Visible = false;
                    }
                }
            }
            this.treeList.EndUnboundLoad();
            return treeNodes;
        }

        #endregion

        #region View Initialisation Methods

        /// <summary>
        /// Marks the tag fields if they are required with red
        /// </summary>
        private void OnCustomDrawTreeNode(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e) {
            // Paints the tag cell of a mandatory, unfilled tag as red text on white and marks the
            // event handled; every other cell is left to the tree's own drawing.
            if (e.Column != this.tagColumn) return;
            // test if tag is obligatory and not filled in!
            TagDataSource dataSource = e.Node.Tag as TagDataSource;
            if (dataSource == null) return;
            IFormattedTag formatted = dataSource.Tag is DataDrivenTag ? (dataSource.Tag as DataDrivenTag).Aggregate as IFormattedTag : dataSource.Tag as IFormattedTag;
            // Without formatting on the tag itself, a choice tag borrows it from the first of its
            // variables whose Simple data source, found by GetFirstTagDataSourceByName over the
            // whole tree, has formatting. That variable tag's value then decides emptiness.
            if (formatted == null || string.IsNullOrEmpty(formatted.Formatting)) {
                // may also be mandatory for sub tags of a choice tag
                ChoiceTag choice = dataSource.Tag as ChoiceTag;
                if (choice == null) return;
                foreach (var variable in choice.Variables.Keys) {
                    dataSource = this.GetFirstTagDataSourceByName(choice.Variables[variable], TagProfile.Simple, this.treeList.Nodes);
                    if (dataSource == null) continue;
                    IFormattedTag tag = dataSource.Tag is DataDrivenTag ? (dataSource.Tag as DataDrivenTag).Aggregate as IFormattedTag : dataSource.Tag as IFormattedTag;
                    if (tag != null && !string.IsNullOrEmpty(tag.Formatting)) {
                        formatted = tag;
                        break;
                    }
                }
                if (formatted == null) return;
            }
            string format = formatted.Formatting;
            string formatWord = new System.Text.RegularExpressions.Regex(@"format", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline, CMS.Config.CMSConfigurationSettings.RegexTimeout).Match(format).Value;
            if (formatWord.Length != 0) {
                format = format.Replace(formatWord, string.Empty);
            }
            format = format.Replace("[", String.Empty);
            format = format.Replace("]", string.Empty);
            // Besides the checks used in SetTags, this test also accepts a leading "m " or a
            // trailing " m", so "[format m]", which strips to " m", is flagged here.
            if ((string.Compare(format, "m", true) == 0 || format.ToLower().IndexOf(" m ") != -1 || format.StartsWith("m ") || format.EndsWith(" m")) && string.IsNullOrEmpty(formatted.Value)) {
                // set as mandatory
                e.Graphics.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.White), e.Bounds);
                e.Graphics.DrawString(e.CellText, 
                    e.Appearance.Font, 
                    new System.Drawing.SolidBrush(System.Drawing.Color.Red), 
                    e.Bounds, 
                    e.Appearance.GetStringFormat()
                    );
                // Setting Handled stops the tree from drawing the cell itself over this output.
                e.Handled = true;
            }
        }

        // to administer row editors code
        private void OnChangeRepositoryEditItem(object sender, DevExpress.XtraTreeList.GetCustomNodeCellEditEventArgs e) {
            // Value and options cells first try their special editors, and a helper returning true
            // has already set the editor. The replace column always gets the check edit, and
            // anything else falls through to the profile-based choice below.
            if (e.Column == this.valueColumn) {
                if (this.OnChangeValueRepositoryEditItem(sender, e)) return;
            } else if (e.Column == this.optionsColumn) {
                if (this.OnChangeOptionsRepositoryEditItem(sender, e)) return;
            } else if (e.Column == this.replaceColumn) {
                e.RepositoryItem = this.repositoryItemReplaceCheckEdit;
                return;
            }

            TagDataSource dataSource = e.Node.Tag as TagDataSource;
            if (dataSource == null || dataSource.Tag.Profile == TagProfile.If
                || (dataSource.Tag.Profile == TagProfile.Simple && PrimitiveTagHelper.IsDocumentTag(dataSource.Tag))
                ) {
                // If tags, document Simple tags and nodes without a data source get a new
                // read-only text editor.
                e.RepositoryItem = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit { ReadOnly = true };
            } else {
                switch (dataSource.Tag.Profile) {
                    case TagProfile.Simple:
                        // Simple tags whose name has collected When values get a text editor built
                        // with those options; the others share the memo editor.
                        e.RepositoryItem = this.choicewhenvalues.ContainsKey(dataSource.Tag.Name) ? this.CreateRepositoryItemTextEditWithOptions(dataSource) : this.repositoryItemValueMemoEdit;
                        break;
                    case TagProfile.Choice:
                        // set up the answer repository item to reflect the values in the tags
                        if (ChoiceTagHelper.IsQuestion(dataSource.Tag as ChoiceTag)) {
                            // A question choice edits its answer through the Simple tag named by
                            // its "answer" variable. That tag is looked up among this node's
                            // siblings, or among the root nodes at top level, and the collected
                            // When values serve as choices. If no such tag is found, the ordinary
                            // choice editor is used.
                            string variable = (dataSource.Tag as ChoiceTag).Variables["answer"];
                            List<string> whenValues = this.choicewhenvalues.ContainsKey(variable) ? this.choicewhenvalues[variable] : new List<string>();
                            TagDataSource parent = this.GetFirstTagDataSourceByName(variable, TagProfile.Simple, (e.Node.ParentNode == null ? this.treeList.Nodes : e.Node.ParentNode.Nodes));
                            if (parent != null) {
                                e.RepositoryItem = this.CreateRedirectedRepositoryItem(parent, whenValues);
                                break;
                            }
                        }
                        e.RepositoryItem = this.repositoryItemValueChoiceEdit;
                        List<TagChoiceDataSource> dataSourceList = new List<TagChoiceDataSource>();
                        foreach (WhenTag when in dataSource.Tag.Tags) {
                            // Each When tag's Value is set to its Data before wrapping, and the
                            // shared choice editor's data source is replaced with this list on
                            // every request.
                            when.Value = when.Data;
                            dataSourceList.Add(new TagChoiceDataSource(when));
                        }
                        this.repositoryItemValueChoiceEdit.DataSource = dataSourceList;
                        break;
                    case TagProfile.For:
                    case TagProfile.Foreach:
                    case TagProfile.Table:
                        // Only a CollectionTagDataSource gets the checked list editor; any other
                        // data source on a collection node keeps whatever editor the event arrived
                        // with.
                        CollectionTagDataSource dataSource1 = dataSource as CollectionTagDataSource;
                        if (dataSource1 != null) {
                            e.RepositoryItem = this.CreateRepositoryItemCheckedListViewEdit(dataSource1);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Returns true only when it has set the value editor. That happens for data-driven tags
        /// while the renderer setting (default true) is on; the memo editor is used when no
        /// data-driven editor can be built.
        /// </summary>
        private bool OnChangeValueRepositoryEditItem(object sender, DevExpress.XtraTreeList.GetCustomNodeCellEditEventArgs e) {
            if (e.Column != this.valueColumn) return false;
            TagDataSource td = e.Node.Tag as TagDataSource;
            if (td == null) return false;
            if (td.Tag is IDataDrivenTag && CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.library.use.renderers", true)) {
                DevExpress.XtraEditors.Repository.RepositoryItem dataDrivenRepositoryItem = this.CreateDataDrivenRepositoryItem(td);
                if (dataDrivenRepositoryItem != null) {
                    e.RepositoryItem = dataDrivenRepositoryItem;
                } else {
                    e.RepositoryItem = this.repositoryItemValueMemoEdit;
                }
            } else return false;
            return true;
        }

        /// <summary>
        /// Returns true whenever the node has a data source. A tag with one option or none gets a
        /// read-only text cell; with more, it gets a button editor whose button opens the interview
        /// dialog.
        /// </summary>
        private bool OnChangeOptionsRepositoryEditItem(object sender, DevExpress.XtraTreeList.GetCustomNodeCellEditEventArgs e) {
            if (e.Column != this.optionsColumn) return false;
            TagDataSource td = e.Node.Tag as TagDataSource;
            if (td == null) return false;
            // only add picker button if option is available
            if (td.Options.Values.Count <= 1) {
                e.RepositoryItem = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit { ReadOnly = true };
            } else {
                DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButton1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
                // A new repository item and handler subscription are created on each request.
                repositoryItemButton1.ButtonClick += this.OnEditorButtonClicked;
                e.RepositoryItem = repositoryItemButton1;
            }
            return true;
        }

        private void OnEditorButtonClicked(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e) {
            // The dialog works from the focused node rather than from the button's sender, and
            // nothing opens when that node has no data source.
            TagDataSource dataSource = this.treeList.FocusedNode.Tag as TagDataSource;
            if (dataSource == null) { return; }
            // The wait cursor covers only the form's construction and is reset before the modal
            // dialog opens.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            TagValueInterviewForm form = new TagValueInterviewForm(this, this.treeList, this.optionsColumn, this.valueColumn, this.textReplacementObject);
            // need to center play on screen
            form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            // Only an OK result runs CompileChoice; any other result skips it.
            if (form.ShowDialog() == DialogResult.OK) {
                this.CompileChoice();
            }
        }

        private void OnChoiceEditCustomiseValue(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e) {
            // Only a non-empty string replaces the display text; null, non-string or empty values
            // keep the editor's default text.
            if (e.Value == null || !(e.Value is string) || string.IsNullOrEmpty(e.Value as string)) return;
            e.DisplayText = e.Value as string;
        }

        private void OnForeachEditCustomiseValue(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e) {
            // Same rule as the choice editor, applied to collection editors.
            if (e.Value == null || !(e.Value is string) || string.IsNullOrEmpty(e.Value as string)) return;
            e.DisplayText = e.Value as string;
        }
        
        private void OnCellValueChanging(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e) {
            // The replace and value columns have their own handlers; changes in other columns are
            // ignored here.
            if (e.Column == this.replaceColumn) {
                this.OnReplaceColumnValueChanging(e);
            } else if (e.Column == this.valueColumn) {
                this.OnValueColumnValueChanging(e);
            }
        }

        private void OnCustomSortTagName(object sender, DevExpress.XtraTreeList.CustomColumnSortEventArgs e) {
            if (e.Column != this.tagColumn) return;
            // Only siblings under the same non-root parent are ordered here; top-level nodes, and
            // nodes of different parents, return without setting a result.
            if (e.Node1 == null || e.Node1.ParentNode == null) return;
            if (e.Node2 == null || e.Node2.ParentNode == null) return;

            if (e.Node1.ParentNode != e.Node2.ParentNode) return;
            try {
                // if tags are children or primitive always compare the tags - in tables ReflectedTagDataSource will be shown as primitive tags
                TagDataSource node1 = e.Node1.Tag as TagDataSource;
                TagDataSource node2 = e.Node2.Tag as TagDataSource;
                if (node1 != null && node2 != null) {
                    if (node1.Tag is PrimitiveTag && node2.Tag is PrimitiveTag) {
                        // names may be the same but one is filled in and the other is a primitive - ensure they compare correctly
                        bool isFillin1 = PrimitiveTagHelper.IsFillinTag(node1.Tag);
                        bool isFillin2 = PrimitiveTagHelper.IsFillinTag(node2.Tag);
                        if (isFillin1 && !isFillin2) {
                            e.Result = -1;
                        } else if (!isFillin1 && isFillin2) {
                            e.Result = 1;
                        } else {
                            e.Result = node1.Tag.Profile == TagProfile.Simple && node1.Tag.Profile == node2.Tag.Profile && node1.Tag.GetType() != node2.Tag.GetType() ? node1.Tag.GetType().ToString().CompareTo(node2.Tag.GetType().ToString()) :
                        CMS.Business.Util.NaturalSortUtil.Compare(node1.Tag.Name, node2.Tag.Name);
                        }
                    } 
                } else {
                    // Nodes holding InfoLite objects rather than data sources are ordered by their
                    // name field; if either node holds neither, no result is set.
                    CMS.Business.Tag.InfoLite info1 = e.Node1.Tag as CMS.Business.Tag.InfoLite;
                    CMS.Business.Tag.InfoLite info2 = e.Node2.Tag as CMS.Business.Tag.InfoLite;
                    if (info1 == null || info2 == null) return;
                    e.Result = CMS.Business.Util.NaturalSortUtil.Compare(info1.name, info2.name);
                    e.Result = e.SortOrder == System.Windows.Forms.SortOrder.Ascending ? e.Result : e.Result * -1;
                }
                // The result is negated for a descending sort. The empty catch leaves whatever
                // result was set before an exception.
                e.Result = e.SortOrder == System.Windows.Forms.SortOrder.Ascending ? e.Result : e.Result * -1;
            } catch {
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The index of the value column in the treelist.
        /// </summary>
        public int ValueIndex {
            get {
                // Returns the value column's absolute index whether or not the options column is
                // shown.
                return this.optionsColumn.Visible ? this.valueColumn.AbsoluteIndex : this.valueColumn.AbsoluteIndex;
            }
        }

        /// <summary>
        /// The index of the replace column in the treelist.
        /// </summary>
        public int ReplaceIndex {
            get {
                // When the options column is hidden, the index reported is one past the replace
                // column's absolute index.
                return this.optionsColumn.Visible ? this.replaceColumn.AbsoluteIndex : this.replaceColumn.AbsoluteIndex + 1;
            }
        }

        #endregion

        #region Event Handlers

        private void OnReplaceColumnValueChanging(DevExpress.XtraTreeList.CellValueChangedEventArgs e) {
            TagDataSource ds = e.Node.Tag as TagDataSource;
            try {
                // handlingUpdate is raised before any cell write and cleared in finally, so it is
                // false again even if Compile throws.
                this.handlingUpdate = true;
                if (ds == null) {
                    // A node without a data source always has its replace cell set to true.
                    e.Node.SetValue(this.ReplaceIndex, true);
                    return;
                }
                // Convert.ToBoolean gives false for a null value and throws for text that is not a
                // boolean.
                ds.Replace = Convert.ToBoolean(e.Value);
                e.Node.SetValue(this.ReplaceIndex, ds.Replace);
                this.Compile();
            } finally {
                this.handlingUpdate = false;
            }
        }

        private void OnValueColumnValueChanging(DevExpress.XtraTreeList.CellValueChangedEventArgs e) {
            // Runs the value change handler directly on the calling thread.
            this.ThreadSafeOnValueColumnValueChanging(e);
        }

        private void _OnValueColumnValueChanging(object data) {
            object[] details = data as object[];
            // Expects an object array holding exactly the cell event arguments and then a Guid;
            // anything else returns without effect.
            if (details == null || details.Length != 2) return;
            if (!(details[0] is DevExpress.XtraTreeList.CellValueChangedEventArgs) || !(details[1] is Guid)) return;
            DevExpress.XtraTreeList.CellValueChangedEventArgs e = (DevExpress.XtraTreeList.CellValueChangedEventArgs)details[0];

            // Invoke marshals the handler onto the control's thread and waits for it, so
            // updateState records the Guid as done only after the handler has finished.
            this.Invoke(new InvokeOnValueColumnValueChanging(this.ThreadSafeOnValueColumnValueChanging), new Object[] { e });
            this.updateState[(Guid)details[1]] = true;
        }

        #endregion
    }
}
