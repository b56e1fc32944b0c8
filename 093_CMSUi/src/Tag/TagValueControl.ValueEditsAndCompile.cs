/*
 * Handles edits made in the value column of a DevExpress tree whose nodes carry TagDataSource
 * objects, and then re-derives every dependent value. An edit is applied according to the tag's
 * profile (simple, choice or collection). Choice, if and mandatory state is then re-evaluated, and
 * choice texts and sum formulas are recompiled. Popup editors (data-driven renderer, checked
 * collection list, text with options) write their result back into the focused data source and
 * re-raise the change through OnCellValueChanging. BeginUpdate/EndUpdate nest so the tree is
 * suspended only once, and the handlingUpdate flag stops nested change events from being processed
 * while values are being written.
 */
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Tag;
using CMS.Business.Tag.Language;
using CMS.Business.Util;
using CMS.Config;
using CMS.Shared;
using CMS.Ui.DataDriven;
using CMS.Ui.Util;
using DevExpress.XtraDataLayout;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Change;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CMS.Ui.Tag
{
    public partial class TagValueControl : UserControl
    {
        /// <summary>
        /// Clamps every column to a minimum width of 25 pixels, so a user dragging a column
        /// narrower cannot make it vanish; for example, a drag to 10 is reset to 25.
        /// </summary>
        private void TreeList_ColumnWidthChanged(object sender, ColumnChangedEventArgs e)
        {
            if (e.Column.Width < 25)
            {
                e.Column.Width = 25;
            }
        }

        /// <summary>
        /// Nodes without a TagDataSource and edits to columns other than valueColumn are ignored.
        /// After the value is stored, evaluation is scoped to the nearest Foreach/ForeachIndex
        /// ancestor or to null, Compile runs, and ValueChanged is raised.
        /// </summary>
        private void ThreadSafeOnValueColumnValueChanging(CellValueChangedEventArgs e)
        {
            TagDataSource ds = e.Node.Tag as TagDataSource;
            if (ds == null)
                return;

            TreeListNode node = e.Node;

            if (e.Column != valueColumn) { return; }

            // A question choice does not hold its own value: the edit is redirected to the sibling
            // simple tag named by its "answer" variable, and to that tag's node. If no such
            // sibling is found, the choice itself is handled below.
            if (ChoiceTagHelper.IsQuestion(ds.Tag as ChoiceTag))
            {
                string answer = (ds.Tag as ChoiceTag).Variables["answer"];
                TagDataSource answerDS = GetFirstTagDataSourceByName(answer, TagProfile.Simple, e.Node.ParentNode == null ? treeList.Nodes : e.Node.ParentNode.Nodes);
                if (answerDS != null)
                {
                    ds = answerDS;
                    node = GetNode(ds.Tag, node.ParentNode == null ? treeList.Nodes : node.ParentNode.Nodes);
                }
            }

            // Setting values below can raise further cell changes; while this flag is set, those
            // nested calls return here instead of re-applying the edit.
            if (handlingUpdate) { return; }

            // Taken from the possibly redirected node, so the answer tag's replacement object is
            // the one updated.
            TextReplacementObject tro = CurrentTextReplacementObject(node);
            try
            {
                this.handlingUpdate = true;
                BeginUpdate();

                switch (ds.Tag.Profile)
                {
                    case TagProfile.Simple:
                        SetPrimitiveValue(ds, e.Value as string, node);
                        // When the tag already has an entry, that entry is dropped and every
                        // option of the data source is re-added carrying the new text; for
                        // example, two options both receive "42". Otherwise the value is recorded
                        // through AddAnswer.
                        if (tro.Values.ContainsKey(ds.Tag.Name))
                        {
                            tro.Values.Remove(ds.Tag.Name);
                            foreach (TextReplacement item in ds.Options.Values)
                            {
                                item.Value = Convert.ToString(e.Value);
                                tro.Add(item);
                            }
                        }
                        else
                        {
                            AddAnswer(ds.Tag.Name, ds.Tag.Value);
                        }
                        break;
                    case TagProfile.Choice:
                        string choiceText = e.Value as string;

                        // An empty selection leaves the choice unchanged; the finally block still
                        // resets the flag, but evaluation and ValueChanged below are skipped.
                        if (string.IsNullOrEmpty(choiceText))
                        {
                            return;
                        }

                        // The loop does not break, so if several child tags share the chosen name
                        // the last one wins; null is passed when none match.
                        ITag nonAnswer = null;
                        foreach (ITag answer in ds.Tag.Tags)
                        {
                            if (answer.Name == choiceText) { nonAnswer = answer; }
                        }
                        SetChoiceValue(ds.Tag, nonAnswer, node);

                        break;
                    case TagProfile.Foreach:
                    case TagProfile.ForeachIndex:
                    case TagProfile.ForeachGlobalIndex:
                        // Only collection data sources carry the replacement objects needed here;
                        // other data sources with these profiles are left alone.
                        CollectionTagDataSource cds = ds as CollectionTagDataSource;
                        if (cds != null)
                        {
                            SetCollectionValue(node, ds.Tag, cds.TextReplacementObjects);
                        }
                        break;
                }

            }
            finally
            {
                this.handlingUpdate = false;
                EndUpdate();
            }

            // Walks up to the closest Foreach or ForeachIndex ancestor so evaluation covers that
            // loop's subtree. ForeachGlobalIndex does not stop the walk. If the tag has no entry
            // in the replacement object, or no such ancestor exists, top ends as null.
            TreeListNode top = !tro.Values.ContainsKey(ds.Tag.Name) ? null : node.ParentNode;
            while (top != null)
            {
                TagDataSource tds = top.Tag as TagDataSource;
                if (tds != null)
                {
                    if (tds.Tag.Profile == TagProfile.ForeachIndex || tds.Tag.Profile == TagProfile.Foreach)
                    {
                        break;
                    }
                }
                top = top.ParentNode;
            }

            // Evaluation and compilation run inside one more update level, so the tree repaints
            // once after all derived values are set.
            try
            {
                BeginUpdate();
                Evaluate(top);
                Compile();
            }
            finally
            {
                EndUpdate();
            }
            if (ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }

        }

        /// <summary>
        /// Marks the renderer as changed so the result query copies its value; the accept button
        /// becomes usable only after a real change.
        /// </summary>
        private void OnDataDrivenRendererValueChanged(object sender, System.EventArgs e)
        {
            rendererDirty = true;

            if (dataDrivenEditAcceptButton != null)
            {
                dataDrivenEditAcceptButton.Enabled = true;
            }
        }

        /// <summary>
        /// Loads the stored value into the renderer before the popup opens, and makes the popup at
        /// least as wide as the value column and as tall as the renderer control.
        /// </summary>
        private void OnDataDrivenRepositoryEditQueryPopUp(object sender, CancelEventArgs e)
        {
            if (renderer == null) { return; }

            renderer.Value = this.dataDrivenEditValue;

            PopupContainerEdit popupContainer = sender as PopupContainerEdit;
            popupContainer.Properties.PopupFormMinSize = new Size(this.valueColumn.VisibleWidth, (renderer as System.Windows.Forms.Control).Height);
        }

        /// <summary>
        /// Popup width follows the value column; height is fixed at 200.
        /// </summary>
        private void OnPopupContainerEditQueryPopUp(object sender, CancelEventArgs e)
        {
            PopupContainerEdit popupContainer = sender as PopupContainerEdit;
            popupContainer.Properties.PopupFormSize = new Size(this.valueColumn.VisibleWidth, 200);
        }

        /// <summary>
        /// Only the width is adjusted; the height stays at the editor's start height.
        /// </summary>
        private void OnRepositoryItemMemoEditQueryPopup(object sender, CancelEventArgs e)
        {
            MemoExEdit popupContainer = sender as MemoExEdit;
            if (popupContainer == null) { return; }

            popupContainer.Properties.PopupFormSize = new Size(this.valueColumn.VisibleWidth, popupContainer.Properties.PopupStartSize.Height);
        }

        private void OnRepositoryItemLookUpEditQueryPopup(object sender, CancelEventArgs e)
        {
            LookUpEdit popupContainer = sender as LookUpEdit;
            if (popupContainer == null) { return; }

            popupContainer.Properties.PopupWidth = this.valueColumn.VisibleWidth;
        }

        /// <summary>
        /// Minimum popup size is the value column width by 150.
        /// </summary>
        private void OnRepositoryItemCheckedComboBoxEditQueryPopup(object sender, CancelEventArgs e)
        {
            CheckedComboBoxEdit popupContainer = sender as CheckedComboBoxEdit;
            if (popupContainer == null) { return; }

            popupContainer.Properties.PopupFormMinSize = new Size(this.valueColumn.VisibleWidth, 150);
        }

        /// <summary>
        /// The button's Tag holds its popup. Cancel restores the attribute to dataDrivenEditValue,
        /// undoing changes the renderer wrote while the popup was open, and then cancels the popup.
        /// </summary>
        private void OnDataDrivenEditCancelClicked(object sender, EventArgs e)
        {
            PopupContainerControl popup = (sender as System.Windows.Forms.Button).Tag as PopupContainerControl;
            if (popup == null) { return; }

            if (this.dataDrivenEditDS != null && this.dataDrivenEditDS.Tag is IDataDrivenTag)
            {
                (this.dataDrivenEditDS.Tag as DataDrivenTag).AttributeValue = this.dataDrivenEditValue;
            }

            popup.OwnerEdit.CancelPopup();
        }

        /// <summary>
        /// Closes the popup through ClosePopup rather than CancelPopup, so the editor goes on to
        /// query the result value.
        /// </summary>
        private void OnDataDrivenEditSaveClicked(object sender, EventArgs e)
        {
            PopupContainerControl popup = (sender as System.Windows.Forms.Button).Tag as PopupContainerControl;
            if (popup == null) { return; }

            popup.OwnerEdit.ClosePopup();
        }

        /// <summary>
        /// Runs when the data-driven popup hands back its result. It copies the renderer value into
        /// the focused tag's attribute, records the change per info and attribute for base-derived
        /// info, and re-raises the cell change so evaluation and compilation run.
        /// </summary>
        private void OnDataDrivenRepositoryEditQueryResultValue(object sender, QueryResultValueEventArgs e)
        {
            // abort if renderer has not changed.
            if (!rendererDirty) { return; }
            // abort if regnderer has been set to null
            if (renderer == null) { return; }

            // Lock renderer, don't want it becoming null while we process the value.
            try
            {
                lock (renderer)
                {
                    // abort if renderer has been set to null
                    if (renderer == null) { return; }

                    // The focused node is taken as the one being edited; nodes without a
                    // data-driven tag are left untouched.
                    TagDataSource ds = treeList.FocusedNode.Tag as TagDataSource;
                    if (ds == null) { return; }

                    IDataDrivenTag dds = ds.Tag as IDataDrivenTag;
                    if (dds == null) { return; }

                    object value = renderer.Value;
                    if (value == null) { return; } // this should never happen

                    (ds.Tag as DataDrivenTag).AttributeValue = value; // set the value for the IDataDrivenTag as it is used by evaluation.

                    // only keep track of dataDriven objects from the BASE, to allow changes being made to a DataDriven  Template from a global edit tag.
                    if (currentRendererInfo.infoId > InfoLite.BASE_DEFAULT_INFO_ID && string.Compare(currentRendererInfo.modelId, InfoLite.Empty.modelId, true) != 0)
                    {
                        // Updates are grouped by renderer info and keyed by attribute, so a second
                        // edit of the same attribute replaces the first. Each update keeps the
                        // tag, the new value and the data source's current value.
                        Dictionary<object, DataDrivenTagValueUpdate> updates = null;
                        if (!dirtyAttributes.ContainsKey(currentRendererInfo))
                        {
                            dirtyAttributes[currentRendererInfo] = new Dictionary<object, DataDrivenTagValueUpdate>();
                        }
                        updates = dirtyAttributes[currentRendererInfo];
                        updates[currentRendererAttribute] = new DataDrivenTagValueUpdate(ds.Tag, value, ds.Value);
                    }

                    // Trigger evaluation updates.
                    OnCellValueChanging(this, new CellValueChangedEventArgs(valueColumn, treeList.FocusedNode, ds.Value));
                }
            }
            finally
            {
                // Any exit from the try block detaches the handler and clears the renderer, so the
                // next popup must supply a fresh renderer and dirty flag. The early returns before
                // the try leave the renderer as it is.
                if (renderer != null)
                {
                    renderer.ValueChanged -= OnDataDrivenRendererValueChanged;
                    renderer = null;
                    rendererDirty = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds a foreach tag's collection from the checked items of the list view. When the
        /// selection changed, it rewrites every simple "&lt;prefix&gt;.Count" tag for the
        /// collection's prefixes and re-raises the cell change. Exceptions are logged, not
        /// rethrown.
        /// </summary>
        private void OnRepositoryCheckedListViewEditQueryResultValue(object sender, QueryResultValueEventArgs e)
        {
            if (foreachCheckedlistView == null || handlingUpdate) { return; }

            try
            {
                CollectionTagDataSource ds = treeList.FocusedNode.Tag as CollectionTagDataSource;
                if (ds == null) { return; }

                // The previous keys are copied before the collection is replaced, because the
                // comparison below needs them after the replacement.
                var tex = (ds.Tag as ITagEx).DataEx as TableDataEx;

                List<InfoLite> preInfo = new List<InfoLite>();
                foreach (var info in tex.Collection.Keys)
                {
                    preInfo.Add(info);
                }

                tex.Collection = new Dictionary<InfoLite, List<TextReplacement>>();

                // Compares against the previous selection. With {A,B} before and {A,C} checked,
                // the counts match but C is new, so the selection has changed; with {A,B} again it
                // is unchanged. In that case the collection and Selected have still been rebuilt.
                bool changed = (preInfo.Count != foreachCheckedlistView.CheckedItems.Count);

                ds.Selected.Clear();
                foreach (ListViewItem item in foreachCheckedlistView.CheckedItems)
                {
                    TextReplacementObject tro = item.Tag as TextReplacementObject;
                    if (tro == null) { continue; }

                    ds.Selected.Add(tro.Info);
                    // Items sharing the same info overwrite one another, so Count reflects
                    // distinct infos.
                    tex.Collection[tro.Info] = tro.Simple.ToList;

                    if (!preInfo.Contains(tro.Info))
                    {
                        changed = true;
                    }
                }

                if (!changed)
                {
                    // no change required...
                    return;
                }

                // Each collection prefix gives an attribute such as "Items.Count", matched
                // case-insensitively against simple tag names; a match receives the number of
                // collection entries as text.
                List<string> prefixes = ForeachTagHelper.GetCollections(ds.Tag);
                var attrNodes = GetTreeListNodesByProfile(TagProfile.Simple);
                foreach (string prefix in prefixes)
                {
                    string attribute = string.Format("{0}.Count", prefix);
                    foreach (var node in attrNodes)
                    {
                        TagDataSource tds = node.Tag as TagDataSource;
                        if (tds == null) { continue; }
                        if (string.Compare(attribute, tds.Name, true) == 0)
                        {
                            // Same remove-and-re-add pattern as a simple edit, but applied to the
                            // control-level replacement object rather than a node's own object.
                            if (this.textReplacementObject.Values.ContainsKey(tds.Tag.Name))
                            {
                                this.textReplacementObject.Values.Remove(tds.Tag.Name);
                                foreach (TextReplacement item in tds.Options.Values)
                                {
                                    item.Value = Convert.ToString(tex.Collection.Count);
                                    this.textReplacementObject.Add(item);
                                }

                            }
                            SetPrimitiveValue(tds, Convert.ToString(tex.Collection.Count), node);

                        }
                    }
                }

                OnCellValueChanging(this, new CellValueChangedEventArgs(valueColumn, treeList.FocusedNode, ds.Value));

            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Stores the textbox text in the focused data source. Existing options are kept only when
        /// there is exactly one; otherwise they are replaced by a single replacement with empty
        /// info and prefix, the tag name and the new value.
        /// </summary>
        private void OnRepositoryTextEditWithOptionsQueryResultValue(object sender, QueryResultValueEventArgs e)
        {
            if (choicewhenvalueTextbox == null) { return; }

            try
            {
                TagDataSource ds = treeList.FocusedNode.Tag as TagDataSource;
                if (ds == null) { return; }
                ds.Value = choicewhenvalueTextbox.Text;
                if (ds.Options.Values.Count != 1)
                {
                    ds.Options = new TagOptions(new TextReplacement(InfoLite.Empty, string.Empty, ds.Tag.Name, ds.Value));
                }
                OnCellValueChanging(this, new CellValueChangedEventArgs(valueColumn, treeList.FocusedNode, ds.Value));
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Besides emptying the tree, this resets the recorded decisions.
        /// </summary>
        public void Clear()
        {
            treeList.Nodes.Clear();
            decisions = new List<TagOptionDecision>();
        }


        /// <summary>
        /// Calls nest: only the outermost one shows the wait cursor and suspends tree painting.
        /// Only the stack depth matters here; each call must be paired with EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            if (updateStack.Count == 0)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                treeList.BeginUpdate();
            }
            updateStack.Push(DateTime.Now.Ticks);
        }

        /// <summary>
        /// The tree resumes painting and the cursor resets only when the last nested level is
        /// popped.
        /// </summary>
        public void EndUpdate()
        {
            updateStack.Pop();
            if (updateStack.Count == 0)
            {
                treeList.EndUpdate();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            }
        }

        /// <summary>
        /// Choice texts are compiled before sums, and details visibility is applied last, after all
        /// values exist.
        /// </summary>
        public void Compile()
        {
            CompileChoice();
            CompileSum();
            SetDetailsStatus(treeList.Nodes, showDetails);
        }

        public void Evaluate()
        {
            Evaluate(NULL_NODE);
            treeList.EndUpdate();
        }

        /// <summary>
        /// Choices are evaluated before ifs. The mandatory check always scans every simple node,
        /// whatever parentNode is given.
        /// </summary>
        public void Evaluate(TreeListNode parentNode)
        {
            EvaluateChoice(parentNode);
            EvaluateIf(parentNode);
            EvaluateMandatory();
        }

        private void CompileChoice()
        {
            List<TreeListNode> nodes = GetTreeListNodesByProfile(TagProfile.Choice, NULL_NODE);
            List<TagDataSource> tds = GetTagDataSourcesByProfile(TagProfile.Simple);
            for (int i = 0; i < nodes.Count; i++)
            {
                TreeListNode cn = nodes[i];

                TagDataSource ds = cn.Tag as TagDataSource;

                if (ds == null || ds.Tag.Profile != TagProfile.Choice || string.IsNullOrEmpty(ds.Data)) { continue; }

                ChoiceTag ct = ds.Tag as ChoiceTag;

                // Non-question choices always show their text. A question shows it only when
                // HasAnswer confirms its answer variable, though ds.Value is updated either way.
                bool isAnswer = !ChoiceTagHelper.IsQuestion(ct) || HasAnswer(ct.Variables["answer"]);


                string tagText = ds.Data;

                if (isAnswer)
                    cn.SetValue(ValueIndex, tagText);

                foreach (var tagValue in ct.Decision.Tags)
                {
                    foreach (var data in tds)
                    {
                        if (string.Compare(tagValue.Name, data.Tag.Name, true) == 0)
                        {
                            tagValue.Value = data.Value;
                            // Found case-insensitively, but String.Replace then replaces every
                            // occurrence of the exact text found: "[name]" found in "Hi [name]"
                            // becomes "Hi " for a non-document tag.
                            int index = tagText.IndexOf(data.Tag.Data, StringComparison.CurrentCultureIgnoreCase);
                            if (index != -1)
                            {
                                string answer = string.Empty;
                                if (PrimitiveTagHelper.IsDocumentTag(data.Tag))
                                {
                                    answer = PrimitiveTagHelper.DocumentTagTitle(data.Tag);
                                    if (!string.IsNullOrEmpty(answer))
                                    {
                                        answer = string.Format("Document: {0}", FileSystemLayer.GetFileNameWithoutExtension(answer));
                                    }
                                }


                                tagText = tagText.Replace(tagText.Substring(index, data.Tag.Data.Length), answer);

                            }
                            // Only the first simple tag whose name matches is used for each
                            // decision tag.
                            break;
                        }
                    }
                }

                // Children of the choice node get the same treatment, so their values also reach
                // the decision tags and the text.
                foreach (TreeListNode cn2 in cn.Nodes)
                {
                    TagDataSource ds2 = cn2.Tag as TagDataSource;
                    if (ds2 == null) { continue; }
                    foreach (var tagValue in (ds.Tag as ChoiceTag).Decision.Tags)
                    {
                        if (string.Compare(tagValue.Name, ds2.Tag.Name, true) == 0)
                        {
                            tagValue.Value = ds2.Value;
                            int index = tagText.IndexOf(ds2.Tag.Data, StringComparison.CurrentCultureIgnoreCase);
                            if (index != -1)
                            {
                                string answer = string.Empty;
                                if (PrimitiveTagHelper.IsDocumentTag(ds2.Tag))
                                {
                                    answer = PrimitiveTagHelper.DocumentTagTitle(ds2.Tag);
                                    if (!string.IsNullOrEmpty(answer))
                                    {
                                        answer = string.Format("Document: {0}", FileSystemLayer.GetFileNameWithoutExtension(answer));
                                    }
                                }

                                tagText = tagText.Replace(tagText.Substring(index, ds2.Tag.Data.Length), answer);
                            }
                            break;
                        }
                    }
                }

                foreach (var data in tds)
                {
                    // Skipped are tags that are not replaceable, document tags and barcode tags;
                    // only the rest are substituted.
                    if (!(data.Replace && !PrimitiveTagHelper.IsDocumentTag(data.Tag)) || PrimitiveTagHelper.IsBarcodeTag(data.Tag)) { continue; }

                    try
                    {
                        // The tag's Data is used as a regex pattern and its Value as the
                        // replacement. Patterns that fail to build or run are ignored, and the
                        // text keeps that reference.
                        Regex re = new Regex(data.Tag.Data, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
                        tagText = re.Replace(tagText, data.Tag.Value);

                    }
                    catch (Exception) { } // must be a reference
                }

                if (isAnswer)
                    cn.SetValue(ValueIndex, tagText);
                ds.Value = tagText;

            }
        }

        /// <summary>
        /// For each sum node, clears the value and builds a formula from the tag's Equation. Each
        /// quoted name of a sibling simple tag is replaced by that tag's value, and the result is
        /// evaluated by the calculation engine according to the tag's format.
        /// </summary>
        private void CompileSum()
        {
            List<TreeListNode> nodes = GetTreeListNodesByProfile(TagProfile.Sum);
            foreach (TreeListNode cn in nodes)
            {
                TagDataSource ds = cn.Tag as TagDataSource;
                SumTag tag = ds.Tag as SumTag;
                cn.SetValue(ValueIndex, string.Empty);
                ds.Value = string.Empty;
                string formula = tag.Equation;

                // Only simple tags under the same parent as the sum are substituted; tags that are
                // not replaceable or have empty values leave their reference in the formula.
                foreach (TagDataSource tv in GetTagDataSourcesByProfile(TagProfile.Simple, cn.ParentNode == null ? treeList.Nodes : cn.ParentNode.Nodes))
                {
                    if (!tv.Replace || string.IsNullOrEmpty(tv.Tag.Value)) { continue; }

                    string tvTag = tv.Tag.Name;

                    string repl = string.Empty;
                    // Dates are passed as quoted UTC text: UTC values as they are, local values
                    // converted, and values of unspecified kind taken as UTC. A value that cannot
                    // be read is logged, and the tag is skipped.
                    if (tv.Tag.ValueType == typeof(DateTime))
                    {
                        try
                        {
                            DateTime tmp = ToDateTime(tv);
                            if (DateTimeUtil.IsUtcKind(tmp))
                            {
                                repl = string.Format("\"{0}\"", DateTimeUtil.ToString(tmp));
                            }
                            else if (DateTimeUtil.IsLocalKind(tmp))
                            {
                                repl = string.Format("\"{0}\"", DateTimeUtil.ToString(DateTimeUtil.ToUtcDT(tmp)));
                            }
                            else
                            {
                                repl = string.Format("\"{0}\"", DateTimeUtil.ToString(DateTimeUtil.AsUtcDt(tmp)));
                            }
                        }
                        catch (Exception)
                        {
                            CMSLogger.Logger.ErrorFormat("A type of DateTime was expected with Data {0}.", tv.Tag.Value);
                            continue;
                        }
                    }
                    else
                    {
                        // Sum format keeps only digits, '.', '+' and '-', so "$1,234.50" becomes
                        // "1234.50" and "abc" becomes an empty string.
                        if (tag.Format == SumTagFormat.Sum)
                        {
                            StringBuilder sb = new StringBuilder();
                            string value = tv.Tag.Value;
                            for (int i = 0; i < value.Length; ++i)
                            {
                                char c = value[i];
                                if (char.IsNumber(c) || c == '.' || c == '+')
                                {
                                    sb.Append(c);
                                }
                                else if (c == '-')
                                {
                                    sb.Append(c);
                                }
                            }
                            repl = sb.ToString();
                        }
                        else
                        {
                            repl = ToCalculationText(tv);
                        }
                    }

                    // The pattern matches the tag name between any two characters of QUOTESTRING.
                    // Text format wraps the value in double quotes so it stays a string literal.
                    if (tag.Format != SumTagFormat.Text)
                    {
                        formula = new Regex(string.Format("[{0}]{1}[{0}]", SpecialTagConstants.QUOTESTRING, tvTag), RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Replace(formula, repl);
                    }
                    else
                    {
                        formula = new Regex(string.Format("[{0}]{1}[{0}]", SpecialTagConstants.QUOTESTRING, tvTag), RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Replace(formula, string.Format("\"{0}\"", repl));
                    }
                }
                string text = string.Empty;
                try
                {
                    // The Sum format and any unlisted format use the numeric calculation.
                    switch (tag.Format)
                    {
                        case SumTagFormat.Date:
                            text = DateTimeUtil.ToString(CalculationEngine.Instance.CalculateDate(formula));
                            break;
                        case SumTagFormat.Bool:
                            text = CalculationEngine.Instance.CalculateBoolean(formula).ToString();
                            break;
                        case SumTagFormat.Text:
                            text = CalculationEngine.Instance.CalculateText(formula);
                            break;
                        case SumTagFormat.Sum:
                        default:
                            text = CalculationEngine.Instance.Calculate(formula).ToString();
                            break;
                    }
                }
                catch (CalculationEngine.DivideByZeroException)
                {
                    text = "Divide by Zero";
                }
                catch (CalculationEngine.InvalidArgumentException)
                {
                    text = "Field Missing";
                }

                cn.SetValue(ValueIndex, text);
                ds.Value = text;
            }

        }

        /// <summary>
        /// True when the node's own data source is mandatory. With recursive set, the search
        /// continues depth-first through the descendants and stops at the first mandatory one.
        /// </summary>
        private bool MandatoryNode(TreeListNode node, bool recursive)
        {
            TagDataSource tds = node.Tag as TagDataSource;
            if (tds != null && tds.Mandatory)
            {
                return true;
            }
            else if (recursive)
            {
                foreach (TreeListNode child in node.Nodes)
                {
                    if (MandatoryNode(child, recursive)) { return true; }
                }
            }

            return false;
        }

        /// <summary>
        /// Raises exactly one event per call: CannotProceed at the first mandatory simple tag with
        /// a null or empty value, otherwise CanProceed.
        /// </summary>
        private void EvaluateMandatory()
        {
            List<TreeListNode> nodes = GetTreeListNodesByProfile(TagProfile.Simple);
            foreach (TreeListNode cn in nodes)
            {
                TagDataSource ds = cn.Tag as TagDataSource;
                if (ds.Mandatory && string.IsNullOrEmpty(ds.Value))
                {
                    if (CannotProceed != null) { CannotProceed(this, EventArgs.Empty); }
                    return;
                }
            }

            if (CanProceed != null) { CanProceed(this, EventArgs.Empty); }
        }

        /// <summary>
        /// For each if node under parentNode, decides the formula and picks the true or false text
        /// and tags. It copies simple values into the if's tags and fills their quoted names into
        /// the text, then rebuilds the node's children from the decision tags and re-evaluates
        /// beneath it. A failing node is logged and the rest continue.
        /// </summary>
        private void EvaluateIf(TreeListNode parentNode)
        {
            List<TreeListNode> nodes = GetTreeListNodesByProfile(TagProfile.If, parentNode);
            if (nodes.Count == 0) { return; }

            List<TagDataSource> tds = GetTagDataSourcesByProfile(TagProfile.Simple);
            for (int i = 0; i < nodes.Count; i++)
            {
                TagDataSource ds = nodes[i].Tag as TagDataSource;
                if (ds == null || ds.Tag as IfTag == null) { continue; }

                try
                {
                    IfTag ifTag = ds.Tag as IfTag;

                    Dictionary<string, string> vars = IfTagHelper.GetVariables(ifTag.Formula);
                    Dictionary<string, string> replacements = new Dictionary<string, string>();
                    string formula = ifTag.Formula;
                    foreach (string value in vars.Values)
                    {
                        // Each formula variable maps to itself, so the values are resolved by
                        // EvaluateFormula from the node's current tags and replacement object.
                        replacements[value] = value;
                    }

                    ifTag.Decision = EvaluateFormula(formula, replacements, CurrentTags(nodes[i]), CurrentTextReplacementObject(nodes[i]));

                    string text = ifTag.Decision ? ifTag.TrueOpt : ifTag.FalseOpt;
                    ifTag.DecisionTags = ifTag.Decision ? ifTag.TrueTags : ifTag.FalseTags;

                    List<List<CMS.Business.Tag.Language.ITag>> tagGroup = new List<List<CMS.Business.Tag.Language.ITag>>() {
                        ifTag.Tags, ifTag.TrueTags, ifTag.FalseTags
                    };

                    // In each of the three groups, only the first tag whose name matches receives
                    // the value.
                    foreach (var data in tds)
                    {
                        foreach (var group in tagGroup)
                        {
                            foreach (var tag in group)
                            {
                                if (string.Compare(data.Tag.Name, tag.Name, true) == 0)
                                {
                                    tag.Value = data.Value;
                                    break;
                                }
                            }
                        }
                        if (!PrimitiveTagHelper.IsDocumentTag(data.Tag))
                        {
                            text = new Regex(string.Format("[{0}]{1}[{0}]", SpecialTagConstants.QUOTESTRING, data.Tag.Name), RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Replace(text, data.Value);
                            // Removes the backslash before each character in SINGLEQUOTATIONS, so
                            // an escaped quote in the chosen text shows as a plain quote.
                            for (int i2 = 0; i2 < SpecialTagConstants.SINGLEQUOTATIONS.Length; i2++)
                                text = text.Replace(string.Format("\\{0}", SpecialTagConstants.SINGLEQUOTATIONS[i2]), SpecialTagConstants.SINGLEQUOTATIONS[i2].ToString());
                        }
                    }
                    SetTags(ifTag.DecisionTags, CurrentTextReplacementObject(nodes[i]), nodes[i].Nodes, NodeUpdate.LinkedToTagName);
                    nodes[i].ExpandAll();
                    nodes[i].SetValue(ValueIndex, text);
                    ds.Value = text;
                    ifTag.Value = text;
                    // Recursion re-evaluates choices and ifs among the children just rebuilt by
                    // SetTags; each level also reruns the mandatory check.
                    Evaluate(nodes[i]);
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.ErrorFormat("Error Evaulating if: {0}", e.Message);
                }
            }
        }

        /// <summary>
        /// Searches the given nodes and all their descendants for the same node instance, copying
        /// each child collection into a list so it can recurse.
        /// </summary>
        private bool ContainsNode(TreeListNode match, List<TreeListNode> nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                List<TreeListNode> nlist = new List<TreeListNode>();
                foreach (TreeListNode n in node.Nodes)
                {
                    nlist.Add(n);
                }
                if (node == match || ContainsNode(match, nlist)) { return true; }
            }
            return false;
        }
    }

}
