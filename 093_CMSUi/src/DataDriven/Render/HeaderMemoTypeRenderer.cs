/*
 * Multiline memo editor whose stored value is a fixed header from the "header" attribute followed
 * by the typed body. SetValue strips that header from incoming text before display, and both
 * SetValue and the TextChanged handler rebuild currentValue as header plus body. An empty body
 * yields an empty value, header included. DisplayOnly swaps the editable box for a read-only
 * textLabel at the same bounds. MaxValue lowers the body's max length by the header length so the
 * combined value fits.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using CMS.Business;
using CMS.Ui.DataDriven.Forms;

namespace CMS.Ui.DataDriven.Render
{
    public class HeaderMemoTypeRenderer : ADefaultRenderer
    {
        private TextBox textBox;
        private TextBox headerTextBox;
        /// <summary>
        /// Created in CustomInitializeComponent and shown instead of textBox in display-only mode.
        /// </summary>
        private ReadOnlyTextBox textLabel = null;
        /// <summary>
        /// Always either empty or header plus body.
        /// </summary>
        protected String currentValue = String.Empty;

        /// <summary>
        /// Keys read from the configuration Hashtable in Initialise.
        /// </summary>
        private static String READ_ONLY_ATTR = "readonly";
        private static String HEADER_ATTR = "header";

        private System.ComponentModel.IContainer components = null;

        public HeaderMemoTypeRenderer()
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

            string readonlyValue = configAttributes[READ_ONLY_ATTR] as string;
            // Any casing of "true" makes the body read-only, and anything else leaves it editable.
            if (!string.IsNullOrEmpty(readonlyValue) &&
                string.Compare(Boolean.TrueString, readonlyValue, true) == 0)
            {
                textBox.ReadOnly = true;
            }

            // The header is known only from here on. A SetValue call made before Initialise sees
            // an empty header, so it strips nothing.
            string header = configAttributes[HEADER_ATTR] as string;
            if (!string.IsNullOrEmpty(header))
            {
                headerTextBox.Text = header;
            }

            // The handler is attached only here, so typing before Initialise does not update
            // currentValue.
            textBox.TextChanged += new EventHandler(this.textBox_TextChanged);

            return true;
        }

        public override bool DisplayOnly
        {
            get
            {
                return this.displayOnly;
            }
            set
            {
                this.displayOnly = value;

                this.textBox.Visible = !value;
                this.textLabel.Visible = value;
            }
        }

        public override void SetValue(Object value, bool notifyChanges)
        {
            // Null and non-string values are ignored.
            if (!(value is String))
            {
                return;
            }

            bool curNotification = this.notifyingChanges;
            this.notifyingChanges = notifyChanges;

            // The header is stripped for display, and currentValue is rebuilt with the header even
            // when the shown text does not change.
            this.textLabel.Text = this.textBox.Text = ParseValue(value as String);
            // Example: with header "REF: ", the value "REF: abc" shows "abc" and stores "REF:
            // abc". The value "xyz" shows "xyz" and stores "REF: xyz".
            this.currentValue = !string.IsNullOrEmpty(this.textBox.Text)
                ? string.Format("{0}{1}", headerTextBox.Text, textBox.Text)
                : string.Empty;

            this.notifyingChanges = curNotification;
        }

        public override object Value
        {
            get
            {
                return this.currentValue;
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
                this.Value = value is String ? value : String.Empty;
            }
        }

        public override object MaxValue
        {
            set
            {
                if (null == value)
                {
                    return;
                }
                try
                {
                    // Example: MaxValue 100 with a 5-character header gives a body limit of 95.
                    // MaxValue 3 gives -2, which TextBox rejects with an exception, so the catch
                    // applies.
                    this.textBox.MaxLength = Convert.ToInt32(value) - headerTextBox.Text.Length;
                }
                catch (Exception)
                {
                    // Unconvertible or rejected limits fall back to 99 characters.
                    this.textBox.MaxLength = 99;
                }
            }
        }

        /// <summary>
        /// Puts the label at the left margin. Header and body start after the label column and both
        /// stretch to the given width minus the margin. textLabel copies the body's final bounds.
        /// </summary>
        public override void SetLocations(int width)
        {
            ddLabel.AutoSize = false;
            ddLabel.Location = new Point(LEFT_RIGHT_MARGIN_WIDTH, HEIGHT_SEPERATION);
            ddLabel.Size = new Size(LabelWidth, ddLabel.Size.Height);

            headerTextBox.Location = new System.Drawing.Point(LabelWidth + ROW_COLUMN_WIDTH, HEIGHT_SEPERATION);
            headerTextBox.Size = new System.Drawing.Size(
                width - (headerTextBox.Location.X + MARGIN_WIDTH_SIZE),
                this.Size.Height - LEFT_RIGHT_MARGIN_WIDTH);

            this.textBox.Location = new System.Drawing.Point(headerTextBox.Location.X, headerTextBox.Height + 2);
            this.textBox.Size = new System.Drawing.Size(
                width - (headerTextBox.Location.X + MARGIN_WIDTH_SIZE),
                this.Size.Height - LEFT_RIGHT_MARGIN_WIDTH);

            // Sharing the body's bounds lets the DisplayOnly swap show textLabel in the same
            // place.
            textLabel.Location = textBox.Location;
            textLabel.Size = textBox.Size;
        }

        protected override Control getValueControl()
        {
            return this.textBox;
        }

        private void textBox_TextChanged(Object sender, EventArgs e)
        {
            // Same rule as SetValue: an empty body drops the header too.
            this.currentValue = !string.IsNullOrEmpty(this.textBox.Text)
                ? string.Format("{0}{1}", headerTextBox.Text, textBox.Text)
                : string.Empty;

            this.RunValidation();

            if (this.notifyingChanges && !this.displayOnly && (null != this.ValueChanged))
            {
                this.ValueChanged(this, e);
            }
        }

        /// <summary>
        /// textLabel copies textBox's geometry and tab order. The header is disabled, read-only and
        /// skipped by Tab, so the user cannot edit the prefix.
        /// </summary>
        private void CustomInitializeComponent()
        {
            textLabel = new ReadOnlyTextBox();
            textLabel.Anchor = this.textBox.Anchor;
            textLabel.Location = this.textBox.Location;
            textLabel.Name = "textLabel";
            textLabel.Size = this.textBox.Size;
            textLabel.TabIndex = this.textBox.TabIndex;
            textLabel.Multiline = true;
            textLabel.ScrollBars = ScrollBars.Vertical;
            textLabel.BackColor = System.Drawing.Color.White;
            this.Controls.Add(textLabel);

            headerTextBox.TabStop = false;
            headerTextBox.Enabled = false;
            headerTextBox.ReadOnly = true;
            headerTextBox.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Removes a leading header from value. Example with header "REF: ": "REF: abc" gives
        /// "abc", "REF: " gives "", and "REF:abc" is returned unchanged because it does not start
        /// with the full header.
        /// </summary>
        private string ParseValue(string value)
        {
            if (string.IsNullOrEmpty(value) ||
                string.IsNullOrEmpty(headerTextBox.Text))
            {
                return value;
            }

            if (value.StartsWith(headerTextBox.Text))
            {
                if (value.Length == headerTextBox.Text.Length)
                {
                    // the whole value is the header
                    return string.Empty;
                }

                // The length argument is exactly what remains after the header, so the rest of the
                // string is kept.
                return value.Substring(headerTextBox.Text.Length, value.Length - headerTextBox.Text.Length);
            }

            return value;
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing && (this.components != null) )
			{
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}

        private void InitializeComponent()
        {
            this.ddLabel = new System.Windows.Forms.Label();
            this.headerTextBox = new System.Windows.Forms.TextBox();
            this.textBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // ddLabel
            // 
            this.ddLabel.AutoSize = true;
            this.ddLabel.Location = new System.Drawing.Point(8, 8);
            this.ddLabel.Name = "label";
            this.ddLabel.Size = new System.Drawing.Size(55, 13);
            this.ddLabel.TabIndex = 0;
            this.ddLabel.Text = "Label is a ";
            this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // headerTextBox
            // 
            this.headerTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.headerTextBox.Location = new System.Drawing.Point(93, 4);
            this.headerTextBox.Multiline = false;
            this.headerTextBox.Name = "headerTextBox";
            this.headerTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.headerTextBox.Size = new System.Drawing.Size(414, 13);
            this.headerTextBox.TabIndex = 1;
            // 
            // textBox
            // 
            this.textBox.AcceptsReturn = true;
            this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox.Location = new System.Drawing.Point(108, 4);
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox.Size = new System.Drawing.Size(414, 120);
            this.textBox.TabIndex = 1;
            // 
            // MemoTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.headerTextBox);
            this.Controls.Add(this.ddLabel);
            this.Name = "MemoTypeRenderer";
            this.Size = new System.Drawing.Size(516, 128);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
