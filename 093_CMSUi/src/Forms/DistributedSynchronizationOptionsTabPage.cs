/*
 * Adds a Library Sync page to the options dialog so that a sync mode can be chosen for each
 * document library. Initialise resolves the sessions and returns false when the sync session is
 * missing or reports no libraries. Otherwise it registers the save action and builds a list view
 * with a combo box cell per library. Editing a cell is forwarded to the base page's dirty handler,
 * and saving sends every row's library name and chosen mode back to the sync session in one
 * dictionary. The session fields are static, so all instances of this page share them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.DataDriven.Archive;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Forms.List;
using CMS.Ui.Options.Tab;

namespace CMS.Ui.Forms
{
    public class DistributedSynchronizationOptionsTabPage : ACheckBoxOptionsTabPage
    {
        #region Fields
        private static IDocumentLibraryOnlineSyncMgmtSession _distributedSyncMgmtSession = null;
        private static IDataDrivenDocumentLibraryMgmtSession _libraryMgmtSession = null;
        private ListViewEx _listView = null;
        private GroupBox _listViewGroupBox = null;
        #endregion

        #region Initialisation

        public override bool Initialise()
        {
            bool success = true;

            try
            {
                _libraryMgmtSession = SessionResolver.Resolve(typeof(IDataDrivenDocumentLibraryMgmtSession),
                                                              "DocumentLibraryDataDrivenMgmtSession")
                    as IDataDrivenDocumentLibraryMgmtSession;

                _distributedSyncMgmtSession = SessionResolver.Resolve(typeof(IDocumentLibraryOnlineSyncMgmtSession),
                                                                      "DocumentLibraryOnlineSyncMgmtSession") as
                    IDocumentLibraryOnlineSyncMgmtSession;

                if (_distributedSyncMgmtSession == null)
                {
                    return false;
                }

                Dictionary<string, string> libSyncMode = _distributedSyncMgmtSession.GetDistributedSyncModes();
                // Returning here happens before the save action is registered and before the list
                // view exists, so nothing is saved for this page.
                if (libSyncMode == null || libSyncMode.Count == 0)
                {
                    return false;
                }

                foreach (string library in libSyncMode.Keys)
                {
                    CMSLogger.Logger.Warn("Found library " + library + " with sync move " + libSyncMode[library]);
                }

                // The save action is registered only after the checks pass.
                // SaveLibrarySyncModeOptions reads _listView, which CreateLibraryModeListView
                // creates on the next line.
                this.RegisterSaveAction(this, SaveLibrarySyncModeOptions);

                this.CreateLibraryModeListView();

                return success;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to Initialise Library Sync Options Dialog", ex);
                return false;
            }
        }

        /// <summary>
        /// Keys are taken from each item's Tag, which holds the library name the session returned,
        /// not the displayed text that went through FixCapitalization.
        /// </summary>
        private void SaveLibrarySyncModeOptions(object args)
        {
            Dictionary<string, string> libSyncModeDict = new Dictionary<string, string>();

            foreach (ListViewItem item in _listView.Items)
            {
                // Dictionary.Add throws on a repeated key, but each Tag comes from a key of one
                // dictionary, so the keys are distinct. Column 1 holds the chosen mode text.
                libSyncModeDict.Add((string)item.Tag, item.SubItems[1].Text);
            }

            _distributedSyncMgmtSession.UpdateDistributedSyncModes(libSyncModeDict);
        }

        private void CreateLibraryModeListView()
        {
            _listViewGroupBox = new GroupBox();
            _listViewGroupBox.Text = "Libraries to synchronize";
            _listViewGroupBox.Dock = DockStyle.Fill;

            _listView = new ListViewEx();
            _listView.GridLines = true;
            _listView.FullRowSelect = true;
            _listView.View = View.Details;
            _listView.Width = this.generalGroupBox.Width;

            ColumnHeader header1 = new ColumnHeader();
            header1.Text = "Library";
            // Each column takes half of the list width, which was copied from the general group
            // box: a 400-pixel box gives two 200-pixel columns. The width is read before docking
            // resizes the list.
            header1.Width = _listView.Width/2;

            ColumnHeader header2 = new ColumnHeader();
            header2.Width = _listView.Width/2;

            header2.Text = "Synchronize Setting";

            _listView.Columns.Add(header1);
            _listView.Columns.Add(header2);

            // The modes are fetched again here instead of reusing the map from Initialise, so the
            // rows show what the session reports at this point.
            Dictionary<string, string> libSyncDict = _distributedSyncMgmtSession.GetDistributedSyncModes();

            List<string> comboboxValues = new List<string>();
            comboboxValues.Add("synchronised");
            comboboxValues.Add("not synchronised");
            comboboxValues.Add("paused");

            int i = 0;
            foreach (string library in libSyncDict.Keys)
            {
                // The row shows a display-cased name but keeps the session's exact name in Tag,
                // and saving sends the Tag back.
                ListViewItem libraryItem = new ListViewItem(StringUtil.FixCapitalization(library));
                libraryItem.Tag = library;
                _listView.Items.Add(libraryItem);
                // The empty sub-item has to exist before AddComboBoxCell targets column 1 of row
                // i. The counter i matches the row index because rows are added in the same order
                // the loop runs.
                libraryItem.SubItems.Add(new ListViewItem.ListViewSubItem());
                _listView.AddComboBoxCell(i, 1, comboboxValues.ToArray());
                libraryItem.SubItems[1].Text = libSyncDict[library];
                i++;
            }

            // The group box is placed at x 41, 5 pixels below the base page's _yLoc.
            _listViewGroupBox.Location = new Point(41, _yLoc + 5);
            this.generalGroupBox.Controls.Add(_listViewGroupBox);

            _listView.Dock = DockStyle.Fill;
            _listViewGroupBox.Controls.Add(_listView);

            _listView.CellTextChanged += new EventHandler(OnListViewCellTextChanged);
        }

        private void OnListViewCellTextChanged(object sender, EventArgs e)
        {
            // Forwards every cell text change to dirtyControl_Click with the same sender and
            // arguments.
            dirtyControl_Click(sender, e);
        }

        #endregion

        #region ACheckBoxOptionsTabPage Implementation

        public override string GetTabName()
        {
            return "Library Sync";
        }

        public override string GetTabTooltip()
        {
            return string.Empty;
        }

        public override string GetTabDescription()
        {
            return string.Empty;
        }

        public override CMS.Ui.Options.OptionsTabType GetOptionsTabType()
        {
            return CMS.Ui.Options.OptionsTabType.General;
        }

        #endregion ACheckBoxOptionsTabPage Implementation
    }
}
