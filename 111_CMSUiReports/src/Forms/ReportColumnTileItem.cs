/*
 * Edits a report column in a panel of captioned controls, and offers that editor both as a tile of
 * the report builder and inside an OK/Cancel dialog. The editor keeps one column object: setting
 * Column copies its fields into the controls. Reading Column copies the controls back into that
 * same object and returns it. The tile passes its data source on as the attribute list and returns
 * the column for both Data and Value.
 */
using CMS.Business.DataDriven;
using CMS.Business.Reports;
using CMS.Ui.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CMS.Ui.Reports.Forms
{
    /// <summary>
    /// Edits one report column: the attribute it shows (or, with none, its formula), its title,
    /// format, sort, width and flags. The column dialog and the report builder's column tiles hold
    /// one.
    /// </summary>
    public class ReportColumnControl : UserControl
    {
        /// <summary>
        /// Left editable, so a typed attribute name is kept even when it is not in the list.
        /// </summary>
        private readonly ComboBox attributeComboBox = new ComboBox { Width = 220 };
        private readonly TextBox titleTextBox = new TextBox { Width = 160 };
        private readonly TextBox formulaTextBox = new TextBox { Width = 220 };
        private readonly ComboBox formatComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox orderComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 60 };
        /// <summary>
        /// Minimum stays at the control's default of zero, so widths run from 0 to 2000.
        /// </summary>
        private readonly NumericUpDown widthUpDown = new NumericUpDown { Maximum = 2000, Width = 60 };
        private readonly CheckBox totalledCheckBox = new CheckBox { Text = "Total", AutoSize = true };
        private readonly CheckBox requiredCheckBox = new CheckBox { Text = "Required", AutoSize = true };
        private readonly CheckBox hiddenCheckBox = new CheckBox { Text = "Hidden", AutoSize = true };
        /// <summary>
        /// Starts as a fresh column, which the constructor shows; the getter writes into this
        /// instance rather than a new one.
        /// </summary>
        private IReportColumn column = new ReportColumn();

        /// <summary>
        /// The attributes a column may show, keyed by their URI.
        /// </summary>
        public Dictionary<string, IDataDrivenAttributeModel> AttributeModels
        {
            set
            {
                // The current text is saved and put back, so replacing the list does not lose the
                // chosen attribute.
                string selected = attributeComboBox.Text;
                attributeComboBox.Items.Clear();
                if (value != null)
                {
                    attributeComboBox.Items.AddRange(value.Keys.OrderBy(key => key).ToArray<object>());
                }
                attributeComboBox.Text = selected;
            }
        }

        /// <summary>
        /// The column shown; reading it writes the fields back into it.
        /// </summary>
        public IReportColumn Column
        {
            get
            {
                column.Attribute = attributeComboBox.Text;
                column.Title = titleTextBox.Text;
                column.Formula = formulaTextBox.Text;
                column.Format = (ColumnFormat)formatComboBox.SelectedItem;
                column.Width = (int)widthUpDown.Value;
                // Sort index 0 is none, 1 Asc and 2 Desc: Desc gives IsOrderByColumn true and
                // IsOrderByAscending false.
                column.IsOrderByColumn = orderComboBox.SelectedIndex > 0;
                column.IsOrderByAscending = orderComboBox.SelectedIndex == 1;
                column.IsTotalled = totalledCheckBox.Checked;
                column.IsRequired = requiredCheckBox.Checked;
                column.IsHidden = hiddenCheckBox.Checked;
                return column;
            }
            set
            {
                // A null column is replaced by a new one, so the getter always has an object to
                // fill.
                column = value ?? new ReportColumn();
                attributeComboBox.Text = column.Attribute;
                titleTextBox.Text = column.Title;
                formulaTextBox.Text = column.Formula;
                formatComboBox.SelectedItem = column.Format;
                // Clamped because the control rejects a value outside its range: a stored width of
                // 2500 shows as 2000, and a negative one as 0.
                widthUpDown.Value = Math.Max(widthUpDown.Minimum, Math.Min(widthUpDown.Maximum, column.Width));
                // The inverse of the getter's mapping: an ascending sort column selects 1, a
                // descending one 2, and no sort 0.
                orderComboBox.SelectedIndex = column.IsOrderByColumn ? (column.IsOrderByAscending ? 1 : 2) : 0;
                totalledCheckBox.Checked = column.IsTotalled;
                requiredCheckBox.Checked = column.IsRequired;
                hiddenCheckBox.Checked = column.IsHidden;
            }
        }

        public ReportColumnControl()
        {
            // The format items are the enum values themselves, so SelectedItem maps straight to
            // and from ColumnFormat; both lists are filled before Column is first set.
            formatComboBox.Items.AddRange(Enum.GetValues(typeof(ColumnFormat)).Cast<object>().ToArray());
            orderComboBox.Items.AddRange(new object[] { string.Empty, "Asc", "Desc" });

            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            AddField(panel, "Attribute", attributeComboBox);
            AddField(panel, "Title", titleTextBox);
            AddField(panel, "Formula", formulaTextBox);
            AddField(panel, "Format", formatComboBox);
            AddField(panel, "Sort", orderComboBox);
            AddField(panel, "Width", widthUpDown);
            panel.Controls.AddRange(new Control[] { totalledCheckBox, requiredCheckBox, hiddenCheckBox });
            Controls.Add(panel);
            Column = column;
        }

        private static void AddField(FlowLayoutPanel panel, string caption, Control control)
        {
            panel.Controls.Add(new Label { Text = caption, AutoSize = true, Margin = new Padding(3, 6, 0, 0) });
            panel.Controls.Add(control);
        }
    }

    /// <summary>
    /// A column row of the report builder: its data source is the attributes the chosen models
    /// share, its value the column.
    /// </summary>
    public class ReportColumnTileItem : TileItem
    {
        private readonly ReportColumnControl control = new ReportColumnControl();

        public override object DataSource
        {
            // Anything but such a dictionary clears the attribute list.
            set { control.AttributeModels = value as Dictionary<string, IDataDrivenAttributeModel>; }
        }

        public ReportColumnTileItem()
        {
            Height = 64;
            control.Dock = DockStyle.Fill;
            ControlPanel.Controls.Add(control);
        }

        /// <summary>
        /// Data and Value are the same column, read and written through the editor.
        /// </summary>
        public override object Data
        {
            get { return control.Column; }
            set { control.Column = value as IReportColumn; }
        }

        public override object Value
        {
            get { return control.Column; }
            set { control.Column = value as IReportColumn; }
        }
    }

    /// <summary>
    /// The dialog that adds or edits a column of the report's column list.
    /// </summary>
    public class ReportColumnForm : CMSForm
    {
        private readonly ReportColumnControl control = new ReportColumnControl();

        public Dictionary<string, IDataDrivenAttributeModel> AttributeModels
        {
            set { control.AttributeModels = value; }
        }

        public IReportColumn Column
        {
            get { return control.Column; }
            set { control.Column = value; }
        }

        public ReportColumnForm()
        {
            Text = "Column";
            Width = 560;
            Height = 200;
            // Each button's DialogResult closes the dialog with that result; AcceptButton and
            // CancelButton bind the buttons to Enter and Escape.
            Button okButton = new Button { Text = "OK", Dock = DockStyle.Right, DialogResult = DialogResult.OK };
            Button cancelButton = new Button { Text = "Cancel", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            Panel buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttonPanel.Controls.Add(okButton);
            buttonPanel.Controls.Add(cancelButton);
            // The editor is added before the button panel, so the panel is docked first and the
            // editor fills what is left.
            control.Dock = DockStyle.Fill;
            Controls.Add(control);
            Controls.Add(buttonPanel);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }
    }
}
