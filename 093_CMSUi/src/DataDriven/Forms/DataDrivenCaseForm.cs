/*
 * Keeps at most one live window per case ID in a static table and shows that case in a tabbed
 * window. The window wraps a DataDrivenCaseControlEx on a properties tab, next to Documents, Tasks
 * and, when configured, Activity Explorer tabs, and each of these is built the first time it is
 * selected. Assigning Case pushes the case into the control and the timesheet. When the
 * client-with-parties setting is on, it also builds a read-only party from the client's single
 * entity, and the Accept handler writes that party back to the client and to the case's weactfor
 * roles before running the create or update action. Closing prompts for unsaved changes and tasks
 * and saves preferences. It then shows a modal progress window while one thread animates it and
 * another looks for documents checked out to the current user. Resize handlers redraw the control
 * only after a drag ends or when the size or window state has really changed.
 */
using CMS.Business;
using CMS.Business.User;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using log4net.Repository.Hierarchy;
using CMS.Business.Client;
using CMS.Business.Case;
using CMS.Ui.Forms;
using CMS.Business.Doc;
using CMS.Ui.Util;
using CMS.Business.Configuration;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using CMS.Ui.Diary.Beta.Forms;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Domain;
using CMS.Ui.DataDriven.MenuCommands;
using CMS.Ui.Forms.Doc;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using CMS.Ui.Diary.Beta.Features;
using CMS.Business.Reminder;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using DevExpress.Utils.Internal;
using CMS.Config;
using DevExpress.XtraTab;
using CMS.Ui.Forms.Document;
using System.Threading;
using CMS.Ui.Case.Digest;
using CMS.Ui.DataDriven.Forms;

namespace CMS.Ui.DataDriven.Forms
{
    /// <summary>
    /// Extends AutoTimesheetForm, so a saved case also becomes the timesheet subject through
    /// TimesheetCase and TimesheetText in the Case setter. Most public properties pass straight
    /// through to the hosted control.
    /// </summary>
    public class DataDrivenCaseForm : AutoTimesheetForm
    {
                #region Static Methods
        
                /// <summary>
                /// Maps a case ID to its form. Nothing in this class removes an entry, so a closed
                /// form stays in the table until a lookup sees IsDisposed and Instance replaces it.
                /// </summary>
                private static Hashtable FORMS = new Hashtable();
        
                #region Instance
                /// <summary>
                /// Opens display-only by default. The displayOnly flag only takes effect when a new
                /// form has to be built; a live form that is reused keeps its earlier mode.
                /// </summary>
                public static DataDrivenCaseForm Instance(IDataDrivenCaseInfo caseInfo)
                {
                    return DataDrivenCaseForm.Instance(caseInfo, true);
                }

                /* SRM-687 Do not remove - Issue as per SRM-108 - adding all instances of a particular matter to FORMS */
                public static void AddForm(IDataDrivenCaseInfo caseInfo, DataDrivenCaseForm form)
                {
                    // The first registration for an ID wins and later ones are ignored, whereas
                    // Instance overwrites the entry. A null case is ignored.
                    if ((caseInfo == null) || (FORMS.ContainsKey(caseInfo.ID) == true))
                        return;

                    FORMS[caseInfo.ID] = form;
                }
                /* SRM-108 Ends here*/

                public static DataDrivenCaseForm Form(IDataDrivenCaseInfo caseInfo)
                {
                    // A Hashtable lookup with a missing key gives null, so an unknown case also
                    // comes back as null through the "as" cast.
                    if (caseInfo == null)
                    {
                        return null;
                    }

                    // Hands back whatever is stored for the ID, including a form that has already
                    // been disposed. Callers that need a usable window check IsDisposed, as
                    // Instance does.
                    return FORMS[caseInfo.ID] as DataDrivenCaseForm;
                }

                public static DataDrivenCaseForm Instance(IDataDrivenCaseInfo caseInfo, bool displayOnly)
                {
                    // Reuses the live form for this case. A missing or disposed one is replaced by
                    // a new form, and that form is stored under the ID.
                    DataDrivenCaseForm form = Form(caseInfo);
                    if (form == null || form.IsDisposed == true)
                    {
                        form = new DataDrivenCaseForm(displayOnly);
                        FORMS[caseInfo.ID] = form;
                    }

                    // When the MDI-form setting is on and the form already sits inside the desktop
                    // MDI parent, Case is not reassigned. The open window then keeps its current
                    // edits instead of being reloaded. In every other case the Case setter runs
                    // again on each call.
                    bool ddmdiForm = CMSConfigurationSettings.GetConfigBoolean(UiConstants.DD_MDI_FORM, false);
                    if (ddmdiForm == false || (ddmdiForm == true && (Desktop.DesktopMdiParent.Instance.MdiParent.Contains(form) == false )))
                    {
                        form.Case = caseInfo;
                    }                  

                    return form;
                }

                public static void ShowInstance(DataDrivenCaseForm form)
                {
                }

                /// <summary>
                /// Only looks the form up and never creates one. It returns null for the invalid
                /// ID, an unknown ID or a disposed form.
                /// </summary>
                public static DataDrivenCaseForm HasInstance(int caseId)
                {
                    if (caseId == InfoBase.INVALID_ID)
                    {
                        return null;
                    }

                    DataDrivenCaseForm form = FORMS[caseId] as DataDrivenCaseForm;                    
                    if (form == null || form.IsDisposed == true)
                    {                                                
                        return null;
                    }

                    return form;
                }

                /// <summary>
                /// Close goes through OnClosing, so the user's answers to the unsaved-change and
                /// unsaved-task prompts can still cancel this close.
                /// </summary>
                public static void CloseInstance(int caseId)
                {
                    if (caseId == InfoBase.INVALID_ID)
                    {
                        return;
                    }

                    DataDrivenCaseForm form = FORMS[caseId] as DataDrivenCaseForm;
                    if (form == null || form.IsDisposed == true)
                    {
                        return;
                    }
                    form.Close();
                }

                #endregion

                #endregion

                #region Fields and Properties

                /// <summary>
                /// Restricts which attributes the hosted control shows; the list is stored on the
                /// control, not on the form.
                /// </summary>
                public List<string> AttributeSubset
                {
                    get { return control.AttributeSubset; }
                    set { control.AttributeSubset = value; }
                }
                public List<string> AttributeExcludeSubset
                {
                    get { return control.AttributeExcludeSubset; }
                    set { control.AttributeExcludeSubset = value; }
                }

