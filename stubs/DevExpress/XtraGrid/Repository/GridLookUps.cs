// Stand-in for DevExpress (the grid and search lookup editors' popup): the lookup's rows shown in its
// popup view in a grid; a search lookup adds a find panel whose text filters the rows (a server-mode
// source filters itself). Clicking a row or pressing Enter takes the row's value and closes the popup.
// The popup window is the editor's IPopupControl.PopupWindow: [0] the grid, [1] the footer, [2] a
// separator, [3] the find panel, whose layout (its child 0) holds the find box as its child 7.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemGridLookUpEditBase
    {
        ColumnView popupView;

        /// <summary>The view the popup shows the rows in; a grid view is made when none is set.</summary>
        public ColumnView PopupView { get { return popupView ?? (popupView = new GridView()); } set { popupView = value; } }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemGridLookUpEditBase;
            if (source == null) return;
            popupView = source.popupView;
            ViewType = source.ViewType;
            AutoComplete = source.AutoComplete;
        }
    }

    public partial class RepositoryItemGridLookUpEdit
    {
        public GridView View { get { return PopupView as GridView; } set { PopupView = value; } }
    }

    public partial class RepositoryItemSearchLookUpEdit
    {
        public GridView View { get { return PopupView as GridView; } set { PopupView = value; } }
    }
}

namespace DevExpress.XtraEditors
{
    public partial class GridLookUpEditBase : IPopupControl
    {
        LookUpPopupWindow popup;

        /// <summary>The grid lookups drop down their own popup window, not the combo box's list.</summary>
        protected override bool HasNativeDropDown { get { return false; } }

        /// <summary>The inner combo box draws the drop-down arrow, so the editor draws none of its own.</summary>
        protected override bool ShowsButton(EditorButton button) { return base.ShowsButton(button) && !IsDropDownButton(button); }

        protected virtual bool ShowsFindPanel { get { return false; } }

        /// <summary>The popup window (made on first use).</summary>
        public Control PopupWindow { get { return popup ?? (popup = new LookUpPopupWindow(this, ShowsFindPanel)); } }

        protected override Control GetPopupControl()
        {
            var window = (LookUpPopupWindow)PopupWindow;
            window.Bind(Properties.PopupView, Properties.DataSource, Properties.ValueMember, EditValue);
            return window;
        }

        protected override object GetPopupValue() { return popup != null && popup.HasChoice ? popup.ChosenValue : EditValue; }

        /// <summary>A row was chosen in the popup: its value becomes the editor's.</summary>
        internal void OnRowChosen() { ClosePopup(); }
        internal void OnPopupCancelled() { CancelPopup(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && popup != null) { popup.Unbind(); popup.Dispose(); }
            base.Dispose(disposing);
        }
    }

    public partial class SearchLookUpEdit
    {
        protected override bool ShowsFindPanel { get { return true; } }
    }

    /// <summary>The popup of a grid lookup: the rows in a grid, a footer, and for a search lookup a find panel.</summary>
    internal class LookUpPopupWindow : Panel
    {
        readonly GridLookUpEditBase owner;
        readonly GridControl grid = new GridControl { Dock = DockStyle.Fill };
        readonly Panel footer = new Panel { Dock = DockStyle.Bottom, Height = 26 };
        readonly Label separator = new Label { Dock = DockStyle.Top, Height = 1, BackColor = SystemColors.ControlDark };
        readonly Panel findPanel = new Panel { Dock = DockStyle.Top, Height = 30 };
        readonly Panel findLayout = new Panel { Dock = DockStyle.Fill };
        readonly TextEdit findEdit = new TextEdit();
        readonly Label countLabel = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleRight };
        readonly Timer findTimer = new Timer();
        ColumnView view;
        string valueMember = string.Empty;

