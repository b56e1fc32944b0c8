using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Business.Tag;
using CMS.Business;
using CMS.Ui.Forms;

namespace CMS.Ui.Tag
{
    /// <summary>
    /// Control that is used for updating all options for tagvalues and allso this keeps track of the values that are related to this tagvalues.
    /// i.e.
    /// When an issuenr updates, notnr should also updates
    /// </summary>
    public partial class TagValueInterviewControl : UserControl
    {
        private TextReplacementObject textReplacementObject = null;

        /// <summary>
        /// Construct a tagvalue control by using the textreplacementobject
        /// </summary>
        /// <param name="textReplacementObject">Textreplacementobject for the objects that we want to display values for</param>
        public TagValueInterviewControl(TextReplacementObject textReplacementObject)
        {
            // The object must be set before the DataSource setter runs, since that setter reads
            // its Info and FamilyTree.
            this.textReplacementObject = textReplacementObject;
            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// Mostly just some sorting things etc.
        /// </summary>
        private void CustomInitializeComponent()
        {
            optionsListView.ItemChecked += new ItemCheckedEventHandler(OnItemChecked);
            optionsListView.OrderChanged += new EventHandler(OnOrderChanged);
            optionsListView.SortOrder = SortOrder.Ascending;

        }
        /// <summary>
        /// Returns a string text that is the shared tagvalue. <see cref="TagOptions"/>
        /// </summary>
        /// <param name="options">options to parse</param>
        /// <param name="currentText">the current value of the shared tag</param>
        /// <returns>string that may be set in a textbox or something</returns>
        public String ApplyFormatting(TagOptions options, String currentText)
        {
            List<String> separators = valueText.Separators;
            // The values join only when there is exactly one separator between each pair, so 3
            // values need 2 separators; any other count returns currentText unchanged.
            if (options.Values.Count != separators.Count + 1)
            {
                return currentText;
            }

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < options.Values.Count; i++)
            {
                // Example: values "A", "B", "C" with separators ", " and " & " give "A, B & C".
                sb.Append(options.Values[i].Value);
                if (i < options.Values.Count - 1)
                {
                    sb.Append(separators[i]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// When a tagvalue changes order update the views
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnOrderChanged(object sender, EventArgs e)
        {
            List<TextReplacement> chosen = new List<TextReplacement>();
            // CheckedItems follows the list's current display order, so a drag reorder changes the
            // order of values in the preview.
            foreach (ListViewItem item in optionsListView.CheckedItems)
            {
                chosen.Add(item.Tag as TextReplacement);
            }
            valueText.Options = chosen;
        }

        /// <summary>
        /// When a listitem is checker update the views
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void OnItemChecked(object sender, ItemCheckedEventArgs e)
        {
            List<TextReplacement> chosen = new List<TextReplacement>();
            foreach (ListViewItem item in optionsListView.CheckedItems)
            {
                chosen.Add(item.Tag as TextReplacement);
            }
            valueText.Options = chosen;
        }

        /// <summary>
        /// Returs the newly set value of applychanges checkbox
        /// </summary>
        public ApplyChanges ApplyChanges
        {
            get
            {
                return applyChangesCheckBox.Checked ? ApplyChanges.ApplyToAll : ApplyChanges.DoNothing;
            }
        }

        /// <summary>
        /// Return the control used to show the new shared tagvalue selected
        /// </summary>
        public TagOptionValueControl Text
        {
            get
            {
                return valueText;
            }
            set
            {
                // Replacing valueText here does not move the new control onto the form or rewire
                // it; the handlers keep writing to whatever valueText points at.
                valueText = value;
            }
        }

        /// <summary>
        /// Indicates changesto what options where made
        /// </summary>
        public List<TextReplacement> Chosen
        {
            get
            {
                List<TextReplacement> list = new List<TextReplacement>();
                foreach (ListViewItem item in optionsListView.CheckedItems)
                {
                    list.Add(item.Tag as TextReplacement);
                }
                return list;
            }
        }

        /// <summary>
        /// Indicates the oposite if which comboboxes wer selected
        /// </summary>
        public List<TextReplacement> Declined
        {
            get
            {
                List<TextReplacement> list = new List<TextReplacement>();
                // Items holds every listed option, so Chosen and Declined together always cover
                // the whole list with no overlap.
                foreach (ListViewItem item in optionsListView.Items)
                {
                    if (!item.Checked)
                    {
                        list.Add(item.Tag as TextReplacement);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Set the shared tag value and the possible options
        /// </summary>
        public TagDataSource DataSource
        {
            set
            {
                optionsListView.Items.Clear();
                // Set value
                valueText.Text = value.Value;

                // Add possible options to choose from listview
                Dictionary<int, Dependency> fathers = new Dictionary<int, Dependency>();
               // The chain is built once from the control's own Info and reused for every
               // replacement, so each option is placed relative to the same family tree.
               Dependency chain = textReplacementObject.FamilyTree(textReplacementObject.Info, true);
                foreach (TextReplacement replacement in value.Options.Values)
                {
                    if (replacement.Value == null)
                    {
                        continue;
                    }
                    try
                    {
                        // A null key means the replacement has no match in the chain and is left
                        // out of the list; any exception only skips that one option and is logged
                        // as a warning.
                        InfoLite key = chain.ClosestBeforeOrEquals(textReplacementObject.Info, replacement.Info, Business.DataDriven.KnownDataDrivenEntities.ENTITY);
                        if (key == null)
                        {
                            continue;
                        }
                        //Replacements may have null meta info, in that case we have to use the current info
                        if (key == InfoLite.Empty && replacement.Info != null)
                        {
                           key = replacement.Info;
                        }
                        // The first column shows the name of the matched key, not the
                        // replacement's own name, so two options may share a label.
                        ListViewItem item = new ListViewItem(key.name);
                        item.SubItems.Add(replacement.Value);
                        item.SubItems.Add(replacement.Context);
                        item.Tag = replacement;
                        optionsListView.Items.Add(item);
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Warn(e);
                    }
                }

                // Options are checked only when the shared value already has text; an empty or
                // null value leaves every option unchecked, so Chosen starts empty.
                if (!String.IsNullOrEmpty(value.Value))
                {
                    foreach (ListViewItem item in optionsListView.Items)
                    {
                        // Checking items here raises OnItemChecked once per item, so the preview's
                        // Options are rebuilt on each step and end with the full checked list.
                        item.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Set if any also related tagvalues will be changed and update the interface acording to that
        /// </summary>
        public List<String> AlsoEffected
        {
            set
            {
                alsoEffectedList.Items.Clear();
                foreach (String s in value)
                {
                    alsoEffectedList.Items.Add(s); 
                }
                // The checkbox is enabled and ticked only when related tags exist; with none it is
                // forced off, so ApplyChanges then always reports NO.
                if (alsoEffectedList.Items.Count == 0)
                {
                    applyChangesCheckBox.Enabled = false;
                    applyChangesCheckBox.Checked = false;
                }
                else
                {
                    applyChangesCheckBox.Enabled = true;
                    applyChangesCheckBox.Checked = true;
                }
            }
        }

        /// <summary>
        /// Return the list of separators used in the current setup
        /// </summary>
        public List<String> Separators
        {
            get
            {
                return valueText.Separators;
            }
        }
    }
}
