/*
 * A designer-built 192×450 user control split into stacked white panels. The calendar area fills
 * the top, followed by a splitter, the views panel, another splitter, and the buttons panel docked
 * at the bottom. The panels are internal so other code in the assembly can place content in them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui
{
	public class CalendarPanel : System.Windows.Forms.UserControl
	{
        internal System.Windows.Forms.Panel _buttonsPanel;
        private System.Windows.Forms.Splitter splitter1;
        internal System.Windows.Forms.Panel _viewsPanel;
        private System.Windows.Forms.Splitter splitter2;
        internal System.Windows.Forms.Panel _calendarPanel;

        /// <summary>
        /// Child of _viewsPanel, not of the control itself, and docked to that panel's bottom.
        /// </summary>
        internal System.Windows.Forms.Panel _foldersPanel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public CalendarPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Contained components are released only on an explicit Dispose, not during
            // finalization.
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
            _buttonsPanel = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this._viewsPanel = new System.Windows.Forms.Panel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this._calendarPanel = new System.Windows.Forms.Panel();
            this._foldersPanel = new System.Windows.Forms.Panel();
            this._viewsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _buttonsPanel
            // 
            this._buttonsPanel.BackColor = System.Drawing.Color.White;
            this._buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._buttonsPanel.Location = new System.Drawing.Point(0, 213);
            this._buttonsPanel.Name = "_buttonsPanel";
            this._buttonsPanel.Size = new System.Drawing.Size(192, 237);
            this._buttonsPanel.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.splitter1.Dock = DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 210);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(192, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // _viewsPanel
            // 

            this._viewsPanel.BackColor = System.Drawing.Color.White;
            this._viewsPanel.Controls.Add(this._foldersPanel);
            this._viewsPanel.Dock = DockStyle.Bottom;
            this._viewsPanel.Location = new System.Drawing.Point(0, 87);
            this._viewsPanel.Name = "_viewsPanel";
            this._viewsPanel.Size = new System.Drawing.Size(192, 123);
            this._viewsPanel.TabIndex = 2;
            // 
            // splitter2
            // 
            this.splitter2.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.splitter2.Dock = DockStyle.Bottom;
            this.splitter2.Location = new System.Drawing.Point(0, 84);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(192, 3);
            this.splitter2.TabIndex = 3;
            this.splitter2.TabStop = false;
            // 
            // _calendarPanel
            // 
            this._calendarPanel.BackColor = System.Drawing.Color.White;
            this._calendarPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._calendarPanel.Location = new System.Drawing.Point(0, 0);
            this._calendarPanel.Name = "_calendarPanel";
            this._calendarPanel.Size = new System.Drawing.Size(192, 84);
            this._calendarPanel.TabIndex = 4;
            // 
            // _foldersPanel
            // 
            this._foldersPanel.Dock = DockStyle.Bottom;
            this._foldersPanel.Location = new System.Drawing.Point(0, 58);
            this._foldersPanel.Name = "_foldersPanel";
            this._foldersPanel.Size = new System.Drawing.Size(192, 65);
            this._foldersPanel.TabIndex = 0;
            // 
            // CalendarPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._calendarPanel);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this._viewsPanel);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this._buttonsPanel);
            this.Name = "CalendarPanel";
            this.Size = new System.Drawing.Size(192, 450);
            this._viewsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