        public LookUpPopupWindow(GridLookUpEditBase owner, bool showFindPanel)
        {
            this.owner = owner;
            Size = new Size(Math.Max(owner.Width, 400), 300);
            BorderStyle = BorderStyle.FixedSingle;
            var closeButton = new Button { Text = "\u00d7", FlatStyle = FlatStyle.Flat, Size = new Size(22, 22) };
            var findButton = new Button { Text = "Find", Size = new Size(50, 22) };
            var clearButton = new Button { Text = "Clear", Size = new Size(50, 22) };
            var findLabel = new Label { Text = "Find:", AutoSize = false, TextAlign = ContentAlignment.MiddleLeft, Size = new Size(36, 22) };
            var chooseButton = new Button { Text = "OK", Size = new Size(40, 22) };
            var spacer = new Label { Size = new Size(1, 22), BackColor = SystemColors.ControlDark };
            // The find box is the layout's eighth control, where code that customises the find panel looks for it.
            findLayout.Controls.AddRange(new Control[] { closeButton, findButton, clearButton, findLabel, countLabel, chooseButton, spacer, findEdit });
            findLayout.Resize += (s, e) => LayoutFindPanel(closeButton, findLabel, findButton, clearButton, chooseButton, spacer);
            findPanel.Controls.Add(findLayout);
            var footerClear = new Button { Text = "Clear", Dock = DockStyle.Left, Width = 60 };
            footer.Controls.Add(footerClear);
            Controls.AddRange(new Control[] { grid, footer, separator, findPanel });
            findPanel.Visible = showFindPanel;
            separator.Visible = showFindPanel;

            closeButton.Click += (s, e) => owner.OnPopupCancelled();
            findButton.Click += (s, e) => ApplyFind();
            clearButton.Click += (s, e) => { findEdit.Text = string.Empty; ApplyFind(); };
            chooseButton.Click += (s, e) => ChooseFocused();
            footerClear.Click += (s, e) => { ChosenValue = null; HasChoice = true; owner.OnRowChosen(); };
            findTimer.Tick += (s, e) => ApplyFind();
            findEdit.EditValueChanged += (s, e) => { findTimer.Stop(); findTimer.Interval = Math.Max(1, view?.OptionsFind.FindDelay ?? 1000); findTimer.Start(); };
            findEdit.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) { ApplyFind(); e.Handled = true; }
                else if (e.KeyCode == Keys.Down) { ApplyFind(); grid.Focus(); e.Handled = true; }
                else if (e.KeyCode == Keys.Escape) { owner.OnPopupCancelled(); e.Handled = true; }
            };
            grid.MouseUp += OnGridMouseUp;
            grid.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) { ChooseFocused(); e.Handled = true; }
                else if (e.KeyCode == Keys.Escape) { owner.OnPopupCancelled(); e.Handled = true; }
            };
        }

        void LayoutFindPanel(Control close, Control label, Control find, Control clear, Control choose, Control spacer)
        {
            int h = findLayout.Height, x = 4, right = findLayout.Width - 4;
            int top = Math.Max(0, (h - 22) / 2);
            close.Location = new Point(x, top); x += close.Width + 4;
            label.Location = new Point(x, top); x += label.Width;
            choose.Location = new Point(right - choose.Width, top); right -= choose.Width + 4;
            clear.Location = new Point(right - clear.Width, top); right -= clear.Width + 4;
            find.Location = new Point(right - find.Width, top); right -= find.Width + 4;
            spacer.Location = new Point(right - spacer.Width, top); right -= spacer.Width;
            countLabel.Bounds = new Rectangle(right - 70, top, 70, 22); right -= 74;
            findEdit.Bounds = new Rectangle(x, top, Math.Max(20, right - x), 22);
        }

        public bool HasChoice { get; private set; }
        public object ChosenValue { get; private set; }

        /// <summary>Shows the lookup's rows in its popup view and focuses the row holding the current value.</summary>
        public void Bind(ColumnView popupView, object dataSource, string valueMember, object editValue)
        {
            HasChoice = false;
            ChosenValue = null;
            this.valueMember = valueMember ?? string.Empty;
            if (view != popupView)
            {
                Unbind();
                view = popupView;
                view.FocusedRowChanged += OnFocusedRowChanged;
            }
            if (grid.MainView != view) grid.MainView = view;
            if (!ReferenceEquals(grid.DataSource, dataSource)) grid.DataSource = dataSource;
            else grid.RefreshDataSource();
            int handle = editValue == null ? GridControl.InvalidRowHandle
                : this.valueMember.Length > 0 ? view.LocateByValue(this.valueMember, editValue) : view.FindRow(editValue);
            if (handle != GridControl.InvalidRowHandle) view.FocusedRowHandle = handle;
            UpdateCount();
        }

        public void Unbind()
        {
            if (view == null) return;
            view.FocusedRowChanged -= OnFocusedRowChanged;
            view = null;
        }

        void OnFocusedRowChanged(object sender, FocusedRowChangedEventArgs e) { UpdateCount(); }

        void UpdateCount() { countLabel.Text = view == null ? string.Empty : view.DataRowCount + " rows"; }

        void ApplyFind()
        {
            findTimer.Stop();
            view?.ApplyFindFilter(findEdit.Text);
            UpdateCount();
        }

        void OnGridMouseUp(object sender, MouseEventArgs e)
        {
            var gridView = view as GridView;
            if (e.Button != MouseButtons.Left || gridView == null) return;
            var hit = gridView.CalcHitInfo(e.Location);
            if (hit.InDataRow) ChooseFocused();
        }

        void ChooseFocused()
        {
            if (view == null) return;
            var row = view.GetRow(view.FocusedRowHandle);
            if (row == null) return;
            ChosenValue = RepositoryItemLookUpEditBase.GetFieldValue(row, valueMember);
            HasChoice = true;
            owner.OnRowChosen();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) findTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
