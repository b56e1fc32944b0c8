/*
 * Loads the disbursement interest rate bands and the accounting config into this settings tab,
 * then writes both back on commit. LoadSettings must run first: it resolves the services, fills
 * the tracking list bound to the grid and copies the config flags into the editors. The Add and
 * Delete buttons and direct grid edits change that list. Commit sends the tracked band changes and
 * saves the edited config.
 */
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Constants;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using Microsoft.Practices.CompositeUI;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class DisbursementInterestConfigView : BaseView, IInterestRateSettings
    {
        IAccountingService _accountingService;
        IAccountingClientService _accountingClientService;
        IMessageBoxService _messageBoxService;
        /// <summary>
        /// Wraps each loaded band so that adds, edits and deletes are recorded for Commit; stays
        /// null until LoadSettings runs.
        /// </summary>
        ItemTrackingList<FormattedInterestRateBand> _rates;
        /// <summary>
        /// Read in LoadSettings, then changed and saved in Commit.
        /// </summary>
        AccountingConfig _accountingConfig;

        public string TabName
        {
            get { return InterestType.Compound.GetDisplayName(); }
        }

        public DisbursementInterestConfigView()
        {
            InitializeComponent();
        }

        private void AddRateBandButton_Click(object sender, EventArgs e)
        {
            // Raises AddingNew, whose handler from LoadSettings builds the new band with its
            // default values.
            _rates.AddNew();
        }

        private void DeleteRateBandButton_Click(object sender, EventArgs e)
        {
            // With no band row focused, for example in an empty grid, nothing is deleted and no
            // prompt is shown.
            if (!(interestRatesGridView.GetFocusedRow() is FormattedInterestRateBand))
            {
                return;
            }

            if (DialogResult.Yes == _messageBoxService.Show("Are you sure you want to delete this rate band?", "Interest Rate Bands", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
            {
                interestRatesGridView.DeleteRow(interestRatesGridView.FocusedRowHandle);
            }
        }

        public void LoadSettings(WorkItem workItem)
        {
            _messageBoxService = workItem.Services.Get<IMessageBoxService>();
            _accountingService = workItem.Services.Get<IAccountingService>();
            _accountingClientService = workItem.Services.Get<IAccountingClientService>();

            // Only bands with TargetType 0 are loaded, the same TargetType that new bands get
            // below.
            var rateBands = _accountingService.FindInterestRateBands(new InterestRateBandCriteria { TargetType = 0 });

            var formattedRateBands = rateBands.Select(rd => new FormattedInterestRateBand(rd)).ToList();
            _rates = new ItemTrackingList<FormattedInterestRateBand>(formattedRateBands);

            // New rows start at amount 0, rate 0 and today's date.
            _rates.AddingNew += (s2, e2) =>
            {
                var rateBand = new FormattedInterestRateBand(new LANBEREX.Infrastructure.Domain.InterestRateBand())
                {
                    FromAmount = 0m,
                    InterestRate = 0m,
                    EffectiveFrom = DateTime.Today,
                    TargetType = 0
                };

                e2.NewObject = rateBand;
            };

            interestRatesBindingSource.DataSource = _rates;

            _accountingConfig = _accountingService.GetAccountingConfig();

            // A missing config is replaced by a default one, so the reads below and Commit always
            // have an object.
            if(_accountingConfig == null) 
            {
                _accountingConfig = new AccountingConfig();
            }
            
            // A change of value raises CheckedChanged, which enables the panel; when the flag is
            // false the panel stays disabled as set in the designer.
            compoundInterestCheckEdit.Checked = _accountingConfig.UseBillableDisbursementCompoundInterest;
            
            // An empty frequency keeps the combo box's designer value, "Daily".
            if(!string.IsNullOrEmpty(_accountingConfig.CompoundInterestFrequency))
            {
                compoundFrequencyComboBoxEdit.EditValue = _accountingConfig.CompoundInterestFrequency;
            }
        }

        public bool Commit()
        {
            // Bands come from the Updates changes, and the Deleted changes send only band IDs;
            // this call runs before the config is saved.
            _accountingService.SaveInterestRateBands(_rates.GetChanges(EntityChangeType.Updates).Select(frd => frd.Inner).ToArray(), _rates.GetChanges(EntityChangeType.Deleted).Select(frd => frd.InterestRateBandID).ToArray());
            _accountingConfig.CompoundInterestFrequency = (string)compoundFrequencyComboBoxEdit.EditValue;
            _accountingConfig.UseBillableDisbursementCompoundInterest = compoundInterestCheckEdit.Checked;
            _accountingClientService.SaveAccountingConfig(_accountingConfig);
            // Always returns true; any exception thrown by the services reaches the caller.
            return true;
        }

        public Control GetControl()
        {
            return this;
        }

        private void compoundInterestCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            compoundPanelControl.Enabled = compoundInterestCheckEdit.Checked;
        }
    }
}
