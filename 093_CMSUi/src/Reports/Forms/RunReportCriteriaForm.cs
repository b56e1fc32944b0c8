/*
 * Builds a dialog where the user fills in criteria values before a report runs, then turns those
 * values into query parameters and a readable summary. Setting Report, for one report, or
 * MultiReport, for several, asks AddCriteria for one renderer control per criterion and records
 * which criterion each renderer serves, either in criteriaCache or in the Tag of each report's
 * GroupBox. After the dialog closes, the caller reads Parameters, or calls GetParameters with a
 * report for multi-report runs. Reading Parameters also rebuilds the summary, so ParametersText
 * must be read after it. In single-report mode, equal-to criteria get an add button that appends
 * extra value rows, and these are OR-ed into the parameters.
 */
namespace CMS.Ui.Reports.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using System.Drawing;
	using CMS.Business.DataDriven;
	using CMS.Business.DataDriven.Case;
	using CMS.Business.Reports;
    using CMS.Business.Util;
    using CMS.Cache;
    using CMS.Ui.Util;
    using CMS.Ui.DataDriven;
    using CMS.Ui.DataDriven.Render;
    using CMS.Ui.Forms;
    using CMS.Business.Domain;
    using System.Collections;
    using CMS.Ui.Forms.Resources;
    using System.ComponentModel;
    using CMS.Config;

    public class RunReportCriteriaForm : CMSForm
    {
        /// <summary>
        /// Set by either the Report or the MultiReport setter; in multi-report mode it holds the
        /// IMultiReportInfo itself.
        /// </summary>
        IReportInfo reportInfo = null;
        /// <summary>
        /// Model instances against which single-report criteria resolve their attributes.
        /// OnMultiAddClicked reuses them to build extra rows. The list stays null when only
        /// MultiReport is set, which makes Parameters return an empty list.
        /// </summary>
        List<IDataDrivenInfo> ddInfoTemplates = null;
        /// <summary>
        /// Per renderer, whether it holds a value. Entries start true only when the criterion has a
        /// default value. OnRendererValueChanged enables Run once every entry is true.
        /// </summary>
        Dictionary<IRenderer, bool> valueDirtyCache = new Dictionary<IRenderer, bool>();
        /// <summary>
        /// Maps each single-report renderer to its criterion and is filled by the list overload of
        /// AddCriteria. It also holds renderers that are not shown (private criteria and
        /// EmptyRenderer), so their values still become parameters.
        /// </summary>
        Dictionary<IRenderer, IReportCriteria> criteriaCache = new Dictionary<IRenderer, IReportCriteria>();
        /// <summary>
        /// For each equal-to criterion, the outer row panel. Extra value rows are added inside this
        /// panel, and GetParameters scans its children to collect them.
        /// </summary>
        Dictionary<IRenderer, Panel> criteriaPanel = new Dictionary<IRenderer, Panel>();
        /// <summary>
        /// Maps each add-button label to its option panel, so that the add buttons of all other
        /// criteria can be hidden while one criterion has extra rows.
        /// </summary>
        Dictionary<Label, Panel> multiPanel = new Dictionary<Label, Panel>();
        /// <summary>
        /// Summary text. AddParameterText appends to it, and each read of Parameters clears it.
        /// </summary>
        StringBuilder parameterText = new StringBuilder();
        /// <summary>
        /// Operator of the previous summary entry. It is written in front of the next entry, so the
        /// last entry's operator never appears in the text.
        /// </summary>
        string lastOperator = String.Empty;
        /// <summary>
        /// Widest renderer label in single-report mode. Every row label, including extra rows added
        /// later, uses this width so the value controls line up.
        /// </summary>
        int maxLabelWidth = 0;
        /// <summary>
        /// Form height reached by the Report setter. OnMultiRemoveClicked never shrinks the form to
        /// this height or below.
        /// </summary>
        int minHeight = 0;
        private Panel southPanel;
        private Button acceptButton;
        private Button cancelButton;
        private Panel fillPanel;
		/// <summary>
		/// Height limit read from configuration, 500 by default. Beyond it, rows stop adding to the
		/// form height and the fill panel scrolls instead.
		/// </summary>
		private static int MAX_HEIGHT = CMSConfigurationSettings.GetConfigInt("cms.report.criteria.max.height", 500);

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Get custom parameters
        /// </summary>
        public List<DDQueryParameter> Parameters
        {
            get
            {
                // The summary is reset on every read, so a second read does not append the same
                // text twice, and ParametersText reflects only the latest read.
                this.parameterText = new StringBuilder();
                List<DDQueryParameter> parameters = new List<DDQueryParameter>();
                // Only a Report setter run fills ddInfoTemplates, so in multi-report mode this
                // property returns an empty list and leaves the summary empty.
                if (this.ddInfoTemplates == null || this.ddInfoTemplates.Count == 0)
                {
                    return parameters;
                }

                return this.GetParameters(this.reportInfo, this.criteriaCache, this.ddInfoTemplates);
            }
        }

        /// <summary>
        /// Get the parameter text
        /// </summary>
        public string ParametersText
        {
            get
            {
                // Only meaningful after Parameters or the private GetParameters has run, because
                // those calls are what fill the builder.
                return this.parameterText.ToString().Trim();
            }
        }

        public IReportInfo Report
        {
            set
            {
                // Multi-report values are ignored here and leave the form unchanged. The
                // MultiReport setter builds their layout.
                if (value is IMultiReportInfo)
                {
                    return;
                }

                this.reportInfo = value;
                this.ddInfoTemplates = new List<IDataDrivenInfo>();
                foreach (string modelId in this.reportInfo.ModelIds)
                {
                    IDataDrivenModel model;
                    // Check if the model id is abstract model, if so then get all the base models and add all criteria for all subtypes to such base models to be used in wq report runs
                    model = DDMdlCache.Instance.GetModel(modelId);
                    // For the generic case model, the templates get one instance of every
                    // DataDrivenCaseModel in the cache instead of the generic model. A criterion
                    // then resolves against the first case model that has its attribute.
                    if (model is IGenericCaseDataDrivenModel) 
                    { 
                        foreach(var baseModel in DDMdlCache.Instance.GetModels(false).Values)
                        {
                            if (baseModel is DataDrivenCaseModel)
                            {
                                model = baseModel;
                                this.ddInfoTemplates.Add(model.MakeInstance(false));                            
                            }                            
                        }
                    }
                    else 
                    { 
                        // Model ids the cache cannot resolve add no template.
                        if (model != null)
                        {
                            this.ddInfoTemplates.Add(model.MakeInstance(false));
                        }
                    }
                }

                // Fills criteriaCache through the ref parameter. The returned list leaves out
                // EmptyRenderer controls and criteria whose renderer could not be built.
                List<Control> controls = this.AddCriteria(this.reportInfo.Criteria, this.ddInfoTemplates, ref this.criteriaCache);
                // Starts from the button panel plus a 40 pixel margin. With the designer height of
                // 46, that is 86.
                int requiredHeight = this.southPanel.Height + 40;
                this.maxLabelWidth = 0;
                // Every control returned by AddCriteria is a renderer, so the cast in this loop
                // holds.
                foreach (IRenderer renderer in controls)
                {
                    if (renderer.LabelWidth > this.maxLabelWidth)
                    {
                        this.maxLabelWidth = renderer.LabelWidth;
                    }
                }
                
                this.fillPanel.AutoScroll = true;
                // Rows are added from last to first because WinForms places a later-added
                // Top-docked control above the earlier ones. Adding in reverse puts the first
                // criterion at the top.
                for (int i = controls.Count - 1; i >= 0; --i)
                {
                    // Private criteria get no row, but they stay in criteriaCache, so their values
                    // are still sent as parameters.
                    if ((controls[i] as IRenderer).DisplayOnly)
                    {
                        continue;
                    }
                    // Only the renderer's value control is placed on the form. The label is built
                    // separately below, so every row can share maxLabelWidth.
                    Control control = (controls[i] as ADefaultRenderer).ValueControl;
                    Panel compositorPanel = new Panel();
                    Panel labelPanel = new Panel();
                    labelPanel.Controls.Add(compositorPanel);
                    this.fillPanel.Controls.Add(labelPanel);
                    // Row height is the control height plus 2, which matches the 1 pixel top and
                    // bottom padding set below.
                    labelPanel.Size = compositorPanel.Size = new Size(compositorPanel.Width, control.Height + 2);
                    control.Dock = DockStyle.Fill;
                    compositorPanel.Controls.Add(control);
                    labelPanel.Dock = compositorPanel.Dock = DockStyle.Top;
                    labelPanel.Padding = compositorPanel.Padding = new Padding(2, 1, 2, 1);
                    // The reverse loop uses the criterion's own index as the TabIndex, so tab
                    // order still follows criteria order.
                    labelPanel.TabIndex = compositorPanel.TabIndex = control.TabIndex = i;


                    // create the label from the attribute name
                    Label attributeLabel = new Label();
                    attributeLabel.AutoSize = false;
                    attributeLabel.Text = (controls[i] as ADefaultRenderer).LabelOverride;
                    attributeLabel.Size = new Size(this.maxLabelWidth, attributeLabel.Height);
                    attributeLabel.Dock = DockStyle.Left;
                    attributeLabel.TextAlign = ContentAlignment.MiddleLeft;
                    compositorPanel.Controls.Add(attributeLabel);
                    // Height only grows while it is under MAX_HEIGHT. For example, with a start of
                    // 86 and rows 23 high, the 18th row brings the total to exactly 500. Later
                    // rows do not enlarge the form; the auto-scroll fill panel takes them.
                    if (requiredHeight < RunReportCriteriaForm.MAX_HEIGHT)
                    {
                        requiredHeight += compositorPanel.Height;
                    }

                    // Only equal-to criteria can take several values. GetParameters joins the
                    // extra values with OR.
                    if (this.criteriaCache[controls[i] as IRenderer].Comparison == AttributeComparison.EqualTo)
                    {
                        // The outer row panel is the container that extra rows are added to, and
                        // the one that GetParameters later scans.
                        this.criteriaPanel[controls[i] as IRenderer] = labelPanel;
                        Panel optionPanel = new Panel();
                        // The Tag lets OnMultiAddClicked find the renderer whose criterion it must
                        // copy.
                        optionPanel.Tag = controls[i];
                        Label optionLabel = new Label();
                        optionLabel.Image = Resources.add;
                        optionLabel.Location = new System.Drawing.Point(3, 0);
                        optionLabel.Name = "optionLabel";
                        optionLabel.Size = new System.Drawing.Size(15, 20);
                        optionLabel.TabIndex = 0;
                        // Clicking the plus image adds another value row for this criterion.
                        optionLabel.Click += this.OnMultiAddClicked;
                        optionPanel.Dock = DockStyle.Right;
                        optionPanel.Size = new Size(21, 20);
                        optionPanel.Controls.Add(optionLabel);
                        compositorPanel.Controls.Add(optionPanel);
                        this.multiPanel[optionLabel] = optionPanel;
                    }

                    // Because the loop runs in reverse, the last Focus call goes to the first
                    // row's value control.
                    control.Focus();
                }

                // This spacer is added last, so it docks above every row and leaves an 8 pixel gap
                // at the top.
                Panel padding = new Panel();
                padding.Size = new System.Drawing.Size(100, 8);
                padding.Dock = DockStyle.Top;
                padding.TabStop = false;
                this.fillPanel.Controls.Add(padding);
                if (requiredHeight < RunReportCriteriaForm.MAX_HEIGHT)
                {
                    requiredHeight += padding.Height;
                }
                // Recorded so that removing extra rows can never shrink the form below its initial
                // layout.
                this.minHeight = requiredHeight;
                this.Size = new Size(this.Width, requiredHeight);
            }
        }

        public IMultiReportInfo MultiReport
        {
            // Builds one GroupBox per sub-report and one per merge report that has unshared
            // criteria, plus one shared GroupBox for criteria that several merge reports have in
            // common. Each box's Tag tells GetParameters(IReportInfo) where its values come from.
            set
            {
                this.reportInfo = value;
                int requiredHeight = this.southPanel.Height + 35;
                // This local shadows the field. It keeps growing across groups, so each group's
                // labels take the widest width seen so far, and groups built earlier are not
                // widened afterwards.
                int maxLabelWidth = 0;
                foreach (IReportInfo multiReport in (this.reportInfo as IMultiReportInfo).Reports)
                {
                    // Each sub-report gets its own models and its own criteria cache, which are
                    // stored in the group's ReportData Tag.
                    List<IDataDrivenInfo> ddInfos = new List<IDataDrivenInfo>();
                    foreach (string modelId in multiReport.ModelIds)
                    {
                        // Unlike the Report setter, here the cache makes each model instance
                        // directly by id.
                        ddInfos.Add(DDMdlCache.Instance.MakeInstance(modelId, false));
                    }

                    Dictionary<IRenderer, IReportCriteria> criteriaCache = new Dictionary<IRenderer, IReportCriteria>();
                    List<Control> controls = this.AddCriteria(multiReport.Criteria, ddInfos, ref criteriaCache);
                    foreach (IRenderer renderer in controls)
                    {
                        if (renderer.LabelWidth > maxLabelWidth)
                        {
                            maxLabelWidth = renderer.LabelWidth;
                        }
                    }
                    
                    // Each GroupBox starts 25 pixels tall for its caption and grows by the height
                    // of every control added to it.
                    GroupBox fillPanel = new GroupBox();
                    fillPanel.Size = new Size(this.Width, 25);
                    fillPanel.Dock = DockStyle.Top;
                    fillPanel.Text = multiReport.Name;
                    fillPanel.Tag = new ReportData(multiReport, criteriaCache, ddInfos);
                    for (int i = controls.Count - 1; i >= 0; --i)
                    {
                        Control control = controls[i];
                        // Private criteria are not placed in the group, but they remain in this
                        // report's criteria cache and so still yield parameters.
                        if ((control as IRenderer).DisplayOnly)
                        {
                            continue;
                        }
                        (control as IRenderer).LabelWidth = maxLabelWidth;
                        (control as IRenderer).Alignment = ContentAlignment.MiddleLeft;
                        control.Dock = DockStyle.Top;
                        control.TabIndex = i;
                        fillPanel.Size = new Size(this.Width, fillPanel.Height + control.Height);
                        fillPanel.Controls.Add(control);
                        control.Focus();
                    }

                    requiredHeight += fillPanel.Height;
                    this.fillPanel.Controls.Add(fillPanel);
                }

                // Groups every criterion of every merge report by moniker. A moniker used by one
                // report only is shown in that report's own group. A moniker used by several
                // reports gets one shared control whose value is applied to each of them.
                Dictionary<String, List<MergeData>> mergeData = new Dictionary<String, List<MergeData>>();
                foreach (IReportInfo multiReport in (this.reportInfo as IMultiReportInfo).MergeReports)
                {
                    List<IDataDrivenInfo> ddInfos = new List<IDataDrivenInfo>();
                    foreach (string modelId in multiReport.ModelIds) 
                    {
                        ddInfos.Add(DDMdlCache.Instance.MakeInstance(modelId, false));
                    }

                    foreach (IReportCriteria criteria in multiReport.Criteria) 
                    {
                        string moniker = this.ToMoniker(criteria);
                        if (!mergeData.ContainsKey(moniker))
                        {
                            mergeData[moniker] = new List<MergeData>();
                        }

                        mergeData[moniker].Add(new MergeData(multiReport, criteria, ddInfos, moniker));
                    }
                }
                
                List<Control> renderers = new List<Control>();
                Dictionary<string, MergeData> mergedMonikers = new Dictionary<string, MergeData>();
                Dictionary<IReportInfo, List<MergeData>> multiSingleMergeData = new Dictionary<IReportInfo, List<MergeData>>();
                foreach (string moniker in mergeData.Keys)
                {
                    // For example, if merge reports A and B both have a criterion with moniker
                    // "start:greaterthan:and", that moniker's list has two entries and gets one
                    // shared control. A criterion only A has goes into A's own group.
                    if (mergeData[moniker].Count == 1)
                    {
                        if (!multiSingleMergeData.ContainsKey(mergeData[moniker][0].reportInfo))
                        {
                            multiSingleMergeData[mergeData[moniker][0].reportInfo] = new List<MergeData>();
                        }

                        multiSingleMergeData[mergeData[moniker][0].reportInfo].Add(mergeData[moniker][0]);
                    }
                    else
                    { 
                        // The shared control is built from the first report's criterion and
                        // models. The other entries for the moniker are matched later by moniker
                        // alone.
                        MergeData mergeReportData = mergeData[moniker][0];
                        mergeReportData.renderer = AddCriteria(mergeReportData.criteria, mergeReportData.ddInfos) as IRenderer;
                        // Criteria whose attribute or renderer type cannot be resolved produce no
                        // control and are left out of the shared group.
                        if (mergeReportData.renderer != null)
                        {
                            renderers.Add(mergeReportData.renderer as System.Windows.Forms.Control);
                            mergedMonikers.Add(moniker, mergeReportData);
                        }
                    }
                }


                foreach (var multiReport in multiSingleMergeData.Keys)
                {
                    List<MergeData> multiReportData = multiSingleMergeData[multiReport];

                    List<System.Windows.Forms.Control> multiRenderers = new List<System.Windows.Forms.Control>();
                    Dictionary<string, MergeData> multiMergedMonikers = new Dictionary<string, MergeData>();
                    foreach (MergeData multiData in multiReportData)
                    {
                        // Stores the renderer on the MergeData so that GetParameters can read its
                        // value through the moniker dictionary.
                        multiData.renderer = AddCriteria(multiData.criteria, multiData.ddInfos) as IRenderer;
                        if (multiData.renderer != null)
                        {
                            multiRenderers.Add(multiData.renderer as System.Windows.Forms.Control);
                            multiMergedMonikers.Add(ToMoniker(multiData.criteria), multiData);
                        }
                    }

                    foreach (IRenderer renderer in multiRenderers)
                    {
                        if (renderer.LabelWidth > maxLabelWidth)
                        {
                            maxLabelWidth = renderer.LabelWidth;
                        }
                    }

                    GroupBox fillPanel = new GroupBox();
                    fillPanel.Size = new Size(this.Width, 25);
                    fillPanel.Dock = DockStyle.Top;
                    fillPanel.Text = multiReport.Name;
                    // The Tag has the same shape as the shared group's Tag, so GetParameters reads
                    // per-report and shared merge values in the same way.
                    fillPanel.Tag = multiMergedMonikers;
                    for (int i = multiRenderers.Count - 1; i >= 0; --i)
                    {
                        System.Windows.Forms.Control control = multiRenderers[i];
                        (control as IRenderer).LabelWidth = maxLabelWidth;
                        (control as IRenderer).Alignment = ContentAlignment.MiddleLeft;
                        control.Dock = DockStyle.Top;
                        control.TabIndex = i;
                        fillPanel.Size = new Size(this.Width, fillPanel.Height + control.Height);
                        fillPanel.Controls.Add(control);
                        control.Focus();
                    }

                    requiredHeight += fillPanel.Height;
                    this.fillPanel.Controls.Add(fillPanel);
                }

                foreach (IRenderer renderer in renderers)
                {
                    if (renderer.LabelWidth > maxLabelWidth)
                    {
                        maxLabelWidth = renderer.LabelWidth;
                    }
                }

                if (mergedMonikers.Count != 0)
                {
                    GroupBox fillPanel = new GroupBox();
                    fillPanel.Size = new Size(this.Width, 25);
                    fillPanel.Dock = DockStyle.Top;
                    // The shared group's caption comes from the localisation text lookup.
                    fillPanel.Text = CMS.Business.Localisation.Local.Instance.GetText(1100007);
                    fillPanel.Tag = mergedMonikers;
                    for (int i = renderers.Count - 1; i >= 0; --i)
                    {
                        System.Windows.Forms.Control control = renderers[i];
                        (control as IRenderer).LabelWidth = maxLabelWidth;
                        (control as IRenderer).Alignment = ContentAlignment.MiddleLeft;
                        control.Dock = DockStyle.Top;
                        control.TabIndex = i;
                        fillPanel.Size = new Size(this.Width, fillPanel.Height + control.Height);
                        fillPanel.Controls.Add(control);
                        control.Focus();
                    }

                    requiredHeight += fillPanel.Height;
                    this.fillPanel.Controls.Add(fillPanel);
                }

                Panel padding = new Panel();
                padding.Size = new System.Drawing.Size(100, 8);
                padding.Dock = DockStyle.Top;
                padding.TabStop = false;
                this.fillPanel.Controls.Add(padding);
                // Unlike the Report setter, this height is not capped at MAX_HEIGHT.
                requiredHeight += padding.Height;
                this.Size = new Size(this.Width, requiredHeight);
            }
        }

        /// <summary>
        /// One criterion of one merge report, together with that report's models and the
        /// criterion's moniker. The renderer is filled in once a control has been built for it, and
        /// it is the object whose value becomes the parameter.
        /// </summary>
        class MergeData
        {
            public string moniker;
            public IRenderer renderer;
            public IReportInfo reportInfo;
            public IReportCriteria criteria;
            public List<IDataDrivenInfo> ddInfos;

            public MergeData(IReportInfo reportInfo, IReportCriteria criteria, List<IDataDrivenInfo> ddInfos, string moniker) 
            { 
                this.reportInfo = reportInfo;
                this.criteria = criteria;
                this.ddInfos = ddInfos;
                this.moniker = moniker;
            }
        }

        /// <summary>
        /// Tag payload for a non-merged sub-report group. It lets GetParameters rebuild that
        /// report's parameters from its own criteria cache and models.
        /// </summary>
        class ReportData
        {
            public IReportInfo reportInfo;
            public List<IDataDrivenInfo> ddInfos;
            public Dictionary<IRenderer, IReportCriteria> criteriaCache;

            public ReportData(IReportInfo reportInfo, Dictionary<IRenderer, IReportCriteria> criteriaCache, List<IDataDrivenInfo> ddInfos) 
            {
                this.ddInfos = ddInfos;
                this.reportInfo = reportInfo;
                this.criteriaCache = criteriaCache;
            }
        }

        public RunReportCriteriaForm()
		{
			InitializeComponent();
            this.CustomInitializeComponent();
		}

        /// <summary>
        /// The designer title "{0} - Run Report" is filled with the current domain. Because
        /// fillMandatory is fixed to true, Run starts enabled.
        /// </summary>
        void CustomInitializeComponent()
        {
            this.Text = String.Format(this.Text, DomainManager.Instance.Domain);
            bool fillMandatory = true;
            this.acceptButton.Enabled = fillMandatory;
            this.AcceptButton = this.acceptButton;
            this.CancelButton = this.cancelButton;
        }

        /// <summary>
        /// First looks for a non-merged group whose ReportData has the same report ID and returns
        /// that group's parameters at once. Otherwise it collects values from every moniker-keyed
        /// group, matching the report's titled criteria by moniker. This path does not add summary
        /// text.
        /// </summary>
        public List<DDQueryParameter> GetParameters(IReportInfo reportInfo)
        {
            foreach (Control control in this.fillPanel.Controls)
            {
                // Skips controls whose Tag is not ReportData, and ReportData groups that belong to
                // a different report ID.
                if (!(control.Tag is ReportData) || !(((control.Tag as ReportData).reportInfo).ID == reportInfo.ID))
                {
                    continue;
                }
                ReportData renderReport = control.Tag as ReportData;
                return this.GetParameters(renderReport.reportInfo, renderReport.criteriaCache, renderReport.ddInfos);
            }

            List<DDQueryParameter> parameters = new List<DDQueryParameter>();
            foreach (Control control in this.fillPanel.Controls)
            {
                if (!(control.Tag is Dictionary<string, MergeData>))
                {
                    continue;
                }

                Dictionary<string, MergeData> mergedMonikers = control.Tag as Dictionary<string, MergeData>;
                foreach (IReportCriteria criteria in reportInfo.Criteria)
                {
                    // Merge controls are matched by moniker, and only titled criteria have
                    // meaningful monikers, so untitled criteria are skipped.
                    if (String.IsNullOrEmpty(criteria.Title))
                    {
                        continue;
                    }

                    string criteriaMoniker = ToMoniker(criteria);
                    if (!mergedMonikers.ContainsKey(criteriaMoniker)) 
                    {
                        continue;
                    }

                    MergeData mergedDataItem = mergedMonikers[criteriaMoniker];
                    // An attribute name that starts with the generic model prefix
                    // (case-insensitive) is rewritten to "Case", the separator, and the rest of
                    // the name. For example, the prefix followed by Status becomes Case, the
                    // separator, then Status. Any other name is kept as it is.
                    string mergeAttrName = criteria.Attribute.StartsWith(ReportsUtil.Instance.GenericMatterModelPrefix, StringComparison.CurrentCultureIgnoreCase) ? String.Format("Case{0}{1}", ReportsUtil.AttributeSeparator, criteria.Attribute.Substring(ReportsUtil.Instance.GenericMatterModelPrefix.Length, criteria.Attribute.Length - ReportsUtil.Instance.GenericMatterModelPrefix.Length)) : criteria.Attribute;
                    parameters.Add(new DDQueryParameter(mergeAttrName, mergedDataItem.renderer.Value, ReportsUtil.Instance.ToString(criteria.Operator), ReportsUtil.Instance.ToString(criteria.Comparison)));
                }
            }

            return parameters;
        }

        /// <summary>
        /// Turns a checked string list into one parameter per checked value. An empty list yields
        /// no parameters and no summary text.
        /// </summary>
        private List<DDQueryParameter> SplitCheckedStringListParameters(IRenderer renderer, IReportInfo reportInfo, Dictionary<IRenderer, IReportCriteria> criteriaCache, List<IDataDrivenInfo> ddInfos) 
        {
            List<DDQueryParameter> parameters = new List<DDQueryParameter>();
            List<string> values = renderer.Value as List<string>;
            foreach (string value in values) 
            {
                IReportCriteria criteria = criteriaCache[renderer];
                IDataDrivenAttribute attr = null;
                string mergeAttrName = criteria.Attribute.StartsWith(ReportsUtil.Instance.GenericMatterModelPrefix, StringComparison.CurrentCultureIgnoreCase) ? String.Format("Case{0}{1}", ReportsUtil.AttributeSeparator, criteria.Attribute.Substring(ReportsUtil.Instance.GenericMatterModelPrefix.Length, criteria.Attribute.Length - ReportsUtil.Instance.GenericMatterModelPrefix.Length)) : criteria.Attribute;
                foreach (IDataDrivenInfo ddInfo in ddInfos)
                {
                    attr = ReportsUtil.Instance.GetAttribute(mergeAttrName, ddInfo, Authentication.Instance.LoggedOnUser);
                    if (attr != null)
                    {
                        break;
                    }
                }

                // The attribute lookup does not depend on the value, so an unresolved attribute is
                // already found on the first value, and the method then returns an empty list.
                if (attr == null)
                {
                    return parameters;
                }

                // With two or more checked values they are OR-ed, so a row matching any one of
                // them qualifies. A single value keeps the criterion's operator. Equal-to becomes
                // Like for each value.
                AttributeOperator attrOp = values.Count > 1 ? AttributeOperator.Or : criteria.Operator;
                AttributeComparison comparison = criteria.Comparison == AttributeComparison.EqualTo ? AttributeComparison.Like : criteria.Comparison;
                DDQueryParameter parameter = new DDQueryParameter(mergeAttrName, value, ReportsUtil.Instance.ToString(attrOp), ReportsUtil.Instance.ToString(comparison));
                if (parameter.Value is DateTime)
                {
                    string dateFormat = String.Empty;
                    Hashtable ht = attr.Model != null && attr.Model.UiControl != null ? attr.Model.UiControl.Attributes : new Hashtable();
                    if (ht.ContainsKey(DateTypeRenderer.TIME_FORMAT) && ht.ContainsKey(DateTypeRenderer.DATE_FORMAT))
                    {
                        dateFormat = String.Format("{0} {1}", ht[DateTypeRenderer.DATE_FORMAT], ht[DateTypeRenderer.TIME_FORMAT]);
                    }
                    else if (ht.ContainsKey(DateTypeRenderer.TIME_FORMAT))
                    {
                        dateFormat = ht[DateTypeRenderer.TIME_FORMAT].ToString();
                    }
                    else if (ht.ContainsKey(DateTypeRenderer.DATE_FORMAT))
                    {
                        dateFormat = ht[DateTypeRenderer.DATE_FORMAT].ToString();
                    }
                    else
                    {
                        dateFormat = DateTimeUtil.GetCustomFormat(CMSDateTimePattern.NONE_DATE_TIME_12H);
                    }

                    parameter.ValueStringFormat = dateFormat;
                }

                parameters.Add(parameter);
                // The summary shows the adjusted comparison, so an equal-to criterion reads "like"
                // here.
                this.AddParameterText(criteria.Title, comparison, parameter.ValueString, attrOp);
            }

            return parameters;
        }

        /// <summary>
        /// Works in two passes. The first pass builds a parameter for each cached renderer. The
        /// second pass handles titled criteria that AddCriteria skipped as moniker duplicates: each
        /// one reuses the value of the renderer whose criterion has the same moniker, so each
        /// duplicate still gets its own parameter.
        /// </summary>
        private List<DDQueryParameter> GetParameters(IReportInfo reportInfo, Dictionary<IRenderer, IReportCriteria> criteriaCache, List<IDataDrivenInfo> ddInfos)
        {
            List<DDQueryParameter> parameters = new List<DDQueryParameter>();
            foreach (IRenderer renderer in criteriaCache.Keys)
            {
                // Checked string lists expand into one parameter per checked value instead of a
                // single list-valued parameter.
                if (renderer is CheckedStringListViewTypeRenderer)
                {
                    parameters.AddRange(this.SplitCheckedStringListParameters(renderer, reportInfo, criteriaCache, ddInfos));
                    continue;
                }
                
                IReportCriteria criteria = criteriaCache[renderer];
                IDataDrivenAttribute attr = null;
                string mergeAttrName = criteria.Attribute.StartsWith(ReportsUtil.Instance.GenericMatterModelPrefix, StringComparison.CurrentCultureIgnoreCase) ? String.Format("Case{0}{1}", ReportsUtil.AttributeSeparator, criteria.Attribute.Substring(ReportsUtil.Instance.GenericMatterModelPrefix.Length, criteria.Attribute.Length - ReportsUtil.Instance.GenericMatterModelPrefix.Length)) : criteria.Attribute;
                foreach (IDataDrivenInfo ddInfo in ddInfos)
                {
                    attr = ReportsUtil.Instance.GetAttribute(mergeAttrName, ddInfo, Authentication.Instance.LoggedOnUser);
                    if (attr != null)
                    {
                        break;
                    }
                }

                // A criterion whose attribute no model can resolve yields neither a parameter nor
                // summary text.
                if (attr == null)
                {
                    continue;
                }

                DDQueryParameter parameter = new DDQueryParameter(mergeAttrName, renderer.Value, ReportsUtil.Instance.ToString(criteria.Operator), ReportsUtil.Instance.ToString(criteria.Comparison));
                // The value format comes from the attribute's UI control settings. If both formats
                // are set they are joined as date then time; for example, d and t give "d t".
                // Otherwise the one present is used, or the default 12-hour date-time pattern if
                // neither is set.
                if (renderer.Value is DateTime)
                {
                    string dateFormat = String.Empty;
                    Hashtable ht = attr.Model != null && attr.Model.UiControl != null ? attr.Model.UiControl.Attributes : new Hashtable();
                    if (ht.ContainsKey(DateTypeRenderer.TIME_FORMAT) && ht.ContainsKey(DateTypeRenderer.DATE_FORMAT))
                    {
                        dateFormat = String.Format("{0} {1}", ht[DateTypeRenderer.DATE_FORMAT], ht[DateTypeRenderer.TIME_FORMAT]);
                    }
                    else if (ht.ContainsKey(DateTypeRenderer.TIME_FORMAT))
                    {
                        dateFormat = ht[DateTypeRenderer.TIME_FORMAT].ToString();
                    }
                    else if (ht.ContainsKey(DateTypeRenderer.DATE_FORMAT))
                    {
                        dateFormat = ht[DateTypeRenderer.DATE_FORMAT].ToString();
                    }
                    else
                    {
                        dateFormat = DateTimeUtil.GetCustomFormat(CMSDateTimePattern.NONE_DATE_TIME_12H);
                    }

                    parameter.ValueStringFormat = dateFormat;
                }

                List<DDQueryParameter> multiparams = new List<DDQueryParameter>();
                AttributeOperator textOperator = criteria.Operator;
                // Only equal-to rows from the Report setter are in criteriaPanel. Their panel
                // contains the original compositor panel, which has no Tag, plus one Tag-bearing
                // panel per extra row.
                if (this.criteriaPanel.ContainsKey(renderer))
                {
                    foreach (Panel multiPanel in this.criteriaPanel[renderer].Controls)
                    {
                        if (!(multiPanel.Tag is IRenderer) || (multiPanel.Tag as IRenderer) == renderer)
                        {
                            continue;
                        }

                        // Each extra value uses Or and the criterion's comparison. No date format
                        // is set on these values.
                        multiparams.Add(new DDQueryParameter(mergeAttrName, (multiPanel.Tag as IRenderer).Value, ReportsUtil.Instance.ToString(AttributeOperator.Or), ReportsUtil.Instance.ToString(criteria.Comparison)));
                    }

                    if (multiparams.Count != 0)
                    {
                        parameter.BoolOp = " OR ";
                        // This changes the summary operator for the rest of this criterion, so the
                        // summary for the main value below also reads "or".
                        textOperator = AttributeOperator.Or;
                        parameters.Add(parameter);
                        foreach (DDQueryParameter multiparam in multiparams)
                        {
                            parameters.Add(multiparam);
                            // The summary lists the extra values before the main value. For
                            // example, main A with extra B reads: 'Status' equal to 'B' or
                            // 'Status' equal to 'A'.
                            this.AddParameterText(String.IsNullOrWhiteSpace(criteria.Title) ? EntityUtil.GetNameOrTitle(attr) : criteria.Title, criteria.Comparison, multiparam.ValueString, textOperator);
                        }
                    }
                    else
                    {
                        parameters.Add(parameter);
                    }
                }
                else
                {
                    parameters.Add(parameter);
                }

                // Untitled criteria fall back to the attribute's name or title in the summary.
                this.AddParameterText(String.IsNullOrWhiteSpace(criteria.Title) ? EntityUtil.GetNameOrTitle(attr) : criteria.Title, criteria.Comparison, parameter.ValueString, textOperator);
            }

            // Second pass. Moniker duplicates were never given a renderer, so here they borrow the
            // value of the renderer with the same moniker.
            foreach (IReportCriteria criteria in reportInfo.Criteria)
            {
                if (String.IsNullOrEmpty(criteria.Title)) 
                { 
                    continue; 
                }

                // Criteria that already have their own renderer were handled in the first pass.
                if (criteriaCache.Values.Contains(criteria)) 
                { 
                    continue; 
                }

                string criteriaMoniker = this.ToMoniker(criteria);
                IRenderer renderer = null;
                foreach (IRenderer render in criteriaCache.Keys)
                {
                    string rendererMoniker = this.ToMoniker(criteriaCache[render]);
                    if (String.Compare(criteriaMoniker, rendererMoniker) == 0)
                    {
                        renderer = render;
                        break;
                    }
                }

                if (renderer == null)
                {
                    continue;
                }

                IDataDrivenAttribute attr = null;
                string mergeAttrName = criteria.Attribute.StartsWith(ReportsUtil.Instance.GenericMatterModelPrefix, StringComparison.CurrentCultureIgnoreCase) ? String.Format("Case{0}{1}", ReportsUtil.AttributeSeparator, criteria.Attribute.Substring(ReportsUtil.Instance.GenericMatterModelPrefix.Length, criteria.Attribute.Length - ReportsUtil.Instance.GenericMatterModelPrefix.Length)) : criteria.Attribute;
                foreach (IDataDrivenInfo ddInfo in ddInfos)
                {
                    attr = ReportsUtil.Instance.GetAttribute(mergeAttrName, ddInfo, Authentication.Instance.LoggedOnUser);
                    if (attr != null)
                    {
                        break;
                    }
                }

                if (attr == null)
                {
                    continue;
                }

                DDQueryParameter parameter = new DDQueryParameter(mergeAttrName, renderer.Value, ReportsUtil.Instance.ToString(criteria.Operator), ReportsUtil.Instance.ToString(criteria.Comparison));
                if (parameter.Value is DateTime)
                {
                    string dateFormat = String.Empty;
                    Hashtable ht = attr.Model != null && attr.Model.UiControl != null ? attr.Model.UiControl.Attributes : new Hashtable();
                    if (ht.ContainsKey(DateTypeRenderer.TIME_FORMAT) && ht.ContainsKey(DateTypeRenderer.DATE_FORMAT))
                    {
                        dateFormat = String.Format("{0} {1}", ht[DateTypeRenderer.DATE_FORMAT], ht[DateTypeRenderer.TIME_FORMAT]);
                    }
                    else if (ht.ContainsKey(DateTypeRenderer.TIME_FORMAT))
                    {
                        dateFormat = ht[DateTypeRenderer.TIME_FORMAT].ToString();
                    }
                    else if (ht.ContainsKey(DateTypeRenderer.DATE_FORMAT))
                    {
                        dateFormat = ht[DateTypeRenderer.DATE_FORMAT].ToString();
                    }
                    else
                    {
                        dateFormat = DateTimeUtil.GetCustomFormat(CMSDateTimePattern.NONE_DATE_TIME_12H);
                    }

                    parameter.ValueStringFormat = dateFormat;
                }

                parameters.Add(parameter);
                // The title is known to be non-empty here, because untitled criteria were skipped
                // at the top of this loop.
                this.AddParameterText(criteria.Title, criteria.Comparison, parameter.ValueString, criteria.Operator);
            }

            return parameters;
        }

        /// <summary>
        /// Appends one entry of the form 'Title' comparison 'value', preceded by the previous
        /// entry's operator. For example, Status, EqualTo, Open, then Owner, EqualTo, Me with And
        /// between them gives: 'Status' equal to 'Open' and 'Owner' equal to 'Me'.
        /// </summary>
        private void AddParameterText(string title, AttributeComparison comparison, string value, AttributeOperator operation)
        {
            bool firstParameter = this.parameterText.Length == 0;
            if (!firstParameter)
            {
                this.parameterText.AppendFormat(" {0} ", this.lastOperator);
            }

            this.parameterText.AppendFormat("'{0}'", title);
            string comparisonName = comparison.ToString();
            // Splits the comparison's enum name at capital letters and lowercases it. EqualTo
            // becomes " equal to", and the leading space separates it from the quoted title.
            for (int i = 0; i < comparisonName.Length; i++)
            {
                char c = comparisonName[i];
                if (Char.IsUpper(c))
                {
                    this.parameterText.Append(" ");
                }

                this.parameterText.Append(Char.ToLower(c));
            }

            this.parameterText.AppendFormat(" '{0}'", value);
            // Stored for the next entry rather than written now, so the text never ends with a
            // dangling operator.
            this.lastOperator = operation.ToString().ToLower();
        }

        /// <summary>
        /// Key of the form title:comparison:operator in lower case. The attribute is not part of
        /// it, so criteria on different attributes with the same title, comparison and operator
        /// share a moniker, and with it a control.
        /// </summary>
        private string ToMoniker(IReportCriteria criteria)
        {
            return String.Format("{0}:{1}:{2}", criteria.Title, criteria.Comparison, criteria.Operator).ToLower();
        }

        /// <summary>
        /// Resolves the criterion's attribute from the first model that has it. It then builds the
        /// renderer named by the attribute's UI control class and configures it for reporting. It
        /// returns null when the attribute or renderer type cannot be resolved, and an
        /// EmptyRenderer holding the default value when no class name can be read.
        /// </summary>
        public Control AddCriteria(IReportCriteria criteria, List<IDataDrivenInfo> ddInfos)
        {
            IDataDrivenAttribute attribute = null;
            IDataDrivenModel model = null;
            foreach (IDataDrivenInfo ddInfo in ddInfos)
            {
                string mergeAttrName = criteria.Attribute.StartsWith(ReportsUtil.Instance.GenericMatterModelPrefix, StringComparison.CurrentCultureIgnoreCase) ? String.Format("Case{0}{1}", ReportsUtil.AttributeSeparator, criteria.Attribute.Substring(ReportsUtil.Instance.GenericMatterModelPrefix.Length, criteria.Attribute.Length - ReportsUtil.Instance.GenericMatterModelPrefix.Length)) : criteria.Attribute;
                if (ReportsUtil.Instance.GetAttribute(mergeAttrName, ddInfo, ref attribute, ref model, Authentication.Instance.LoggedOnUser))
                {
                    break;
                }
            }

            if (attribute == null)
            {
                return null;
            }

            string className = null;
            try
            {
                className = attribute.Model.UiControl.ClassName;
                if (String.IsNullOrEmpty(className))
                {
                    return new EmptyRenderer(criteria.DefaultValue);
                }
            }
            catch (Exception)
            {
                // Any failure while reading the class name, such as a missing model or UI control,
                // falls back to a value-only EmptyRenderer.
                return new EmptyRenderer(criteria.DefaultValue);
            }

            // A class name without an assembly part gets ",CMSUiLibrary" appended, so Type.GetType
            // searches that assembly. For example, "X.ComboRenderer" becomes
            // "X.ComboRenderer,CMSUiLibrary".
            if (className.IndexOf(",") == -1)
            {
                className = String.Format("{0},CMSUiLibrary", className);
            }

            Type type = Type.GetType(className);
            if (type == null)
            {
                CMSLogger.Logger.Error("Cannot find datadriven renderer - " + attribute.Model.UiControl + ". Failed to create datadriven attribute - " + attribute.Model.Name);
                return null;
            }

            // Needs a public parameterless constructor. A type that does not implement IRenderer
            // yields null here.
            IRenderer renderer = System.Activator.CreateInstance(type) as IRenderer;
            if (renderer == null)
            {
                CMSLogger.Logger.Error("Failed to create datadriven attribute '" + attribute.Model.Name + "' as create failed for renderer type - " + type);
                return null;
            }

            if (renderer is UserComboTypeRenderer)
            {
                (renderer as UserComboTypeRenderer).ShowInactiveOption = true;
            }

            // Starts from a copy of the model's UI attributes, so the settings applied next do not
            // change the model's own table.
            Hashtable ht = new Hashtable();
            foreach (string key in attribute.Model.UiControl.Attributes.Keys)
            {
                ht[key] = attribute.Model.UiControl.Attributes[key];
            }
            // Common overrides are applied after the model's attributes and the reporting keys
            // after both, so on a clash the later value wins.
            foreach (string key in ADefaultRenderer.COMMON_ATTRIBUTE_OVERRIDES.Keys)
            {
                ht[key] = ADefaultRenderer.COMMON_ATTRIBUTE_OVERRIDES[key];
            }
            // When the lookup returned no model, the first model instance is used. The list has at
            // least one entry here because the attribute was resolved from it.
            ht["REPORTMODEL"] = model == null ? ddInfos[0].Model : model;
            ht["REPORTATTRIBUTE"] = attribute;
            ht["LOADCONTEXT"] = "REPORTING";
            ht["nullable"] = Boolean.TrueString;
            ht[ADefaultRenderer.INFO_ATTRIBUTE_MODEL] = attribute.Model;
            ht[ADefaultRenderer.INFO_OBJECT] = model == null ? ddInfos[0] : model.MakeInstance(false);
            if (!String.IsNullOrEmpty(criteria.Title))
            {
                // Dots in the title are shown as spaces in the renderer's label.
                ht[ADefaultRenderer.LABEL_TITLE] = criteria.Title.Replace(".", " ");
            }
            // Private criteria are read-only, display-only and hidden, yet they still feed their
            // values into the parameters.
            if (criteria.IsPrivate)
            {
                ht[ADefaultRenderer.READONLY] = Boolean.TrueString;
            }

            renderer.Initialise(ht);
            List<string> renderElements = new List<string>();
            // A combo's items are the union of the distinct values from every model that has the
            // attribute. Distinct keeps the first occurrence of each value in model order.
            if (renderer is ComboTypeRenderer)
            {
                IDataDrivenAttribute attr = null;
                IDataDrivenModel mdl = null;
                foreach (IDataDrivenInfo ddInfo in ddInfos)
                {
                    string mergeAttrName = criteria.Attribute.StartsWith(ReportsUtil.Instance.GenericMatterModelPrefix, StringComparison.CurrentCultureIgnoreCase) ? String.Format("Case{0}{1}", ReportsUtil.AttributeSeparator, criteria.Attribute.Substring(ReportsUtil.Instance.GenericMatterModelPrefix.Length, criteria.Attribute.Length - ReportsUtil.Instance.GenericMatterModelPrefix.Length)) : criteria.Attribute;
                    if (ReportsUtil.Instance.GetAttribute(mergeAttrName, ddInfo, ref attr, ref mdl, Authentication.Instance.LoggedOnUser))
                    {
                        List<string> distinctElements = ComboBoxDataSourceUtil.Instance.GetDistinctElements(ht, ddInfo, attribute.Model, mdl);
                        renderElements.AddRange(distinctElements);
                    }
                }

                renderElements = renderElements.Distinct().ToList();
                (renderer as ComboTypeRenderer).AddItems(renderElements);
            }

            renderer.DisplayOnly = criteria.IsPrivate;
            renderer.Label = criteria.Attribute;
            renderer.MaxValue = attribute.Model.SqlSize;
            // Edits mark the renderer as dirty, which can enable Run.
            renderer.ValueChanged += this.OnRendererValueChanged;

            // The value starts as the SQL type's default for an empty string, then the criterion's
            // default replaces it when one is set.
            ISqlTypeFactoryEx typeFactory = SqlTypeFactoryCache.Instance[attribute.Model] as ISqlTypeFactoryEx;
            if (typeFactory != null)
            {
                renderer.Value = typeFactory.ToDefaultValue(String.Empty);
            }

            if (criteria.DefaultValue != null)
            {
                renderer.Value = criteria.DefaultValue;
            }

            // A non-minimum date is shown as the local calendar date. A conversion error is logged
            // and the value is left as it was.
            if (renderer.Value is DateTime && ((DateTime)renderer.Value != DateTimeUtil.MIN_VALUE))
            {
                try
                {
                    renderer.Value = ((DateTime)renderer.Value).ToLocalTime().Date;
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                }
            }

            // Only renderers built here are tracked, so EmptyRenderer never affects whether Run is
            // enabled.
            this.valueDirtyCache[renderer] = criteria.DefaultValue != null;
            (renderer as Control).Visible = !criteria.IsPrivate;
            return renderer as Control;
        }

        /// <summary>
        /// Builds a control for each criterion, keeping only the first of several titled criteria
        /// that share a moniker. Untitled criteria are always built. EmptyRenderer results go into
        /// the cache so their defaults are still sent, but they are left out of the returned list
        /// and so never shown.
        /// </summary>
        private List<Control> AddCriteria(List<IReportCriteria> criterion, List<IDataDrivenInfo> ddInfos, ref Dictionary<IRenderer, IReportCriteria> criteriaCache)
        {
            List<string> monikers = new List<string>();
            List<Control> controls = new List<Control>();
            foreach (IReportCriteria criteria in criterion)
            {
                string moniker = this.ToMoniker(criteria);
                // Untitled criteria never count as duplicates, even when their monikers are equal.
                if (!String.IsNullOrEmpty(criteria.Title) && monikers.Contains(moniker))
                {
                    continue;
                }

                Control control = this.AddCriteria(criteria, ddInfos);
                if (control == null)
                {
                    continue;
                }

                if (!(control is EmptyRenderer))
                {
                    controls.Add(control);
                }

                if (!String.IsNullOrEmpty(criteria.Title))
                {
                    monikers.Add(moniker);
                }

                // Each call builds a new renderer, so keys never collide.
                criteriaCache[control as IRenderer] = criteria;
            }

            return controls;
        }

        /// <summary>
        /// Adds an extra value row to an equal-to criterion. The click walks up from the plus label
        /// to the criterion's row panel. It then hides every other criterion's add button, so only
        /// one criterion at a time can have extra rows.
        /// </summary>
        private void OnMultiAddClicked(object sender, EventArgs empty)
        {
            Label optionLabel = sender as Label;
            foreach (Label multiLabel in this.multiPanel.Keys)
            {
                if (multiLabel == optionLabel)
                {
                    continue;
                }

                this.multiPanel[multiLabel].Visible = false;
            }

            Panel optionPanel = optionLabel.Parent as Panel;
            IRenderer renderer = optionPanel.Tag as IRenderer;
            Panel compositorPanel = optionPanel.Parent as Panel;
            Panel fillPanel = compositorPanel.Parent as Panel;

            // A fresh renderer is built for the same criterion. It is not put in criteriaCache;
            // GetParameters finds it through the row's Tag.
            Control target = this.AddCriteria(this.criteriaCache[renderer], this.ddInfoTemplates);
            Control control = (target as ADefaultRenderer).ValueControl;
            Panel labelPanel = new Panel();
            labelPanel.Tag = target;
            fillPanel.Controls.Add(labelPanel);
            labelPanel.Controls.Add(control);
            // The 2 pixel top and 1 pixel bottom padding explain the extra 3 pixels added to the
            // row height below.
            labelPanel.Padding = new Padding(2, 2, 2, 1);
            

            // create the label from the attribute name
            Label attributeLabel = new Label();
            attributeLabel.AutoSize = false;
            attributeLabel.Text = (target as ADefaultRenderer).LabelOverride;
            attributeLabel.Size = new Size(this.maxLabelWidth, attributeLabel.Height);
            attributeLabel.Dock = DockStyle.Left;
            attributeLabel.TextAlign = ContentAlignment.MiddleLeft;
            labelPanel.Controls.Add(attributeLabel);

            Panel posOptionPanel = new Panel();
            posOptionPanel.Dock = DockStyle.Right;
            posOptionPanel.Size = new Size(21, 20);
            Label posOptionLabel = new Label();
            posOptionLabel.Image = Resources.forbidden;
            posOptionLabel.Location = new Point(3, 0);
            posOptionLabel.Name = "optionLabel";
            posOptionLabel.Size = new Size(15, 20);
            posOptionLabel.TabIndex = 0;
            // The forbidden image removes this row again.
            posOptionLabel.Click += this.OnMultiRemoveClicked;
            posOptionPanel.Controls.Add(posOptionLabel);
            labelPanel.Controls.Add(posOptionPanel);

            labelPanel.Size = new Size(labelPanel.Width, control.Height + 3);
            control.Dock = DockStyle.Fill;
            // Extra rows dock to the bottom of the criterion panel, under the original compositor
            // row, and each new one is placed lowest.
            labelPanel.Dock = DockStyle.Bottom;
            fillPanel.Size = new Size(fillPanel.Width, fillPanel.Height + labelPanel.Height);
            int requiredHeight = this.Height + labelPanel.Height;
            // The form grows only while it stays under MAX_HEIGHT. Otherwise its size stays the
            // same and the fill panel scrolls.
            if (requiredHeight < RunReportCriteriaForm.MAX_HEIGHT)
            {
                this.Size = new Size(this.Width, requiredHeight);
            }
        }

        /// <summary>
        /// Removes one extra value row, walking up from the forbidden label to the row and then to
        /// the criterion panel. The panel shrinks by the row's height.
        /// </summary>
        private void OnMultiRemoveClicked(object sender, EventArgs empty)
        {
            Label optionLabel = sender as Label;
            Panel optionPanel = optionLabel.Parent as Panel;
            Panel labelPanel = optionPanel.Parent as Panel;
            Panel fillPanel = labelPanel.Parent as Panel;
            fillPanel.Controls.Remove(labelPanel);
            fillPanel.Size = new Size(fillPanel.Width, fillPanel.Height - labelPanel.Height);
            
            // A count of one means only the original compositor row is left, so the add buttons of
            // all criteria are shown again.
            if (fillPanel.Controls.Count == 1)
            {
                foreach (Label multiLabel in this.multiPanel.Keys)
                {
                    this.multiPanel[multiLabel].Visible = true;
                }
            }

            int requiredHeight = this.Height - labelPanel.Height;
            // The form shrinks only while the result stays above the height from the Report
            // setter.
            if (requiredHeight > this.minHeight)
            {
                this.Size = new Size(this.Width, requiredHeight);
            }
        }

        /// <summary>
        /// Marks the renderer as having a value and enables Run once every tracked renderer is
        /// marked. This handler never disables the button.
        /// </summary>
        private void OnRendererValueChanged(object sender, EventArgs e)
        {
            IRenderer renderer = sender as IRenderer;
            if (renderer == null)
            {
                return;
            }

            this.valueDirtyCache[renderer] = true;
            foreach (bool dirty in this.valueDirtyCache.Values)
            {
                if (!dirty)
                {
                    return;
                }
            }

            this.acceptButton.Enabled = true;
        }

        private void OnRunClicked(object sender, EventArgs e)
        {
            // The dialog result is set before closing, so the caller can tell a run from a cancel.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RunReportCriteriaForm));
            this.southPanel = new Panel();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.southPanel.SuspendLayout();
            this.SuspendLayout();

            // southPanel
            this.southPanel.Controls.Add(this.acceptButton);
            this.southPanel.Controls.Add(this.cancelButton);
            this.southPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.southPanel.Location = new System.Drawing.Point(0, 218);
            this.southPanel.Name = "southPanel";
            this.southPanel.Size = new System.Drawing.Size(482, 46);
            this.southPanel.TabIndex = 1;

            // acceptButton
            this.acceptButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.acceptButton.Location = new System.Drawing.Point(314, 6);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 0;
            this.acceptButton.Text = "Run";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += this.OnRunClicked;

            // cancelButton
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cancelButton.Location = new System.Drawing.Point(395, 6);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += this.OnCancelClicked;

            // fillPanel
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(482, 218);
            this.fillPanel.TabIndex = 0;

            // RunReportCriteriaForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(482, 264);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.southPanel);
            this.Name = "RunReportCriteriaForm";
            this.Text = "{0} - Run Report";
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.southPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Placeholder for a criterion whose attribute has no UI class. It carries only a value
        /// (the criterion's default) and shows an empty label. Nothing in this class raises
        /// ValueChanged.
        /// </summary>
        internal class EmptyRenderer : ADefaultRenderer
        {
            public override event EventHandler ValueChanged; 

            public EmptyRenderer(object value)
            {
                this.Value = value;
            }

            /// <summary>
            /// Stores the value directly, whatever notifyChanges is.
            /// </summary>
            public override void SetValue(object value, bool notifyChanges)
            {
                this.value = value;
            }

            private object value = null;
            public override object Value
            {
                get
                {
                    return this.value;
                }
                set
                {
                    this.SetValue(value, true);
                }
            }

            /// <summary>
            /// Copying a value just replaces the stored one.
            /// </summary>
            public override object CopyValue
            {
                set
                {
                    this.Value = value;
                }
            }

            /// <summary>
            /// The placeholder's value control is a new, empty Label.
            /// </summary>
            protected override Control getValueControl()
            {
                return new Label();
            }
        }
    }
}
