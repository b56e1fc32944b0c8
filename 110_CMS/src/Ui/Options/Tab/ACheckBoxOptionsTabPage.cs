/*
 * Abstract options page that builds its controls in code rather than in the designer. Each
 * Register* helper creates a control, preloads it from CMSConfigurationSettings by key, places it
 * at _yLoc in scrollPanel, moves _yLoc down, and usually takes the next tab index, so the call
 * order sets both layout and tab order. Check boxes, radio buttons, text boxes and combo boxes are
 * tracked. SaveOptions writes each tracked control back under the key held in its Tag, saves the
 * settings, and then runs the registered save actions when the page is dirty. Labels and buttons
 * are shown but never saved.
 */
namespace CMS.Ui.Options.Tab
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using CMS.Config;

    public abstract class ACheckBoxOptionsTabPage : AOptionTab
    {
        /// <summary>
        /// Default left offset in pixels for registered controls.
        /// </summary>
        public const int DEFAULT_X = 41;
        /// <summary>
        /// The indent of the tabs' check boxes (as DEFAULT_X).
        /// </summary>
        protected const int IOUnitSpace = DEFAULT_X;
        /// <summary>
        /// Static and mutable, so a change applies to every page; it is the gap added below combo
        /// boxes, buttons and text boxes.
        /// </summary>
        protected static int VERTICAL_SPACE = 6;

        public ACheckBoxOptionsTabPage() : base()
        {
            // This must run before any Register* call, because it creates scrollPanel.
            InitializeComponent();
        }


        #region Properties

        /// <summary>
        /// Only controls placed in these lists are written back by SaveOptions.
        /// </summary>
        private List<CheckBox> _checkBoxes = new List<CheckBox>();
        private List<RadioButton> _radioButtons = new List<RadioButton>();
        private List<TextBox> _textBoxes = new List<TextBox>();
        private List<ComboBox> _comboBoxes = new List<ComboBox>();

        /// <summary>
        /// Y coordinate for the next registered control; every Register* call advances it.
        /// </summary>
        protected int _yLoc = 20;
        /// <summary>
        /// Next tab index to hand out; labels, check boxes, radio buttons and buttons take one,
        /// while combo and text controls do not.
        /// </summary>
        protected int _tabIndex = 3;
        /// <summary>
        /// Keyed by the registered object itself, so each object can carry at most one action.
        /// </summary>
        private Dictionary<Object, Action<Object>> _saveActions = new Dictionary<Object, Action<Object>>();

        #endregion


        #region Methods

        /// <summary>
        /// Actions run only from SaveOptions and only when the page is dirty; each receives the
        /// object it was registered with, which is handed back. Registering the same object twice
        /// throws ArgumentException.
        /// </summary>
        protected T RegisterSaveAction<T>(T obj, Action<Object> action)
        {
            _saveActions.Add(obj, action);
            return obj;
        }

        /// <summary>
        /// Builds one group box. Each outer key is a setting name, and each inner entry maps an
        /// option's text to the default used when that setting is absent.
        /// </summary>
        protected List<RadioButton> RegisterRadioButtons(string title, Dictionary<string, Dictionary<string, bool>> values, int x = DEFAULT_X)
        {
            var groupBox = new GroupBox();
            groupBox.Text = title;
            groupBox.AutoSize = true;
            List<RadioButton> controls = new List<RadioButton>();
            scrollPanel.Controls.Add(groupBox);
            // Y coordinate inside the group box, separate from _yLoc. Each radio button moves it
            // down by its own height.
            int groupBoxY = 20;
            foreach (string key in values.Keys)
            {
                foreach (string option in values[key].Keys)
                {
                    RadioButton cb = new RadioButton();
                    cb.Text = option;
                    // Every option under the same outer key reads the same setting, differing only
                    // in the default supplied.
                    cb.Checked = CMSConfigurationSettings.GetConfigBoolean(key, values[key][option]);
                    // Options under one key share that key as their Tag, so in SaveOptions they
                    // write to the same setting in turn and the last one's state is what remains.
                    cb.Tag = key;
                    cb.AutoSize = true;
                    cb.RightToLeft = RightToLeft.No;
                    cb.Location = new System.Drawing.Point(20, groupBoxY);
                    cb.TabIndex = _tabIndex++;
                    cb.UseVisualStyleBackColor = true;
                    groupBoxY += cb.Height;

                    controls.Add(cb);
                    groupBox.Controls.Add(cb);

                }
            }
            groupBox.Location = new System.Drawing.Point(x, _yLoc);
            // The page advances by the group box's height plus a 20 px gap.
            _yLoc += groupBox.Height + 20;
            _radioButtons.AddRange(controls);
            return controls;
        }

        protected CheckBox RegisterCheckBox(string key, string checkBoxText, bool defaultValue = false, int x = DEFAULT_X)
        {
            var checkBox = new CheckBox();
            checkBox.Checked = CMSConfigurationSettings.GetConfigBoolean(key, defaultValue);
            checkBox.Tag = key;
            checkBox.Text = checkBoxText;
            checkBox.AutoSize = true;
            checkBox.Location = new System.Drawing.Point(x, _yLoc);
            checkBox.RightToLeft = RightToLeft.No;
            checkBox.TabIndex = _tabIndex++;
            checkBox.UseVisualStyleBackColor = true;
            _yLoc += checkBox.Height;
            scrollPanel.Controls.Add(checkBox);
            // A blank or whitespace key still shows the check box, but it is not saved.
            if (!string.IsNullOrWhiteSpace(key))
            {
                _checkBoxes.Add(checkBox);
            }
            return checkBox;
        }

        protected System.Windows.Forms.Label RegisterLabel(string labelText, bool bold)
        {
            var label = new System.Windows.Forms.Label();
            if (bold)
            {
                // The bold font reuses the label's own font name and size.
                label.Font = new System.Drawing.Font(label.Font.Name, label.Font.Size, System.Drawing.FontStyle.Bold);
            }
            label.Text = labelText;
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(DEFAULT_X, _yLoc);
            label.RightToLeft = RightToLeft.No;
            label.TabIndex = _tabIndex++;
            // Labels advance by a fixed 23 px rather than by their measured height, and always sit
            // at DEFAULT_X.
            _yLoc += 23;
            scrollPanel.Controls.Add(label);
            return label;
        }

        protected ComboBox RegisterComboBox(string key, string text, List<String> elements, String defaultValue)
        {
            var comboboxControl = new Forms.OptionsComboBoxControl();
            comboboxControl.Label.Text = text;
            int selectedIndx = -1;
            string value = CMSConfigurationSettings.GetConfigString(key, defaultValue);
            foreach (var option in elements)
            {
                comboboxControl.ComboBox.Items.Add(option);
                // Matching is case-insensitive. For example, a stored "yes" selects an element
                // "Yes". With no match, nothing is selected.
                if (string.Compare(option, value, true) == 0)
                {
                    selectedIndx = comboboxControl.ComboBox.Items.IndexOf(option);
                }
            }
            comboboxControl.ComboBox.Tag = key;
            if (selectedIndx != -1)
            {
                comboboxControl.ComboBox.SelectedIndex = selectedIndx;
            }
            comboboxControl.Location = new System.Drawing.Point(DEFAULT_X, _yLoc);
            _yLoc += comboboxControl.Height + VERTICAL_SPACE;
            scrollPanel.Controls.Add(comboboxControl);
            // Tracked whatever the key. With nothing selected, Convert.ToString of a null item
            // gives an empty string, so an empty value is saved.
            _comboBoxes.Add(comboboxControl.ComboBox);
            return comboboxControl.ComboBox;
        }

        protected Button RegisterButton(string key, string buttonText, EventHandler onClickHandler, int x = DEFAULT_X)
        {
            var button = new Button();
            button.Tag = key;
            button.Text = buttonText;
            button.AutoSize = true;
            button.Location = new System.Drawing.Point(x, _yLoc);
            button.RightToLeft = RightToLeft.No;
            button.TabIndex = _tabIndex++;
            button.UseVisualStyleBackColor = true;
            // With GrowOnly sizing, the button starts 240 px wide and only widens when its text
            // needs more room.
            button.Width = 240;
            button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            button.AutoSizeMode = AutoSizeMode.GrowOnly;
            if (onClickHandler != null)
            {
                button.Click += onClickHandler;
            }
            _yLoc += button.Height + VERTICAL_SPACE;
            scrollPanel.Controls.Add(button);
            return button;
        }

        protected TextBox RegisterTextBox(string key, string text, string defaultValue, int x = DEFAULT_X)
        {
            var textControl = new Forms.OptionsTextControl();
            textControl.Label.Text = text;
            textControl.TextBox.Text = CMSConfigurationSettings.GetConfigString(key, defaultValue);
            textControl.TextBox.Tag = key;
            // Anchored left and right, so the text control stretches when the page is resized.
            textControl.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)) | AnchorStyles.Right));
            textControl.Location = new System.Drawing.Point(x, _yLoc);
            _yLoc += textControl.Height + VERTICAL_SPACE;
            scrollPanel.Controls.Add(textControl);
            // As with check boxes, a blank key leaves the text box on screen but out of
            // SaveOptions.
            if (!string.IsNullOrWhiteSpace(key))
            {
                _textBoxes.Add(textControl.TextBox);
            }
            return textControl.TextBox;
        }

        /// <summary>
        /// Settings are written and saved on every call, whether or not the page is dirty; only the
        /// save actions depend on the dirty flag.
        /// </summary>
        public override bool SaveOptions()
        {
            foreach (var checkBox in _checkBoxes)
            {
                // Booleans are stored as the text of true.ToString() or false.ToString().
                CMSConfigurationSettings.AppSettings[checkBox.Tag as string] = checkBox.Checked ? true.ToString() : false.ToString();
            }
            foreach (var control in _radioButtons)
            {
                CMSConfigurationSettings.AppSettings[control.Tag as string] = control.Checked ? true.ToString() : false.ToString();
            }
            foreach (var textBox in _textBoxes)
            {
                CMSConfigurationSettings.AppSettings[textBox.Tag as string] = textBox.Text.Trim();
            }
            foreach (var box in _comboBoxes)
            {
                // Both text box text and the selected combo item are trimmed before storing.
                CMSConfigurationSettings.AppSettings[box.Tag as string] = Convert.ToString(box.SelectedItem).Trim();
            }
            // Saved before the save actions run, so the actions see the settings already stored.
            CMSConfigurationSettings.AppSettings.SaveDirty();

            // The dirty flag is inherited from the base class. Actions registered with null are
            // skipped.
            if (dirty)
            {
                foreach (var az in _saveActions)
                {
                    if (az.Value != null)
                    {
                        az.Value(az.Key);
                    }
                }
            }
            // Reports success in every case.
            return true;
        }

        #endregion


        #region Form Designer Generated Code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The group box fills the page and holds scrollPanel, which fills the group box and
        /// scrolls, so controls placed beyond its visible height are reached by scrolling.
        /// </summary>
        private void InitializeComponent()
        {
            this.generalGroupBox = new System.Windows.Forms.GroupBox();
            this.scrollPanel = new System.Windows.Forms.Panel();
            this.generalGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // scrollPanel
            // 
            this.scrollPanel.AutoScroll = true;
            this.scrollPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // generalGroupBox
            // 
            this.generalGroupBox.Dock = DockStyle.Fill;
            this.generalGroupBox.Location = new System.Drawing.Point(0, 0);
            this.generalGroupBox.Name = "generalGroupBox";
            this.generalGroupBox.Size = new System.Drawing.Size(535, 370);
            this.generalGroupBox.TabIndex = 0;
            this.generalGroupBox.TabStop = false;
            this.generalGroupBox.Controls.Add(this.scrollPanel);
            this.generalGroupBox.Text = "General Options";
            this.Controls.Add(this.generalGroupBox);
            this.Name = "GeneralOptionsTabPage";
            this.Size = new System.Drawing.Size(535, 370);
            this.generalGroupBox.ResumeLayout(false);
            this.generalGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
        protected System.Windows.Forms.GroupBox generalGroupBox;
        protected System.Windows.Forms.Panel scrollPanel;

        #endregion FormDesigner

        #region Abstract Methods
        /// <summary>
        /// Re-declared abstract, so each concrete page must provide its own initialisation and tab
        /// metadata.
        /// </summary>
        public abstract override bool Initialise();
        public abstract override string GetTabName();
        public abstract override string GetTabTooltip();
        public abstract override string GetTabDescription();
        public abstract override OptionsTabType GetOptionsTabType();
        #endregion
    }
}
