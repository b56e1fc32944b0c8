/*
 * Lets the user review dropped documents before importing them into a folder. AddDocuments fills
 * the list view, double-click renames an entry, and a right-click menu offers email import,
 * attachment splitting and removal. Finish hands every listed document to DragAndDropUiController
 * on a separate thread while a modal progress window holds the form. Each list item's Tag holds
 * its DragAndDropDocument, and rename, popup and import all read that Tag. Window size, position
 * and the link check box are restored from user preferences on load and written back when the form
 * is disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using CMS.Config;
using CMS.Business;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Business.DataDriven;

using CMS.Ui.Controls.Archive.Util;
using CMS.Ui.Preference;
using CMS.Ui.Controls.Dialog;
using CMS.Ui.Scanning.Wizard;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;

namespace CMS.Ui.DragAndDrop
{
    public partial class DragAndDropExplorerForm : Form, IPreference
    {

        #region Constructors

        /// <summary>
        /// The designer layout must exist before CustomInitializeComponent adds the list view to
        /// pnlListView and wires the buttons.
        /// </summary>
        public DragAndDropExplorerForm()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the check box it hides can be shown again
        /// here. Folder and InfoDes go to the import on Finish, while parentDoc is passed only when
        /// the check box is visible and checked.
        /// </summary>
        public DragAndDropExplorerForm(IDDInfoDescriptor infoDes, IFolderInfo fInfo, IDocumentInfo parentDoc)
            : this()
        {
            _infoDes = infoDes;
            Folder = fInfo;
            _parentDoc = parentDoc;

            //set the check edit label
            if (CMSConfigurationSettings.GetConfigBoolean(UiConstants.EXPLORER_DRAG_AS_LINK_KEY, true) && parentDoc != null)
            {
                // The check box appears only when the configuration flag (default true) allows it
                // and there is a parent document. Its "{0}" placeholder becomes the parent's name,
                // e.g. "Link to Contract".
                this.importAsLinkCheckBox.Visible = true;
                this.importAsLinkCheckBox.Text = String.Format(this.importAsLinkCheckBox.Text, parentDoc.Name);
            }
        }


        /// <summary>
        /// Builds what the designer does not: the caption with the current domain, the title texts,
        /// and the ScanDocumentListView that fills pnlListView. Escape and Enter map to Cancel and
        /// Finish through CancelButton and AcceptButton.
        /// </summary>
        private void CustomInitializeComponent()
        {

            this.Text = String.Format("{0} - Document Import - Properties", Business.Domain.DomainManager.Instance.Domain);

            //form title control
            cmsTitleControl1.Title = "Document Import";
            cmsTitleControl1.Description = "Right click on a document to view any actions associated with it.";

            //create list view and add to the list panel
            dropFilesListView = new ScanDocumentListView();
            dropFilesListView.GridLines = true;
            dropFilesListView.FullRowSelect = true;
            dropFilesListView.Dock = DockStyle.Fill;
            this.pnlListView.Controls.Add(dropFilesListView);

            // rename name when user double clicks
            this.dropFilesListView.DoubleClick += new System.EventHandler(this.OnListViewDoubleClick);

            //hide check box by default
            importAsLinkCheckBox.Visible = false;

            // setup popup menu
            dropFilesListView.MouseUp += new MouseEventHandler(this.OnPopup);

            btnCancel.Click += new EventHandler(btnCancel_Click);
            btnFinish.Click += new EventHandler(btnFinish_Click);

            //set accessors
            this.CancelButton = btnCancel;
            this.AcceptButton = btnFinish;
        }
      
        #endregion

        #region Properties

        /// <summary>
        /// Created in CustomInitializeComponent. Each item's Tag carries the DragAndDropDocument it
        /// shows.
        /// </summary>
        private ScanDocumentListView dropFilesListView = null;        
        private IDDInfoDescriptor _infoDes = null;
        private IFolderInfo folderInfo = null;
        /// <summary>
        /// Replaced wholesale by each SavePreferences and LoadPreferences call.
        /// </summary>
        private Dictionary<string, object> _preferences = null;
        private IDocumentInfo _parentDoc = null;
        public IDDInfoDescriptor InfoDes
        {
            get { return _infoDes; }
            set { _infoDes = value; }
        }

        public IFolderInfo Folder
        {
            get { return folderInfo; }
            set { folderInfo = value; }
        }


        #endregion

        #region Events

        void OnListViewDoubleClick(object sender, EventArgs e)
        {

            try
            {
                // Throws when nothing is selected. The exception is caught below and logged, so a
                // double-click on empty space does nothing visible.
                ListViewItem firstSelectedItem = dropFilesListView.SelectedItems[0];

                //exit if user selects no
                RenameDocumentNameSelectorDialog renameDocDialog = new RenameDocumentNameSelectorDialog();
                renameDocDialog.ForceDifferentName = true;
                renameDocDialog.StartPosition = FormStartPosition.CenterScreen;
                renameDocDialog.DocumentName = firstSelectedItem.Text;
                if (renameDocDialog.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                //udpate controler with new name
                firstSelectedItem.Text = renameDocDialog.DocumentName;
                // The document's own name must change too, because Finish imports the
                // DragAndDropDocument objects, not the item text.
                DragAndDropDocument doc = firstSelectedItem.Tag as DragAndDropDocument;
                doc.DocumentName = firstSelectedItem.Text;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }

        }
       
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Gathers the listed documents, starts the import on a separate thread and waits in the
        /// modal progress window. The form then closes whether the import ran or failed.
        /// </summary>
        private void btnFinish_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                //show progress window
                ProgressWindow progressWindow = new ProgressWindow();
                progressWindow.Text = "Importing";
                
                //start upload process with a parameterized thread
                List<DragAndDropDocument> dropDocuments = new List<DragAndDropDocument>();
                foreach (ListViewItem item in dropFilesListView.Items)
                {
                    DragAndDropDocument doc = item.Tag as DragAndDropDocument;
                    // Items whose Tag is not a DragAndDropDocument are left out of the import.
                    if (doc == null)
                        continue;

                    dropDocuments.Add(doc);
                }

                // The receiving method gets one object array, so element order is the contract:
                // folder, progress window, document list, info descriptor, then the parent
                // document to link to or null. A hidden check box passes null even if it is
                // checked.
                object[] parameters = new object[] { Folder, progressWindow, dropDocuments, InfoDes, importAsLinkCheckBox.Visible && importAsLinkCheckBox.Checked ? _parentDoc : null };
                Thread t = new Thread(DragAndDropUiController.Instance.ImportDragAndDropDocuments);
                // The apartment state must be set before Start, because it cannot be changed once
                // the thread is running.
                t.SetApartmentState(ApartmentState.STA);
                t.Start(parameters);

                // ShowDialog keeps this handler waiting until the progress window closes, while
                // the import thread keeps running.
                progressWindow.ShowDialog();

                //close if done
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to import documents.", Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // Reached after success and after a logged failure alike, so the form does not stay
            // open for a retry.
            Close();
        }
        #endregion

        #region Popup Menu

        /// <summary>
        /// Shows the menu only for a right-click with a selected item whose Tag is a
        /// DragAndDropDocument. The commands receive either that first item or the whole list view.
        /// </summary>
        void OnPopup(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            if (dropFilesListView.SelectedItems.Count == 0)
                return;

            ListViewItem firstSelectedItem = dropFilesListView.SelectedItems[0];
            if (firstSelectedItem == null || firstSelectedItem.Tag == null || !(firstSelectedItem.Tag is DragAndDropDocument))
            {
                return;
            }

            // create popup menu
            PopupMenu pm = new PopupMenu();

            //Email
            if ((firstSelectedItem.Tag as DragAndDropDocument).DocumentType == DocumentType.EMAIL)
            {
                ImportEmailMenuCommand ieCommand = new ImportEmailMenuCommand(firstSelectedItem);
                pm.MenuCommands.Add(ieCommand);
                // Splitting is offered only for an email document whose attachments are not yet
                // split and number at least one.
                if (firstSelectedItem.Tag is DragAndDropEmailDocument && !(firstSelectedItem.Tag as DragAndDropEmailDocument).AttachmentsSplit
                    && (firstSelectedItem.Tag as DragAndDropEmailDocument).Attachments.Count > 0)
                {
                    SplitAttachmentMenuCommand sac = new SplitAttachmentMenuCommand(dropFilesListView);
                    pm.MenuCommands.Add(sac);
                }
            }

            // Removal is offered for every document type, not only email.
            RemoveEmailItemMenuCommand reiCommand = new RemoveEmailItemMenuCommand(dropFilesListView);
            pm.MenuCommands.Add(reiCommand);

            // Mouse coordinates are relative to the list view, so they are converted to screen
            // coordinates for the popup.
            pm.TrackPopup(dropFilesListView, dropFilesListView.PointToScreen(new Point(e.X, e.Y)));

        }

        #endregion

        #region Public Methods



        /// <summary>
        /// Add a document to the list
        /// </summary>
        /// <param name="dropDocuments"></param>
        public void AddDocuments(List<DragAndDropDocument> dropDocuments)
        {
            // Null entries are skipped, but a null list itself would throw.
            foreach (DragAndDropDocument dropDoc in dropDocuments)
            {
                if (dropDoc == null)
                {
                    continue;
                }

                dropFilesListView.AddDocument(dropDoc);
            }
        }

        #endregion

        #region IPreference Implementation

        /// <summary>
        /// Joined to "oe.ui.form." to form the key prefix, giving keys such as
        /// "oe.ui.form.dragdropExplorerForm.Width".
        /// </summary>
        private static string P_DRAGDROP_EXPLORER_FORM = "dragdropExplorerForm.";

        /// <summary>
        /// Preferences are applied after base.OnLoad, so the saved size and position override
        /// anything set by Load event handlers.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadPreferences(P_DRAGDROP_EXPLORER_FORM);
        }

        /// <summary>
        /// Called from Dispose. Builds a fresh case-insensitive dictionary and stores only
        /// plausible values. Width and height are kept only when at least a fifth of the primary
        /// screen's working area: with a 1920-pixel-wide area, a width under 384 is not saved.
        /// Coordinates are kept only when greater than zero, so a window at the left or top edge
        /// keeps no X or Y. Any exception is logged and yields false.
        /// </summary>
        public bool SavePreferences(string instance)
        {

            long t = DateTime.Now.Ticks;


            try
            {
                int totalMonitorHeight = Screen.PrimaryScreen.WorkingArea.Height;
                int totalMonitorWidth = Screen.PrimaryScreen.WorkingArea.Width;

                string prefix = "oe.ui.form." + instance;

                // Remove previous search strings
                Preferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

                // Save size and location
                if (!(this.Width < totalMonitorWidth / 5))
                {
                    Preferences.Add(prefix + "Width", this.Width);
                }

                if (!(this.Height < totalMonitorHeight / 5))
                {
                    Preferences.Add(prefix + "Height", this.Height);
                }

                if (this.Location.X > 0)
                {
                    Preferences.Add(prefix + "locationX", this.Location.X);
                }

                if (this.Location.Y > 0)
                {
                    Preferences.Add(prefix + "locationY", this.Location.Y);
                }

                // The check box stores its own state under the prefix plus its control name, apart
                // from the dictionary built here.
                importAsLinkCheckBox.SavePreferences(String.Format("{0}{1}", prefix, importAsLinkCheckBox.Name));

                // Persist preferences
                PreferenceController.Instance.SavePreferences(Preferences);

            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Error saving user preferences for " + instance, ex);
                return false;
            }

            CMSLogger.Logger.Debug("Saved user preferences for " + instance + " in " + new TimeSpan(DateTime.Now.Ticks - t));
            return true;
        }

        /// <summary>
        /// Reads every entry under the prefix and applies it by substring match on the key: Width,
        /// Height, locationX or locationY. Each value is parsed as a string. A non-string or
        /// non-numeric value throws, is logged, and skips only that entry. Always returns true.
        /// </summary>
        public bool LoadPreferences(string instance)
        {

            long t = DateTime.Now.Ticks;

            string prefix = "oe.ui.form." + instance;

            // Load preferences
            Preferences = PreferenceController.Instance.ReadPreferences(prefix);

            //load import as link checkbox
            importAsLinkCheckBox.LoadPreferences(String.Format("{0}{1}", prefix, importAsLinkCheckBox.Name));


            // Position starts from the current location, so a missing locationX or locationY keeps
            // the current coordinate. Location is reassigned after every entry.
            Point p = this.Location;
            foreach (System.Collections.Generic.KeyValuePair<string, object> kvp in Preferences)
            {
                try
                {
                    if (kvp.Key.Contains("Width"))
                    {
                        int width = int.Parse(kvp.Value as string);
                        this.Width = width;
                    }
                    else if (kvp.Key.Contains("Height"))
                    {
                        int height = int.Parse(kvp.Value as string);
                        this.Height = height;
                    }
                    else if (kvp.Key.Contains("locationX"))
                    {
                        p.X = int.Parse(kvp.Value as string);
                    }
                    else if (kvp.Key.Contains("locationY"))
                    {
                        p.Y = int.Parse(kvp.Value as string);
                    }


                    this.Location = p;
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error("Failed to load list view user preferences for " + kvp.Key, ex);
                }
            }

            CMSLogger.Logger.Debug("Loaded user preferences for " + instance + " in " + new TimeSpan(DateTime.Now.Ticks - t));
            return true;
        }

        public Dictionary<string, object> Preferences
        {
            get { return this._preferences; }
            set { this._preferences = value; }
        }

        #endregion
    }
}
