/*
 * A DevExpress report that lists matter billing summaries from a UIMatterSummaryReportData object.
 * The data reaches the report through reportBindingSource. The constructor builds the layout and
 * then replaces some format strings and caption texts from resources. GroupBy rewrites the group
 * fields, the subtotal caption and the level-1 header binding of the group bands. SetData stores
 * the criteria, swaps in the data and builds the document, so the grouping should be chosen before
 * SetData is called, because CreateDocument renders the bands as they stand at that moment.
 */
using System.Windows.Forms;
using System.Drawing.Printing;
using SelbeRa.SmartClient.Accounting.Report.Controllers;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using SelbeRa.Accounting.Resources;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace SelbeRa.SmartClient.Accounting.Report.Reports
{
    public partial class MatterBillingReport : XtraReport
    {
        #region Private Members

        private MattersReportCriteria param;
        /// <summary>
        /// SpecifiedByTemplate keeps the designer grouping: acting person ID at level 1 and client
        /// ID at level 2.
        /// </summary>
        private MatterLevelReportGrouping _groupBy = MatterLevelReportGrouping.SpecifiedByTemplate;

        #endregion


        #region Constructor
        
        public MatterBillingReport()
        {
            InitializeComponent();
            // The trust balance subtotal and the trust balance detail cell get the credit-positive
            // currency format, and the debtor subtotal gets the debit-positive one, replacing the
            // formats set in the designer.
            xrTableCell14.Summary.FormatString = SelbeRa.Accounting.Resources.FormatResources.CurrencyCreditPositive;
            xrTableCell44.DataBindings["Text"].FormatString = SelbeRa.Accounting.Resources.FormatResources.CurrencyCreditPositive;
            xrTableCell11.DataBindings["Text"].FormatString = SelbeRa.Accounting.Resources.FormatResources.CurrencyDebitPositive;
            xrTableCell17.Text = UIResources.ResponsiblePerson + ":";
            xrTableCell57.Text = UIResources.ActingPerson ?? "";
        }

        public MatterLevelReportGrouping GroupBy
        {
            get { return _groupBy; }
            set
            {
                // Assigning the current value does nothing. Assigning SpecifiedByTemplate only
                // stores the value and leaves the bands as they currently are.
                if (_groupBy != value)
                {
                    _groupBy = value;
                    if (_groupBy == MatterLevelReportGrouping.SpecifiedByTemplate) return;
                    // Hides both level-2 labels, empties both group field lists and hides the
                    // level-2 footer; each branch below then adds back only what it needs. For
                    // example, ActingPersonThenByMatter leaves the level-2 header with no group
                    // fields.
                    Level2MatterGroupLabel.Visible = Level2ClientGroupLabel.Visible = false;
                    Level1GroupHeader.GroupFields.Clear();
                    Level2GroupHeader.GroupFields.Clear();
                    Level2GroupFooter.Visible = false;

                    if (_groupBy == MatterLevelReportGrouping.ActingPersonThenByClient)
                    {
                        // Grouping on the name and then the ID sorts groups by name, while two
                        // people with the same name but different IDs still get separate groups.
                        Level1GroupHeader.GroupFields.Add(new GroupField("ActingPerson"));
                        Level1GroupHeader.GroupFields.Add(new GroupField("ActingPersonID"));
                        Level1SubtotalLabel.Text = "Person Total:";
                        Level2GroupHeader.GroupFields.Add(new GroupField("ClientName"));
                        Level2GroupHeader.GroupFields.Add(new GroupField("ClientID"));
                        Level2ClientGroupLabel.Visible = true;
                    }
                    else if (_groupBy == MatterLevelReportGrouping.ActingPersonThenByMatter)
                    {
                        Level1GroupHeader.GroupFields.Add(new GroupField("ActingPerson"));
                        Level1GroupHeader.GroupFields.Add(new GroupField("ActingPersonID"));
                        Level1SubtotalLabel.Text = "Person Total:";
                    }
                    else if (_groupBy == MatterLevelReportGrouping.ResponsiblePersonThenByClient)
                    {
                        Level1GroupHeader.GroupFields.Add(new GroupField("ResponsiblePerson"));
                        Level1GroupHeader.GroupFields.Add(new GroupField("ResponsiblePersonID"));
                        Level1SubtotalLabel.Text = "Person Total:";
                        // Reset Level 1 Header Info
                        xrLabel4.DataBindings.Clear();
                        xrLabel4.DataBindings.Add(new XRBinding("Text", reportBindingSource, "MatterSummaries.ResponsiblePerson"));
                        Level2GroupHeader.GroupFields.Add(new GroupField("ClientName"));
                        Level2GroupHeader.GroupFields.Add(new GroupField("ClientID"));
                        Level2ClientGroupLabel.Visible = true;
                    }
                    else if (_groupBy == MatterLevelReportGrouping.ResponsiblePersonThenByMatter)
                    {
                        Level1GroupHeader.GroupFields.Add(new GroupField("ResponsiblePerson"));
                        Level1GroupHeader.GroupFields.Add(new GroupField("ResponsiblePersonID"));
                        Level1SubtotalLabel.Text = "Person Total:";

                        xrLabel4.DataBindings.Clear();
                        xrLabel4.DataBindings.Add(new XRBinding("Text", reportBindingSource, "MatterSummaries.ResponsiblePerson"));
                    }
                    else if (_groupBy == MatterLevelReportGrouping.ClientThenByMatter)
                    {
                        Level1GroupHeader.GroupFields.Clear();
                        Level1GroupHeader.GroupFields.Add(new GroupField("ClientName"));
                        Level1GroupHeader.GroupFields.Add(new GroupField("ClientID"));
                        Level1SubtotalLabel.Text = "Client Total:";
                        xrLabel4.DataBindings.Clear();
                        xrLabel4.DataBindings.Add(new XRBinding("Text", reportBindingSource, "MatterSummaries.ClientName"));
                    }
                    // This is a plain if, but the enum values differ, so at most one branch runs.
                    // This case groups on the BillingContact name alone, without an ID.
                    if (_groupBy == MatterLevelReportGrouping.BillingContactThenByMatter)
                    {
                        Level1GroupHeader.GroupFields.Clear();
                        Level1GroupHeader.GroupFields.Add(new GroupField("BillingContact"));
                        Level1SubtotalLabel.Text = "Billing Contact Total:";
                        xrLabel4.DataBindings.Clear();
                        xrLabel4.DataBindings.Add(new XRBinding("Text", reportBindingSource, "MatterSummaries.BillingContact"));
                    }
                }

            }
        }
        
        
        /// <summary>
        /// The criteria are kept for the BeforePrint handler, and CreateDocument renders
        /// immediately with the new data.
        /// </summary>
        public void SetData(MattersReportCriteria param, UIMatterSummaryReportData data)
        {
            this.param = param;
            reportBindingSource.DataSource = data;
            CreateDocument();
        }

        /// <summary>
        /// Forwards to the page header subreport, and the attribute names the letterhead report
        /// this property depends on.
        /// </summary>
        [ReportDependency("report://BusinessCore/CompactLetterhead")]
        public XtraReport Letterhead
        {
            get { return xrLetterhead.ReportSource; }
            set { xrLetterhead.ReportSource = value; }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Setting Cancel stops the sending control from printing, so it appears only when the
        /// criteria include all active matters. With no criteria it always prints.
        /// </summary>
        private void xrIncludeAllCurrentLabel_BeforePrint(object sender, PrintEventArgs e)
        {
            if(param == null)
            {
                return;
            }
            e.Cancel = !param.IncludeAllActiveMatters;
        }

        protected override void OnSaveComponents(SaveComponentsEventArgs e)
        {
            base.OnSaveComponents(e);
            // Resets the source to the type before saving, so the stored layout keeps the data
            // schema rather than the runtime data. The binding source is then added so it is
            // serialized with the report.
            reportBindingSource.DataSource = typeof(UIMatterSummaryReportData);
            e.Components.Add(reportBindingSource);
        }
        #endregion


    }
}
