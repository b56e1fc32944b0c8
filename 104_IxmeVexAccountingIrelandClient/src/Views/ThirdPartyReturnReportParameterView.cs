/*
 * Collects a division, a reporting period and an optional third party, and turns them into a
 * ThirdPartyReturnReportCriteria. The constructor sets default dates and enables the supplier
 * picker only while the "Third Party" box is ticked. OnLoad fills the division list and attaches
 * an EntitySelector to the picker. GetCriteria then reads the controls back into the criteria.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI.SmartParts;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.BusinessCore;

namespace IxmeVex.Accounting.Ireland.Client.Views
{
    [SmartPart]
    public partial class ThirdPartyReturnReportParameterView : ReportParameterView
	{
        private EntitySelector entitySelector = null;

        public ThirdPartyReturnReportParameterView()
            : base()
        {
            this.InitializeComponent();
            // Binding Enabled to Checked greys out the picker when the box is cleared; GetCriteria
            // also tests Checked, so a value left in the disabled picker is ignored.
            entityButtonEdit.DataBindings.Add("Enabled", this.entityCheckEdit, "Checked");
            var now = DateTime.Today;
            // The period defaults to month-to-date: on the 17th it runs from the 1st of that month
            // to today.
            invoiceDateFromDateEdit.DateTime = new DateTime(now.Year, now.Month, 1);
            invoiceDateToDateEdit.DateTime = DateTime.Today;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The leading null entry shows as the "(All)" NullText set in the designer, and
            // GetCriteria turns it into DivisionID 0.
            IList<Division> divisions = new Division[] { null }.Concat(this.BusinessCoreService.FindDivisions(null)).ToList();
            this.divisionBindingSource.DataSource = divisions;
            // FirstOrDefault picks that null entry, so all divisions is the default.
            this.divisionLookUpEdit.EditValue = divisions.FirstOrDefault();

            this.entitySelector = new LANBEREX.SmartClient.BusinessCore.Views.EntitySelector(this.entityButtonEdit);
            this.WorkItem.Items.Add(entitySelector);
        }

        public ThirdPartyReturnReportCriteria GetCriteria()
        {
            var division = this.divisionLookUpEdit.EditValue as Division;
            // EntityID stays null unless the box is ticked and a FormattedEntity is selected.
            var criteria = new ThirdPartyReturnReportCriteria()
            {
                DivisionID = division == null ? 0 : division.DivisionID,
                Period = new Range<DateTime>(this.invoiceDateFromDateEdit.DateTime, this.invoiceDateToDateEdit.DateTime),
                EntityID = this.entityCheckEdit.Checked && this.entityButtonEdit.EditValue != null
                                ? ((FormattedEntity)this.entityButtonEdit.EditValue).EntityID
                                : null
            };
            return criteria;
        }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        [ServiceDependency]
        public LANBEREX.WebService.ServiceContracts.IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public LANBEREX.Infrastructure.Interface.Services.IEntityTranslatorService EntityTranslatorService { get; set; }
    }
}