                public ICaseInfoDescriptor ParentCase { get; set; }

                public IDataDrivenInfo ProspectInfo { get; set; }
        
                /// <summary>
                /// Set from the case on each Case assignment. It supplies the "&lt;ModelName&gt;."
                /// prefix for the preference keys that OnLoad reads and OnClosing writes.
                /// </summary>
                private IDataDrivenModel model = null;

                //this may not work for non-generic based case form
                private IClientInfo clientInfo = null;

                /// <summary>
                /// Starts as Minimized and Empty so that the first real size change differs from
                /// both values and makes OnSizeChanged draw the control.
                /// </summary>
                private FormWindowState lastWindowState = FormWindowState.Minimized;
                private Size lastWindowSize = Size.Empty;
                /// <summary>
                /// True between OnResizeBegin and OnResizeEnd. It suppresses a redraw on every
                /// intermediate size step, and a single draw is done when the drag ends.
                /// </summary>
                private bool dragResize = false;

                /// <summary>
                /// Takes a map from attribute key to candidate values and builds a right-docked
                /// "Differences" tree. Each attribute that has a renderer gets a root node, with
                /// one child per candidate; double-clicking a child applies it through
                /// OnAlternativeSelected.
                /// </summary>
                public Dictionary<string, List<object>> Alternatives
                {
                    set
                    {
                        // Without a model on the control no attribute can be resolved, so nothing
                        // is built.
                        IDataDrivenModel ddModel = control.DataDrivenModel;
                        if (ddModel == null)
                        {
                            return;
                        }
                        Panel pnlAlt = new Panel();
                        pnlAlt.Dock = DockStyle.Right;
                        pnlAlt.Size = new Size(250, 100);

                        Splitter splitter = new Splitter();
                        splitter.Dock = DockStyle.Right;

                        this.Controls.Add(splitter);
                        this.Controls.Add(pnlAlt);                        

                        // Bringing the fill-docked control to the front makes it dock last. It
                        // then takes only the space left by the right-docked splitter and panel
                        // instead of lying under them.
                        control.BringToFront();
                        alternativesTreeList = new TreeList();
                        pnlAlt.Controls.Add(alternativesTreeList);
                        alternativesTreeList.Name = "treeListControl";
                        alternativesTreeList.Dock = DockStyle.Fill;
                        alternativesTreeList.OptionsMenu.EnableNodeMenu = false;

                        TreeListColumn column = alternativesTreeList.Columns.AddField("Name");
                        column.Caption = "Differences";
                        column.Visible = true;
                        column.SortIndex = 0;
                        column.OptionsColumn.AllowEdit = false;               

                        // Records the groups already initialised, so InitialiseAttributeGroup runs
                        // at most once per group even when several of its attributes have
                        // alternatives.
                        List<DataDrivenAttributeGroup> ddAttibuteGroups = new List<DataDrivenAttributeGroup>();
                        foreach (string ddAttKey in value.Keys)
                        {
                            IDataDrivenAttributeModel ddAttModel = EntityUtil.GetAttribute(ddAttKey, ddModel, false);
                            // Skips keys that do not resolve to an attribute of the model, and
                            // attributes whose candidate list is empty.
                            if (ddAttModel == null || value[ddAttModel.Name].Count == 0)
                            {
                                continue;
                            }
                            
                            // Initialises only the first group that holds the attribute and has
                            // not been initialised yet. The renderer check below runs after this
                            // initialisation.
                            foreach (DataDrivenAttributeGroup ddGroup in this.control.AttributeGroups)
                            {                     
                                if (ddGroup.DDAttributes.Contains(ddAttModel) == true && ddAttibuteGroups.Contains(ddGroup) == false)
                                {                                                                    
                                    this.control.InitialiseAttributeGroup(ddGroup);
                                    ddAttibuteGroups.Add(ddGroup);
                                    break;
                                }
                            }

                            // An attribute with no renderer gets no node, because a chosen
                            // alternative can only be applied through that attribute's renderer.
                            if (this.control.Renderers.ContainsKey(ddAttModel.Name) == false)
                            {
                                continue;
                            }

                            // Root nodes carry no Tag. OnAlternativeSelected ignores any node
                            // without a parent, so double-clicking a heading does nothing.
                            TreeListNode rootNode = alternativesTreeList.AppendNode(new string[] { EntityUtil.GetNameOrTitle(ddAttModel) }, null);
                            foreach (object alternative in value[ddAttKey])
                            {                                
                                TreeListNode node = alternativesTreeList.AppendNode(new object[] { alternative }, rootNode);
                                // The attribute model on each child is how the selection handler
                                // finds the renderer to write the chosen value into.
                                node.Tag = ddAttModel;                                
                            }
                        }
                        alternativesTreeList.ExpandAll();
                        alternativesTreeList.DoubleClick += new EventHandler(OnAlternativeSelected);

                        // With no nodes the panel is removed and the field cleared, so SetTitle
                        // adds no " (Merge)" suffix. Otherwise the title is refreshed to add it.
                        if (alternativesTreeList.Nodes.Count == 0)
                        {
                            this.Controls.Remove(pnlAlt);
                            this.alternativesTreeList = null;
                        }
                        else
                        {
                            this.OnTitleChanged(this, EventArgs.Empty);
                        }                        
                    }
                }
        
                private TreeList alternativesTreeList = null;
        
                public string AcceptText
                {
                    set { this.control.AcceptText = value; }
                }
        
                public string CancelText
                {
                    set { this.control.CancelText = value; }
                }
        
                public string TitleText
                {
                    set { this.control.TitleText = value; }
                }
                
                /// <summary>
                /// Enabled and Visible always get the same value, so a disabled Accept button is
                /// also hidden.
                /// </summary>
                public bool AcceptEnabled
                {
                    set { this.control.AcceptButton.Enabled = this.control.AcceptButton.Visible = value; }
                }

                public bool WarnOnClose
                {
                    get { return this.control.WarnOnClose; }
                    set { this.control.WarnOnClose = value; }
                }

                /// <summary>
                /// When true, the Cancel button always asks for confirmation, even if nothing is
                /// dirty. OnClosing does not read this flag.
                /// </summary>
                public bool AlwaysWarnOnClose
                {
                    get { return this.alwaysWarnOnClose; }
                    set { this.alwaysWarnOnClose = value; }
                }

