/*
 * Base class for one row of a TileControl: subclasses put their editors in ControlPanel, and the
 * base adds a drag handle and a remove label on the right. Mouse-down, drag-over, drag-enter and
 * drop on the handle are raised again as Tile events with the row itself as sender. This tells the
 * owning control which row was grabbed or hit. Index starts at -1 until the owner numbers the row.
 */
using System;
using System.Windows.Forms;

namespace CMS.Ui.Forms
{
    public abstract class TileItem : UserControl
    {
        protected Panel rightPanel;
        protected Panel movePanel;
        public Panel ControlPanel;
        protected Label optionLabel;

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        /// <summary>
        /// Remove is enabled exactly when the label shows an image; clearing the image makes
        /// OnOptionClicked ignore clicks.
        /// </summary>
        public bool EnableRemove { get { return optionLabel.Image != null; } set { optionLabel.Image = value ? Resources.Resources.forbidden : null; } }

        public abstract object Data { get; set; }

        public virtual object DataSource { get; set; }
        public virtual object Value { get; set; }

        /// <summary>
        /// Raised by the remove label; TileControl subscribes to it and removes the row.
        /// </summary>
        [field: NonSerialized]
        public virtual event EventHandler RemovedClicked;
        [field: NonSerialized]
        public event EventHandler TileBeginDragDrop;
        [field: NonSerialized]
        public event DragEventHandler TileDragOver;
        [field: NonSerialized]
        public event DragEventHandler TileDragEnter;
        [field: NonSerialized]
        public event DragEventHandler TileDragDrop;
        [field: NonSerialized]
        public event EventHandler AddedToControl;

        private int index = -1;

        private System.ComponentModel.IContainer components = null;

        public TileItem()
        {
            InitializeComponent();
            ToolTip tt = new ToolTip();
            tt.SetToolTip(optionLabel, "Remove");
        }

        private void OnOptionClicked(object sender, EventArgs e)
        {
            if (optionLabel.Image == null)
            {
                return;
            }

            if (RemovedClicked != null)
            {
                RemovedClicked(this, EventArgs.Empty);
            }
        }

        private void OnDragDrop(object sender, DragEventArgs e)
        {
            if (TileDragDrop != null)
            {
                TileDragDrop(this, e);
            }
        }

        private void OnDragEnter(object sender, DragEventArgs e)
        {
            if (TileDragEnter != null)
            {
                TileDragEnter(this, e);
            }
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            if (TileDragOver != null)
            {
                TileDragOver(this, e);
            }
        }

        private void OnBeginDrag(object sender, MouseEventArgs e)
        {
            if (TileBeginDragDrop != null)
            {
                TileBeginDragDrop(this, EventArgs.Empty);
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

        /// <summary>
        /// Docking runs in reverse z-order, so movePanel, added last, sits at the far right, with
        /// rightPanel to its left and ControlPanel filling the rest. The handle label covers
        /// movePanel, so both forward mouse and drag events.
        /// </summary>
        private void InitializeComponent()
        {
            rightPanel = new Panel();
            movePanel = new Panel();
            optionLabel = new Label();
            ControlPanel = new Panel();
            rightPanel.SuspendLayout();
            SuspendLayout();
            
            movePanel.Dock = DockStyle.Right;
            movePanel.Size = new System.Drawing.Size(23, 26);
            movePanel.AllowDrop = true;
            movePanel.MouseDown += new MouseEventHandler(OnBeginDrag);
            movePanel.DragOver += new DragEventHandler(OnDragOver);
            movePanel.DragEnter += new DragEventHandler(OnDragEnter);
            movePanel.DragDrop += new DragEventHandler(OnDragDrop);

            Label labelResize = new Label();

            labelResize.Padding = new Padding(0, 3, 0, 0);
            labelResize.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            labelResize.Image = global::CMS.Ui.Forms.Resources.Resources.NavUpDown;
            labelResize.Dock = DockStyle.Fill;
            labelResize.Font = new System.Drawing.Font(labelResize.Font.FontFamily, 12);
            labelResize.MouseDown += new MouseEventHandler(OnBeginDrag);
            labelResize.DragOver += new DragEventHandler(OnDragOver);
            labelResize.DragEnter += new DragEventHandler(OnDragEnter);
            labelResize.DragDrop += new DragEventHandler(OnDragDrop);
            labelResize.Cursor = Cursors.Hand;
            labelResize.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            ToolTip tt = new ToolTip();
            tt.SetToolTip(labelResize, "Move Up or Down");

            movePanel.Controls.Add(labelResize);

            rightPanel.Controls.Add(optionLabel);
            rightPanel.Dock = DockStyle.Right;
            rightPanel.Location = new System.Drawing.Point(714, 0);
            rightPanel.Name = "rightPanel";
            rightPanel.Size = new System.Drawing.Size(23, 26);
            rightPanel.TabIndex = 3;



            optionLabel.Image = global::CMS.Ui.Forms.Resources.Resources.forbidden; 
            optionLabel.Location = new System.Drawing.Point(3, 3);
            optionLabel.Name = "optionLabel";
            optionLabel.Size = new System.Drawing.Size(20, 20);
            optionLabel.TabIndex = 5;
            optionLabel.Click += new EventHandler(OnOptionClicked);
            ControlPanel.Dock = DockStyle.Fill;
            ControlPanel.Location = new System.Drawing.Point(328, 0);
            ControlPanel.Name = "ControlPanel";
            ControlPanel.Size = new System.Drawing.Size(386, 26);
            ControlPanel.TabIndex = 1;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(ControlPanel);
            Controls.Add(rightPanel);
            Controls.Add(movePanel);
            Name = "TileItem";
            Size = new System.Drawing.Size(741, 26);
            rightPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
