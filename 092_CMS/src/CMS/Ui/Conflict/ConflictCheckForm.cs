/*
 * Provides a single shared MDI window for conflict checks. Search text finds entity records, which
 * are listed as top-level tree nodes. Expanding a node asks the session's ConflictCheck for linked
 * records and groups them under model nodes. There are two search modes: a boolean full-text
 * search whose hits are turned back into entity IDs, and an attribute search that builds OR'd
 * prefix or equality conditions from each word. Both modes feed LoadResults, which adds a
 * placeholder child and a loadstate entry per root so BeforeExpand fills each node once. For
 * contact rows, ad-hoc reports follow one-to-many and one-to-one links, including through models
 * with an fkid attribute, to list where that contact is involved.
 */
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Case;
using CMS.Business.Doc;
using CMS.Business.Reports;
using CMS.Business.Search;
using CMS.Cache;
using CMS.Ui.Conflict.MenuCommands;
using CMS.Ui.DataDriven;
using CMS.Ui.DataDriven.Render;
using CMS.Ui.MenuCommands;
using CMS.Ui.Preference;
using CMS.Business.Util;
using CMS.Ui.Util;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Ui.Reports.Forms;
using CMS.Business.Client;
namespace CMS.Ui.Conflict
{
    public class ConflictCheckForm : CMSPreferenceForm
    {
        /// <summary>
        /// Backing field for Instance. It is replaced whenever it is null or the previous form has
        /// been disposed.
        /// </summary>
        private static ConflictCheckForm instance;
        protected System.Windows.Forms.Panel topPanel;
        protected System.Windows.Forms.Button searchButton;
        protected System.Windows.Forms.Label searchLabel;
        protected System.Windows.Forms.TextBox searchText;
        protected System.Windows.Forms.Panel fillPanel;
        private CMSPreferenceCheckBox booleanSearchCheck;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Returns the shared form and creates a new one after the old window is closed, because a
        /// closed non-modal WinForms form is disposed and can't be shown again.
        /// </summary>
        public static ConflictCheckForm Instance
        {
            get 
            {
                if (instance == null || instance.IsDisposed)
                {
                    instance = new ConflictCheckForm();
                }
                return instance;
            }
        }
        
        public static ConflictCheckForm ShowInstance(Form mdiParent)
        {
            ConflictCheckForm form = ConflictCheckForm.Instance;
            // If the form is already the active MDI child, it is returned without being
            // re-parented or re-shown.
            if (CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent.ActiveMdiChild == form) return form;
            FormWindowState minimized = FormWindowState.Minimized;
            FormWindowState maximized = FormWindowState.Maximized;
            if (CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
                minimized = maximized = CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
                // These lines run on every call that gets past the active-child check, whatever
                // the if above decided. They attach the form to the given parent, maximize it and
                // bring it forward.
                form.MdiParent = mdiParent;
                form.WindowState = FormWindowState.Maximized;
                form.Show();
                form.BringToFront();
            return form;
        }

        /// <summary>
        /// Created in CustomInitializeComponent, so it stays null until the constructor has
        /// finished.
        /// </summary>
        protected TreeList treeList = null;
        public TreeList TreeList
        {
            get { return treeList; }
        }
        public string SearchText
        {
            get { return searchText.Text; }
        }
        /// <summary>
        /// Tracks only the root nodes added by LoadResults. A value of false means the node still
        /// holds its placeholder child; true means an expansion has already been tried.
        /// OnSearchClicked replaces the whole dictionary.
        /// </summary>
        protected Dictionary<TreeListNode, bool> loadstate = new Dictionary<TreeListNode, bool>();

        public ConflictCheckForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it fills the "{0}" in the designer title
            // and uses searchText and fillPanel.
            CustomInitializeComponent();
        }

