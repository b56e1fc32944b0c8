/*
 * Builds an IntroducerReportCriteria from a form of report parameters: an assessment period, an
 * optional client introducer, a matter-listing flag and a grouping choice. The constructor sets
 * default dates and ties the introducer checkbox to whether the picker is enabled. OnLoad attaches
 * an EmployeeSelector to the picker through the WorkItem. ValidateChildren reports a ticked box
 * with no introducer chosen; if it is skipped, GetCriteria quietly sends a null introducer ID
 * instead.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace SelbeRa.SmartClient.Accounting.Report
{
    [SmartPart]
    public partial class IntroducerReportParameterView : LANBEREX.SmartClient.BusinessCore.Views.ReportParameterView
    {
        public IntroducerReportParameterView()
        {
            InitializeComponent();

            // Binds the checkbox's Checked to the picker's Enabled with OnPropertyChanged, so
            // ticking or unticking enables or disables the picker at once; the picker starts
            // disabled, so the box starts unticked.
            clientIntroducerCheckEdit.DataBindings.Add("Checked", clientIntroducerButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            // The period defaults to the current month so far, e.g. on day 17 it runs from day 1
            // at midnight to today.
            activityMinDateEdit.DateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0, DateTimeKind.Local);
            activityMaxDateEdit.DateTime = DateTime.Today;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The selector is added to WorkItem.Items so the composite UI container holds it
            // alongside this view.
            var employeeSelector = new EmployeeSelector(clientIntroducerButtonEdit);
            WorkItem.Items.Add(employeeSelector);
        }

        public override bool ValidateChildren()
        {
            // Cleared first so an earlier introducer error does not linger after the user corrects
            // it.
            ErrorProvider.ClearErrors();

            bool success = base.ValidateChildren();

            // Base validation cannot know that ticking the box makes the picker required, so that
            // rule is checked here; either failure leaves success false.
            if (clientIntroducerCheckEdit.Checked && clientIntroducerButtonEdit.EditValue == null)
            {
                ErrorProvider.SetError(clientIntroducerButtonEdit, "Please specify a valid client introducer");
                success = false;
            }
            return success;
        }
        
        public IntroducerReportCriteria GetCriteria()
        {
            // Index 0, or -1 when nothing is selected, keeps Introducer; indexes 1 to 3 follow the
            // item order set in the designer.
            IntroducerReportGrouping grouping = IntroducerReportGrouping.Introducer;
            if (groupByComboBoxEdit.SelectedIndex == 2)
            {
                grouping = IntroducerReportGrouping.IntroducerClientThenByMatter;
            }
            else if (groupByComboBoxEdit.SelectedIndex == 1)
            {
                grouping = IntroducerReportGrouping.IntroducerThenByMatter;
            }
            else if (groupByComboBoxEdit.SelectedIndex == 3)
            {
                grouping = IntroducerReportGrouping.SpecifiedByTemplate;
            }


            // ClientIntroducerID stays null unless the box is ticked and the picker holds a
            // FormattedEmployee.
            IntroducerReportCriteria criteria = new IntroducerReportCriteria
            {
                Period = new Range<DateTime>(activityMinDateEdit.DateTime, activityMaxDateEdit.DateTime),
                ClientIntroducerID = clientIntroducerCheckEdit.Checked && clientIntroducerButtonEdit.EditValue != null ? ((FormattedEmployee) clientIntroducerButtonEdit.EditValue).EmployeeID : null,
                ShowDetails = showDetailsCheckEdit.Checked,
                Grouping = grouping
            };

            return criteria;
        }

        // WorkItem Wireup
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        #region Disposing of Components

        /// <summary>
        /// Designer-created components are disposed only on explicit disposal, before the base
        /// class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Disposing of Components
    }
}
