/*
 * Dialog for editing a colour held as a string. The constructor sets Value, which turns a '#' HTML
 * code or a colour name into a colour through ToColor and shows the Clear button. The getter and
 * the editor's display text both print '#' plus the ARGB value in hex. Clear closes the dialog
 * with DialogResult.Abort, which is distinct from Save's OK and Cancel's Cancel.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DrawingColor = System.Drawing.Color;

namespace CMS.Ui.Forms.DataDriven.Forms
{
    public partial class ColorPickerForm : Form
    {
        private Panel bottomPanel;
        private System.Windows.Forms.Button acceptButton;
        private Button cancelButton;
        private Panel fillPanel;
        private DevExpress.XtraEditors.ColorPickEdit colorPickEdit1;
        private Button revertButton;

        public string Value
        {
            get
            {
                // This is the hex of the signed ARGB int with no padding. Opaque red (0xFFFF0000)
                // gives "#FFFF0000", but a zero-alpha colour loses its leading zeros, so
                // Color.Empty gives "#0".
                return $"#{colorPickEdit1.Color.ToArgb():X}";
            }
            set
            {
                if (value == null)
                {
                    colorPickEdit1.Text = String.Empty;
                }
                else
                {
                    colorPickEdit1.Color = ToColor(value);
                    revertButton.Visible = true;
                }
            }
        }

        protected DrawingColor ToColor(string color)
        {
            try
            {
                return color.StartsWith("#") ? System.Drawing.ColorTranslator.FromHtml(color) : System.Drawing.Color.FromName(color);
            }
            catch (Exception)
            {
                // Any parse failure falls back to the system control colour instead of throwing.
                return System.Drawing.SystemColors.Control;
            }
        }

        public ColorPickerForm(string color)
        {
            // The controls must exist before Value is set, because the setter writes to them.
            InitializeComponent();
            this.Text = "Colour Picker";
            Value = color;
        }

        private void ColorPickEdit1_Properties_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            DevExpress.XtraEditors.ColorPickEdit edit = sender as DevExpress.XtraEditors.ColorPickEdit;
            e.DisplayText = $"#{edit.Color.ToArgb():X}";
        }

        private void RevertButton_Click(object sender, EventArgs e)
        {
            var confirmResult = MessageBox.Show("Do you want to revert to no background colour?", "Revert", MessageBoxButtons.YesNo);
            if (confirmResult == DialogResult.Yes) {
                Value = null;
                this.DialogResult = DialogResult.Abort;
                this.Close();
            }
        }
    }
}
