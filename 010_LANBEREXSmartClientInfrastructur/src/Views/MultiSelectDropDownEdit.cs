using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LANBEREX.SmartClient.Infrastructure.Library.Views
{
    /// <summary>
    /// A drop-down of a list's rows to tick several of; its value and text are the ticked rows'
    /// display values joined by ", " (e.g. "Ann Lee, Bob Ray"), and each change is announced by ValueChanged.
    /// </summary>
    public class MultiSelectDropDownEdit : CheckedComboBoxEdit
    {
        private readonly ToolTip toolTip = new ToolTip();
        private string toolTipText;
        private bool settingValue;

        public MultiSelectDropDownEdit()
        {
            EditValueChanged += (s, e) =>
            {
                if (!settingValue)
                {
                    OnValueChanged(Convert.ToString(EditValue));
                }
            };
        }

        /// <summary>The changed value of a MultiSelectDropDownEdit: the ticked rows' display values.</summary>
        public class ValueChangedEventArgs : EventArgs
        {
            public ValueChangedEventArgs(string value)
            {
                Value = value;
            }

            public string Value { get; private set; }
        }

        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        /// <summary>The row member whose values are shown and ticked.</summary>
        public string DisplayMember
        {
            get { return Properties.DisplayMember; }
            set { Properties.DisplayMember = value; Properties.ValueMember = value; }
        }

        /// <summary>The row members listed in the drop-down (the display member when none).</summary>
        public List<string> GridColumnsToDisplay { get; set; }

        public string ToolTip
        {
            get { return toolTipText; }
            set { toolTipText = value; toolTip.SetToolTip(this, value); }
        }

        /// <summary>Lists the rows of the source, showing the given members, ticked by the display member.</summary>
        public void Initialize(object dataSource, List<string> gridColumnsToDisplay, string displayMember)
        {
            GridColumnsToDisplay = gridColumnsToDisplay;
            DisplayMember = displayMember;
            Properties.DataSource = dataSource;
        }

        /// <summary>Ticks the rows whose display values the comma-separated text names.</summary>
        public void SetValue(string value)
        {
            settingValue = true;
            try
            {
                SetEditValue(string.Join(", ", (value ?? string.Empty).Split(',').Select(v => v.Trim()).Where(v => v.Length > 0)));
            }
            finally
            {
                settingValue = false;
            }
        }

        /// <summary>Unticks every row.</summary>
        public void ClearSelection()
        {
            SetEditValue(string.Empty);
        }

        protected virtual void OnValueChanged(string value)
        {
            ValueChanged?.Invoke(this, new ValueChangedEventArgs(value));
        }
    }
}
