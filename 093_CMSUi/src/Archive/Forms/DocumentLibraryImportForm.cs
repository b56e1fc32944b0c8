/*
 * Drives a four-page wizard that turns templates chosen from a document library into new documents
 * in a folder of the current record. The templates come from a library tree, from library search
 * results or from a preset list. Page moves pass through OnWizardPageLeave, which skips pages that
 * have nothing to show, and OnWizardPageEnter, which builds each page's content on first entry.
 * The flags tagsLoaded, documentNamesLoaded, mergeDocumentsLoaded and loadChanges record what has
 * been built, and OnTemplateChecked resets them whenever the selection changes. Finish runs
 * OnCreate, normally OnDefaultCreate, which validates, saves the chosen data changes and starts an
 * STA worker thread that creates the documents. Tag values are read on two worker threads while a
 * modal progress window blocks the UI thread.
 */
using CMS.Business.Archive;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.DataDriven.Case;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.OfficeAddIn;
using CMS.Business.Relations;
using CMS.Business.Search;
using CMS.Business.Security.Shared;
using CMS.Business.Tag;
using CMS.Business.Tag.Language;
using CMS.Config;
using CMS.Document.Ui;
using CMS.Security;
using CMS.Ui.Controller;
using CMS.Ui.DataDriven.Render;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Doc.Email;
using CMS.Ui.Doc.Images;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Notification;
using CMS.Ui.Office.AddIns;
using CMS.Ui.Preference;
using CMS.Ui.Search;
using CMS.Ui.Shared;
using CMS.Ui.Status;
using CMS.Ui.Tag;
using CMS.Ui.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace CMS.Ui.Archive.Forms
{
    public partial class DocumentLibraryImportForm : CMSWizard, IDocumentLibraryImportForm
    {
        /// <summary>
        /// Signature of the Finish action. OnFinishClick closes the form only when the handler
        /// returns OK or Cancel, so returning None keeps the wizard open, for example after sending
        /// the user back to the tag page.
        /// </summary>
        public delegate DialogResult CreateHandler(DocumentLibraryImportForm form);

        public const string SEARCHWINDOWPREFERENCE = "LibraryImportSearchResultsPanel";

        private const string DOC_EXPLORER_PREF_KEY = "oe.ui.treelist.documentExplorerList";
        private const string DOC_EXPLORER_SORT_COLUMN_PREF_KEY = "oe.ui.treelist.documentExplorerList.Sort.Order";
        private const string DOC_EXPLORER_SORT_ORDER_PREF_KEY = "oe.ui.treelist.documentExplorerList.Sort.Column";

        /// <summary>
        /// CustomInitializeComponent sets this to OnDefaultCreate, and callers may replace it after
        /// construction. OnFinishClick calls it without a null check, so it must stay assigned.
        /// </summary>
        public CreateHandler OnCreate;

        /// <summary>
        /// Written by AsyncAddDocuments and, through its ref parameter, by DoConvertToEmail. It
        /// carries the id that links a created email document to its registered conversation and
        /// keeps its last value from one loop iteration to the next.
        /// </summary>
        private Guid conversationId = Guid.Empty;

        /// <summary>
        /// Set only by the second constructor and read in OnLoad, which selects the first combo
        /// item whose name matches it exactly, case included. When it is empty, the selection comes
        /// from the combo box's saved preferences.
        /// </summary>
        private string selectLibraryName = string.Empty;

        private ISearchViewController searchController = null;
        private ISearchTextBox searchTextBox = null;
        /// <summary>
        /// InitializeComponent first stores a zero-height panel here. CustomInitializeComponent
        /// then replaces the field with a fill-docked Panel that hosts listSearchPanel. That
        /// panel's Enabled flag is the switch that makes SelectedDocuments and SelectedTagDocuments
        /// read search results instead of the tree.
        /// </summary>
        private Panel searchResultsPanel = null;
        private ListSearchPanel listSearchPanel = null;

        /// <summary>
        /// Record that the documents are created for. It is passed to the server calls, to the
        /// email lookup and to tag resolution, and the InfoDes setter also copies it to
        /// tagValueControl.
        /// </summary>
        private IDDInfoDescriptor infoDes = null;
        /// <summary>
        /// Optional second descriptor. When it is non-null, _LoadTagsFromTextReplacements passes it
        /// to GetTextReplacementObject together with InfoDes.
        /// </summary>
        private IDDInfoDescriptor subInfoDes = null;
        /// <summary>
        /// Preset templates supplied through Documents. When the list is non-empty at OnLoad, the
        /// library tree is replaced by a DocumentExplorerListView that shows them.
        /// </summary>
        private List<IDocumentInfo> documents = null;
        /// <summary>
        /// Set through Mandatory. When true, every preset document is used and the list has no
        /// checkboxes. When false, only checked documents are used, and finishing with none checked
        /// closes the form without creating anything.
        /// </summary>
        private bool createAll = true;
        /// <summary>
        /// When true, AddDocuments shows a modal progress window until the worker thread ends. When
        /// false, the thread gets a null progress callback and opens each document as soon as it is
        /// created.
        /// </summary>
        private bool waitForFinish = false;
        /// <summary>
        /// When true, each created document is checked out to the logged-on user. AsyncAddDocuments
        /// also checks documents out when saving as email, whatever this holds.
        /// </summary>
        private bool checkedOut = true;
        /// <summary>
        /// Exposed as Open. It is combined with the cms.template.action.open setting to decide
        /// whether created documents are opened or announced.
        /// </summary>
        private bool openAfterCreate = true;

        /// <summary>
        /// Null unless OnLoad built the preset list. Its presence makes SelectedDocuments read the
        /// list instead of documentLibraryTreeView.
        /// </summary>
        private DocumentExplorerListView documentExplorerListView = null;
        /// <summary>
        /// Created in CustomInitializeComponent and placed on the tag page. It holds the tag
        /// values, the answers and the data-driven changes that the summary page lists.
        /// </summary>
        private TagValueControl tagValueControl = null;

        /// <summary>
        /// Set by LoadDocumentNames, even after a failure. ValidateDataLoaded reads it to skip
        /// rebuilding names when not merging.
        /// </summary>
        private bool documentNamesLoaded = false;
        private bool mergeDocumentsLoaded = false;
        /// <summary>
        /// ValidateDataLoaded loads the summary while this is false. In the shown code it is set
        /// only in LoadSummary's catch block, so the summary is otherwise rebuilt on each
        /// validation.
        /// </summary>
        private bool summaryLoaded = false;

        /// <summary>
        /// Library currently chosen in the combo box. It is null until a selection is made, and
        /// HasTags, DocumentHasTags and the progress titles read its members, so a library must be
        /// selected before tags are checked or documents are added.
        /// </summary>
        private IDocumentLibraryInfo documentLibraryInfo = null;
        /// <summary>
        /// Tags read from the selected templates. The loader thread fills it, and _UpdateTagValues
        /// and LoadDocumentNames replace it with tagValueControl.Tags. OnTemplateChecked sets it to
        /// null, so a changed selection forces a fresh read.
        /// </summary>
        private List<ITag> tags = null;
        /// <summary>
        /// Replacement values for the current record. It is built from the tags by
        /// _LoadTagsFromTextReplacements, padded and matched against the tag tree, and also exposed
        /// for callers.
        /// </summary>
        private TextReplacementObject textReplacementObject = null;
        /// <summary>
        /// The shown code only appends to it: each created or merged document is added by the
        /// worker threads. AssembledDocuments exposes it to callers after the wizard closes.
        /// </summary>
        private List<IDocumentInfo> assembledDocuments = new List<IDocumentInfo>();
        /// <summary>
        /// Mirrors the CanProceed and CannotProceed events of tagValueControl. Both
        /// CanProgressToNext and CanProgressToFinish require it, and a selection change resets it
        /// to true.
        /// </summary>
        private bool tagValueCanProceed = true;
        /// <summary>
        /// True once tags have been read for the current selection, with none found or after a
        /// failed read. _UpdateTagValues does nothing once it is set.
        /// </summary>
        private bool tagsLoaded = false;
        /// <summary>
        /// While true, OnChangedAttributeChanged ignores check events, so filling the change and
        /// answer trees does not cascade checks.
        /// </summary>
        private bool loadingChanges = false;
        /// <summary>
        /// Set when a tag value changes or the selection changes. LoadSummary rebuilds the change
        /// and answer trees only while it is true and clears it afterwards.
        /// </summary>
        private bool loadChanges = false;

        /// <summary>
        /// Backing value of AllowSelectionChange. OnLoad reads it, together with a single mandatory
        /// preset document, to jump straight to the tag page.
        /// </summary>
        private bool allowSelectionChange = true;

        /// <summary>
        /// Built in CustomInitializeComponent below the tag control. Its state is copied to
        /// tagValueControl.ShowDetails and persisted under "{Name}.showdetailscheckbox".
        /// </summary>
        private CMSPreferenceCheckBox showDetailsCheckBox = null;

        /// <summary>
        /// Exist only when cms.document.preview.enabled was true during construction. The preview
        /// handlers and OnLoad check for null before using them.
        /// </summary>
        private DocumentPreviewControl preview = null;
        private CMSPreferencePanel previewPanel = null;

        /// <summary>
        /// Set to true by OnFinishClick just before OnCreate runs, and reset by Next and Back.
        /// OnDefaultCreate passes it to ValidateDataLoaded so Finish can go ahead without showing
        /// the tag page when every value is already filled.
        /// </summary>
        public bool finishedClicked = false;
        /// <summary>
        /// Recipient lists kept by OnEmailRecipientChanged from the grid's To, Cc and Bcc boxes.
        /// AddDocuments copies their Email strings only when Save as Email is checked.
        /// </summary>
        private List<EmailDetails> to = new List<EmailDetails>();
        private List<EmailDetails> cc = new List<EmailDetails>();
        private List<EmailDetails> bcc = new List<EmailDetails>();

        /// <summary>
        /// Re-entry guard for LoadTagsFromTextReplacements. ShowDialog pumps messages, so wizard
        /// events can arrive while the tags are still being compiled.
        /// </summary>
        private bool loadingTags = false;

        /// <summary>
        /// A tag is dropped when its Data contains any of these strings, using a case-sensitive
        /// Contains. The filter is applied both after reading tags and in LoadDocumentNames.
        /// </summary>
        private static List<String> tagsToExclude = new List<string> { "signhere" };

        /// <summary>
        /// Returns the live list, which is null before tags are read and again after each selection
        /// change.
        /// </summary>
        public List<ITag> Tags
        {
            get
            {
                return tags;
            }
        }

        public CMS.Ui.Doc.Folder.InfoFolder Folder
        {
            // Builds a new InfoFolder on each read. Its folder is null until a folder is selected
            // in folderTreeView.
            get { return new CMS.Ui.Doc.Folder.InfoFolder(InfoDes, folderTreeView.SelectedFolder); }
            set
            {
                // Assigning the folder that is already selected, compared by ID, returns at once
                // and leaves InfoDes and the title unchanged. The value and its Folder must be
                // non-null, because both are dereferenced here.
                if (folderTreeView.SelectedFolder != null && folderTreeView.SelectedFolder.ID == value.Folder.ID)
                {
                    return;
                }

                // The form's descriptor and the folder tree's descriptor are set together, so tag
                // loading and folder browsing refer to the same record.
                InfoDes = value.InfoDescriptor;
                folderTreeView.InfoDes = value.InfoDescriptor;
                folderTreeView.SelectedFolder = value.Folder;
                Text = string.Format("Add From Library - {0}", value.InfoDescriptor.Name);
            }
        }

        public TextReplacementObject TextReplacementObject { get { return textReplacementObject; } set { textReplacementObject = value; } }

        /// <summary>
        /// Write-only. It must be assigned before the form loads, because only OnLoad reads it.
        /// </summary>
        public List<IDocumentInfo> Documents { set { documents = value; } }

        public List<IDocumentInfo> AssembledDocuments { get { return assembledDocuments; } }

        /// <summary>
        /// The setter hides the search box and enables or disables the library combo in one chained
        /// assignment. When selection is locked, the user can neither switch library nor search.
        /// </summary>
        public bool AllowSelectionChange
        {
            get { return allowSelectionChange; }
            set
            {
                (searchTextBox as Control).Visible =
                    documentLibraryComboBox.Enabled = allowSelectionChange = value;
            }
        }

        public bool WaitForFinish
        {
            set { waitForFinish = value; }
        }

        /// <summary>
        /// Stores the value in createAll. See that field for its effect on the preset list and on
        /// an empty selection.
        /// </summary>
        public bool Mandatory
        {
            set { createAll = value; }
        }

        public bool CheckedOut
        {
            get { return checkedOut; }
            set { checkedOut = value; }
        }

        public bool Open
        {
            get { return openAfterCreate; }
            set { openAfterCreate = value; }
        }

        /// <summary>
        /// Reads the selection from one of three places in turn: checked search results while
        /// search is active, the library tree when there is no preset list, and otherwise the
        /// preset list (all items when mandatory, only checked items when not). Buttons and page
        /// logic read it many times.
        /// </summary>
        public List<IDocumentInfo> SelectedDocuments
        {
            get
            {
                // Search mode is detected by the results panel being enabled, which OnSearch sets
                // and OnSearchClear and OnDocumentLibraryChanged clear.
                if (listSearchPanel != null && searchResultsPanel.Enabled)
                {
                    List<IDDInfoDescriptor> docIds = listSearchPanel.CheckedItems;
                    List<IDocumentInfo> docInfos = new List<IDocumentInfo>();

                    foreach (IDDInfoDescriptor descriptor in docIds)
                    {
                        // Each read fetches every checked result from the server again. Ids that
                        // return null are skipped, so the count can be lower than the number of
                        // checked rows.
                        IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(descriptor.ID, null);

                        if (doc != null)
                        {
                            docInfos.Add(doc);
                        }
                    }
                    return docInfos;
                }
                else if (documentExplorerListView == null)
                {
                    return documentLibraryTreeView.SelectedDocuments;
                }
                // With createAll, every preset document is returned whatever its check state.
                return createAll ? documentExplorerListView.Documents : documentExplorerListView.CheckedDocuments;
            }
        }

        /// <summary>
        /// Returns selected documents within document library, also additional selected folders within the library are searched for documents of the appropriate type
        /// </summary>
        /// <returns>List<IDocumentInfo> of selected documents</returns>
        public List<IDocumentInfo> SelectedTagDocuments
        {
            // Used when reading tags. Outside search mode it delegates to the tree's or the list's
            // own tag-document property.
            get
            {
                if (listSearchPanel != null && searchResultsPanel.Enabled)
                {
                    List<IDDInfoDescriptor> docIds = listSearchPanel.CheckedItems;
                    // Keyed by document ID, so a document checked twice appears once, and a parent
                    // can be swapped for its child by key.
                    Dictionary<int, IDocumentInfo> docInfos = new Dictionary<int, IDocumentInfo>();
                    List<int> documentIDs = new List<int>();

                    foreach (IDDInfoDescriptor descriptor in docIds)
                    {
                        IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(descriptor.ID, null);

                        if (doc != null)
                        {
                            docInfos[doc.ID] = doc;
                            documentIDs.Add(doc.ID);
                        }
                    }

                    // Ids returned here that were not among the checked documents are skipped, so
                    // only checked parents are examined for a tag child.
                    foreach (int docId in DocumentMgmtSessionSingleton.MasterSession.GetDocumentWithChildren(documentIDs))
                    {
                        if (!docInfos.ContainsKey(docId))
                        {
                            continue;
                        }
                        List<IDocumentInfo> subDocInfos = DocumentMgmtSessionSingleton.MasterSession.GetChildDocuments(docId, false);
                        // A parent with exactly one child whose base name is "Tags", compared
                        // case-insensitively, is replaced by that child. Example: parent
                        // "Letter.docx" with the single child "TAGS.xml" yields the child, renamed
                        // "Letter.xml".
                        if (subDocInfos.Count == 1 &&
                            string.Compare(FileSystemLayer.GetFileNameWithoutExtension(subDocInfos[0].Name), "Tags", true) == 0)
                        {
                            // This renames the child object that GetChildDocuments returned.
                            subDocInfos[0].Name = string.Format("{0}{1}", FileSystemLayer.GetFileNameWithoutExtension(docInfos[docId].Name), FileSystemLayer.GetExtension(subDocInfos[0].Name));
                            docInfos.Remove(docId);
                            docInfos[subDocInfos[0].ID] = subDocInfos[0];
                        }
                    }
                    // Order follows the dictionary's values, not the order in which items were
                    // checked.
                    return new List<IDocumentInfo>(docInfos.Values);
                }
                else if (documentExplorerListView == null)
                {
                    return documentLibraryTreeView.SelectedTagDocuments;
                }
                return createAll ? documentExplorerListView.TagDocuments : documentExplorerListView.CheckedTagDocuments;
            }
        }

        /// <summary>
        /// Passes straight through to the library tree, so it has no effect on search results or on
        /// the preset list.
        /// </summary>
        public string Filter
        {
            get { return documentLibraryTreeView.Filter; }

            set { documentLibraryTreeView.Filter = value; }
        }

        public TagValueControl TagValueControl { get { return tagValueControl; } }

        public TreeView ChangesTreeView { get { return changesTreeView; } }

        public TreeView AnswersTreeView { get { return answersTreeView; } }

        public IDataDrivenInfo DocumentLibrary
        {
            get
            {
                return documentLibraryInfo;
            }
            set
            {
                // A null assignment is ignored and the current library stays selected.
                if (value == null)
                {
                    return;
                }
                // Selecting the item raises OnDocumentLibraryChanged, which sets
                // documentLibraryInfo and reloads the tree. The getter therefore reflects the
                // combo box only after that handler has run.
                documentLibraryComboBox.SelectedItem = value;
            }
        }

        public ListView DocumentNameListView { get { return documentNameListView; } }

        public IDDInfoDescriptor InfoDes
        {
            get { return infoDes; }
            set
            {
                // Also passed to tagValueControl once it exists, so tag evaluation uses the same
                // record.
                infoDes = value;
                if (tagValueControl != null)
                    tagValueControl.Info = value;
            }
        }

        public IDDInfoDescriptor SubInfoDes
        {
            get { return subInfoDes; }
            set { subInfoDes = value; }
        }

        public DocumentLibraryImportForm()
        {
            // InitializeComponent must run first, because CustomInitializeComponent adds controls
            // to the panels and pages it creates.
            InitializeComponent();

            CustomInitializeComponent();
        }

        public DocumentLibraryImportForm(string selectLibraryName)
        {
            // Stored before the controls are built. It is read only later, in OnLoad.
            this.selectLibraryName = selectLibraryName;
            InitializeComponent();

            CustomInitializeComponent();
        }

        /// <summary>
        /// Wires the tree, list and tag events and builds the tag page's Show Details bar. It fills
        /// the library combo with libraries the user may retrieve. A feature library is added only
        /// when its name equals the logged-on user's ID and personal libraries are enabled, and
        /// then as a renamed deep copy so the cached entry stays unchanged. It then adds the search
        /// box and results panel, the optional preview, the document search controller, the
        /// OnDefaultCreate handler and the Name/Email/To/Cc/Bcc recipient grid.
        /// </summary>
        private void CustomInitializeComponent()
        {
            folderTreeView.AfterSelect += AfterFolderSelected;
            documentLibraryTreeView.CheckAllChildNodes = CMSConfigurationSettings.GetConfigBoolean("cms.doc.import.checkchildnodes", false);
            documentLibraryTreeView.OpenOnDoubleClick = CMSConfigurationSettings.GetConfigBoolean("cms.template.addfromlibrary.open", true);
            documentLibraryTreeView.AfterCheck += AfterTemplateChecked;
            documentNameListView.DoubleClick += OnRenameClicked;
            documentNameListView.KeyDown += OnDocumentNameKeyDown;

            // Tag Replacement stuff
            tagValueControl = new TagValueControl();
            tagValueControl.Dock = DockStyle.Fill;
            tagValueControl.CannotProceed += TagValueCannotProceed;
            tagValueControl.CanProceed += TagValueCanProceed;
            tagValueControl.NeedsInputChanged += OnTagValueNeedsInputChanged;
            tagValueControl.ValueChanged += OnTagValueChanged;
            replacementCentrePanel.Controls.Add(tagValueControl);

            Panel panel = new Panel();
            panel.Size = new System.Drawing.Size(100, 23);
            panel.Dock = DockStyle.Bottom;
            replacementCentrePanel.Controls.Add(panel);

            showDetailsCheckBox = new CMSPreferenceCheckBox();
            showDetailsCheckBox.Size = new System.Drawing.Size(100, 23);
            showDetailsCheckBox.Properties.AutoWidth = true;
            showDetailsCheckBox.Text = "Show Details";
            showDetailsCheckBox.Location = new System.Drawing.Point(4, 0);
            showDetailsCheckBox.Checked = true;
            showDetailsCheckBox.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            showDetailsCheckBox.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            showDetailsCheckBox.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            panel.Controls.Add(showDetailsCheckBox);
            showDetailsCheckBox.LoadPreferences(string.Format("{0}.showdetailscheckbox", Name));
            showDetailsCheckBox.CheckedChanged += OnShowDetailsCheckChanged;

            // Load the library combo box
            List<IDocumentLibraryInfo> libraries = new List<IDocumentLibraryInfo>(DocumentLibraryUtil.Instance.LibraryCache.Values);
            for (int i = 0; i < libraries.Count; i++)
            {
                IDocumentLibraryInfo docLibInfo = libraries[i];
                if (docLibInfo.IsFeature)
                {
                    // Is this the logged on users library?
                    if (string.Compare(docLibInfo.Name, Convert.ToString(Authentication.Instance.LoggedOnUser.ID), true) != 0 ||
                        !CMSConfigurationSettings.GetConfigBoolean("cms.enable.personal.library", false))
                        continue;
                    // Until this is 'personalised'
                    docLibInfo = EntityUtil.DeepCopy<IDocumentLibraryInfo>(docLibInfo);
                    docLibInfo.Name = string.Format("{0}'s Library", Authentication.Instance.LoggedOnUser.FriendlyName);
                }

                DocumentLibraryInfoDescriptor descriptor = new DocumentLibraryInfoDescriptor(docLibInfo);
                if (SecurityContextManager.Instance.IsSupported(descriptor, new DocumentLibraryUri(descriptor),
                    Authentication.Instance.LoggedOnUser, SecurityContextManager.SecurityAction.RETRIEVE,
                    "Library") != SecurityContext.Allow)
                    continue;

                // Add the library
                documentLibraryComboBox.Items.Add(docLibInfo);
            }

            // Append a search bar to the end of the documentLibraryComboBox control
            searchTextBox = new SearchTextBox();
            librarySelectionPanel.Controls.Add(searchTextBox as Control);
            searchTextBox.Search += OnSearch;
            searchTextBox.ClearSearch += OnSearchClear;
            (searchTextBox as Control).Location = new System.Drawing.Point(librarySelectionPanel.Width - ((searchTextBox as Control).Width + 4), documentLibraryComboBox.Location.Y);
            (searchTextBox as Control).Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            (searchTextBox as Control).TabIndex = 3;
            searchTextBox.ShowOptions = false;

            // Add result panel
            searchResultsPanel = new Panel();
            searchResultsPanel.Dock = DockStyle.Fill;
            searchResultsPanel.Visible = searchResultsPanel.Enabled = false;
            templateTreeViewPanel.Controls.Add(searchResultsPanel);

            if (CMSConfigurationSettings.GetConfigBoolean("cms.document.preview.enabled", false))
            {
                Splitter splitter = new Splitter();
                splitter.Dock = DockStyle.Bottom;
                templateTreeViewPanel.Controls.Add(splitter);

                previewPanel = new CMSPreferencePanel();
                previewPanel.Dock = DockStyle.Bottom;
                previewPanel.Size = new System.Drawing.Size(100, 50);
                preview = new DocumentPreviewControl();
                preview.Dock = DockStyle.Fill;
                previewPanel.Controls.Add(preview);

                templateTreeViewPanel.Controls.Add(previewPanel);
                previewPanel.LoadPreferences(string.Format("{0}.previewpanel", Name));

                documentLibraryTreeView.AfterSelect += OnTemplatedSelected;
                documentLibraryTreeView.AfterCheck += OnTemplateChecked;
            }

            // Add search panel as soon as there are types that are searchable
            searchController = new SearchViewController();
            searchController.SearchTypes.Add(new SearchType(Business.DefaultInfoTypes.Instance.DocumentType));
            listSearchPanel = new ListSearchPanel(searchController, true);
            listSearchPanel.CheckBoxes = true;
            listSearchPanel.Dock = DockStyle.Fill;
            listSearchPanel.ItemCheckChanged += OnSearchItemCheckChanged;
            searchController.View = listSearchPanel;
            searchController.SearchTextBox = searchTextBox;
            searchResultsPanel.Controls.Add(listSearchPanel);

            createAsEmailCheckBox.Visible = CMSConfigurationSettings.RemoteAppSettings.GetConfigBoolean("cms.office.bridge.enabled", true);

            OnCreate = OnDefaultCreate;

            emailControl.Dock = DockStyle.Fill;
            emailControl.MainView = emailView;
            emailControl.Name = "control";
            emailControl.Size = new System.Drawing.Size(575, 377);
            emailControl.TabIndex = 0;
            emailControl.ViewCollection.AddRange(
            new DevExpress.XtraGrid.Views.Base.BaseView[] {
                this.emailView});
            emailView.GridControl = emailControl;

            emailView.Name = "emailView";

            DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit checkEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            emailControl.RepositoryItems.Add(checkEdit);

            DevExpress.XtraGrid.Columns.GridColumn column = emailView.Columns.AddField("Name");
            column.Visible = true;
            column.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            column.UnboundType = DevExpress.Data.UnboundColumnType.String;

            column = emailView.Columns.AddField("Email");
            column.Visible = true;
            column.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            column.UnboundType = DevExpress.Data.UnboundColumnType.String;
            
            column = emailView.Columns.AddField("To");
            column.Visible = true;
            column.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
            column.ColumnEdit = checkEdit;

            column = emailView.Columns.AddField("Cc");
            column.Visible = true;
            column.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
            column.ColumnEdit = checkEdit;

            column = emailView.Columns.AddField("Bcc");
            column.Visible = true;
            column.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
            column.ColumnEdit = checkEdit;

            recipientPanel.Controls.Add(emailControl);
        }

        /// <summary>
        /// Keeps the tag control's detail view in step with the checkbox. _UpdateTagValues copies
        /// the same state when tags are reloaded.
        /// </summary>
        private void OnShowDetailsCheckChanged(object sender, EventArgs e)
        {
            tagValueControl.ShowDetails = showDetailsCheckBox.Checked;
        }
        /// <summary>
        /// Raised by tagValueControl once its values allow moving on. The button states are
        /// recomputed from the new flag.
        /// </summary>
        private void TagValueCanProceed(object sender, EventArgs e)
        {
            tagValueCanProceed = true;
            CanProgressToFinish();
            CanProgressToNext();
        }

        /// <summary>
        /// Raised when a required value is missing. Clearing the flag disables both Next and Finish
        /// until CanProceed is raised.
        /// </summary>
        private void TagValueCannotProceed(object sender, EventArgs e)
        {
            tagValueCanProceed = false;
            CanProgressToFinish();
            CanProgressToNext();
        }

        private void OnTagValueNeedsInputChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Marks the summary's change and answer trees as out of date, so LoadSummary rebuilds them
        /// on the next visit.
        /// </summary>
        private void OnTagValueChanged(object sender, EventArgs e)
        {
            loadChanges = true;
        }

        /// <summary>
        /// Runs a document search and switches the template area to the results, which also
        /// switches SelectedDocuments to the checked results. The query holds one bracketed group
        /// per library listed in the combo box, not only the selected one, each pairing that
        /// library's INFOID with the user's text.
        /// </summary>
        private void OnSearch(object sender, EventArgs e)
        {
            SearchTextParser parser = new SearchTextParser();
            // With no library selected, the search is not run and the tree stays visible.
            if (documentLibraryInfo == null)
                return;

            // Add library ref caluse
            foreach (IDocumentLibraryInfo libInfo in documentLibraryComboBox.Items)
            {
                parser.OpenBracket();

                parser.Add("INFOID", libInfo.ID.ToString(), SearchFieldsAppendType.ANY_WORDS);
                parser.PadddedAnd();
                parser.OpenBracket();
                parser.Add(searchTextBox.Text);
                parser.CloseBracket();

                parser.CloseBracket();
            }

            // Only the document type is searched.
            searchController.PerformSearch(parser.Text, new List<SearchType>() { new SearchType(Business.DefaultInfoTypes.Instance.DocumentType) }, new List<string>(0), false);

            // Enabling the panel is what SelectedDocuments tests to decide that search mode is
            // active.
            searchResultsPanel.Visible = searchResultsPanel.Enabled = true;
            documentLibraryTreeView.Visible = false;
        }
        private void OnSearchClear(object sender, EventArgs e)
        {
            try
            {
                // A failure while clearing is only logged. The panel then stays in whatever state
                // it had reached.
                searchController.ClearSearch();

                searchResultsPanel.Visible = searchResultsPanel.Enabled = false;
                documentLibraryTreeView.Visible = true;
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
            }
        }
        /// <summary>
        /// Recomputes Next and Finish, since the merge choice changes which pages follow.
        /// </summary>
        private void OnMergeCheckChanged(object sender, EventArgs e)
        {
            CanProgressToNext();
            CanProgressToFinish();
        }

        /// <summary>
        /// A selected folder is required for both Next and Finish, so the buttons are recomputed on
        /// each folder change.
        /// </summary>
        private void AfterFolderSelected(object sender, TreeViewEventArgs e)
        {
            CanProgressToNext();
            CanProgressToFinish();
        }

        /// <summary>
        /// Checking a search result resets the wizard state in the same way as checking a tree
        /// node.
        /// </summary>
        private void OnSearchItemCheckChanged(IDDInfoDescriptor oid, bool isChecked)
        {
            OnTemplateChecked();
        }

        /// <summary>
        /// Raised for the preset list. It is attached only after OnLoad has checked every item, so
        /// the initial checks do not fire it.
        /// </summary>
        private void OnDocumentChecked(object sender, ItemCheckedEventArgs e)
        {
            tagsLoaded = false;
            CanProgressToNext();
            CanProgressToFinish();
            OnTemplateChecked();
        }

        #region "Document Template Preview"

        /// <summary>
        /// Attached only when previews are enabled, but the setting is read again on each call.
        /// Folder nodes are not DocumentTreeNode, so they show no preview.
        /// </summary>
        private void OnTemplatedSelected(object sender, TreeViewEventArgs e)
        {
            if (!CMSConfigurationSettings.GetConfigBoolean("cms.document.preview.enabled", false))
            {
                return;
            }
            DocumentExplorerTreeView.DocumentTreeNode node = e.Node as DocumentExplorerTreeView.DocumentTreeNode;
            if (preview != null && node != null)
            {
                preview.OpenPreview(node.Document);
            }
        }

        /// <summary>
        /// Overload for the tree's AfterCheck that only updates the preview. The parameterless
        /// OnTemplateChecked below performs the selection reset.
        /// </summary>
        private void OnTemplateChecked(object sender, TreeViewEventArgs e)
        {
            if (!CMSConfigurationSettings.GetConfigBoolean("cms.document.preview.enabled", false))
            {
                return;
            }
            DocumentExplorerTreeView.DocumentTreeNode node = e.Node as DocumentExplorerTreeView.DocumentTreeNode;
            if (preview != null && node != null)
            {
                preview.OpenPreview(node.Document);
            }
        }
        #endregion

        /// <summary>
        /// Attached to the tree's AfterCheck whatever the preview setting, so every check in the
        /// tree resets the tag, name and change state.
        /// </summary>
        private void AfterTemplateChecked(object sender, TreeViewEventArgs e)
        {
            OnTemplateChecked();
        }

        /// <summary>
        /// Recomputes the merge and email options and discards everything built for the previous
        /// selection, so the pages rebuild for the new one. Merge needs at least two documents and
        /// email at least one. Both are then disabled when any document cannot be collated or uses
        /// a different handler from the one before it. Only Enabled is changed here, not Checked.
        /// </summary>
        private void OnTemplateChecked()
        {
            List<IDocumentInfo> documents = SelectedDocuments;
            mergeCheckBox.Enabled = documents.Count > 1;
            createAsEmailCheckBox.Enabled = documents.Count > 0;

            IDocumentAssemblyFileTypeUiHandler handler = null;
            foreach (IDocumentInfo documentInfo in documents)
            {
                // The handler is compared by reference with the previous document's. Example:
                // three documents handled by H, H and K disable both boxes at the third. A single
                // document is disabled only when it cannot be collated.
                if (!DocumentAssemblyFileTypeHandlerUiManager.Instance[documentInfo].CanCollate(documentInfo) ||
                    (handler != null && handler != DocumentAssemblyFileTypeHandlerUiManager.Instance[documentInfo]))
                {
                    mergeCheckBox.Enabled = createAsEmailCheckBox.Enabled = false;
                }
                handler = DocumentAssemblyFileTypeHandlerUiManager.Instance[documentInfo];
            }

            // Clearing tags and tagsLoaded makes the next move from the template page read tags
            // again.
            tags = null;
            tagsLoaded = false;
            tagValueCanProceed = true;
            if (tagValueControl != null)
            {
                tagValueControl.Clear();
                tagValueControl.DiscardChanges();
            }

            // The summary must rebuild its change and answer trees after the selection changes.
            loadChanges = true;

            // The names are rebuilt by LoadDocumentNames. Renames made for the old selection are
            // dropped here.
            documentNameListView.Items.Clear();
            changesTreeView.Nodes.Clear();

            tagValueControl.Changes.Clear();

            CanProgressToNext();
            CanProgressToFinish();
        }

        private void OnDocumentLibraryChanged(object sender, EventArgs e)
        {
            // Next stays disabled until the selection and button checks run again for the new
            // library.
            wizardControl.NextButton.Enabled = false;
            // Merge is switched off and unchecked, so a merge choice does not carry over to
            // another library.
            mergeCheckBox.Enabled = mergeCheckBox.Checked = false;

            // The `as` cast yields null when nothing is selected, which OnSearch and the tag
            // checks treat as no library.
            documentLibraryInfo = documentLibraryComboBox.SelectedItem as IDocumentLibraryInfo;

            // An active search with text is re-run. Otherwise search mode is closed and the tree
            // is pointed at the new library.
            if (searchResultsPanel.Visible && !string.IsNullOrEmpty(searchTextBox.Text))
            {
                OnSearch(this, EventArgs.Empty);
            }
            else
            {
                if (searchResultsPanel.Visible)
                {
                    searchController.ClearSearch();
                    searchResultsPanel.Enabled = searchResultsPanel.Visible = false;
                    documentLibraryTreeView.Visible = true;
                }
                // Giving the tree a new descriptor makes it show the selected library.
                documentLibraryTreeView.InfoDes = new DocumentLibraryInfoDescriptor(documentLibraryInfo);
            }
        }

        /// <summary>
        /// Return and F2 rename the selected document, as double-click does.
        /// </summary>
        private void OnDocumentNameKeyDown(object sender, KeyEventArgs e)
        {
            // Rename the document
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.F2)
            {
                OnRenameDocument();
            }
        }

        private void OnRenameClicked(object sender, EventArgs e)
        {
            OnRenameDocument();
        }

        private void OnRenameDocument()
        {
            // Acts only when exactly one row is selected. The list allows only one selected row.
            if (documentNameListView.SelectedItems.Count != 1)
            {
                return;
            }
            Ui.Controls.Archive.Util.RenameDocumentNameSelectorDialog form = new Ui.Controls.Archive.Util.RenameDocumentNameSelectorDialog();
            form.DocumentName = documentNameListView.SelectedItems[0].Text;

            if (form.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            // The row text and the IDocumentInfo's Name are both changed. AddDocuments creates the
            // document under that Name, and LoadDocumentNames keeps it by document ID when it
            // rebuilds the list.
            documentNameListView.SelectedItems[0].Text = form.DocumentName;
            (documentNameListView.SelectedItems[0].Tag as IDocumentInfo).Name = form.DocumentName;
        }

        private void OnPreviewDocument(object sender, EventArgs e)
        {
            ListViewItem item = null;
            // The item to preview is the selected row or, when nothing is selected, the only row.
            // With several rows and no selection the user is asked to pick one, and with no rows
            // nothing happens.
            if (documentNameListView.SelectedItems.Count != 1)
            {
                if (DocumentNameListView.Items.Count == 1)
                {
                    item = DocumentNameListView.Items[0];
                }
                else if (DocumentNameListView.Items.Count != 0)
                {
                    MessageBox.Show("Please select a document to preview.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            else
            {
                item = DocumentNameListView.SelectedItems[0];
            }

            if (item == null)
            {
                return;
            }

            Ui.Controls.Archive.Util.DocumentLibraryTemplatePropertiesForm form = new Ui.Controls.Archive.Util.DocumentLibraryTemplatePropertiesForm();
            // The properties form is told that the name must be changed. On OK its name is applied
            // in the same way as a rename.
            form.ForceDifferentName = true;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.DocumentName = item.Text;
            // Shortcuts are resolved to their target's library to decide whether the preview
            // should treat the document as tagged.
            form.HasTags = DocumentHasTags(item.Tag as IDocumentInfo);
            form.Template = item.Tag as IDocumentInfo;
            form.Tags = tags;

            if (form.ShowDialog(this) == DialogResult.Cancel)
            {
                return;
            }

            item.Text = form.DocumentName;
            (item.Tag as IDocumentInfo).Name = form.DocumentName;
        }

        protected override void OnWizardPageLeave(Crownwood.DotNetMagic.Controls.WizardPage wp, Crownwood.DotNetMagic.Controls.WizardControl wc)
        {
            base.OnWizardPageLeave(wp, wc);

            // The pages' TabIndex values 0 to 3 match their order in WizardPages, so comparing the
            // new SelectedIndex with the leaving page's TabIndex gives the direction. Example:
            // leaving templateSelectionPage (0) for index 1 is forward.
            bool forward = wc.SelectedIndex > wp.TabIndex;

            // for our purposes, we determine whether or not
            // we are moving forward or back by comparing the
            // indexes of the previous page to the page they 
            // will move to.
            if (forward)
                CalculateNextPage(wp, wc);
            else
                CalculatePreviousPage(wp, wc);

            // The Calculate methods may have changed SelectedIndex, so the buttons are recomputed
            // afterwards.
            CanProgressToNext();
            CanProgressToFinish();
        }

        protected override void OnWizardPageEnter(Crownwood.DotNetMagic.Controls.WizardPage wp, Crownwood.DotNetMagic.Controls.WizardControl wc)
        {
            base.OnWizardPageEnter(wp, wc);

            // Entering the tag page without loaded tags compiles the current tags list without
            // reading documents again. The read itself happens in CalculateNextPage.
            if (wp == tagReplacementsPage && !tagsLoaded)
            {
                LoadTagsFromTextReplacements(false);
            }
            else if (wp == mergeDocumentPage)
            {
                // Rebuilds the merge list and recipient grid on each entry, and may jump on to the
                // summary when both are empty.
                LoadAdditionalInfo();
            }
            else if (wp == finishPage)
            {
                // Rebuilds the document names, and the change trees when loadChanges is set, on
                // each entry to the summary.
                LoadSummary();
            }

            CanProgressToNext();
            CanProgressToFinish();
        }

        /// <summary>
        /// Redirects a forward move so pages with nothing to show are skipped. From the template
        /// page it reads tags once and chooses the tag page, the merge page or the summary. From
        /// the tag page it chooses the merge page or the summary. From the merge page it goes to
        /// the summary.
        /// </summary>
        private void CalculateNextPage(Crownwood.DotNetMagic.Controls.WizardPage wp, Crownwood.DotNetMagic.Controls.WizardControl wc)
        {
            try
            {
                // The first forward move after a selection change reads the tags.
                if (wp == templateSelectionPage && !tagsLoaded)
                {
                    // When the library has no tags, or none of the selected shortcut targets'
                    // libraries do, reading is skipped and the tags count as loaded.
                    if (!HasTags())
                    {
                        tagsLoaded = true;
                        // Example: no tags with Merge as One checked goes straight to the merge
                        // page. With neither box checked it goes straight to the summary.
                        wc.SelectedIndex = mergeCheckBox.Checked || createAsEmailCheckBox.Checked ? mergeDocumentPage.TabIndex : finishPage.TabIndex;
                    }
                    else
                    {
                        // The documents are read here, and this blocks behind the progress dialog
                        // until loading ends.
                        LoadTagsFromTextReplacements(true);

                        // && binds before ||, so this reads (merge checked and more than one
                        // document) or email checked. The local bool shares the page field's name,
                        // so the page is reached through this.mergeDocumentPage.
                        bool mergeDocumentPage = mergeCheckBox.Checked && SelectedDocuments.Count > 1 || createAsEmailCheckBox.Checked;
                        if (mergeDocumentPage)
                        {
                            // With email checked alone, the merge page is still chosen before its
                            // content has been loaded once, or while the recipient grid has rows.
                            mergeDocumentPage = mergeCheckBox.Checked || (createAsEmailCheckBox.Checked && (!mergeDocumentsLoaded || (emailControl.DataSource != null && (emailControl.DataSource as BindingList<EmailDetails>).Count != 0)));
                        }

                        // Any tags send the user to the tag page. Otherwise the merge or summary
                        // choice above applies.
                        wc.SelectedIndex = tags.Count != 0 ? tagReplacementsPage.TabIndex : mergeDocumentPage ? this.mergeDocumentPage.TabIndex : finishPage.TabIndex;
                    }
                }

                else if (wp == templateSelectionPage && tagsLoaded && (tags == null || tags.Count == 0))
                {
                    // Same choice as above for a selection whose tags were already read and found
                    // empty.
                    bool mergeDocumentPage = mergeCheckBox.Checked && SelectedDocuments.Count > 1 || createAsEmailCheckBox.Checked;
                    if (mergeDocumentPage)
                    {
                        mergeDocumentPage = mergeCheckBox.Checked || (createAsEmailCheckBox.Checked && (!this.mergeDocumentsLoaded ||
                                (emailControl.DataSource != null && (emailControl.DataSource as BindingList<EmailDetails>).Count != 0)));
                    }
                    wc.SelectedIndex = mergeDocumentPage ? this.mergeDocumentPage.TabIndex : finishPage.TabIndex;
                    return;
                }
                else if (wp == tagReplacementsPage)
                {
                    // Leaving the tag page forward confirms the tags, so later validation does not
                    // read them again.
                    tagsLoaded = true;
                    // Unlike the template page, this checks only whether either box is ticked, not
                    // the document count.
                    wc.SelectedIndex = mergeCheckBox.Checked || createAsEmailCheckBox.Checked ? this.mergeDocumentPage.TabIndex : finishPage.TabIndex;
                }
                else if (wp == mergeDocumentPage)
                {
                    // Without tags, leaving the merge page also marks tags as loaded, so
                    // ValidateDataLoaded does not read them again.
                    if (tags == null || tags.Count == 0)
                    {
                        tagsLoaded = true;
                    }
                    wc.SelectedIndex = finishPage.TabIndex;
                }
            }
            catch (Exception ex)
            {
                // On failure the page index stays as the wizard control set it, and the error is
                // logged.
                MessageBox.Show("An error occurred while moving to the next page", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Business.Util.CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Mirrors CalculateNextPage for Back, returning only to pages that had content. Without
        /// tags, the merge and summary pages return straight to template selection.
        /// </summary>
        private void CalculatePreviousPage(Crownwood.DotNetMagic.Controls.WizardPage wp, Crownwood.DotNetMagic.Controls.WizardControl wc)
        {
            try
            {
                if (wp == finishPage)
                {
                    // The summary returns to the merge page when the recipient grid has rows or a
                    // merge list was built.
                    if ((createAsEmailCheckBox.Checked && emailControl.DataSource != null && (emailControl.DataSource as BindingList<EmailDetails>).Count != 0) || (mergeCheckBox.Checked && mergeDocumentListView.Items.Count != 0))
                    {
                        wc.SelectedIndex = mergeDocumentPage.TabIndex;
                    }
                    else
                    {
                        // The inner ternary also assigns SelectedIndex, and the outer assignment
                        // then writes the same value again. The tag page is chosen only when the
                        // library has tags and the tag control holds at least one.
                        wc.SelectedIndex = HasTags() ? wc.SelectedIndex = tagValueControl.Tags != null && tagValueControl.Tags.Count != 0 ? tagReplacementsPage.TabIndex : templateSelectionPage.TabIndex : templateSelectionPage.TabIndex;
                    }
                }
                if (wp == mergeDocumentPage)
                {
                    wc.SelectedIndex = HasTags() ? wc.SelectedIndex = tagValueControl.Tags != null && tagValueControl.Tags.Count != 0 ? tagReplacementsPage.TabIndex : templateSelectionPage.TabIndex : templateSelectionPage.TabIndex;
                }
                else if (wp == tagReplacementsPage)
                {
                    // The tag page always returns to template selection.
                    wc.SelectedIndex = templateSelectionPage.TabIndex;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred while moving to the previous page", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Business.Util.CMSLogger.Logger.Error(ex);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Ensure preferences are loaded
            TagValueControl.LoadPreferences();
            // Restoring the combo's preferences may select a library and so raise
            // OnDocumentLibraryChanged before selectLibraryName is applied below.
            documentLibraryComboBox.LoadPreferences(Name);
            int selectedIdx = 0;

            // An explicit library name overrides the saved selection.
            if (!string.IsNullOrEmpty(selectLibraryName))
            {
                // Select library
                foreach (IDocumentLibraryInfo library in documentLibraryComboBox.Items)
                {
                    // Exact, case-sensitive comparison. With no match, the selection left by the
                    // preferences stays.
                    if (string.Compare(library.Name, selectLibraryName) == 0)
                    {
                        // selectedIdx counts items in the combo's sorted order, so it is the
                        // position of the matched library.
                        documentLibraryComboBox.SelectedIndex = selectedIdx;
                        break;
                    }
                    selectedIdx++;
                }
            }

            if (CMSConfigurationSettings.GetConfigBoolean("cms.document.preview.enabled", false))
            {
                if (previewPanel != null)
                {
                    previewPanel.LoadPreferences(string.Format("{0}.previewpanel", Name));
                }
                // A saved preview size that is not smaller than the template area is cut to a
                // third of it. Example: area height 300 with panel height 320 gives a panel height
                // of 100.
                if (templateTreeViewPanel.Height <= previewPanel.Height)
                {
                    previewPanel.Size = new System.Drawing.Size(previewPanel.Width, templateTreeViewPanel.Height / 3);
                }

                if (templateTreeViewPanel.Width <= previewPanel.Width)
                {
                    previewPanel.Size = new System.Drawing.Size(templateTreeViewPanel.Width / 3, previewPanel.Height);
                }
            }
            // Load last selected folder
            int folderId = -1;

            // The last used folder is remembered only for case records. The key has the form
            // "{Name}.Preferences.{Category}.{Instance}", which OnFinishClick writes.
            if (InfoDes is ICaseInfoDescriptor)
            {
                IDataDrivenCaseModel docLibModel = DDMdlCache.Instance.GetModel(InfoDes.ModelId) as IDataDrivenCaseModel;
                if (docLibModel != null)
                {
                    Dictionary<string, object> preferences = PreferenceController.Instance.ReadPreferences(string.Format("{0}.Preferences", Name));
                    string folderPref = string.Format("{0}.Preferences.{1}.{2}", Name, docLibModel.Category, docLibModel.Instance);
                    // A missing key leaves -1, which means no folder is restored.
                    folderId = preferences.ContainsKey(folderPref) ? Convert.ToInt32(preferences[folderPref]) : -1;
                }
            }

            // Load selected documents
            if (documents != null && documents.Count > 0)
            {
                // A preset list fixes the library, so the combo is locked.
                documentLibraryComboBox.Enabled = false;
                // Removing every control from the template area also removes the tree, the search
                // results and the preview. Only the preset list remains visible.
                templateTreeViewPanel.Controls.Clear();
                documentExplorerListView = new DocumentExplorerListView();
                documentExplorerListView.Dock = DockStyle.Fill;
                templateTreeViewPanel.Controls.Add(documentExplorerListView);
                documentExplorerListView.Documents = documents;
                // Checkboxes appear only when selection is optional. Every item starts checked
                // either way.
                documentExplorerListView.CheckBoxes = !createAll;
                foreach (ListViewItem item in documentExplorerListView.Items)
                {
                    item.Checked = true;
                }
                // Attached after the initial checks, so loading the list does not reset the wizard
                // once per item.
                documentExplorerListView.ItemChecked += OnDocumentChecked;

                // Sets the merge and email options for the preset documents.
                OnTemplateChecked();
            }

            if (folderId != -1)
            {
                documentLibraryTreeView.CurrentFolder = folderId;
            }

            if (documentLibraryTreeView != null)
            {
                // The tree loads its library after CurrentFolder is set, so a restored folder
                // takes effect on first display.
                documentLibraryTreeView.LoadLibrary();
            }

            CanProgressToNext();
            CanProgressToFinish();

            // A single mandatory preset document with selection locked has nothing to choose. The
            // wizard moves straight on, and that move runs CalculateNextPage, which reads tags and
            // may redirect past the tag page.
            if (documents != null && documents.Count == 1 && createAll && !AllowSelectionChange)
            {
                wizardControl.SelectedIndex = tagReplacementsPage.TabIndex;
            }
        }

        /// <summary>
        /// Closes with Cancel at once, with no confirmation and nothing created.
        /// </summary>
        protected override void OnCancelClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Moving between pages clears the Finish mark that ValidateDataLoaded uses.
        /// </summary>
        protected override void OnNextClick(object sender, CancelEventArgs e)
        {
            finishedClicked = false;
            base.OnNextClick(sender, e);
        }

        protected override void OnBackClick(object sender, CancelEventArgs e)
        {
            finishedClicked = false;
            base.OnBackClick(sender, e);
        }

        /// <summary>
        /// A registered hook that supports the first selected document's InfoID takes over the
        /// import. The form closes with OK, the folder preference is not saved and OnCreate is not
        /// called. Otherwise the last folder is saved, OnCreate runs, and the form closes only on
        /// OK or Cancel.
        /// </summary>
        protected override void OnFinishClick(object sender, EventArgs e)
        {
            // Handle the fact that hooks CAN skip the code below which stops anything getting created
            if (AddFromLibraryHookManager.Instance.Hook != null && SelectedDocuments.Count != 0 &&
                AddFromLibraryHookManager.Instance.Hook.IsSupported(SelectedDocuments[0].InfoID))
            {
                // The hook receives the form itself, the record, the selection and the target
                // folder.
                AddFromLibraryHookManager.Instance.Hook.Import(this, InfoDes, SelectedDocuments, Folder.Folder);
                DialogResult = DialogResult.OK;
                Close();
                return;
            }

            // Save the users last selected folder
            int folderId = documentLibraryTreeView.CurrentFolder;
            // InfoDes must be set, since its ModelId is read here. The folder is saved only for
            // case models and only when the tree has a current folder.
            IDataDrivenCaseModel docLibModel = DDMdlCache.Instance.GetModel(InfoDes.ModelId) as IDataDrivenCaseModel;
            if (folderId != -1 && docLibModel != null)
            {
                Dictionary<string, object> preferences = PreferenceController.Instance.ReadPreferences(string.Format("{0}.Preferences", Name));
                string folderPref = string.Format("{0}.Preferences.{1}.{2}", Name, docLibModel.Category, docLibModel.Instance);
                // Same key that OnLoad reads, so the next wizard for the same category and
                // instance opens at this folder.
                preferences[folderPref] = folderId;
                PreferenceController.Instance.SavePreferences(preferences);
            }

            // Tells ValidateDataLoaded that Finish was pressed, so fully populated tags need not
            // be shown first.
            finishedClicked = true;
            // Invokes either OnDefaultCreate() or a user defined handler
            DialogResult result = OnCreate(this);
            // Only close the window if the user has opted to do so
            if (result == DialogResult.OK || result == DialogResult.Cancel)
            {
                DialogResult = result;
                Close();
            }
        }

        /// <summary>
        /// Saves the combo, preview and Show Details states and the tag control's preferences. The
        /// preview size is saved again in Dispose.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            // Save preferences
            documentLibraryComboBox.SavePreferences(Name);
            // The preview panel exists only when previews were enabled during construction.
            if (previewPanel != null)
            {
                previewPanel.SavePreferences(string.Format("{0}.previewpanel", Name));
            }

            showDetailsCheckBox.SavePreferences(string.Format("{0}.showdetailscheckbox", Name));
            TagValueControl.SavePreferences();
        }

        /// <summary>
        /// Default Finish action: validate, save the changes the user checked, then create one
        /// merged document or one document per name.
        /// </summary>
        private DialogResult OnDefaultCreate(DocumentLibraryImportForm form)
        {
            // Nothing to create when selection is optional and no document was selected
            if (!createAll && SelectedDocuments.Count == 0)
            {
                // Optional selection with nothing chosen closes the form with OK and creates
                // nothing.
                return DialogResult.OK;
            }

            // Ensure we are finished with all tags.
            if (!ValidateDataLoaded(finishedClicked))
            {
                // None keeps the form open, for example after ValidateDataLoaded has moved the
                // user to the tag page or failed.
                return DialogResult.None;
            }
            // Maps each record to its attribute updates. Example: checked record node "Client"
            // with checked child "Phone = 123" gives { Client-info: { Phone-attribute: update } }.
            Dictionary<InfoLite, Dictionary<object, DataDrivenTagValueUpdate>> changesToSave = new Dictionary<InfoLite, Dictionary<object, DataDrivenTagValueUpdate>>();
            // A change is saved only when both its record node and its attribute node are checked.
            foreach (TreeNode modelNode in changesTreeView.Nodes)
            {
                if (!modelNode.Checked)
                {
                    continue;
                }

                Dictionary<object, DataDrivenTagValueUpdate> changes = new Dictionary<object, DataDrivenTagValueUpdate>();
                foreach (TreeNode attributeNode in modelNode.Nodes)
                {
                    if (!attributeNode.Checked)
                    {
                        continue;
                    }

                    // LoadChanges stores each attribute node's tag as [attribute key, update].
                    List<object> data = attributeNode.Tag as List<object>;
                    if (data == null)
                    {
                        continue;
                    }

                    changes[data[0]] = data[1] as DataDrivenTagValueUpdate;
                }
                // A checked record whose attribute nodes are all unchecked is left out.
                if (changes.Count != 0)
                {
                    changesToSave[modelNode.Tag as InfoLite] = changes;
                }
            }

            // Saves the changes before anything is created, so the data is stored even if creation
            // later fails.
            tagValueControl.SaveChanges(changesToSave);

            // The merge choice decides between one document built from all templates and one
            // document per template.
            if (mergeCheckBox.Checked)
            {
                AddMergedDocument();
            }
            else
            {
                AddDocuments();
            }

            return DialogResult.OK;
        }

        /// <summary>
        /// Merges the templates, in the order of the merge list (which the user can rearrange by
        /// dragging), into one document named by the text box. A worker thread does the work while
        /// this thread shows the progress window modally.
        /// </summary>
        private void AddMergedDocument()
        {
            // Merge the documents to produce one - show a procesing bar, as usually, merging is fast
            ProgressWindow progressWindow = new ProgressWindow();
            // documentLibraryInfo is dereferenced here, so a library must be selected.
            progressWindow.Text = string.Format("{0} - Merging from '{1}'", DomainManager.Instance.Domain, documentLibraryInfo.Name);

            // Get the assembled documents
            List<IDocumentInfo> infos = new List<IDocumentInfo>();
            // Rows whose tag is not an IDocumentInfo are skipped.
            foreach (ListViewItem item in mergeDocumentListView.Items)
            {
                if (item.Tag is IDocumentInfo)
                {
                    infos.Add(item.Tag as IDocumentInfo);
                }
            }

            // Do the merge
            IFolderInfoDescriptor folderDesc = new FolderInfoDescriptor(folderTreeView.SelectedFolder);

            // AsyncAddMergedDocument reads these six entries by position, so the order and count
            // must match it.
            object[] args = { progressWindow, mergeDocumentName.Text, infos, folderDesc, tags, InfoDes };
            Thread thread = new Thread(AsyncAddMergedDocument);
            // The apartment state can only be set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start(args);

            // Show the progress window
            progressWindow.StartPosition = FormStartPosition.CenterScreen;
            // Blocks the UI thread until the worker calls End on the progress window.
            progressWindow.ShowDialog(this);
        }

        /// <summary>
        /// Creates one document per row of the summary list, under the names shown there. The work
        /// runs on an STA thread, and this thread shows a progress window only when waitForFinish
        /// is set.
        /// </summary>
        private void AddDocuments()
        {
            List<IDocumentInfo> documents = new List<IDocumentInfo>();
            // The row tags are the selected document objects, whose Name already holds any rename.
            foreach (ListViewItem item in documentNameListView.Items)
            {
                IDocumentInfo info = item.Tag as IDocumentInfo;
                if (info == null)
                    continue;

                documents.Add(info);
            }

            // Send documents to the server
            ProgressWindow progressWindow = new ProgressWindow();
            // documentLibraryInfo is dereferenced here, so a library must be selected.
            progressWindow.Text = string.Format("{0} - Adding from '{1}'", DomainManager.Instance.Domain, documentLibraryInfo.Name);

            DevExpress.XtraBars.Alerter.AlertControl alert = new DevExpress.XtraBars.Alerter.AlertControl();
            alert.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            alert.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            alert.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            // The plural "s" is added for any count other than one. Example: 3 documents give
            // "Your Documents will be available shortly".
            DevExpress.XtraBars.Alerter.AlertInfo alertInfo = new DevExpress.XtraBars.Alerter.AlertInfo("Add From Library", string.Format("Your Document{0} will be available shortly", documents.Count == 1 ? string.Empty : "s"));
            // The alert closes itself after 2000 ms.
            alert.AutoFormDelay = 2000;
            alert.Show(Desktop.DesktopMdiParent.Instance.MdiParent, alertInfo);

            IFolderInfoDescriptor descriptor = new FolderInfoDescriptor(folderTreeView.SelectedFolder);

            List<String> to = new List<string>();
            List<String> cc = new List<string>();
            List<String> bcc = new List<string>();
            // Recipients are passed only when Save as Email is checked, so leftover grid choices
            // are ignored otherwise.
            if (createAsEmailCheckBox.Checked)
            {
                foreach (EmailDetails detail in this.to)
                {
                    to.Add(detail.Email);
                }
                foreach (EmailDetails detail in this.cc)
                {
                    cc.Add(detail.Email);
                }
                foreach (EmailDetails detail in this.bcc)
                {
                    bcc.Add(detail.Email);
                }
            }

            // Nine entries read by position in AsyncAddDocuments. A null first entry means no
            // progress window, and email is sent only when the box is both enabled and checked.
            object[] args = { waitForFinish == true ? progressWindow : null, documents, descriptor, tags, InfoDes, createAsEmailCheckBox.Enabled && createAsEmailCheckBox.Checked, to, cc, bcc };
            Thread thread = new Thread(AsyncAddDocuments);
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start(args);

            // Show the progress window
            if (waitForFinish)
            {
                // Without waitForFinish, the thread runs without a modal window and the form can
                // close at once.
                progressWindow.StartPosition = FormStartPosition.CenterScreen;
                progressWindow.ShowDialog(this);
            }
        }

        /// <summary>
        /// Returns the first header or footer of the given type in the section, or null for a null
        /// section or a missing type.
        /// </summary>
        private static Aspose.Words.HeaderFooter GetHeaderFooter(Aspose.Words.HeaderFooterType hfType, Aspose.Words.Section section)
        {
            if (section == null)
            {
                return null;
            }

            foreach (Aspose.Words.HeaderFooter hf in section.HeadersFooters)
            {
                if (hf.HeaderFooterType == hfType)
                    return hf;
            }

            return null;
        }

        /// <summary>
        /// Converts a downloaded Word file into an unsent Outlook .msg in a temp file and returns
        /// its path, or null on failure. It tidies first-page headers and footers, adds a faint
        /// "[domain:conversationId]" marker, exports to MHTML, loads that as a mail, adds
        /// recipients and subject, and saves it as MAPI.
        /// </summary>
        private string DoConvertToEmail(IDocumentInfo documentInfo, string filename, ref Guid conversationId, string subject, List<string> to, List<string> cc, List<string> bcc)
        {
            try
            {
                // filename is the local copy from DocumentController.DownloadDocument.
                Aspose.Words.Document document = new Aspose.Words.Document(filename);
                Aspose.Words.DocumentBuilder builder = new Aspose.Words.DocumentBuilder(document);

                // The header rework runs only when the first page has its own header and footer.
                if (builder.PageSetup.DifferentFirstPageHeaderFooter)
                {
                    try
                    {
                        // Imports nodes within the same document, keeping the document's own
                        // styles.
                        Aspose.Words.NodeImporter importer = new Aspose.Words.NodeImporter(document, document, Aspose.Words.ImportFormatMode.UseDestinationStyles);

                        // The primary and even headers and footers of the first section are
                        // removed before being rebuilt from the first-page versions.
                        List<Aspose.Words.HeaderFooterType> types = new List<Aspose.Words.HeaderFooterType>() { Aspose.Words.HeaderFooterType.HeaderPrimary, Aspose.Words.HeaderFooterType.HeaderEven, Aspose.Words.HeaderFooterType.FooterPrimary, Aspose.Words.HeaderFooterType.FooterEven };

                        foreach (Aspose.Words.HeaderFooterType hftype in types)
                        {
                            Aspose.Words.HeaderFooter hf = GetHeaderFooter(hftype, document.FirstSection);
                            if (hf != null)
                            {
                                document.FirstSection.HeadersFooters.Remove(hf);
                            }
                        }

                        // When a first-page header exists, its content is deep-copied into new
                        // primary and even headers. Without one, those headers stay removed.
                        Aspose.Words.HeaderFooter header = GetHeaderFooter(Aspose.Words.HeaderFooterType.HeaderFirst, document.FirstSection);
                        if (header != null)
                        {
                            // The list variable is reused for the header types to create.
                            types = new List<Aspose.Words.HeaderFooterType>() { Aspose.Words.HeaderFooterType.HeaderPrimary, Aspose.Words.HeaderFooterType.HeaderEven };
                            foreach (Aspose.Words.HeaderFooterType hftype in types)
                            {
                                Aspose.Words.HeaderFooter newhf = new Aspose.Words.HeaderFooter(document, hftype);
                                document.FirstSection.HeadersFooters.Add(newhf);
                                foreach (Aspose.Words.Node node in header)
                                {
                                    newhf.AppendChild(importer.ImportNode(node, true));
                                }
                            }
                        }

                        // Footers are handled in the same way as headers.
                        Aspose.Words.HeaderFooter footer = GetHeaderFooter(Aspose.Words.HeaderFooterType.FooterFirst, document.FirstSection);
                        if (footer != null)
                        {
                            types = new List<Aspose.Words.HeaderFooterType>() { Aspose.Words.HeaderFooterType.FooterPrimary, Aspose.Words.HeaderFooterType.FooterEven };
                            foreach (Aspose.Words.HeaderFooterType hftype in types)
                            {
                                Aspose.Words.HeaderFooter newhf = new Aspose.Words.HeaderFooter(document, hftype);
                                document.FirstSection.HeadersFooters.Add(newhf);
                                foreach (Aspose.Words.Node node in footer)
                                {
                                    newhf.AppendChild(importer.ImportNode(node, true));
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure in the header rework is only logged. The conversion goes on
                        // with the document as it stands.
                        Business.Util.CMSLogger.Logger.Error(ex);
                    }
                }

                // A new id is created on each call and handed back to the caller through ref.
                // AsyncAddDocuments then registers the conversation under it.
                conversationId = Guid.NewGuid();

                // The marker goes into a new paragraph at the end of the last section's body.
                Aspose.Words.Paragraph p = new Aspose.Words.Paragraph(document);
                Aspose.Words.Font fnt = builder.Font;
                // fnt is the builder's own Font object, so these settings also change the builder.
                // Color.FromArgb with three arguments sets red, green and blue, here 225 each, a
                // light grey.
                fnt.Size = 7;
                // Light grey text so the marker is barely visible in the mail body.
                fnt.Color = System.Drawing.Color.FromArgb(225, 225, 225);
                fnt.Name = "Arial";

                // Two line breaks separate the marker from the text above.
                Aspose.Words.Run run = p.AppendChild(new Aspose.Words.Run(document, string.Format("\n\n[{0}:{1}]", DomainManager.Instance.Domain, conversationId))) as Aspose.Words.Run;
                document.LastSection.Body.AppendChild(p);

                // Copies the size, colour and name onto the marker run.
                TagHelper.SetFont(run.Font, fnt);

                using (System.IO.Stream mhtml = new System.IO.MemoryStream())
                {
                    // Images are embedded as base64, so the MHTML stream carries everything the
                    // mail needs.
                    Aspose.Words.Saving.HtmlSaveOptions htmlOptions = new Aspose.Words.Saving.HtmlSaveOptions(Aspose.Words.SaveFormat.Mhtml);
                    htmlOptions.ExportImagesAsBase64 = true;
                    // Each section exports its first-page header and footer.
                    htmlOptions.ExportHeadersFootersMode = Aspose.Words.Saving.ExportHeadersFootersMode.FirstPageHeaderFooterPerSection;
                    document.Save(mhtml, htmlOptions);
                    mhtml.Position = 0;
                    // The MHTML stream is read back from position 0 as a mail message.
                    using (Aspose.Email.MailMessage message = Aspose.Email.MailMessage.Load(mhtml, new Aspose.Email.MhtmlLoadOptions()))
                    {
                        // Null or empty recipient lists leave that field empty.
                        if (to != null && to.Count != 0)
                        {
                            foreach (string t in to)
                            {
                                message.To.Add(t);
                            }
                        }

                        if (cc != null && cc.Count != 0)
                        {
                            foreach (string c in cc)
                            {
                                message.CC.Add(c);
                            }
                        }

                        if (bcc != null && bcc.Count != 0)
                        {
                            foreach (string b in bcc)
                            {
                                message.Bcc.Add(b);
                            }
                        }

                        // The subject is the formatted record subject passed in by the caller.
                        message.Subject = subject;

                        // convert to msg then save to persist.
                        using (Aspose.Email.Mapi.MapiMessage mapi = Aspose.Email.Mapi.MapiMessage.FromMailMessage(message))
                        {
                            // force to new message. quicker this way
                            mapi.SetMessageFlags(Aspose.Email.Mapi.MapiMessageFlags.MSGFLAG_UNSENT);

                            // The caller uploads the temp file. This method does not delete it.
                            string temp = FileSystemLayer.GetTempFileName(".msg");
                            mapi.Save(temp);
                            Business.Util.CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + temp + "'");
                            return temp;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure gives null, and the caller then skips the upload.
                Business.Util.CMSLogger.Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Worker thread for AddDocuments. It creates each document from its template: assembled
        /// with tags, or imported as is. It records usage, checks the document out, and can set a
        /// draft status, convert .oft mail, turn the document into an email and register the
        /// conversation. It then notifies views and opens or announces the document.
        /// </summary>
        protected void AsyncAddDocuments(object threadState)
        {
            object[] args = threadState as object[];
            // A malformed argument array returns without ending the progress window.
            if (args == null || args.Length != 9)
            {
                return;
            }

            // Null when AddDocuments was not told to wait, and every progress step below is then
            // skipped.
            IProgressCallback progressCallback = args[0] as IProgressCallback;
            List<IDocumentInfo> infos = args[1] as List<IDocumentInfo>;
            IFolderInfoDescriptor descriptor = args[2] as IFolderInfoDescriptor;
            List<ITag> tags = args[3] as List<ITag>;
            IDDInfoDescriptor infoDes = args[4] as IDDInfoDescriptor;
            bool sendAsEmail = (bool)args[5];
            List<string> to = (List<string>)args[6];
            List<string> cc = (List<string>)args[7];
            List<string> bcc = (List<string>)args[8];
            // Missing tags count as missing input too, so AddDocuments always passes a list.
            if (infos == null || descriptor == null || tags == null || infoDes == null)
            {
                if (progressCallback != null)
                {
                    progressCallback.End();
                }
                return;
            }

            // Only the first document's extension is tested. Example: [A.oft, B.docx] gives true,
            // [B.docx, A.oft] gives false, and an empty list gives false.
            bool shouldconvert = infos.Select(x => string.Compare(FileSystemLayer.GetExtension(x.Name), ".oft", true) == 0).FirstOrDefault();
            // -1 means no status change. The first status named "draft", compared
            // case-insensitively, is used, and only for email or .oft work.
            int draft = -1;
            IOutlookAddInMgmtSession session = null;
            if (sendAsEmail || shouldconvert)
            {
                // The session exists only under this condition, which matches the one guarding its
                // use further down.
                session = Business.Util.SessionResolver.Resolve<IOutlookAddInMgmtSession>("OutlookAddInMgmtSession");
                foreach (int key in DocumentStatusesUiCache.Instance.Statuses.Keys)
                {
                    if (string.Compare(DocumentStatusesUiCache.Instance.Statuses[key], "draft", true) == 0)
                    {
                        draft = key;
                        break;
                    }
                }
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                Dictionary<string, string> answers = new Dictionary<string, string>();
                // Only checked answer nodes are saved. Each node's tag is [key, value], as built
                // by LoadAnswers.
                foreach (TreeNode node in answersTreeView.Nodes)
                {
                    if (node.Checked && node.Tag is List<string>)
                    {
                        List<string> data = node.Tag as List<string>;
                        answers[data[0]] = data[1];
                    }
                }

                tagValueControl.SaveAnswers(answers);

                if (progressCallback != null)
                {
                    // The range runs from 0 to the number of documents, stepped once per document
                    // before it is created.
                    progressCallback.Begin(0, infos.Count);
                }
                for (int i = 0; i < infos.Count; i++)
                {
                    if (progressCallback != null)
                    {
                        progressCallback.SetText(string.Format("Importing '{0}'", infos[i].Name));
                        progressCallback.StepTo(i);
                        // Aborting stops before the next document. Documents already created stay.
                        if (progressCallback.IsAborting)
                        {
                            progressCallback.End();
                            return;
                        }
                    }

                    CMSStatus.Instance.Text = string.Format("Importing '{0}'", infos[i].Name);

                    try
                    {
                        IDocumentInfo document = null;

                        // Shortcut templates are judged by their target library's tag flag.
                        if (DocumentHasTags(infos[i]))
                        {
                            // The setting, true by default, chooses between assembling on this
                            // machine and assembling on the server. Case records pass their
                            // ClientId as the second id, other records their own ID.
                            if (CMSConfigurationSettings.GetConfigBoolean("cms.document.assembly.locally", true))
                            {
                                document = AssembledDocumentFactory.Instance.AssembleDocument(new List<IDocumentInfo> { infos[i] }, infos[i].Name, infoDes.ID,
                                    infoDes is ICaseInfoDescriptor ? (infoDes as ICaseInfoDescriptor).ClientId : infoDes.ID, descriptor, tags, Authentication.Instance.LoggedOnUser.ID);
                            }
                            else
                            {
                                document = DocumentLibraryUtil.AddDocument(infos[i], infoDes.ID,
                                    infoDes is ICaseInfoDescriptor ? (infoDes as ICaseInfoDescriptor).ClientId : infoDes.ID,
                                    descriptor, tags, Authentication.Instance.LoggedOnUser.ID);
                            }
                        }
                        else
                        {
                            // Untagged templates are downloaded and imported unchanged under their
                            // current name into the target folder.
                            int Id = !(InfoDes is ICaseInfoDescriptor) ? InfoDes.ID : (InfoDes as ICaseInfoDescriptor).ClientId;
                            document = DocumentController.Import(Id, InfoDes.ID, descriptor.ID, infos[i].Name, DocumentController.DownloadDocument(
                            DocumentLibraryUtil.Instance.ResolveDocument(infos[i]), null), null);
                        }

                        // A failed creation stops the loop. Later documents are not created, and
                        // the finally block still ends the progress window.
                        if (document == null)
                        {
                            MessageBox.Show(string.Format("Failed to create '{0}'", infos[i].Name), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        // One usage record per created document, tied to the template's ID and the
                        // current user.
                        DocumentUsage usage = new DocumentUsage(Business.Util.InfoBase.INVALID_ID, infos[i].ID, Authentication.Instance.LoggedOnUser.ID, Business.Util.DateTimeUtil.CurrentLocalTime);
                        DocumentLibraryUtil.Instance.Assembly.SaveUsage(ref usage);

                        // Email documents are checked out even when CheckedOut is false, because
                        // they are checked in and out again below.
                        if (checkedOut || sendAsEmail)
                        {
                            DocumentController.Checkout(ref document, Authentication.Instance.LoggedOnUser.ID, null);
                            document.Owner = Authentication.Instance.LoggedOnUser.ID;
                        }

                        if (draft != -1)
                            document.Status = draft;

                        // .oft templates are loaded as mail, have any existing conversation id
                        // removed from the body, get a fresh marker and are saved back as Unicode
                        // MSG.
                        if (shouldconvert)
                        {
                            // Works on a local copy of the created document.
                            string filenm = AssembledDocumentFactory.DownloadDocument(document);
                            Aspose.Email.MailMessage mail = Aspose.Email.MailMessage.Load(filenm);
                            // An EMAIL_ID tag supplies the conversation id. Its value must parse
                            // as a Guid, or the exception aborts this document through the catch
                            // below.
                            if (tags.Any(t => t.Name == TextReplacementControllerBase.EMAIL_ID))
                            {
                                // The old id text is removed from the body so the marker added
                                // below is the only one.
                                conversationId = Guid.Parse(tags.First(t => t.Name == TextReplacementControllerBase.EMAIL_ID).Value);
                                if (mail.IsBodyHtml)
                                {
                                    mail.HtmlBody = mail.HtmlBody.Replace(conversationId.ToString(), string.Empty);
                                }
                                else
                                {
                                    mail.Body = mail.Body.Replace(conversationId.ToString(), string.Empty);
                                }
                            }
                            else
                            {
                                conversationId = Guid.NewGuid();
                            }

                            // HTML bodies get the marker as a small styled paragraph, plain bodies
                            // as a new last line.
                            if (mail.IsBodyHtml == true)
                            {
                                string span = mail.HtmlBody;
                                if (conversationId != Guid.Empty)
                                {
                                    // Inserts before the closing body tag, found
                                    // case-insensitively.
                                    int index = span.IndexOf("</body", StringComparison.CurrentCultureIgnoreCase);
                                    // Without a closing tag, the marker goes before the last
                                    // character. Example: a 50-character body gets it at index 49.
                                    if (index == -1)
                                        index = span.Length - 1;

                                    string payload = string.Format("<p class=MsoNormal><span style='font-size:7.0pt;font-family:\"Arial\",\"sans-serif\"color:#e1e1e1;mso-themecolor:text1;mso-themetint:128;mso-style-textfill-fill-color:#7F7F7F;mso-style-textfill-fill-themecolor:text1;mso-style-textfill-fill-alpha:100.0%;mso-style-textfill-fill-colortransforms:\"lumm=50000 lumo=50000\";mso-fareast-language:EN-GB'>[{0}:{1}]<o:p></o:p></span></p>",
                                         MailItemUtil.EVOLVE_PLATFORM, conversationId);

                                    span = span.Insert(index, payload);
                                }

                                mail.HtmlBody = span;
                            }
                            else
                            {
                                // Plain text marker, for example "[platform:guid]" on its own
                                // line.
                                mail.Body = string.Concat(mail.Body, Environment.NewLine, string.Format("[{0}:{1}]", MailItemUtil.EVOLVE_PLATFORM, conversationId));
                            }
                            // The updated mail overwrites the downloaded file in Unicode MSG
                            // format.
                            Aspose.Email.MsgSaveOptions msgOptions = Aspose.Email.SaveOptions.DefaultMsgUnicode;

                            mail.Save(filenm, msgOptions);
                            mail.Dispose();
                        }
                        // Save as Email turns the created document into a .msg named after its
                        // title or name and uploads it in place of the original content.
                        if (sendAsEmail)
                        {
                            // Example: a document titled "Letter.docx" becomes "Letter.msg".
                            document.Name = string.Format("{0}.msg", FileSystemLayer.GetFileNameWithoutExtension(DocumentHelper.DocumentTitleOrName(document)));

                            string pwd = string.Empty;
                            // The formatted subject, when present, also prefixes the name, giving
                            // "subject- Letter.msg". pwd is required by the call but not used
                            // afterwards.
                            string evolveInfoDescriptor = EmailFormat.FormatSubject(InfoDes, ref pwd);
                            if (!string.IsNullOrEmpty(evolveInfoDescriptor))
                            {
                                document.Name = DocumentHelper.GetValidDocumentName(string.Format("{0}- {1}", evolveInfoDescriptor, document.Name));
                            }
                            // The final name is validated again from the title or name.
                            document.Name = DocumentHelper.GetValidDocumentName(DocumentHelper.DocumentTitleOrName(document));

                            if (progressCallback != null)
                            {
                                progressCallback.SetText(string.Format("Converting to '{0}'", document.Name));
                            }

                            // Downloads the current file and converts it, using the subject and
                            // the recipient lists. conversationId is replaced by the id written
                            // into the mail.
                            string filename = DoConvertToEmail(document, DocumentController.DownloadDocument(document, null), ref conversationId, evolveInfoDescriptor, to, cc, bcc);
                            // A failed conversion leaves the document unconverted and goes on to
                            // the registration below.
                            if (!string.IsNullOrWhiteSpace(filename) && FileSystemLayer.FileExists(filename))
                            {
                                // The local work copy is deleted so the uploaded .msg replaces it.
                                string target = DocPathFormatter.MakeNonVersionedWorkareaLocation(document);
                                FileSystemLayer.DeleteIfExists(target);

                                Business.Doc.Transfer.FileTransferClient uploader = new Business.Doc.Transfer.FileTransferClient();
                                Business.Doc.Transfer.IFileTransferContext transfer = uploader.Upload(document.FSID, document.InfoID, filename, progressCallback);
                                // Checks in the new content, then checks the document out again to
                                // its owner so it stays editable.
                                DocumentMgmtSessionSingleton.SiteSession.Checkin(ref document, transfer, string.Empty);

                                DocumentController.Checkout(ref document, document.Owner, null);
                            }
                        }
                        // Links the conversation id to the new document both on the server and
                        // locally. The pairs tell the Outlook side how to file and print the mail.
                        if (sendAsEmail || shouldconvert)
                        {
                            session.RegisterConversation(conversationId, document.ID);
                            Dictionary<String, String> pairs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                            // Keys are compared case-insensitively.
                            pairs["MailInfoId"] = Convert.ToString(document.ID);
                            pairs["MailInfoType"] = "Document";
                            pairs["MailInfoRef"] = InfoDes is ICaseInfoDescriptor ? (InfoDes as ICaseInfoDescriptor).Reference : string.Empty;
                            pairs["AutoSaveMail"] = Boolean.TrueString;
                            pairs["Print"] = Boolean.TrueString;
                            MailItemUtil.RegisterConversation(conversationId, pairs);
                        }

                        // Every open view is told that the document was updated, so lists refresh.
                        if (document != null)
                        {
                            // Make sure that all views have an event as well which is responded to on ALL views
                            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, document));
                            // Also read by callers through AssembledDocuments.
                            assembledDocuments.Add(document);

                            // When enabled, a properties dialog is shown for each created document
                            // on this worker thread.
                            bool createProperties = CMSConfigurationSettings.GetConfigBoolean("cms.document.create.properties.show", false);
                            if (createProperties)
                            {
                                DocumentPropertiesDialog.ShowDialog(document, Desktop.DesktopMdiParent.Instance.MdiParent);
                            }

                            // Without a progress window the document is handled at once: opened
                            // when it is the only one, otherwise announced as ready.
                            if (Open && CMSConfigurationSettings.GetConfigBoolean("cms.template.action.open", false) && progressCallback == null)
                            {
                                if (infos.Count == 1)
                                {
                                    CMS.Ui.Forms.Doc.DocumentOpenHelper.OpenDocument(document);
                                }
                                else
                                {
                                    CMS.Ui.Forms.Doc.DocumentOpenHelper.NotifyOpenDocument(document, "Document Ready");
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Business.Util.CMSLogger.Logger.Error(ex);
                        MessageBox.Show("Failed to create document. " + ex.Message, string.Format("{0} - Import", DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                // With a progress window, opening waits until every document has been created.
                if (Open && CMSConfigurationSettings.GetConfigBoolean("cms.template.action.open", false) && progressCallback != null)
                {
                    foreach (IDocumentInfo document in assembledDocuments)
                    {
                        if (assembledDocuments.Count == 1)
                        {
                            CMS.Ui.Forms.Doc.DocumentOpenHelper.OpenDocument(document);
                        }
                        else
                        {
                            CMS.Ui.Forms.Doc.DocumentOpenHelper.NotifyOpenDocument(document, "Document Ready");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Outer failures, such as saving answers, are logged and reported. The finally
                // block still closes the progress window.
                Business.Util.CMSLogger.Logger.Error(ex);
                MessageBox.Show("Failed to import the precedent.", string.Format("{0} - Import", DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Ending the progress window releases the modal ShowDialog in AddDocuments.
                if (progressCallback != null)
                {
                    progressCallback.End();
                }
                CMSStatus.Instance.Text = string.Empty;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Decides whether tags must be read. Any selected document that is not a shortcut makes
        /// the library's flag the answer. A selection made only of shortcuts has tags when any
        /// target's library, found in the cache, has tags.
        /// </summary>
        private bool HasTags()
        {
            List<IDocumentShortcutInfo> shortcuts = new List<IDocumentShortcutInfo>();
            foreach (IDocumentInfo documentInfo in SelectedDocuments)
            {
                if (documentInfo is IDocumentShortcutInfo)
                    shortcuts.Add(documentInfo as IDocumentShortcutInfo);
            }

            // An empty selection has zero shortcuts as well, so it reaches the loop and returns
            // false.
            if (SelectedDocuments.Count != shortcuts.Count)
            {
                return documentLibraryInfo.HasTags;
            }

            foreach (IDocumentShortcutInfo shortcut in shortcuts)
            {
                // Targets that cannot be loaded, or whose library is not cached, are skipped.
                IDocumentInfo target = DocumentMgmtSessionSingleton.MasterSession.GetDocument(shortcut.TargetDocumentId, null);
                if (target == null || !DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(target.InfoID))
                    continue;

                if (DocumentLibraryUtil.Instance.LibraryCache[target.InfoID].HasTags)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Per-document version of HasTags. A library without tags gives false, and a normal
        /// document gives the library's flag. A shortcut gives its target library's flag, falling
        /// back to the current library's flag when the target cannot be resolved.
        /// </summary>
        private bool DocumentHasTags(IDocumentInfo documentInfo)
        {
            if (!documentLibraryInfo.HasTags || !(documentInfo is IDocumentShortcutInfo))
            {
                return documentLibraryInfo.HasTags;
            }

            // Document shortcuts shouldn't always have tags in our situation
            IDocumentInfo target = DocumentMgmtSessionSingleton.MasterSession.GetDocument((documentInfo as IDocumentShortcutInfo).TargetDocumentId, null);
            if (target == null || !DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(target.InfoID))
            {
                return documentLibraryInfo.HasTags;
            }

            return DocumentLibraryUtil.Instance.LibraryCache[target.InfoID].HasTags;
        }

        /// <summary>
        /// Runs on a separate STA thread. args must be the 6-item array built in AddMergedDocument.
        /// A null progress window, an empty name or any null argument exits at once, ending the
        /// progress dialog when there is one.
        /// </summary>
        protected void AsyncAddMergedDocument(object threadState)
        {
            // The wait cursor is set on the worker thread before the arguments are checked.
            Cursor.Current = Cursors.WaitCursor;

            object[] args = threadState as object[];
            if (args == null || args.Length != 6)
                return;

            IProgressCallback progressCallback = args[0] as IProgressCallback;
            string name = args[1] as string;
            List<IDocumentInfo> infos = args[2] as List<IDocumentInfo>;
            IFolderInfoDescriptor descriptor = args[3] as IFolderInfoDescriptor;
            List<ITag> tags = args[4] as List<ITag>;
            IDDInfoDescriptor infoDes = args[5] as IDDInfoDescriptor;

            if (progressCallback == null || string.IsNullOrEmpty(name) || infos == null || descriptor == null || tags == null || infoDes == null)
            {
                if (progressCallback != null)
                {
                    progressCallback.End();
                }
                Cursor.Current = Cursors.Default;
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Same answer collection as in AsyncAddDocuments: only checked nodes, each tagged
                // [key, value].
                Dictionary<string, string> answers = new Dictionary<string, string>();
                foreach (TreeNode node in answersTreeView.Nodes)
                {
                    if (node.Checked && node.Tag is List<string>)
                    {
                        List<string> data = node.Tag as List<string>;
                        answers[data[0]] = data[1];
                    }
                }

                tagValueControl.SaveAnswers(answers);

                // Two steps, with step 1 taken just before the single merge call.
                progressCallback.Begin(0, 2);

                progressCallback.SetText(string.Format("Importing '{0}'", name));
                progressCallback.StepTo(1);
                // Aborting here creates nothing. The finally block ends the window a second time.
                if (progressCallback.IsAborting)
                {
                    progressCallback.End();
                    return;
                }

                try
                {
                    // The server merges the templates in list order under the given name into the
                    // target folder. Case records pass their ClientId as the second id.
                    IDocumentInfo document = DocumentLibraryUtil.Instance.Assembly.AddMergedDocument(infos, name, infoDes.ID,
                        infoDes is ICaseInfoDescriptor ? (infoDes as ICaseInfoDescriptor).ClientId : infoDes.ID, descriptor, tags, Authentication.Instance.LoggedOnUser.ID);
                    document.Owner = Authentication.Instance.LoggedOnUser.ID;
                    // Only CheckedOut decides the check-out here. This path has no email
                    // conversion.
                    if (checkedOut)
                    {
                        DocumentController.Checkout(ref document, document.Owner, null);
                    }

                    if (document != null)
                    {
                        // Make sure that all views have an event as well which is responded to on ALL views
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.UPDATE, document));
                    }

                    assembledDocuments.Add(document);
                }
                catch (Exception ex)
                {
                    // A failed merge is reported, and the method goes on to the open step with any
                    // documents from earlier runs.
                    Business.Util.CMSLogger.Logger.Error(ex);
                    MessageBox.Show("Failed to create document. " + ex.Message, string.Format("{0} - Import", DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Opening depends on Open and the cms.template.action.open setting.
                if (assembledDocuments.Count > 0 && Open)
                {
                    if (CMSConfigurationSettings.GetConfigBoolean("cms.template.action.open", false))
                    {
                        List<IDocumentInfo> documents = assembledDocuments;
                        // With more than one assembled document, the user chooses which to open in
                        // a dialog owned by the progress window. Cancel, or choosing none, opens
                        // nothing.
                        if (documents.Count != 1)
                        {
                            // Prompt the user to select documents to open.
                            OpenMultipleDocumentsForm form = new OpenMultipleDocumentsForm();
                            form.AtLeastOne = false;
                            form.Documents = assembledDocuments;
                            form.StartPosition = FormStartPosition.CenterScreen;
                            if (form.ShowDialog(progressCallback as Form) == DialogResult.Cancel || form.Documents.Count == 0)
                            {
                                return;
                            }
                            documents = form.Documents;
                        }

                        foreach (IDocumentInfo document in documents)
                        {
                            CMS.Ui.Forms.Doc.DocumentOpenHelper.OpenDocument(document);
                        }
                    }
                }
            }

            finally
            {
                // Runs on every exit path after the argument check, closing the dialog that
                // AddMergedDocument is blocked on.
                progressCallback.End();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Replaces "-name-" placeholders in a document name with tag values, then makes the result
        /// a valid document name. Example: "Letter -client-.docx" with the tag client = "Smith"
        /// gives "Letter Smith.docx". Matching is case-sensitive, and with no tags only the
        /// validation runs.
        /// </summary>
        private string DoNameTextSubstitution(string name)
        {
            if (tags != null)
            {
                foreach (ITag tag in tags)
                {
                    // Only primitive tags whose Data has no colon are used, and the "documentid"
                    // tag is skipped whatever its case.
                    if (!(tag is PrimitiveTag && tag.Data.IndexOf(SpecialTagConstants.COLON) == -1) || System.Collections.CaseInsensitiveComparer.Default.Compare(tag.Name, "documentid") == 0)
                    {
                        continue;
                    }

                    string name_2 = string.Format("-{0}-", tag.Name);
                    name = name.Replace(name_2, tag.Value);
                }
            }

            return DocumentHelper.GetValidDocumentName(name);
        }

        /// <summary>
        /// Makes sure the merge or recipient data, the names, the tags and the summary exist before
        /// creating, whichever pages the user visited. Returns false to keep the wizard open after
        /// moving the user to the tag page, or after an error.
        /// </summary>
        public bool ValidateDataLoaded(bool finishedClicked = false)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Email recipients are reloaded on every validation. The merge list is loaded only
                // once.
                if ((mergeCheckBox.Checked && !mergeDocumentsLoaded) || createAsEmailCheckBox.Checked)
                {
                    LoadAdditionalInfo();
                }
                else if (!mergeCheckBox.Checked && !documentNamesLoaded)
                {
                    // Names are built here only when not merging, because a merged document takes
                    // its name from the text box.
                    LoadDocumentNames();
                }

                // Reads tags when no page visit has loaded them, for example when Finish is
                // pressed on the template page.
                if (!tagsLoaded)
                {
                    LoadTagsFromTextReplacements(true);
                    // Values needing input stop a Finish from the template page, unless Finish was
                    // pressed and every value is already filled.
                    if (tagValueControl.NeedsInput && wizardControl.SelectedIndex == templateSelectionPage.TabIndex)
                    {
                        // This early return skips the summary load below.
                        if (finishedClicked && tagValueControl.AllValuesPopulated())
                        {
                            return true;
                        }
                        // Shows the tag page so the user can fill in the missing values.
                        wizardControl.SelectedIndex = tagReplacementsPage.TabIndex;
                        return false;
                    }
                }

                if (!summaryLoaded)
                {
                    LoadSummary();
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported as not ready, which keeps the form open.
                Business.Util.CMSLogger.Logger.Error(ex);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Next is enabled when documents are selected, a folder is chosen, the tag values allow it
        /// and the summary page is not showing. When a supporting hook is registered, Next stays
        /// disabled and only Finish can be used.
        /// </summary>
        private void CanProgressToNext()
        {
            if (AddFromLibraryHookManager.Instance.Hook != null && SelectedDocuments.Count != 0 && folderTreeView.SelectedFolder != null &&
                AddFromLibraryHookManager.Instance.Hook.IsSupported(SelectedDocuments[0].InfoID))
            {
                wizardControl.NextButton.Enabled = false;
            }
            else
            {
                wizardControl.NextButton.Enabled = SelectedDocuments.Count != 0
                    && folderTreeView.SelectedFolder != null
                    && tagValueCanProceed
                    && !finishPage.Selected;
            }
        }

        /// <summary>
        /// Finish can be used from any page. It is enabled for a supporting hook, or for an
        /// optional empty selection. Otherwise it needs documents, a folder and acceptable tag
        /// values.
        /// </summary>
        private void CanProgressToFinish()
        {

            if (AddFromLibraryHookManager.Instance.Hook != null && SelectedDocuments.Count != 0 && folderTreeView.SelectedFolder != null &&
                AddFromLibraryHookManager.Instance.Hook.IsSupported(SelectedDocuments[0].InfoID))
            {
                wizardControl.FinishButton.Enabled = true;
                return;
            }

            // Lets the user finish without choosing anything when selection is optional.
            // OnDefaultCreate then returns OK without creating.
            if (createAll == false && SelectedDocuments.Count == 0)
            {
                wizardControl.FinishButton.Enabled = true;
                return;
            }

            wizardControl.FinishButton.Enabled = SelectedDocuments.Count != 0
                && folderTreeView.SelectedFolder != null
                && tagValueCanProceed;
        }

        /// <summary>
        /// Rebuilds the summary list of names to create, applying tag placeholders while keeping
        /// earlier renames, which are matched by document ID.
        /// </summary>
        private void LoadDocumentNames()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Get the document ID -> name map
                Dictionary<int, string> documentNameMap = new Dictionary<int, string>();
                // Add throws on a repeated document ID. The catch then logs it, leaving the list
                // cleared.
                foreach (ListViewItem item in documentNameListView.Items)
                {
                    IDocumentInfo documentInfo = item.Tag as IDocumentInfo;
                    documentNameMap.Add(documentInfo.ID, documentInfo.Name);
                }
                documentNameListView.Items.Clear();

                // Takes the control's own list and removes the excluded tags from it in place, so
                // the control holds the same filtered list.
                tags = tagValueControl.Tags;
                tags.RemoveAll(
                    delegate(ITag t)
                    {
                        return tagsToExclude.Any(s => t.Data.Contains(s));
                    }
                );

                foreach (IDocumentInfo documentInfo in SelectedDocuments)
                {
                    // A remembered name, or otherwise the document's own name, has its title part
                    // removed and placeholders replaced.
                    string name = DoNameTextSubstitution(DocumentHelper.DocumentNameWithoutTitle(documentNameMap.ContainsKey(documentInfo.ID) ? documentNameMap[documentInfo.ID] : documentInfo.Name));

                    ListViewItem item = new ListViewItem(name, DocumentImageUtil.GetImageIndex(documentInfo));
                    // Writes the name onto the selected document object, which is what
                    // AddDocuments creates from.
                    documentInfo.Name = name;
                    item.Tag = documentInfo;
                    documentNameListView.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                Business.Util.CMSLogger.Logger.Error(ex);
            }
            finally
            {
                // Set even after a failure, so ValidateDataLoaded does not try again until the
                // selection changes.
                documentNamesLoaded = true;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Fills the checkable tree of data-driven values that the tags changed, grouped by record.
        /// Records the user may not update are left out, as are the user, firm and division models,
        /// read-only attributes and attributes whose edit roles the user lacks.
        /// </summary>
        private void LoadChanges(Dictionary<InfoLite, Dictionary<object, DataDrivenTagValueUpdate>> changes)
        {
            changesTreeView.Nodes.Clear();
            // An empty set hides the tree and adds nothing.
            changesTreeView.Visible = changes.Count != 0;
            if (changes.Count == 0)
                return;
            // Suppresses the check cascade while nodes are created. LoadSummary clears the flag.
            loadingChanges = true;

            foreach (InfoLite infoLite in changes.Keys)
            {
                IDataDrivenModel model = DDMdlCache.Instance.GetModel(infoLite.modelId);
                // Requires UPDATE permission on the model for the logged-on user.
                if (model == null || !RoleController.Instance.HasPermission(model.ModelName, new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID))
                {
                    continue;
                }

                // User, firm and division records are excluded by model ID, compared
                // case-insensitively.
                if (string.Compare(model.ID, KnownDataDrivenEntities.USER, true) == 0
                    || string.Compare(model.ID, KnownDataDrivenEntities.FIRM, true) == 0
                    || string.Compare(model.ID, KnownDataDrivenEntities.DIVISION, true) == 0)
                {
                    continue;
                }

                TreeNode modelNode = null;
                // The tree is cleared at the start, so a node is found here only for a second key
                // with the same model name and info ID in this set.
                foreach (TreeNode childNode in changesTreeView.Nodes)
                {
                    if (string.Compare(childNode.Text, model.ModelName, true) == 0
                        && childNode.Tag is InfoLite && (childNode.Tag as InfoLite).infoId == infoLite.infoId)
                    {
                        modelNode = childNode;
                        break;
                    }
                }
                if (modelNode == null)
                {
                    modelNode = new TreeNode(model.ModelName);
                    modelNode.Tag = infoLite;
                }

                // Record nodes start checked by default (cms.autosave.datadriven.tags). Attribute
                // nodes start unchecked, and OnDefaultCreate saves only attributes that are
                // checked.
                modelNode.Checked = CMSConfigurationSettings.GetConfigBoolean("cms.autosave.datadriven.tags", true);
                changesTreeView.Nodes.Add(modelNode);

                foreach (object dataKey in changes[infoLite].Keys)
                {
                    string displayText = string.Empty;
                    // Only attribute-model keys get display text. Any other key stays blank and is
                    // skipped below.
                    if (dataKey is IDataDrivenAttributeModel)
                    {
                        IDataDrivenAttributeModel attributeModel = dataKey as IDataDrivenAttributeModel;
                        displayText = attributeModel.Name;
                        // Attributes whose UI control is marked read-only, compared
                        // case-insensitively, are not offered.
                        if (attributeModel.UiControl != null && attributeModel.UiControl.Attributes.ContainsKey(ADefaultRenderer.READONLY)
                            && string.Compare(attributeModel.UiControl.Attributes[ADefaultRenderer.READONLY].ToString(), bool.TrueString, true) == 0)
                        {
                            continue;
                        }

                        // The edit role is used, or the create-or-edit role when it is blank, as a
                        // ';'-separated list. Example: "Admin;Editor" is shown to a user holding
                        // Editor and hidden from one holding neither.
                        string role = attributeModel.Attributes.GetString(ADefaultRenderer.EDIT_ROLE, string.Empty);
                        if (String.IsNullOrEmpty(role))
                            role = attributeModel.Attributes.GetString(ADefaultRenderer.CREATE_OR_EDIT_ROLE, string.Empty);
                        if (!String.IsNullOrEmpty(role))
                        {
                            bool permissively = true;
                            foreach (String section in role.Split(';'))
                            {
                                if (String.IsNullOrWhiteSpace(section))
                                    continue;
                                if (Authentication.Instance.LoggedOnUser.HasRole(section))
                                {
                                    permissively = false;
                                    break;
                                }
                            }
                            // permissively stays true when the user holds none of the listed
                            // roles, and the attribute is then skipped.
                            if (permissively)
                                continue;
                        }
                    }

                    if (String.IsNullOrEmpty(displayText))
                    {
                        continue;
                    }

                    TreeNode attributeNode = new TreeNode(String.Format("{0} = {1}", displayText, changes[infoLite][dataKey].Display));
                    // OnDefaultCreate reads this pair back as [attribute key, update].
                    attributeNode.Tag = new List<object>() { dataKey, changes[infoLite][dataKey] };
                    attributeNode.Checked = false;
                    modelNode.Nodes.Add(attributeNode);
                }

                modelNode.Expand();
            }
            // A tree whose records were all filtered out is hidden.
            changesTreeView.Visible = changesTreeView.Nodes.Count != 0;
        }

        /// <summary>
        /// Lists each answer as an unchecked "key = value" node tagged with [key, value]. The
        /// worker threads save only the nodes the user checks.
        /// </summary>
        private void LoadAnswers(Dictionary<string, string> answers)
        {
            answersTreeView.Nodes.Clear();
            answersTreeView.Visible = answers.Count != 0;
            if (answers.Count == 0)
                return;
            // LoadSummary clears this flag after both trees are filled.
            loadingChanges = true;

            foreach (string key in answers.Keys)
            {
                TreeNode answerNode = new TreeNode(string.Format("{0} = {1}", key, answers[key]));
                answerNode.Tag = new List<string>() { key, answers[key] };
                answerNode.Checked = false;
                answersTreeView.Nodes.Add(answerNode);
            }
        }

        private void LoadAdditionalInfo()
        {
            try
            {
                // Each panel is shown only for its option, so the merge page can show the merge
                // list, the recipients or both.
                mergePanel.Visible = mergeCheckBox.Checked;
                recipientPanel.Visible = createAsEmailCheckBox.Checked;
                if (mergeCheckBox.Checked)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    // The list is rebuilt from the current selection on each load, so any earlier
                    // drag order is lost.
                    mergeDocumentListView.Items.Clear();

                    foreach (IDocumentInfo documentInfo in SelectedDocuments)
                    {
                        ListViewItem item = new ListViewItem(documentInfo.Name, DocumentImageUtil.GetImageIndex(documentInfo));
                        item.Tag = documentInfo;
                        mergeDocumentListView.Items.Add(item);
                    }

                    // The merged document's name defaults to the first template's name.
                    if (mergeDocumentListView.Items.Count != 0)
                    {
                        mergeDocumentName.Text = mergeDocumentListView.Items[0].Text;
                    }
                }

                if (createAsEmailCheckBox.Checked)
                {
                    BindingList<EmailDetails> list = new BindingList<EmailDetails>();

                    // Every email address known for the record is offered. Each row raises
                    // RecipientChanged when its To, Cc or Bcc box changes.
                    foreach (EmailDetails details in EmailController.Instance.GetAllEmails(InfoDes).Values)
                    {
                        list.Add(details);
                        details.RecipientChanged += new EventHandler(OnEmailRecipientChanged);
                    }

                    emailControl.DataSource = list;
                }
                // Recipients take the whole page when there is no merge panel, and share it
                // otherwise.
                recipientPanel.Dock = mergePanel.Visible ? DockStyle.Top : DockStyle.Fill;
                // With neither merge rows nor recipients, the wizard moves on to the summary.
                if (mergeDocumentListView.Items.Count == 0 &&
                    (emailControl.DataSource == null || (emailControl.DataSource as BindingList<EmailDetails>).Count == 0))
                {
                    wizardControl.SelectedIndex = finishPage.TabIndex;
                }
            }
            catch (Exception ex)
            {
                Business.Util.CMSLogger.Logger.Error(ex);
            }
            finally
            {
                // Set even after a failure, so CalculateNextPage and ValidateDataLoaded treat the
                // merge data as built.
                mergeDocumentsLoaded = true;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Keeps each recipient in the to, cc and bcc lists at most once, matching its current
        /// check boxes. Example: a row with To and Bcc checked ends up in to and bcc only.
        /// </summary>
        private void OnEmailRecipientChanged(object sender, EventArgs e)
        {
            EmailDetails detail = sender as EmailDetails;
            if (detail == null)
                return;

            // Removing from all three lists first means unticking a box drops the recipient.
            to.Remove(detail);
            cc.Remove(detail);
            bcc.Remove(detail);
            if (detail.To)
                to.Add(detail);
            if (detail.Cc)
                cc.Add(detail);
            if (detail.Bcc)
                bcc.Add(detail);
        }

        /// <summary>
        /// Builds the summary page. Names are rebuilt on every call, and the change and answer
        /// trees only when loadChanges is set. The group box shows when there are changes or
        /// answers. When both exist, answers take the lower half.
        /// </summary>
        private void LoadSummary()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Names are rebuilt before the change check so renames and new tag values always
                // show.
                LoadDocumentNames();

                // Nothing changed since the last build, so the trees stay as they are.
                if (!loadChanges)
                    return;
                loadingChanges = true;
                Dictionary<string, string> answers = tagValueControl.Answers;
                Dictionary<InfoLite, Dictionary<object, DataDrivenTagValueUpdate>> changes = tagValueControl.Changes;
                // The Save Changes box is hidden when there is nothing to offer.
                changesGroupBox.Visible = changes.Count != 0 || answers.Count != 0;
                LoadChanges(changes);
                LoadAnswers(answers);

                if (changesGroupBox.Visible)
                {
                    // With both trees shown, answers sit at the bottom and changes fill the rest.
                    // With only answers, they fill the box.
                    if (changesTreeView.Visible)
                    {
                        answersTreeView.Dock = DockStyle.Bottom;
                        changesTreeView.BringToFront();
                        // Half the box height, measured when the summary is built.
                        answersTreeView.Size = new System.Drawing.Size(changesGroupBox.Width, changesGroupBox.Height / 2);
                    }
                    else
                    {
                        answersTreeView.Dock = DockStyle.Fill;
                    }
                }
                // Both flags are cleared only on success, so a failed build is retried on the next
                // visit.
                loadChanges = loadingChanges = false;

            }
            catch (Exception ex)
            {
                // The error is logged. The flags stay set, and ValidateDataLoaded skips this
                // method from then on.
                summaryLoaded = true;
                Business.Util.CMSLogger.Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Checking or unchecking a record node sets all its attribute nodes the same way, so a
        /// record can be accepted or rejected as a whole.
        /// </summary>
        private void OnChangedAttributeChanged(object sender, TreeViewEventArgs e)
        {
            // Ignored while the trees are being filled.
            if (loadingChanges)
                return;
            // Only nodes whose tag is an IInfo cascade. Attribute nodes are tagged with a List, so
            // setting their Checked raises no further cascade.
            if (e.Node.Tag is Business.Util.IInfo)
            {
                foreach (TreeNode childNode in e.Node.Nodes)
                {
                    childNode.Checked = e.Node.Checked;
                }
            }
        }

        /// <summary>
        /// Reads or compiles tags behind a modal "Compiling Tags" window. A loader thread does the
        /// work, and a second thread animates the progress bar. With loadTags true the selected
        /// documents are read again; with false the current tags list is only matched and compiled.
        /// </summary>
        public void LoadTagsFromTextReplacements(bool loadTags)
        {
            // Does nothing once tags are loaded or while a load is still running.
            if (tagsLoaded || loadingTags) return;

            ProgressWindow progress = new ProgressWindow();
            progress.DialogResult = DialogResult.None;
            // The progress window cannot be cancelled. It closes when the loader sets OK and calls
            // End.
            progress.CanCancel = false;
            progress.TimesheetCase = InfoDes as ICaseInfoDescriptor;
            progress.Text = "Compiling Tags";

            // Both threads receive the same array: [progress window, loadTags].
            object[] args = new object[] { progress, loadTags };
            new Thread(_ShowProgress).Start(args);
            new Thread(_LoadTagsFromTextReplacements).Start(args);
            try
            {
                // The guard is set after the threads have started and cleared once the dialog
                // closes, even when ShowDialog throws.
                this.loadingTags = true;

                // Blocks this thread until the loader ends the window.
                progress.ShowDialog();
            }
            finally
            {
                this.loadingTags = false;
            }
        }

        /// <summary>
        /// Loader thread: optionally reads tags and builds the replacement object, then pads and
        /// matches values, updates the tag control on its own thread, and closes the progress
        /// window with OK.
        /// </summary>
        private void _LoadTagsFromTextReplacements(object data)
        {
            try
            {
                ProgressWindow progress = (data as object[])[0] as ProgressWindow;
                if (progress == null)
                {
                    return;
                }
                bool loadTags = (bool)(data as object[])[1];


                // With false, only the padding, matching and control update below run, on the
                // existing tags and replacement object.
                if (loadTags)
                {
                    progress.SetText("Reading Document Tags");
                    // Reads tags from the tag documents, where "Tags" child documents replace
                    // their parents while search is active.
                    tags = DocumentLibraryUtil.GetTags(SelectedTagDocuments);

                    tags.RemoveAll(
                        delegate(ITag t)
                        {
                            return tagsToExclude.Any(s => t.Data.Contains(s));
                        }
                    );

                    progress.SetText(string.Format("Building {0} Tags", InfoDes.Name));
                    // No tags give an empty replacement object. Otherwise the values are fetched
                    // for the record, or for the record and sub-record, from the tags serialised
                    // and compressed into bytes.
                    if (tags == null || tags.Count == 0)
                    {
                        tagValueControl.TextReplacementObject = textReplacementObject = new TextReplacementObject();
                    }
                    else
                    {
                        if (subInfoDes == null)
                        {
                            tagValueControl.TextReplacementObject = textReplacementObject =
                                TextReplacementUtil.GetTextReplacementObject(InfoDes, Business.Archive.Util.ZipUtil.SerialiseAndCompressToBytes(tags));
                        }
                        else
                        {
                            tagValueControl.TextReplacementObject = textReplacementObject =
                                TextReplacementUtil.GetTextReplacementObject(InfoDes, subInfoDes, Business.Archive.Util.ZipUtil.SerialiseAndCompressToBytes(tags));
                        }
                    }

                    // The email-id tag is kept only when some selected tag document's name
                    // contains ".oft". Otherwise it is removed from both the tags and the
                    // replacement values.
                    if (!SelectedTagDocuments.Any(d => d.Name.Contains(".oft")) && textReplacementObject.Values.Keys.Contains(TextReplacementControllerBase.EMAIL_ID))
                    {
                        tags.RemoveAll(t => t.Data.Contains(TextReplacementControllerBase.EMAIL_ID));
                        textReplacementObject.Values.Remove(TextReplacementControllerBase.EMAIL_ID);
                        tagValueControl.TextReplacementObject = textReplacementObject;
                    }
                    // An abort stops here. The finally block still marks tags as loaded.
                    if (progress.IsAborting)
                    {
                        if (!progress.IsDisposed)
                        {
                            progress.End();
                        }
                        return;
                    }

                    // Falls back to an empty object tied to the record so the padding below has
                    // something to work on.
                    if (textReplacementObject == null)
                    {
                        textReplacementObject = new TextReplacementObject(InfoLite.Instance(InfoDes.ID, InfoDes.ModelId, InfoDes.Name));
                    }
                }

                progress.SetText(string.Format("Padding {0} Tags", InfoDes.Name));
                // Pad runs before matching, so the tags are matched against the padded values.
                textReplacementObject.Pad();
                progress.SetText(string.Format("Matching {0} Tags", InfoDes.Name));
                // Walks the whole tag tree, giving each tag its replacement or saved answer.
                // Data-driven tags become DataDrivenTag instances.
                LoadTagsFromTextReplacements(tags, textReplacementObject, tagValueControl.Answers, new List<ITag>());
                progress.SetText(string.Format("Updating Tags List", InfoDes.Name));

                // Control updates must run on the control's thread, so the call is marshalled when
                // needed.
                if (tagValueControl.InvokeRequired)
                {
                    tagValueControl.Invoke(new ThreadSafeMethod(_UpdateTagValues));
                }
                else
                {
                    _UpdateTagValues();
                }

                // Setting OK also ends the animation loop in _ShowProgress.
                if (!progress.IsDisposed)
                {
                    progress.DialogResult = DialogResult.OK;
                    progress.End();
                }
            }
            catch (Exception ex)
            {
                Business.Util.CMSLogger.Logger.Error(ex);
            }
            finally
            {
                // Set whatever happened, which stops the animation thread and prevents a second
                // load until the selection changes.
                tagsLoaded = true;
            }
        }

        /// <summary>
        /// Parameterless delegate used to marshal _UpdateTagValues with Invoke.
        /// </summary>
        private delegate void ThreadSafeMethod();

        private void _UpdateTagValues()
        {
            // Runs only before the loader's finally sets tagsLoaded, so it has no effect if called
            // after a load has finished.
            if (tagsLoaded)
            {
                return;
            }
            tagValueControl.BeginUpdate();
            tagValueControl.TextReplacementObject = textReplacementObject;
            tagValueControl.Tags = tags;
            // Takes the control's list back, because the control may hold a different list
            // instance after assignment.
            tags = tagValueControl.Tags;
            tagValueControl.ShowDetails = showDetailsCheckBox.Checked;
            // Evaluate runs before Compile, and both run inside BeginUpdate and EndUpdate so the
            // control redraws once.
            tagValueControl.Evaluate();
            tagValueControl.Compile();
            tagValueControl.EndUpdate();
        }

        /// <summary>
        /// Animation thread: steps the bar through 0 to 98 and back to 0, one step every 600 ms
        /// (about 59 s per sweep), until tags are loaded, the window is closed with OK or it is
        /// aborting, then ends the window.
        /// </summary>
        private void _ShowProgress(object data)
        {
            ProgressWindow progressWindow = (data as object[])[0] as ProgressWindow;
            // A window that is already gone or aborting gets no animation.
            if (progressWindow == null || progressWindow.IsAborting || progressWindow.IsDisposed)
            {
                return;
            }

            progressWindow.SetText("Compiling Tags");
            int currentSegment = 0, totalSegments = 100;

            progressWindow.Begin(currentSegment, totalSegments);
            while ((!tagsLoaded && progressWindow.DialogResult != DialogResult.OK && !progressWindow.IsAborting) || progressWindow.IsDisposed)
            {
                // The step wraps to 0 when it reaches 99, so 99 itself is never shown.
                if (currentSegment == (totalSegments - 1))
                {
                    currentSegment = 0;
                }
                progressWindow.StepTo(currentSegment++);
                Thread.Sleep(600);
            }

            if (!progressWindow.IsDisposed)
            {
                progressWindow.End();
            }
        }

        /// <summary>
        /// Recursively fills tag values down the tag tree. Non-primitive tags already in loaded are
        /// skipped, so a repeated tag is processed once. Primitive tags are processed every time
        /// they appear. Document tags are not descended into, and If tags also have their true and
        /// false branches walked.
        /// </summary>
        private void LoadTagsFromTextReplacements(List<ITag> tags, TextReplacementObject textReplacementObject, Dictionary<string, string> answers, List<ITag> loaded)
        {
            for (int i = 0; i < tags.Count; i++)
            {
                if (!(tags[i] is PrimitiveTag) && loaded.Contains(tags[i]))
                    continue;
                loaded.Add(tags[i]);

                // The tag is replaced in its list, because data-driven tags come back as new
                // DataDrivenTag objects.
                tags[i] = LoadTagFromTextReplacements(tags[i], textReplacementObject, answers);

                if (PrimitiveTagHelper.IsDocumentTag(tags[i]))
                {
                    continue;
                }

                LoadTagsFromTextReplacements(tags[i].Tags, textReplacementObject, answers, loaded);
                // Conditional tags keep their branch tags outside Tags, so both branches are
                // walked as well.
                if (tags[i] is IfTag)
                {
                    LoadTagsFromTextReplacements((tags[i] as IfTag).TrueTags, textReplacementObject, answers, loaded);
                    LoadTagsFromTextReplacements((tags[i] as IfTag).FalseTags, textReplacementObject, answers, loaded);
                }
            }
        }

        /// <summary>
        /// Gives a tag its value. A tag with no replacement entry takes a saved answer when there
        /// is one. A tag with exactly one replacement takes that value and type, and becomes a
        /// DataDrivenTag on a deep copy when the replacement names an attribute of its model.
        /// </summary>
        private ITag LoadTagFromTextReplacements(ITag tag, TextReplacementObject textReplacementObject, Dictionary<string, string> answers)
        {
            // Answers are used only for tags that the record's replacement data does not cover.
            if (!textReplacementObject.Values.ContainsKey(tag.Name))
            {
                if (answers.ContainsKey(tag.Name))
                {
                    tag.Value = answers[tag.Name];
                }
                return tag;
            }

            List<TextReplacement> replacements = textReplacementObject.Values[tag.Name];
            // Zero, or two and more, replacements leave the tag unchanged.
            if (replacements == null || replacements.Count != 1)
            {
                return tag;
            }

            TextReplacement replacement = replacements[0];
            if (replacement.Attribute != null && !string.IsNullOrEmpty(replacement.Attribute))
            {
                // An attribute name that cannot be found in the replacement's model leaves the tag
                // as a plain tag with the replacement value.
                IDataDrivenAttributeModel attribute = EntityUtil.GetAttribute(replacement.Attribute, DDMdlCache.Instance.GetModel(replacement.Info.modelId), false);
                if (attribute != null)
                {
                    // Wraps a deep copy, so the original tag object is not changed, and keeps the
                    // stored value as AttributeValue for saving changes later.
                    tag = new DataDrivenTag(EntityUtil.DeepCopy<ITag>(tag), replacement.Info, attribute);
                    (tag as DataDrivenTag).AttributeValue = replacement.OriginalValue;
                }
            }

            tag.Value = replacement.Value;
            tag.ValueType = replacement.ValueType;

            return tag;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Saves the preview size on disposal as well as in OnClosed.
            if (previewPanel != null)
            {
                previewPanel.SavePreferences(string.Format("{0}.previewpanel", Name));
            }
            base.Dispose(disposing);
        }
    }
}
