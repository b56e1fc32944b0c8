/*
 * Provides a directory search dialog that hosts an EntitySearchControl, lets the user find an
 * entity and hands the chosen or copied record back through the inherited info field with
 * DialogResult.OK. The constructor creates the control and subscribes to its events. OnLoad can
 * move the layout into tabs, restores preferences, centres the window and may run an automatic
 * search. After each search, results already in DependencyChain are marked copy-only, and
 * selection passes a circular-reference check and, when ExtendingModel is set, may create a record
 * of that model first. searchText links OnBeforeSearch and SearchParametersChanged, so repeating
 * an unchanged search acts on the current selection instead of searching again.
 */
#region

using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Forms.DataDriven;
using CMS.Ui.Forms.DataDriven.BDM;
using CMS.Ui.Forms.Util;
using CMS.Ui.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Authentication = CMS.Ui.Util.Authentication;
using CMS.Ui.DataDriven.Render;
using System.Linq;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.DataDriven.Hooks;
using CMS.Business.Archive.Util;
using DevExpress.XtraTab;

#endregion

namespace CMS.Ui.Forms.Entity
{
    /// <summary>
    /// Summary description for EntitySearchForm.
    /// </summary>
    public class EntitySearchForm : LookupForm
    {
        /// <summary>
        /// Shared form handed out by Instance; it is replaced once the previous one has been
        /// disposed.
        /// </summary>
        private static EntitySearchForm instance;
        #region Components
        private System.Windows.Forms.Panel buttonsPanel;
        private System.Windows.Forms.Button copyButton;
        private System.Windows.Forms.Button copyAllButton;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Panel controlPanel;
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region Members
        /// <summary>
        /// Search and results control that almost every property and handler here delegates to; it
        /// is created in the constructor, so it is non-null once construction finishes.
        /// </summary>
        protected EntitySearchControl control = null;
        protected bool promptResults = true;
        protected string autoSearchText = string.Empty;
        #endregion

        /// <summary>
        /// Builds a new form whenever the cached one is null or disposed, so closing and disposing
        /// the dialog does not break later calls. New instances start with the buttons panel
        /// hidden, so the control opens entities on select instead of returning them.
        /// </summary>
        public static EntitySearchForm Instance
        {
            get
            {
                if (instance == null || instance.IsDisposed)
                {
                    instance = new EntitySearchForm();
                    instance.EnableOptions = false;
                }
                return instance;
            }
        }

