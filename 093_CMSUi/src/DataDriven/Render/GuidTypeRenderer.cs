/*
 * Renders a GUID field as a read-only text box with New and Clear buttons. SetValue accepts a Guid
 * or a parsable string, and anything else becomes Guid.Empty. It stores the result in
 * currentEditValue and shows it in the box. The text-change handler parses the text again,
 * validates, and raises ValueChanged when notifying. New and Clear both call SetValue with
 * notification on: New assigns a fresh GUID and Clear assigns Guid.Empty. DisplayOnly disables the
 * box and both buttons together.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using CMS.Business;

namespace CMS.Ui.DataDriven.Render
{
    public class GuidTypeRenderer : ADefaultRenderer
    {
        /// <summary>
        /// The value that Value returns. Guid.Empty stands for no value.
        /// </summary>
        private System.Guid currentEditValue = System.Guid.Empty;

        protected System.Windows.Forms.Panel labelPanel;

        protected System.Windows.Forms.Panel controlPanel;
        protected System.Windows.Forms.Panel textPanel;
        protected DevExpress.XtraEditors.TextEdit textBox;

        protected System.Windows.Forms.Panel buttonPanel;
        protected System.Windows.Forms.Button newButton;
        protected System.Windows.Forms.Button clearButton;

        private System.ComponentModel.IContainer components = null;

        public GuidTypeRenderer()
        {
            this.InitializeComponent();

            this.CustomInitializeComponent();
        }

        public override event System.EventHandler ValueChanged;

        public override bool Initialise(System.Collections.Hashtable configAttributes)
        {
            if (!base.Initialise(configAttributes))
            {
                return false;
            }

            // The box is read-only, so the user changes the GUID only with the buttons.
            this.textBox.Properties.ReadOnly = true;

            return true;
        }

        public override bool HasUserFocus
        {
            get
            {
                return this.textBox.Focused;
            }
        }

        public override bool DisplayOnly
        {
            get
            {
                return base.DisplayOnly;
            }
            set
            {
                this.displayOnly = value;

                // A chained assignment: display-only mode disables all three controls, and
                // editable mode enables them, including Clear, which starts out disabled.
                this.textBox.Enabled = this.newButton.Enabled = this.clearButton.Enabled = !value;
            }
        }

        public override void SetValue(Object value, bool notifyChanges)
        {
            System.Guid guid = System.Guid.Empty;
            if (value is System.Guid)
            {
                guid = (System.Guid)value;
            }
            else if (value is string)
            {
                // A failed parse leaves guid as Guid.Empty, so "abc" shows as an empty GUID. Types
                // other than Guid and string also end as Guid.Empty.
                System.Guid.TryParse(value as string, out guid);
            }

            bool curNotification = this.notifyingChanges;
            this.notifyingChanges = notifyChanges;

            // EditValue is set while the caller's notification setting is active. Text-change
            // handling that runs from this assignment sees that setting.
            this.textBox.EditValue = (this.currentEditValue = guid);

            this.notifyingChanges = curNotification;
        }

        public override object Value
        {
            get
            {
                return this.currentEditValue;
            }
            set
            {
                this.SetValue(value, true);
            }
        }

        public override object CopyValue
        {
            set
            {
                // Unlike SetValue, a copied string is not parsed here. Any non-Guid copy value,
                // strings included, becomes Guid.Empty.
                this.Value = value is System.Guid ? value : System.Guid.Empty;
            }
        }

        /// <summary>
        /// Layout uses the whole panel with its buttons, while ValueControl exposes only the text
        /// box.
        /// </summary>
        protected override Control getValueControl()
        {
            return this.controlPanel;
        }

        public override Control ValueControl
        {
            get
            {
                return this.textBox;
            }
        }

        private void CustomInitializeComponent()
        {
            this.textBox.TextChanged += new EventHandler(this.OnTextBoxTextChanged);
        }

        protected virtual void OnTextBoxTextChanged(object sender, EventArgs e)
        {
            // TryParse writes straight into currentEditValue. On unparsable text, such as the
            // initial empty string, it becomes Guid.Empty, and validation and notification are
            // skipped.
            if (!System.Guid.TryParse(this.textBox.Text, out this.currentEditValue))
            {
                return;
            }

            this.RunValidation();

            if (this.notifyingChanges && !this.DisplayOnly && (null != this.ValueChanged))
            {
                this.ValueChanged(this, e);
            }
        }

        private void OnNewClicked(object sender, System.EventArgs e)
        {
            this.SetValue(System.Guid.NewGuid(), true);
        }

        private void OnClearClicked(object sender, System.EventArgs e)
        {
            this.SetValue(System.Guid.Empty, true);
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing && (this.components != null) )
			{
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Clear is placed at X = 4 + 50 + 4 = 58, just right of New, inside the 108-wide button
        /// panel docked right. The text panel fills the rest of the control panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.controlPanel = new System.Windows.Forms.Panel();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.textPanel = new System.Windows.Forms.Panel();

            this.ddLabel = new System.Windows.Forms.Label();
            textBox = new DevExpress.XtraEditors.TextEdit();
            newButton = new System.Windows.Forms.Button();
            clearButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ddLabel
            // 
            this.ddLabel.AutoSize = true;
            this.ddLabel.Location = new System.Drawing.Point(8, 8);
            this.ddLabel.Name = "label";
            this.ddLabel.Size = new System.Drawing.Size(81, 13);
            this.ddLabel.TabIndex = 0;
            this.ddLabel.Text = "Label is a horse";
            this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // textPanel
            //
            this.textPanel.Dock = DockStyle.Fill;
            this.textPanel.Controls.Add(this.textBox);
            this.textPanel.Size = new System.Drawing.Size(100, 20);
            // 
            // textBox
            // 
            this.textBox.Location = new System.Drawing.Point(0, 0);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(textPanel.Width - 4, this.textBox.Height);
            this.textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox.TabStop = true;
            this.textBox.EditValue = string.Empty;
            this.textBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.textBox.Properties.ReadOnly = true;
            this.textBox.Properties.LookAndFeel.SkinName = Ui.Forms.LookAndFeel.SkinName;
            this.textBox.Properties.LookAndFeel.UseDefaultLookAndFeel = Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.textBox.Properties.LookAndFeel.UseWindowsXPTheme = Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            this.textBox.BackColor = System.Drawing.Color.White;
            //
            // buttonPanel
            // 
            this.buttonPanel.Dock = DockStyle.Right;
            this.buttonPanel.Size = new System.Drawing.Size(108, 20);
            this.buttonPanel.Controls.Add(this.newButton);
            this.buttonPanel.Controls.Add(this.clearButton);
            // 
            // newButton
            // 
            this.newButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.newButton.Text = "New";
            this.newButton.Location = new System.Drawing.Point(4, 0);
            this.newButton.Size = new System.Drawing.Size(50,20);
            this.newButton.MinimumSize = new System.Drawing.Size(50, 20);
            this.newButton.Click += new System.EventHandler(this.OnNewClicked);
            // 
            // clearButton
            //
            this.clearButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.clearButton.Text = "Clear";
            this.clearButton.Location = new System.Drawing.Point(newButton.Location.X + newButton.Width + 4, 0);
            this.clearButton.Size = new System.Drawing.Size(50, 20);
            this.clearButton.MinimumSize = new System.Drawing.Size(50, 20);
            this.clearButton.Enabled = false;
            this.clearButton.Click += new System.EventHandler(this.OnClearClicked);
            // 
            // controlPanel
            // 
            this.controlPanel.Controls.Add(this.textPanel);
            this.controlPanel.Controls.Add(this.buttonPanel);
            this.controlPanel.Location = new System.Drawing.Point(93, 4);
            this.controlPanel.Size = new System.Drawing.Size(414, 20);
            this.controlPanel.MaximumSize = new System.Drawing.Size(2000, 20);
            // 
            // GuidTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.controlPanel);
            this.Controls.Add(this.ddLabel);
            this.Name = "GuidTypeRenderer";
            this.Size = new System.Drawing.Size(516, 25);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
