/*
 * Collects the draft invoice report filters from pairs of tick boxes and editors and returns them
 * as criteria. The constructor ties each tick box to its editor so that ticking the box enables
 * the editor. At run time, loading wires up selectors for client, matter and fee earner, fills the
 * department and category lists from the injected services, and sets the date to now. GetCriteria
 * is read after load and sends null for each filter whose box is not ticked.
 */
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.WebService.ServiceContracts;
using System.Collections.Generic;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface.Constants;
using System.Linq;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Library.Services;
using LANBEREX.WebService.ServiceContracts.Exceptions;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Views;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    [SmartPart]
    public partial class DraftInvoiceReportParameterView : ReportParameterView
    {
        public DraftInvoiceReportParameterView()
        {
            InitializeComponent();
            // Binds the tick box's Checked to the editor's Enabled with OnPropertyChanged, so each
            // tick writes straight through and switches the editor on or off. The editors start
            // disabled, which matches the unticked boxes.
            actingCheckEdit.DataBindings.Add("Checked", actingButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            clientCheckEdit.DataBindings.Add("Checked", clientButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            matterCheckEdit.DataBindings.Add("Checked", matterButtonEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            departmentCheckEdit.DataBindings.Add("Checked", departmentComboBoxEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
            categoryCheckEdit.DataBindings.Add("Checked", categoryLookUpEdit, "Enabled", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The WorkItem and the injected services are only there at run time, so the designer
            // skips the service calls and the selector setup.
            if (!DesignMode)
            {
                var clientSelector = new ClientSelector(clientButtonEdit);
                WorkItem.Items.Add(clientSelector);

                var matterSelector = new MatterSelector(matterButtonEdit);
                WorkItem.Items.Add(matterSelector);

                var actingSelector = new EmployeeSelector(actingButtonEdit);
                WorkItem.Items.Add(actingSelector);

                // new Division[1] holds one null, so the list starts with an empty entry ahead of
                // the found divisions. For example, three divisions found gives four items, and
                // the first is null.
                IList<Division> divisionList = new Division[1]
                                                      .Concat(BusinessCoreService.FindDivisions(null).ToList())
                                                      .ToList();
                divisionBindingSource.DataSource = divisionList;
                invoiceDateFromDateEdit.DateTime = DateTime.Now;
                
                // The items are cleared first so they are not doubled if load runs again. The
                // combo then lists the Value of each department property value.
                departmentComboBoxEdit.Properties.Items.Clear();
                var propertyAggregate = BusinessCoreService.GetProperty(LANBEREX.BusinessCore.Interface.Constants.EmployeePropertyID.Department);
                departmentComboBoxEdit.Properties.Items.AddRange(new UIProperty(EntityTranslatorService.Translate<Property>(propertyAggregate)).PropertyValues.Select(pv => pv.Value).ToArray());

                IList<PropertyValue> categories =
                    BusinessCoreService.FindPropertyValues(9L)
                    .Select(pv => EntityTranslatorService.Translate<PropertyValue>(pv))
                    .ToList();

                // The same leading null is put ahead of the categories. While nothing is chosen,
                // the lookup shows its null text.
                matterCategoryBindingSource.DataSource = new PropertyValue[1].Concat(categories).ToList();
            }
        }

        /// <summary>
        /// These properties are filled by the ServiceDependency injection. OnLoad calls them, so
        /// they must be set before the control loads.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService
        {
            get;
            set;
        }

        [ServiceDependency]
        public IAccountingClientService AccountingClientService
        {
            get;
            set;
        }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        /// <summary>
        /// The criteria the editors hold: a filter whose box is not ticked, or whose editor is
        /// empty, stays off.
        /// </summary>
        public DraftInvoiceReportCriteria GetCriteria()
        {
            // Each as-cast with ?. gives null rather than an exception when the edit value is of
            // another type. Worktype takes StringValue from the SqlVariant that the lookup's Value
            // member is expected to hold. AsAtDate has no tick box and is always sent.
            return new DraftInvoiceReportCriteria
            {
                AsAtDate = invoiceDateFromDateEdit.DateTime,
                FeeEarnerID = actingCheckEdit.Checked ? (actingButtonEdit.EditValue as FormattedEmployee)?.EmployeeID : null,
                ClientID = clientCheckEdit.Checked ? (clientButtonEdit.EditValue as FormattedClient)?.ClientID : null,
                MatterID = matterCheckEdit.Checked ? (matterButtonEdit.EditValue as FormattedMatter)?.MatterID : null,
                Department = departmentCheckEdit.Checked ? departmentComboBoxEdit.EditValue as string : null,
                Worktype = categoryCheckEdit.Checked ? (categoryLookUpEdit.EditValue as SqlVariant)?.StringValue : null
            };
        }
    }
}
