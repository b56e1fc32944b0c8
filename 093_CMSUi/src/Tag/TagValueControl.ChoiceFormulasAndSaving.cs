/*
 * Picks the active branch of each choice tag in the tag tree by turning every when-formula into a
 * boolean expression and evaluating it, and saves edited data-driven values and question answers
 * on background threads. EvaluateChoice walks the choice nodes under a parent node and quotes the
 * variable names in each when-formula. It then hands the formula to EvaluateFormula, which
 * resolves each variable from the current tags or text replacements, rewrites date, numeric and
 * contains comparisons, substitutes the values and asks CalculationEngine for the result.
 * DiscardChanges restores values recorded in cleanAttributes and clears both tracking
 * dictionaries, while SaveChanges pushes changed attribute values back to their data-driven infos.
 * The answer methods keep an in-memory case-insensitive dictionary, and SaveAnswers merges answers
 * into a "key:value" text document in the answer templates library.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Reports;
using CMS.Business.Tag;
using CMS.Business.Tag.Language;
using CMS.Business.Util;
using CMS.Config;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using CMS.Ui.Util;
using CMS.Business.DataDriven.Case;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Ui.Doc.Controller;
using CMS.Business.Doc.Transfer;
using System.IO;
using System.Reflection;

namespace CMS.Ui.Tag {
    public partial class TagValueControl : UserControl {

        /// <summary>
        /// For each Choice node under parentNode, tries the node's when tags in order and stops at
        /// the first formula that evaluates true or the first otherwise tag reached, applying it
        /// with SetChoiceValue. If nothing is set, an empty otherwise tag is applied instead. The
        /// method then recurses into the node, so a nested choice is evaluated only after its
        /// parent's branch has been applied.
        /// </summary>
        private void EvaluateChoice(TreeListNode parentNode) {
            List<TreeListNode> choices = GetTreeListNodesByProfile(TagProfile.Choice, parentNode, false);
            for (int j = 0; j < choices.Count; j++) {
                TreeListNode node = choices[j];
                TagDataSource tagDataSource = node.Tag as TagDataSource;
                if (tagDataSource != null &&
                    tagDataSource.Tag.Profile == TagProfile.Choice &&
                    tagDataSource.Tag as ChoiceTag != null) {
                    ChoiceTag parent = tagDataSource.Tag as ChoiceTag;
                    bool set = false;
                    // For a question choice, the "answer" variable names a Ddi tag. When
                    // choicewhenvalues holds exactly one entry for that name, the node's tag
                    // column is relabelled and the answer value is copied into the child "answer"
                    // node below.
                    bool question = ChoiceTagHelper.IsQuestion(parent);
                    string answerValue = string.Empty;
                    foreach (WhenTag whenTag in parent.Tags) {
                        try {
                            // An otherwise tag wins as soon as it is reached, so any when tags
                            // placed after it are never evaluated.
                            if (WhenTagHelper.IsOtherwise(whenTag)) {
                                SetChoiceValue(parent, whenTag, node);
                                // Example label: an answer variable "Q1" whose Ddi value is "Yes"
                                // shows "Question: Q1 (A:Yes)". An empty or missing value shows
                                // just "Question: Q1".
                                if (question && choicewhenvalues.ContainsKey(parent.Variables["answer"]) && choicewhenvalues[parent.Variables["answer"]].Count == 1) {
                                    string tag = (tagDataSource.Tag as ChoiceTag).Variables["answer"];
                                    // The Ddi tag is looked up among the node's siblings, or among
                                    // the top-level nodes when the choice node has no parent.
                                    TagDataSource choiceDataSource = GetFirstTagDataSourceByName(tag, TagProfile.Ddi, node.ParentNode != null ? node.ParentNode.Nodes : this.treeList.Nodes);
                                    string val = string.Empty;
                                    if (choiceDataSource != null && !String.IsNullOrEmpty(choiceDataSource.Value)) {
                                        answerValue = choiceDataSource.Value;
                                        val = string.Format(" (A:{0})", answerValue);
                                    }
                                    node.SetValue(tagColumn.VisibleIndex, string.Format("Question: {0}{1}", tag, val));
                                }
                                set = true;
                                break;
                            } else {
                                // The formula is the when tag's name with everything up to and
                                // including the first "when" removed, in any case, and then
                                // trimmed. For example, "When x = 1" becomes "x = 1". Without
                                // "when", the whole name is used.
                                string formula = whenTag.Name;

                                int idx = formula.IndexOf("when", 0, StringComparison.CurrentCultureIgnoreCase);
                                if (idx != -1) {
                                    formula = formula.Substring(idx + 4, formula.Length - (idx + 4)).Trim();
                                }

                                // Each variable name is wrapped in the first single-quotation
                                // character unless it is already quoted, giving the 'name' markers
                                // that EvaluateFormula searches for. Names are visited in the
                                // order set by SortVariables.
                                foreach (string name in SortVariables(parent.Variables).Keys) {
                                    bool multipleOccurence = true;
                                    int stopIndex = 0;
                                    while (multipleOccurence) {
                                        multipleOccurence = false;
                                        // The variable name is used directly as the regex pattern,
                                        // so any pattern characters in a name act as regex syntax.
                                        // Matching ignores case.
                                        Regex multipleOccurencesOfVariableName = new Regex(name, RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);
                                        // Each pass handles only the first match at or after
                                        // stopIndex and then breaks. The while loop re-runs the
                                        // regex on the rewritten formula when another pass is
                                        // needed.
                                        foreach (Match currentMatch in multipleOccurencesOfVariableName.Matches(formula)) {
                                            if (currentMatch.Index >= stopIndex) {
                                                bool alreadyQuoted = false;
                                                // A match preceded directly by a quote character
                                                // counts as quoted without counting the quotes
                                                // before it. A match at index 0 cannot be preceded
                                                // by one.
                                                if (currentMatch.Index != 0) {
                                                    foreach (char apos in SpecialTagConstants.SINGLEQUOTATIONS) {
                                                        if (formula[currentMatch.Index - 1].Equals(apos)) {
                                                            alreadyQuoted = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                                // An odd number of quote characters before the
                                                // match means it lies inside a quoted name.
                                                if (!alreadyQuoted) {
                                                    int quoteCount = 0;
                                                    for (int k = 0; k < currentMatch.Index; k++) {
                                                        foreach (char apos in SpecialTagConstants.SINGLEQUOTATIONS) {
                                                            if (formula[k].Equals(apos)) {
                                                                quoteCount++;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    alreadyQuoted = quoteCount % 2 == 1;
                                                }
                                                if (!alreadyQuoted) {
                                                    formula = String.Format("{0}{1}{2}{1}{3}", formula.Substring(0, currentMatch.Index),
                                                        SpecialTagConstants.SINGLEQUOTATIONS[0],
                                                        name,
                                                        formula.Substring(currentMatch.Index + name.Length, formula.Length - (currentMatch.Index + name.Length)));
                                                }
                                                // Outside questions, the next pass resumes at the
                                                // first comma after the handled match, and it runs
                                                // only if such a comma exists. Example with name
                                                // "a": "a = 1, a = 2" becomes "'a' = 1, a = 2", and
                                                // stopIndex becomes 7 (the comma). The next pass
                                                // finds "a" at 9 with two quotes before it, so it is
                                                // wrapped, giving "'a' = 1, 'a' = 2". No comma
                                                // follows, so the loop ends. Question formulas get
                                                // one pass per name.
                                                if (!question) {
                                                    stopIndex = formula.IndexOf(',', currentMatch.Index);
                                                    multipleOccurence = stopIndex != -1;
                                                } else {
                                                    multipleOccurence = false;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                                // Exceptions from EvaluateFormula are caught below and logged, and
                                // the next when tag is then tried.
                                if (EvaluateFormula(formula, parent.Variables, CurrentTags(node), CurrentTextReplacementObject(node))) {
                                    // SetChoiceValue runs again only when the decision changes, or
                                    // when the current decision has child tags but the node has no
                                    // child nodes. Otherwise the node is left as it is.
                                    if (parent.Decision != whenTag || (parent.Decision.Tags.Count != 0 && node.Nodes.Count == 0)) {
                                        SetChoiceValue(parent, whenTag, node);
                                        if (ChoiceTagHelper.IsQuestion(parent) && choicewhenvalues.ContainsKey(parent.Variables["answer"]) &&
                                            choicewhenvalues[parent.Variables["answer"]].Count == 1) {
                                            string tag = (tagDataSource.Tag as ChoiceTag).Variables["answer"];
                                            TagDataSource choiceDataSource = GetFirstTagDataSourceByName(tag, TagProfile.Ddi, node.ParentNode != null ? node.ParentNode.Nodes : this.treeList.Nodes);
                                            string val = string.Empty;
                                            if (choiceDataSource != null && !String.IsNullOrEmpty(choiceDataSource.Value)) {
                                                answerValue = choiceDataSource.Value;
                                                val = string.Format(" (A:{0})", answerValue);
                                            }
                                            node.SetValue(tagColumn.VisibleIndex, string.Format("Question: {0}{1}", tag, val));
                                        }
                                    } else if (question && choicewhenvalues.ContainsKey(parent.Variables["answer"]) && choicewhenvalues[parent.Variables["answer"]].Count == 1) {
                                        TagDataSource choiceDataSource = GetFirstTagDataSourceByName(parent.Variables["answer"], TagProfile.Ddi, node.ParentNode != null ? node.ParentNode.Nodes : this.treeList.Nodes);
                                        if (choiceDataSource != null && !String.IsNullOrEmpty(choiceDataSource.Value)) {
                                            answerValue = choiceDataSource.Value;
                                        }
                                    }
                                    set = true;
                                    break;
                                }
                            }
                        } catch( Exception e ) {
                            // A failing when tag is skipped and does not stop the other branches
                            // from being tried.
                            CMSLogger.Logger.ErrorFormat("Error Evaulating choice: {0}", e.Message);
                        }
                    }
                    if (question && choicewhenvalues.ContainsKey(parent.Variables["answer"]) && choicewhenvalues[parent.Variables["answer"]].Count == 1) {
                        string questionName = (tagDataSource.Tag as ChoiceTag).Variables["answer"];                        
                        // The child is looked up by the literal name "answer" among the choice
                        // node's own children. It receives answerValue, which stays empty if no
                        // branch found a value.
                        TreeListNode choiceNode = GetFirstNodeByName("answer", TagProfile.Ddi, node.Nodes);
                        if (choiceNode != null) {
                            choiceNode.SetValue(valueColumn.VisibleIndex, answerValue);
                        }
                    }
                    // Applies an empty otherwise tag when no formula matched and no otherwise tag
                    // was reached.
                    if (!set) {
                        SetChoiceValue(parent, WhenTag.EmptyOtherwiseTag(parent), node);
                    }

                    // Recursion uses the choice node as the new parent, so every nested choice
                    // level is visited depth-first.
                    EvaluateChoice(node);
                }
            }
        }

        /// <summary>
        /// Maps each key of namedVariables (the formula's variable name) to the value of the tag or
        /// text replacement named by its value. It rewrites the formula's comparisons, then
        /// replaces every 'name' marker with a literal the calculation engine can read, and returns
        /// the engine's boolean result. Exceptions from the engine reach the caller.
        /// </summary>
        private bool EvaluateFormula(string formula, Dictionary<string, string> namedVariables, List<ITag> tags, TextReplacementObject textReplacementObject) {
            Dictionary<string, string> evaluatableVariables = new Dictionary<string, string>();
            List<string> dateVariables = new List<string>();
            List<string> numericVariables = new List<string>();

            // namedVariables will be a collection of name, value pairs that can be substituted into the formula
            foreach (string name in namedVariables.Keys) {
                string valueName = namedVariables[name];
                // search tags
                Type tagType = string.Empty.GetType();
                // The type defaults to string, so a variable that matches no tag or replacement
                // becomes the quoted empty string "".
                string valueString = string.Empty;
                bool notFound = true;

                // Tags are searched first, comparing names without regard to case, and the first
                // match wins. Simple text replacements are consulted only if no tag matched.
                foreach (ITag tag in tags) {
                    if (String.Compare(tag.Name, valueName, true) == 0) {
                        tagType = tag.ValueType;
                        valueString = CalculationEngine.Prepare(tag.Value);
                        notFound = false;
                        break;
                    }
                }
                // The ContainsKey check uses the Simple dictionary's own key comparison. The
                // values are then scanned for a Name equal to the tag name, ignoring case.
                if (notFound && textReplacementObject.Simple.ContainsKey(valueName)) {
                    foreach (TextReplacement textReplacement in textReplacementObject.Simple.Values) {
                        if (String.Compare(textReplacement.Name, namedVariables[name], true) == 0) {
                            tagType = textReplacement.ValueType;
                            valueString = CalculationEngine.Prepare(textReplacement.Value);
                            notFound = false;
                            break;
                        }
                    }
                }
                // Numeric values keep only digit characters, '.', '+' and '-'. For example,
                // "$1,234.50" becomes "1234.50", and "n/a" becomes "0" because nothing is left.
                // These names are later used to rewrite numeric comparisons.
                if (tagType == typeof(Double) ||
                    tagType == typeof(Decimal) ||
                    tagType == typeof(short) ||
                    tagType == typeof(int) ||
                    tagType == typeof(long) ||
                    tagType == typeof(float) ||
                    tagType == typeof(ushort) ||
                    tagType == typeof(uint) ||
                    tagType == typeof(ulong)) {
                    StringBuilder sb = new StringBuilder();
                    foreach (Char c in valueString) {
                        if (Char.IsNumber(c) ||
                            c == '.' ||
                            c == '+' ||
                            c == '-') {
                            sb.Append(c);
                        }
                    }
                    valueString = sb.ToString();
                    if (String.IsNullOrEmpty(valueString)) {
                        valueString = "0";
                    }
                    evaluatableVariables.Add(name, valueString);
                    numericVariables.Add(name);

                    // Unless the formula declares its own "value" variable, each resolved variable
                    // overwrites "value". It therefore ends up holding the last variable processed
                    // in key order.
                    if (!namedVariables.ContainsKey("value")) {
                        evaluatableVariables["value"] = valueString;
                    }
                } else if (tagType == typeof(bool)) {
                    evaluatableVariables.Add(name, valueString);
                    numericVariables.Add(name);

                    if (!namedVariables.ContainsKey("value")) {
                        evaluatableVariables["value"] = valueString;
                    }
                } else if (!String.IsNullOrEmpty(valueString) && tagType == typeof(DateTime)) {
                    try {
                        // Dates become tick counts, so comparisons are done on numbers. A value
                        // that fails to parse is kept as a quoted string and is not treated as a
                        // date. An empty date value falls to the string branch below.
                        evaluatableVariables[name] = Convert.ToDateTime(valueString).Ticks.ToString();
                        dateVariables.Add(name);
                        if (!namedVariables.ContainsKey("value")) {
                            evaluatableVariables["value"] =Convert.ToDateTime(valueString).Ticks.ToString();
                        }
                    } catch( Exception ) {
                        evaluatableVariables[name] = string.Format("\"{0}\"", valueString);
                        if (!namedVariables.ContainsKey("value")) {
                            evaluatableVariables["value"] = string.Format("\"{0}\"", valueString);
                        }
                   }
                } else {
                    evaluatableVariables.Add(name, string.Format("\"{0}\"", valueString));
                    if (!namedVariables.ContainsKey("value")) {
                        evaluatableVariables["value"] = string.Format("\"{0}\"", valueString);
                    }
                }
            }
            // Added after the named variables, so these two keys override any variable of the same
            // name. Both get the quoted UTC text from ToCalculationString.
            evaluatableVariables["CurrentDate"] = ToCalculationString(DateTimeUtil.CurrentLocalTime);
            evaluatableVariables["Now"] = ToCalculationString(DateTimeUtil.CurrentLocalTime);
            
            // Reordered so that the substitution loop below visits the keys in
            // StringLengthComparer order.
            evaluatableVariables = SortVariables(evaluatableVariables);

            foreach (string variable in dateVariables) {
                // Matches patterns of the form 'var' op "literal" for a date variable and replaces
                // the double-quoted literal with its tick count, so it compares against the
                // variable's ticks. If the literal fails to parse, the exception is swallowed and
                // that comparison is left unchanged.
                Regex regexFormulaDates = new Regex(String.Format("[{0}]+{1}[{0}]+ *(>=|<=|<>|=|<|>) *[{2}].*?[{2}]", SpecialTagConstants.SINGLEQUOTESTRING, variable, SpecialTagConstants.DOUBLEQUOTESTRING), RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
                List<string> staticDateValues = new List<string>();

                foreach (Match currentMatch in regexFormulaDates.Matches(formula)) {
                    try {
                        Regex regexStaticDateValue = new Regex(String.Format("[{0}].*?[{0}]", SpecialTagConstants.DOUBLEQUOTESTRING), RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
                        foreach (Match subMatch in regexStaticDateValue.Matches(currentMatch.Value)) {
                            string dateString = subMatch.Value;
                            // A literal of three or fewer characters, which is only the two quotes
                            // with at most one character between them, is replaced by the ticks of
                            // DateTimeUtil.MIN_VALUE.
                            string dateValue = dateString.Length < 3 ? string.Empty : dateString.Substring(1, dateString.Length - 2);
                            string replacement = !String.IsNullOrEmpty(dateValue) ? Convert.ToDateTime(dateValue).Ticks.ToString() :  DateTimeUtil.MIN_VALUE.Ticks.ToString();
                            string replaceString = currentMatch.Value.Replace(dateString, replacement);
                            formula = formula.Replace(currentMatch.Value, replaceString);
                        }
                    } catch (Exception) { }
                }
            }
            
            foreach (string variable in numericVariables) {
                // Does the same for numeric and bool variables, but strips the literal down to
                // digits, '.', '+' and '-'. For example, "1,500" becomes 1500, and the empty
                // literal "" becomes 0. Only the first double-quoted literal inside each match is
                // rewritten.
                Regex regexFormulaDates = new Regex(String.Format("[{0}]+{1}[{0}]+ *(>=|<=|<>|=|<|>) *[{2}].*?[{2}]", SpecialTagConstants.SINGLEQUOTESTRING, variable, SpecialTagConstants.DOUBLEQUOTESTRING), RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
                List<string> staticDateValues = new List<string>();

                foreach (Match currentMatch in regexFormulaDates.Matches(formula)) {
                    try {
                        string dateString = new Regex(String.Format("[{0}].*?[{0}]", SpecialTagConstants.DOUBLEQUOTESTRING), RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(currentMatch.Value).Value;
                        string dateValue = dateString.Length < 3 ? string.Empty : dateString.Substring(1, dateString.Length - 2);
                        string replacement = "0";
                        if (!String.IsNullOrEmpty(dateValue)) {

                            StringBuilder sb = new StringBuilder();
                            foreach (Char c in dateValue) {
                                if (Char.IsNumber(c) ||
                                    c == '.' ||
                                    c == '+' ||
                                    c == '-') {
                                    sb.Append(c);
                                }
                            }
                            replacement = sb.ToString();                                  
                        }
                        string replaceString = currentMatch.Value.Replace(dateString, replacement);
                        formula = formula.Replace(currentMatch.Value, replaceString);
                    } catch (Exception) { }
                }
            }

            // Replaces patterns of the form 'var' contains "text" with True or False before
            // substitution removes the 'var' markers. The value is read from the tree node that
            // GetPrimitiveValue finds for the tag name, using a case-insensitive substring test.
            // If that node's value is empty, any text replacement listed for the name can supply
            // the match. When no node is found, the result is False.
            foreach (string variable in namedVariables.Keys) {
                string valueName = namedVariables[variable];
                Regex regexFormulaDatesContains = new Regex( String.Format("[{0}]{1}[{0}] *contains *[{2}].*?[{2}]", SpecialTagConstants.SINGLEQUOTESTRING, variable, SpecialTagConstants.DOUBLEQUOTESTRING), RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
                foreach (Match currentMatch in regexFormulaDatesContains.Matches(formula)) {
                    bool found = false;
                    string replaceValue = new Regex(String.Format("[{0}].*?[{0}]", SpecialTagConstants.DOUBLEQUOTESTRING), RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Match(currentMatch.Value).Value;
                    if (!String.IsNullOrEmpty(replaceValue) && replaceValue.Length > 3) {
                        replaceValue = replaceValue.Substring(1, replaceValue.Length - 2);
                    }
                    TreeListNode node = GetPrimitiveValue(valueName, this.treeList.Nodes, null);
                    if (node != null && !String.IsNullOrEmpty(Convert.ToString(node.GetValue(ValueIndex)))) {
                        found = node != null && Convert.ToString(node.GetValue(ValueIndex)).IndexOf(replaceValue, StringComparison.CurrentCultureIgnoreCase) != -1;
                    }
                    if (node != null &&
                        String.IsNullOrEmpty(Convert.ToString(node.GetValue(ValueIndex))) &&
                        textReplacementObject.Values.ContainsKey(valueName)) {
                        foreach (TextReplacement textReplacement in textReplacementObject.Values[valueName]) {
                            if (textReplacement.Value.IndexOf(replaceValue, StringComparison.CurrentCultureIgnoreCase) != -1) {
                                found = true;
                                break;
                            }
                        }
                    }
                    formula = formula.Replace(currentMatch.Value, String.Format(" {0} ", found.ToString()));
                }
            }
                                    
            // substitute
            foreach (string variable in evaluatableVariables.Keys) {                 
                // Replaces each case-insensitive 'name' marker with its prepared value. Numbers
                // are inserted bare, and strings and unparsed dates are inserted in double quotes.
                // This must come after the comparison rewrites, which depend on the markers.
                formula = new Regex(String.Format("[{0}]{1}[{0}]", SpecialTagConstants.SINGLEQUOTESTRING, variable),RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Replace(formula, evaluatableVariables[variable]);
            }
            
            // Converts every alternative double-quote character in DOUBLEQUOTATIONS to a plain '"'
            // for the calculation engine.
            for (int i = 0; i < SpecialTagConstants.DOUBLEQUOTATIONS.Length; i++) {
                formula = formula.Replace(new StringBuilder().Append(SpecialTagConstants.DOUBLEQUOTATIONS[i]).ToString(), "\"");
            }
            CMSLogger.Logger.DebugFormat("Boolean formula is [{0}]", formula);
            // When the "cms.tag.show.formula" setting is true, a modal message box shows the final
            // formula. Evaluation waits until the box is closed.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.tag.show.formula", false)) {
                MessageBox.Show(formula);
            }

            try {
                return CalculationEngine.Instance.CalculateBoolean(formula);
            } catch (Exception exc) {
                throw exc;
            }
        }

        /// <summary>
        /// Builds a new dictionary, adding keys in the order StringLengthComparer sorts them. The
        /// copy uses the default case-sensitive key comparison, whatever comparer the input used.
        /// </summary>
        private Dictionary<string, string> SortVariables(Dictionary<string, string> variables) {
            List<string> keyList = new List<string>(variables.Keys);
            keyList.Sort(new StringLengthComparer());
            Dictionary<string, string> sortedVariables = new Dictionary<string, string>();
            foreach (string key in keyList) {
                sortedVariables.Add(key, variables[key]);
            }
            return sortedVariables;
        }

        /// <summary>
        /// Returns the moment as quoted UTC text. A UTC value is formatted as it is, a local value
        /// is first converted with ToUtcDT, and an unspecified value is taken as UTC through
        /// AsUtcDt.
        /// </summary>
        protected string ToCalculationString(DateTime dateTime) {
            string now = string.Empty;
            if (DateTimeUtil.IsUtcKind(dateTime)) {
                now = string.Format("\"{0}\"", DateTimeUtil.ToString(dateTime, false));
            }else if (DateTimeUtil.IsLocalKind(dateTime)) {
                now = string.Format("\"{0}\"", DateTimeUtil.ToString(DateTimeUtil.ToUtcDT(dateTime), false));
            } else {
                now = string.Format("\"{0}\"", DateTimeUtil.ToString(DateTimeUtil.AsUtcDt(dateTime), false));
            }
            // A midnight value that stays midnight in UTC gets " 00:00:00" inserted just before
            // the closing quote.
            if (dateTime == dateTime.Date && (!DateTimeUtil.IsLocalKind(dateTime) || DateTimeUtil.ToUtcDT(dateTime).TimeOfDay == TimeSpan.Zero)) {
                now = now.Insert(now.Length - 1, " 00:00:00");
            }
            return now;
        }

        /// <summary>
        /// Applies the text replacement whose key equals the tag's name and returns the resulting
        /// tag, which may be a new DataDrivenTag wrapper. A tag without a replacement is returned
        /// as it is, except that a ChoiceTag has the children of each of its when tags updated in
        /// place, recursively. A ChoiceTag that does have a replacement is not recursed into.
        /// </summary>
        private ITag UpdateTag(ITag tag, Dictionary<string, TextReplacement> replacements) {
            if (!replacements.ContainsKey(tag.Name)) {
                if (tag is ChoiceTag) {
                    foreach (ITag iTag in (tag as ChoiceTag).Tags) {
                        WhenTag whenTag = iTag as WhenTag;
                        if (whenTag == null) {
                            continue;
                        }
                        for (int count = 0; count < whenTag.Tags.Count; count++) {
                            whenTag.Tags[count] = UpdateTag(whenTag.Tags[count], replacements);
                        }
                    }
                }
                return tag;
            }
            TextReplacement replacement = replacements[tag.Name];
            if (replacement.Attribute != null && !String.IsNullOrEmpty(replacement.Attribute)) {
                // Only when the replacement names an attribute that exists in its info's cached
                // model is the tag wrapped in a DataDrivenTag. The wrapper carries the info, the
                // attribute model and the replacement's original value. In every matched case, the
                // display value and type are copied afterwards.
                IDataDrivenAttributeModel attributeModel = EntityUtil.GetAttribute(replacement.Attribute, DDMdlCache.Instance.GetModel(replacement.Info.modelId), false);
                if (attributeModel != null) {
                    tag = new DataDrivenTag(tag, replacement.Info, attributeModel);
                    (tag as DataDrivenTag).AttributeValue = replacement.OriginalValue;
                }
            }
            tag.Value = replacement.Value;
            tag.ValueType = replacement.ValueType;
            return tag;
        }

        /// <summary>
        /// Undoes edits in memory. Every key in cleanAttributes that is an IDataDrivenAttribute
        /// gets its recorded Value back. For Ddi tags, every text replacement under the tag's name
        /// gets the recorded display text back. Both cleanAttributes and dirtyAttributes are then
        /// emptied, so nothing remains pending.
        /// </summary>
        public void DiscardChanges() {
            foreach (InfoLite key in cleanAttributes.Keys) {
                foreach (object o in cleanAttributes[key].Keys) {
                    DataDrivenTagValueUpdate update = cleanAttributes[key][o];
                    if (o is IDataDrivenAttribute) {
                        (o as IDataDrivenAttribute).Value = update.Value;
                    }
                    if (update.Tag.Profile == TagProfile.Ddi && textReplacementObject.Values.ContainsKey(update.Tag.Name)) {
                        foreach (TextReplacement textReplacement in textReplacementObject.Values[update.Tag.Name]) {
                            textReplacement.Value = update.Display;
                        }
                    }
                }
            }

            cleanAttributes.Clear();
            dirtyAttributes.Clear();
        }

        /// <summary>
        /// Returns at once, and the save runs on a new thread with no completion signal. That
        /// thread reads the same dictionary instance, so later changes to it by the caller can
        /// overlap with the save.
        /// </summary>
        public void SaveChanges(Dictionary<InfoLite, Dictionary<object, DataDrivenTagValueUpdate>> changes) {
            new Thread(_SaveChanges).Start(changes);
        }

        /// <summary>
        /// Reloads each info by model and info id. It copies every non-null update whose key is an
        /// attribute model onto the loaded attribute of the same name, then stores the info once if
        /// anything changed. Missing infos and attributes are skipped without notice, and errors
        /// are logged rather than reported to the UI.
        /// </summary>
        public void _SaveChanges(Object state) {
            Dictionary<InfoLite, Dictionary<object, DataDrivenTagValueUpdate>> updates = state as Dictionary<InfoLite, Dictionary<object, DataDrivenTagValueUpdate>>;

            if (updates == null || updates.Count == 0) {
                return;
            }
            try {
                foreach (InfoLite il in updates.Keys) {
                    // get the dd info
                    IDataDrivenInfo info = EntityUtil.Instance.Session.FindByPrimaryKey(il.modelId, il.infoId);
                    if (info == null) {
                        continue;
                    }

                    // any changes
                    bool changed = false;

                    // for each attribute
                    foreach (object attributeOrModel in updates[il].Keys) {
                        // Keys that are not attribute models, and updates with a null Value, are
                        // never written.
                        IDataDrivenAttributeModel attributeModel = attributeOrModel as IDataDrivenAttributeModel;
                        // it could be the info model, in which case its an AfterUpdateValue
                        if (attributeModel == null || updates[il][attributeOrModel].Value == null) {
                            continue;
                        }
                        // else its an attribute, set it on the dd info and mark it as changed
                        IDataDrivenAttribute attribute = EntityUtil.GetAttribute(attributeModel.Name, info);
                        if (attribute == null) {
                            continue;
                        }
                        attribute.Value = updates[il][attributeOrModel].Value;
                        changed = true;
                    }

                    // if anything changed
                    if (changed) {
                        // do the appropriate update
                        try {
                            // The store call depends on the info kind. Case infos and client infos
                            // are updated through their own sessions with the logged-on user, and
                            // any other info goes through the generic entity session. A failure is
                            // logged, and the remaining infos are still processed.
                            if (info is ICaseInfo) {
                                ICaseInfo caseInfo = info as ICaseInfo;
                                if (DDCaseMgmtSession.Session.Update(ref caseInfo, CMS.Ui.Util.Authentication.Instance.LoggedOnUser)) {
                                    info = caseInfo as IDataDrivenInfo;
                                }
                            }else if( info is IClientInfo) {
                                IClientInfo clientInfo = info as IClientInfo;
                                if (ClientMgmtSessionSingleton.Session.UpdateClient(ref clientInfo, Authentication.Instance.LoggedOnUser)) {
                                    info = clientInfo;
                                }
                            }else{
                                EntityUtil.Instance.Session.Update(ref info);
                            }
                        }catch(Exception e){
                            CMSLogger.Logger.Error(e);
                        }
                    }
                }
            } catch (Exception e) {
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// The answers field stays null until the first AddAnswer, so HasAnswer returns false and
        /// GetAnswer returns an empty string before then.
        /// </summary>
        public bool HasAnswer(string key) {
            return answers != null && answers.ContainsKey(key);
        }

        public string GetAnswer(string key) {
            return !HasAnswer(key) ? string.Empty : answers[key];
        }

        /// <summary>
        /// The dictionary is created with OrdinalIgnoreCase comparison, so keys that differ only in
        /// case replace each other.
        /// </summary>
        public void AddAnswer(string key, string value) {
            if (answers == null) {
                answers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            }
            answers[key] = value;
        }

        /// <summary>
        /// Returns at once, and the answers are written on a new thread. The parameter is passed to
        /// that thread, not the answers field.
        /// </summary>
        public void SaveAnswers(Dictionary<string, string> answers) {
            new Thread(_SaveAnswers).Start(answers);
        }

        /// <summary>
        /// Stores answers in a document named "{infoId}.answers" inside the root folder of the
        /// first library found under ANSWER_TEMPLATES. If there is no root folder, an "Answers"
        /// root is created. If there are several, nothing is saved. Existing answers are read back
        /// first and merged, with new values winning, so answers not passed in are kept.
        /// </summary>
        private void _SaveAnswers(Object state) {
            Dictionary<string, string> answersToSave = state as Dictionary<string, string>;
            if (answersToSave.Count == 0) {
                return;
            }
            List<IDocumentLibraryInfo> libraries = DocumentLibraryUtil.Instance.Session.FindByName(StandardLibraryNames.ANSWER_TEMPLATES);
            if (libraries.Count == 0) {
                return;
            }
            IDocumentLibraryInfo library = libraries[0];

            List<IFolderInfo> roots = BusinessAdapter.Instance.DocumentFolder.GetRootFolders(library.ID);
            IFolderInfo root = null;
            if (roots.Count == 0) {
                root = BusinessAdapter.Instance.DocumentFolder.CreateRootFolder(library.ID, "Answers", false);
            } else if (roots.Count == 1) {
                root = roots[0];
            } else {
                return;
            }

            string searchKey = string.Format("{0}.answers", textReplacementObject.Info.infoId);
            List<IDocumentInfo> docs = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(searchKey);
            IDocumentInfo doc = null;
            for (int count = 0; count < docs.Count; count++) {
                if (docs[count].FolderID == root.ID) {                    
                    doc = docs[count];
                    break;
                }
            }
            string file = string.Empty;
            Dictionary<string, string> all = new Dictionary<string, string>();
            if (doc != null) {
                try {
                    file = DocumentController.DownloadDocument(doc, null);
                    StreamReader sr = new StreamReader(file);
                    string line = sr.ReadLine();
                    while (line != null) {
                        // Each line is split at its first colon, so "Q1:a:b" gives key "Q1" and
                        // value "a:b". Lines without a colon are ignored, and a later line with
                        // the same key overwrites an earlier one.
                        int index = line.IndexOf(':');
                        if (index != -1) {
                            string key = line.Substring(0, index);
                            string value = line.Substring(index + 1, line.Length - (index + 1));
                            all[key] = value;
                        }
                        line = sr.ReadLine();
                    }
                    sr.Close();
                    try {
                        // The downloaded copy is made writable and deleted, and any failure there
                        // is ignored. A failed download or read is logged and returns before
                        // anything is written, so the stored document is left as it was.
                        File.SetAttributes(file, FileAttributes.Normal);
                        FileSystemLayer.DeleteIfExists(file);
                    } catch (Exception) { }
                } catch (Exception  e) {
                    CMSLogger.Logger.Error(e);
                    return;
                }
            }

            // The merged set is written to a new temp file. If writing or uploading fails, that
            // file is deleted and the error is logged.
            file = FileSystemLayer.GetTempFileName(".answer");            
            try {
                foreach (string key in answersToSave.Keys) {
                    all[key] = answersToSave[key];
                }
                StreamWriter sw = new StreamWriter(file, false);
                foreach (string key in all.Keys) {
                    // Each answer is written as "key:value". Because reading splits at the first
                    // colon, a key that contains a colon does not read back as the same key.
                    sw.WriteLine(string.Format("{0}:{1}", key, all[key]));
                }
                sw.Close();
                CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + file + "'");

                // An existing document is overwritten with the uploaded file through its storage
                // and info ids. Otherwise a new document named by the search key is imported into
                // the library's root folder.
                if (doc != null) {
                    IFileTransferContext ctx = new FileTransferClient().Upload(doc.FSID, doc.InfoID, file, null);
                    DocumentMgmtSessionSingleton.MasterSession.Overwrite(ref doc, ctx);
                } else {
                    DocumentController.Import(library.ID, library.ID, root.ID, searchKey, file, null);
                }
            } catch( Exception e ) {
                FileSystemLayer.TryDeleteIfExists(file);
                CMSLogger.Logger.Error(e);
            }
        }
    }
}
