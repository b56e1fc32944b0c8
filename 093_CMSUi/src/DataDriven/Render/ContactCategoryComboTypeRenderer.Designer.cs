namespace CMS.Ui.DataDriven.Render
{
    using System;
    using System.Collections;
    using System.Windows.Forms;
    using CMS.Business.Contact;
    using CMS.Business.Util;
    using CMS.Ui.DataDriven.Forms;
    using System.Drawing;

    public class ContactCategoryComboTypeRenderer : ADefaultRenderer
    {
        /// <summary>
        /// Config attribute used to specify the data of the combo
        /// </summary>
        public const string COMBO_ITEMS = "elements";
        public const string DROPDOWN_STYLE = "dropdownstyle";

        private ComboBox comboBox;
        private ReadOnlyTextBox textLabel = null;
        private Hashtable configAttributes = null;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public ContactCategoryComboTypeRenderer()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        #region IPropertyComponent Members
        public override event System.EventHandler ValueChanged;

        /// <summary>
        /// initialising a combo box renderer with a configuration setting. This allows it to be a combo box with items added in the designer.
        /// </summary>
        /// <param name="configAttributes">the set of key/value pairs in the datadriven code around this datafield that contains any specialist flags around its rendering etc.
        /// </param>
        /// <returns>true if the initialisation was successful, false if not</returns>
        public override bool Initialise(Hashtable configAttributes)
        {
            if (!base.Initialise(configAttributes))
            {
                return false;
            }
            this.configAttributes = configAttributes;

            if (this.configAttributes.ContainsKey(DROPDOWN_STYLE) && !String.IsNullOrEmpty(this.configAttributes[DROPDOWN_STYLE] as string))
            {
                comboBox.DropDownStyle = (ComboBoxStyle)Enum.Parse(typeof(ComboBoxStyle), (string)this.configAttributes[DROPDOWN_STYLE]);
            }

            if (this.configAttributes.ContainsKey(COMBO_ITEMS))
            {
                Object o = this.configAttributes[COMBO_ITEMS];
                if (o != null && o is string)
                {
                    string[] items = (o as string).Split(';');
                    comboBox.Items.AddRange(items);
                }
            }

            //add the handler for validation
            if (comboBox.DropDownStyle == ComboBoxStyle.DropDownList)
            {
                this.comboBox.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            }
            else
            {
                this.comboBox.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
                this.comboBox.TextChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            }

            return true;
        }

        public override bool DisplayOnly
        {
            get { return displayOnly; }
            set
            {
                displayOnly = value;
                comboBox.Visible = !value;
                textLabel.Text = comboBox.Text;
                textLabel.Visible = value;
            }
        }

        public override void SetValue(Object value, bool notifyChanges)
        {
            // the values are the ids of the combo box, if it's not an int we can't do anything
            if (!(value is int))
            {
                return;
            }

            int defaultValue = -1;

            try
            {
                defaultValue = (int)value;
            }
            catch (Exception)
            {
                comboBox.Enabled = true;
                return;
            }

            bool valueNotifyingChanges = this.notifyingChanges;
            try
            {
                this.notifyingChanges = notifyChanges;

                foreach (IContactCategoryInfo tg in comboBox.Items)
                {
                    if (tg != null && tg.ID == defaultValue)
                    {
                        comboBox.SelectedItem = tg;
                        comboBox.Enabled = false;
                        return;
                    }
                }

                comboBox.Enabled = true;
            }
            finally
            {
                textLabel.Text = comboBox.Text;
                this.notifyingChanges = valueNotifyingChanges;
            }
        }

        public override Object Value
        {
            get 
            { 
                IContactCategoryInfo selectedCategory = comboBox.SelectedItem as IContactCategoryInfo;
                int retVal = -1;
                if(selectedCategory != null)
                {
                    retVal = selectedCategory.ID;                    
                }

                return retVal;
            }
            set { this.SetValue(value, true); }
        }

        public override Object CopyValue
        {
            set { this.Value = (value is int) ? value : 0; }
        }

        protected override Control getValueControl()
        {
            return comboBox;
        }

        private void OnSelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.RunValidation();

            if (notifyingChanges && !displayOnly && this.ValueChanged != null)
            {
                this.ValueChanged(this, e);
            }
        }

        #endregion

        private void CustomInitializeComponent()
        {
            textLabel = new ReadOnlyTextBox();
            textLabel.Anchor = this.comboBox.Anchor;
            textLabel.Location = this.comboBox.Location;
            textLabel.Name = "textLabel";
            textLabel.Size = this.comboBox.Size;
            textLabel.TabIndex = this.comboBox.TabIndex;
            textLabel.Multiline = true;
            textLabel.BackColor = Color.White;
            this.Controls.Add(textLabel);

            ArrayList tgs = IteratorUtil.GetAllAndRelease(ContactCategoryMgmtSessionSingleton.Session.GetAllContactCategorys());
            foreach (IContactCategoryInfo tg in tgs)
            {
                this.comboBox.Items.Add(tg);
            }

            if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false) == true)
            {
                MaximumSize = new Size(MAX_WIDTH, Height);
            }
        }

        public override void SetLocations(int width)
        {
            base.SetLocations(width);
            textLabel.Location = getValueControl().Location;
            textLabel.Size = getValueControl().Size;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.comboBox = new ComboBox();
            this.ddLabel = new Label();
            this.SuspendLayout();
            // 
            // comboBox
            // 
            this.comboBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox.Location = new Point(93, 3);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new Size(180, 21);
            this.comboBox.TabIndex = 0;
            // 
            // ddLabel
            // 
            this.ddLabel.AutoSize = true;
            this.ddLabel.Location = new Point(8, 7);
            this.ddLabel.Name = "label";
            this.ddLabel.Size = new Size(81, 13);
            this.ddLabel.TabIndex = 2;
            this.ddLabel.Text = "Label is a horse";
            this.ddLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // ContactCategoryComboTypeRenderer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.comboBox);
            this.Controls.Add(this.ddLabel);
            this.Name = "ComboTypeRenderer";
            this.Size = new Size(276, 29);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }    
}