        public System.Windows.Forms.Button CopyButton
        {
            get
            {
                return copyButton;
            }
        }
        public System.Windows.Forms.Button CopyAllButton
        {
            get
            {
                return copyAllButton;
            }
        }
        private System.Windows.Forms.Button okButton;
        public System.Windows.Forms.Button OKButton
        {
            get
            {
                return okButton;
            }
        }
        public System.Windows.Forms.Button SelectButton
        {
            get
            {
                return acceptButton;
            }
        }
        /// <summary>
        /// Setting a non-null model also retitles the window with the domain and model name,
        /// replacing the plain title set by CustomInitialiseComponent. Setting null only clears the
        /// control's model and leaves the title unchanged.
        /// </summary>
        public IDataDrivenModel ExtendingModel
        {
            get
            {
                return control.ExtendingModel;
            }
            set
            {
                control.ExtendingModel = value;
                if (value != null)
                {
                    Text = string.Format("{0} - {1} Directory", DomainManager.Instance.Domain, value.ModelName);
                }
            }
        }
        /// <summary>
        /// One switch drives two things: visible buttons mean the dialog returns a selection, so
        /// the control's open-on-select is turned off; hidden buttons turn it on.
        /// OnSelectedEntityKeyDown reads this flag to decide whether Return and S open or select.
        /// </summary>
        public bool EnableOptions
        {
            get
            {
                return buttonsPanel.Visible;
            }
            set
            {
                buttonsPanel.Visible = value;
                control.OpenOnSelect = !value;
            }
        }
        public string AutoSearchText
        {
            get
            {
                return control.AutoSearchText;
            }
            set
            {
                control.AutoSearchText = value;
            }
        }
        public bool EnableSearchMatter
        {
            get
            {
                return control.EnableSearchMatter;
            }
            set
            {
                control.EnableSearchMatter = value;
            }
        }
        /// <summary>
        /// Snapshot taken after OnSelectClicked creates an extending record; while it is set, it
        /// takes precedence over the control's live selection.
        /// </summary>
        private IDataDrivenEntityInfoDescriptor selectedEntity = null;
        public IDataDrivenEntityInfoDescriptor SelectedEntity
        {
            get
            {
                // Returns the snapshot if one exists, so callers reading the result after the
                // dialog closes get the entity that was actually extended. Assigning a value sends
                // it to the control and drops the snapshot.
                return selectedEntity == null ? control.SelectedEntity : selectedEntity;
            }
            set
            {
                control.SelectedEntity = value;
                selectedEntity = null;
            }
        }
        /// <summary>
        /// Same snapshot and override rule as selectedEntity, applied to the master entity.
        /// </summary>
        private IDataDrivenEntityInfoDescriptor selectedMasterEntity = null;
        public IDataDrivenEntityInfoDescriptor SelectedMasterEntity
        {
            get
            {
                return selectedMasterEntity == null ? control.SelectedMasterEntity : selectedMasterEntity;
            }
            set
            {
                control.SelectedMasterEntity = value;
                selectedMasterEntity = null;
            }
        }
        /// <summary>
        /// Involvement list of the selected entity with the newly created extending record added;
        /// it is assigned only in OnSelectClicked.
        /// </summary>
        private List<EntityInvolvement> selectedEntityInvolvement = null;      
        public List<string> Decorators
        {
            set
            {
                control.Decorators = value;
            }
        }
        public bool ShowParties
        {
            get
            {
                return control.ShowParties;
            }
            set
            {
                control.ShowParties = value;
            }
        }
        public override object Results
        {
            set
            {
                // The `as` cast passes null to the control when the value is not a
                // descriptor-to-strings dictionary.
                control.Results = value as Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>;
            }
        }
        public object SelectedResults
        {
            set
            {
                control.SelectedResults = value as Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>;
            }
        }
        public override System.Windows.Forms.Control ResultsView
        {
            get
            {
                return control;
            }
        }
        public bool IsMultiSelect
        {
            set
            {
               control.IsMultiSelect = value;
            }
        }
        /// <summary>
        /// Text of the last search started from a SearchTextBox. It is null after the search
        /// parameters change, so the next search is never treated as a repeat.
        /// </summary>
        private string searchText = null;
        private bool allowEntityProviderSearch = false;
        /// <summary>
        /// Both flags are read only in OnLoad, so they must be set before the form is shown to add
        /// their tabs.
        /// </summary>
        private bool showConflict = false;
        private bool showProspect = false;
        #region Constructors/Destructor

        /// <summary>
        /// isConflictCheck is passed only to the plain EntitySearchControl. At this point
        /// allowEntityProviderSearch still holds its initial false value, so the plain control is
        /// the one created.
        /// </summary>
        public EntitySearchForm(bool isConflictCheck = false)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            control = AllowEntityProviderSearch ? new EntitySearchControlExt() : 
                                    new EntitySearchControl(isConflictCheck);
            control.TabIndex = 0;
            control.Dock = DockStyle.Fill;
            control.Size = new Size(100, 100);
            control.Location = new Point(0, 0);
            control.Name = "control";
            // These subscriptions are how the form tracks clicks, key presses, repeated searches
            // and copy-only results. They must be attached before the control runs its first
            // search.
            control.EntityClicked += new EntityEventHandler(OnEntityClicked);
            control.SelectedEntityKeyDown += new EntityKeyDownEventHandler(OnSelectedEntityKeyDown);
            control.SearchParametersChanged += new EventHandler(SearchParametersChanged);
            control.BeforeSearch += new EventHandler(OnBeforeSearch);
            control.AfterSearch += new EntitySearchControl.EntitySearchEventHandler(OnAfterEntitySearch);
            controlPanel.Controls.Add(control);