        /// <summary>
        /// Builds the tree in code. The Name column is sorted ascending, so the roots and the
        /// groups inside each root appear alphabetically. The Where column holds the row's cell
        /// title but is hidden. BeforeExpand is wired to the lazy loader, and Enter in the search
        /// box behaves like the Go button.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.Text = string.Format(this.Text, CMS.Business.Domain.DomainManager.Instance.Domain);
            treeList = new TreeList();
            TreeListColumn colName = new TreeListColumn() { Caption = "Name", Name = "Name", Visible = true, VisibleIndex = 0, Width = 250 };
            colName.OptionsColumn.AllowEdit = false;
            colName.OptionsColumn.ReadOnly = true;
            colName.SortIndex = 0;
            colName.SortOrder = SortOrder.Ascending;
            TreeListColumn colTitle = new TreeListColumn() { Caption = "Where", Name = "Where", Visible = false, VisibleIndex = 2 };
            colTitle.OptionsColumn.ReadOnly = true;
            colTitle.OptionsColumn.AllowEdit = false;
            treeList.Columns.AddRange(new TreeListColumn[] { colName, colTitle });
            treeList.Dock = DockStyle.Fill;
            treeList.Location = new System.Drawing.Point(0, 0);
            treeList.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            treeList.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            treeList.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            treeList.Name = "treeList";
            treeList.OptionsMenu.EnableNodeMenu = false;
            treeList.OptionsBehavior.AutoChangeParent = false;
            treeList.OptionsBehavior.AutoNodeHeight = false;
            treeList.OptionsBehavior.AutoSelectAllInEditor = false;
            treeList.OptionsBehavior.CloseEditorOnLostFocus = false;
            treeList.OptionsBehavior.KeepSelectedOnClick = true;
            treeList.OptionsBehavior.ResizeNodes = false;
            treeList.OptionsBehavior.SmartMouseHover = false;
            treeList.OptionsMenu.EnableFooterMenu = false;
            treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            treeList.OptionsView.AutoCalcPreviewLineCount = true;
            treeList.OptionsView.ShowFocusedFrame = false;
            treeList.OptionsView.ShowIndentAsRowStyle = true;
            treeList.OptionsView.ShowIndicator = false;
            treeList.OptionsView.ShowButtons = true;
            treeList.BeforeExpand += new BeforeExpandEventHandler(this.OnLoadEntityContext);
            treeList.ParentFieldName = "~";
            treeList.Size = new System.Drawing.Size(486, 385);
            treeList.TabIndex = 0;
            treeList.DoubleClick += OnNodeDoubleClicked;
            treeList.MouseUp += OnNodeMouseUp;

            searchText.KeyDown += OnSearchKeyDown;

            this.fillPanel.Controls.Add(treeList);
            this.searchText.Focus();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.searchText.Focus();
            // Preferences are keyed by the form's Name, and the boolean-search checkbox restores
            // its own state under the same key.
            LoadPreferences(this.Name);
            this.booleanSearchCheck.LoadPreferences(this.Name);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Saves what OnLoad restores, so the chosen search mode carries over to the next time
            // the form opens.
            SavePreferences(this.Name);
            this.booleanSearchCheck.SavePreferences(this.Name);
        }

