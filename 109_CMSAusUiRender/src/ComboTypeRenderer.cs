using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS.Ui.DataDriven.Render;
using CMS.Aus.Library;
using CMS.Ui.DataDriven.Forms;

namespace CMS.Aus.Ui.Render
{
    /// <summary>
    /// A Combo type renderer that takes a list of semicolon delimited items
    /// </summary>
    public class ComboTypeRenderer : ADefaultRenderer
    {
        /// <summary>
        /// The key for the combo items in the configuration of this renderer
        /// </summary>
        public const string COMBO_ITEMS = "elements";
        /// <summary>
        /// The key for the drop down style
        /// </summary>
        public const string DROPDOWN_STYLE = "dropdownstyle";

        private System.Windows.Forms.ComboBox comboBox;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Event notification that the value has changed in the underlying combo
        /// </summary>
        public override event EventHandler ValueChanged;
        /// <summary>
        /// The configuration of this renderer
        /// </summary>
        private Hashtable configAttributes;

        /// <summary>
        /// Builds the designer controls first, so the read-only text box can copy the combo's
        /// anchor, location, size and tab index.
        /// </summary>
        public ComboTypeRenderer() 
        {
            InitializeComponent();

            CustomInitializeComponent();
        }

        private ReadOnlyTextBox textLabel;
        /// <summary>
        /// This is a custom initialize required as the FormEditor appears to be hard baked with TextBoxes?
        /// 
        /// When collecting the data to send to the server, the FormEditor code checks if the control is a textbox and uses its value
        /// Reusing the textbox allows us to collect the text.
        /// </summary>
        private void CustomInitializeComponent()
        {
            textLabel = new ReadOnlyTextBox();
            textLabel.Anchor = comboBox.Anchor;
            textLabel.Location = comboBox.Location;
            textLabel.Name = "textLabel";
            textLabel.Size = comboBox.Size;
            textLabel.TabIndex = comboBox.TabIndex;
            textLabel.Multiline = true;
            textLabel.BackColor = System.Drawing.Color.White;

            this.Controls.Add(textLabel);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing ) 
        {
			if( disposing && (components != null) ) 
			{
				components.Dispose();
			}
			base.Dispose( disposing );
        }

        /// <summary>
        /// Gets the active value control of this renderer
        /// </summary>
        /// <returns>The active value control</returns>
        protected override Control getValueControl()
        {
            return this.comboBox;
        }

        /// <summary>
        /// Initialise this renderer with a list of parameters
        /// </summary>
        /// <param name="configAttributes">The list of parameters (a Hashtable)</param>
        /// <returns>true</returns>
        public override bool Initialise(Hashtable configAttributes)
        {
            this.configAttributes = configAttributes;
            if (!String.IsNullOrEmpty(this.configAttributes[DROPDOWN_STYLE] as string))
            {
                // Enum.Parse is case-sensitive here and throws on a name that is not a
                // ComboBoxStyle member, so a bad style value fails Initialise.
                comboBox.DropDownStyle = (ComboBoxStyle)Enum.Parse(typeof(ComboBoxStyle), (string)this.configAttributes[DROPDOWN_STYLE]);
            }
            var value = this.configAttributes[COMBO_ITEMS];
            if (value != null && value is string)
            {
                // Empty entries are kept, so "a;;b" or a trailing ';' adds blank items to the
                // list.
                string[] items = (value as string).Split(new char[] { ';' });
                // Items are appended, not replaced, so calling Initialise twice duplicates the
                // list.
                this.comboBox.Items.AddRange(items);
            }
            // The handler is attached after the items are filled, so loading them raises no
            // ValueChanged.
            comboBox.SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);

            return true;
        }

        private void InitializeComponent()
        {
            this.comboBox = new System.Windows.Forms.ComboBox();
            this.comboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox.Location = new System.Drawing.Point(93, 3);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(180, 21);
            this.comboBox.TabIndex = 0;
            this.ddLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label
            // 
            this.ddLabel.AutoSize = true;
            this.ddLabel.Location = new System.Drawing.Point(8, 7);
            this.ddLabel.Name = "label";
            this.ddLabel.Size = new System.Drawing.Size(81, 13);
            this.ddLabel.TabIndex = 2;
            this.ddLabel.Text = "Label is a horse";
            this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ComboTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBox);
            this.Controls.Add(this.ddLabel);
            this.Name = "ComboTypeRenderer";
            this.Size = new System.Drawing.Size(276, 29);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Internal event handler for changes in the combo
        /// </summary>
        /// <param name="sender">The object that raised the notificaiton</param>
        /// <param name="e">The arguments</param>
        void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection changes made while in display-only mode are not reported to listeners.
            if (!DisplayOnly)
            {
                if (ValueChanged != null)
                {
                    ValueChanged(this, e);
                }
            }
        }
        /// <summary>
        /// If true, this control is only for display, cannot be updated
        /// </summary>
        public override bool DisplayOnly { get => displayOnly; set 
            {
                // The setter swaps which control is visible; the combo and the read-only text box
                // occupy the same place.
                displayOnly = value;
                comboBox.Visible = !value;
                textLabel.Visible = value;
            } }
        /// <summary>
        /// The active value for this renderer
        /// </summary>
        public override object Value
        {
            get
            {
                // Returns the combo's text, not the selected item, so the value is whatever the
                // combo shows.
                return comboBox.Text;
            }
            set
            {
                if (value != null && value is string)
                {
                    // Both controls get the same text so the display-only view matches. With the
                    // DropDownList style, text that is not one of the items does not become the
                    // selection.
                    textLabel.Text = comboBox.Text = value as string;
                }
            }
        }
        /// <summary>
        /// Change the display of the Value of this renderer, WITHOUT triggering a value changed notification
        /// </summary>
        public override object CopyValue
        {
            set { throw new NotImplementedException(); }
            
        }
        /// <summary>
        /// Change the display of the Value of this renderer, with the option to trigger a value changed notification
        /// </summary>
        /// <param name="value">The new display value</param>
        /// <param name="notifyChanges">If true, trigger notificaitons</param>
        public override void SetValue(object value, bool notifyChanges)
        {
            throw new NotImplementedException();
        }
    }
}
