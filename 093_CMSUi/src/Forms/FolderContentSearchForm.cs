/*
 * Shows search results in a list panel and, at the same time, looks up the descriptor for a given
 * id so its name can be added to the description. Search is the entry point: it starts the lookup
 * and then runs the search.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.Search;
using CMS.Ui.Util;
using CMS.Business.Case;
using CMS.Ui.Controls.Dialog;
using CMS.Ui.Search;
using CMS.Business.Util;

namespace CMS.Ui.Forms
{
    public partial class FolderContentSearchForm : CMSTitleForm
    {
        private SearchViewController _controller = null;
        private ListSearchPanel _searchPanel = null;
        public FolderContentSearchForm()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        private void CustomInitializeComponent()
        {
            this.TitleControl.Title = this.Text = "Folder Content Search Results";
            this.TitleControl.Description = "Folder search result";

            this._controller = new SearchViewController();
            this._searchPanel = new ListSearchPanel(_controller, true);
            this._controller.View = this._searchPanel;

            this._searchPanel.Dock = DockStyle.Fill;

            this.ContentPanel.Controls.Add(this._searchPanel);
        }

        /// <summary>
        /// Starts the name lookup on a worker thread, then clears and runs the search on the
        /// calling thread. The results may appear before the description changes.
        /// </summary>
        public void Search(int infoId, string searchText, List<SearchType> searchTypes, List<string> searchFields)
        {
            BackgroundWorker itemNameWorker = new BackgroundWorker();
            itemNameWorker.DoWork += new DoWorkEventHandler(this.AsyncDisplayInfoName);
            itemNameWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnDisplayNameWorkerCompleted);
            itemNameWorker.RunWorkerAsync(infoId);

            this._controller.ClearSearch();
            this._controller.PerformSearch(searchText, searchTypes, searchFields, false);
        }

        /// <summary>
        /// A null result, from a lookup that found nothing or failed, leaves the description
        /// unchanged.
        /// </summary>
        void OnDisplayNameWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                IDDInfoDescriptor info = e.Result as IDDInfoDescriptor;
                if (info == null) { return; }

                this.TitleControl.Description = "Folder search result " + info.Name;
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
        }

        /// <summary>
        /// Tries the client descriptor first and falls back to the case descriptor when that
        /// returns null. On an exception the error is logged and Result stays null.
        /// </summary>
        void AsyncDisplayInfoName(Object sender, DoWorkEventArgs e)
        {
            try
            {
                int infoId = (int)e.Argument;

                IDDInfoDescriptor info = BusinessAdapter.Instance.Client.GetClientDescriptor(infoId);
                if (info == null)
                {
                    info = DDCaseMgmtSession.Session.GetCaseDescriptorById(infoId);
                }

                e.Result = info;
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
        }
    }
}
