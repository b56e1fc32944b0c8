/*
 * Shows a multi-select string field as a list of check boxes whose choices come from a delimited
 * "elements" attribute. Initialise reads the separator and the elements, adds one item per
 * non-empty element, and then hooks ItemChecked to OnItemCheckChanged. SetValue clears every
 * check, checks the items matching the incoming strings, and finally stores the incoming list as
 * currentValue. Each check change in between rebuilds currentValue from the checked items,
 * validates, and may raise ValueChanged. SetLocations places the list panel below the label.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;


namespace CMS.Ui.DataDriven.Render
{
    public class CheckedStringListViewTypeRenderer : ADefaultRenderer
    {
        private Panel topPanel = null;
        private Panel valuePanel = null;
        private ListView listView = null;

        /// <summary>
        /// Set only while SetValue clears the checks, so those unchecks still rebuild currentValue
        /// and validate but raise no ValueChanged.
        /// </summary>
        private bool initialising = false;

        private static readonly String ELEMENTS = "elements";
        private static readonly String SEPARATOR = "separator";

        /// <summary>
        /// May be more than one character, since splitting advances by separator.Length.
        /// </summary>
        private string separator = ";";

        protected List<string> currentValue = new List<string>();

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Simple class for view items with a value
        /// </summary>
        public class CheckedStringListViewItem : ListViewItem
        {
            /// <summary>
            /// Text and Tag hold the same string, and OnItemCheckChanged reads the Tag back as the
            /// item's value.
            /// </summary>
            public string Value
            {
                get
                {
                    return this.Tag as string;
                }
                set
                {
                    this.Tag = this.Text = value;
                }
            }
            public CheckedStringListViewItem(string value)
            {
                Value = value;
            }
        }

        /// <summary>
        /// Constructor and initialisation stuff for a check box - you can select one or more options
        /// </summary>
        public CheckedStringListViewTypeRenderer()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }


        /// <summary>
        /// Handlers, Initialisation and selection functions
        /// </summary>
        public override event EventHandler ValueChanged;

        public override bool Initialise(Hashtable configAttributes)
        {
            if (!base.Initialise(configAttributes))
            {
                return false;
            }

            // Read before the elements so that a configured separator is the one used to split
            // them.
            if (configAttributes.ContainsKey(SEPARATOR))
            {
                separator = (string)configAttributes[SEPARATOR];
            }

            if (configAttributes.ContainsKey(ELEMENTS))
            {
                string elements = (string)configAttributes[ELEMENTS];

                if (!string.IsNullOrEmpty(elements))
                {

                    if (!string.IsNullOrEmpty(elements))
                    {
                        List<string> values = new List<string>();
                        if (!string.IsNullOrEmpty(elements))
                        {
                            // Trace for "a;b" with ";": endPos is 1, so "a" is added and startPos
                            // becomes 2; the next search returns -1, and the tail "b" is added;
                            // "a;;b" gives "a", "", "b".
                            int startPos = 0;
                            int endPos = elements.IndexOf(separator, startPos);
                            if (endPos == -1)
                            {
                                values.Add(elements);
                            }
                            else
                            {
                                while (endPos != -1)
                                {
                                    values.Add(elements.Substring(startPos, endPos - startPos));
                                    startPos = endPos + separator.Length;
                                    endPos = elements.IndexOf(separator, startPos);
                                }
                                values.Add(elements.Substring(startPos, elements.Length - startPos));
                            }
                        }

                        // Empty pieces are dropped, but duplicates each get their own item, and
                        // SetValue will check all of them.
                        foreach (string elementValue in values)
                        {
                            if (!string.IsNullOrEmpty(elementValue))
                            {
                                this.listView.Items.Add(new CheckedStringListViewItem(elementValue));
                            }
                        }
                    }
                }
            }

            this.listView.ItemChecked += OnItemCheckChanged;

            return true;
        }

        /// <summary>
        /// No flag is stored, so the state is whatever listView.Enabled currently says.
        /// </summary>
        public override bool DisplayOnly
        {
            get
            {
                return !this.listView.Enabled;
            }
            set
            {
                this.listView.Enabled = !value;
            }
        }

        public override void SetValue(object value, bool notifyChanges)
        {
            List<string> values = value as List<string>;
            // A single string is wrapped as a one-item list; null and other types return early,
            // keeping the checks and currentValue as they were.
            if ((values == null) && (value is string))
            {
                List<string> newValues = new List<string>();
                newValues.Add(value as string);
                values = newValues;
            }
            if (values == null)
            {
                return;
            }
            initialising = true;
            // Unset all
            foreach (CheckedStringListViewItem viewItem in this.listView.Items)
            {
                viewItem.Checked = false;
            }
            initialising = false;

            bool notifyingChangesCached = this.notifyingChanges;
            this.notifyingChanges = notifyChanges;

            // Set the explicit items
            foreach (string val in values)
            {
                // Matching is exact and case-sensitive, and every item with an equal value is
                // checked.
                foreach (CheckedStringListViewItem viewItem in this.listView.Items)
                {
                    if (viewItem.Value == val)
                    {
                        viewItem.Checked = true;
                    }
                }
            }
            // The caller's list instance replaces the one the handler rebuilt, so strings with no
            // matching item still appear in Value.
            this.currentValue = values;
            this.notifyingChanges = notifyingChangesCached;
        }

        public override object Value
        {
            get
            {
                return currentValue;
            }
            set
            {
                SetValue(value, true);
            }
        }

        public override object CopyValue
        {
            set
            {
                // Anything that is not a List<string>, even a plain string, becomes an empty list,
                // which unchecks every item.
                Value = (value is List<string>) ? value : new List<string>();
            }
        }

        public override string Label
        {
            get
            {
                return this.ddLabel.Text;
            }
            set
            {
                base.Label = this.ddLabel.Text = value;
            }
        }

        public override object MaxValue
        {
            set
            {
            }
        }

        /// <summary>
        /// Misc 
        /// </summary>
        protected override Control getValueControl()
        {
            return valuePanel;
        }


        private void OnItemCheckChanged(object sender, ItemCheckedEventArgs e)
        {
            // Rebuilt in the list view's CheckedItems order rather than the order the user checked
            // them.
            this.currentValue = new List<string>();
            foreach (ListViewItem item in this.listView.CheckedItems)
            {
                this.currentValue.Add(item.Tag as string);
            }
            // Runs the  validation.
            RunValidation();
            // if setting the value programmatically notifyingChanges will be set to false, i.e. don't send notifications
            if (notifyingChanges && !initialising && ValueChanged != null)
            {
                // notify a change, we can't use a bubbling event because this control is not inside the form panel
                ValueChanged(this, EventArgs.Empty);
            }
        }

        public override void SetLocations(int width)
        {
            base.SetLocations(width);
            Control control = getValueControl();
            // The value panel starts 4 pixels below the label; with the designer label at (3,2)
            // and height 20, it lands at (3,26).
            control.Location = new System.Drawing.Point(this.ddLabel.Location.X, this.ddLabel.Location.Y + this.ddLabel.Height + 4);

            control.Size = new System.Drawing.Size(
                                            width - (control.Location.X + MARGIN_WIDTH_SIZE)
                                            , this.Size.Height - control.Location.Y - HEIGHT_SEPERATION * 3);
            // The top panel is resized to match the label.
            this.topPanel.Size = this.ddLabel.Size;
        }

        private void CustomInitializeComponent()
        {
            this.ddLabel.BringToFront();
            if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
            {
                this.MaximumSize = new System.Drawing.Size(MAX_WIDTH, this.Height);
            }
        }

        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// valuePanel is added before topPanel so the top-docked panel is laid out first and the
        /// fill-docked panel takes the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.topPanel = new System.Windows.Forms.Panel();
            this.ddLabel = new System.Windows.Forms.Label();
            this.valuePanel = new System.Windows.Forms.Panel();
            this.listView = new System.Windows.Forms.ListView();
            this.topPanel.SuspendLayout();
            this.valuePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.ddLabel);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(516, 25);
            this.topPanel.TabIndex = 0;
            // 
            // ddLabel
            // 
            this.ddLabel.Location = new System.Drawing.Point(3, 2);
            this.ddLabel.Name = "ddLabel";
            this.ddLabel.Size = new System.Drawing.Size(100, 20);
            this.ddLabel.TabIndex = 0;
            this.ddLabel.Text = "This is the Label";
            this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valuePanel
            // 
            this.valuePanel.Controls.Add(this.listView);
            this.valuePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.valuePanel.Location = new System.Drawing.Point(0, 25);
            this.valuePanel.Name = "valuePanel";
            this.valuePanel.Size = new System.Drawing.Size(516, 303);
            this.valuePanel.TabIndex = 1;
            // 
            // listView
            // 
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.HideSelection = false;
            this.listView.Location = new System.Drawing.Point(0, 0);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(457, 303);
            this.listView.TabIndex = 3;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.List;
            this.listView.CheckBoxes = true;
            // 
            // CheckStringListViewTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.valuePanel);
            this.Controls.Add(this.topPanel);
            this.Name = "CheckStringListViewTypeRenderer";
            this.Size = new System.Drawing.Size(516, 328);
            this.topPanel.ResumeLayout(false);
            this.valuePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
