/*
 * Builds the search criteria for a controlled money ledger print from a filter bar. OnLoad fills
 * the matter status, division and account type pickers with everything selected. OnSearchClick
 * copies the current control values into one criteria object, and the SearchCriteria property
 * returns that object. The same criteria instance lives for the whole view, so each search
 * overwrites its fields rather than creating new ones. BusinessCoreService has to be injected
 * before OnLoad runs, because OnLoad queries it for divisions.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.Serialization;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Infrastructure.Interface.Services;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class PrintControlledMoneyLedgerFilterView : SearchBarView
    {
        /// <summary>
        /// Created once in the constructor and reused; every search reassigns all the fields this
        /// view sets.
        /// </summary>
        private PrintControlledMoneyLedgerFilterCriteria criteria;
     
        public PrintControlledMoneyLedgerFilterView()
        {
            InitializeComponent();
            criteria = new PrintControlledMoneyLedgerFilterCriteria();
            // Binding Enabled to periodCheckEdit.Checked keeps both date editors disabled unless
            // the period box is ticked.
            periodStartDateEdit.DataBindings.Add("Enabled", periodCheckEdit, "Checked");
            periodEndDateEdit.DataBindings.Add("Enabled", periodCheckEdit, "Checked");
        }

        protected override void OnLoad(EventArgs e)
        {
            // Returning before base.OnLoad on a repeat load keeps the account type items from
            // being added a second time, since they are appended, not replaced.
            if (HasLoaded) return;
            base.OnLoad(e);

            var statuses = EnumUtils.ToBindingList<MatterStatusType, MatterStatusTypeInfo>();
            statusBindingSource.DataSource = statuses;
            // Joining every InternalValue with commas checks all statuses at start.
            statusesCheckedComboBox.SetEditValue(
                string.Join(",", statuses.Select(st => st.InternalValue))
                );

            var divisions = BusinessCoreService.FindDivisions(null);
            // The leading null gives the lookup an empty row; with EditValue null it shows the
            // "(Show All Divisions)" text.
            divisionBindingSource.DataSource = new LANBEREX.Infrastructure.Domain.Division[] { null }.Concat(divisions).ToList();
            divisionLookUpEdit.EditValue = null;

            foreach( var at in EnumUtils.ToBindingList<LANBEREX.Accounting.Interface.Constants.CMAccountType, LANBEREX.Accounting.Interface.Constants.CMAccountTypeInfo>() )
            {
                // Every account type starts checked, so the default search covers all types.
                accountTypeComboBoxEdit.Properties.Items.Add( at.InternalValue, at.DisplayName, CheckState.Checked, true );
            }
        }

        protected override void OnSearchClick(SearchEventArgs e)
        {
            // The as cast yields null for the empty row, which leaves DivisionID null.
            var selectedDiv = divisionLookUpEdit.EditValue as LANBEREX.Infrastructure.Domain.Division;
            criteria.DivisionID = selectedDiv?.DivisionID;            
            criteria.ShowOpenAccounts = showOpenAccountCheckEdit.Checked;           
            criteria.ShowAccountsWithActivityInPeriod = showAccountInPeriodCheckEdit.Checked;            
            // An unticked period sends null for both bounds, whatever dates the editors hold.
            criteria.PeriodStart = periodCheckEdit.Checked ? periodStartDateEdit.DateTime : default(DateTime?);
            criteria.PeriodEnd = periodCheckEdit.Checked ? periodEndDateEdit.DateTime : default(DateTime?);

            // Check states are read from the items; if none are checked this gives an empty array,
            // not null.
            var selectedStatuses = statusesCheckedComboBox.Properties.Items
                            .Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>()
                            .Where(li => li.CheckState == CheckState.Checked)
                            .Select(li => (MatterStatusType)li.Value)
                            .ToArray();
            criteria.MatterStatuses = selectedStatuses;

            // Account types stay null when the editor has no value; an empty selection, for
            // example all three unchecked, is turned into null just below.
            string[] selectedAccountTypes = null;
            if ( accountTypeComboBoxEdit.EditValue != null )
            {
                selectedAccountTypes = accountTypeComboBoxEdit.Properties.Items
                                            .Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>()
                                            .Where( ci => ci.CheckState == CheckState.Checked )
                                            .Select( ci => ci.Value.ToString() )
                                            .ToArray();
            }
            if ( selectedAccountTypes != null && selectedAccountTypes.Count() == 0 ) selectedAccountTypes = null;
            criteria.AccountTypes = selectedAccountTypes;

            // A caller that already supplied PageInfo keeps it; otherwise PageInfo(0, 200) is
            // used.
            if (e.PageInfo == null) e.PageInfo = new PageInfo(0, 200);
            
            // Criteria is filled before the base call, so the base search sees the values just
            // read.
            base.OnSearchClick(e);
        }

        public override SearchCriteria SearchCriteria
        {
            get { return this.criteria; }
        }
    
        /// <summary>
        /// OnLoad calls FindDivisions on this, so it must be injected before the view loads.
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService
        {
            get;
            set;
        }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService 
        { 
            get; 
            set; 
        }
    }

    [DataContract]
    public class PrintControlledMoneyLedgerFilterCriteria : SearchCriteria
    {
        [DataMember]
        public DateTime? LastActivityAfter { get; set; }

        [DataMember]
        public DateTime? PeriodStart { get; set; }

        [DataMember]
        public DateTime? PeriodEnd { get; set; }

        [DataMember]
        public bool ShowOpenAccounts { get; set; }

        [DataMember]
        public bool ShowAccountsWithActivityInPeriod { get; set; }

        [DataMember]
        public MatterStatusType[] MatterStatuses { get; set; }

        [DataMember]
        public String[] AccountTypes { get; set; }

        [DataMember]        
        public long? DivisionID { get; set; }

        [DataMember]
        public bool ShowAccountsWithBalanceOrUnreportedActivity { get; internal set; }
    }
}