            CustomInitialiseComponent();
        }

        /// <summary>
        /// Runs after the designer code, so its title overrides the designer's "Entity Search". It
        /// also wires the OK button, which the designer leaves hidden.
        /// </summary>
        private void CustomInitialiseComponent()
        {
            this.Text = string.Format("Directory", DomainManager.Instance.Domain);
            this.okButton.Click += OnOKClicked;
        }

        private void OnOKClicked(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Runs a name search outside the normal search box and loads the hits into the control
        /// through Results. Null or empty text returns a new empty dictionary without touching the
        /// current results. The wait cursor is restored in finally even if FindFirst throws.
        /// </summary>
        public Dictionary<IDataDrivenEntityInfoDescriptor, List<string>> AutoSearch(string searchText)
        {
            if (!string.IsNullOrEmpty(searchText))
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    Dictionary<IDataDrivenEntityInfoDescriptor, List<string>> results = control.FindFirst(searchText, new List<string>(), control.Decorators, "name", true);
                    Results = results;
                    return results;
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
            return new Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>();
        }
        public Tuple<string, List<CMS.Business.User.IUserInfo>, string> SaveResults(bool asPDF)
        {
            return control.SaveResults(asPDF);
        }
        #endregion

        #region Event Overrides

        /// <summary>
        /// Order matters here. The optional tab rebuild comes first so focus and preferences apply
        /// to the final layout, and the auto-search runs last, once the control is visible and
        /// focused.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (showConflict || showProspect)
            {
                var tabControl = new TabControlEx();
                tabControl.LookAndFeel.SkinName = LookAndFeel.SkinName;
                tabControl.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
                tabControl.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
                tabControl.Dock = DockStyle.Fill;
                // The controls are copied to a list before Controls is cleared, because moving
                // them while enumerating the live collection would change it mid-loop. The buttons
                // and control panels then end up inside the "Directory" tab.
                var ctrlList = new List<Control>();
                foreach(Control ctrl in Controls)
                {
                    ctrlList.Add(ctrl);
                }
                Controls.Clear();
                Controls.Add(tabControl);
                var tabPageDirectory = tabControl.TabPages.Add("Directory");
                foreach (Control ctrl in ctrlList)
                {
                    tabPageDirectory.Controls.Add(ctrl);
                }

                if (showConflict)
                {
                    var tabPageConflictResults = tabControl.TabPages.Add("Conflict Check Results");
                    var c = new InfoControl(true);
                    c.Model = "ConflictCheck";
                    c.Dock = DockStyle.Fill;
                    tabPageConflictResults.Controls.Add(c);
                }

                if (showProspect)
                {
                    var tabPageProspects = tabControl.TabPages.Add("Prospects");
                    var c = new ProspectsControl();
                    c.Dock = DockStyle.Fill;
                    tabPageProspects.Controls.Add(c);
                }
            }
            // allowCopy is inherited; only the single-record Copy button follows it.
            copyButton.Visible = allowCopy;
            control.Select();
            control.SetFocus();
            LoadPreferences(Name);

            // Centres on the screen under the mouse pointer, after LoadPreferences, so these
            // coordinates are the ones that stick. Example: a screen at Left 1920 and Width 1920
            // with an 810-wide form gives Left = 1920 + 960 - 405 = 2475.
            StartPosition = FormStartPosition.Manual;
            var screen = Screen.FromPoint(Cursor.Position);
            StartPosition = FormStartPosition.Manual;
            Left = screen.Bounds.Left + screen.Bounds.Width / 2 - Width / 2;
            Top = screen.Bounds.Top + screen.Bounds.Height / 2 - Height / 2;

            if (!string.IsNullOrEmpty(control.AutoSearchText))
            {
                AutoSearch(control.AutoSearchText);
            }
        }

