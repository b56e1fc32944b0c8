/*
 * Shows a bundle's outline of headings and documents as a tree, with a toolbar, a right-click menu
 * and a preview pane for the selected document. Each toolbar item and its BundleMenuCommand hold
 * each other in their Tag properties, so RefreshMenuCommands can work out every command's Enabled
 * flag from the selection and the controller state, then copy it to the paired item. Edits go to
 * the controller, while drag-and-drop changes in the tree flow back into contentWrapper and set
 * the dirty flag. Controller has to be set before SectionList, because a rebuild with heading
 * numbering on calls the controller.
 */
namespace CMS.Ui.Forms.Doc.Booklet
{
    using CMS.Business.Booklet;
    using CMS.Business.Doc;
    using CMS.Business.Doc.Booklet;
    using CMS.Business.Domain;
    using CMS.Business.Exceptions;
    using CMS.Business.Notification;
    using CMS.Business.Util;
    using CMS.Config;
    using CMS.Document.Ui;
    using CMS.Ui;
    using CMS.Ui.Forms.Doc;
    using CMS.Ui.Forms.Doc.Booklet;
    using CMS.Ui.Forms.Util;
    using CMS.Ui.Images;
    using CMS.Ui.MenuCommands;
    using CMS.Ui.Notification;
    using CMS.Ui.Preference;
    using CMS.Ui.SnapIn;
    using CMS.Ui.Util;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public partial class BundleTreeControl : UserControl, CMS.Ui.Doc.Booklet.IBookletView
    {
        /// <summary>
        /// Type name that CreateBundleAction and CreateSubBundleAction pass to Type.GetType. The
        /// resolved type needs a public parameterless constructor and must implement
        /// CMS.Util.IAction.
        /// </summary>
        private String launchBundleAction = String.Empty;
        /// <summary>
        /// Set through Controller. Almost every action uses it without a null check; only the key
        /// handler uses a null-conditional read of State.
        /// </summary>
        private CMS.Ui.Doc.Booklet.IBookletController controller = null;
        /// <summary>
        /// Holds the ordered, flat list of contents. RefreshContent walks its InnerContents to
        /// build the tree, OnBundleContentChanged writes the tree's order back into it, and the
        /// create and save-as actions hand over its Contents.
        /// </summary>
        private CMS.Business.Booklet.BookletContentWrapper contentWrapper = null;
        /// <summary>
        /// First argument passed to the create action. RenameBundleAction overwrites it with the
        /// trimmed new title.
        /// </summary>
        private String bundleName = String.Empty;
        private BundleTreeList bundleTreeList = null;
        private DocumentPreviewControl documentPreview = null;
        private Form bundleWizardParent = null;
        /// <summary>
        /// Lets only one RefreshContent rebuild run at a time, since each rebuild clears and
        /// refills the tree's nodes.
        /// </summary>
        private Object locker = new Object();
        /// <summary>
        /// Created in InitializeComponent. Dispose saves preferences only while this is non-null.
        /// </summary>
        private IContainer components = null;
        private PreferenceGroupControl previewPanel = null;

        /// <summary>
        /// Top-level commands that DisableAllMenuOptions and RefreshMenuCommands loop over. The
        /// eight sort-by sub-commands are reached only through the MenuCommands of the two sort
        /// parents, so they are not in this list.
        /// </summary>
        private List<BundleMenuCommand> menuCommands = null;
        private BundleMenuCommand createBundleMenuCommand = null;
        private BundleMenuCommand saveAsBundleMenuCommand = null;
        private BundleMenuCommand saveBundleMenuCommand = null;
        private BundleMenuCommand newBundleMenuCommand = null;
        private BundleMenuCommand renameBundleMenuCommand = null;
        private BundleMenuCommand deleteBundleMenuCommand = null;

        private BundleMenuCommand insertHeadingMenuCommand = null;
        private BundleMenuCommand insertDocumentMenuCommand = null;

        private BundleMenuCommand renameMenuCommand = null;
        private BundleMenuCommand removeMenuCommand = null;

        private BundleMenuCommand moveLeftMenuCommand = null;
        private BundleMenuCommand moveRightMenuCommand = null;
        private BundleMenuCommand moveUpMenuCommand = null;
        private BundleMenuCommand moveDownMenuCommand = null;

        private BundleMenuCommand reorderAscendingMenuCommand = null;
        private BundleMenuCommand reorderByDateCreatedAscendingMenuCommand = null;
        private BundleMenuCommand reorderByDateModifiedAscendingMenuCommand = null;
        private BundleMenuCommand reorderByDocumentDateAscendingMenuCommand = null;
        private BundleMenuCommand reorderByNameAscendingMenuCommand = null;

        private BundleMenuCommand reorderDescendingMenuCommand = null;
        private BundleMenuCommand reorderByDateCreatedDescendingMenuCommand = null;
        private BundleMenuCommand reorderByDateModifiedDescendingMenuCommand = null;
        private BundleMenuCommand reorderByDocumentDateDescendingMenuCommand = null;
        private BundleMenuCommand reorderByNameDescendingMenuCommand = null;

        /// <summary>
        /// Assigned in InitializeComponent. CustomInitializeComponent then sets each button's Tag
        /// to its matching BundleMenuCommand, and the right-click menu uses that Tag.
        /// </summary>
        private ToolStripButton createBundleButton;
        private ToolStripButton saveAsBundleButton;
        private ToolStripButton saveBundleButton;
        private ToolStripButton newBundleButton;
        private ToolStripButton renameBundleButton;
        private ToolStripButton deleteBundleButton;

        private ToolStripButton createHeadingButton;
        private ToolStripButton insertDocumentButton;

        private ToolStripButton renameButton;
        private ToolStripButton removeButton;

        private ToolStripButton moveLeftButton;
        private ToolStripButton moveRightButton;
        private ToolStripButton moveUpButton;
        private ToolStripButton moveDownButton;
        private ToolStrip mainToolStrip;

        /// <summary>
        /// Split buttons whose four drop-down items all use OnReorderByDateCreatedButtonClick. The
        /// item clicked last becomes the button's default item.
        /// </summary>
        private ToolStripSplitButton sortAscendingButton;
        private ToolStripSplitButton sortDescendingButton;

        private ToolStripMenuItem sortByDateCreatedAscendingMenuItem;
        private ToolStripMenuItem sortByDateModifiedAscendingMenuItem;
        private ToolStripMenuItem sortByDocumentDateAscendingMenuItem;
        private ToolStripMenuItem sortByNameAscendingMenuItem;

        private ToolStripMenuItem sortByDateCreatedDescendingMenuItem;
        private ToolStripMenuItem sortByDateModifiedDescendingMenuItem;
        private ToolStripMenuItem sortByDocumentDateDescendingMenuItem;
        private ToolStripMenuItem sortByNameDescendingMenuItem;

        /// <summary>
        /// InitializeComponent has to run first, because CustomInitializeComponent uses the tree
        /// list, the preview panel and the buttons it creates.
        /// </summary>
        public BundleTreeControl()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// Wires the tree's mouse, key, selection, drop and content events, and loads saved layout
        /// under the keys that Dispose later saves to. It then builds each command and cross-links
        /// it with its toolbar item through Tag. The four move commands get image index -1 and keep
        /// the designer's button images. The two sort parent commands have no action and carry the
        /// sort-by sub-commands. Last, it turns everything off and re-enables four commands: the
        /// two insert commands, delete bundle and edit title.
        /// </summary>
        private void CustomInitializeComponent()
        {
            /*SINGLE CONTROLS*/
            /*PREVIEW PANEL*/
            previewPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            /*BOOKLET TREE LIST CONTROL*/
            bundleTreeList.MouseDoubleClick += new MouseEventHandler(OnBundleNodeDoubleClick);
            bundleTreeList.KeyDown += new KeyEventHandler(OnBundleKeyDown);
            bundleTreeList.MouseUp += new MouseEventHandler(OnBundleNodeMouseUp);
            bundleTreeList.SelectionChanged += new EventHandler(OnBundleSelectionChanged);
            bundleTreeList.AfterDropNode += new AfterDropNodeEventHandler(OnBundleAfterDrop);
            bundleTreeList.ContentsChanged += new EventHandler(OnBundleContentChanged);
            bundleTreeList.LoadPreferences(BUNDLE_TREE_CONTROL);

            /*PREVIEW CONTROL*/
            previewPanel.LoadPreferences(BUNDLE_PREVIEW_CONTROL);

            /*MENU COMMANDS*/
            createBundleMenuCommand = new BundleMenuCommand("Build Bundle", CMSImageList.Instance.CreateBrief, new Action(CreateBundleAction));
            createBundleButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.CreateBrief];
            createBundleButton.Text = createBundleMenuCommand.Text;
            createBundleMenuCommand.Tag = createBundleButton;
            createBundleButton.Tag = createBundleMenuCommand;

            renameBundleMenuCommand = new BundleMenuCommand("Edit Title", CMSImageList.Instance.RenameFolder, new Action(RenameBundleAction));
            renameBundleButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.RenameFolder];
            renameBundleButton.Text = renameBundleMenuCommand.Text;
            renameBundleMenuCommand.Tag = renameBundleButton;
            renameBundleButton.Tag = renameBundleMenuCommand;

