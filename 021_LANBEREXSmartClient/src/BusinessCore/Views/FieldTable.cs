using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// The layout of the business-core views written in code: captioned fields one under the
    /// other, and editable grids, each bound to a binding source.
    /// </summary>
    internal class FieldTable : TableLayoutPanel
    {
        public FieldTable()
        {
            ColumnCount = 2;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140));
            ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
        }

        /// <summary>Adds a captioned editor bound to a field of the binding source (none when the field is null).</summary>
        public T Add<T>(string caption, T editor, BindingSource source, string field) where T : Control
        {
            editor.Dock = DockStyle.Fill;
            if (field != null)
            {
                editor.DataBindings.Add(editor is BaseEdit ? "EditValue" : "Text", source, field, true, DataSourceUpdateMode.OnPropertyChanged);
            }
            Controls.Add(new LabelControl { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            Controls.Add(editor);
            return editor;
        }

        /// <summary>A grid showing the fields of the binding source's rows; rows can be added and edited unless read-only.</summary>
        public static GridView Grid(BindingSource source, Control parent, bool readOnly, params string[] fields)
        {
            var view = new GridView();
            var grid = new GridControl { Dock = DockStyle.Fill, MainView = view, DataSource = source };
            foreach (string field in fields)
            {
                view.Columns.AddVisible(field);
            }
            view.OptionsBehavior.Editable = !readOnly;
            parent.Controls.Add(grid);
            return view;
        }
    }
}
