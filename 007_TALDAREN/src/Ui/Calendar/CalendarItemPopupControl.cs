/*
 * Builds a DevExpress popup with Settings, History and Delete buttons stacked above a seven-by-six
 * grid of colour swatches, and reports the user's choices through events. Each swatch is a
 * 13-pixel colour panel sitting over a 15-pixel border panel, which is kept in the swatch's Tag.
 * The hover handlers use that Tag to show or hide a border on the outer panel. Picking a colour
 * raises ColorChanged and closes the owning popup editor. The three buttons only raise their
 * events and leave the popup open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CMS.Diary.Calendar.Shared;

namespace CMS.Ui.Calendar
{
    public class CalendarItemPopupControl : PopupContainerControl
    {
        #region Fields and constructor

        private IContainer components = null;

        [field: NonSerialized]
        public event Action<object, Color> ColorChanged;
        [field: NonSerialized]
        public event Action SettingsClicked;
        [field: NonSerialized]
        public event Action DeleteClicked;
        [field: NonSerialized]
        public event Action HistoryClicked;

        /// <summary>
        /// canDelete enables both History and Delete, while Settings stays enabled. Controls are
        /// laid out top-down: y moves past each control plus a 4-pixel gap.
        /// </summary>
        public CalendarItemPopupControl(bool canDelete)
        {
            InitializeComponent();

            int colorCounter = 0;
            int colorsInRow = 7;
            int cintainerSize = 4;
            int panelSize = 15;
            int panelTitleSize = 13;
            // Six rows of seven colours take 42 entries from CalendarColors.Instance.ColorsList in
            // order, so that list must hold at least 42 items.
            int colorRowCount = 6;

            var y = cintainerSize;
            var x = cintainerSize;

            Button btnSettings = new Button();
            btnSettings.Text = "Settings";
            // Buttons take the control's width as it is after InitializeComponent, before the
            // final resize at the end of the constructor.
            btnSettings.Width = this.Width;
            btnSettings.Click += OnSettingsClick;
            btnSettings.FlatAppearance.BorderSize = 0;
            btnSettings.TextAlign = ContentAlignment.MiddleLeft;
            btnSettings.FlatStyle = FlatStyle.Flat;
            btnSettings.Location = new Point(0, y);
            this.Controls.Add(btnSettings);

            // For example, Settings at y=4 with the default button height of 23 puts History at
            // 4+23+4=31.
            y = btnSettings.Location.Y + btnSettings.Height + cintainerSize;
            Button btnHistory = new Button();
            btnHistory.Enabled = canDelete;
            btnHistory.Text = "History";
            btnHistory.Width = this.Width;
            btnHistory.Click += OnHistoryClick;
            btnHistory.FlatAppearance.BorderSize = 0;
            btnHistory.TextAlign = ContentAlignment.MiddleLeft;
            btnHistory.FlatStyle = FlatStyle.Flat;
            btnHistory.Location = new Point(0, y);
            this.Controls.Add(btnHistory);

            y = btnHistory.Location.Y + btnHistory.Height + cintainerSize;
            Button btnDelete = new Button();
            btnDelete.Enabled = canDelete;
            btnDelete.Text = "Delete";
            btnDelete.Width = this.Width;
            btnDelete.Click += OnDeleteClick;
            btnDelete.FlatAppearance.BorderSize = 0;
            btnDelete.TextAlign = ContentAlignment.MiddleLeft;
            btnDelete.FlatStyle = FlatStyle.Flat;
            btnDelete.Location = new Point(0, y);
            this.Controls.Add(btnDelete);

            y = btnDelete.Location.Y + btnDelete.Height + cintainerSize;

            for (int row = 0; row < colorRowCount; row++)
            {
                // x restarts at the left margin for every row, while y carries on down.
                x = cintainerSize;

                for (int col = 0; col < colorsInRow; col++)
                {
                    // colorCounter keeps counting across rows, so row r and column c take entry
                    // r*7+c.
                    var colorItem = CalendarColors.Instance.ColorsList[colorCounter++];

                    // Container
                    Panel containerPanel = new Panel();
                    containerPanel.BackColor = colorItem.Border;
                    containerPanel.Size = new Size(panelSize, panelSize);
                    containerPanel.Location = new Point(x, y);
                    Controls.Add(containerPanel);

                    // Colour
                    Panel panel = new Panel();
                    panel.BackColor = colorItem.Color;
                    panel.Size = new Size(panelTitleSize, panelTitleSize);
                    // The one-pixel offset inside the 15-pixel container leaves a one-pixel ring
                    // of the Border colour around the 13-pixel swatch.
                    panel.Location = new Point(x + 1, y + 1);
                    // The Tag lets the enter and leave handlers reach this swatch's container.
                    panel.Tag = containerPanel;

                    panel.MouseEnter += OnColorMouseEnter;
                    panel.MouseLeave += OnColorMouseLeave;
                    panel.MouseMove += OnColorMouseMove;
                    panel.MouseHover += OnColorMouseHover;
                    panel.MouseClick += OnColorMouseClick;

                    Controls.Add(panel);

                    // Controls added later sit lower in the z-order. Without this call, the
                    // container would draw over the swatch that was added after it.
                    containerPanel.SendToBack();

                    // Each column moves 19 pixels to the right, so after seven columns x is
                    // 4+7*19=137.
                    x += panelSize + cintainerSize;
                }

                y += panelSize + cintainerSize;
            }

            // Sizes the control to fit the grid plus a 4-pixel margin. For example, x=137 gives a
            // width of 141.
            Size = new Size(x + cintainerSize, y + cintainerSize);
        }

        private void OnColorMouseClick(object sender, MouseEventArgs e)
        {
            // Reports the clicked swatch panel as sender together with its fill colour. The
            // container's border colour is not reported.
            ColorChanged?.Invoke(sender, (sender as Panel).BackColor);
            ClosePopup();
        }

        private void OnColorMouseHover(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Hand;
        }

        private void OnColorMouseMove(object sender, MouseEventArgs e)
        {
            Cursor.Current = Cursors.Hand;
        }

        private void OnColorMouseEnter(object sender, EventArgs e)
        {
            // The casts assume the sender is a swatch whose Tag holds its container panel. Only
            // swatches subscribe to this handler.
            Cursor.Current = Cursors.Hand;
            ((sender as Panel).Tag as Panel).BorderStyle = BorderStyle.FixedSingle;
        }

        private void OnColorMouseLeave(object sender, EventArgs e)
        {
            // Clears the border that OnColorMouseEnter added, so only the swatch under the pointer
            // is outlined.
            Cursor.Current = Cursors.Default;
            ((sender as Panel).Tag as Panel).BorderStyle = BorderStyle.None;
        }

        private void OnSettingsClick(object sender, EventArgs e)
        {
            this.SettingsClicked?.Invoke();
        }

        private void OnHistoryClick(object sender, EventArgs e)
        {
            this.HistoryClicked?.Invoke();
        }

        private void OnDeleteClick(object sender, EventArgs e)
        {
            this.DeleteClicked?.Invoke();
        }

        private void ClosePopup()
        {
            // OwnerEdit is null when the control is not hosted by a popup editor. In that case a
            // colour click still raises ColorChanged, but nothing closes.
            if (OwnerEdit != null)
            {
                OwnerEdit.ClosePopup();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CalendarItemPopupControl
            // 
            this.Name = "CalendarItemPopupControl";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