        /// <summary>
        /// Loads a root node's children the first time it is expanded. Nodes not tracked in
        /// loadstate, nodes already tried, and nodes whose tag is not an entity descriptor are left
        /// alone. The tracked case removes the "blank node" placeholder.
        /// </summary>
        public void OnLoadEntityContext(object sender, BeforeExpandEventArgs e)
        {
            if (((!loadstate.ContainsKey(e.Node)) || (loadstate[e.Node])) || (!(e.Node.Tag is IDataDrivenEntityInfoDescriptor))) return;

            try
            {
                // Unbound load is paired with EndUnboundLoad in finally. The early return below
                // still passes through finally, so the tree is never left in load mode.
                treeList.BeginUnboundLoad();
                e.Node.Nodes.Clear();
                Cursor.Current = Cursors.WaitCursor;
                IDataDrivenEntityInfoDescriptor info = e.Node.Tag as IDataDrivenEntityInfoDescriptor;
                if (info == null) return;
                // The result maps each related model to its rows. Each model becomes a group node
                // under the expanded root, and each row becomes a leaf in that group.
                Dictionary<IDataDrivenModel, List<object>> cntxts = EntityUtil.Instance.Session.ConflictCheck(info);
                foreach (IDataDrivenModel model in cntxts.Keys)
                {
                    // Every case model is labelled with the same singular case name.
                    // GetOrCreateNodeByName therefore merges rows from several case models into
                    // one group, and the group keeps the first model as its tag.
                    TreeListNode mdlnode = GetOrCreateNodeByName(e.Node, model is IDataDrivenCaseModel ? Business.Domain.DomainManager.Instance.CaseSingular : model.ModelName, model);
                    foreach (IReportRow row in cntxts[model])
                    {
                        // Rows with ID -1 are skipped and get no node.
                        if (row.ID == -1) continue;
                        TreeListNode node = null;
                        // With exactly two cells the displayed value comes from cell 1; otherwise
                        // it comes from cell 2. In both cases the hidden Where column gets cell
                        // 1's title.
                        if (row.Cells.Count == 2) node = treeList.AppendNode(new string[] { Convert.ToString(row.Cells[1].Value), row.Cells[1].Title }, mdlnode, row);
                        else node = treeList.AppendNode(new string[] { Convert.ToString(row.Cells[2].Value), row.Cells[1].Title }, mdlnode, row);
                        // Contact rows also pull in the contact's involvements. Those groups are
                        // added under the expanded root, next to the contact group, not under the
                        // contact row itself.
                        if (model.ID == KnownDataDrivenEntities.CONTACT)
                        {
                            Dictionary<IDataDrivenModel, List<IReportRow>> inv = ShowContactInvolvement("ContactContext", EntityUtil.Instance.Session.FindByPrimaryKey(model.ID, row.ID));
                            foreach (IDataDrivenModel involve in inv.Keys)
                            {
                                TreeListNode invnode = GetOrCreateNodeByName(e.Node, involve is IDataDrivenCaseModel ? Business.Domain.DomainManager.Instance.CaseSingular : involve.ModelName, involve);
                                foreach (IReportRow invrow in inv[involve])
                                {
                                    if (invrow.ID == -1) continue;
                                    if (invrow.Cells.Count == 2) treeList.AppendNode(new string[] { Convert.ToString(invrow.Cells[1].Value), invrow.Cells[1].Title }, invnode, invrow);
                                    else treeList.AppendNode(new string[] { Convert.ToString(invrow.Cells[2].Value), invrow.Cells[1].Title }, invnode, invrow);
                                }
                            }
                        }                        
                    }
                }
            }
            catch (Exception ex)
            { CMSLogger.Logger.Error(ex); MessageBox.Show("Problem loading Conflicts.", Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk); }
            finally { this.treeList.EndUnboundLoad(); loadstate[e.Node] = true; Cursor.Current = Cursors.Default; }
        }

        /// <summary>
        /// Looks for a direct child whose first-column text matches name, ignoring case, and
        /// returns it. Only when none matches does it append a new child carrying tag. For example,
        /// "Contact" and "contact" share one node.
        /// </summary>
        private TreeListNode GetOrCreateNodeByName(TreeListNode parentNode, string name, object tag)
        {
            foreach(TreeListNode node in parentNode.Nodes)
            {
                if (string.Compare(node.GetDisplayText(0), name,true) == 0)
                {
                    return node;
                }
            }

            return treeList.AppendNode(new string[] { name }, parentNode, tag);
        }