                public bool CloseOnAccept
                {
                    get { return this.closeOnAccept; }
                    set { this.closeOnAccept = value; }
                }

                private XtraTabControl tabControl = new XtraTabControl();
                /// <summary>
                /// Keyed by tab text. A page whose text is present has already had its content
                /// built, so switching back to it only updates the form's AcceptButton.
                /// </summary>
                private Dictionary<string, bool> loadedPages = new Dictionary<string, bool>();
                /// <summary>
                /// Null until the Documents tab is first selected. LocateDocument and the check-in
                /// step in OnClosing both use it.
                /// </summary>
                private DocumentExplorerTreeListControl documentExplorerControl = null;
                /// <summary>
                /// Null until the Tasks tab is first selected. OnClosing only asks about unsaved
                /// tasks when it exists.
                /// </summary>
                private TaskListViewControl taskControl = null;
                private ActivityExplorerControl caseDigestControl = null;
                /// <summary>
                /// Rebuilt on every Case assignment. The tabs, the timesheet text and the
                /// close-time check-in search all work from this descriptor rather than from the
                /// case itself.
                /// </summary>
                private ICaseInfoDescriptor caseDes = null;

        /// <summary>
        /// The getter returns the hosted control's case. The setter updates the descriptor, the
        /// control, the model, the timesheet, the optional merged party and the selected tab, in
        /// that order.
        /// </summary>
        public IDataDrivenCaseInfo Case
        {
            get
            {
                return control.Case;
            }
            set
            {
                //this is to fix the AccessTimeline SFV issue                 
                caseDes = new CaseInfoDescriptor(value);

                // For an unsaved case the tab control is taken off the form and only the case
                // control is put back. A new case is therefore edited without the Documents, Tasks
                // and Activity tabs.
                if (value.ID == InfoBase.INVALID_ID)
                {
                    this.Controls.Clear();

                    //put the case control in there
                    this.Controls.Add(control);
                }

                // The control takes the case before the model is read and before any renderer is
                // used below, so the "Parties" renderer looked up later belongs to this case.
                control.Case = value;

                model = value.Model;

                // Only a saved case becomes the timesheet subject. For example, a case named
                // "Lease" with reference "L-42" gives the text "Lease (L-42)".
                if (caseDes.ID != InfoBase.INVALID_ID)
                {
                    this.TimesheetCase = caseDes;
                    this.TimesheetText = String.Format( "{0} ({1})",caseDes.Name,caseDes.Reference ); 
                }

                //SFV-15
                //when merging the client with the parties, the client's single entity is offered as the read-only party of the matter
                ICaseInfo caseInfo = value as ICaseInfo;
                // The merge branch applies only to cases that are ICaseInfo and only when
                // "cms.merge.clientwithparties" is on.
                if (caseInfo != null && CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.merge.clientwithparties", false))
                {
                    clientInfo = ClientMgmtSessionSingleton.Session.GetClientByID((value as ICaseInfo).ClientId);
                                        
                    IDataDrivenAttribute entitiesAttr = EntityUtil.GetAttribute("entities", clientInfo);
                    // Goes ahead only when the client's "entities" value is a collection holding
                    // exactly one entity; with none or several, no party is built.
                    if(entitiesAttr != null && entitiesAttr.Value is OneToManyCollection && (entitiesAttr.Value as OneToManyCollection).Count == 1)
                    {                        
                        IDataDrivenInfo entityInfo = (entitiesAttr.Value as OneToManyCollection)[0];
                        
                        //Party - Create one
                        IDataDrivenInfo partyInfo = DDMdlCache.Instance.MakeInstance(KnownDataDrivenEntities.PARTY, false);
                        // If the party model cannot be instantiated, the merge is skipped and the
                        // Parties renderer keeps its earlier read-only values.
                        if (partyInfo != null)
                        {
                            // The new collection uses the invalid foreign key because it belongs
                            // to a party that has not been saved.
                            OneToManyCollection partiesCollection = new OneToManyCollection(InfoBase.INVALID_ID);
                            partiesCollection.Add(entityInfo as IDataDrivenOneToManyInfo);
                            EntityUtil.GetAttribute("Party", partyInfo).Value = partiesCollection;

                            //Role - Create one
                            partiesCollection = new OneToManyCollection(InfoBase.INVALID_ID);
                            // Copies every existing weactfor role into the party's roles and notes
                            // whether any of them has a "namerole" of "Client", compared without
                            // case.
                            IDataDrivenAttribute weActForAttribute = EntityUtil.GetAttribute("weactfor", caseInfo as IDataDrivenInfo);
                            bool clientRolePresent = false;
                            if (weActForAttribute != null && weActForAttribute.Value is OneToManyCollection)
                            {
                                foreach (IDataDrivenOneToManyInfo roleInfo in weActForAttribute.Value as OneToManyCollection)
                                {
                                    if (string.Compare(Convert.ToString(EntityUtil.GetAttribute("namerole", roleInfo).Value), "Client", true) == 0)
                                    {
                                        clientRolePresent = true;
                                    }

                                    partiesCollection.Add(roleInfo);
                                }
                            }
                            // If no Client role was found, a new EntityContext with Role "Client"
                            // is added so the client always shows with a Client role. The Accept
                            // handler later strips Client roles out again before saving weactfor.
                            if (clientRolePresent == false)
                            {
                                //SRM-115
                                IDataDrivenInfo roleInfo = DDMdlCache.Instance.MakeInstance("EntityContext", true);
                                EntityUtil.GetAttribute("Role", roleInfo).Value = "Client";
                                partiesCollection.Add(roleInfo as IDataDrivenOneToManyInfo);
                            }                            
                            EntityUtil.GetAttribute("Roles", partyInfo).Value = partiesCollection;

                            //Party - Put it back
                            partiesCollection = new OneToManyCollection(InfoBase.INVALID_ID);
                            partiesCollection.Add(partyInfo as IDataDrivenOneToManyInfo);
                            // The built party is shown as the renderer's read-only values, not as
                            // an editable value. OnAcceptButtonClicked reads it back from
                            // ReadOnlyValues.
                            IDataDrivenOneToManyRenderer renderer = control.Renderers["Parties"] as IDataDrivenOneToManyRenderer;
                            if (renderer != null)
                            {
                                renderer.ReadOnlyValues = partiesCollection;
                            }
                        }
                    }
                }
                // Selecting Documents raises OnSelectedTabPageChanged, which builds the document
                // explorer on the first visit once caseDes is set.
                tabControl.SelectedTabPage = documentsPage;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// InitializeComponent must run first because it creates the control that
        /// CustomInitializeComponent places on the properties page and wires events to.
        /// </summary>
        public DataDrivenCaseForm()
            : base()
        {
            this.InitializeComponent();
            this.CustomInitializeComponent();
        }

        /// <summary>
        /// DisplayOnly is applied after full construction, so the control already exists when the
        /// flag is set.
        /// </summary>
        public DataDrivenCaseForm(bool displayOnly)
            : this()
        {
            this.control.DisplayOnly = displayOnly;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Matches the tab by its text without regard to case and ignores unknown names. Selecting
        /// a tab triggers its lazy load in the same way as a user click.
        /// </summary>
        public void OpenTab(string tabName)
        {
            XtraTabPage page = null;
            foreach (XtraTabPage tabPage in tabControl.TabPages)
            {
                if (String.Compare(tabPage.Text, tabName, true) == 0)
                {
                    page = tabPage;
                    break;
                }
            }

            if (page != null)
            {
                tabControl.SelectedTabPage = page;
            }
        }

        /// <summary>
        /// Works only after the Documents tab has been opened, because the explorer is created at
        /// that point.
        /// </summary>
        public bool LocateDocument(IDocumentInfo documentInfo)
        {
            return this.documentExplorerControl.LocateDocument(documentInfo);
        }

        public void RegisterForChanges()
        {
            this.control.RegisterForChanges();
        }

        public void UnregisterFromChanges()
        {
            this.control.UnregisterFromChanges();
        }

        /// <summary>
        /// Dirty state is held only by the hosted control; OnClosing and OnCancelButtonClicked read
        /// it from there.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return control.IsDirty;
            }
            set
            {
                control.IsDirty = value;
            }
        }

        #endregion

        #region Event Handlers
        #region Tab Related
        /// <summary>
        /// Builds a tab's content the first time it is selected. Later visits, and any visit before
        /// a case is set, only make the page's button the form's AcceptButton, which is null for
        /// every tab except Properties.
        /// </summary>
        private void OnSelectedTabPageChanged(object sender, TabPageChangedEventArgs e)
        {
            DataDrivenCaseFormTabPage page = e.Page as DataDrivenCaseFormTabPage;

            // Pages that are not DataDrivenCaseFormTabPage are ignored entirely.
            if (page == null)
            {
                return;
            }

            if (this.caseDes == null || loadedPages.ContainsKey(e.Page.Text))
            {                
                this.AcceptButton = page.AcceptButton;
            }
            else
            {
                // The page is marked as loaded before it is built. If building throws, the error
                // is logged and the page stays empty, with no retry on later visits.
                loadedPages[e.Page.Text] = true;
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    this.AcceptButton = page.AcceptButton;
                    switch (e.Page.Text)
                    {
                        // Preferences are loaded before the control is added, and InfoDes is set
                        // before LoadExplorer so the explorer lists this case's documents.
                        case "Documents":
                            {
                                //load the documents control
                                documentExplorerControl = new DocumentExplorerTreeListControl();
                                documentExplorerControl.Dock = DockStyle.Fill;
                                documentExplorerControl.LoadPreferences("documentExplorerList");
                                e.Page.Controls.Add(documentExplorerControl);
                                documentExplorerControl.InfoDes = caseDes;
                                documentExplorerControl.LoadExplorer();
                                break;
                            }
                        // Shows this case's reminders over the whole date range for the logged-on
                        // user only, with priority turned off. Reload and check events are wired
                        // to this form.
                        case "Tasks":
                            {
                                taskControl = new TaskListViewControl();
                                taskControl.Dock = DockStyle.Fill;
                                taskControl.LoadPreferences(DomainManager.Instance.CaseSingular);
                                taskControl.CurrentViewInfo = caseDes;
                                taskControl.CurrentStartDate = DateTimeUtil.MIN_VALUE;
                                taskControl.CurrentEndDate = DateTimeUtil.MAX_VALUE;
                                taskControl.CurrentUsers = new List<IUserInfo>(new IUserInfo[] { Ui.Util.Authentication.Instance.LoggedOnUser });
                                taskControl.CurrentView = Ui.Diary.Beta.Features.TaskViews.AllTime;
                                taskControl.EnablePriority = false;
                                taskControl.RegisterForEvents = true;
                                taskControl.Clear();
                                taskControl.ReloadTasks += new EventHandler(OnReloadTasks);
                                taskControl.AddRange(BusinessAdapter.Instance.Reminder.GetAllReminders(caseDes, true));
                                taskControl.TaskChecked += new TaskCancelEventHandler(OnTaskChecked);
                                e.Page.Controls.Add(taskControl);
                                break;
                            }

                        // This page exists only when "cms.matter.activity.tab" is on, so this case
                        // is reached only in that configuration.
                        case "Activity Explorer":
                            {
                                caseDigestControl = new ActivityExplorerControl();
                                caseDigestControl.Info = caseDes;
                                caseDigestControl.Dock = DockStyle.Fill;
                                e.Page.Controls.Add(caseDigestControl);
                                break;
                            }
                    }
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }

                
            }
        }
        #region Tasks
        /// <summary>
        /// Clears the task list and fills it again with all reminders of the case; a failure is
        /// logged and leaves the list as it was after Clear.
        /// </summary>
        private void OnReloadTasks(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                taskControl.Clear();
                taskControl.AddRange(BusinessAdapter.Instance.Reminder.GetAllReminders(caseDes, true));
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Called when a task is ticked. Setting cancel to true tells the task control to reject
        /// the tick. The first hook that supports the task handles it instead of the rest of this
        /// method. Otherwise a task with a request ID goes to TaskRequestManager, and one without
        /// is confirmed by the user and marked handled directly.
        /// </summary>
        private void OnTaskChecked(ref ReminderInfo taskInfo, ref bool cancel)
        {
            // Null Test
            if (taskInfo == null)
                return;
            
            // Check for a handler
            foreach( ITaskHandleHook hook in TaskHandleHookManager.Instance.Hooks )
                if (hook.IsSupported(taskInfo))
                {
                    // Once a hook has handled the task, no other hook and no request handling run,
                    // and cancel stays false.
                    hook.HandleTask( taskInfo ); 
                    return;
                }
            
            // If the task request ID has been set (to other than -1), then invoke the handling of the task       
            if (taskInfo.RequestId != -1)
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    // HandleTask takes the task by ref and may replace it; if it reports failure,
                    // cancel is set so the tick is rejected.
                    CMSLogger.Logger.DebugFormat("Task Checked Fired from the Control for {0}:{1}:{2}", taskInfo.ID, taskInfo.Name, taskInfo.RequestId );

                    // Handle
                    if (!TaskRequestManager.Instance.HandleTask(ref taskInfo))
                    {
                        cancel = true;
                        return;
                    }
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            
            }
            else
            {
                // Answering No rejects the tick and leaves the task unchanged.
                if (MessageBox.Show("Are you sure you want to handle this Task?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    cancel = true;
                }
                else
                {

                    Cursor.Current = Cursors.WaitCursor;

                    //this task doesn't have a task request, so it is marked as handled
                    taskInfo.Status = ReminderStatus.Handled;
                    // The task is marked Handled before it is saved, so UpdateReminder stores the
                    // new status.
                    CMSLogger.Logger.Debug("Updating the Task " + taskInfo.ID.ToString() + ":" + taskInfo.Subject + " to handled");
                    BusinessAdapter.Instance.Reminder.UpdateReminder(taskInfo, Authentication.Instance.LoggedOnUser);
                    // The local update event lets other open views of this reminder refresh
                    // without reloading.
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.REMINDER, NotificationType.UPDATE, taskInfo));
                    CMSLogger.Logger.Debug("    Reminder updated and local event fired");
                }
            }
        }

