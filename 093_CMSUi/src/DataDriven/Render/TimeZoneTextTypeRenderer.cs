/*
 * Renders a time zone picker: a DevExpress ComboBoxEdit filled with the system time zones, plus a
 * read-only text box shown instead in display-only mode. The value is the selected zone's
 * TimeZoneInfo serialized string, kept in currentValue. The constructor already selects the
 * machine's local zone, and Initialise pushes that selection into Value and into the entity
 * attribute if it is empty. SetValue selects the list entry whose Id matches a deserialized zone,
 * while user selections reach OnSelectedIndexChanged, which reserializes, validates and raises
 * ValueChanged.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS.Config;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Forms;

using DevExpress.XtraEditors;
using CMS.Business.Util;
using CMS.Business.DataDriven;

namespace CMS.Ui.DataDriven.Render
{
    /// <summary>
    /// Renderer class for TimeZoneText type
    /// </summary>
    public class TimeZoneTextTypeRenderer : ADefaultRenderer
    {
        private System.ComponentModel.IContainer components = null;
        protected ComboBoxEdit comboBox;
        protected ReadOnlyTextBox textLabel = null;
        /// <summary>
        /// Kept from Initialise; nothing else in this class reads it.
        /// </summary>
        protected Hashtable configAttributes = null;
        /// <summary>
        /// Holds the serialized form of the selected zone.
        /// </summary>
        protected string currentValue = string.Empty;

        public TimeZoneTextTypeRenderer()
        {
            InitializeComponent();

            CustomInitializeComponent();
        }

        public override event EventHandler ValueChanged;

        /// <summary>
        /// The change handler is attached here, after the constructor has already selected the
        /// local zone, so that initial selection raises no ValueChanged.
        /// </summary>
        public override bool Initialise(Hashtable configAttributes)
        {
            if (!base.Initialise(configAttributes))
                return false;

            this.configAttributes = configAttributes;

            this.comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;

            this.comboBox.Properties.SelectedIndexChanged += new EventHandler(this.OnSelectedIndexChanged);

            if (comboBox.SelectedItem != null && !string.IsNullOrEmpty(comboBox.SelectedItem.ToString()))
            {
                this.Value = (comboBox.SelectedItem as TimeZoneInfo).ToSerializedString();
                if (info != null && attributeModel != null)
                {
                    IDataDrivenAttribute kkAttribute = EntityUtil.GetAttribute(attributeModel.Name, info);

                    // The entity receives the selected zone only when its attribute is null or an
                    // empty string.
                    if (kkAttribute != null && (kkAttribute.Value == null || string.Empty.Equals(kkAttribute.Value)))
                    {
                        kkAttribute.Value = this.Value;
                    }
                }
            }

            return true;
        }

        public override bool DisplayOnly
        {
            get { return base.displayOnly;}
            set
            {
                base.displayOnly = value;
                this.comboBox.Visible = !value;
                this.textLabel.Visible = value;
            }
        }

        /// <summary>
        /// A null, empty or non-string value resets the selection to the local zone; a zone whose
        /// Id is not in the list leaves both selection and currentValue unchanged.
        /// </summary>
        public override void SetValue(object value, bool notifyChanges)
        {
            bool currentNotifying = notifyingChanges;
            notifyingChanges = notifyChanges;

            try
            {
                if (!(value is string) || string.IsNullOrEmpty(value as string))
                {
                    SetLocalTimezone();
                    this.textLabel.Text = this.comboBox.Text;
                    return;
                }

                // Matching is by Id, not object identity, so a deserialized zone selects the
                // system-list entry with the same Id.
                TimeZoneInfo avalue = TimeZoneInfo.FromSerializedString(Convert.ToString(value));
                if (avalue != null)
                {
                    for (int i = 0; i < this.comboBox.Properties.Items.Count; i++)
                    {
                        TimeZoneInfo timeZone = this.comboBox.Properties.Items[i] as TimeZoneInfo;
                        if (timeZone.Id.Equals(avalue.Id))
                        {
                            this.currentValue = avalue.ToSerializedString();
                            // Changing SelectedIndex can fire OnSelectedIndexChanged, which sees
                            // the notify flag installed above.
                            this.comboBox.SelectedIndex = i;
                            break;
                        }
                    }
                    this.textLabel.Text = this.comboBox.Text;
                }
            }
            finally
            {
                notifyingChanges = currentNotifying;
            }
        }

        public override object Value
        {
            get { return this.currentValue; }
            set
            {
                SetValue(value, true);
            }
        }

        public override object CopyValue
        {
            set
            {
                // Any non-string value is turned into an empty string, which SetValue resolves to
                // the local zone.
                this.Value = value is string ? value : string.Empty;
            }
        }

        protected override Control getValueControl()
        {
            return this.comboBox;
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty combo text gives an empty value; otherwise the selected zone is serialized
            // again.
            currentValue = !string.IsNullOrEmpty(comboBox.Text) ? (comboBox.SelectedItem as TimeZoneInfo).ToSerializedString() : string.Empty;

            RunValidation();

            if (notifyingChanges && !DisplayOnly && ValueChanged != null)
            {
                ValueChanged(this, e);
            }
        }

        private void CustomInitializeComponent()
        {
            SetLocalTimezone();

            this.textLabel = new ReadOnlyTextBox();
            this.textLabel.Anchor = this.comboBox.Anchor;
            this.textLabel.Location = this.comboBox.Location;
            this.textLabel.Name = "textLabel";
            this.textLabel.Size = this.comboBox.Size;
            this.textLabel.TabIndex = this.comboBox.TabIndex;
            this.textLabel.Multiline = true;
            this.textLabel.BackColor = Color.White;
            this.Controls.Add(this.textLabel);

            if (CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
            {
                this.MaximumSize = new Size(MAX_WIDTH, this.Height);
            }
        }

        /// <summary>
        /// Fills the list only on the first call, then selects the entry whose Id matches
        /// TimeZoneInfo.Local; if none matches, the selection and currentValue stay as they were.
        /// </summary>
        private void SetLocalTimezone()
        {
            bool populate = this.comboBox.Properties.Items.Count == 0;
            int index = 0;
            foreach (TimeZoneInfo timeZone in TimeZoneInfo.GetSystemTimeZones())
            {
                if (populate)
                    this.comboBox.Properties.Items.Add(timeZone);
                if (timeZone.Id == TimeZoneInfo.Local.Id)
                {
                    this.currentValue = timeZone.ToSerializedString();
                    this.comboBox.SelectedIndex = index;
                }
                index++;
            }
        }

        public override void SetLocations(int width)
        {
            base.SetLocations(width);

            // The overlay follows the combo box's final position and size after the base layout
            // has run.
            this.textLabel.Location = getValueControl().Location;
            this.textLabel.Size = getValueControl().Size;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.ddLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // comboBox
            // 
            this.comboBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBox.Location = new System.Drawing.Point(93, 3);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(180, 21);
            this.comboBox.TabIndex = 0;
            this.comboBox.EditValue = string.Empty;
            this.comboBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.comboBox.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.comboBox.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.comboBox.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            //
            // label
            //	
            this.ddLabel.AutoSize = true;
            this.ddLabel.Location = new System.Drawing.Point(8, 7);
            this.ddLabel.Name = "label";
            this.ddLabel.Size = new System.Drawing.Size(81, 13);
            this.ddLabel.TabIndex = 2;
            this.ddLabel.Text = "Label is a horse";
            this.ddLabel.TextAlign = ContentAlignment.MiddleRight;
            //
            // TimeZoneTextTypeRenderer
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBox);
            this.Controls.Add(this.ddLabel);
            this.Name = "TimeZoneTextTypeRenderer";
            this.Size = new System.Drawing.Size(276, 29);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
