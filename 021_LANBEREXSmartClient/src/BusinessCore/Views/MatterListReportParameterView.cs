/*
 * Collects the filters for a matter list report and turns them into a MatterListReportCriteria.
 * The constructor ties each filter check box to the Enabled state of its editor, fills the
 * grouping choices and sets up the default period. OnLoad uses the injected services to fill the
 * division, category and status lists, attaches client and employee selectors to the button edits
 * and loads matter labels into the label filter. GetCriteria reads the controls each time it is
 * called and builds a new criteria. Most filters count only while their check box is ticked;
 * division, grouping and labels are always read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Interface.Services;
using SelbeRa.Accounting.Resources;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Infrastructure.Library;
using Range = LANBEREX.Infrastructure.Library.DataTypes.Range<System.Nullable<System.DateTime>>;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// MatterListReportParameterView Class.
    /// </summary>
    [SmartPart]
    public partial class MatterListReportParameterView : ReportParameterView
    {
        private MatterListReportCriteria criteria;
        /// <summary>
        /// Set only by the client selector's commit event; GetCriteria reads this rather than
        /// clientButtonEdit.EditValue to get the client ID.
        /// </summary>
        private FormattedClient selectedClient;

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public MatterListReportParameterView()
        {
            InitializeComponent();
            
            // Binds each check box's Checked to its editor's Enabled. OnPropertyChanged writes the
            // value back as soon as the box is toggled. The designer starts these editors
            // disabled, so every optional filter starts unticked.
            employeeCheckEdit.DataBindings.Add("Checked", this.employeeButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            clientCheckEdit.DataBindings.Add("Checked", this.clientButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            responsiblePersonCheckEdit.DataBindings.Add("Checked", this.responsiblePersonButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            categoryCheckEdit.DataBindings.Add("Checked", this.categoryLookUpEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            statusCheckEdit.DataBindings.Add("Checked", this.statusesCheckedComboBox, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            periodCheckEdit.DataBindings.Add("Checked", this.datePanelControl, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            assistingCheckEdit.DataBindings.Add("Checked", this.assistingButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);

            // The default open period runs from the first of the previous month up to the first of
            // the current month. AddMonths(-1) handles January by moving to December of the year
            // before.
            var now = DateTime.Today.AddMonths(-1);
            now = new DateTime(now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Local);
            criteria = new MatterListReportCriteria
            {
                OpenPeriod = new Range(now, new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 0, 0, 0, DateTimeKind.Local))
            };
            
            // Groupings come from the MatterListReportGrouping enum. The combo holds the info
            // objects themselves, so GetCriteria casts SelectedItem back to
            // MatterListReportGroupingInfo.
            var groupings = LANBEREX.Infrastructure.Interface.EnumUtils.ToBindingList<MatterListReportGrouping, MatterListReportGroupingInfo>();
            this.groupingComboBoxEdit.Properties.Items.Clear();
            groupingComboBoxEdit.Properties.Items.AddRange(groupings.ToArray());
            // If no item matches, EditValue stays null, and GetCriteria then falls back to
            // DivisionThenByClient anyway.
            groupingComboBoxEdit.EditValue = groupings.FirstOrDefault(ei => (MatterListReportGrouping)ei.InternalValue == MatterListReportGrouping.DivisionThenByClient);
            // Captions come from resources, replacing the designer text. The colon is appended
            // here because the resource strings lack it.
            employeeCheckEdit.Properties.Caption = UIResources.ActingPerson + ":";
            responsiblePersonCheckEdit.Properties.Caption = UIResources.ResponsiblePerson + ":";
        }
        #endregion

        #region Override Methods
        /// <summary>
        /// On Load set LookUp edit control value.
        /// </summary>
        /// <param name="e">Arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // This runs here rather than in the constructor because the service dependencies must
            // be set before these calls.
            var divisions = BusinessCoreService.FindDivisions(null).ToList();
            // Each property value is translated to the domain PropertyValue and sorted by Name, so
            // the category list shows in alphabetical order.
            var categories = BusinessCoreService.FindPropertyValues(9).Select(pv => EntityTranslatorService.Translate<PropertyValue>(pv)).OrderBy(pva => pva.Name).ToList();
            var statuses = LANBEREX.Infrastructure.Interface.EnumUtils.ToBindingList<MatterStatusType, MatterStatusTypeInfo>();

            this.UpdateLookUp(divisions, categories, statuses);

            // Each selector wraps one button edit and is added to the WorkItem.
            var clientSelector = new ClientSelector(clientButtonEdit);
            WorkItem.Items.Add(clientSelector);
            // Only the client selector is subscribed. Employee choices are read later from each
            // button edit's EditValue instead.
            clientSelector.ItemSelectionCommitted += new EventHandler<SelectEventArgs>(selector_ItemSelectionCommitted);
            
            var acting = new EmployeeSelector(employeeButtonEdit);
            WorkItem.Items.Add(acting);
            var assisting = new EmployeeSelector(assistingButtonEdit);
            WorkItem.Items.Add(assisting);
            var responsiblePerson = new EmployeeSelector(responsiblePersonButtonEdit);
            WorkItem.Items.Add(responsiblePerson);

            // Loads only labels of the matter type, to fill the include and exclude label filters.
            var labels = this.AccountingService.FindLabels(new LANBEREX.Accounting.Interface.DataTypes.LabelCriteria { Type = (short)LANBEREX.Accounting.Interface.Constants.LabelType.Matter }).ToList();
            matterLabelFilterUserControl1.BindMatterLabels(labels);
        }
        #endregion

        #region Event Handlers

        void selector_ItemSelectionCommitted(object sender, SelectEventArgs e)
        {
            // The `as` cast means a selection that is not a FormattedClient clears selectedClient,
            // so ClientID becomes null.
            selectedClient = e.SelectedItem as FormattedClient;
        }
        #endregion


        /// <summary>
        /// Method to give the MatterListReportCriteria set.
        /// </summary>
        /// <returns></returns>
        public MatterListReportCriteria GetCriteria()
        {
            // Matter Status
            MatterStatusType[] matterStatuses = null;
            // With the box ticked but no status checked, MatterStatuses is an empty array rather
            // than null.
            if (statusCheckEdit.Checked)
            {
                matterStatuses = statusesCheckedComboBox.Properties.Items.Cast<CheckedListBoxItem>()
                    .Where(li => li.CheckState == CheckState.Checked)
                    .Select(li => (MatterStatusType)li.Value)
                    .ToArray();
            }

            // Division
            Division division;
            // The blank first row added by UpdateLookUp, or no choice at all, gives null here, so
            // DivisionID is null and no division filter is applied.
            division = divisionLookUpEdit.EditValue as Division;

            // Sorting
            var group = (MatterListReportGroupingInfo)groupingComboBoxEdit.SelectedItem;

            // New Criteria
            var criteria = new MatterListReportCriteria
            {
                OpenPeriod = periodCheckEdit.Checked ? new Range((DateTime?)minDateEdit.EditValue, (DateTime?)maxDateEdit.EditValue) : null,
                DivisionID = division == null ? null : division.DivisionID,
                ClientID = clientCheckEdit.Checked && selectedClient != null ? selectedClient.ClientID : null,
                MatterCategories = categoryCheckEdit.Checked && categoryLookUpEdit.EditValue != null ? new[] { ((SqlVariant)categoryLookUpEdit.EditValue).StringValue } : null,
                MatterStatuses = matterStatuses,
                ActingEmployeeID = employeeCheckEdit.Checked && employeeButtonEdit.EditValue != null ? ((FormattedEmployee)employeeButtonEdit.EditValue).EmployeeID : null,
                ResponsibleEmployeeID = responsiblePersonCheckEdit.Checked && responsiblePersonButtonEdit.EditValue != null ? ((FormattedEmployee)responsiblePersonButtonEdit.EditValue).EmployeeID : null,
                AssistingEmployeeID = assistingCheckEdit.Checked && assistingButtonEdit.EditValue != null ? ((FormattedEmployee)assistingButtonEdit.EditValue).EmployeeID : null,
                Grouping = group == null ? MatterListReportGrouping.DivisionThenByClient : (MatterListReportGrouping)group.InternalValue, // defaults to division
                IncludedMatterLabelIds = matterLabelFilterUserControl1.GetMatterLabels(),
                IncludedMatterLabelsOperator = matterLabelFilterUserControl1.GetMatterLabelsOperator(),
                ExcludedMatterLabelIds = matterLabelFilterUserControl1.GetMatterLabels(true),
                ExcludedMatterLabelsOperator = matterLabelFilterUserControl1.GetMatterLabelsOperator(true),
            };

            return criteria;
        }

        /// <summary>
        /// Method to update LookUp edit control 
        /// </summary>
        /// <param name="divisions">divisions</param>
        /// <param name="categories">categorys</param>
        private void UpdateLookUp(List<Division> divisions, IList<PropertyValue> categories, IList<MatterStatusTypeInfo> statuses)
        {
            // Prepends one null entry so the list starts with a row the lookup shows using its
            // NullText, letting the user go back to all divisions.
            var all = new Division[1];
            IList<Division> allOptions = all.Concat(divisions).ToList();

            // Bind divisions
            this.divisionsBindingSource.DataSource = allOptions;
            // Clears any earlier selection after the data source is replaced.
            this.divisionLookUpEdit.EditValue = null;

            // Bind category
            this.matterCategoryBindingSource.DataSource = categories;

            // Bind Status
            this.statusBindingSource.DataSource = statuses;
        }

        #region Service Dependencies

        /// <summary>
        /// Injected by the CompositeUI container. OnLoad depends on all three being set.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        #endregion
    }
}