        /// <summary>
        /// The search control sees the event first and may set e.Cancel. Preferences are saved in
        /// either case.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            control.OnClosing(e);
            SavePreferences(Name);
        }
        /// <summary>
        /// Only the first matching branch runs. Ctrl+C and Ctrl+S work only while their buttons are
        /// enabled, Escape always cancels, and a plain Return selects only when the search control
        /// itself has focus.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (copyButton.Enabled && e.Control && e.KeyCode == Keys.C)
            {
                OnCopyClicked(this, System.EventArgs.Empty);
            }
            else if (acceptButton.Enabled && e.Control && e.KeyCode == Keys.S)
            {
                OnSelectClicked(this, System.EventArgs.Empty);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                OnCancelClicked(this, EventArgs.Empty);
            }
            else if (e.KeyCode == Keys.Return && control.Focused)
            {
                OnSelectClicked(this, EventArgs.Empty);
            }
        }


        private void SearchParametersChanged(object sender, System.EventArgs e)
        {
            searchText = null;
        }
        /// <summary>
        /// Returns a clone of the selected record instead of the record itself and sets the
        /// inherited copied flag. FKID is set to INVALID_ID, so the clone carries no parent key
        /// back to the caller.
        /// </summary>
        private void OnCopyClicked(object sender, System.EventArgs e)
        {
            if (control.SelectedEntity == null)
            {
                MessageBox.Show("Please select from the result list", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                info = OneToManyHelper.Clone(control.SelectedEntityInfo) as IDataDrivenOneToManyInfo;
                copied = true;
                info.FKID = InfoBase.INVALID_ID;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Same as OnCopyClicked, except that it uses OneToManyHelper.CloneAll on the selected
        /// record.
        /// </summary>
        private void OnCopyAllClicked(object sender, System.EventArgs e)
        {
            if (control.SelectedEntity == null)
            {
                MessageBox.Show("Please select from the result list", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                info = OneToManyHelper.CloneAll(control.SelectedEntityInfo) as IDataDrivenOneToManyInfo;
                copied = true;
                info.FKID = InfoBase.INVALID_ID;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Returns true at once, with an empty conflictPath, when EntityUtil already finds the
        /// entity in the colon-separated chain. Otherwise the ancestor set is seeded with the
        /// entity's ID and each numeric chain item, skipping empty, non-numeric and repeated items,
        /// and the entity's children are searched for a repeat. Example: chain ":12:34:" and entity
        /// 7 give the stack 34, 12, 7. conflictPath is assigned first because it is an out
        /// parameter.
        /// </summary>
        private bool IsInDependencyChain(string chain, IDataDrivenEntityInfoDescriptor entity, out string conflictPath)
        {
            try
            {
                conflictPath = string.Empty;
                Cursor.Current = Cursors.WaitCursor;
                
                if (!EntityUtil.IsInDependencyChain(chain, entity))
                {
                    Stack<int> tree = new Stack<int>();
                    tree.Push(entity.ID);
                    Stack<IDataDrivenEntityInfoDescriptor> path = new Stack<IDataDrivenEntityInfoDescriptor>();

                    foreach (string item in chain.Split(new char[] { ':' }))
                    {
                        if (string.IsNullOrEmpty(item))
                        {
                            continue;
                        }
                        int id = InfoBase.INVALID_ID;
                        if (int.TryParse(item, out id))
                        {
                            if (!tree.Contains(id))
                            {
                                tree.Push(id);
                            }
                        }
                    }
                    List<IDataDrivenEntityInfoDescriptor> results = new List<IDataDrivenEntityInfoDescriptor>(ZipUtil.DecompressSerialisedBytes<Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>>(EntityUtil.Instance.Session.FindEntityChildrenWithContexts(entity)).Keys);
                    if (CheckForCircularReference(results, tree, path))
                    {
                        StringBuilder builder = new StringBuilder();
                        // The path stack pops deepest first, and inserting each name at the front
                        // turns it back into top-down order. For children pushed A, B, C, this
                        // gives "A\B\C", with C being the entity whose ID repeated. The selected
                        // entity itself is not part of the path.
                        while (path.Count > 0)
                        {
                            IDataDrivenEntityInfoDescriptor descriptor = path.Pop();
                            if (builder.Length > 0)
                            {
                                builder.Insert(0, "\\");
                            }
                            builder.Insert(0, descriptor.Name);
                        }
                        conflictPath = builder.ToString();
                        return true;
                    }
                    return false;
                }
                return true;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Depth-first walk over children, one FindEntityChildrenWithContexts call per visited
        /// entity. An entity counts as circular only if its ID is on the current ancestor stack,
        /// because IDs are popped when a branch is backtracked, so two siblings sharing a child are
        /// not reported. On success both stacks are left as they are, so the caller can read the
        /// path. An empty list returns false.
        /// </summary>
        private bool CheckForCircularReference(List<IDataDrivenEntityInfoDescriptor> results, Stack<int> tree, Stack<IDataDrivenEntityInfoDescriptor> path)
        {
            if (results.Count == 0)
            {
                return false;
            }
            foreach (IDataDrivenEntityInfoDescriptor entity in results)
            {
                path.Push(entity);
                if (tree.Contains(entity.ID))
                {
                    return true;
                }
                tree.Push(entity.ID);
                List<IDataDrivenEntityInfoDescriptor> results2 = new List<IDataDrivenEntityInfoDescriptor>(ZipUtil.DecompressSerialisedBytes<Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>>(EntityUtil.Instance.Session.FindEntityChildrenWithContexts(entity)).Keys);
                if (CheckForCircularReference(results2, tree, path))
                {
                    return true;
                }
                path.Pop();
                tree.Pop();
            }
            return false;
        }



        /// <summary>
        /// Closes with OK only when an entity is selected and passes the circular-reference check.
        /// With an ExtendingModel, an entity not yet involved in that model is offered for creation
        /// as one first, and answering No or cancelling the prompt leaves the dialog open.
        /// </summary>
        private void OnSelectClicked(object sender, System.EventArgs e)
        {
            if (control.SelectedEntity == null)
            {
                MessageBox.Show("Please select from the result list", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                string tempConflictPath = string.Empty;
                if (IsInDependencyChain(DependencyChain, control.SelectedEntity, out tempConflictPath))
                {
                    MessageBox.Show(string.Format("Selecting '{0}' would create a circular reference{1}.", control.SelectedEntity.Name, 
                        !string.IsNullOrWhiteSpace(tempConflictPath) ? string.Format(" with '{0}'", tempConflictPath) : string.Empty), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    if (ExtendingModel != null)
                    {
                        bool match = false;
                        var involvements = EntityUtil.Instance.FindEntityInvolvement(control.SelectedEntity);
                        // When a distinct master entity is selected, its involvements replace
                        // those of the selected entity. Either the model's name or its ID counts
                        // as a match, ignoring case.
                        if (control.SelectedMasterEntity != null && control.SelectedMasterEntity != control.SelectedEntity)
                        {
                            involvements = EntityUtil.Instance.FindEntityInvolvement(control.SelectedMasterEntity);
                        }
                        foreach (EntityInvolvement involvement in involvements)
                        {
                            if (string.Compare(involvement.ModelName, ExtendingModel.ModelName, true) == 0 || string.Compare(involvement.ModelName, ExtendingModel.ID, true) == 0)
                            {
                                match = true;
                                break;
                            }
                        }
                        if (!match)
                        {
                            IDataDrivenEntityInfoDescriptor entity = control.SelectedMasterEntity != null ? control.SelectedMasterEntity : control.SelectedEntity;
                            if (MessageBox.Show(string.Format("'{0}' is not currently a {1}, would you like to create as a {1} now?", entity.Name, ExtendingModel.ModelName), string.Format("{0} - Find {1}", DomainManager.Instance.Domain, ExtendingModel.ModelName), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                return;
                            }
                            IDataDrivenInfo info = ExtendingModel.MakeInstance(true);
                            bool master = false;
                            var toPrompt = new List<string>();
                            // Only the first attribute whose UI control points at the entity model
                            // is filled, with a collection holding the master record, or the
                            // selected record if there is no master. Every other attribute,
                            // including any later entity-typed one, is added to the prompt list.
                            foreach (IDataDrivenAttribute attribute in info.Attributes)
                            {
                                if (!master && attribute.Model.UiControl != null && attribute.Model.UiControl.Attributes.ContainsKey("model") && string.Compare(attribute.Model.UiControl.Attributes["model"] as string, KnownDataDrivenEntities.ENTITY, true) == 0)
                                {
                                    OneToManyCollection collection = new OneToManyCollection(InfoBase.INVALID_ID);
                                    var master_ = control.SelectedMasterEntityInfo;
                                    if(master_ == null)
                                    {
                                        master_ = control.SelectedEntityInfo;
                                    }
                                    collection.Add(master_);
                                    attribute.Value = collection;
                                    master = true;
                                }
                                else
                                {
                                    toPrompt.Add(attribute.Model.Name);
                                }
                            }
                            if (toPrompt.Count != 0)
                            {
                                var dataDrivenForm = new DataDrivenForm();
                                dataDrivenForm.AttributeSubset = toPrompt;
                                dataDrivenForm.DataDrivenInfo = info;
                                dataDrivenForm.StartPosition = FormStartPosition.CenterParent;
                              
                                if (dataDrivenForm.ShowDialog() == DialogResult.Cancel)
                                {
                                    return;
                                }
                                info = dataDrivenForm.DataDrivenInfo;
                            }
                            // Create takes info by ref, so the record read afterwards for its ID
                            // and returned to the caller is the one Create leaves there. A failed
                            // create or a failed post-create hook shows an error and keeps the
                            // dialog open.
                            if (EntityUtil.Instance.Session.Create(ref info))
                            {
                                var result= DDHooksHelper.RunPostCreateHooks(info, Authentication.Instance.LoggedOnUser, typeof(IDDGuiCrudHook));
                                if (!result)
                                {                                 
                                    MessageBox.Show(string.Format("Failed to post create the {0}.", ExtendingModel.ModelName), string.Format("{0} - Create {1} Error", DomainManager.Instance.Domain, ExtendingModel.ModelName), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return;
                                }
                            }
                            else
                            {
                                MessageBox.Show(string.Format("Failed to create the {0}.", ExtendingModel.ModelName), string.Format("{0} - Create {1} Error", DomainManager.Instance.Domain, ExtendingModel.ModelName), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            // The selection is saved here, before the dialog closes, so
                            // SelectedEntity and SelectedMasterEntity keep returning it
                            // afterwards.
                            selectedEntity = control.SelectedEntity;
                            selectedMasterEntity = control.SelectedMasterEntity;
                            EntityInvolvement involvement2 = new EntityInvolvement();
                            // The new involvement is recorded under the model's ID, which the
                            // match test above also accepts.
                            involvement2.ModelName = ExtendingModel.ID;
                            involvement2.Id = info.ID;
                            involvements.Add(involvement2);
                            selectedEntityInvolvement = involvements;
                            this.info = info as IDataDrivenOneToManyInfo;
                            this.info.FKID = InfoBase.INVALID_ID;
                            DialogResult = DialogResult.OK;
                            Close();
                            return;
                        }
                    }
                    // Used when there is no ExtendingModel or the entity already belongs to it:
                    // the selected record is returned as is, with FKID set to INVALID_ID.
                    this.info = control.SelectedEntityInfo as IDataDrivenOneToManyInfo;
                    this.info.FKID = InfoBase.INVALID_ID;
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }
        private void OnCancelClicked(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// copyOnlyResults is rebuilt by OnAfterEntitySearch. An entity already in the dependency
        /// chain can still be copied, but Select is disabled for it.
        /// </summary>
        private void OnEntityClicked(object sender, IDataDrivenEntityInfoDescriptor entityInfo)
        {
            copyButton.Enabled = true;
            acceptButton.Enabled = !copyOnlyResults.Contains(entityInfo);
        }
        /// <summary>
        /// O always opens the entity. Return and S open it when the buttons panel is hidden and
        /// select it when it is shown. A successful open that reports "Save" replaces the selection
        /// with a local descriptor of the possibly edited record.
        /// </summary>
        private void OnSelectedEntityKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.O || (!EnableOptions && (e.KeyCode == Keys.Return || e.KeyCode == Keys.S)))
            {
                var info =  control.SelectedEntityInfo;
                if (info != null && EntityActions.OpenAction(ref info, "Save"))
                {
                    control.SelectedEntity = new LocalDataDrivenEntityInfoDescriptor(info);
                }
            }
            else if (e.KeyCode == Keys.Return || e.KeyCode == Keys.S)
            {
                OnSelectClicked(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Example: the user searches "smith" and then presses Enter again without changing
        /// anything. The text matches searchText, so the search is cancelled if an entity is
        /// selected, and the key is treated as Return on that entity. The comparison is
        /// case-sensitive, and searchText is updated every time.
        /// </summary>
        private void OnBeforeSearch(object sender, EventArgs e)
        {
            if (!(sender is SearchTextBox searchTextBox))
            {
                return;
            }
            if (searchText != null && string.Compare(searchText, searchTextBox.Text, false) == 0)
            {
                searchTextBox.CancelSearch = control.SelectedEntityInfo != null;
                OnSelectedEntityKeyDown(this, new KeyEventArgs(Keys.Return));               
            }
            searchText = searchTextBox.Text;
        }

        /// <summary>
        /// Rebuilt after every search, so copy-only flags never carry over from earlier results.
        /// </summary>
        private void OnAfterEntitySearch(object sender, List<IDataDrivenEntityInfoDescriptor> results)
        {
            copyOnlyResults = new List<IDataDrivenEntityInfoDescriptor>();
            foreach (IDataDrivenEntityInfoDescriptor entity in results)
            {
                if (EntityUtil.IsInDependencyChain(DependencyChain, entity.ID))
                {
                    copyOnlyResults.Add(entity);
                }
            }
        }

        #endregion

        #region Generated Code

        /// <summary>
        /// Resets the control's selected results and its results to empty dictionaries, selected
        /// results first.
        /// </summary>
        private void addResultsButton_Click(object sender, EventArgs e)
        {
            SelectedResults = new Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>();
            Results = new Dictionary<IDataDrivenEntityInfoDescriptor, List<string>>();
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base form
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            buttonsPanel = new System.Windows.Forms.Panel();
            okButton = new System.Windows.Forms.Button();
            copyButton = new System.Windows.Forms.Button();
            copyAllButton = new System.Windows.Forms.Button();
            acceptButton = new System.Windows.Forms.Button();
            cancelButton = new System.Windows.Forms.Button();
            controlPanel = new System.Windows.Forms.Panel();
            buttonsPanel.SuspendLayout();
            SuspendLayout();
            // 
            // buttonsPanel
            // 
            buttonsPanel.Controls.Add(okButton);
            buttonsPanel.Controls.Add(copyButton);
            buttonsPanel.Controls.Add(copyAllButton);
            buttonsPanel.Controls.Add(acceptButton);
            buttonsPanel.Controls.Add(cancelButton);
            buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            buttonsPanel.Location = new System.Drawing.Point(0, 391);
            buttonsPanel.Name = "buttonsPanel";
            buttonsPanel.Size = new System.Drawing.Size(810, 41);
            buttonsPanel.TabIndex = 1;
            // 
            // okButton
            // 
            okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            okButton.Location = new System.Drawing.Point(642, 6);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 4;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Visible = false;
            // 
            // copyButton
            // 
            copyButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            copyButton.Location = new System.Drawing.Point(480, 6);
            copyButton.Name = "copyButton";
            copyButton.Size = new System.Drawing.Size(75, 23);
            copyButton.TabIndex = 1;
            copyButton.Text = "Copy";
            copyButton.UseVisualStyleBackColor = true;
            copyButton.Click += new System.EventHandler(OnCopyClicked);
            // 
            // copyAllButton
            // 
            copyAllButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            copyAllButton.Location = new System.Drawing.Point(561, 6);
            copyAllButton.Name = "copyAllButton";
            copyAllButton.Size = new System.Drawing.Size(75, 23);
            copyAllButton.TabIndex = 0;
            copyAllButton.Text = "Copy All";
            copyAllButton.UseVisualStyleBackColor = true;
            copyAllButton.Click += new System.EventHandler(OnCopyAllClicked);
            // 
            // acceptButton
            // 
            acceptButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            acceptButton.Location = new System.Drawing.Point(642, 6);
            acceptButton.Name = "acceptButton";
            acceptButton.Size = new System.Drawing.Size(75, 23);
            acceptButton.TabIndex = 2;
            acceptButton.Text = "Select";
            acceptButton.UseVisualStyleBackColor = true;
            acceptButton.Click += new System.EventHandler(OnSelectClicked);
            // 
            // cancelButton
            // 
            cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            cancelButton.Location = new System.Drawing.Point(723, 6);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 3;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += new System.EventHandler(OnCancelClicked);
            // 
            // controlPanel
            //            
            controlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            controlPanel.Location = new System.Drawing.Point(0, 0);
            controlPanel.Name = "controlPanel";
            controlPanel.Size = new System.Drawing.Size(810, 391);
            controlPanel.TabIndex = 0;
            // 
            // EntitySearchForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(810, 432);
            Controls.Add(controlPanel);
            Controls.Add(buttonsPanel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            Name = "EntitySearchForm";
            this.Text = "Entity Search";
            buttonsPanel.ResumeLayout(false);
            ResumeLayout(false);
        }



        #endregion
        #endregion

        /// <summary>
        /// These members pass the control's tab, pager and results parts through, so callers can
        /// reach them without touching the control directly.
        /// </summary>
        public DevExpress.XtraTab.XtraTabControl TabControl
        {
            get
            {
                return control.TabControl;
            }
        }
        public DevExpress.XtraTab.XtraTabPage TabPageSelected
        {
            get
            {
                return control.TabPageSelected;
            }
        }

        public Control PagControl
        {
            get
            {
                return control.PagControl;
            }
        }
        public Button AddResultsButton
        {
            get
            {
                return control.AddResultsButton;
            }
        }
        public List<IEntityGridRow> SelectedRes
        {
            get
            {
                return control.SelectedRes;
            }
        }
        public List<string> EmptySearches
        {
            get
            {
                return control.EmptySearches;
            }
        }
        /// <summary>
        /// Reaches into fields of the control's pager, so PagControl must be non-null when this is
        /// read.
        /// </summary>
        public DevExpress.XtraEditors.ComboBoxEdit PagComboBox
        {
            get
            {
                return control.PagControl.pagComboBoxEdit;
            }
        }
        public Label PagLabel
        {
            get
            {
                return control.PagControl.pagLabel;
            }
        }
        public bool ShowConflict
        {
            get
            {
                return showConflict;
            }
            set
            {
                showConflict = value;
            }
        }
        public bool ShowProspect
        {
            get
            {
                return showProspect;
            }
            set
            {
                showProspect = value;
            }
        }
        /// <summary>
        /// Read-only here, and read once in the constructor to choose which search control class to
        /// build.
        /// </summary>
        public bool AllowEntityProviderSearch { get { return allowEntityProviderSearch; } }
        public string AcceptText
        {
            set
            {
                acceptButton.Text = value;
            }
        }
        /// <summary>
        /// The designer places the hidden OK button at the same spot as Select, so the two overlap
        /// if both are shown.
        /// </summary>
        public string OkText
        {
            set
            {
                okButton.Text = value;
            }
        }
    }
}
