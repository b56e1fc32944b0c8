/*
 * Provides a Windows Forms dialog for building or editing a report definition, with a properties
 * panel, a list of column tiles and two lists of criteria tiles: the rows in one are combined with
 * And, the rows in the other with Or. When the properties panel raises ModelChanged, the nested
 * ReportModelDataSource works out which attributes the selected models share and hands them to the
 * column and criteria tiles. Those attributes are filtered by security and reportability, and case
 * models also get client, timesheet and case attributes. The form's own handler then refreshes the
 * criteria combo boxes. The Report property loads an IReportInfo into the controls and, when read,
 * writes the control values back into that same object. Save validates the input, including cycles
 * between formulas, and closes with OK only when no check fails.
 */
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Domain;
using CMS.Business.Reports;
using CMS.Business.Security;
using CMS.Business.Tag.Language;
using CMS.Business.Util;
using static CMS.Business.Util.CalculationChain;
using CMS.Config;
using CMS.Ui.Forms;
using CMS.Ui.Util;
using DevExpress.XtraEditors;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CMS.Ui.Reports.Forms
{
    public class ReportBuilderForm 
        : CMSForm
    {
        /// <summary>
        /// Computes the attribute set offered to the column and criteria tiles whenever the chosen
        /// models change; the form assigns Columns and Filters before subscribing
        /// OnDataSourceChanged.
        /// </summary>
        public class ReportModelDataSource
        {
            #region Properties
            public TileControl Columns { get; set; } = null;
            public List<TileControl> Filters { get; set; } = new List<TileControl>();
            #endregion // Properties


            #region Methods
            /// <summary>
            /// Acts only when the sender is itself the List&lt;IDataDrivenModel&gt; of selected
            /// models; any other sender is ignored. After the attributes are recomputed, one blank
            /// column tile is added if the column list is empty, so a new report starts with one
            /// column row.
            /// </summary>
            public void OnDataSourceChanged(object sender, EventArgs e)
            {
                if (!(sender is List<IDataDrivenModel> models))
                    return;

                // if only one model specified, check if it's the GenericCase model
                if (models.Count == 1
                    && models[0] is DataDrivenGenericCaseModel)
                {
                    // we should use all models instead
                    models = new List<IDataDrivenModel>();
                    // Every case model in the cache except the generic one is kept, so choosing
                    // only the generic case model offers the attributes common to all specific
                    // case models.
                    foreach (IDataDrivenModel model in DDMdlCache.Instance.GetModels(false).Values)
                        if (model is IDataDrivenCaseModel
                            && !(model is DataDrivenGenericCaseModel))
                            models.Add(model);
                }

                // OnModelChanged always returns true, so only the empty column list decides
                // whether a tile is added.
                if( 
                    OnModelChanged(models) 
                    &&
                    Columns.Items.Count == 0
                    )
                {
                    Columns.Add(new ReportColumnTileItem());
                }
            }



            /// <summary>
            /// Builds the shared attribute dictionary and pushes it out: Columns receives the
            /// dictionary itself, and each filter tile receives a two-item list of the models and
            /// that dictionary. Keys are plain attribute names, or prefix and separator paths for
            /// attributes reached through related models.
            /// </summary>
            private bool OnModelChanged(List<IDataDrivenModel> models)
            {
                Dictionary<string, IDataDrivenAttributeModel> commonAttributeModels = new Dictionary<string, IDataDrivenAttributeModel>();
                List<string> modelNames = new List<string>();
                // Holds the client, timesheet and case attributes, each keyed under its model's
                // prefix; they are merged into every case model's own attributes below.
                Dictionary<string, IDataDrivenAttributeModel> caseAttributeModels = new Dictionary<string, IDataDrivenAttributeModel>();

                // Case is always associated so we need to enable this to select case attributes
                IDataDrivenModel clientModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT);
                // The client model is used without a null check, so it must exist in DDMdlCache;
                // the timesheet and case models below are optional.
                CollectAttributeModels(ref caseAttributeModels, clientModel.AttributeModels, clientModel.ModelName);
                // Similarly with timesheet module
                IDataDrivenModel timesheetModel = DDMdlCache.Instance.GetModel("timesheet");
                if (timesheetModel != null)
                    CollectAttributeModels(ref caseAttributeModels, timesheetModel.AttributeModels, timesheetModel.ModelName);

                // Similarly with ANY empowerment (in case those are also associated)
                IDataDrivenModel caseModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CASE);
                // Case attributes are prefixed with DomainManager.Instance.CaseSingular rather
                // than with the model name.
                if (caseModel != null)
                    CollectAttributeModels(ref caseAttributeModels, caseModel.AttributeModels, DomainManager.Instance.CaseSingular);

                // The approach to determining the common attributes taken here is:
                // Look at the first model's attributes and select those 
                // that are Reportable. The number of selected attributes is N.
                // Look at the second model's attribute and select those 
                // that are Reportable. Search this list for any attributes that also exist in the 
                // first model's list of Reportable attributes. If an attribute exists in both, then
                // add to a tmp list.
                // Repeat for all models.
                // 1<2<3<...<M
                // M<=N
                foreach (IDataDrivenModel model in models)
                {
                    modelNames.Add(model.ModelName);

                    // skip generic case model
                    if (model is IGenericCaseDataDrivenModel)
                        continue;

                    // Each model's own attributes get an empty prefix, so attributes with the same
                    // name in different models share a key and can intersect.
                    Dictionary<string, IDataDrivenAttributeModel> currAttributeModels = new Dictionary<string, IDataDrivenAttributeModel>();
                    CollectAttributeModels(ref currAttributeModels, model.AttributeModels, string.Empty);

                    // only add case attributes to models that aren't case models.
                    if (model is IDataDrivenCaseModel)
                    {
                        // Case models get the shared client, timesheet and case attributes merged
                        // in; if a key is already present, the shared entry replaces it.
                        foreach (string key in caseAttributeModels.Keys)
                        {
                            currAttributeModels[key] = caseAttributeModels[key];
                        }
                    }

                    // The first non-generic model seeds the common set with its attributes that
                    // have a UI control class name, and each later model narrows it. Example: A
                    // {x,y,z} then B {y,z,w} gives {y,z}, and C {w} then gives an empty set.
                    if (commonAttributeModels.Count == 0)
                    {
                        commonAttributeModels = new Dictionary<string, IDataDrivenAttributeModel>();
                        foreach (string key in currAttributeModels.Keys)
                        {
                            IDataDrivenAttributeModel currAttributeModel = currAttributeModels[key];

                            if (currAttributeModel.UiControl == null
                                // must only be comparing names as we do a join on the names to obtain the value
                                || string.IsNullOrEmpty(currAttributeModel.UiControl.ClassName))
                                continue;

                            commonAttributeModels[key] = currAttributeModel;
                        }
                    }
                    else
                    {
                        commonAttributeModels = CommonAttributeModels(commonAttributeModels, currAttributeModels);
                    }
                    // Once the set is empty no later model can add keys back, so the loop stops
                    // early; skipped and unvisited models are still passed to the filters.
                    if (commonAttributeModels.Count == 0)
                        break;
                }
                    
                Columns.DataSource(commonAttributeModels, EventArgs.Empty);

                foreach (TileControl tc in Filters)
                    tc.DataSource(new List<object> { models, commonAttributeModels }, EventArgs.Empty);

                return true;
            }



            /// <summary>
            /// Intersects two attribute dictionaries by key. A null side returns the other
            /// dictionary unchanged, and two nulls return an empty one.
            /// </summary>
            private Dictionary<string, IDataDrivenAttributeModel> CommonAttributeModels(Dictionary<string, IDataDrivenAttributeModel> aList, Dictionary<string, IDataDrivenAttributeModel> bList)
            {
                if (aList == null && bList == null)
                    return new Dictionary<string, IDataDrivenAttributeModel>();
                else if (aList == null)
                    return bList;
                else if (bList == null)
                    return aList;

                // Iterating the smaller dictionary keeps the lookups to the smaller count. After
                // the swap, kept values come from the smaller input. Example: with 3 common
                // entries and 5 current ones, the common set's objects are kept.
                if (aList.Count > bList.Count)
                {
                    var tmpList = aList;
                    aList = bList;
                    bList = tmpList;
                }

                Dictionary<string, IDataDrivenAttributeModel> retList = new Dictionary<string, IDataDrivenAttributeModel>();

                foreach (string aName in aList.Keys)
                {
                    IDataDrivenAttributeModel aAttributeModel = aList[aName];

                    // Entries on either side without a UI control class name are dropped even when
                    // their keys match.
                    if (aAttributeModel.UiControl == null
                        // must only be comparing names as we do a join on the names to obtain the value
                        || string.IsNullOrEmpty(aAttributeModel.UiControl.ClassName)
                        )
                        continue;

                    if (!bList.ContainsKey(aName))
                        continue;

                    IDataDrivenAttributeModel bAttributeModel = bList[aName];

                    if (bAttributeModel.UiControl == null
                        // must only be comparing names as we do a join on the names to obtain the value
                        || string.IsNullOrEmpty(bAttributeModel.UiControl.ClassName)
                        )
                        continue;

                    // A match also needs both attribute Names to be equal, ignoring case.
                    if( string.Compare(aAttributeModel.Name,bAttributeModel.Name,true) == 0 )
                        retList[aName] = aAttributeModel;
                }

                return retList;
            }


            /// <summary>
            /// Adds one model's attributes to attributeModels and recurses into related models
            /// named by the UI control's MODEL attribute. The same dictionary collects entries from
            /// every recursion level, and a later entry with the same key replaces an earlier one.
            /// </summary>
            private void CollectAttributeModels(ref Dictionary<string, IDataDrivenAttributeModel> attributeModels, ICollection models, string prefix)
            {
                foreach (IDataDrivenAttributeModel attributeModel in models)
                {
                    // An attribute lacking either a UI control class or an SQL class is skipped
                    // unless its role is Name or Reference (ignoring case), so name and reference
                    // attributes stay even without both classes.
                    if ((attributeModel.UiControl == null
                        || string.IsNullOrEmpty(attributeModel.UiControl.ClassName)
                        || attributeModel.SqlClass == null
                        || string.IsNullOrEmpty(attributeModel.SqlClass.ClassName))
                        &&
                        (string.Compare(attributeModel.Attributes.GetString("role"), "Name", true) != 0
                         && string.Compare(attributeModel.Attributes.GetString("role"), "Reference", true) != 0
                         )
                        )
                        continue;


                    // Attributes the logged-on user may not see are dropped. The check after this
                    // stops recursion when the attribute's name is already the last segment of the
                    // prefix or an inner one; for example, Client under the path Case, separator,
                    // Client is skipped. The end test ignores case, while the inner test uses the
                    // default case-sensitive IndexOf.
                    if (!SecurityListManager.Instance.Evaluate(attributeModel, Authentication.Instance.LoggedOnUser))
                        continue;

                    // already includes name
                    if (prefix.EndsWith(string.Format("{0}{1}"
                        , ReportsUtil.AttributeSeparator
                        , attributeModel.Name)
                        ,StringComparison.CurrentCultureIgnoreCase)
                        ||
                        prefix.IndexOf(string.Format("{0}{1}{0}"
                        , ReportsUtil.AttributeSeparator
                        , attributeModel.Name)) != -1)
                        continue;

                    // Example: prefix Case and attribute Owner give Case, then AttributeSeparator,
                    // then Owner; with an empty prefix the key is just Owner.
                    string name = !string.IsNullOrEmpty(prefix) ? string.Format("{0}{1}{2}", prefix, ReportsUtil.AttributeSeparator, attributeModel.Name) : attributeModel.Name;

                    // A relation is recognised by the ONE_TO_MANY or ONE_TO_ONE flag or by a MODEL
                    // key on the UI control. Only the MODEL key leads to recursion, so a flagged
                    // attribute without it, or one whose model is not cached, falls through to the
                    // ordinary reportable check.
                    if (attributeModel.Attributes.GetBoolean(OneToManyConstants.ONE_TO_MANY)
                        ||
                        attributeModel.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE)
                        || 
                        (attributeModel.UiControl != null 
                        && attributeModel.UiControl.Attributes != null 
                        && attributeModel.UiControl.Attributes.ContainsKey(OneToManyConstants.MODEL))
                        )
                    {
                        if (attributeModel.UiControl != null && attributeModel.UiControl.Attributes.Contains(OneToManyConstants.MODEL))
                        {
                            IDataDrivenModel dependentModel = DDMdlCache.Instance.GetModel((string)attributeModel.UiControl.Attributes[OneToManyConstants.MODEL]);
                            if (dependentModel != null)
                            {
                                string currentPrefix = string.IsNullOrEmpty(prefix) ? attributeModel.Name : string.Format("{0}{1}{2}", prefix, ReportsUtil.AttributeSeparator, attributeModel.Name);
                                // The related model's attributes are added under this attribute's
                                // path. The relation attribute itself is also stored, without the
                                // REPORTABLE test below.
                                CollectAttributeModels(ref attributeModels, dependentModel.AttributeModels, currentPrefix);
                                attributeModels[name] = attributeModel;
                                continue;
                            }
                        }
                    }

                    // Only an explicit REPORTABLE value of False, in any case, excludes an
                    // attribute; a missing key or any other value includes it.
                    if (attributeModel.Attributes.ContainsKey(ReportConstants.REPORTABLE))
                    {
                        if (string.Compare(attributeModel.Attributes[ReportConstants.REPORTABLE], bool.FalseString, true) == 0)
                            continue;
                    }

                    // if we reach here, no additional models to add so add current attribute
                    attributeModels[name] = attributeModel;
                }
            }
            #endregion // Methods
        }



        #region Properties
        /// <summary>
        /// Reading copies the current control values into the stored reportInfo and returns that
        /// same object, so the setter must have run first. Mandatory criteria with a blank
        /// attribute are dropped and the rest get And; every optional criterion gets Or; a column
        /// is kept when it has an attribute or a formula.
        /// </summary>
        public IReportInfo Report
        {
            get
            {
                reportInfo.ModelIds = propertiesControl.ModelIds;
                reportInfo.Name = propertiesControl.ReportName;
                reportInfo.Category = propertiesControl.Category;
                reportInfo.Description = propertiesControl.Description;
                reportInfo.UserRoles = propertiesControl.UserRoles;

                reportInfo.Criteria = new List<IReportCriteria>();
                reportInfo.Landscape = propertiesControl.Landscape;
                List<IReportCriteria> all = new List<IReportCriteria>();
                foreach (IReportCriteria criteria in mandatoryCriteriaControl.ItemValues<IReportCriteria>())
                {
                    if (string.IsNullOrWhiteSpace(criteria.Attribute))
                        continue;

                    criteria.Operator = AttributeOperator.And;
                    all.Add(criteria);
                }

                reportInfo.Criteria.AddRange(all);
                all = new List<IReportCriteria>();
                foreach (IReportCriteria criteria in optionalCriteriaControl.ItemValues<IReportCriteria>())
                {
                    criteria.Operator = AttributeOperator.Or;
                    all.Add(criteria);
                }
                reportInfo.Criteria.AddRange(all);


                reportInfo.Columns = new List<IReportColumn>();
                foreach (IReportColumn column in columnControl.ItemValues<IReportColumn>())
                {
                    if (string.IsNullOrWhiteSpace(column.Attribute) && string.IsNullOrWhiteSpace(column.Formula))
                        continue;

                    reportInfo.Columns.Add(column);
                }

                return reportInfo;
            }
            // For a report that already has an ID, existing column tiles are removed first; with
            // INVALID_ID, tiles already present stay and the stored columns are appended after
            // them. Criteria with And go to the mandatory list, all others to the optional list.
            set
            {
                reportInfo = value;
                propertiesControl.ModelIds = reportInfo.ModelIds;

                if (reportInfo.ID != InfoBase.INVALID_ID)
                {
                    columnControl.Clear();
                }

                propertiesControl.ReportName = reportInfo.Name;
                propertiesControl.Category = reportInfo.Category;
                propertiesControl.Description = reportInfo.Description;
                propertiesControl.UserRoles = reportInfo.UserRoles;

                propertiesControl.Landscape = reportInfo.Landscape;

                foreach (IReportCriteria itemValue in reportInfo.Criteria)
                {
                    if (itemValue.Operator == AttributeOperator.And)
                    {
                        mandatoryCriteriaControl.Add(new ReportCriteriaTileItem(), itemValue);
                    }
                    else
                    {
                        optionalCriteriaControl.Add(new ReportCriteriaTileItem(), itemValue);
                    }
                }

                foreach (IReportColumn itemValue in reportInfo.Columns)
                {
                    columnControl.Add(new ReportColumnTileItem(), itemValue);
                }
            }
        }
        #endregion // Properties



        #region Constructors
        /// <summary>
        /// InitializeComponent must run first because CustomInitializeComponent adds its panels
        /// into fillPanel, which is created there.
        /// </summary>
        public ReportBuilderForm()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }
        #endregion // Constructors

        #region Members
        /// <summary>
        /// Shares the column and both criteria tile controls with the form: it sets their data
        /// sources, while the form reads and loads their items.
        /// </summary>
        private ReportModelDataSource dataSourceMgr = null;
        private IReportInfo reportInfo = null;
        private ReportPropertiesControl propertiesControl = null;
        private TileControl columnControl = null;
        private TileControl mandatoryCriteriaControl = null;
        private TileControl optionalCriteriaControl = null;
        #endregion // Members



        #region Overrides
        /// <summary>
        /// The data source handler is subscribed before the form's own OnModelChanged, so the tiles
        /// get their new data sources before the criteria combo boxes refresh. WinForms docks
        /// controls from the last added to the first. Adding the Fill columns group first, and each
        /// edge group after its spacer, therefore gives from top to bottom: Properties, spacer,
        /// Columns, spacer, ALL criteria, spacer, ANY criteria.
        /// </summary>
        private void CustomInitializeComponent()
        {
            Padding = new Padding(3);
            FormBorderStyle = FormBorderStyle.Sizable;

            #region Properties
            GroupControl pgc = new GroupControl();
            pgc.Padding = new Padding(3);
            pgc.Text = "Properties";
            pgc.Dock = DockStyle.Top;
            pgc.Size = new System.Drawing.Size(600, 170);

            propertiesControl = new ReportPropertiesControl();
            propertiesControl.Dock = DockStyle.Fill;
            pgc.Controls.Add(propertiesControl);
            #endregion // Properties

            #region Columns
            GroupControl gc = new GroupControl();
            gc.Padding = new Padding(3);
            gc.Text = "Columns";
            gc.Dock = DockStyle.Fill;
            gc.Size = new System.Drawing.Size(600, 200);

            columnControl = new TileControl();
            columnControl.TileType = typeof(ReportColumnTileItem);
            columnControl.Dock = DockStyle.Fill;
            gc.Controls.Add(columnControl);
            #endregion // Columns

            GroupControl fc = new GroupControl();
            fc.Padding = new Padding(3);
            fc.Text = "Meet ALL of the following";
            fc.Dock = DockStyle.Bottom;
            fc.Size = new System.Drawing.Size(600, 200);

            mandatoryCriteriaControl = new TileControl();
            mandatoryCriteriaControl.TileType = typeof(ReportCriteriaTileItem);
            mandatoryCriteriaControl.Dock = DockStyle.Fill;
            fc.Controls.Add(mandatoryCriteriaControl);

            GroupControl oc = new GroupControl();
            oc.Padding = new Padding(3);
            oc.Text = "Meet ANY of the following";
            oc.Dock = DockStyle.Bottom;
            oc.Size = new System.Drawing.Size(600, 100);

            optionalCriteriaControl = new TileControl();
            optionalCriteriaControl.TileType = typeof(ReportCriteriaTileItem);
            optionalCriteriaControl.Dock = DockStyle.Fill;
            oc.Controls.Add(optionalCriteriaControl);

            dataSourceMgr = new ReportModelDataSource();
            dataSourceMgr.Columns = columnControl;
            dataSourceMgr.Filters.Add(mandatoryCriteriaControl);
            dataSourceMgr.Filters.Add(optionalCriteriaControl);

            propertiesControl.ModelChanged += dataSourceMgr.OnDataSourceChanged;
            propertiesControl.ModelChanged += OnModelChanged;

            fillPanel.Controls.Add(gc);
            

            Panel p = new Panel();
            p.Dock = DockStyle.Top;
            p.Size = new System.Drawing.Size(Width, 3);
            fillPanel.Controls.Add(p);
            fillPanel.Controls.Add(pgc);

            p = new Panel();
            p.Dock = DockStyle.Bottom;
            p.Size = new System.Drawing.Size(Width, 3);
            fillPanel.Controls.Add(p);
            fillPanel.Controls.Add(fc);

            p = new Panel();
            p.Dock = DockStyle.Bottom;
            p.Size = new System.Drawing.Size(Width, 3);
            fillPanel.Controls.Add(p);
            fillPanel.Controls.Add(oc);
        }

        protected override void OnLoad(EventArgs e)
        {
            // The caption carries the current domain name, the same value used as the title of the
            // validation message box.
            this.Text = string.Format("{0} - Report Builder", DomainManager.Instance.Domain);
        }
        #endregion // Overrides


        #region Event Handlers
        /// <summary>
        /// Collects every validation error before reporting, so all problems are shown at once;
        /// only with no errors does the dialog close with OK.
        /// </summary>
        private void OnSaveClicked(object sender, EventArgs e)
        {
            List<string> errors = new List<string>();

            CheckFormulas(ref errors);

            if (propertiesControl.UserRoles.Count == 0)
            {
                errors.Add("Please select at least one Security User Role for this Report.");
            }

            if (string.IsNullOrWhiteSpace(propertiesControl.ReportName))
            {
                errors.Add("Please enter the Name of this Report.");
            }

            if (string.IsNullOrWhiteSpace(propertiesControl.Category))
            {
                errors.Add("Please enter a Category for this Report.");
            }

            if (propertiesControl.ModelIds.Count == 0)
            {
                errors.Add("Please select at least one Model for this Report.");
            }

            // Titles are compared ignoring case, so Total and total count as duplicates. More than
            // one order-by column is rejected, and having none is allowed.
            int cOrderByCount = 0;
            List<string> cList = new List<string>();
            bool bUnique = true;
            foreach (IReportColumn column in columnControl.ItemValues<IReportColumn>())
            {
                if(cList.Contains(column.Title, StringComparer.CurrentCultureIgnoreCase))
                {
                    bUnique = false;
                }
                cList.Add(column.Title);
                if (column.IsOrderByColumn)
                    cOrderByCount++;
            }
            if (!bUnique)
            {
                errors.Add("Column Titles must be unique.");
            }
            if (cOrderByCount> 1)
            {
                errors.Add("Please select a single Column to sort the Report.");
            }
            if (errors.Count == 0)
            { 
                DialogResult = DialogResult.OK;
                Close();
                return;
            }

            StringBuilder message = new StringBuilder();

            // Example: one error reads issue and three read issue(s); the errors then follow, one
            // per line, after a blank line.
            message.AppendFormat("Please fix the following '{0}' issue{1} before attempting to save this report.", errors.Count, errors.Count == 1 ? string.Empty : "(s)");
            message.AppendLine();
            message.AppendLine();
            foreach(string e2 in errors)
            {
                message.AppendLine(e2);
            }


            MessageBox.Show(message.ToString(), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }



        /// <summary>
        /// Runs after the data source handler on the same ModelChanged event. Tile items that are
        /// not ReportCriteriaTileItem are skipped.
        /// </summary>
        private void OnModelChanged(object sender, EventArgs e)
        {
            foreach (TileItem tileItem in mandatoryCriteriaControl.Items)
            {
                ReportCriteriaTileItem rcti = tileItem as ReportCriteriaTileItem;
                if (rcti == null)
                    continue;

                rcti.RefreshComboBox();
            }

            foreach (TileItem tileItem in optionalCriteriaControl.Items)
            {
                ReportCriteriaTileItem rcti = tileItem as ReportCriteriaTileItem;
                if (rcti == null)
                    continue;

                rcti.RefreshComboBox();
            }
        }
        #endregion // Event Handlers

        /// <summary>
        /// Checks only formula columns, meaning those with a formula and no attribute. Each becomes
        /// a Formula named by its title, whose dependencies are the quoted tags found in its
        /// formula text.
        /// </summary>
        private void CheckFormulas(ref List<string> errors)
        {
            #region Check Calculation Chain
            List<IReportColumn> columns = columnControl.ItemValues<IReportColumn>();
            List<IReportColumn> formulaColumns = new List<IReportColumn>();

            foreach (IReportColumn column in columns)
            {
                if (string.IsNullOrEmpty(column.Attribute)
                    && !string.IsNullOrEmpty(column.Formula))
                {
                    formulaColumns.Add(column);
                }
            }

            if (formulaColumns.Count == 0)
                return;

            StringBuilder reChars = new StringBuilder();
            for (int i = 0; i < SpecialTagConstants.QUOTATIONS.Length; ++i) reChars.Append(SpecialTagConstants.QUOTATIONS[i]);
            // The pattern is any QUOTATIONS character, one or more letters, digits, spaces,
            // underscores, dots or colons, then any QUOTATIONS character; the opening and closing
            // marks need not be the same. Matching ignores case and is bounded by the configured
            // timeout.
            string strRegEx = string.Format("[{0}][a-z0-9 _\\.:]+[{0}]", reChars.ToString());
            Regex tagRegEx = new Regex(strRegEx, RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);

            List<Formula> dependencies = new List<Formula>();

            foreach (IReportColumn column in formulaColumns)
            {
                Formula dependency = new Formula(column.Title);

                MatchCollection matches = tagRegEx.Matches(column.Formula);
                // Cutting off the first and last characters removes the quotation marks and leaves
                // the referenced name.
                foreach (Match match in matches)
                    dependency.Dependencies.Add(match.Value.Substring(1, match.Value.Length - 2));

                dependencies.Add(dependency);
            }

            // Order is run here only to find cycles: a CircularDependencyException adds its
            // message to errors, and any other exception propagates out of the Save handler.
            try
            {
                CalculationChain cc = new CalculationChain();
                List<string> cols = cc.Order(dependencies);
            }
            catch (CalculationChain.CircularDependencyException ex)
            {
                errors.Add(ex.Message);
            }
            #endregion // Check Calculation Chain
        }
        #region Disposal
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components and is disposed only on an explicit
            // Dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// bottomPanel holds Save and Cancel; fillPanel receives every group panel and spacer built
        /// in CustomInitializeComponent.
        /// </summary>
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Panel fillPanel;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.saveButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.saveButton);
            this.bottomPanel.Controls.Add(this.cancelButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 372);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(677, 40);
            this.bottomPanel.TabIndex = 0;
            // 
            // saveButton
            // 
            this.saveButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.saveButton.Location = new System.Drawing.Point(509, 4);
            this.saveButton.Name = "acceptButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.TabIndex = 1;
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.OnSaveClicked);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cancelButton.Location = new System.Drawing.Point(590, 4);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            // 
            // fillPanel
            // 
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(677, 372);
            this.fillPanel.TabIndex = 1;
            // 
            // ReportBuilderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 700);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.bottomPanel);
            this.Name = "ReportBuilderForm";
            this.Text = "ReportBuilderForm";
            this.bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
