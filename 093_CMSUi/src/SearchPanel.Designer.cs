namespace CMS.Ui
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using CMS.Ui.Navigator;
    using CMS.Ui.Forms;
    using CMS.Config;
    using CMS.Business.Client;
    using CMS.Ui.Util;

    /// <summary>
    /// Summary description for SearchPanel.
    /// </summary>
    public class SearchPanel: UserControl
    {
        private System.Windows.Forms.Panel _pnlFill;
        private System.Windows.Forms.Panel _pnlSearchText;
        private CMS.Ui.Forms.SearchTextBox _searchTextBox;
        private System.Windows.Forms.Panel _pnlSearchResults;

        public bool DisplayArchiveFolders
        {
            set
            {
                _searchNavPanel.Viewer.InnerTreeView.DisplayArchiveFolders = value;
            }
        }

        public bool DisplayClientFolders
        {
            set
            {
                _searchNavPanel.Viewer.InnerTreeView.DisplayClientFolders = value;
            }
        }

        public bool AllowDrop
        {
            set
            {
                _searchNavPanel.Viewer.InnerTreeView.AllowDrop = value;
                _searchNavPanel.Viewer.AllowDrop = value;
            }
        }

        public string SearchText
        {
            get
            {
                return _searchTextBox.Text;
            }
            set
            {
                _searchTextBox.Text = value;
            }
        }

        public void Search()
        {
            needExpand = true;
            _searchTextBox.DoSearch();
        }

        SearchNavigatorPanel _searchNavPanel = null;

        private bool needExpand = false;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SearchPanel()
        {
            InitializeComponent();

            CustomInitializeComponent();
        }

        private void CustomInitializeComponent()
        {
            _searchNavPanel = new SearchNavigatorPanel();
            _searchNavPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _pnlSearchResults.Controls.Add(_searchNavPanel);

            _searchTextBox.Search += new EventHandler(OnSearch);
            _searchTextBox.AfterSearch += new EventHandler(AfterSearch);
        }

        private void AfterSearch(object sender, EventArgs e)
        {
            if (needExpand) _searchNavPanel.Viewer.ExpandAll();
        }

        private void OnSearch(object sender, EventArgs e)
        {
            _searchNavPanel.Search(_searchTextBox.Text, SearchTextBox.GlobalSearchOptions, new List<string>(0));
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
            this._pnlFill = new System.Windows.Forms.Panel();
            this._pnlSearchResults = new System.Windows.Forms.Panel();
            this._pnlSearchText = new System.Windows.Forms.Panel();
            this._searchTextBox = new CMS.Ui.Forms.SearchTextBox();
            this._pnlFill.SuspendLayout();
            this._pnlSearchText.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pnlFill
            // 
            this._pnlFill.Controls.Add(this._pnlSearchResults);
            this._pnlFill.Controls.Add(this._pnlSearchText);
            this._pnlFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnlFill.Location = new System.Drawing.Point(0, 0);
            this._pnlFill.Name = "_pnlFill";
            this._pnlFill.Size = new System.Drawing.Size(150, 150);
            this._pnlFill.TabIndex = 0;
            // 
            // _pnlSearchResults
            // 
            this._pnlSearchResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnlSearchResults.Location = new System.Drawing.Point(0, 19);
            this._pnlSearchResults.Name = "_pnlSearchResults";
            this._pnlSearchResults.Size = new System.Drawing.Size(150, 131);
            this._pnlSearchResults.TabIndex = 1;
            // 
            // _pnlSearchText
            // 
            this._pnlSearchText.Controls.Add(this._searchTextBox);
            this._pnlSearchText.Dock = System.Windows.Forms.DockStyle.Top;
            this._pnlSearchText.Location = new System.Drawing.Point(0, 0);
            this._pnlSearchText.Name = "_pnlSearchText";
            this._pnlSearchText.Size = new System.Drawing.Size(150, 19);
            this._pnlSearchText.TabIndex = 0;
            // 
            // _searchTextBox
            // 
            this._searchTextBox.BackColor = System.Drawing.SystemColors.Control;
            this._searchTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._searchTextBox.Location = new System.Drawing.Point(0, 0);
            this._searchTextBox.Name = "searchTextBox1";
            this._searchTextBox.Size = new System.Drawing.Size(150, 19);
            this._searchTextBox.TabIndex = 0;
            // 
            // SearchPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._pnlFill);
            this.Name = "SearchPanel";
            this._pnlFill.ResumeLayout(false);
            this._pnlSearchText.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
