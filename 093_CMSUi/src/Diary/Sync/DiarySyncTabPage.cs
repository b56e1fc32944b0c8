using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using CMS.Ui.Forms;

namespace CMS.Ui.Diary.Sync
{
    /// <summary>
    /// A tab page that holds a single DiarySyncListView filling the whole page; the summary form
    /// loads changes into it and reads the ticked rows back through it.
    /// </summary>
    public class DiarySyncTabPage : TabPage
    {
        /// <summary>
        /// The List View to be used as part of rendering the content in the
        /// Tab Control ~
        /// </summary>
        public DiarySyncListView syncListView;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
         
        /// <summary>
        /// The Class Constructor, *DEFAULT* 
        /// </summary>
        public DiarySyncTabPage()
        {
            // Default Public Constructor
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list view is docked to fill, so the size and location set here are replaced by the
        /// docking layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.syncListView = new DiarySyncListView();
            this.SuspendLayout();
            // 
            // diarySyncListView
            // 
            this.Controls.Add(this.syncListView);
            this.syncListView.Dock = DockStyle.Fill;
            this.syncListView.FullRowSelect = true;
            this.syncListView.Location = new Point(4, 22);
            this.syncListView.Name = "syncListView";
            this.syncListView.Padding = new Padding(3);
            this.syncListView.Size = new Size(526, 146);
            this.syncListView.TabIndex = 1;
            this.syncListView.View = View.Details;
            this.ResumeLayout(false);

        }
    }
}
