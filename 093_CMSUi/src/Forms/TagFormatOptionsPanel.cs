/*
 * Turns the tags selected in a TagList into text to insert into a template. Assigning List
 * subscribes the panel to the list's SelectionChanged, and OnTagSelected then sets whether the
 * And/Or buttons show and whether the whole panel is enabled. Format picks the checked structure
 * button, if any, and builds its template through FormatFormula and the helper properties below;
 * with none checked it emits each tag with the checked style codes. The check-change handlers
 * uncheck the other buttons in a group whenever one is checked, so at most one structure button
 * and one operator stay checked. List must be set before Format or any tag property is read,
 * because they all dereference tagList.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using CMS.Business.Tag;
using CMS.Business.Tag.Language;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// Custom control that allows string to be tagged with specializing variables.
    /// </summary>
    public partial class TagFormatOptionsPanel : UserControl, ITagFormatOptions
    {
        /// <summary>
        /// Null until List is assigned; every tag-reading property throws NullReferenceException
        /// before then.
        /// </summary>
        private TagList tagList = null;
        /// <summary>
        /// Structure buttons that exclude each other through OnMultiButtonCheckChanged; sum,
        /// foreach and table belong only to this group and never reveal the operators.
        /// </summary>
        private List<CheckBox> multiButtons = null;
        /// <summary>
        /// Operator buttons; their Text ("And" or "Or") is written as the function name in
        /// WhenFormula and IfFormula.
        /// </summary>
        private List<CheckBox> booleanButtons = null;
        /// <summary>
        /// Conditional subset: while any of these is checked, the And/Or buttons are shown.
        /// </summary>
        private List<CheckBox> boolMultiButtons = null;

        public TagFormatOptionsPanel()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it reads the designer-created buttons,
            // which are null before it.
            CustomInitializeComponent();
        }

        private void CustomInitializeComponent()
        {
            multiButtons = new List<CheckBox>() {sumButton,
                                                 ifButton,
                                                 choiceButton,
                                                 questionButton,
                                                 whenButton,
                                                 foreachButton,
                                                 tableButton};
            foreach (CheckBox button in multiButtons)
            {
                button.CheckedChanged += OnMultiButtonCheckChanged;
            }

            boolMultiButtons = new List<CheckBox>() {ifButton,
                                                     choiceButton,
                                                     questionButton,
                                                     whenButton,};
            booleanButtons = new List<CheckBox>() { andButton,
                                                    orButton };
            foreach (CheckBox button in booleanButtons)
            {
                button.CheckedChanged += OnBooleanButtonCheckChanged;
            }

            andButton.Visible = orButton.Visible = false;
        }

        /// <summary>
        /// Every selected tag gets the same style suffix. For example, with tags A and B, bold and
        /// italic checked and ByTagOnly false, the result is "A format[b i] B format[b i]". With
        /// ByTagOnly true, each tag and its suffix are wrapped in the OPENING and CLOSING
        /// constants.
        /// </summary>
        private string FormatTags
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                foreach (string tag in Tags)
                {
                    // Puts a space before every tag except the first.
                    if (builder.Length != 0)
                    {
                        builder.Append(" ");
                    }
                    CheckBox[] basicButtons = new CheckBox[] {boldButton,
                        italicButton,
                        underlineButton,
                        strikeButton,
                        mandatoryButton};
                    StringBuilder formatBuilder = new StringBuilder();
                    foreach (CheckBox button in basicButtons)
                    {
                        // A style button counts only when it is enabled, visible and checked. When
                        // the panel is disabled, its children report Enabled as false, so no
                        // format suffix is added.
                        if (button.Enabled && button.Visible && button.Checked)
                        {
                            if (formatBuilder.Length != 0)
                            {
                                formatBuilder.Append(" ");
                            }
                            formatBuilder.Append(button.Tag.ToString());
                        }
                    }
                    // With no style checked, the tag is written bare, with no empty "format[]".
                    string format = formatBuilder.Length == 0 ? string.Empty :
                        string.Format(" format[{0}]", formatBuilder.ToString().Trim());
                    builder.AppendFormat("{0}{1}{2}{3}",
                        tagList.ByTagOnly ? SpecialTagConstants.OPENING : string.Empty,
                        tag,
                        format,
                        tagList.ByTagOnly ? SpecialTagConstants.CLOSING : string.Empty);
                }
                return builder.ToString();
            }
        }

        private string TableTags
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                foreach (string tag in Tags)
                {
                    // Produces each name in single quotes, separated by spaces, e.g. 'A' 'B'; the
                    // trailing space is trimmed.
                    builder.AppendFormat("'{0}' ", tag);
                }
                return builder.ToString().Trim();
            }
        }

        private string SumTags
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                List<string> tags = this.Tags;
                // Joins the quoted names with " + ", e.g. 'A' + 'B' + 'C'. One tag gives 'A' and
                // none gives an empty string.
                for (int i = 0; i < tags.Count; i++)
                {
                    builder.AppendFormat("'{0}'", tags[i]);
                    if (i != tags.Count - 1)
                    {
                        builder.Append(" + ");
                    }
                }
                return builder.ToString().Trim();
            }
        }

        private List<string> Tags
        {
            get
            {
                // Builds a new list on each read, holding the Name of each selected replacement in
                // selection order.
                List<string> tags = new List<string>();
                foreach (TextReplacement tr in tagList.Selected)
                {
                    tags.Add(tr.Name);
                }
                return tags;
            }
        }

        private List<TextReplacement> Replacements
        {
            get
            {
                // Returns the TagList's own list rather than a copy.
                return tagList.Selected;
            }
        }

        private string ChoiceAttributes
        {
            get
            {
                List<string> tags = Tags;
                // Zero tags gives an empty string and one gives tag='A'. Two or more are numbered
                // from 1, e.g. tag1='A' tag2='B'; these names match the placeholders WhenFormula
                // writes.
                if (tags.Count == 0)
                {
                    return string.Empty;
                }
                else if (tags.Count == 1)
                {
                    return string.Format("tag='{0}'", tags[0]);
                }
                else
                {
                    StringBuilder tagAttributes = new StringBuilder();
                    for (int i = 0; i < tags.Count; i++)
                    {
                        if (i != 0)
                        {
                            tagAttributes.Append(" ");
                        }
                        tagAttributes.AppendFormat("tag{0}='{1}'", i + 1, tags[i]);
                    }
                    return tagAttributes.ToString();
                }
            }
        }

        private string WhenFormula
        {
            get
            {
                // Writes only placeholders, never the tag names: one tag gives tag="", and two
                // give And(tag1="", tag2="") or Or(...).
                List<string> tags = Tags;
                if (tags.Count == 0)
                {
                    return string.Empty;
                }
                else if (tags.Count == 1)
                {
                    return "tag=\"\"";
                }
                else
                {
                    StringBuilder builder = new StringBuilder();
                    string function = string.Empty;
                    bool foundOperator = false;
                    // Takes the first checked operator. When neither is checked, the fallback
                    // below writes And.
                    foreach (CheckBox op in booleanButtons)
                    {
                        if (op.Checked)
                        {
                            builder.AppendFormat("{0}(", op.Text);
                            foundOperator = true;
                            break;
                        }
                    }
                    if (!foundOperator)
                    {
                        builder.Append("And(");
                    }
                    for (int i = 0; i < tags.Count; i++)
                    {
                        if (i != 0)
                        {
                            builder.Append(", ");
                        }
                        builder.AppendFormat("tag{0}=\"\"", i + 1);
                    }
                    builder.Append(")");
                    return builder.ToString();
                }
            }
        }

        private string IfFormula
        {
            get
            {
                // Unlike WhenFormula, this uses the tag names. One tag A gives 'A'="", and tags A
                // and B with Or checked give Or('A' = '', 'B' = '').
                List<string> tags = Tags;
                if (tags.Count == 0)
                {
                    return string.Empty;
                }
                else if (tags.Count == 1)
                {
                    return string.Format("'{0}'=\"\"", tags[0]);
                }
                else
                {
                    StringBuilder builder = new StringBuilder();
                    bool foundOperator = false;
                    foreach (CheckBox op in this.booleanButtons)
                    {
                        if (op.Checked)
                        {
                            builder.AppendFormat("{0}(", op.Text);
                            foundOperator = true;
                            break;
                        }
                    }
                    if (!foundOperator)
                    {
                        builder.Append("And(");
                    }
                    for (int i = 0; i < tags.Count; i++)
                    {
                        if (i != 0)
                        {
                            builder.Append(", ");
                        }
                        builder.AppendFormat("'{0}' = ''", tags[i]);
                    }
                    builder.Append(")");
                    return builder.ToString();
                }
            }
        }

        private string ForeachCollection
        {
            get
            {
                List<TextReplacement> replacements = this.Replacements;
                // Zero replacements gives an empty string. One returns its Context even when it is
                // empty, and a null Context is written as empty by AppendFormat. With two or more,
                // the first non-empty Context is used, or an empty string if there is none.
                if (replacements.Count == 0)
                {
                    return string.Empty;
                }
                if (replacements.Count == 1)
                {
                    return replacements[0].Context;
                }
                else
                {
                    foreach (TextReplacement tr in replacements)
                    {
                        if (!string.IsNullOrEmpty(tr.Context))
                        {
                            return tr.Context;
                        }
                    }
                    return string.Empty;
                }
            }
        }

        private string TableCollection
        {
            get
            {
                // Uses the same selection rule as ForeachCollection.
                List<TextReplacement> replacements = this.Replacements;
                if (replacements.Count == 0)
                {
                    return string.Empty;
                }
                if (replacements.Count == 1)
                {
                    return replacements[0].Context;
                }
                else
                {
                    foreach (TextReplacement tr in replacements)
                    {
                        if (!string.IsNullOrEmpty(tr.Context))
                        {
                            return tr.Context;
                        }
                    }
                    return string.Empty;
                }                
            }
        }

        /// <summary>
        /// Returns the template for one structure button. The if and sum branches fall through to
        /// the final return, and a button not matched here gives an empty string. The question
        /// template ignores the selected tags.
        /// </summary>
        private string FormatFormula(CheckBox button)
        {
            StringBuilder builder = new StringBuilder();
            if (button == ifButton)
            {
                builder.AppendFormat("<if {0} ? [INSERT HERE WHEN TRUE] : [INSERT HERE WHEN FALSE]>",
                    IfFormula);
            }
            else if (button == sumButton)
            {
                builder.AppendFormat("<:sum {0}>", SumTags);
            }
            else if (button == choiceButton)
            {
                // The choice attributes and the when formula are built from the same tag count, so
                // the numbered tagN names line up. AppendFormat adds no line break, hence each
                // following AppendLine().
                builder.AppendFormat("<:choice {0}>", ChoiceAttributes);
                builder.AppendLine();
                builder.AppendFormat("<:when {0}>", WhenFormula);
                builder.AppendLine();
                builder.AppendLine("[INSERT HERE]");
                builder.AppendLine("</when>");
                builder.AppendLine("<:otherwise>");
                builder.AppendLine("[INSERT HERE]");
                builder.AppendLine("</otherwise>");
                builder.Append("</choice>");
                return builder.ToString();
            }
            else if (button == questionButton)
            {
                builder.AppendLine("<:question = \"[INSERT QUESTION HERE]\">");
                builder.AppendLine("<:when answer = \"[INSERT ANSWER HERE]\">");
                builder.AppendLine("[INSERT HERE]");
                builder.AppendLine("</when>");
                builder.AppendLine("<:otherwise>");
                builder.AppendLine("[INSERT HERE]");
                builder.AppendLine("</otherwise>");
                builder.Append("</question>");
                return builder.ToString();
            }
            else if (button == whenButton)
            {
                builder.AppendFormat("<:when {0}>", WhenFormula);
                builder.AppendLine();
                builder.AppendLine("</when>");
                return builder.ToString();
            }
            else if (button == foreachButton)
            {
                builder.AppendFormat("<:foreach collection='{0}'>", ForeachCollection);
                builder.AppendLine();
                // The loop body is the plain tag list from FormatTags, with any style suffixes,
                // placed between the opening and closing elements.
                builder.AppendLine(this.FormatTags);
                builder.Append("</foreach>");
                return builder.ToString();
            }
            else if (button == tableButton)
            {
                builder.AppendFormat("<:table collection='{0}'>", TableCollection);
                builder.AppendLine();
                builder.AppendLine(this.FormatTags);
                builder.Append("</table>");
                return builder.ToString();
            }
            return builder.ToString();
        }

        public string Format
        {
            get
            {
                // Returns the first checked, visible and enabled structure button's template;
                // otherwise the styled tag list. When the panel is disabled (ByTagOnly false), no
                // child counts as enabled, so the output is just the tag names separated by
                // spaces.
                foreach (CheckBox button in multiButtons)
                {
                    if (button.Visible && button.Enabled && button.Checked)
                    {
                        return FormatFormula(button);
                    }
                }
                return FormatTags;
            }
        }

        public TagList List
        {
            get 
            {
                return tagList;
            }
            // Unsubscribes from the previous list so that only the current list drives the panel.
            // Assigning the same list again does not add a second subscription, while assigning
            // null throws at the subscription. The setter does not run OnTagSelected, so button
            // visibility and the enabled state change only on the next Selected assignment.
            set
            {
                if (tagList != null)
                {
                    tagList.SelectionChanged -= OnTagSelected;
                }
                tagList = value;
                tagList.SelectionChanged += OnTagSelected;
            }
        }

        #region Event Handlers

        /// <summary>
        /// Runs when the list's Selected is replaced. Because OnMultiButtonCheckChanged also sets
        /// the operators' Visible, whichever handler runs last decides whether they show.
        /// </summary>
        private void OnTagSelected(object sender, EventArgs e)
        {
            andButton.Visible = orButton.Visible = tagList.ByTagOnly
                && tagList.Selected.Count > 1;
            this.Enabled = tagList.ByTagOnly;
        }

        private void OnMultiButtonCheckChanged(object sender, EventArgs e)
        {
            // Only one multi button can be selected at any time
            if ((sender as CheckBox).Checked)
            {
                // Each uncheck here runs this handler again for that button. In that call the
                // sender is unchecked, so this loop is skipped but visibility is still recomputed.
                foreach (CheckBox o in multiButtons)
                {
                    if (!o.Equals(sender) && o.Checked)
                    {
                        o.Checked = false;
                    }
                }
            }

            // Enable or disable boolean operator based on whether
            // or not a conditional is selected
            bool showButtons = false;
            foreach (CheckBox button in boolMultiButtons)
            {
                if (button.Checked)
                {
                    showButtons = true;
                    break;
                }
            }
            foreach (CheckBox button in booleanButtons)
            {
                button.Visible = showButtons;
            }

            // Checking a conditional always resets the operator to And, even if Or was chosen
            // before. Checking And in turn fires OnBooleanButtonCheckChanged, which unchecks Or.
            // For example, checking choice while if is checked unchecks if, shows the operators
            // and selects And.
            if (showButtons && (sender as CheckBox).Checked)
            {
                andButton.Checked = true;
            }
        }

        private void OnBooleanButtonCheckChanged(object sender, EventArgs e)
        {
            // Only one boolean operator (And, Or) can be selected at any time
            if ((sender as CheckBox).Checked)
            {
                foreach (CheckBox o in booleanButtons)
                {
                    if (!o.Equals(sender) && o.Checked)
                    {
                        o.Checked = false;
                    }
                }
            }
        }

        #endregion
    }
}
