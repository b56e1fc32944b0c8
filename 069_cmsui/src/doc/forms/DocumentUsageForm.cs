/*
 * Dialog that lists who used a document and when, in a grid whose layout persists per form name.
 * The caller sets Document and Usage before showing it. The Usage setter wraps each record and
 * binds the list, and OnLoad builds the title from both. OnLoad restores the saved grid layout and
 * OnClosed writes it back to the same file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using System.Windows.Forms;
using CMS.Ui.Preference;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Archive;
using CMS.Business.User;
using CMS.Business.Util;
using System.IO;
using CMS.Ui.User;
using System.ComponentModel;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace CMS.Ui.Doc.Forms
{
    public partial class DocumentUsageForm : CMSPreferenceForm
    {
        /// <summary>
        /// Grid row wrapper whose User and When are computed from the wrapped record on every read,
        /// so they need the record-taking constructor.
        /// </summary>
        public class DocumentUsageInfo
        {

            public string User
            {
                get { return UserSessionProxy.Instance.GetUserByID(usage.UserId).FriendlyName; }
            }

            public DateTime When
            {
                get { return DateTimeUtil.ToLocalDt(usage.Timestamp); }
            }

            private DocumentUsage usage = null;

            public DocumentUsageInfo()
            {

            }

            public DocumentUsageInfo(DocumentUsage usage)
            {
                this.usage = usage;
            }

        }
        // Controls
        private DevExpress.XtraGrid.GridControl control = null;
        private DevExpress.XtraGrid.Views.Grid.GridView view = null;

        // Data
        private IDocumentInfo documentInfo = null;
        private List<DocumentUsage> usage = null;

        public IDocumentInfo Document
        {
            get { return documentInfo; }
            set { documentInfo = value; }
        }

        public List<DocumentUsage> Usage
        {
            get { return usage; }
            set
            {
                usage = value;
                // The value must not be null, and the grid must already exist, which the
                // constructor ensures.
                BindingList<DocumentUsageInfo> list = new BindingList<DocumentUsageInfo>();
                foreach (DocumentUsage item in value)
                {
                    list.Add(new DocumentUsageInfo(item));
                }
                control.DataSource = list;
            }
        }

        public DocumentUsageForm()
        {
            InitializeComponent();

            CustomInitializeComponent();
        }

        /// <summary>
        /// Columns bind by field name to DocumentUsageInfo's User and When. User sorts by shown
        /// text and When by value, so dates sort in time order.
        /// </summary>
        private void CustomInitializeComponent()
        {


            // 
            // control
            // 
            control = new GridControl();
            view = new GridView();

            this.control.Dock = System.Windows.Forms.DockStyle.Fill;
            this.control.MainView = this.view;
            this.control.Name = "control";
            this.control.Size = new System.Drawing.Size(575, 377);
            this.control.TabIndex = 0;
            this.control.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                                                                                                   this.view });
            // 
            // view
            // 
            this.view.GridControl = this.control;
            this.view.Name = "view";
            DevExpress.XtraGrid.Columns.GridColumn column = view.Columns.AddField("User");
            column.Visible = true;
            column.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            column.UnboundType = DevExpress.Data.UnboundColumnType.String;

            column = view.Columns.AddField("When");
            column.Visible = true;
            column.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            column.UnboundType = DevExpress.Data.UnboundColumnType.DateTime;

            this.fillPanel.Controls.Add(this.control);
        }

        #region Load
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Replaces the designer's placeholder title, e.g. "<domain> - 'Report.docx' total
            // usage 3", so Document and Usage must be set before the form loads.
            this.Text = string.Format("{0} - '{1}' total usage {2}",
                                        DomainManager.Instance.Domain,
                                        documentInfo.Name,
                                        usage.Count);

            LoadPreferences(this.Name);

            string configRoot = string.Format(@"{0}\{1}",
                                            PreferenceController.ConfigRoot,
                                            PreferenceController.ClientPath);

            FileSystemLayer.GetOrCreateDirectory(configRoot);

            string configView = string.Format(@"{0}.View.xml", Name);
            // Strips characters not allowed in file names, so a form named DocumentUsageForm
            // stores its layout in DocumentUsageForm.View.xml under the client config folder.
            foreach (char c in Path.GetInvalidFileNameChars())
                configView = configView.Replace(c.ToString(), "");

            string viewFilters = string.Format(@"{0}\{1}", configRoot, configView);

            try
            {
                // The grid is initialised before the saved layout is applied. A layout that fails
                // to load is logged and its file deleted, so the next open starts from the default
                // columns.
                control.ForceInitialize();
                if(FileSystemLayer.FileExists(viewFilters))
                    view.RestoreLayoutFromXml(viewFilters);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                FileSystemLayer.TryDeleteIfExists(viewFilters);
            }



        }
        #endregion
        #region Close
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            SavePreferences(this.Name);

            string configRoot = string.Format(@"{0}\{1}", PreferenceController.ConfigRoot,
                                            PreferenceController.ClientPath);

            FileSystemLayer.GetOrCreateDirectory(configRoot);

            string configView = string.Format(@"{0}.View.xml", Name);
            foreach (char c in Path.GetInvalidFileNameChars())
                configView = configView.Replace(c.ToString(), "");

            // Writes to the same path OnLoad reads, after making sure the folder exists.
            view.SaveLayoutToXml(string.Format(@"{0}\{1}", configRoot, configView));
        }
        #endregion


    }
}