        /// <summary>
        /// Depth-first, pre-order walk that returns the first selected node it meets, or null if
        /// none is selected.
        /// </summary>
        private TreeListNode GetSelectedNode(TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                if (node.Selected) return node;
                TreeListNode sel = GetSelectedNode(node.Nodes);
                if (sel != null) return sel;
            }
            return null;
        }

        private void OnNodeDoubleClicked(object sender, EventArgs e)
        {
            TreeListNode node = GetSelectedNode(treeList.Nodes);
            if (node == null) return;
            // A root entity node: the record is opened, and the tag is replaced with a descriptor
            // built from what OpenAction returns. The node text then shows the name from that
            // descriptor.
            if (node.Tag is IDataDrivenEntityInfoDescriptor)
            {
                IDataDrivenEntityInfoDescriptor info = node.Tag as IDataDrivenEntityInfoDescriptor;
                node.Tag = new DataDrivenEntityInfoDescriptor(OneToManyListViewActions.OpenAction(EntityUtil.Instance.Session.FindByPrimaryKey(info.ModelId, info.ID), "Save"));
                node.SetValue(0, (node.Tag as IDataDrivenEntityInfoDescriptor).Name);
            }
            else if (node.Tag is IReportRow && node.ParentNode != null && node.ParentNode.Tag is IDataDrivenModel)
            {
                if (node.ParentNode.Tag is IDataDrivenCaseModel)
                { DataDrivenUiUtil.OpenCase(DDCaseMgmtSession.Session.GetCaseDescriptorById((node.Tag as IReportRow).ID), null); return; }
                if (node.ParentNode.Tag is IDataDrivenClientModel)
                { DataDrivenUiUtil.OpenClient(ClientMgmtSession.Session.GetClientDescriptor((node.Tag as IReportRow).ID) ); return; }
                
                OneToManyListViewActions.OpenAction(EntityUtil.Instance.Session.FindByPrimaryKey((node.ParentNode.Tag as IDataDrivenModel).ID, (node.Tag as IReportRow).ID), "Save"); 
            }
            return;
        }

        private void OnNodeMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            TreeListHitInfo hit = this.treeList.CalcHitInfo(treeList.PointToClient(MousePosition));
            // The context menu appears only on right-click, and only over a root entity node.
            // Group and row nodes get no menu.
            if (hit.Node == null || !(hit.Node.Tag is IDataDrivenEntityInfoDescriptor)) return;
            if (hit.Node.ParentNode != null) return;            
            PopupMenu mnu = new PopupMenu();
            mnu.MenuCommands.Add(new OpenEntityMenuCommand(hit.Node));
            mnu.MenuCommands.Add(new DeleteEntityMenuCommand(hit.Node, this));
            mnu.MenuCommands.Add(new SeparatorMenuCommand());
            // Both print commands are offered. They differ only in the boolean passed to them.
            mnu.MenuCommands.Add(new PrintConflictResults(this,false));
            mnu.MenuCommands.Add(new PrintConflictResults(this, true));
            mnu.TrackPopup(treeList, treeList.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
        }

        private void OnSearchKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box runs the same path as clicking Go.
            if (e.KeyCode == Keys.Return) OnSearchClicked(sender, EventArgs.Empty);
        }

        public void OnSearchClicked(object sender, EventArgs e)
        {
            // The tree and loadstate are cleared before any check. A rejected search therefore
            // still leaves an empty tree.
            treeList.ClearNodes();
            loadstate = new Dictionary<TreeListNode, bool>();
            if (this.booleanSearchCheck.Checked)
            {
                Search();
            }
            else
            {
                // Plain search needs at least three characters after trimming. For example, " ab "
                // does nothing further.
                if (this.searchText.Text.Trim().Length < 3) return;
                Find();
            }
        }

        /// <summary>
        /// Boolean mode: the text goes through SearchTextParser, full-text search is limited to the
        /// entity type and at most 1000 results, and each hit ID becomes an OR'd "id = " condition
        /// for an entity Find.
        /// </summary>
        private void Search()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                SearchTextParser parser = new SearchTextParser();
                string searchstring = this.searchText.Text.Trim();
                if (string.IsNullOrEmpty(searchstring)) return;
                parser.Add(searchstring);
                List<SearchType> type = new List<SearchType> { new SearchType(KnownDataDrivenEntities.ENTITY) };
                ISearchDetails details = new SearchDetails(parser.Text, type);
                details.Total = 1000;
                ISearchPagedResult paged = SearchMgmtSessionSingleton.Session.Search(details, false);
                List<DDQueryParameter> parms = new List<DDQueryParameter> { };
                foreach (ISearchResult res in SearchPagedResultUtil.GetResults(ref paged, true))
                {
                    parms.Add(new DDQueryParameter("id", res.InfoDes.ID, " OR ", " = "));
                }
                List<IDataDrivenEntityInfoDescriptor> list = EntityUtil.Instance.Session.Find(KnownDataDrivenEntities.ENTITY, parms);
	            // This path shows its own "No conflicts found." message, so LoadResults' "No
	            // results" message is never reached from here.
	            if (list.Count == 0) 
                {
                    MessageBox.Show("No conflicts found.",Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
	            }
	            LoadResults(list);
            }
            catch (Exception ex) { CMSLogger.Logger.Error(ex); }
            finally { Cursor.Current = Cursors.Default; }
        }

        /// <summary>
        /// Plain mode: each space-separated word is tried against every searchable attribute of the
        /// entity model, and all resulting conditions are OR'd together.
        /// </summary>
        private void Find()
        {
            try
            {
                IDataDrivenModel entity = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.ENTITY);
                if (entity == null) return;
                List<DDQueryParameter> parms = new List<DDQueryParameter>();
                string val = this.searchText.Text.Trim();

                // Splitting on single spaces leaves empty entries where there are double spaces;
                // the loop below skips them.
                string[] orvals = val.Split(' ');
                
                foreach (IDataDrivenAttributeModel att in entity.AttributeModels)
                {
                    // An attribute is used only if it has a searchName, an SQL class with a class
                    // name, and a role. The part of the role before the first ';' is the query
                    // field; for example, role "name;x" queries "name".
                    if (string.IsNullOrEmpty(att.Attributes.GetString("searchName", string.Empty)) || att.SqlClass == null || string.IsNullOrEmpty(att.SqlClass.ClassName)) continue;
                    string field = att.Attributes.GetString("role", string.Empty);
                    if (string.IsNullOrEmpty(field)) continue;
                    field = field.Split(';')[0];

                    foreach (string orval in orvals)
                    {
                        if (string.IsNullOrEmpty(orval)) continue;
                        ISqlTypeFactoryEx typeHandler = SqlTypeFactoryCache.Instance[att] as ISqlTypeFactoryEx;
                        if (typeHandler == null) continue;
                        object defval = null;
                        // Words the attribute's type can't convert, words that convert to null,
                        // and words that convert to a one-to-many collection add no condition for
                        // that attribute.
                        try { defval = typeHandler.ToDefaultValue(orval); if (defval is OneToManyCollection) continue; }
                        catch (Exception) { continue; }
                        if (defval == null) continue;
                        // Strings become prefix matches, so "Smi" becomes like "Smi%". Other
                        // converted values use equality.
                        string opr = defval is string ? " like " : " = ";
                        defval = defval is string ? string.Format("{0}%", defval) : defval;
                        parms.Add(new DDQueryParameter(field, defval, " OR ", opr));
                    }
                }
                // If no word produced a condition, the search stops silently and the tree stays
                // empty.
                if (parms.Count == 0) return;
                Cursor.Current = Cursors.WaitCursor;
                LoadResults(EntityUtil.Instance.Session.Find(KnownDataDrivenEntities.ENTITY, parms));
            }
            catch (Exception ex) { CMSLogger.Logger.Error(ex); }
            finally { Cursor.Current = Cursors.Default; }
        }

        /// <summary>
        /// An empty result only shows a message. Otherwise the title gets the count, and each
        /// result becomes a root with a placeholder child, so the tree shows an expand button and
        /// BeforeExpand fires.
        /// </summary>
        private void LoadResults(List<IDataDrivenEntityInfoDescriptor> results)
        {
            if (results.Count == 0) { MessageBox.Show(string.Format("No results for '{0}'", this.searchText.Text), Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk); return; }
            this.Text = string.Format("{0} - Conflict Check - {1} found.", Business.Domain.DomainManager.Instance.Domain, results.Count);
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                treeList.BeginUnboundLoad();
                foreach (IDataDrivenEntityInfoDescriptor result in results)
                {
                    TreeListNode node = treeList.AppendNode(new string[] { result.Name }, null, result);
                        loadstate.Add(node, false);
                        treeList.AppendNode(new string[] { "blank node" }, node.Id);
                }
            }
            catch (Exception ex) { CMSLogger.Logger.Error(ex); }
            finally { this.treeList.EndUnboundLoad(); Cursor.Current = Cursors.Default; }
        }

        /// <summary>
        /// One link path to a contact. Context and Attribute are the linking attribute, Model is
        /// the model that owns it, and Child is the involvement this one was reached through when
        /// the link is indirect.
        /// </summary>
        public class Involvement
        {
            public string Context { get; set; }

            public IDataDrivenModel Model { get; set; } = null;

            public IDataDrivenAttributeModel Attribute { get; set; } = null;

            public Involvement Child { get; set; } = null;

            public Involvement(string context, IDataDrivenModel model, IDataDrivenAttributeModel attribute)
            {
                this.Context = context; this.Model = model; this.Attribute = attribute;
            }

            public override string ToString()
            { return string.Format("{0}:{1}", this.Model.ModelName, this.Attribute.Name); }
        }

        public class InvolvementList : List<Involvement>
        {

        }

        /// <summary>
        /// Collects every attribute that links to the given model name. It then repeatedly replaces
        /// involvements whose owning model has an fkid attribute with the links that point at that
        /// owning model, until none remain. The remaining links are grouped, and one report is run
        /// per group, filtered on the contact's ID.
        /// </summary>
        private Dictionary<IDataDrivenModel, List<IReportRow>> ShowContactInvolvement(string modelId, IDataDrivenInfo info)
        {
            InvolvementList directlist = GetDirectInvolvement(modelId);
            InvolvementList nestedlist = GetNestedInvolvements(directlist);
            while (nestedlist.Count != 0)
            {
                foreach (Involvement involvement in nestedlist)
                {
                    InvolvementList currentlist = GetDirectInvolvement(involvement.Model.ID);
                    foreach (Involvement nestedInv in currentlist)
                    {
                        // Records the path, so each new link knows which intermediate involvement
                        // it leads to.
                        nestedInv.Child = involvement;
                    }
                    directlist.Remove(involvement);
                    directlist.AddRange(currentlist);
                }
                nestedlist = GetNestedInvolvements(directlist);
            }
            Dictionary<IDataDrivenModel, List<IReportRow>> results = new Dictionary<IDataDrivenModel, List<IReportRow>>();
            Dictionary<string, List<Involvement>> consolidated = ConsolidateInvolvements(directlist);
            foreach (List<Involvement> inv in consolidated.Values)
            {
                if (inv.Count == 0) continue;
                IReportInfo rpt = new ReportInfo();
                rpt.Name = inv[0].Context;
                rpt.Category = inv[0].Context;
                rpt.Description = inv[0].Context;
                rpt.ModelIds = new List<string>();
                foreach (Involvement iinv in inv) 
                    rpt.ModelIds.Add(iinv.Model.ID);
                IReportCriteria criteria = new ReportCriteria();
                criteria.Comparison = AttributeComparison.EqualTo;
                criteria.Operator = AttributeOperator.And;
                // The criterion compares "<attribute>.Contact" with the contact's ID, e.g.
                // "Client.Contact" equal to 17.
                criteria.DefaultValue = info.ID;
                criteria.Title = inv[0].Attribute.Name;
                criteria.Attribute = string.Format("{0}.Contact", inv[0].Attribute.Name);
                rpt.Criteria = new List<IReportCriteria>() { criteria };

                IReportColumn namecol = new ReportColumn();
                namecol.Title = inv[0].Attribute.Name;
                namecol.Attribute = inv[0].Model is IDataDrivenCaseModel ? ReportsUtil.Instance.GenericMatterModelPrefix + "Name" : "Name";
                namecol.Index = 1;
                
                rpt.Columns.Add(namecol);
                // The criteria form is used only to turn the report definition into query
                // parameters. When there is exactly one parameter, its value is set to the contact
                // info object itself.
                RunReportCriteriaForm frm = new RunReportCriteriaForm();
                frm.Report = rpt;
                List<DDQueryParameter> parms = frm.Parameters;
                if (parms.Count == 1) parms[0].Value = info;
                List<IReportRow> rows = new List<IReportRow>();
                rows = ReportsUtil.Instance.Session.QueryUnsafe(rpt, parms, Authentication.Instance.LoggedOnUser.ID, false);
                if (rows.Count == 0) continue;
                IDataDrivenModel mdl = inv[0].Model;
                // A group covering several case models is labelled with the plural case name. The
                // label is set on the model returned by EntityUtil.DeepCopy, not on inv[0].Model.
                if (inv.Count != 1 && mdl is IDataDrivenCaseModel)
                {
                    mdl = EntityUtil.DeepCopy<IDataDrivenModel>(mdl);
                    mdl.ModelName = CMS.Business.Domain.DomainManager.Instance.CasePlural;
                }
                // Results are keyed by model object, so a later group with the same model adds its
                // rows to the earlier ones.
                if (results.ContainsKey(mdl)) results[mdl].AddRange(rows);
                else results[mdl] = rows;
            }
            return results;
        }

        /// <summary>
        /// Groups case-model links that share SQL name, attribute name and SQL class, ignoring
        /// case, so one report covers all their model IDs. For example, two case models each with a
        /// Client attribute of the same SQL name and class share a key. Every other link gets a
        /// fresh GUID key and so its own group.
        /// </summary>
        private Dictionary<string, List<Involvement>> ConsolidateInvolvements(InvolvementList list)
        {
            Dictionary<string, List<Involvement>> result = new Dictionary<string, List<Involvement>>(StringComparer.OrdinalIgnoreCase);
            foreach (Involvement inv in list)
            {
                if (inv.Model is IDataDrivenCaseModel && inv.Attribute.SqlClass != null)
                {
                    string key = string.Format("{0}:{1}:{2}", inv.Attribute.SqlName,inv.Attribute.Name, inv.Attribute.SqlClass.ClassName);
                    if (!result.ContainsKey(key))
                        result.Add(key, new List<Involvement>());

                    result[key].Add(inv);
                }
                else
                    result.Add(Guid.NewGuid().ToString(), new List<Involvement>() { inv });
            }
            return result;
        }

        /// <summary>
        /// Selects links not yet followed further (Child is null) whose owning model has an fkid
        /// attribute. An empty result ends the loop in ShowContactInvolvement.
        /// </summary>
        private InvolvementList GetNestedInvolvements(InvolvementList list)
        {
            InvolvementList result = new InvolvementList();
            foreach (Involvement involvement in list)
            {
                if (involvement.Child == null && EntityUtil.GetAttribute("fkid", involvement.Model, false) != null) result.Add(involvement);
            }
            return result;
        }

        /// <summary>
        /// Scans all cached models, skipping those without an SQL name, for one-to-many or
        /// one-to-one attributes whose SQL class names the given model, ignoring case. The context
        /// of each involvement is the attribute name.
        /// </summary>
        private InvolvementList GetDirectInvolvement(string leafmodelname)
        {
            Dictionary<string, IDataDrivenModel> mdls = DDMdlCache.Instance.GetModels(true);
            InvolvementList result = new InvolvementList();
            foreach (string key in mdls.Keys)
            {
                IDataDrivenModel mdl = mdls[key];
                if (string.IsNullOrEmpty(mdl.SqlName)) continue;
                foreach (IDataDrivenAttributeModel att in mdl.AttributeModels)
                {
                    if (!((att.Attributes.GetBoolean(OneToManyConstants.ONE_TO_MANY) || att.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE)) && att.SqlClass != null && att.SqlClass.Attributes != null && att.SqlClass.Attributes.ContainsKey("model"))) continue;
                    if (string.Compare(leafmodelname, Convert.ToString(att.SqlClass.Attributes["model"]), true) != 0) continue;
                    result.Add(new Involvement(att.Name,mdl,att));
                }
            }
            return result;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the search bar is docked at the top, the tree panel fills the rest, and
        /// the title "{0} - Conflict Check" is a template that CustomInitializeComponent fills with
        /// the domain.
        /// </summary>
        private void InitializeComponent()
        {
            this.topPanel = new System.Windows.Forms.Panel();
            this.searchButton = new System.Windows.Forms.Button();
            this.searchLabel = new System.Windows.Forms.Label();
            this.searchText = new System.Windows.Forms.TextBox();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.booleanSearchCheck = new CMSPreferenceCheckBox();
            this.topPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.booleanSearchCheck);
            this.topPanel.Controls.Add(this.searchButton);
            this.topPanel.Controls.Add(this.searchLabel);
            this.topPanel.Controls.Add(this.searchText);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(561, 53);
            this.topPanel.TabIndex = 0;
            // 
            // searchButton
            // 
            this.searchButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.searchButton.Location = new System.Drawing.Point(521, 7);
            this.searchButton.Name = "searchButton";
            this.searchButton.Size = new System.Drawing.Size(35, 23);
            this.searchButton.TabIndex = 2;
            this.searchButton.Text = "Go";
            this.searchButton.UseVisualStyleBackColor = true;
            this.searchButton.Click += new System.EventHandler(this.OnSearchClicked);
            // 
            // searchLabel
            // 
            this.searchLabel.Location = new System.Drawing.Point(12, 9);
            this.searchLabel.Name = "searchLabel";
            this.searchLabel.Size = new System.Drawing.Size(56, 19);
            this.searchLabel.TabIndex = 0;
            this.searchLabel.Text = "Search:";
            this.searchLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // searchText
            // 
            this.searchText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.searchText.Location = new System.Drawing.Point(74, 9);
            this.searchText.Name = "searchText";
            this.searchText.Size = new System.Drawing.Size(441, 20);
            this.searchText.TabIndex = 1;
            // 
            // fillPanel
            // 
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 53);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(561, 203);
            this.fillPanel.TabIndex = 1;
            // 
            // booleanSearchCheck
            // 
            this.booleanSearchCheck.Location = new System.Drawing.Point(15, 30);
            this.booleanSearchCheck.Name = "booleanSearchCheck";
            this.booleanSearchCheck.Size = new System.Drawing.Size(142, 20);
            this.booleanSearchCheck.TabIndex = 3;
            this.booleanSearchCheck.Text = "Use boolean search";
            // 
            // ConflictCheckForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(561, 256);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.topPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "ConflictCheckForm";
            this.Text = "{0} - Conflict Check";
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
