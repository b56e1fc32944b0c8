/*
 * Builds search criteria for a combined ledger printout from five optional filters, each enabled
 * by its own checkbox. On first load it fills the division list from the business core service,
 * preselects the first division, and adds selector objects for the client, matter and two person
 * editors to the work item. A search click reads each editor only when its box is checked and its
 * value has the expected type. It then writes the resulting IDs into one reused criteria object,
 * supplies a default page and hands off to the base search, and the SearchCriteria property
 * exposes that same object.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class PrintCombinedLedgerFilterView : SearchBarView
    {
        /// <summary>
        /// Created once and overwritten on every search, so anything holding the object from
        /// SearchCriteria sees the values of the latest search.
        /// </summary>
        private PrintCombinedLedgerFilterCriteria criteria;
        public PrintCombinedLedgerFilterView()
            : base()
        {
            this.InitializeComponent();
            this.criteria = new PrintCombinedLedgerFilterCriteria();

            // Binding each editor's Enabled to its checkbox's Checked greys out an unchecked
            // filter; the editor keeps its value, which OnSearchClick then ignores.
            this.divisionLookUpEdit.DataBindings.Add("Enabled", this.divisionCheckEdit, "Checked");
            this.clientButtonEdit.DataBindings.Add("Enabled", this.clientCheckEdit, "Checked");
            this.matterButtonEdit.DataBindings.Add("Enabled", this.matterCheckEdit, "Checked");
            this.responsibleButtonEdit.DataBindings.Add("Enabled", this.responsibleCheckEdit, "Checked");
            this.actingButtonEdit.DataBindings.Add("Enabled", this.actingCheckEdit, "Checked");

            // These resource strings replace the captions set in InitializeComponent, so they must
            // be assigned after it runs.
            this.actingCheckEdit.Properties.Caption = SelbeRa.Accounting.Resources.UIResources.ActingPerson + ":";
            this.responsibleCheckEdit.Properties.Caption = SelbeRa.Accounting.Resources.UIResources.ResponsiblePerson + ":";
        }
        protected override void OnLoad(EventArgs e)
        {
            // HACK: Everyhting breaks if we load the data twice.  You're
            //  not supposed to do this, but added the following code to prevent it.
            if (this.HasLoaded)
                return;

            base.OnLoad(e);

            Division[] divisions = this.BusinessCoreService.FindDivisions(null);

            // Replaces the design-time type placeholder with the fetched array, so the lookup
            // lists each division by DivisionName.
            this.divisionBindingSource.DataSource = divisions;

            // This preselects the first division. With an empty list, nothing is selected.
            this.divisionLookUpEdit.EditValue = divisions.FirstOrDefault();

            // Each selector is built around one editor; the acting and responsible editors get
            // separate EmployeeSelector instances.
            ClientSelector clientController = new ClientSelector(clientButtonEdit);
            WorkItem.Items.Add(clientController);

            MatterSelector matterController = new MatterSelector(matterButtonEdit);
            WorkItem.Items.Add(matterController);

            EmployeeSelector actingController = new EmployeeSelector(actingButtonEdit);
            WorkItem.Items.Add(actingController);

            EmployeeSelector responsibleController = new EmployeeSelector(responsibleButtonEdit);
            WorkItem.Items.Add(responsibleController);
        }
        protected override void OnSearchClick(SearchEventArgs e)
        {
            // The cast yields null when nothing is selected, which makes the division assignment
            // below fall back to a null DivisionID.
            Division division = this.divisionLookUpEdit.EditValue as Division;

            // A checked box with an empty editor leaves the ID null, exactly as an unchecked box
            // does.
            long? responsibleID = null;
            if ((this.responsibleCheckEdit.Checked) && (this.responsibleButtonEdit.EditValue != null) && (this.responsibleButtonEdit.EditValue is FormattedEmployee))
            {
                responsibleID = (this.responsibleButtonEdit.EditValue as FormattedEmployee).EmployeeID;
            } //if 

            long? actingID = null;
            if ((this.actingCheckEdit.Checked) && (this.actingButtonEdit.EditValue != null) && (this.actingButtonEdit.EditValue is FormattedEmployee))
            {
                actingID = (this.actingButtonEdit.EditValue as FormattedEmployee).EmployeeID;
            } //if 

            long? matterID = null;
            // Matter and client are type-checked before the cast, like the employee
            // filters.
            if ((this.matterCheckEdit.Checked) && (this.matterButtonEdit.EditValue != null) && (this.matterButtonEdit.EditValue is FormattedMatter))
            {
                matterID = (this.matterButtonEdit.EditValue as FormattedMatter).MatterID;
            } //if 

            long? clientID = null;
            if ((this.clientCheckEdit.Checked) && (this.clientButtonEdit.EditValue != null) && (this.clientButtonEdit.EditValue is FormattedClient))
            {
                clientID = (this.clientButtonEdit.EditValue as FormattedClient).ClientID;
            } //if 

            // The division filter, when unchecked or with no selection, both give a null
            // DivisionID.
            this.criteria.DivisionID = (this.divisionCheckEdit.Checked) && (division != null) ? division.DivisionID : null;
            this.criteria.ResponsiblePersonID = responsibleID;
            this.criteria.ActingPersonID = actingID;
            this.criteria.MatterID = matterID;
            this.criteria.ClientID = clientID;

            // Supplies PageInfo(0, 200) when the caller gave none, so base.OnSearchClick receives
            // page info in every case.
            if (e.PageInfo == null)
                e.PageInfo = new PageInfo(0, 200);

            base.OnSearchClick(e);
        }
        /// <summary>
        /// Before the first search every ID on this object is still null.
        /// </summary>
        public override SearchCriteria SearchCriteria
        {
            get { return this.criteria; }
        }
        [ServiceDependency()]
        public LANBEREX.SmartClient.BusinessCore.Interface.Services.IBusinessCoreClientService BusinessCoreService { get; set; }
    } //class PrintCombinedLedgerFilterView

    /// <summary>
    /// Only members marked DataMember are serialized; this view never assigns StartDate or EndDate,
    /// so from here they stay null.
    /// </summary>
    [DataContract()]
    public class PrintCombinedLedgerFilterCriteria : SearchCriteria
    {
        [DataMember()]
        public long? DivisionID { get; set; }
        [DataMember()]
        public long? ResponsiblePersonID { get; set; }
        [DataMember()]
        public long? ActingPersonID { get; set; }
        [DataMember()]
        public long? ClientID { get; set; }
        [DataMember()]
        public DateTime? StartDate { get; set; }
        [DataMember()]
        public DateTime? EndDate { get; set; }
        [DataMember()]
        public long? MatterID { get; set; }

    } //class PrintCombinedLedgerFilterCriteria
}
