namespace CMS.Ui.Forms
{
    partial class AdvancedSearchControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._searchTabControl = new DevExpress.XtraTab.XtraTabControl();
            ((System.ComponentModel.ISupportInitialize)(this._searchTabControl)).BeginInit();
            this._searchTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // _searchTabControl
            // 
            this._searchTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._searchTabControl.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Top;
            this._searchTabControl.HeaderOrientation = DevExpress.XtraTab.TabOrientation.Horizontal;
            this._searchTabControl.Location = new System.Drawing.Point(0, 0);
            this._searchTabControl.Name = "_searchTabControl";
            this._searchTabControl.Size = new System.Drawing.Size(527, 426);
            this._searchTabControl.TabIndex = 0;
            // 
            // AdvancedSearchPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._searchTabControl);
            this.Name = "AdvancedSearchPanel";
            this.Size = new System.Drawing.Size(527, 426);
            ((System.ComponentModel.ISupportInitialize)(this._searchTabControl)).EndInit();
            this._searchTabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
