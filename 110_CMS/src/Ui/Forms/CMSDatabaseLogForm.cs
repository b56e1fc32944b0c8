/*
 * Shows a log viewer form: a combo box lists the logs returned by the logging session, and a
 * PagedListView driven by the injected controller shows entries. Choosing a log clears the search
 * box and reloads the list from its first page. Pressing Enter in the search box reloads the first
 * page when the box is empty. Otherwise it asks the controller for one page starting at 0.
 * SelectedLogName and SearchText expose the current choices through IDatabaseLogView.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Ui.Controls;
using CMS.Ui.Controls.Dialog;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Logging.DB;

namespace CMS.Ui.Forms
{
    public class CMSDatabaseLogForm : 
        CMSTitleForm,
        IDatabaseLogView
    {
        private Panel _pnlFilter;
        private Panel _pnlList;
        private TextBox _txtSearch;
        private Label _lblFilter;
        private ComboBox _cboLogs;
        private Label _lblLogs;

        private PagedListView _pagedListView = null;
        private IDBLoggingMmgtSession _loggingSession = null;
        private IDatabaseLogFormController _controller = null;

        /// <summary>
        /// InitializeComponent must run first because the combo box, text box and list panel it
        /// creates are wired up below. LoadLogs runs last and only fills the combo box.
        /// </summary>
        public CMSDatabaseLogForm(IDatabaseLogFormController controller)
        {
            _controller = controller;
            
            this.InitializeComponent();
            _loggingSession = SessionResolver.Resolve(typeof(IDBLoggingMmgtSession), "DBLoggingMgmtSession") as IDBLoggingMmgtSession;
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.Text = TitleControl.Title = "Event Logs";
            this.TitleControl.Description = "View and search the system event logs.";
           
            _cboLogs.SelectedIndexChanged += new EventHandler(OnSelectedLogItemChanged);

            _pagedListView = new PagedListView();
            _pagedListView.Controller = controller;
            _pagedListView.Dock = DockStyle.Fill;
            _pnlList.Controls.Add(_pagedListView);

            _txtSearch.KeyDown += new KeyEventHandler(OnSearchTextKeyDown);

            Button btnClose = this.buttonControl.GetButton3();
            btnClose.Visible = true;
            btnClose.Text = "Close";
            btnClose.Click += new EventHandler(OnCloseClick);

            LoadLogs();
        }

        /// <summary>
        /// Wraps a log so the combo box shows its Name through ToString while keeping the log
        /// object for SelectedLogName.
        /// </summary>
        private class OELogComboItem
        {
            private IOELog _log = null;

            public IOELog Log
            {
                get { return _log; }
            }

            public OELogComboItem(IOELog log)
            {
                _log = log;
            }

            public override string ToString()
            {
                return _log.Name;
            }

        }

        /// <summary>
        /// Returns an empty string rather than null when no log is selected.
        /// </summary>
        public string SelectedLogName
        {
            get 
            {
                OELogComboItem item = _cboLogs.SelectedItem as OELogComboItem;
                return item != null ? item.Log.Name : string.Empty;
            }
        }

        public string SearchText
        {
            get { return _txtSearch.Text; }
        }

        #region Event Handlers

        private void OnCloseClick(object sender, EventArgs e)
        {
            this.Close();
        }

        private void OnSearchTextKeyDown(object sender, KeyEventArgs e)
        {
            // Every key other than Return is ignored.
            if (e.KeyCode != Keys.Return || e.KeyCode != Keys.Return)
                return;

            if (string.IsNullOrEmpty(_txtSearch.Text))
            {
                _pagedListView.LoadFirstPage();
                return;
            }

            // The search text is not passed here; it stays available to the controller through
            // SearchText.
            PagedListViewCollection pagedList = _controller.GetItems(0, _pagedListView.PageSize);
            _pagedListView.LoadListItems(pagedList);
        }

        private void OnSelectedLogItemChanged(object sender, EventArgs e)
        {
            // The search box is cleared before reloading, so a newly chosen log starts with an
            // empty SearchText.
            _txtSearch.Text = string.Empty;
            OELogComboItem logItem = _cboLogs.SelectedItem as OELogComboItem;

            if (logItem == null)
                return;

            try
            {
                _pagedListView.InitializeView();
                // A load failure is logged and shown as a warning captioned with the current
                // domain, and the form stays open.
                _pagedListView.LoadFirstPage();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("An error occurred while loading log data", DomainManager.Instance.Domain,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion

        private void LoadLogs()
        {
            // The logging session is resolved by interface type and registration name, and each
            // returned log becomes one combo item in the order given.
            IDBLoggingMmgtSession session = SessionResolver.Resolve(typeof(IDBLoggingMmgtSession), "DBLoggingMgmtSession") as IDBLoggingMmgtSession;
            ReadOnlyCollection<IOELog> logs = session.GetLogs();

            foreach (IOELog log in logs)
            {
                 _cboLogs.Items.Add(new OELogComboItem(log));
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

        private System.ComponentModel.IContainer components = null;

        #region WindowsForm Generated Code

        private void InitializeComponent()
        {
            this._pnlFilter = new System.Windows.Forms.Panel();
            this._txtSearch = new System.Windows.Forms.TextBox();
            this._lblFilter = new System.Windows.Forms.Label();
            this._cboLogs = new System.Windows.Forms.ComboBox();
            this._lblLogs = new System.Windows.Forms.Label();
            this._pnlList = new System.Windows.Forms.Panel();
            this.dialogPanel.SuspendLayout();
            this._pnlFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // titlePanel
            // 
            this.titlePanel.Size = new System.Drawing.Size(948, 72);
            // 
            // buttonControl
            // 
            this.buttonControl.Dock = DockStyle.Fill;
            this.buttonControl.Location = new System.Drawing.Point(0, 72);
            this.buttonControl.Size = new System.Drawing.Size(948, 391);
            // 
            // dialogPanel
            // 
            this.dialogPanel.Controls.Add(this._pnlList);
            this.dialogPanel.Controls.Add(this._pnlFilter);
            this.dialogPanel.Size = new System.Drawing.Size(948, 391);
            // 
            // _pnlFilter
            // 
            this._pnlFilter.Controls.Add(this._txtSearch);
            this._pnlFilter.Controls.Add(this._lblFilter);
            this._pnlFilter.Controls.Add(this._cboLogs);
            this._pnlFilter.Controls.Add(this._lblLogs);
            this._pnlFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this._pnlFilter.Location = new System.Drawing.Point(0, 0);
            this._pnlFilter.Name = "_pnlFilter";
            this._pnlFilter.Size = new System.Drawing.Size(948, 68);
            this._pnlFilter.TabIndex = 0;
            // 
            // _txtSearch
            // 
            this._txtSearch.Location = new System.Drawing.Point(298, 25);
            this._txtSearch.Name = "_txtSearch";
            this._txtSearch.Size = new System.Drawing.Size(160, 20);
            this._txtSearch.TabIndex = 3;
            // 
            // _lblFilter
            // 
            this._lblFilter.AutoSize = true;
            this._lblFilter.Location = new System.Drawing.Point(250, 28);
            this._lblFilter.Name = "_lblFilter";
            this._lblFilter.Size = new System.Drawing.Size(41, 13);
            this._lblFilter.TabIndex = 2;
            this._lblFilter.Text = "Search";
            // 
            // _cboLogs
            // 
            this._cboLogs.FormattingEnabled = true;
            this._cboLogs.Location = new System.Drawing.Point(85, 25);
            this._cboLogs.Name = "_cboLogs";
            this._cboLogs.Size = new System.Drawing.Size(142, 21);
            this._cboLogs.TabIndex = 1;
            // 
            // _lblLogs
            // 
            this._lblLogs.AutoSize = true;
            this._lblLogs.Location = new System.Drawing.Point(24, 28);
            this._lblLogs.Name = "_lblLogs";
            this._lblLogs.Size = new System.Drawing.Size(30, 13);
            this._lblLogs.TabIndex = 0;
            this._lblLogs.Text = "Logs";
            // 
            // _pnlList
            // 
            this._pnlList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnlList.Location = new System.Drawing.Point(0, 68);
            this._pnlList.Name = "_pnlList";
            this._pnlList.Size = new System.Drawing.Size(948, 323);
            this._pnlList.TabIndex = 2;
            // 
            // CMSDatabaseLogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(948, 463);
            this.Name = "CMSDatabaseLogForm";
            this.Text = "Form1";
            this.dialogPanel.ResumeLayout(false);
            this._pnlFilter.ResumeLayout(false);
            this._pnlFilter.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