            saveBundleMenuCommand = new BundleMenuCommand("Save", CMSImageList.Instance.Save, new Action(SaveBundleAction));
            saveBundleButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.Save];
            saveBundleButton.Text = saveBundleMenuCommand.Text;
            saveBundleMenuCommand.Tag = saveBundleButton;
            saveBundleButton.Tag = saveBundleMenuCommand;

            saveAsBundleMenuCommand = new BundleMenuCommand("Save As", CMSImageList.Instance.Save, new Action(SaveAsBundleAction));
            saveAsBundleButton.Image = null;
            saveAsBundleButton.Text = saveAsBundleMenuCommand.Text;
            saveAsBundleMenuCommand.Tag = saveAsBundleButton;
            saveAsBundleButton.Tag = saveAsBundleMenuCommand;

            newBundleMenuCommand = new BundleMenuCommand("New", CMSImageList.Instance.Save, new Action(NewBundleAction));
            newBundleButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.Save];
            newBundleButton.Text = newBundleMenuCommand.Text;
            newBundleMenuCommand.Tag = newBundleButton;
            newBundleButton.Tag = newBundleMenuCommand;

            insertHeadingMenuCommand = new BundleMenuCommand("Add Heading", CMSImageList.Instance.CreateBrief, new Action(CreateHeadingAction));
            createHeadingButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.CreateBrief];
            createHeadingButton.Text = insertHeadingMenuCommand.Text;
            insertHeadingMenuCommand.Tag = createHeadingButton;
            createHeadingButton.Tag = insertHeadingMenuCommand;

            insertDocumentMenuCommand = new BundleMenuCommand("Add Documents", CMSImageList.Instance.CreateBrief, new Action(InsertDocumentAction));
            insertDocumentButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.CreateBrief];
            insertDocumentButton.Text = insertDocumentMenuCommand.Text;
            insertDocumentMenuCommand.Tag = insertDocumentButton;
            insertDocumentButton.Tag = insertDocumentMenuCommand;

            renameMenuCommand = new BundleMenuCommand("Edit Selected", CMSImageList.Instance.RenameFolder, new Action(RenameAction));
            renameButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.RenameFolder];
            renameButton.Text = renameMenuCommand.Text;
            renameMenuCommand.Tag = renameButton;
            renameButton.Tag = renameMenuCommand;

            removeMenuCommand = new BundleMenuCommand("Remove Selected", CMSImageList.Instance.DeleteFolder, new Action(RemoveAction));
            removeButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.DeleteFolder];
            removeButton.Text = removeMenuCommand.Text;
            removeMenuCommand.Tag = removeButton;
            removeButton.Tag = removeMenuCommand;

            moveLeftMenuCommand = new BundleMenuCommand("Move Left", -1, new Action(MoveLeftAction));
            moveLeftButton.Tag = moveLeftMenuCommand;
            moveLeftMenuCommand.Tag = moveLeftButton;

            moveRightMenuCommand = new BundleMenuCommand("Move Right", -1, new Action(MoveRightAction));
            moveRightButton.Tag = moveRightMenuCommand;
            moveRightMenuCommand.Tag = moveRightButton;

            moveUpMenuCommand = new BundleMenuCommand("Move Up", -1, new Action(MoveUpAction));
            moveUpButton.Tag = moveUpMenuCommand;
            moveUpMenuCommand.Tag = moveUpButton;

            moveDownMenuCommand = new BundleMenuCommand("Move Down", -1, new Action(MoveDownAction));
            moveDownButton.Tag = moveDownMenuCommand;
            moveDownMenuCommand.Tag = moveDownButton;

            reorderAscendingMenuCommand = new BundleMenuCommand("Sort Ascending by...", CMSImageList.Instance.SortAscending, null);
            sortAscendingButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.SortAscending];
            reorderAscendingMenuCommand.Tag = sortAscendingButton;
            sortAscendingButton.Tag = reorderAscendingMenuCommand;
            
            reorderDescendingMenuCommand = new BundleMenuCommand("Sort Descending by...", CMSImageList.Instance.SortDescending, null);
            sortDescendingButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.SortDescending];
            reorderDescendingMenuCommand.Tag = sortDescendingButton;
            sortDescendingButton.Tag = reorderDescendingMenuCommand;
            
            reorderByDateCreatedAscendingMenuCommand = new BundleMenuCommand("Date Created", CMSImageList.Instance.SortByDateCreated, new Action(ReorderByDateCreatedAscendingBundleAction));
            reorderByDateModifiedAscendingMenuCommand = new BundleMenuCommand("Date Modified", CMSImageList.Instance.SortByDateModified, new Action(ReorderByDateModifiedAscendingBundleAction));
            reorderByDocumentDateAscendingMenuCommand = new BundleMenuCommand("Document Date", CMSImageList.Instance.SortByDocumentDate, new Action(ReorderByDocumentDateAscendingBundleAction));
            reorderByNameAscendingMenuCommand = new BundleMenuCommand("Name", CMSImageList.Instance.SortByName, new Action(ReorderByNameAscendingBundleAction));
            reorderAscendingMenuCommand.MenuCommands.Add(reorderByDateCreatedAscendingMenuCommand);
            reorderAscendingMenuCommand.MenuCommands.Add(reorderByDateModifiedAscendingMenuCommand);
            reorderAscendingMenuCommand.MenuCommands.Add(reorderByDocumentDateAscendingMenuCommand);
            reorderAscendingMenuCommand.MenuCommands.Add(reorderByNameAscendingMenuCommand);

            reorderByDateCreatedDescendingMenuCommand = new BundleMenuCommand("Date Created", CMSImageList.Instance.SortByDateCreated, new Action(ReorderByDateCreatedDescendingBundleAction));
            reorderByDateModifiedDescendingMenuCommand = new BundleMenuCommand("Date Modified", CMSImageList.Instance.SortByDateModified, new Action(ReorderByDateModifiedDescendingBundleAction));
            reorderByDocumentDateDescendingMenuCommand = new BundleMenuCommand("Document Date", CMSImageList.Instance.SortByDocumentDate, new Action(ReorderByDocumentDateDescendingBundleAction));
            reorderByNameDescendingMenuCommand = new BundleMenuCommand("Name", CMSImageList.Instance.SortByName, new Action(ReorderByNameDescendingBundleAction));
            reorderDescendingMenuCommand.MenuCommands.Add(reorderByDateCreatedDescendingMenuCommand);
            reorderDescendingMenuCommand.MenuCommands.Add(reorderByDateModifiedDescendingMenuCommand);
            reorderDescendingMenuCommand.MenuCommands.Add(reorderByDocumentDateDescendingMenuCommand);
            reorderDescendingMenuCommand.MenuCommands.Add(reorderByNameDescendingMenuCommand);
                        
            deleteBundleMenuCommand = new BundleMenuCommand("Delete Bundle", CMSImageList.Instance.Delete, new Action(DeleteBundleAction));
            deleteBundleButton.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.Delete];
            deleteBundleButton.Text = deleteBundleMenuCommand.Text;
            deleteBundleMenuCommand.Tag = deleteBundleButton;
            deleteBundleButton.Tag = deleteBundleMenuCommand;

            menuCommands = new List<BundleMenuCommand>{
                createBundleMenuCommand, saveBundleMenuCommand, renameBundleMenuCommand
                , newBundleMenuCommand, saveAsBundleMenuCommand, deleteBundleMenuCommand
                , insertHeadingMenuCommand, insertDocumentMenuCommand
                , renameMenuCommand, removeMenuCommand
                , moveLeftMenuCommand, moveRightMenuCommand
                , moveUpMenuCommand, moveDownMenuCommand
                , reorderAscendingMenuCommand, reorderDescendingMenuCommand
            };

            /*INITIAL MENU OPTIONS*/
            DisableAllMenuOptions();

            insertHeadingMenuCommand.Enabled =
            insertDocumentMenuCommand.Enabled =

            deleteBundleMenuCommand.Enabled =
            renameBundleMenuCommand.Enabled = true;
        }

        /// <summary>
        /// Comes straight from the tree list. ReorderByBundleAction adds items to the list this
        /// returns before passing it on.
        /// </summary>
        public List<CMS.Business.Booklet.IBookletContent> SelectedContents
        {
            get
            {
                return bundleTreeList.SelectedContents;
            }
        }

        public CMS.Business.Booklet.IBookletContent SelectedContent
        {
            get
            {
                return bundleTreeList.SelectedContent;
            }
        }

        public Form BundleWizardParent
        {
            get
            {
                return bundleWizardParent;
            }
            set
            {
                bundleWizardParent = value;
            }
        }  

        /// <summary>
        /// Clears the selection in the tree list only; no command refresh is triggered here.
        /// </summary>
        public void ClearSelection()
        {
            bundleTreeList.ClearSelection();
        }

        /// <summary>
        /// Gets and sets the associated bundle name
        /// </summary>
        public String BundleName
        {
            get { return bundleName; }
            set { bundleName = value; }
        }

        /// <summary>
        /// Gets and sets the associated bundle launch action
        /// </summary>
        public String LaunchBookletAction
        {
            // Type.GetType resolves this value, so it has to be namespace-qualified. It also needs
            // an assembly name unless the type lives in the calling assembly or the core library.
            get { return launchBundleAction; }
            set { launchBundleAction = value; }
        }
        
        /// <summary>
        /// Gets and sets the associated booklet controller
        /// </summary>
        public CMS.Ui.Doc.Booklet.IBookletController Controller
        {
            get { return controller; }
            // Each time a value is assigned, another DirtyEvent handler is added, and the command
            // states are recomputed against the new controller. A null value throws at the
            // subscription, after the field has already been assigned.
            set
            {
                controller = value;
                controller.DirtyEvent += new CMS.Events.DirtyEventHandler(OnDirtyEvent);
                RefreshMenuCommands();
            }
        }

        /// <summary>
        /// Sets the list of ordered Booklet Sections to be displayed in the tree view
        /// </summary>
        public CMS.Business.Booklet.BookletContentWrapper SectionList
        {
            // Write-only. Assigning a value replaces the wrapper and rebuilds the whole tree at
            // once, which needs a controller already set whenever heading numbering is on.
            set
            {
                contentWrapper = value;
                RefreshContent();
            }
        }

        /// <summary>
        /// Updates the one node for this section in place, without the clear-and-rebuild that the
        /// parameterless overload does.
        /// </summary>
        public void RefreshContent(CMS.Business.Booklet.IBookletContent section)
        {
            bundleTreeList.SetNode(section);
        }

        /// <summary>
        /// Rebuilds the whole tree from contentWrapper and keeps which contents were expanded and
        /// selected. Nodes are matched back by content object, because every TreeListNode is
        /// recreated.
        /// </summary>
        public void RefreshContent()
        {
            lock (locker)
            {
                try
                {
                    // Paired with EndUpdate in the finally block, so the tree repaints even when
                    // the rebuild throws partway through.
                    bundleTreeList.BeginUpdate();

                    // Numbering is on unless the configuration turns it off. When it is off, the
                    // empty dictionary below keeps the later ContainsKey checks valid without
                    // calling the controller.
                    bool headingNumbering = CMSConfigurationSettings.GetConfigBoolean("cms.booklet.heading.numbering", true);
                    Dictionary<CMS.Business.Booklet.IBookletContent, String> headingLevels = new Dictionary<CMS.Business.Booklet.IBookletContent, String>();

                    if (headingNumbering)
                    {
                        headingLevels = controller.GenerateHeaderNumbering();
                    }

                    // Read before Nodes.Clear, which discards the nodes that hold this state.
                    // Contains later matches contents by their equality, not by node.
                    List<CMS.Business.Booklet.IBookletContent> expandedContents = bundleTreeList.ExpandedContents;
                    List<CMS.Business.Booklet.IBookletContent> selectedContents = bundleTreeList.SelectedContents;
                    List<TreeListNode> expandedTreeListNodes = new List<TreeListNode>();

                    bundleTreeList.Nodes.Clear();

                    TreeListNode parentNode;
                    TreeListNode node;

                    // Maps a content level to the node that the next item at that level hangs
                    // under; level 1 maps to null, the root. Trace for H1(section, level 1),
                    // D(level 2), H2(section, level 2), D2(level 3): H1 goes under the root and
                    // sets [2]=H1, D goes under H1, H2 goes under H1 and sets [3]=H2, and D2 goes
                    // under H2.
                    Dictionary<int, TreeListNode> levelParents = new Dictionary<int, TreeListNode>
                    {
                        { 1, null }
                    };

                    foreach (CMS.Business.Booklet.IBookletContent c in contentWrapper.InnerContents)
                    {
                        // When the item's level has no entry yet, the item uses the entry one
                        // level up. If that entry is missing too, the dictionary throws, the catch
                        // logs it, and the tree stays partly built.
                        parentNode = levelParents.ContainsKey(c.Level) ? levelParents[c.Level] : levelParents[c.Level - 1];

                        node = bundleTreeList.AddNode(parentNode, c);

                        // Keeps the new node for each previously expanded content, so it can be
                        // expanded once the whole tree exists.
                        if (expandedContents.Contains(c))
                        {
                            expandedTreeListNodes.Add(node);
                        }

                        // Only sections become parents and get heading numbers; documents are
                        // always leaves.
                        if (c.Type == CMS.Business.Booklet.BookletContentType.Section)
                        {
                            if (headingNumbering && headingLevels.ContainsKey(c))
                            {
                                bundleTreeList.SetHeadingNumber(c, headingLevels[c]);
                            }

                            // A later heading at this same level becomes a sibling under the same
                            // parent, and items one level deeper nest under this heading.
                            levelParents[c.Level] = parentNode;
                            levelParents[c.Level + 1] = node;
                        }
                    }

                    foreach (TreeListNode n in expandedTreeListNodes)
                    {
                        if (n != null)
                        {
                            n.Expand();
                        }
                    }

                    // Reselects the contents captured before the clear, so a rebuild does not lose
                    // the user's selection.
                    bundleTreeList.Select(selectedContents, true);
                }
                catch (Exception ex)
                {
                    // Failures are logged and not rethrown, so callers such as the SectionList
                    // setter never see them.
                    CMSLogger.Logger.Error(ex);
                }
                finally
                {
                    bundleTreeList.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Turns every command off, then enables commands step by step from the selection and the
        /// controller state. Example, in an editable bundle: one heading selected enables rename,
        /// remove, the four moves and both sorts. One heading plus one document disables rename and
        /// both sorts. In the read-only state only build, save-as and new are on, plus insert
        /// heading when no document is selected and insert documents when only headings are
        /// selected.
        /// </summary>
        private void RefreshMenuCommands()
        {
            try
            {
                bool isSelectedDocments = false;
                bool isSelectedHeadings = false;
                bool isSelectedRootHeadings = false;

                List<CMS.Business.Booklet.IBookletContent> selectedContents = bundleTreeList.SelectedContents;
                // Decides whether single-item commands such as rename are allowed.
                bool multipleSelections = selectedContents.Count > 1;

                // Finds out whether the selection holds headings, documents or both; it stops
                // early once both kinds are seen.
                foreach (CMS.Business.Booklet.IBookletContent c in selectedContents)
                {
                    if (c.Type == CMS.Business.Booklet.BookletContentType.Section)
                    {
                        isSelectedHeadings = true;
                    }
                    else if (c.Type == CMS.Business.Booklet.BookletContentType.Document)
                    {
                        isSelectedDocments = true;
                    }

                    if (isSelectedHeadings && isSelectedDocments)
                    {
                        break;
                    }
                }

                // Resets every command to off, so each flag below starts from a known state.
                DisableAllMenuOptions();

                insertHeadingMenuCommand.Enabled = !isSelectedDocments;
                insertDocumentMenuCommand.Enabled = !isSelectedDocments ? isSelectedHeadings : false;

                createBundleMenuCommand.Enabled =
                saveAsBundleMenuCommand.Enabled =
                newBundleMenuCommand.Enabled = true;

                // Read-only stops here, but the finally block still copies the flags set so far to
                // the toolbar.
                if (controller.State == CMS.Ui.Doc.Booklet.BookletControlState.ReadOnly)
                {
                    return;
                }

                // Save is on only while the controller has unsaved changes. OnDirtyEvent also
                // updates the button directly between refreshes.
                saveBundleMenuCommand.Enabled = controller.Dirty;

                // In an editable bundle, both insert commands are on whatever is selected; this
                // replaces the selection-based values set above.
                renameBundleMenuCommand.Enabled =
                deleteBundleMenuCommand.Enabled =

                insertHeadingMenuCommand.Enabled =
                insertDocumentMenuCommand.Enabled = true;

                // With nothing selected, the rename, remove, move and sort commands stay off.
                if (selectedContents.Count == 0)
                {
                    return;
                }

                renameMenuCommand.Enabled = !multipleSelections;

                removeMenuCommand.Enabled =
                moveRightMenuCommand.Enabled =
                moveLeftMenuCommand.Enabled =
                moveDownMenuCommand.Enabled =
                moveUpMenuCommand.Enabled = true;

                // Sorting reorders the children of headings, so it is allowed only when the
                // selection holds headings and no documents.
                reorderAscendingMenuCommand.Enabled = isSelectedHeadings && !isSelectedDocments;
                reorderDescendingMenuCommand.Enabled = isSelectedHeadings && !isSelectedDocments;
            }
            finally
            {
                // Runs on every return path, and also when an exception escapes (there is no
                // catch), copying each command's flag to its toolbar item. This includes the two
                // sort split buttons.
                foreach (BundleMenuCommand cmd in menuCommands)
                {
                    if (cmd.Tag is ToolStripItem && !(cmd.Tag is ToolStripSeparator))
                    {
                        ToolStripItem tsi = (cmd.Tag as ToolStripItem);
                        tsi.Enabled = cmd.Enabled;
                    }
                }
            }
        }

        /// <summary>
        /// Turns off every command in menuCommands, but copies the state only to items that are
        /// ToolStripButton. The sort split buttons keep their old Enabled value until
        /// RefreshMenuCommands runs its finally block.
        /// </summary>
        private void DisableAllMenuOptions()
        {
            foreach (BundleMenuCommand cmd in menuCommands)
            {
                cmd.Enabled = false;

                ToolStripButton tsb = cmd.Tag as ToolStripButton;

                if (tsb != null)
                {
                    tsb.Enabled = cmd.Enabled;
                }
            }
        }

        /// <summary>
        /// Opens a dialog prefilled with the current name, limited to 200 characters. The caption
        /// depends on whether the content is a document or a heading. A null content returns at
        /// once. A blank or whitespace-only entry is refused with a warning. Otherwise the trimmed
        /// name goes to controller.Rename, and any exception is logged.
        /// </summary>
        private void Rename(CMS.Business.Booklet.IBookletContent content)
        {
            try
            {
                if (content == null)
                {
                    return;
                }

                CMS.Ui.Forms.Util.SingleInputForm sif = new CMS.Ui.Forms.Util.SingleInputForm();

                if (content.Type == CMS.Business.Booklet.BookletContentType.Document)
                {
                    sif.Text = "Rename Document";
                    sif.Title = "Document Name";
                    sif.Description = "Enter or modfiy the Document name.";
                }
                else if (content.Type == CMS.Business.Booklet.BookletContentType.Section)
                {
                    sif.Text = "Rename Heading";
                    sif.Title = "Heading Name";
                    sif.Description = "Enter or modfiy the Heading name.";
                }

                sif.Value = content.Name;
                sif.MaxLength = 200;

                // Only Cancel stops here; any other dialog result goes on to validation.
                if (sif.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }

                if( String.IsNullOrEmpty(sif.Value.Trim()) )
                {
                    MessageBox.Show(this, "Cannot rename to an empty string. Please try again with a valid name.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                controller.Rename(content, sif.Value.Trim());
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }

        }

        /// <summary>
        /// A drop can change what is selected and where, so the enabled commands are worked out
        /// again.
        /// </summary>
        private void OnBundleAfterDrop(object sender, AfterDropNodeEventArgs e)
        {
            RefreshMenuCommands();
        }

        /// <summary>
        /// Copies the tree's new order into the wrapper and marks the bundle as changed, which is
        /// what enables Save.
        /// </summary>
        private void OnBundleContentChanged(object sender, EventArgs e)
        {
            contentWrapper.SetOrdering(bundleTreeList.Contents);
            controller.Dirty = true;
        }

        /// <summary>
        /// After refreshing commands, previews the first document found in the selection's order.
        /// When no document is selected, the preview keeps what it showed before; when the document
        /// lookup returns null, SetPreview clears it.
        /// </summary>
        private void OnBundleSelectionChanged(object sender, EventArgs e)
        {
            RefreshMenuCommands();

            foreach (CMS.Business.Booklet.IBookletContent c in bundleTreeList.SelectedContents)
            {
                if (c.Type == CMS.Business.Booklet.BookletContentType.Document)
                {
                    SetPreview(c, DocumentMgmtSessionSingleton.MasterSession.GetDocument(c.DocId, null));
                    break;
                }
            }
        }

        /// <summary>
        /// Passes the event on to this control's own MouseUp handlers, then opens a context menu
        /// only for a right click in an editable bundle. The menu copies the toolbar's layout and
        /// appends snap-in commands. Clicks on columns, cells, expand buttons or column edges are
        /// ignored.
        /// </summary>
        private void OnBundleNodeMouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                base.OnMouseUp(e);

                if (e.Button != MouseButtons.Right || controller.State == CMS.Ui.Doc.Booklet.BookletControlState.ReadOnly)
                {
                    return;
                }

                TreeListHitTest hitTest = bundleTreeList.ViewInfo.GetHitTest(new Point(e.X, e.Y));

                if (hitTest.HitInfoType == HitInfoType.Column
                    || hitTest.HitInfoType == HitInfoType.Cell
                    || hitTest.HitInfoType == HitInfoType.Button
                    || hitTest.HitInfoType == HitInfoType.ColumnEdge)
                {
                    return;
                }

                RefreshMenuCommands();
                // Used only for the Point.Empty check; the menu itself is placed from the event's
                // coordinates. A cursor exactly at this control's origin therefore shows no menu.
                Point p = PointToClient(Cursor.Position);

                if (p == Point.Empty)
                {
                    return;
                }

                // Built in toolbar order: separators become SeparatorMenuCommand, and each item
                // tagged with a command adds that same command object. The sort split buttons
                // contribute their parent commands with the sort-by sub-commands.
                PopupMenu popupMenu = new PopupMenu();

                foreach (ToolStripItem tsi in mainToolStrip.Items)
                {
                    if (tsi is ToolStripSeparator)
                    {
                        popupMenu.MenuCommands.Add(new SeparatorMenuCommand());
                    }
                    else if (tsi.Tag is BundleMenuCommand)
                    {
                        popupMenu.MenuCommands.Add(tsi.Tag as BundleMenuCommand);
                    }
                }

                // These are the same command objects the toolbar items are tagged with, so
                // clearing their images stays in effect after this menu closes. The toolbar
                // buttons keep their own Image values.
                foreach (CMSMenuCommand cmc in popupMenu.MenuCommands)
                {
                    cmc.ImageIndex = -1;
                    cmc.Image = null;
                }

                // Commands from snap-ins come after the built-in ones and are given this control
                // as context.
                ArrayList snapInMenuCommands = SnapInManager.Instance.GetSnapInMenuCommands(this);

                foreach (CMSMenuCommand cmc in snapInMenuCommands)
                {
                    popupMenu.MenuCommands.Add(cmc);
                }

                popupMenu.TrackPopup(bundleTreeList, bundleTreeList.PointToScreen(new Point(e.X, e.Y)));
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Makes the chosen drop-down item the split button's default and shows "Sort by
        /// &lt;item&gt;" as its caption. The sender is cast to ToolStripSplitButton, and only the
        /// two sort buttons are wired to this handler.
        /// </summary>
        private void OnSortSplitButtonDropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            (sender as ToolStripSplitButton).DefaultItem = e.ClickedItem;
            (sender as ToolStripSplitButton).Text = "Sort by " + e.ClickedItem.Text;
        }

        /// <summary>
        /// When no controller is set, controller?.State is null, which compares unequal to
        /// ReadOnly, so F2 and Delete still reach their actions. Those actions catch and log the
        /// resulting errors.
        /// </summary>
        private void OnBundleKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                // F2 renames only when exactly one item is selected. F2 and Delete do nothing in
                // the Viewing state, where their commands are off. Ctrl+S goes straight to its
                // action, which checks its own conditions.
                if (SelectedContents.Count == 1 && controller?.State != CMS.Ui.Doc.Booklet.BookletControlState.ReadOnly)
                {
                    RenameAction();
                }
            }
            else if (e.KeyCode == Keys.Delete && controller?.State != CMS.Ui.Doc.Booklet.BookletControlState.ReadOnly)
            {
                RemoveAction();
            }
            else if (e.KeyCode == Keys.S && e.Control)
            {
                SaveBundleAction();
            }
        }

        /// <summary>
        /// Acts on the current selection, not on the node under the pointer. A heading opens the
        /// rename dialog; a document is previewed and then opened. Right clicks and the read-only
        /// state are ignored.
        /// </summary>
        private void OnBundleNodeDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Left || controller.State == CMS.Ui.Doc.Booklet.BookletControlState.ReadOnly)
                {
                    return;
                }

                CMS.Business.Booklet.IBookletContent c = bundleTreeList.SelectedContent;

                if (c == null)
                {
                    return;
                }

                if (c.Type == CMS.Business.Booklet.BookletContentType.Section)
                {
                    Rename(c);
                }
                else if (c.Type == CMS.Business.Booklet.BookletContentType.Document)
                {
                    CMS.Business.Doc.IDocumentInfo docInfo = CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocument(c.DocId, null);
                    SetPreview(c, docInfo);

                    DocumentOpenHelper.OpenDocument(docInfo, null, false);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Updates only the Save button, not saveBundleMenuCommand.Enabled. The popup's Save entry
        /// follows the dirty state after the next RefreshMenuCommands.
        /// </summary>
        private void OnDirtyEvent(Object sender, CMS.Events.DirtyEventArgs e)
        {
            saveBundleButton.Enabled = e.Dirty;
        }

        /// <summary>
        /// Has no try block here, because CreateBundleAction catches, logs and reports its own
        /// failures.
        /// </summary>
        private void OnCreateBundleButtonClick(object sender, EventArgs e)
        {
            CreateBundleAction();
        }

        /// <summary>
        /// This handler and the ones below add a second catch-and-log around actions that already
        /// catch their own exceptions.
        /// </summary>
        private void OnSaveAsBundleButtonClick(object sender, EventArgs e)
        {
            try
            {
                SaveAsBundleAction();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void OnCreateSubBundleButtonClick(object sender, EventArgs e)
        {
            try
            {
                CreateSubBundleAction();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void OnCreateHeadingButtonClick(object sender, EventArgs e)
        {
            try
            {
                CreateHeadingAction();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void OnInsertDocumentButtonClick(object sender, EventArgs e)
        {
            try
            {
                InsertDocumentAction();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void OnRenameButtonClick(object sender, EventArgs e)
        {
            try
            {
                RenameAction();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void OnRemoveButtonClick(object sender, EventArgs e)
        {
            try
            {
                RemoveAction();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void OnLeftButtonClick(object sender, EventArgs e)
        {
            try
            {
                MoveLeftAction();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void OnMoveRightButtonClick(object sender, EventArgs e)
        {
            try
            {
                MoveRightAction();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void OnMoveUpButtonClick(object sender, EventArgs e)
        {
            try
            {
                MoveUpAction();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void OnMoveDownButtonClick(object sender, EventArgs e)
        {
            try
            {
                MoveDownAction();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void OnRenameBundleButtonClick(object sender, EventArgs e)
        {
            try
            {
                RenameBundleAction();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void OnSaveButtonClick(object sender, EventArgs e)
        {
            try
            {
                SaveBundleAction();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void OnNewButtonClick(object sender, EventArgs e)
        {
            try
            {
                NewBundleAction();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void OnDeleteBundleButtonClick(object sender, EventArgs e)
        {
            try
            {
                DeleteBundleAction();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Handles all eight sort drop-down items, whatever its name says. The sender decides the
        /// attribute and direction; for example, sortByNameDescendingMenuItem gives Name,
        /// descending. selectedHeaders is false, so the top-level headings are added to the sort. A
        /// sender not listed does nothing.
        /// </summary>
        private void OnReorderByDateCreatedButtonClick(object sender, EventArgs e)
        {
            try
            {
                if (sender == sortByDateCreatedAscendingMenuItem)
                {
                    ReorderByBundleAction(CMS.Business.Booklet.BookletSortAttribute.CreatedDate, true, false);
                }
                else if (sender == sortByDateCreatedDescendingMenuItem)
                {
                    ReorderByBundleAction(CMS.Business.Booklet.BookletSortAttribute.CreatedDate, false, false);
                }
                else if (sender == sortByDateModifiedAscendingMenuItem)
                {
                    ReorderByBundleAction(CMS.Business.Booklet.BookletSortAttribute.ModifiedDate, true, false);
                }
                else if (sender == sortByDateModifiedDescendingMenuItem)
                {
                    ReorderByBundleAction(CMS.Business.Booklet.BookletSortAttribute.ModifiedDate, false, false);
                }
                else if (sender == sortByNameAscendingMenuItem)
                {
                    ReorderByBundleAction(CMS.Business.Booklet.BookletSortAttribute.Name, true, false);
                }
                else if (sender == sortByNameDescendingMenuItem)
                {
                    ReorderByBundleAction(CMS.Business.Booklet.BookletSortAttribute.Name, false, false);
                }
                else if (sender == sortByDocumentDateAscendingMenuItem)
                {
                    ReorderByBundleAction(CMS.Business.Booklet.BookletSortAttribute.DocumentDate, true, false);
                }
                else if (sender == sortByDocumentDateDescendingMenuItem)
                {
                    ReorderByBundleAction(CMS.Business.Booklet.BookletSortAttribute.DocumentDate, false, false);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// With more than one item selected, builds from the selection through
        /// CreateSubBundleAction instead. Otherwise it builds the action type by name and calls
        /// Execute with six values in a fixed order: name, InfoDes, Booklet, all contents,
        /// CreateInInfo, CreateInFolder. Any failure is logged and reported in a message box.
        /// </summary>
        public void CreateBundleAction()
        {
            if (bundleTreeList.SelectedContents.Count > 1)
            {
                CreateSubBundleAction();
                return;
            }

            try
            {
                String cname = launchBundleAction;
                // The single-argument Type.GetType returns null for an unknown name instead of
                // throwing, so a CMSException is raised here explicitly.
                Type ctype = Type.GetType(cname);

                if (ctype == null)
                {
                    throw new CMSException("Cannot find " + cname);
                }

                // The cast returns null when the type does not implement IAction. A type without a
                // public parameterless constructor makes Activator throw, which the catch below
                // handles.
                CMS.Util.IAction creator = Activator.CreateInstance(ctype) as CMS.Util.IAction;

                if (creator == null)
                {
                    throw new CMSException("Failed to create " + cname);
                }
              
                creator.Execute(new object[6] { bundleName, controller.InfoDes, controller.Booklet, contentWrapper.Contents, controller.CreateInInfo, controller.CreateInFolder });
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show(this, "Failed to create the bundle.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Copies the selection into a new list and renumbers it so it forms a valid outline
        /// starting at level 1. Example: a heading at level 2, then documents at levels 3 and 4.
        /// The heading becomes level 1 with order 1, and both documents are clamped to level 2 with
        /// orders 2 and 3. A selection with no document is refused. The build then runs like
        /// CreateBundleAction, but with this list in place of all contents.
        /// </summary>
        public void CreateSubBundleAction()
        {
            try
            {
                List<CMS.Business.Booklet.IBookletContent> contents = new List<CMS.Business.Booklet.IBookletContent>();
                bool hasDocuments = false;

                int order = 1;
                // Deepest level the next item may take; only a heading raises it, to one below
                // itself.
                int level = 2;
                bool first = true;

                foreach (CMS.Business.Booklet.IBookletContent c in bundleTreeList.SelectedContents)
                {
                    // Works on clones, so changing Order and Level leaves the contents shown in
                    // the tree untouched.
                    CMS.Business.Booklet.IBookletContent c2 = c.Clone() as CMS.Business.Booklet.IBookletContent;
                    c2.Order = order++;

                    // The first selected item becomes top level, whatever its original depth.
                    if (first)
                    {
                        c2.Level = 1;
                        first = false;
                    }

                    // Keeps any item from nesting more than one level below the last heading kept.
                    if (c2.Level > level)
                    {
                        c2.Level = level;
                    }

                    if (c2.Type == CMS.Business.Booklet.BookletContentType.Section)
                    {
                        level = c2.Level + 1;
                    }
                    else
                    {
                        hasDocuments = true;
                    }

                    contents.Add(c2);
                }

                if (!hasDocuments)
                {
                    MessageBox.Show("Please select at least one document.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                String cname = launchBundleAction;
                Type ctype = Type.GetType(cname);

                if (ctype == null)
                {
                    throw new CMSException("Cannot find " + cname);
                }

                CMS.Util.IAction creator = Activator.CreateInstance(ctype) as CMS.Util.IAction;

                if (creator == null)
                {
                    throw new CMSException("Failed to create " + cname);
                }

                creator.Execute(new object[6] { bundleName, controller.InfoDes, controller.Booklet, contents, controller.CreateInInfo, controller.CreateInFolder });
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show(this, "Failed to create the bundle.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Asks for a name, prefilled with the current one. Cancel or a blank entry stops, and the
        /// name is used as typed, without trimming. The controller's Booklet object is renamed,
        /// stored as a new booklet with the current contents under the logged-on user, and then
        /// given the returned ID. From then on, that object refers to the new copy.
        /// </summary>
        public void SaveAsBundleAction()
        {
            try
            {
                Forms.Util.SingleInputForm f = new global::CMS.Ui.Forms.Util.SingleInputForm();
                f.Title = "Bundle Title";
                f.Text = "Save Bundle As";
                f.Value = controller.Booklet.Name;
                f.MaxLength = BookletConstants.BOOKLET_NAME_LENGTH;

                if (f.ShowDialog(this) == DialogResult.Cancel || String.IsNullOrWhiteSpace(f.Value))
                {
                    return;
                }

                controller.Booklet.Name = f.Value;
                // Disposed only after its value has been read into the booklet name.
                f.Dispose();

                int id = BookletMgmtSessionSingleton.Instance.CreateBooklet(controller.Booklet, contentWrapper.Contents, Authentication.Instance.LoggedOnUser.ID);
                controller.Booklet.ID = id;
                // Other views learn of the new bundle through a CREATE notification.
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.BOOKLET, NotificationType.CREATE, controller.Booklet));
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show(this, "Failed to copy the bundle.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Refuses a blank title. Otherwise the trimmed title updates both bundleName, which later
        /// create actions pass on, and the controller's booklet.
        /// </summary>
        public void RenameBundleAction()
        {
            try
            {
                CMS.Ui.Forms.Util.SingleInputForm sif = new global::CMS.Ui.Forms.Util.SingleInputForm();
                sif.Title = "Bundle Title";
                sif.Text = "Edit Bundle Title";
                sif.Description = "Enter or modfiy the bundle name.";
                sif.Value = controller.Booklet.Name;
                sif.MaxLength = BookletConstants.BOOKLET_NAME_LENGTH;

                if (sif.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }

                if( String.IsNullOrEmpty(sif.Value.Trim()) )
                {
                    MessageBox.Show(this, "Cannot rename to an empty string. Please try again with a valid name.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                bundleName = sif.Value.Trim();
                controller.RenameBooklet(sif.Value.Trim());
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
        
        /// <summary>
        /// Creates a separate booklet in the same InfoId as the current one, without changing the
        /// controller's booklet. Its first contents come from ApplyCaseProfile unless the
        /// headings-profile setting is false, in which case it starts empty. Other views are told
        /// of it through a CREATE notification.
        /// </summary>
        public void NewBundleAction()
        {
            try
            {
                Forms.Util.SingleInputForm f = new global::CMS.Ui.Forms.Util.SingleInputForm();
                f.Title = "Bundle Title";
                f.Text = "New Bundle";
                f.Value = controller.Booklet.Name;
                f.MaxLength = BookletConstants.BOOKLET_NAME_LENGTH;

                if (f.ShowDialog(this) == DialogResult.Cancel || String.IsNullOrWhiteSpace(f.Value))
                {
                    return;
                }
                
                f.Dispose();

                BookletImpl b = new BookletImpl();
                b.InfoId = controller.Booklet.InfoId;
                b.Name = f.Value;

                List<CMS.Business.Booklet.IBookletContent> applyBookletProfile = CMSConfigurationSettings.GetConfigBoolean("cms.booklet.headings.profile", true) ? b.ApplyCaseProfile(controller.InfoDes) : new List<CMS.Business.Booklet.IBookletContent>();
                b.ID = BookletMgmtSessionSingleton.Instance.CreateBooklet(b, applyBookletProfile, Authentication.Instance.LoggedOnUser.ID);
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.BOOKLET, NotificationType.CREATE, b));
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show(this, "Failed to copy the bundle.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The new heading is placed relative to the selected content, which is null when nothing
        /// is selected. That placement is left to controller.AddSection.
        /// </summary>
        public void CreateHeadingAction()
        {
            try
            {
                Forms.Util.SingleInputForm sif = new global::CMS.Ui.Forms.Util.SingleInputForm();
                sif.Text = "New Heading";
                sif.Title = "Heading Name";
                sif.Description = "Enter or modfiy the Heading name.";
                sif.MaxLength = 200;
                
                if (sif.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }

                CMS.Business.Booklet.IBookletContent node = bundleTreeList.SelectedContent;
                controller.AddSection(node, sif.Value);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Works only when the selected item is a heading; with nothing selected, reading Type on
        /// null throws and the catch logs it. The selection dialog is loaded by type name at run
        /// time, and the method returns quietly if that type cannot be found. The created object
        /// has to be both IDocumentSelection and Form. The checked documents are added under the
        /// heading.
        /// </summary>
        public void InsertDocumentAction()
        {
            try
            {
                CMS.Business.Booklet.IBookletContent node = bundleTreeList.SelectedContent;

                if (node.Type != CMS.Business.Booklet.BookletContentType.Section)
                {
                    return;
                }

                Type t = Type.GetType("CMS.Ui.DocumentSelectionForm, CMSUiLibrary");

                if (t == null)
                {
                    return;
                }

                IDocumentSelection documentSelectionForm = Activator.CreateInstance(t) as IDocumentSelection;
                documentSelectionForm.MultiSelect = true;
                documentSelectionForm.MultiCheck = true;
                documentSelectionForm.TitleControl.Title = "Bundle Documents";
                documentSelectionForm.Info = controller.InfoDes;

                Form f = documentSelectionForm as Form;
                f.StartPosition = FormStartPosition.CenterParent;
                f.Text = String.Format("{0} - Select Bundle Documents", DomainManager.Instance.Domain);

                if (f.ShowDialog(this) == DialogResult.Cancel)
                {
                    return;
                }

                controller.AddDocuments(node, documentSelectionForm.SelectedDocuments);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Renames the single SelectedContent; with several items selected, that is whichever one
        /// the tree list reports.
        /// </summary>
        public void RenameAction()
        {
            try
            {
                Rename(SelectedContent);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// No is the default button, so pressing Enter on the prompt keeps the bundle.
        /// </summary>
        public void DeleteBundleAction()
        {
            try
            {
                DialogResult dr = MessageBox.Show(this, "Are you sure you want to delete this bundle?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                if (dr == DialogResult.Yes)
                {
                    controller.DeleteBooklet();
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Removes every selected item through the controller. The commands are then recomputed,
        /// because the removed items can no longer be acted on.
        /// </summary>
        public void RemoveAction()
        {
            try
            {
                controller.Remove(bundleTreeList.SelectedContents);
                RefreshMenuCommands();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Outdents each selected item in the order the selection lists them, then selects the same
        /// contents again so the selection follows the moved items.
        /// </summary>
        public void MoveLeftAction()
        {
            try
            {
                List<CMS.Business.Booklet.IBookletContent> selectedContents = bundleTreeList.SelectedContents;

                foreach (CMS.Business.Booklet.IBookletContent c in selectedContents)
                {
                    controller.IndentLeft(c);
                }

                bundleTreeList.Select(selectedContents, true);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Indents each selected item in selection order, then reselects the same contents so they
        /// stay selected.
        /// </summary>
        public void MoveRightAction()
        {
            try
            {
                List<CMS.Business.Booklet.IBookletContent> selectedContents = bundleTreeList.SelectedContents;

                foreach (CMS.Business.Booklet.IBookletContent c in selectedContents)
                {
                    controller.IndentRight(c);
                }

                bundleTreeList.Select(selectedContents, true);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Moves items up in selection order. A document is skipped when fewer than two items come
        /// before it. Example: in [H, D1, D2], D1 stays because H has no predecessor, while D2
        /// moves, since H sits two places above it. Headings are not checked here.
        /// </summary>
        public void MoveUpAction()
        {
            try
            {
                List<CMS.Business.Booklet.IBookletContent> selectedContents = bundleTreeList.SelectedContents;

                foreach (CMS.Business.Booklet.IBookletContent c in selectedContents)
                {
                    if (c.Type == CMS.Business.Booklet.BookletContentType.Document)
                    {
                        LinkedListNode<CMS.Business.Booklet.IBookletContent> node = controller.Find(c);

                        if (node == null || node.Previous == null || node.Previous.Previous == null)
                        {
                            continue;
                        }
                    }
                    
                    controller.MoveUp(c);
                }

                bundleTreeList.Select(selectedContents, true);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        public void MoveDownAction()
        {
            try
            {
                List<CMS.Business.Booklet.IBookletContent> selectedContents = bundleTreeList.SelectedContents;

                // Walks the selection from the end. With a top-to-bottom selection, this moves the
                // lowest item first, so adjacent selected items do not swap with each other. A
                // document already last in the list is skipped.
                for (int i = selectedContents.Count - 1; i >= 0; i--)
                {
                    if (selectedContents[i].Type == CMS.Business.Booklet.BookletContentType.Document)
                    {
                        LinkedListNode<CMS.Business.Booklet.IBookletContent> node = controller.Find(selectedContents[i]);

                        if (node == null || node.Next == null)
                        {
                            continue;
                        }

                        System.Console.WriteLine(selectedContents[i].Order);
                    }

                    controller.MoveDown(selectedContents[i]);
                }
                
                bundleTreeList.Select(selectedContents, true);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Does nothing unless there are unsaved changes, and keeps the same contents selected
        /// across the save.
        /// </summary>
        public void SaveBundleAction()
        {
            try
            {
                if (controller.Dirty)
                {
                    List<CMS.Business.Booklet.IBookletContent> selected = bundleTreeList.SelectedContents;
                    controller.Save();
                    bundleTreeList.Select(selected, true);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// These eight parameterless actions back the sort sub-commands in the popup menu. They
        /// pass selectedHeaders as true, so they sort only within the current selection, unlike the
        /// toolbar drop-down.
        /// </summary>
        public void ReorderByDateCreatedAscendingBundleAction()
        {
            try
            {
                ReorderByBundleAction(CMS.Business.Booklet.BookletSortAttribute.CreatedDate, true, true);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        public void ReorderByDateModifiedAscendingBundleAction()
        {
            try
            {
                ReorderByBundleAction(CMS.Business.Booklet.BookletSortAttribute.ModifiedDate, true, true);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        public void ReorderByDocumentDateAscendingBundleAction()
        {
            try
            {
                ReorderByBundleAction(CMS.Business.Booklet.BookletSortAttribute.DocumentDate, true, true);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        public void ReorderByNameAscendingBundleAction()
        {
            try
            {
                ReorderByBundleAction(CMS.Business.Booklet.BookletSortAttribute.Name, true, true);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        public void ReorderByDateCreatedDescendingBundleAction()
        {
            try
            {
                ReorderByBundleAction(CMS.Business.Booklet.BookletSortAttribute.CreatedDate, false, true);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        public void ReorderByDateModifiedDescendingBundleAction()
        {
            try
            {
                ReorderByBundleAction(CMS.Business.Booklet.BookletSortAttribute.ModifiedDate, false, true);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        public void ReorderByDocumentDateDescendingBundleAction()
        {
            try
            {
                ReorderByBundleAction(CMS.Business.Booklet.BookletSortAttribute.DocumentDate, false, true);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        public void ReorderByNameDescendingBundleAction()
        {
            try
            {
                ReorderByBundleAction(CMS.Business.Booklet.BookletSortAttribute.Name, false, true);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// When selectedHeaders is false, every level-1 heading in the wrapper is added to the
        /// selected items. The toolbar sort therefore covers the top-level headings as well as
        /// whatever is selected. The combined list, attribute and direction then go to the
        /// controller.
        /// </summary>
        public void ReorderByBundleAction(CMS.Business.Booklet.BookletSortAttribute sortAttribute, bool ascending, bool selectedHeaders)
        {
            try
            {
                List<CMS.Business.Booklet.IBookletContent> selectedContents = bundleTreeList.SelectedContents;

                if (!selectedHeaders)
                {
                    foreach (CMS.Business.Booklet.IBookletContent c in contentWrapper.InnerContents)
                    {
                        if (c.Level == 1 && c.Type == CMS.Business.Booklet.BookletContentType.Section)
                        {
                            selectedContents.Add(c);
                        }
                    }
                }

                controller.ReorderSection(selectedContents, sortAttribute, ascending);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// A null documentInfo clears the preview and resets the title to "Preview". Otherwise the
        /// title shows the bundle entry's name and then the document's name, as in "Preview:
        /// Exhibit A (scan.pdf)".
        /// </summary>
        private void SetPreview(CMS.Business.Booklet.IBookletContent content, CMS.Business.Doc.IDocumentInfo documentInfo)
        {
            if (documentInfo == null)
            {
                documentPreview.ClearPreview(String.Empty);
                previewPanel.Text = "Preview";
            }
            else
            {
                previewPanel.Text = String.Format("Preview: {0} ({1})", content.Name, documentInfo.Name);
                documentPreview.OpenPreview(documentInfo);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Saves the tree and preview layout under the same keys loaded at startup. Save
            // failures are ignored, so disposal still goes ahead.
            if (disposing && (components != null))
            {
                try
                {
                    bundleTreeList.SavePreferences(BUNDLE_TREE_CONTROL);
                    previewPanel.SavePreferences(BUNDLE_PREVIEW_CONTROL);
                }
                catch (Exception) {}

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
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BundleTreeControl));
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.createBundleButton = new System.Windows.Forms.ToolStripButton();
            this.saveAsBundleButton = new System.Windows.Forms.ToolStripButton();
            this.newBundleButton = new System.Windows.Forms.ToolStripButton();
            this.saveBundleButton = new System.Windows.Forms.ToolStripButton();
            this.renameBundleButton = new System.Windows.Forms.ToolStripButton();
            this.deleteBundleButton = new System.Windows.Forms.ToolStripButton();
            this.createHeadingButton = new System.Windows.Forms.ToolStripButton();
            this.insertDocumentButton = new System.Windows.Forms.ToolStripButton();
            this.renameButton = new System.Windows.Forms.ToolStripButton();
            this.removeButton = new System.Windows.Forms.ToolStripButton();
            this.moveLeftButton = new System.Windows.Forms.ToolStripButton();
            this.moveRightButton = new System.Windows.Forms.ToolStripButton();
            this.moveUpButton = new System.Windows.Forms.ToolStripButton();
            this.moveDownButton = new System.Windows.Forms.ToolStripButton();
            this.sortAscendingButton = new System.Windows.Forms.ToolStripSplitButton();
            this.sortDescendingButton = new System.Windows.Forms.ToolStripSplitButton();
            this.mainToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createBundleButton,
            this.renameBundleButton,
            new System.Windows.Forms.ToolStripSeparator(),
            this.saveBundleButton,
            this.saveAsBundleButton,
            this.newBundleButton,
            new System.Windows.Forms.ToolStripSeparator(),
            this.createHeadingButton,
            this.insertDocumentButton,
            new System.Windows.Forms.ToolStripSeparator(),
            this.renameButton,
            this.removeButton,
            new System.Windows.Forms.ToolStripSeparator(),
            this.moveLeftButton,
            this.moveRightButton,
            this.moveUpButton,
            this.moveDownButton,
            new System.Windows.Forms.ToolStripSeparator(),
            this.sortAscendingButton,
            this.sortDescendingButton,
            new System.Windows.Forms.ToolStripSeparator(),
            this.deleteBundleButton});
            this.mainToolStrip.Location = new System.Drawing.Point(0, 0);
            this.mainToolStrip.Name = "mainToolStrip";
            this.mainToolStrip.Size = new System.Drawing.Size(538, 25);
            this.mainToolStrip.TabIndex = 0;
            this.mainToolStrip.Text = "Tool Strip";
            // 
            // createBundleButton
            // 
            this.createBundleButton.DisplayStyle = ((System.Windows.Forms.ToolStripItemDisplayStyle)((System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText )));
            this.createBundleButton.Image = ((System.Drawing.Image)(resources.GetObject("_createBriefTsButton.Image")));
            this.createBundleButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.createBundleButton.Name = "createBundleButton";
            this.createBundleButton.Size = new System.Drawing.Size(23, 22);
            this.createBundleButton.Text = "Build";
            this.createBundleButton.Click += new System.EventHandler(this.OnCreateBundleButtonClick);
            // 
            // saveAsBundleButton
            // 
            this.saveAsBundleButton.DisplayStyle = ((System.Windows.Forms.ToolStripItemDisplayStyle)((System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText )));
            this.saveAsBundleButton.Image = ((System.Drawing.Image)(resources.GetObject("_createBriefTsButton.Image")));
            this.saveAsBundleButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveAsBundleButton.Name = "saveAsBundleButton";
            this.saveAsBundleButton.Size = new System.Drawing.Size(29, 24);
            this.saveAsBundleButton.Text = "Save As";
            this.saveAsBundleButton.Click += new System.EventHandler(this.OnSaveAsBundleButtonClick);
            // 
            // saveBundleButton
            // 
            this.saveBundleButton.DisplayStyle = ((System.Windows.Forms.ToolStripItemDisplayStyle)((System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText )));
            this.saveBundleButton.Image = ((System.Drawing.Image)(resources.GetObject("_saveTsButton.Image")));
            this.saveBundleButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveBundleButton.Name = "saveBundleButton";
            this.saveBundleButton.Size = new System.Drawing.Size(23, 22);
            this.saveBundleButton.Text = "Save Bundle";
            this.saveBundleButton.Click += new System.EventHandler(this.OnSaveButtonClick);
            // 
            // newBundleButton
            // 
            this.newBundleButton.DisplayStyle = ((System.Windows.Forms.ToolStripItemDisplayStyle)((System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText )));
            this.newBundleButton.Image = ((System.Drawing.Image)(resources.GetObject("_saveTsButton.Image")));
            this.newBundleButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newBundleButton.Name = "newBundleButton";
            this.newBundleButton.Size = new System.Drawing.Size(23, 22);
            this.newBundleButton.Text = "New";
            this.newBundleButton.Click += new System.EventHandler(this.OnNewButtonClick);
            // 
            // renameBundleButton
            // 
            this.renameBundleButton.DisplayStyle = ((System.Windows.Forms.ToolStripItemDisplayStyle)((System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText )));
            this.renameBundleButton.Image = ((System.Drawing.Image)(resources.GetObject("renameBookletTsButton.Image")));
            this.renameBundleButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.renameBundleButton.Name = "renameBundleButton";
            this.renameBundleButton.Size = new System.Drawing.Size(23, 22);
            this.renameBundleButton.Text = "Rename Bundle";
            this.renameBundleButton.Click += new System.EventHandler(this.OnRenameBundleButtonClick);
            // 
            // deleteBundleButton
            // 
            this.deleteBundleButton.DisplayStyle = ((System.Windows.Forms.ToolStripItemDisplayStyle)((System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText )));
            this.deleteBundleButton.Image = ((System.Drawing.Image)(resources.GetObject("_deleteBookletTsButton.Image")));
            this.deleteBundleButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deleteBundleButton.Name = "deleteBundleButton";
            this.deleteBundleButton.Size = new System.Drawing.Size(23, 22);
            this.deleteBundleButton.Text = "Delete Bundle";
            this.deleteBundleButton.Click += new System.EventHandler(this.OnDeleteBundleButtonClick);
            // 
            // createHeadingButton
            // 
            this.createHeadingButton.DisplayStyle = ((System.Windows.Forms.ToolStripItemDisplayStyle)((System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText )));
            this.createHeadingButton.Image = ((System.Drawing.Image)(resources.GetObject("_createSectionTsButton.Image")));
            this.createHeadingButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.createHeadingButton.Name = "createHeadingButton";
            this.createHeadingButton.Size = new System.Drawing.Size(23, 22);
            this.createHeadingButton.Text = "New Heading";
            this.createHeadingButton.Click += new System.EventHandler(this.OnCreateHeadingButtonClick);
            // 
            // insertDocumentButton
            // 
            this.insertDocumentButton.DisplayStyle = ((System.Windows.Forms.ToolStripItemDisplayStyle)((System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText )));
            this.insertDocumentButton.Image = ((System.Drawing.Image)(resources.GetObject("_createSectionTsButton.Image")));
            this.insertDocumentButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.insertDocumentButton.Name = "insertDocumentButton";
            this.insertDocumentButton.Size = new System.Drawing.Size(23, 22);
            this.insertDocumentButton.Text = "Insert Document";
            this.insertDocumentButton.Click += new System.EventHandler(this.OnInsertDocumentButtonClick);
            // 
            // renameButton
            // 
            this.renameButton.DisplayStyle = ((System.Windows.Forms.ToolStripItemDisplayStyle)((System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText )));
            this.renameButton.Image = ((System.Drawing.Image)(resources.GetObject("_renameSectionTsButton.Image")));
            this.renameButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.renameButton.Name = "renameButton";
            this.renameButton.Size = new System.Drawing.Size(23, 22);
            this.removeButton.Text = "Rename";
            this.renameButton.Click += new System.EventHandler(this.OnRenameButtonClick);
            // 
            // removeButton
            // 
            this.removeButton.DisplayStyle = ((System.Windows.Forms.ToolStripItemDisplayStyle)((System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText )));
            this.removeButton.Image = ((System.Drawing.Image)(resources.GetObject("_deleteSectionTsButton.Image")));
            this.removeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.removeButton.Name = "deleteSectionButton";
            this.removeButton.Size = new System.Drawing.Size(23, 22);
            this.removeButton.Text = "Remove";
            this.removeButton.Click += new System.EventHandler(this.OnRemoveButtonClick);
            // 
            // moveLeftButton
            // 
            this.moveLeftButton.DisplayStyle = ((System.Windows.Forms.ToolStripItemDisplayStyle)((System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText )));
            this.moveLeftButton.Image = ((System.Drawing.Image)(resources.GetObject("_leftTsButton.Image")));
            this.moveLeftButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.moveLeftButton.Name = "moveLeftButton";
            this.moveLeftButton.Size = new System.Drawing.Size(23, 22);
            this.moveLeftButton.Text = "Move Left";
            this.moveLeftButton.Click += new System.EventHandler(this.OnLeftButtonClick);
            // 
            // moveRightButton
            // 
            this.moveRightButton.DisplayStyle = ((System.Windows.Forms.ToolStripItemDisplayStyle)((System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText )));
            this.moveRightButton.Image = ((System.Drawing.Image)(resources.GetObject("_indentRightTsButton.Image")));
            this.moveRightButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.moveRightButton.Name = "moveRightButton";
            this.moveRightButton.Size = new System.Drawing.Size(23, 22);
            this.moveRightButton.Text = "Move Right";
            this.moveRightButton.Click += new System.EventHandler(this.OnMoveRightButtonClick);
            // 
            // moveUpButton
            // 
            this.moveUpButton.DisplayStyle = ((System.Windows.Forms.ToolStripItemDisplayStyle)((System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText )));
            this.moveUpButton.Image = ((System.Drawing.Image)(resources.GetObject("_moveUpTsButton.Image")));
            this.moveUpButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.moveUpButton.Name = "moveUpButton";
            this.moveUpButton.Size = new System.Drawing.Size(23, 22);
            this.moveUpButton.Text = "Move Up";
            this.moveUpButton.Click += new System.EventHandler(this.OnMoveUpButtonClick);
            // 
            // moveDownButton
            // 
            this.moveDownButton.DisplayStyle = ((System.Windows.Forms.ToolStripItemDisplayStyle)((System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText )));
            this.moveDownButton.Image = ((System.Drawing.Image)(resources.GetObject("_moveDownTsButton.Image")));
            this.moveDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.moveDownButton.Name = "moveDownButton";
            this.moveDownButton.Size = new System.Drawing.Size(23, 22);
            this.moveDownButton.Text = "Move Down";
            this.moveDownButton.Click += new System.EventHandler(this.OnMoveDownButtonClick);
            // 
            // sortAscendingButton
            //
            EventHandler onClickHandler = new EventHandler(this.OnReorderByDateCreatedButtonClick);

            this.sortAscendingButton.DisplayStyle = ((System.Windows.Forms.ToolStripItemDisplayStyle)((System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText )));
            this.sortAscendingButton.Image = ((System.Drawing.Image)(resources.GetObject("_sortAscendingTsSplitButton.Image")));
            this.sortAscendingButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sortAscendingButton.Name = "sortAscendingButton";
            this.sortAscendingButton.Size = new System.Drawing.Size(23, 22);
            this.sortAscendingButton.Text = "Sort by Date Created";
            this.sortAscendingButton.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnSortSplitButtonDropDownItemClicked);

            this.sortByDateCreatedAscendingMenuItem = new ToolStripMenuItem("Date Created", CMSImageList.Instance.Icons.Images[CMSImageList.Instance.SortByDateCreated], onClickHandler);
            this.sortByDateModifiedAscendingMenuItem = new ToolStripMenuItem("Date Modified", CMSImageList.Instance.Icons.Images[CMSImageList.Instance.SortByDateModified], onClickHandler);
            this.sortByDocumentDateAscendingMenuItem = new ToolStripMenuItem("Document Date", CMSImageList.Instance.Icons.Images[CMSImageList.Instance.SortByDocumentDate], onClickHandler);
            this.sortByNameAscendingMenuItem = new ToolStripMenuItem("Name", CMSImageList.Instance.Icons.Images[CMSImageList.Instance.SortByName], onClickHandler);

            this.sortAscendingButton.DropDownItems.Add(this.sortByDateCreatedAscendingMenuItem);
            this.sortAscendingButton.DropDownItems.Add(this.sortByDateModifiedAscendingMenuItem);
            this.sortAscendingButton.DropDownItems.Add(this.sortByDocumentDateAscendingMenuItem);
            this.sortAscendingButton.DropDownItems.Add(this.sortByNameAscendingMenuItem);
            this.sortAscendingButton.DefaultItem = this.sortByDateCreatedAscendingMenuItem;
            
            // 
            // sortDescendingButton
            // 
            this.sortDescendingButton.DisplayStyle = ((System.Windows.Forms.ToolStripItemDisplayStyle)((System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText )));
            this.sortDescendingButton.Image = ((System.Drawing.Image)(resources.GetObject("_sortDescendingTsSplitButton.Image")));
            this.sortDescendingButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sortDescendingButton.Name = "sortDescendingButton";
            this.sortDescendingButton.Size = new System.Drawing.Size(23, 22);
            this.sortDescendingButton.Text = "Sort by Date Created";
            this.sortDescendingButton.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnSortSplitButtonDropDownItemClicked);

            this.sortByDateCreatedDescendingMenuItem = new ToolStripMenuItem("Date Created", CMSImageList.Instance.Icons.Images[CMSImageList.Instance.SortByDateCreated], onClickHandler);
            this.sortByDateModifiedDescendingMenuItem = new ToolStripMenuItem("Date Modified", CMSImageList.Instance.Icons.Images[CMSImageList.Instance.SortByDateModified], onClickHandler);
            this.sortByDocumentDateDescendingMenuItem = new ToolStripMenuItem("Document Date", CMSImageList.Instance.Icons.Images[CMSImageList.Instance.SortByDocumentDate], onClickHandler);
            this.sortByNameDescendingMenuItem = new ToolStripMenuItem("Name", CMSImageList.Instance.Icons.Images[CMSImageList.Instance.SortByName], onClickHandler);

            this.sortDescendingButton.DropDownItems.Add(this.sortByDateCreatedDescendingMenuItem);
            this.sortDescendingButton.DropDownItems.Add(this.sortByDateModifiedDescendingMenuItem);
            this.sortDescendingButton.DropDownItems.Add(this.sortByDocumentDateDescendingMenuItem);
            this.sortDescendingButton.DropDownItems.Add(this.sortByNameDescendingMenuItem);
            this.sortDescendingButton.DefaultItem = this.sortByDateCreatedDescendingMenuItem;

            /* 
            * bundleTreeList CTL
            */
            this.bundleTreeList = new CMS.Ui.Forms.Doc.Booklet.BundleTreeList();
            this.bundleTreeList.Dock = System.Windows.Forms.DockStyle.Fill;

            /*
            * bookletTreeListSplitter CTL
            */
            Splitter bookletTreeListSplitter = new Splitter();
            bookletTreeListSplitter.Dock = DockStyle.Bottom;

            /*
            * previewPanel CTL
            */
            this.previewPanel = new CMS.Ui.Preference.PreferenceGroupControl();
            this.previewPanel.Text = "";
            this.previewPanel.Dock = DockStyle.Bottom;

            // PREVIEW CONTROL
            this.documentPreview = new CMS.Document.Ui.DocumentPreviewControl();
            this.documentPreview.Dock = DockStyle.Fill;

            this.previewPanel.Controls.Add(this.documentPreview);

            // 
            // BookletTree
            // 
            this.Controls.Add(this.bundleTreeList);
            this.Controls.Add(this.mainToolStrip);
            this.Controls.Add(bookletTreeListSplitter);
            this.Controls.Add(this.previewPanel);
            this.Name = "BundleTreeControl";
            this.Size = new System.Drawing.Size(538, 365);
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
