namespace CMS.Ui.Forms
{
    partial class EntitySearchForm
    {
        private System.Windows.Forms.Panel _searchPanel;
        private CMS.Ui.Search.ListSearchPanel _listSearchPanel;
        private SearchTextBox _searchTextBox;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this._searchPanel = new System.Windows.Forms.Panel();
            this._listSearchPanel = new CMS.Ui.Search.ListSearchPanel(this._searchController, true);
            this._searchTextBox = new SearchTextBox();
            this.dialogPanel.SuspendLayout();
            this._searchPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // dialogPanel
            // 
            this.dialogPanel.Controls.Add(this._searchPanel);
            // 
            // _searchPanel
            // 
            this._searchPanel.Controls.Add(this._searchTextBox);
            this._searchPanel.Controls.Add(this._listSearchPanel);
            this._searchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._searchPanel.Location = new System.Drawing.Point(0, 0);
            this._searchPanel.Name = "_searchPanel";
            this._searchPanel.Size = new System.Drawing.Size(540, 178);
            this._searchPanel.TabIndex = 0;
            // 
            // _listSearchPanel
            // 
            this._listSearchPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._listSearchPanel.Location = new System.Drawing.Point(0, 29);
            this._listSearchPanel.Name = "_listSearchPanel";
            this._listSearchPanel.Size = new System.Drawing.Size(540, 149);
            this._listSearchPanel.TabIndex = 0;
            this._listSearchPanel.Visible = true;
            // 
            // _searchTextBox
            // 
            this._searchTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            this._searchTextBox.Location = new System.Drawing.Point(0, 0);
            this._searchTextBox.Name = "_searchTextBox";
            this._searchTextBox.Size = new System.Drawing.Size(540, 23);
            this._searchTextBox.TabIndex = 1;
            // 
            // EntitySearchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(540, 305);
            this.Name = "EntitySearchForm";
            this.Text = "EntitySearchForm";
            this.dialogPanel.ResumeLayout(false);
            this._searchPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