        #endregion Tasks
        #endregion Tab Related

        /// <summary>
        /// Sets DialogResult to OK and cancelConfirmed first, so the dirty prompt in OnClosing is
        /// skipped. In merge mode it writes the read-only party back to the client and to the
        /// case's weactfor roles. Then it creates the case if it is unsaved, or updates it if it is
        /// saved.
        /// </summary>
        private void OnAcceptButtonClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            cancelConfirmed = true;

            IDataDrivenOneToManyRenderer renderer;
            if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.merge.clientwithparties", false) && (renderer = control.Renderers["Parties"] as IDataDrivenOneToManyRenderer) != null)
            {
                // Exactly one read-only value means the single party built by the Case setter; any
                // other count skips the write-back.
                OneToManyCollection roles = renderer.ReadOnlyValues;
                if (roles.Count == 1)
                {
                    IDataDrivenInfo party = roles[0];
                    IDataDrivenAttribute roleAttr = EntityUtil.GetAttribute("entity", party);
                    IDataDrivenInfo partyInfo = roleAttr.Value as IDataDrivenInfo;

                    if (partyInfo != null && clientInfo != null)
                    {
                        roleAttr = EntityUtil.GetAttribute("entities", clientInfo);
                        if (roleAttr != null && roleAttr.Value is OneToManyCollection && (roleAttr.Value as OneToManyCollection).Count == 1)
                        {
                            //party - update client                       
                            OneToManyCollection partiesCollection = new OneToManyCollection((roleAttr.Value as OneToManyCollection).FKId);
                            partiesCollection.Add(partyInfo as IDataDrivenOneToManyInfo);
                            roleAttr.Value = partiesCollection;
                            // The client update event is raised only when the update succeeds.
                            if (ClientMgmtSessionSingleton.Session.UpdateClient(ref clientInfo, Authentication.Instance.LoggedOnUser))
                            {
                                Guid uniqueId = EntityUtil.ParseClientUniqueId(clientInfo);
                                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CLIENT, NotificationType.UPDATE, new ClientInfoDescriptor(clientInfo, uniqueId)));
                            }
                        }

                        IDataDrivenAttribute rolesAttr = EntityUtil.GetAttribute("roles", party);
                        IDataDrivenAttribute weActForAttr = EntityUtil.GetAttribute("weactfor", this.control.DataDrivenInfo);

                        // Rebuilds weactfor from the party's roles, using the existing weactfor
                        // foreign key.
                        if (rolesAttr != null && weActForAttr != null)
                        {
                            //needed for DDEXML (ECM)
                            OneToManyCollection roleCollection = new OneToManyCollection((weActForAttr.Value as OneToManyCollection).FKId);

                            //we need to separate the roles 
                            foreach (IDataDrivenOneToManyInfo roleInfo in (rolesAttr.Value as OneToManyCollection))
                            {
                                // Every role named "Client" is dropped, including one the Case
                                // setter may have added, so weactfor keeps only the other roles.
                                if (string.Compare(Convert.ToString(EntityUtil.GetAttribute("namerole", roleInfo).Value), "Client", true) != 0)
                                {
                                    //SRM-108
                                    roleCollection.Add(roleInfo);
                                }
                            }
                            weActForAttr.Value = roleCollection;
                        }
                    }
                }
            }

            // An unsaved case is created only when its client is not closed; otherwise the user is
            // warned and no create action runs.
            if (this.Case.ID == InfoBase.INVALID_ID)
            {
                IClientInfo clientInfo = ClientMgmtSession.Session.GetClientByID(this.Case.ClientId);
                if (clientInfo.Closed)
                {
                    MessageBox.Show("Please re-activate this client before creating a new matter.", String.Format("{0} - Create {1} Error", DomainManager.Instance.Domain, this.Case.Name), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {                    
                    new _StandardCaseCreateAction(this, this.Case, this.ParentCase).Run();                    
                }
            }
            else
            {
                // After a successful update, reassigning Case runs the whole setter again. That
                // rebuilds the merged party and selects the Documents tab.
                _StandardCaseUpdateAction action = new _StandardCaseUpdateAction(this, this.Case);
                if (action.Run() == true)
                {
                    //SRM-188 set the updated case back onto the form, so the control holds the same attributes as the saved case
                    if (action.Case != null)
                        this.Case = action.Case;
                }
            }

        }

        /// <summary>
        /// Asks for confirmation when AlwaysWarnOnClose is set, or when the control is dirty and
        /// WarnOnClose is on. Answering No resets DialogResult to None so the form stays open.
        /// Otherwise cancelConfirmed stops OnClosing from asking a second time.
        /// </summary>
        private void OnCancelButtonClicked(object sender, EventArgs e)
        {
            if (alwaysWarnOnClose == true || (control.IsDirty && control.WarnOnClose))
            {
                if (MessageBox.Show("Are you sure you want to cancel? This will result in your changes being lost.", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    //swallow the close event
                    this.DialogResult = DialogResult.None;
                    return;
                }                
            }
            cancelConfirmed = true;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        /// <summary>
        /// The control's Accept button becomes the form's Enter button only when the accept setting
        /// is on. The Cancel button is always mapped, so Esc always reaches the control's cancel
        /// handling.
        /// </summary>
        private void OnButtonsChanged(object sender, EventArgs e)
        {
            if (CMSConfigurationSettings.GetConfigBoolean(CMS.Ui.UiConstants.DD_FORM_ACCEPT_ENABLED, true) == true)
            {
                AcceptButton = control.AcceptButton;
            }
            CancelButton = control.CancelButton;
        }

		/// <summary>
		/// The title can change on another thread, so the update is marshalled onto the form's
		/// thread with Invoke.
		/// </summary>
		private void OnTitleChanged(object sender, EventArgs e)
		{
            if (this.InvokeRequired == true)
            {
                this.Invoke(new Action(SetTitle));
            }
            else
            {
                SetTitle();
            }
        }

        /// <summary>
        /// The title is the control's text, plus " (Merge)" while the alternatives tree exists. For
        /// example, "Case 12" becomes "Case 12 (Merge)".
        /// </summary>
        private void SetTitle()
        {
            this.Text = String.Format("{0}{1}", control.Text, (alternativesTreeList != null ? " (Merge)" : String.Empty));
        }
        /// <summary>
        /// Sets the height to the lowest bottom edge of any attribute control in any panel, plus
        /// padding, and keeps the width. For example, a child at Y=200 with height 30 gives 230 +
        /// FORM_MINIMUM_PADDING.
        /// </summary>
        private void OnInitialisationCompleted(object sender, EventArgs e)
        {
            int newHeight = 0;
            foreach (Control panel in control.DataDrivenPanels)
            {
                foreach (Control attrControl in panel.Controls)
                {
                    int bottomControl = attrControl.Location.Y + attrControl.Height + DataDrivenForm.FORM_MINIMUM_PADDING;
                    newHeight = (newHeight < bottomControl) ? bottomControl : newHeight;
                }
            }

            Size = new Size(Width, newHeight);
            MinimumSize = new Size(200, 200);

            // The properties page takes the control's current Accept button, which is the one
            // applied when that tab is selected again.
            propertiesPage.AcceptButton = control.AcceptButton;
        }

        private void OnAlternativeSelected(object sender, EventArgs e)
        {            
            // Acts only on a single selected child node; root headings and multi-selections are
            // ignored.
            if (alternativesTreeList.Selection.Count != 1 || alternativesTreeList.Selection[0].ParentNode == null)
            {
                return;
            }

            TreeListNode node = alternativesTreeList.Selection[0];
            IDataDrivenAttributeModel attModel = node.Tag as IDataDrivenAttributeModel;
            string attrName = attModel.Name;
            if (this.control.Renderers.ContainsKey(attrName) == false)
            {
                return;
            }

            IRenderer renderer = this.control.Renderers[attrName] as IRenderer;
            object value = node.GetValue(0);

            // A one-to-many candidate offered against a non-empty current collection triggers the
            // question Merge, Replace or Cancel. The message box buttons are relabelled only
            // between Register and Unregister.
            if (value is OneToManyCollection && renderer.Value is OneToManyCollection && ((renderer.Value as OneToManyCollection).Count != 0)) 
            {
                //alert the user to the fact the selection is a one to many i.e. Fee Earners
                //the user need to choose whether they want to merge or replace
                MessageBoxEx.Register();
                MessageBoxEx.Yes = "Merge";
                MessageBoxEx.No = "Replace";
                MessageBoxEx.Cancel = "Cancel";
                DialogResult result = MessageBox.Show("Would you like to merge these fields, rather than replace them?", DomainManager.Instance.Domain, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                MessageBoxEx.Unregister();

                if (result == DialogResult.Cancel)
                {
                    return;
                }

                // Merge keeps the current items and appends candidates that are unsaved (ID -1) or
                // not yet present. For example, current IDs {3,5} and candidate {5,7,-1} give 3,
                // 5, 7, -1. If no candidate is new, the value is left unchanged.
                if (result == DialogResult.Yes)
                {
                    OneToManyCollection collection = new OneToManyCollection((renderer.Value as OneToManyCollection).FKId);
                    List<int> currentIds = new List<int>();
                    foreach (IDataDrivenInfo ddInfo in renderer.Value as OneToManyCollection)
                    {
                        currentIds.Add(ddInfo.ID);
                    }

                    //this will give you list of infos of the one to many type you're displaying, i.e. document fee earners
                    List<IDataDrivenInfo> newValues = new List<IDataDrivenInfo>();
                    foreach (IDataDrivenInfo ddInfo in (value as OneToManyCollection))
                    {
                        if (ddInfo.ID == -1 || currentIds.Contains(ddInfo.ID) == false)
                        {
                            newValues.Add(ddInfo);
                        }
                    }

                    //we haven't got anything unique 
                    if (newValues.Count == 0)
                    {
                        return;
                    }

                    collection.AddRange(renderer.Value as OneToManyCollection);
                    collection.AddRange(newValues);
                    renderer.Value = collection;
                    return;
                }
            }

            // Replace, a candidate that is not a collection, or an empty current collection all
            // assign the candidate as the whole new value.
            renderer.Value = value;
        }

        #region Form Related
        /// <summary>
        /// Creates the correct tab-pages that populate the matter form. We refactored this as part of SRM-19, as we didn't find any meaningful pattern in this design. Doing construction
        /// in this way wouldn't afford any post-modification by extending the functionality of this form.
        /// </summary>
        private void CustomInitializeComponent()
        {            
            //tab-control-related
            this.tabControl = new XtraTabControl();
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.tabControl.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.tabControl.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            this.tabControl.HeaderLocation = TabHeaderLocation.Top;
            this.tabControl.HeaderOrientation = TabOrientation.Horizontal;
            this.tabControl.Padding = new Padding(3);

            documentsPage = new DataDrivenCaseFormTabPage("Documents", null);
            this.tabControl.TabPages.Add(documentsPage);


            Button acceptButton = CMSConfigurationSettings.GetConfigBoolean(CMS.Ui.UiConstants.DD_FORM_ACCEPT_ENABLED, true) ? this.control.AcceptButton : null;
            propertiesPage = new DataDrivenCaseFormTabPage(String.Format("{0} Properties", DomainManager.Instance.CaseSingular), acceptButton);
            this.tabControl.TabPages.Add(propertiesPage);

            XtraTabPage tasksPage = new DataDrivenCaseFormTabPage("Tasks", null);
            this.tabControl.TabPages.Add(tasksPage);

            if (CMSConfigurationSettings.GetConfigBoolean("cms.matter.activity.tab", false) == true )
            {
                activityPage = new DataDrivenCaseFormTabPage("Activity Explorer", null);
                this.tabControl.TabPages.Add(activityPage);
            }

            //put the case control on the properties page of the tab
            propertiesPage.Controls.Add(control);
            this.tabControl.SelectedTabPage = propertiesPage;
            loadedPages[propertiesPage.Text] = true;

            //put all the MDI child controls together on the form
            this.Controls.Add(this.tabControl);

            this.control.AcceptClicked += new EventHandler(OnAcceptButtonClicked);
            control.CancelClicked += new EventHandler(OnCancelButtonClicked);
            control.ButtonsChanged += new EventHandler(OnButtonsChanged);
            control.TitleChanged += new EventHandler(OnTitleChanged);
            control.InitialisationCompleted += new EventHandler(OnInitialisationCompleted);
            this.ShowInTaskbar = false;
            OnButtonsChanged(control, EventArgs.Empty);

            this.tabControl.SelectedPageChanged += new TabPageChangedEventHandler(OnSelectedTabPageChanged);
        }


        /// <summary>
        /// The control's close handling runs after the base Closed event has been raised.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            control.OnClosed();
        }

        /// <summary>
        /// Skips drawing during a drag and draws only when the window state or size has changed
        /// since the last recorded values. Exceptions are logged so that a failed draw does not
        /// escape the layout event.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            try
            {
                base.OnSizeChanged(e);

                if (dragResize == true)
                {
                    return;
                }

                // The control may be null during construction, and the form may be disposing, so
                // both are checked before drawing.
                if (control != null && (this.Disposing == false && this.IsDisposed == false) && (WindowState != lastWindowState || lastWindowSize != Size))
                {
                    control.Draw();
                }

                lastWindowState = WindowState;
                lastWindowSize = Size;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        protected override void OnResizeBegin(EventArgs e)
        {
            base.OnResizeBegin(e);
            dragResize = true;
        }

        /// <summary>
        /// A drag ends with one draw. The recorded size and state are updated so that the next
        /// OnSizeChanged with the same size does not draw again.
        /// </summary>
        protected override void OnResizeEnd(EventArgs e)
        {
            base.OnResizeEnd(e);
            if (dragResize == true)
            {
                control.Draw();
                lastWindowState = WindowState;
                lastWindowSize = Size;
            }
            dragResize = false;
        }


        /// <summary>
        /// AutoDraw was switched on in OnLoad. After this one explicit draw it is switched off, and
        /// from then on redraws come from the size and resize handlers.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (control.IsDirty)
            {
                control.SetDirty(true);
            }
            this.control.Draw();
            this.control.AutoDraw = false;

            this.control.SetFocus();
        }

        /// <summary>
        /// Loads the window preferences for non-MDI forms, then centres the window on the screen
        /// under the cursor. For example, a screen at Left 1920 and width 1920 with a form 800 wide
        /// gives Left = 1920 + 960 - 400 = 2480. Saved entities then show their alert text, if they
        /// have any.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.control.AutoDraw = true;
            if (this.MdiParent == null && this.model != null)
            {
                this.LoadPreferences(String.Format("{0}.", this.model.ModelName));
            }

            this.StartPosition = FormStartPosition.Manual;
            Screen myScreen = Screen.FromPoint(Cursor.Position);
            this.StartPosition = FormStartPosition.Manual;
            this.Left = myScreen.Bounds.Left + myScreen.Bounds.Width / 2 -
              this.Width / 2;
            this.Top = myScreen.Bounds.Top + myScreen.Bounds.Height / 2 -
              this.Height / 2;

            IDataDrivenInfo info = this.control.DataDrivenInfo;
            // An unsaved entity has no alert to show, so the method stops here.
            if (info.ID == InfoBase.INVALID_ID)
            {
                return;
            }

            string alert = EntityUtil.Instance.Alert(info);
            if (!String.IsNullOrWhiteSpace(alert))
            {
                MessageBox.Show(alert, String.Format("{0}: Alert", DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }  

        }

        /// <summary>
        /// Runs in this order: the dirty prompt, the unsaved-tasks prompt, saving preferences,
        /// unregistering from changes, then the checked-out document search. A cancel from either
        /// prompt returns before anything is saved or unregistered.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                base.OnClosing(e);

                // Skipped once Accept or Cancel has set cancelConfirmed, so the user is not asked
                // twice.
                if (!cancelConfirmed && control.IsDirty && control.WarnOnClose)
                {
                    if (MessageBox.Show("Are you sure you want to cancel? This will result in your changes being lost.", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        //swallow the close event
                        e.Cancel = true;

                        return;
                    }
                }

                //SRM-220 to prompt user to save tasks   
                if (taskControl != null && taskControl.DirtyTasks.Count != 0 && control.WarnOnClose)
                {
                    DialogResult dialogResult = MessageBox.Show("You have unsaved tasks. Would you like to save them?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dialogResult == DialogResult.Yes)
                    {
                        // If saving the tasks fails, the close is cancelled so the form stays open
                        // with its unsaved tasks.
                        if (taskControl.SaveChanges() == false)
                        {
                            e.Cancel = true;
                            return;
                        } 
                    }
                    else
                    {
                        taskControl.CancelChanges();
                    }
                }
                //SRM-220 Ends here

                Cursor.Current = Cursors.WaitCursor;
        
                // Uses the same "<ModelName>." key that OnLoad reads, and only for non-MDI forms
                // with a model.
                if (this.MdiParent == null && this.model != null)
                {
                    this.SavePreferences(String.Format("{0}.", model.ModelName));
                }

                // Runs only after both prompts have passed, so a cancelled close keeps the form
                // registered for changes.
                this.control.UnregisterFromChanges();

                if (taskControl != null)
                {
                    // Task events are stopped before the task control's preferences are saved.
                    taskControl.RegisterForEvents = false;
                    taskControl.SavePreferences(DomainManager.Instance.CaseSingular);
                }

                if (documentExplorerControl != null)
                {
                    documentExplorerControl.SavePreferences("documentExplorerList");
                }

                //check in stuff - not this prompting when you've done a save via the form. We want to stop the save form blocking on the MessageBox
                //so run the check in the OnClosing
                if (caseDes != null && caseDes.ID != -1)
                {
                    // The progress window is modal while two worker threads run. One animates the
                    // window; the other fills checkinonclosedocuments and sets
                    // checkindocumentsfound, which ends the animation loop.
                    ProgressWindow pw = new ProgressWindow();
                    pw.DialogResult = System.Windows.Forms.DialogResult.None;
                    pw.CanCancel = false;
                    pw.Text = "Finding Checked Out Documents";
                    
                    Thread showThread = new Thread(_ShowProgress);
                    showThread.Start(new object[] { pw });

                    Thread findDocsThread = new Thread(_GetDocumentsCheckedOut);
                    findDocsThread.Start(new object[] { pw });

                    pw.ShowDialog();
                    // The list is read only after ShowDialog returns. A null or empty list means
                    // nothing is checked in.
                    List<IDocumentInfo> docsToCheckIn = this.checkinonclosedocuments;
                    if (docsToCheckIn != null && docsToCheckIn.Count != 0)
                    {
                        //we need to check in / un-checkout the selected documents
                        DocumentCheckinHelper.CheckinDocuments(this.documentExplorerControl.InfoDes, docsToCheckIn, this.documentExplorerControl.InfoDes.Name);
                    }

                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Steps the bar every 600 ms through positions 0 to 98 and wraps when it reaches 99, so
        /// one cycle takes 99 × 0.6 s = 59.4 s. It ends once the documents are found, or the window
        /// returns OK, aborts or is disposed.
        /// </summary>
        private void _ShowProgress(object data)
        {
            ProgressWindow pw = (data as object[])[0] as ProgressWindow;

            if (pw == null || pw.IsAborting == true || pw.IsDisposed == true)
            {
                return;
            }
            pw.SetText("Finding Checked out Documents");
            int current = 0;
            int max = 100;

            pw.Begin(current, max);

            while (true)
            {
                if (current == max - 1)
                {
                    current = 0;
                }

                if (this.checkindocumentsfound == true || pw.DialogResult == System.Windows.Forms.DialogResult.OK || pw.IsAborting == true || pw.IsDisposed == true)
                {
                    if (pw.IsDisposed == false)
                    {
                        pw.End();
                    }

                    break;
                }
                pw.StepTo(current++);

                Thread.Sleep(600);
            }
        }

        /// <summary>
        /// Runs on a worker thread. Errors are logged, and the finally block always sets the found
        /// flag so the progress loop ends even after a failure.
        /// </summary>
        private void _GetDocumentsCheckedOut(object args)
        {
            if (caseDes == null || caseDes.ID == -1)
            {
                return;
            }

            try
            {
                List<IDocumentInfo> docs = DocumentMgmtSessionSingleton.MasterSession.GetDocumentsByUser(Authentication.Instance.LoggedOnUser.ID,caseDes.ID);
                        
                // Keeps only the documents checked out to the logged-on user on this machine from
                // the user's documents for this case.
                this.checkinonclosedocuments = DocumentCheckinHelper.GetDocumentsCheckedOutToCurrentUserOnCurrentMachine(docs);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                this.checkindocumentsfound = true;
            }

        }

        #endregion
        #region IDisposable Members

        /// <summary>
        /// Releases the designer components, then lets the base form finish disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataDrivenCaseForm));
            this.control = new CMS.Ui.DataDriven.Forms.DataDrivenCaseControlEx();
            this.SuspendLayout();
            // 
            // control
            // 
            this.control.Dock = System.Windows.Forms.DockStyle.Fill;
            this.control.Location = new System.Drawing.Point(0, 0);
            this.control.Name = "control";
            this.control.Size = new System.Drawing.Size(636, 431);
            this.control.TabIndex = 0;
            // 
            // DataDrivenCaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(636, 431);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "DataDrivenCaseForm";
            this.Text = "";
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        /// <summary>
        /// Set by the Accept and Cancel handlers and never reset. Once set, OnClosing no longer
        /// asks about unsaved changes for the rest of the form's life.
        /// </summary>
        private bool cancelConfirmed = false;
        private DataDrivenCaseForm.DataDrivenCaseFormTabPage propertiesPage = null;
        private DataDrivenCaseForm.DataDrivenCaseFormTabPage documentsPage = null;
        /// <summary>
        /// Created only when the activity tab setting is on; otherwise it stays null.
        /// </summary>
        private XtraTabPage activityPage = null;

        private bool alwaysWarnOnClose = false;
        private bool closeOnAccept = false;
        /// <summary>
        /// Written by the search thread and polled by the progress thread to end the animation.
        /// </summary>
        private bool checkindocumentsfound = false;

        private List<IDocumentInfo> checkinonclosedocuments = null;
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;        

        /// <summary>
        /// Created in InitializeComponent and placed on the properties page. It holds the case, its
        /// renderers and its dirty state, and most of this form delegates to it.
        /// </summary>
        private DataDrivenCaseControlEx control = null;
        
        /// <summary>
        /// A tab page that carries the button the form makes its AcceptButton when the page is
        /// selected. The page is given null for Documents, Tasks and Activity, so Enter accepts
        /// only on the Properties tab.
        /// </summary>
        private class DataDrivenCaseFormTabPage : XtraTabPage
        {
            public Button AcceptButton
            {
                get
                {
                    return acceptButton;
                }
                set
                {
                    this.acceptButton = value;
                }
            }

            private Button acceptButton = null;
            
            public DataDrivenCaseFormTabPage(string text, Button acceptButton)
            {
                this.Text = text;
                this.acceptButton = acceptButton;
            }
        }
    }
}
