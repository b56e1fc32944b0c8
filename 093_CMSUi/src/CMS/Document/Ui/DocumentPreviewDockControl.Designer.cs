namespace CMS.Document.Ui
{
    partial class DocumentPreviewDockControl
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.previewGroup = new CMS.Ui.Preference.CMSPreferencePanel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this._btnShowHidePreview = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.previewUIControl1 = new DocumentPreviewControl();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // previewGroup
            // 
            this.previewGroup.Dock = System.Windows.Forms.DockStyle.Left;
            this.previewGroup.Location = new System.Drawing.Point(0, 0);
            this.previewGroup.Name = "previewGroup";
            this.previewGroup.Size = new System.Drawing.Size(411, 414);
            this.previewGroup.TabIndex = 0;
            this.previewGroup.Text = "Preview";
            this.previewGroup.DockChanged += new System.EventHandler(this.OnDockChanged);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(411, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 414);
            this.splitter1.TabIndex = 3;
            this.splitter1.TabStop = false;
            // 
            // _btnShowHidePreview
            // 
            this._btnShowHidePreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnShowHidePreview.Location = new System.Drawing.Point(3, 3);
            this._btnShowHidePreview.Name = "_btnShowHidePreview";
            this._btnShowHidePreview.Size = new System.Drawing.Size(35, 23);
            this._btnShowHidePreview.TabIndex = 4;
            this._btnShowHidePreview.Text = "x";
            this._btnShowHidePreview.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.previewUIControl1);
            this.panel2.Controls.Add(this._btnShowHidePreview);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(414, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(41, 414);
            this.panel2.TabIndex = 5;
            // 
            // previewUIControl1
            // 
            this.previewUIControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewUIControl1.Location = new System.Drawing.Point(0, 0);
            this.previewUIControl1.Name = "previewUIControl1";
            this.previewUIControl1.Size = new System.Drawing.Size(41, 414);
            this.previewUIControl1.TabIndex = 2;
            // 
            // DocumentPreviewDockControl
            // 
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.previewGroup);
            this.Name = "DocumentPreviewDockControl";
            this.Size = new System.Drawing.Size(455, 414);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private CMS.Ui.Preference.CMSPreferencePanel previewGroup;
        public DocumentPreviewControl previewUIControl1;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Button _btnShowHidePreview;
        private System.Windows.Forms.Panel panel2;
    }
}
