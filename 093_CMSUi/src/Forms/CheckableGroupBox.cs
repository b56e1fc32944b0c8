/*
 * A user control that lays a check box over the top edge of a group box; checking it enables the
 * group box and every nested control, and unchecking disables them. Controls is redirected to the
 * group box, so children added through it sit inside the frame. Text reads and writes the check
 * box caption. The class itself reaches its own children through base.Controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CMS.Ui.Forms.Properties;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// Represents a group box whose caption is a check box that enables or disables its contents.
    /// </summary>
    public class CheckableGroupBox : UserControl
    {
        #region Events

        /// <summary>
        /// Occurs when the <see cref="Checked"/> value is changed.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler CheckedChanged;
        #endregion

        #region Properties

        public override string Text
        {
            get => checkBox.Text;
            set => checkBox.Text = value;
        }

        /// <summary>
        /// Children added through this property go into the group box. Code inside the class uses
        /// base.Controls to reach the control's own collection.
        /// </summary>
        public Control.ControlCollection Controls => groupBox.Controls;

        public bool Checked
        {
            get => checkBox.Checked;
            set
            {
                checkBox.Checked = value;
                // CheckBox.CheckedChanged fires only when the value changes, so the enabled state
                // is applied here directly as well.
                SetEnabled(groupBox, value);
            }
        }
        #endregion

        #region Private Members
        private CheckBox checkBox = null;
        private GroupBox groupBox = null;
        private GroupBox innerGroup;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CheckableGroupBox"/> class.
        /// </summary>
        public CheckableGroupBox()
        {
            InitializeComponent();

            // This runs after InitializeComponent, so the group box takes the 283x44 size set
            // there.
            CustomInitializeComponent();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The check box is added after the group box and brought to the front, so it is drawn over
        /// the frame's top edge, 8 pixels from the left.
        /// </summary>
        private void CustomInitializeComponent()
        {
            groupBox = new GroupBox();
            groupBox.Size = this.Size;
            groupBox.Location = new Point(0, 0);
            groupBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupBox.Text = string.Empty;
            base.Controls.Add(groupBox);

            checkBox = new CheckBox();
            checkBox.AutoSize = true;
            checkBox.Location = new Point(8, 0);
            checkBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            checkBox.CheckedChanged += OnCheckedChanged;
            base.Controls.Add(checkBox);
            checkBox.BringToFront();

        }

        private void OnCheckedChanged(object sender, EventArgs e)
        {
            // Subscribers are notified before the contents' enabled state changes.
            CheckedChanged?.Invoke(this, EventArgs.Empty);

            SetEnabled(groupBox, Checked);
        }

        /// <summary>
        /// Recurses through every descendant, not just the direct children.
        /// </summary>
        private void SetEnabled(Control c, bool enabled)
        {
            c.Enabled = enabled;
            foreach (Control child in c.Controls)
            {
                SetEnabled(child, enabled);
            }
        }
        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.innerGroup = new GroupBox();
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CheckableGroupBox";
            this.Size = new Size(283, 44);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
