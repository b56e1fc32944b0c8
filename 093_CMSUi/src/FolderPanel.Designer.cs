namespace CMS.Ui
{
    using System.Windows.Forms;

    public class FolderPanel: UserControl
    {
        private System.Windows.Forms.Splitter splitter1;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Splitter splitter2;
        internal System.Windows.Forms.Panel _fillPanel;
        internal System.Windows.Forms.Panel _buttonsPanel;

        public FolderPanel()
        {
            InitializeComponent();

            CustomInitializeComponent();
        }

        private void CustomInitializeComponent()
        {
            this.AutoScroll = true;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this._fillPanel = new System.Windows.Forms.Panel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this._buttonsPanel = new System.Windows.Forms.Panel();
            this._fillPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _fillPanel
            // 
            this._fillPanel.AutoScroll = true;
            this._fillPanel.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this._fillPanel.Controls.Add(this.splitter2);
            this._fillPanel.Controls.Add(this.splitter1);
            this._fillPanel.Controls.Add(_buttonsPanel);
            this._fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._fillPanel.Location = new System.Drawing.Point(0, 0);
            this._fillPanel.Name = "_fillPanel";
            this._fillPanel.Size = new System.Drawing.Size(184, 453);
            this._fillPanel.TabIndex = 0;
            // 
            // splitter2
            // 
            this.splitter2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.splitter2.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter2.Location = new System.Drawing.Point(0, 289);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(184, 3);
            this.splitter2.TabIndex = 3;
            this.splitter2.TabStop = false;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.splitter1.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 292);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(184, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // _buttonsPanel
            // 
            this._buttonsPanel.AutoScroll = true;
            this._buttonsPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this._buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._buttonsPanel.Location = new System.Drawing.Point(0, 295);
            this._buttonsPanel.Name = "_buttonsPanel";
            this._buttonsPanel.Size = new System.Drawing.Size(184, 158);
            this._buttonsPanel.TabIndex = 0;
            // 
            // FolderPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this._fillPanel);
            this.Name = "FolderPanel";
            this.Size = new System.Drawing.Size(184, 453);
            this._fillPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
